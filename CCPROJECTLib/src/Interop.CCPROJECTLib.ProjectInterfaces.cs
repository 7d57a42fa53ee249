/*
 * Declares the managed views of three COM dual interfaces so that .NET code can call into an
 * unmanaged component: a page collection, a store of profile properties and a project object. Each
 * interface is tied to its COM identity by its Guid attribute. The runtime routes each call
 * through the vtable, in declaration order, or through IDispatch by DispId. Strings cross as BSTRs
 * and objects marked Struct cross as VARIANTs. No method sets PreserveSig, so a failing HRESULT
 * surfaces as an exception, and each C# return value is the COM retval.
 */
namespace CCPROJECTLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;
    using System.Collections;

    
    /// <summary>
    /// Dual interface, so early-bound calls index the vtable by the order of the declarations
    /// below, after the IDispatch slots. Inserting, removing or reordering members shifts every
    /// later slot, and calls would then land on the wrong native method. DispIds matter only for
    /// late-bound calls.
    /// </summary>
    [ComImport()]
    [Guid("E2383AB8-5465-4ABA-AD5B-C83ECE7844A0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ICCPages : IEnumerable {
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the IEnumVARIANT
        /// returned by the component as an IEnumerator, which is what lets foreach walk the
        /// collection. The new modifier redeclares IEnumerable.GetEnumerator so that this marshaled
        /// signature is the one bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cu" +
            "stomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" +
            "")]
        [DispId(-4)]
        new System.Collections.IEnumerator GetEnumerator();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(7)]
        CCPage create([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void Open([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(9)]
        CCPage Load([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void close([MarshalAs(UnmanagedType.Interface)] CCPage pPage);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void eliminate([In()] [MarshalAs(UnmanagedType.Interface)] CCPage pPage);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(13)]
        CCPage silentCreate([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath);

        /// <summary>
        /// A COM property that takes an argument, written as a plain method because a C# property
        /// cannot take parameters. The bool is the retval, so an error HRESULT throws instead of
        /// yielding false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        bool get_isOpened([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);

        /// <summary>
        /// The state comes back through the out parameter, not through a return value, so the
        /// caller must read pVal after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        void getPageSccState([In()] [MarshalAs(UnmanagedType.BStr)] string bstrPath, out int pVal);

        /// <summary>
        /// The page arrives as a BSTR in the out parameter and is converted to a managed string;
        /// the method itself has no retval.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        void getCCPageByFile([In()] [MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [MarshalAs(UnmanagedType.BStr)] out string pbstrCCPage);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(19)]
        CCObjectFiles GetPageFilesCollection([In()] [MarshalAs(UnmanagedType.BStr)] string bstrPath);
        /// <summary>
        /// Count and the indexer are declared after every method, so their get accessors occupy the
        /// last vtable slots of this interface.
        /// </summary>
        int Count { get; }
        /// <summary>
        /// The indexer compiles to a get_Item accessor and returns a plain object, so callers have
        /// to cast each element.
        /// </summary>
        object this[int Index] { get; }
    }
    
    /// <summary>
    /// A dual interface with no base besides the IDispatch implied by the flags. Its methods read
    /// and write named properties under a profile name given as the first argument.
    /// </summary>
    [ComImport()]
    [Guid("1BD533F0-A2E6-4267-9843-CE6281115773")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICCProfiles {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(4)]
        string getProfileProperty([In()] [MarshalAs(UnmanagedType.BStr)] string profile, [In()] [MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void putProfileProperty([In()] [MarshalAs(UnmanagedType.BStr)] string profile, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);

        /// <summary>
        /// On COM interop methods a bool is marshaled as VARIANT_BOOL by default, so activate
        /// travels as -1 for true and 0 for false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void CreateProfile([In()] [MarshalAs(UnmanagedType.BStr)] string newProfile, [In()] [MarshalAs(UnmanagedType.BStr)] string originalProfile, [In()] bool activate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void RemoveProfile([In()] [MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void UpdateData();
    }
    
    /// <summary>
    /// The DispIds below are not in ascending order. Early binding follows declaration order
    /// whatever the DispId values are, so sorting the declarations by id would break the vtable
    /// layout.
    /// </summary>
    [ComImport()]
    [Guid("903F738C-25A5-4C25-85C4-CBA54A4E8243")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICCProject : ICCComponent {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2)]
        string getProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void putProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void removeProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Struct marshaling makes the result a VARIANT, so the boxed CLR type depends on the
        /// variant type the component sets; for example, a VT_BSTR arrives as a string and a VT_I4
        /// as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(109)]
        object getPropertyVariant([In()] [MarshalAs(UnmanagedType.BStr)] string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(110)]
        void putPropertyVariant([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Struct)] object Value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(112)]
        void eliminate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(113)]
        void initCollections();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(114)]
        void CleanUp();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(61)]
        CCComponent getComponentByName([In()] [MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(67)]
        string transformTemplate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(68)]
        void changeType([In()] [MarshalAs(UnmanagedType.BStr)] string sNewType);

        /// <summary>
        /// get_ and set_ share DispId 69 because they are the getter and setter of one
        /// parameterized COM property. C# cannot declare a property with an argument, so both
        /// accessors appear as methods, and late-bound callers tell them apart by invoke kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(69)]
        string get_templateReflection([In()] bool bFireEvent);

        /// <summary>
        /// The argument order follows the COM setter convention: the index argument bFireEvent
        /// comes first and the new value pVal comes last.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        void set_templateReflection([In()] bool bFireEvent, [In()] [MarshalAs(UnmanagedType.BStr)] string pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        void copy([In()] [MarshalAs(UnmanagedType.BStr)] string bstrText);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(71)]
        void paste([In()] [MarshalAs(UnmanagedType.Interface)] ICCElementCollection pCollection);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(74)]
        string convertTemplate([In()] [MarshalAs(UnmanagedType.BStr)] string sHTML);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(79)]
        CCComponent getFeatureByName([In()] [MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void Load([In()] [MarshalAs(UnmanagedType.BStr)] string Path);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void Save([In()] PagePart part);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void createEmpty([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath, [In()] [MarshalAs(UnmanagedType.BStr)] string sLang);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        void generate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        void generateAll();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        void close();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        void publish();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        void openCodeFiles();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        void closeCodeFiles();

        /// <summary>
        /// IDispatch marshaling passes both objects as IDispatch pointers, so each argument has to
        /// expose IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        void ObjectChanged([In()] [MarshalAs(UnmanagedType.IDispatch)] object pObject, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pParent, [In()] ObjectChangeType Type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        void Initialize([In()] [MarshalAs(UnmanagedType.Interface)] Application pApp);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(42)]
        CCPage NewPage([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        void OpenPage([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(44)]
        ISchemaObject get__schema([In()] [MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(48)]
        int get_Icon([In()] [MarshalAs(UnmanagedType.Interface)] CCBase pBase);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(50)]
        ISchemaAction get__action([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sCat, [In()] [MarshalAs(UnmanagedType.BStr)] string sType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(52)]
        string get_publishPath([In()] bool bIgnoreCustomScript);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(53)]
        ISchemaTemplate get__template([In()] [MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(55)]
        ICCElementCollection get__cachedComponents([In()] ComponentType Type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        int get__icon([In()] [MarshalAs(UnmanagedType.BStr)] string sName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        void publishAll();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        bool validateProperty([In()] [MarshalAs(UnmanagedType.BStr)] string sObjectType, [In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sValue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(502)]
        void InitializeTempDirectory();

        /// <summary>
        /// Both inputs and the result are VARIANTs. A null passed from C# becomes VT_EMPTY, so an
        /// unused input can be left null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(509)]
        object ExecCommand([In()] int lCommand, [In()] int lCommandOption, [In()] [MarshalAs(UnmanagedType.Struct)] object varIn1, [In()] [MarshalAs(UnmanagedType.Struct)] object varIn2);

        /// <summary>
        /// The int return is the COM retval, kept apart from the HRESULT, and the status text
        /// arrives separately through the out BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(510)]
        int QueryStatus([In()] int lCommand, [MarshalAs(UnmanagedType.BStr)] out string pbstrStatus);

        /// <summary>
        /// The result is marshaled as an IDispatch pointer and surfaces as a runtime callable
        /// wrapper typed object, so callers must cast it or call it late-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(514)]
        object get_ComponentsByXPath([In()] [MarshalAs(UnmanagedType.BStr)] string sQuery);

        /// <summary>
        /// The same kind of query string as the previous member, but the result comes back as a
        /// VARIANT, so the boxed CLR type depends on what the component puts in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(515)]
        object get_ComponentsByXPathAsString([In()] [MarshalAs(UnmanagedType.BStr)] string sQuery);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(517)]
        object get_ProcessedQuery([In()] [MarshalAs(UnmanagedType.BStr)] string sQuery);

        /// <summary>
        /// The defaults are C# optional parameters that the compiler fills in at each call site. A
        /// call with only two arguments therefore sends bSilent as true and bReplace as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(518)]
        void ChangeMasterPageDesign([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In()] [MarshalAs(UnmanagedType.BStr)] string sValue, [In()] bool bSilent = true, [In()] bool bReplace = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(519)]
        void ApplyPanelMasterDesign([In()] [MarshalAs(UnmanagedType.BStr)] string sDesign);
        /// <summary>
        /// Properties follow all methods, so their get accessors take the last vtable slots in this
        /// order. The BSTR Path is converted to a new managed string on each read.
        /// </summary>
        string Path { [return: MarshalAs(UnmanagedType.BStr)] get; }
        CCPage CurrentPage { get; }
        CCPages pages { get; }
        object connections { get; }
        ICCSDirectory directory { get; }
        Resources Resources { get; }
        ISCAdapter SCAdapter { get; }
        ICCObjectFiles Files { get; }
    }
}
