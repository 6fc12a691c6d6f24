/*
 * Declares COM interop types for the Microsoft Project object model: two enums for task fixed type
 * and resource type, and interfaces for resources, subprojects and tasks with their collections.
 * Each interface is marked ComImport with a Guid, so a COM object cast to it is bound through that
 * identifier, and every accessor and method carries its member's DispId. The InternalCall
 * accessors have no managed body; calls go straight to the COM object. Strings marshal as BSTR,
 * object references as Interface, and loosely typed values as VARIANTs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.MSProject
{
	/// <summary>
	/// Values follow declaration order, 0 to 2, and Task.Type passes them as raw integers, so
	/// reordering breaks the mapping to the COM values.
	/// </summary>
	[Guid("ADB236E0-119D-11D0-A533-00A0C904DE55")]
	public enum PjTaskFixedType
	{
		pjFixedUnits,
		pjFixedDuration,
		pjFixedWork
	}
	
	/// <summary>
	/// Declaration order gives 0 to 2, and Resource.Type passes the raw integer, so the order must
	/// match the COM side.
	/// </summary>
	[Guid("0228AF86-6E03-11D2-820F-00C04FB6F3DB")]
	public enum PjResourceTypes
	{
		pjResourceTypeWork,
		pjResourceTypeMaterial,
		pjResourceTypeCost
	}
	
	/// <summary>
	/// DefaultMember names UniqueID, which also carries DispId 0, the COM default member.
	/// </summary>
	[Guid("000C0C41-0000-0000-C000-000000000046")]
	[DefaultMember("UniqueID")]
	[ComImport]
	public interface Resource
	{
		[DispId(205520897)]
		string Name
		{
			// Each accessor repeats the property's DispId; BStr marshals between .NET strings and
			// COM BSTRs.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205520897)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205520897)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Read-only here, with no setter.
		/// </summary>
		[DispId(0)]
		int UniqueID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			get;
		}

		[DispId(205520931)]
		string EMailAddress
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205520931)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205520931)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Marshalled as the underlying int of PjResourceTypes.
		/// </summary>
		[DispId(205521196)]
		PjResourceTypes Type
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205521196)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205521196)]
			[param: In]
			set;
		}

		/// <summary>
		/// Exposed as a string, not System.Guid, so getting a Guid value needs Guid.Parse or
		/// TryParse.
		/// </summary>
		[DispId(205521624)]
		string Guid
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(205521624)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}

	/// <summary>
	/// Non-generic IEnumerable, so foreach yields object items that need a cast.
	/// </summary>
	[Guid("000C0C42-0000-0000-C000-000000000046")]
	[DefaultMember("Item")]
	[ComImport]
	public interface Resources : IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler wraps the COM enumerator
		/// as a .NET IEnumerator, and new hides the inherited GetEnumerator with this COM-bound
		/// one.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
	
	/// <summary>
	/// Pairs a subproject's Path string with its SourceProject object.
	/// </summary>
	[Guid("00020B1C-0000-0000-C000-000000000046")]
	[ComImport]
	public interface Subproject
	{
		[DispId(2)]
		string Path
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Read-only; Interface marshalling hands back the COM object reference.
		/// </summary>
		[DispId(4)]
		Project SourceProject
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>
	/// Same enumeration pattern as Resources.
	/// </summary>
	[Guid("00020B1B-0000-0000-C000-000000000046")]
	[DefaultMember("Item")]
	[ComImport]
	public interface Subprojects : IEnumerable
	{
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}

	[Guid("000C0C3F-0000-0000-C000-000000000046")]
	[DefaultMember("UniqueID")]
	[ComImport]
	public partial interface Task
	{
		[DispId(188743694)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743694)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743694)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Read-only, and distinct from UniqueID, which is the DispId 0 default member.
		/// </summary>
		[DispId(188743703)]
		int ID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743703)]
			get;
		}

		/// <summary>
		/// A string here, unlike the Subproject interface type above.
		/// </summary>
		[DispId(188743706)]
		string Subproject
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743706)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743706)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// dynamic plus UnmanagedType.Struct carries a VARIANT, so the value has no static type and
		/// member access binds at run time.
		/// </summary>
		[DispId(188743712)]
		dynamic PercentComplete
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743712)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743712)]
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: In]
			set;
		}

		/// <summary>
		/// Start and Finish are also VARIANT-backed dynamic values, so any date conversion happens
		/// at run time.
		/// </summary>
		[DispId(188743715)]
		dynamic Start
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743715)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743715)]
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: In]
			set;
		}

		[DispId(188743716)]
		dynamic Finish
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743716)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743716)]
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: In]
			set;
		}

		/// <summary>
		/// A short, so it holds a 16-bit COM integer.
		/// </summary>
		[DispId(188743765)]
		short OutlineLevel
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743765)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743765)]
			[param: In]
			set;
		}

		[DispId(0)]
		int UniqueID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			get;
		}

		/// <summary>
		/// Read-only and VARIANT-typed, so its value has no static type.
		/// </summary>
		[DispId(188743772)]
		dynamic Summary
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743772)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		/// <summary>
		/// Marshalled as the integer value of PjTaskFixedType, so that enum's order matters here.
		/// </summary>
		[DispId(188743808)]
		PjTaskFixedType Type
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743808)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743808)]
			[param: In]
			set;
		}

		/// <summary>
		/// Typed object rather than dynamic, so reading it needs an explicit cast.
		/// </summary>
		[DispId(188743812)]
		object EffortDriven
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743812)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743812)]
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: In]
			set;
		}

		/// <summary>
		/// Returns a Tasks collection, which can be counted and indexed.
		/// </summary>
		[DispId(188743819)]
		Tasks PredecessorTasks
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743819)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(188743886)]
		Assignments Assignments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743886)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// A method rather than a property: the requested field comes back as a BSTR-marshalled
		/// string.
		/// </summary>
		[DispId(188743909)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetField([In] PjField FieldID);

		/// <summary>
		/// Read-only; returns the parent Task through Interface marshalling.
		/// </summary>
		[DispId(188743918)]
		Task OutlineParent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743918)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Per-task resource collection, enumerated like Resources.
		/// </summary>
		[DispId(188743919)]
		Resources Resources
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188743919)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// A plain read-write string, whereas PredecessorTasks returns a Tasks collection.
		/// </summary>
		[DispId(188744070)]
		string Predecessors
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744070)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744070)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(188744823)]
		string Guid
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744823)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// VARIANT-backed dynamic, like PercentComplete.
		/// </summary>
		[DispId(188744959)]
		dynamic Active
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744959)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744959)]
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: In]
			set;
		}

		/// <summary>
		/// StartText and FinishText are plain strings, unlike the dynamic Start and Finish.
		/// </summary>
		[DispId(188744965)]
		string StartText
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744965)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744965)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(188744966)]
		string FinishText
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744966)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(188744966)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}

	/// <summary>
	/// Declares Count and an indexer but not its own GetEnumerator, unlike Resources and
	/// Subprojects.
	/// </summary>
	[Guid("000C0C40-0000-0000-C000-000000000046")]
	[ComImport]
	public interface Tasks : IEnumerable
	{
		[DispId(65525)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65525)]
			get;
		}

		/// <summary>
		/// The index is passed as a VARIANT object, so the COM side decides how it is read; DispId
		/// 0 makes the indexer the default member.
		/// </summary>
		[DispId(0)]
		Task this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
