/*
 * Declares managed wrappers for two COM coclasses so .NET code can create and call them.
 * Constructing either class activates the COM object whose class ID is in its Guid attribute. Each
 * extern method has no managed body; the runtime routes it to the matching interface member.
 * CCTypedCollectionClass combines name-based properties, an indexed and enumerable item list, and
 * component creation and lookup. Strings cross as BSTRs and object values as VARIANTs, and the
 * DispId numbers must agree with the type library for late-bound callers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	/// <summary>
	///The CoClass CCTemplateClass.
	///</summary>
	[ComImport, Guid("421DF0E6-C257-4B6D-A3E5-1FA663506659"), ClassInterface(ClassInterfaceType.None)]
	public class CCTemplateClass : ICCTemplate, CCTemplate
	{
		/// <summary>
		/// The return value and the parameter are marshaled as BSTRs, and a null string is passed
		/// as a null BSTR.
		/// </summary>
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string getProperty([In, MarshalAs(UnmanagedType.BStr)] string propertyName);

		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern IPropertySetCollection getCollection([In, MarshalAs(UnmanagedType.BStr)] string collectionName);
	}
	/// <summary>
	///The CoClass CCTypedCollectionClass.
	///</summary>
	[ComImport, Guid("9FF457D1-D1AC-4178-BD64-1BAE6964C740"), ClassInterface(ClassInterfaceType.None)]
	public partial class CCTypedCollectionClass : ICCTypedCollection, CCTypedCollection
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
		/// UnmanagedType.Struct on an object means VARIANT, so the returned value can be any
		/// Automation type and callers must cast or check it themselves.
		/// </summary>
		[DispId(109)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object getPropertyVariant([In, MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(110)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void putPropertyVariant([In, MarshalAs(UnmanagedType.BStr)] string Name,
		                                              [In, MarshalAs(UnmanagedType.Struct)] object Value);

		[DispId(112)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void eliminate();

		[DispId(113)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void initCollections();

		[DispId(114)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CleanUp();

		/// <summary>
		/// DispId -4 is the standard new-enumerator ID. The custom marshaler turns the returned
		/// IEnumVARIANT into an IEnumerator, which lets C# foreach walk the collection.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 makes this the default member, so late-bound callers reach it through plain
		/// indexing. SpecialName marks it as a property getter rather than an ordinary method.
		/// </summary>
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Item([In] int Index);

		[DispId(201)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void add([MarshalAs(UnmanagedType.Struct)] object newVal);

		[DispId(202)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void remove(int Index);

		[DispId(203)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object createNew();

		[DispId(204)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void removeAll();

		[DispId(205)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void moveDown([In] int nFirst);

		[DispId(206)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void moveUp([In] int nSecond);

		[DispId(207)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void insertAfter([In] int nIndex, [In, MarshalAs(UnmanagedType.Struct)] object newVal);

		/// <summary>
		/// This is also flagged SpecialName as a property getter. Its argument is marshaled as a
		/// VARIANT, so any object type can be passed for lookup.
		/// </summary>
		[DispId(208)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_indexOf([In, MarshalAs(UnmanagedType.Struct)] object Object);

		/// <summary>
		/// The result comes back as an interface pointer wrapped in a runtime-callable wrapper of
		/// type CCBase.
		/// </summary>
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern CCBase createComponent([In, MarshalAs(UnmanagedType.BStr)] string sType);

		[DispId(6)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern CCComponent getItemByName([In, MarshalAs(UnmanagedType.BStr)] string sName);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void sort();

		/// <summary>
		/// The argument must expose IDispatch, because it is marshaled as that interface pointer.
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void loadComponent([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp);
	}
}
