/*
 * COM view of one MS Project assignment, read through IDispatch by DispId: Resource gives the
 * assigned resource object, and Units comes back dynamic, so member access on it binds only at run
 * time.
 */
#pragma warning disable
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[ComImport]
	[Guid("00020B1E-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Assignment
	{
		[DispId(255852562)]
		Resource Resource { [DispId(255852562), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(255852551)]
		dynamic Units { [DispId(255852551), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
	}
}
