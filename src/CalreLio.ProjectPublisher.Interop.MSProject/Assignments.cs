/*
 * Lets foreach walk MS Project assignments: GetEnumerator has DispId -4, the standard COM
 * enumerator id, and the custom marshaler wraps the IEnumVARIANT it returns as a .NET IEnumerator.
 */
#pragma warning disable
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	[ComImport]
	[Guid("00020B1F-0000-0000-C000-000000000046")]
	[DefaultMember("Item")]
	public interface Assignments : IEnumerable
	{
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
}
