/*
 * Declares managed views of COM dual interfaces so .NET code can call into an unmanaged component
 * library. The interfaces cover actions and their list, a generic collection, a component with its
 * nested collections and templates, and an element collection. Each interface is imported rather
 * than implemented here, so the runtime's COM interop layer forwards every call to the native
 * object through its vtable. Strings cross as BSTRs and object values as VARIANTs. The interfaces
 * reference one another: a component hands out collections and other components, the action list
 * hands out actions, and paste takes an element collection.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Collections;
    
    
    /// <summary>
    /// Interface ICCAction
    /// </summary>
    [Guid("9C9C3BDB-A298-4FA7-8B1E-47ADB468D525")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ICCAction
    {
        /// <summary>
        /// Because the interface is ComImport, the runtime builds its vtable from member
        /// declaration order. Reordering or inserting members here shifts every later slot, and
        /// calls would then reach the wrong native method. DispIds only matter for late-bound
        /// IDispatch callers.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string getProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void putProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void removeProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void moveToEvent([MarshalAs(UnmanagedType.Interface)] ComponentEvent pEvent);
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void showCode();
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void eliminate();
        /// <summary>
        /// Name has no DispId or marshalling attributes. It still takes the slot after eliminate,
        /// and by default its string comes back as a BSTR.
        /// </summary>
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    
    /// <summary>
    /// Interface ICCActions
    /// </summary>
    [Guid("7E86D7D5-BE1E-489C-A37A-144CE8C7E4B7")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ICCActions
    {
        /// <summary>
        /// The new action comes back as an interface pointer. bFireEvent is passed straight through
        /// to the native add, so the native side decides whether anything fires.
        /// </summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CCAction add([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sCategory, [In()] bool bFireEvent);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void remove([In()] int nIndex);
        
        /// <summary>
        /// pItemXML is marshalled as an IDispatch pointer, so any automation object compiles here,
        /// and its actual kind is only checked natively.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Insert([MarshalAs(UnmanagedType.IDispatch)] object pItemXML);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void shift([In()] int nFirst, [In()] int nSecond);
        int Count { get; }
        /// <summary>
        /// The indexer becomes a get_Item accessor placed after Count in slot order. The index is
        /// handed unchanged to the native list, so its base and range are set natively.
        /// </summary>
        CCAction this[int Index] { get; }
    }
    
    /// <summary>
    /// Interface ICCCollection
    /// </summary>
    [Guid("A9AD0923-F372-4EF8-A852-7AC4C1B0C175")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport()]
    public interface ICCCollection : ICCBase, IEnumerable
    {
        /// <summary>
        /// These property methods are declared again here even though the interface extends
        /// ICCBase. The CLR lays out a ComImport interface's vtable only from the members that
        /// interface itself declares, so removing them would drop or shift these slots.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string getProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void putProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void removeProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// This is the VARIANT form of getProperty. The returned VARIANT is converted to the
        /// matching managed type; for example, a VT_I4 value arrives as a boxed int.
        /// </summary>
        [DispId(109)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object getPropertyVariant([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void putPropertyVariant([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Struct)] object Value);
        
        [DispId(112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void eliminate();
        
        [DispId(113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void initCollections();
        
        [DispId(114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CleanUp();
        
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the native IEnumVARIANT as a
        /// managed IEnumerator so foreach can walk the collection. The new modifier hides
        /// IEnumerable.GetEnumerator so this interop version is the one bound.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new IEnumerator GetEnumerator();
        
        /// <summary>
        /// DispId 0 marks this indexer as the default member, so late-bound callers can index the
        /// collection directly. Each item returns as a VARIANT converted to a managed object.
        /// </summary>
        [DispId(0)]
        object this[[In()] int Index] { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// add, insertAfter and the indexOf accessor all pass their object argument as a VARIANT,
        /// so primitives and interface pointers alike can be stored.
        /// </summary>
        [DispId(201)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void add([MarshalAs(UnmanagedType.Struct)] object newVal);
        
        [DispId(202)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void remove(int Index);
        
        [DispId(203)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object createNew();
        
        [DispId(204)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void removeAll();
        
        [DispId(205)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void moveDown([In()] int nFirst);
        
        [DispId(206)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void moveUp([In()] int nSecond);
        
        [DispId(207)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void insertAfter([In()] int nIndex, [In()] [MarshalAs(UnmanagedType.Struct)] object newVal);
        
        /// <summary>
        /// SpecialName with the get_ prefix presents indexOf as a property accessor taking an
        /// argument, rather than as an ordinary method.
        /// </summary>
        [DispId(208)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        int get_indexOf([In()] [MarshalAs(UnmanagedType.Struct)] object Object);
        /// <summary>
        /// Count carries no attributes and sits in the last slot, after get_indexOf.
        /// </summary>
        int Count { get; }
    }
    
    /// <summary>
    /// Interface ICCComponent
    /// </summary>
    [Guid("C9D174B3-FD7B-4B8F-B86C-EC03601FC616")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ICCComponent : ICCBase
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string getProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void putProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void removeProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(109)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object getPropertyVariant([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void putPropertyVariant([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Struct)] object Value);
        
        [DispId(112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void eliminate();
        
        [DispId(113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void initCollections();
        
        [DispId(114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CleanUp();
        
        /// <summary>
        /// Name lookups return interface pointers typed as CCComponent, so a result can be used as
        /// another component without casting.
        /// </summary>
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CCComponent getComponentByName([In()] [MarshalAs(UnmanagedType.BStr)] string sName);
        
        [DispId(67)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string transformTemplate();
        
        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void changeType([In()] [MarshalAs(UnmanagedType.BStr)] string sNewType);
        
        /// <summary>
        /// get_ and set_ share DispId 69 because they are the two accessors of one parameterized
        /// property. C# cannot declare such a property, so both are written as SpecialName methods.
        /// In the setter, bFireEvent comes before the new value.
        /// </summary>
        [DispId(69)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        string get_templateReflection([In()] bool bFireEvent);
        
        [DispId(69)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        void set_templateReflection([In()] bool bFireEvent, [In()] [MarshalAs(UnmanagedType.BStr)] string pVal);
        
        [DispId(70)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void copy([In()] [MarshalAs(UnmanagedType.BStr)] string bstrText);
        
        /// <summary>
        /// paste takes the collection as an interface pointer rather than a VARIANT, so only an
        /// ICCElementCollection can be passed.
        /// </summary>
        [DispId(71)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void paste([In()] [MarshalAs(UnmanagedType.Interface)] ICCElementCollection pCollection);
        
        [DispId(74)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string convertTemplate([In()] [MarshalAs(UnmanagedType.BStr)] string sHTML);
        
        [DispId(79)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CCComponent getFeatureByName([In()] [MarshalAs(UnmanagedType.BStr)] string sName);
        /// <summary>
        /// The members from here on carry no attributes, so they use default marshalling and keep
        /// their slots in this order after getFeatureByName. get_Collection is an ordinary method
        /// despite its prefix, since it lacks SpecialName.
        /// </summary>
        CCCollection components { get; }
        int startIdx { get; }
        int endIdx { get; }
        CCCollection get_Collection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        ComponentEvents ServerEvents { get; }
        string XML { [return: MarshalAs(UnmanagedType.BStr)] get; }
        CCCollection features { get; }
        CCComponent page { get; }
    }
    
    /// <summary>
    /// Interface ICCElementCollection
    /// </summary>
    [Guid("5FCDF14F-A9F7-4EE3-B807-9BE6DBBC02D2")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface ICCElementCollection : IEnumerable
    {
        /// <summary>
        /// This is the same NEWENUM pattern as in ICCCollection: the native enumerator is wrapped
        /// so foreach works over the element collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new IEnumerator GetEnumerator();
        
        /// <summary>
        /// Here the DispId and marshalling attributes sit on the get accessor as well as on the
        /// property, so the indexer stays the default member with VARIANT items.
        /// </summary>
        [DispId(0)]
        object this[[In()] int Index] {
            [DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Count is dispatch-visible with DispId 6, and its slot comes right after the indexer.
        /// </summary>
        [DispId(6)]
        int Count {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void add([MarshalAs(UnmanagedType.Struct)] object newVal);
        
        /// <summary>
        /// remove takes a plain int with no In attribute; the index is passed by value either way.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void remove(int Index);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void removeAll();
        
        /// <summary>
        /// Four sorts are exposed as separate parameterless methods. Which ordering each one
        /// applies is decided natively, so the choice of method is the only control a caller has.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void sortAsStrings();
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void sortElements();
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void sortDatabases();
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void sortTMessages();
    }
}
