/*
 * Empty COM-imported Application interface whose members all come from _MSProject.
 */
#pragma warning disable
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[ComImport]
	[Guid("00020AFF-0000-0000-C000-000000000046")]
	public interface Application : _MSProject
	{
	}
}
