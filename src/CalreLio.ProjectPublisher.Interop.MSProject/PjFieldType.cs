/*
 * COM enum naming which kind of field, task, resource or project, a field name refers to.
 */
#pragma warning disable
using System;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[Guid("EE3D5840-BD84-11CF-B4C6-00A0C905437F")]
	public enum PjFieldType
	{
		pjTask,
		pjResource,
		pjProject
	}
}
