/*
 * Exposes the Microsoft Project application to managed code as a dispatch-only COM interface,
 * giving the active project, the application name, field-name lookup and the locale ID. Calls go
 * through IDispatch by DispId, so each DispId must match the application's member, and Name is the
 * default member.
 */
#pragma warning disable
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[ComImport]
	[Guid("00020AFF-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMember("Name")]
	public interface _MSProject
	{
		[DispId(5002)]
		Project ActiveProject { [DispId(5002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;[DispId(5002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
		[DispId(0)]
		string Name { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get;[DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

		/// <summary>
		/// FieldType defaults to pjTask, so a resource or project field name needs its type passed.
		/// </summary>
		[DispId(5066)]
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
		PjField FieldNameToFieldConstant([MarshalAs(UnmanagedType.BStr)] string FieldName, PjFieldType FieldType = PjFieldType.pjTask);
		[DispId(5084)]
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
		int LocaleID();
	}
}
