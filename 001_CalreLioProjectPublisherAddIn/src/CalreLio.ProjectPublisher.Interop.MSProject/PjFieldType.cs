#pragma warning disable
using System;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[Guid("EE3D5840-BD84-11CF-B4C6-00A0C905437F")]
	[TypeIdentifier("a7107640-94df-1068-855e-00dd01075445", "Microsoft.Office.Interop.MSProject.PjFieldType")]
	public enum PjFieldType
	{
		pjTask,
		pjResource,
		pjProject
	}
}
