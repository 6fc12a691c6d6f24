/*
 * Read-only, late-bound view of an MS Project project: its name, summary task, tasks, resources
 * and subprojects, each fetched through IDispatch by its DispId on every read.
 */
#pragma warning disable
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[ComImport]
	[Guid("00020B00-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMember("Name")]
	public interface Project
	{
		/// <summary>
		/// DispId 0 is the COM default member, matching DefaultMember("Name"), so a default-value
		/// read of a Project returns its name.
		/// </summary>
		[DispId(0)]
		string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(1549)]
		Task ProjectSummaryTask { [DispId(1549), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(1547)]
		Tasks Tasks { [DispId(1547), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(1548)]
		Resources Resources { [DispId(1548), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(1603)]
		Subprojects Subprojects { [DispId(1603), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
	}
}
