/*
 * Declares managed views of COM interfaces for a properties window, property-set lookup, a
 * recent-document list and resource languages, so .NET code can call the native objects that
 * implement them. Each ComImport interface is found by its GUID. The interfaces marked dual can be
 * called early-bound through the vtable or late-bound through IDispatch, using the DispId on each
 * member. Strings cross as BSTRs and objects cross as VARIANTs or interface pointers.
 * IResourcesEvents is IUnknown-only, and the two delegates at the end have the same parameter
 * lists as its two methods.
 */
namespace CCPROJECTLib {
    
    
    /// <summary>
    ///The IPropertiesWindow interface.
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("867828BB-359A-4F40-A5DE-B9547B688F16")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IPropertiesWindow {
        
        /// <summary>
        /// varIn is marshaled as a VARIANT, so any boxed value can be passed, and null arrives as
        /// an empty VARIANT. objShow keeps the PropertyObject alias from the type library.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void ShowProperties([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("CCPROJECTLib.PropertyObject")] PropertyObject objShow, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varIn, [System.Runtime.InteropServices.InAttribute()] bool bForceShow);
        
        /// <summary>
        /// In a COM interface method a bool marshals by default as VARIANT_BOOL, so true and false
        /// cross as the COM boolean values rather than a plain int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Show(bool bShow);
        
        /// <summary>
        /// The getter and setter share DispId 3 because IDispatch tells a property get from a put
        /// by the invoke flag, not by the id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        PropertyModeType Mode {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
            // The setter's value carries InAttribute, so it crosses in one direction only, into
            // the native object.
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Early-bound calls depend on declaration order, so Refresh sits in the vtable slot after
        /// Mode's two accessors. Reordering members here would shift every later slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void Refresh([System.Runtime.InteropServices.InAttribute()] int nType);
    }
    
    /// <summary>
    ///The IPropertySetCollection interface.
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("723D7D2D-1902-4387-BC3E-BD8CA7ADD923")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IPropertySetCollection {
        
        /// <summary>
        /// Count and the indexer let callers walk the collection. Nothing on the managed side
        /// checks the index against Count.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// This surfaces as a C# indexer. Each returned interface pointer is wrapped by the runtime
        /// as an IPropertySetRO.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        IPropertySetRO this[[System.Runtime.InteropServices.InAttribute()] int Index] {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This is declared as an ordinary method rather than a parameterized property, so C#
        /// callers write get_ItemByAttr(name, value). Both arguments cross as BSTRs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPropertySetRO get_ItemByAttr([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrValue);
    }
    
    /// <summary>
    ///The IPropertySetRO interface.
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BAC125EC-283C-47AD-88BD-DFC301FCBE80")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IPropertySetRO {
        
        /// <summary>
        /// The returned BSTR is converted to a managed string and freed by the marshaler, and a
        /// null BSTR comes back as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string propertyName);
    }
    
    /// <summary>
    ///The IRecentDocumentList interface.
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("93D303A8-795B-4268-A607-C47AB41A0AE5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IRecentDocumentList {
        
        /// <summary>
        /// sKey crosses as a BSTR, and a null string is passed as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sKey);
        
        /// <summary>
        /// Count is read-only here, with DispId 2 on both the property and its getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Count {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            get;
        }
        
        /// <summary>
        /// The names are lowercase as declared. IDispatch clients that already know the ids reach
        /// add and remove by DispIds 3 and 4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sValue);
        
        /// <summary>
        /// nIndex is a 32-bit integer passed by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void remove([System.Runtime.InteropServices.InAttribute()] int nIndex);
        
        /// <summary>
        /// Each entry is read through this indexer as a BSTR converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        string this[[System.Runtime.InteropServices.InAttribute()] int nIndex] {
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// This takes the same kind of index as the indexer and also returns a BSTR. It is a plain
        /// method with its own DispId 6.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_CompactedItem([System.Runtime.InteropServices.InAttribute()] int nIndex);
    }
    
    /// <summary>
    ///The IResLanguage interface.
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C17A5B49-87DE-4612-9157-B78CEA650834")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IResLanguage {
        
        /// <summary>
        /// The dispatch ids in this interface are 4, 8, 9 and 12. Late-bound calls use these
        /// numbers, so they must equal the ones in the native type library.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void Save();
        
        /// <summary>
        /// getProperty and putProperty form a name/value pair, with both the name and the value
        /// passed as BSTRs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Both arguments are input-only. Nothing is returned, so the stored result can only be
        /// seen through getProperty.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void putProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sValue);
        
        /// <summary>
        /// This method takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void RemoveEmptyTranslations();
        /// <summary>
        /// Translations has no DispIdAttribute. Its getter takes the vtable slot after
        /// RemoveEmptyTranslations.
        /// </summary>
        ResTranslations Translations { get; }
    }
    
    /// <summary>
    ///The IResources interface.
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("919E467E-5519-465E-8E02-A42CF848E59A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IResources {
        
        /// <summary>
        /// pParent is marshaled as an IDispatch pointer, so the object passed must expose IDispatch
        /// for the call to marshal.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pParent);
        
        /// <summary>
        /// CleanUp takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void CleanUp();
        /// <summary>
        /// Languages and Files are get-only, so the managed side cannot replace either object.
        /// </summary>
        ResLanguages Languages { get; }
        /// <summary>
        /// Files is typed by ICCObjectFiles, so the runtime wraps the returned pointer as that
        /// interface.
        /// </summary>
        ICCObjectFiles Files { get; }
    }
    
    /// <summary>
    ///The IResourcesEvents interface.
    ///</summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2490AF8C-A786-46FA-A7F9-CA4A2CB450DB")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResourcesEvents {
        
        /// <summary>
        /// IResourcesEvents is IUnknown-only, so calls go through the vtable in declaration order
        /// and no DispIds apply. OnAdd must stay before OnRemove.
        /// </summary>
        void OnAdd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
        
        /// <summary>
        /// pFile arrives as an interface pointer that the runtime wraps as ICCSFile, the same type
        /// the OnRemove delegate receives.
        /// </summary>
        void OnRemove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
    }
    
    /// <summary>
    ///The IResourcesEvents_OnAddEventHandler delegate.
    ///</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IResourcesEvents_OnAddEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
    
    /// <summary>
    ///The IResourcesEvents_OnRemoveEventHandler delegate.
    ///</summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IResourcesEvents_OnRemoveEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
}
