/*
 * Declares the PjField enumeration under its COM type library Guid.
 */
#pragma warning disable
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[Guid("6A3C2B1B-0CE7-11D2-B1CC-00C04FAD7F8A")]
	public enum PjField
	{
	}
}
