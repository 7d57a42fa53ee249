/*
 * Declares the COM classes for one component event and for the collection of them; their extern
 * members forward every call to the COM object. The collection adds an event by name and type,
 * removes it by name and returns it by index. A single event creates CCAction objects through
 * AddAction. Count and the actions list of these classes appear in their partial parts in the
 * events file.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	/// <summary>
	///The CoClass ComponentEventClass.
	///</summary>
	[ComImport, Guid("0665102A-609E-4EBE-9E43-AE8CAD501476"), ClassInterface(ClassInterfaceType.None)]
	public partial class ComponentEventClass : IComponentEvent, ComponentEvent
	{
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string getProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void putProperty([In, MarshalAs(UnmanagedType.BStr)] string Name,
		                                       [In, MarshalAs(UnmanagedType.BStr)] string Value);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void removeProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);

		/// <summary>
		/// bFireEvent crosses the boundary as a VARIANT_BOOL, the default for a bool in a COM
		/// interface method. The new action comes back as an interface pointer.
		/// </summary>
		[DispId(8)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern CCAction AddAction([In] bool bFireEvent);
	}
	/// <summary>
	///The CoClass ComponentEventsClass.
	///</summary>
	[ComImport, Guid("D6709DDC-B670-4989-B002-D3B7AE8ECC42"), ClassInterface(ClassInterfaceType.None)]
	public partial class ComponentEventsClass : IComponentEvents, ComponentEvents
	{
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern ComponentEvent add([In, MarshalAs(UnmanagedType.BStr)] string sName,
		                                         [In, MarshalAs(UnmanagedType.BStr)] string sType);

		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void remove([In, MarshalAs(UnmanagedType.BStr)] string sName);

		/// <summary>
		/// SpecialName marks this as the getter of an indexed property, so callers invoke it as a
		/// method with an int index. remove, by contrast, looks the entry up by name.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ComponentEvent get_ItemByIndex([In] int nIndex);
	}
}
