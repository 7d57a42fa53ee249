/*
 * Declares the COM classes for one code file and for the collection of code files, so .NET code
 * can create them and call into the COM server through the interfaces they implement. Every method
 * is extern with InternalCall. The runtime has no managed body to run, so it forwards each call to
 * the COM object through the matching interface slot, and the DispId values are the ids a
 * late-bound caller passes to IDispatch. The collection takes CodeFile objects in Open and close
 * and hands items back as VARIANTs. Both classes raise events through the source interfaces named
 * in ComSourceInterfaces, where the doubled null ends the list of names. The events file wires
 * those events to connection points.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
	/// <summary>
	///The CoClass CodeFileClass.
	///</summary>
	[ComImport, Guid("18E7689C-CB15-45E4-9231-9A99F77BE946"),
	 ClassInterface(ClassInterfaceType.None), 
	 ComSourceInterfaces("CCPROJECTLib._ICodeFileEvents\0\0")]
	public partial class CodeFileClass : ICodeFile, CodeFile, _ICodeFileEvents_Event
	{
		/// <summary>
		/// DispIds 2, 3 and 4, together with 109, 110 and 112 to 114, are the same ids ICCBase
		/// gives these members. A late-bound caller that uses those ids therefore reaches the same
		/// property and lifetime methods as a caller going through the base interface. Property
		/// names go in as BSTR and the value comes back as BSTR.
		/// </summary>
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
		/// UnmanagedType.Struct marshals the result as a VARIANT, so the value may arrive as any
		/// VARIANT type. getProperty, by contrast, returns a BSTR string.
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
		/// On this class Load is DispId 8 and Save is 9, while on CodeFilesClass Save is 9 and Load
		/// is 11. Ids are set per interface and cannot be copied from one class to the other.
		/// </summary>
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Load();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save();

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void publish();

		/// <summary>
		/// SpecialName marks this as the getter of a property that takes two arguments. C# has no
		/// named parameterized properties, so callers invoke it as a method with the block name and
		/// the component id.
		/// </summary>
		[DispId(15)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern CodeBlock get_CodeBlock([In, MarshalAs(UnmanagedType.BStr)] string sBlockName,
		                                              [In, MarshalAs(UnmanagedType.BStr)] string sComponentID);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void reload();
	}
	/// <summary>
	///The CoClass CodeFilesClass.
	///</summary>
	[ComImport, Guid("D902B0B5-127A-44CD-99CB-E38A84566D26"),
	 ClassInterface(ClassInterfaceType.None), 
	 ComSourceInterfaces("CCPROJECTLib._ICodeFilesEvents\0\0")]
	public partial class CodeFilesClass : ICodeFiles, CodeFiles, _ICodeFilesEvents_Event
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
		/// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the IEnumVARIANT
		/// returned by the COM object as an IEnumerator, which lets foreach walk the collection.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 is DISPID_VALUE, the default member. The explicit ICCCollection indexer on this
		/// class in the events file carries the same id, so both lead here. The item comes back as
		/// a VARIANT and needs a cast.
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

		/// <summary>
		/// Returns the new item as a VARIANT object rather than a typed CodeFile, so callers cast
		/// the result.
		/// </summary>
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

		[DispId(208)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_indexOf([In, MarshalAs(UnmanagedType.Struct)] object Object);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save();

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Load();

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void publish();

		/// <summary>
		/// Implemented explicitly because this class also exposes an event named navigateToBlock
		/// through _ICodeFilesEvents_Event. C# does not let a class have a method and an event with
		/// the same name as public members, so callers must cast to ICodeFiles to reach this
		/// method.
		/// </summary>
		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void ICodeFiles.navigateToBlock([In, MarshalAs(UnmanagedType.BStr)] string sBlockName,
		                                           [In, MarshalAs(UnmanagedType.BStr)] string sComponentID);

		/// <summary>
		/// Open and close take the file as a COM interface pointer, so a CodeFile created through
		/// its CoClass or read from this collection can be passed directly.
		/// </summary>
		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Open([In, MarshalAs(UnmanagedType.Interface)] CodeFile pFile);

		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void close([In, MarshalAs(UnmanagedType.Interface)] CodeFile pFile);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void sort();
	}
}
