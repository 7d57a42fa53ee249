/*
 * Declares managed views of COM interfaces whose members all forward to a COM object through a
 * runtime-callable wrapper; nothing here has a managed implementation. ISchemaObject links the
 * schema types: its collection-valued members return ISchemaElements, which can be walked with
 * foreach or read by position, and get_ClientEvent returns ISchemaEvent records. Each interface is
 * dual and carries ComImport and a fixed GUID, so declaration order fixes the vtable slot an
 * early-bound call uses and each DispId fixes the dispatch id a late-bound call uses. No member
 * uses PreserveSig, so a failing HRESULT from any call is raised as an exception.
 */
namespace CCPROJECTLib {
    
    
    /// <summary>
    /// Interface ISchemaElements
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    [global::System.Runtime.InteropServices.GuidAttribute("7E928CF9-21AE-456E-80F5-F3569D79962F")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface ISchemaElements : System.Collections.IEnumerable {
        
        /// <summary>
        /// Dispatch id -4 is the standard new-enumerator id, so late-bound clients find the
        /// enumerator here. The custom marshaler converts the IEnumVARIANT returned by the COM
        /// object into a managed IEnumerator, which is what lets foreach run over this interface.
        /// The new modifier hides IEnumerable.GetEnumerator so this COM-backed version is the one
        /// bound. TypeLibType 4288 is FDispatchable (4096) plus FNonExtensible (128) plus FDual
        /// (64); the other interfaces use 4160, the same set without FNonExtensible.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, C" +
            "ustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3" +
            "a")]
        new global::System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Dispatch id 0 makes this indexer the default member, so late-bound callers can index the
        /// collection object directly. Each element crosses as a VARIANT (UnmanagedType.Struct) and
        /// arrives as object, so callers must cast it to the interface they expect, and a wrong
        /// guess fails at the cast. Whether Index starts at 0 or 1 is decided by the COM object,
        /// and whatever HRESULT it returns for a bad index becomes an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[global::System.Runtime.InteropServices.InAttribute()] int Index] {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Count is fetched from the COM object on every access, not cached on the managed side, so
        /// a loop bound read once can go stale if the collection changes during the loop.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
    }
    
    /// <summary>
    /// Interface ISchemaEvent
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("FE29B9FD-5A1A-41F2-A8C4-87629798EC85")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface ISchemaEvent {
        
        /// <summary>
        /// All three members are read-only strings returned as BSTR; the runtime copies each into a
        /// managed string, so the value is a snapshot taken at the time of the read. A null BSTR
        /// arrives as null, so Name, Description and Caption can each be null.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        string Name {
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string Description {
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        string Caption {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
    
    /// <summary>
    /// Interface ISchemaObject
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("29D4B196-A782-4AA6-B670-84AE3319FEC0")]
    [global::System.Runtime.InteropServices.ComConversionLossAttribute()]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface ISchemaObject {
        
        /// <summary>
        /// ComConversionLoss on this interface marks members that could not be given managed types.
        /// Properties, the Property indexer, get_Collection and get_ServerEvent therefore return
        /// raw IntPtr values with no wrapper, conversion or reference management by the runtime, so
        /// the caller must know what each pointer addresses before converting or dereferencing it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        System.IntPtr Properties {
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            get;
        }
        
        /// <summary>
        /// Returns the same ISchemaElements type as get_List, ServerEvents and ClientEvents,
        /// wrapped in a runtime-callable wrapper. A null interface pointer from the COM side
        /// becomes null here, so check the result before enumerating it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        CCPROJECTLib.ISchemaElements Collections {
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// IndexerName gives this string-keyed indexer the metadata name Property, so reflection
        /// and other languages see get_Property, while C# still writes obj[name]. Like Properties
        /// it yields only a raw pointer for sName, with no managed object to work with.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Property")]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        System.IntPtr this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName] {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// C# has no named parameterized properties, so this accessor is a plain method with a get_
        /// name; late-bound callers reach it through dispatch id 4. Like the Property indexer it
        /// returns a raw pointer for the name passed in.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        System.IntPtr get_Collection([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        string Name {
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The dispatch ids jump from 5 to 101 here. Late-bound callers bind by these numbers and
        /// early-bound callers by declaration order, so neither the ids nor the sequence of members
        /// may be changed to close the gap. get_List returns an enumerable ISchemaElements for the
        /// given name.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        CCPROJECTLib.ISchemaElements get_List([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Returns a raw pointer for the named entry, whereas get_ClientEvent returns a typed
        /// ISchemaEvent; to read anything through this result, the caller must convert the pointer
        /// itself.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(102)]
        System.IntPtr get_ServerEvent([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// ServerEvents and ClientEvents both come back as ISchemaElements, whose elements arrive
        /// as plain object values; the element type is not fixed by this interface and must be cast
        /// at the call site.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(103)]
        CCPROJECTLib.ISchemaElements ServerEvents {
            [global::System.Runtime.InteropServices.DispIdAttribute(103)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Only a setter is declared, so assigning _typelib compiles but reading it does not. The
        /// assigned value is handed to the COM object as an IDispatch pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(104)]
        object _typelib {
            [global::System.Runtime.InteropServices.DispIdAttribute(104)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(105)]
        string Caption {
            [global::System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Unlike get_ServerEvent this lookup returns a typed ISchemaEvent, so Name, Description
        /// and Caption can be read directly. Whether an unknown name yields null or an error is up
        /// to the COM object: a null pointer becomes null here and a failing HRESULT becomes an
        /// exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(106)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        CCPROJECTLib.ISchemaEvent get_ClientEvent([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Same collection type as ServerEvents, so the same enumeration and index rules apply.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(107)]
        CCPROJECTLib.ISchemaElements ClientEvents {
            [global::System.Runtime.InteropServices.DispIdAttribute(107)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(108)]
        bool HasDependentProps {
            [global::System.Runtime.InteropServices.DispIdAttribute(108)]
            get;
        }
    }
    
    /// <summary>
    /// Interface ISchemaProperty
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("87CC63D8-476D-49AA-8254-641D6179571B")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface ISchemaProperty {
        
        /// <summary>
        /// Every member of this interface except getProperty is a get-only property, so it offers
        /// no way to change the values through this type. The string members come back as BSTR
        /// copies and may be null.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        string Name {
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string Caption {
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        string Description {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Type and DataType return the COM enumeration values as the managed enums PropertyType
        /// and PropertyDataType. The runtime does not check the number against the enum's declared
        /// members, so an undeclared value passes through unchanged; a switch over these values
        /// needs a default case.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        CCPROJECTLib.PropertyType Type {
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        string Source {
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        CCPROJECTLib.PropertyDataType DataType {
            [global::System.Runtime.InteropServices.DispIdAttribute(6)]
            get;
        }
        
        /// <summary>
        /// The bool members here (Required, ReadOnly, CustomDialog and the others) carry no
        /// MarshalAs, so they use COM interop's default conversion for bool, VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        bool Required {
            [global::System.Runtime.InteropServices.DispIdAttribute(7)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        bool ReadOnly {
            [global::System.Runtime.InteropServices.DispIdAttribute(8)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        bool CustomDialog {
            [global::System.Runtime.InteropServices.DispIdAttribute(9)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        string DialogPath {
            [global::System.Runtime.InteropServices.DispIdAttribute(10)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        string ValidationRule {
            [global::System.Runtime.InteropServices.DispIdAttribute(11)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        string ValidationMessage {
            [global::System.Runtime.InteropServices.DispIdAttribute(12)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        bool FromListOnly {
            [global::System.Runtime.InteropServices.DispIdAttribute(13)]
            get;
        }
        
        /// <summary>
        /// Default is returned as a string whatever DataType reports, so a caller who needs a typed
        /// default must convert it according to DataType.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        string Default {
            [global::System.Runtime.InteropServices.DispIdAttribute(14)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        bool Visible {
            [global::System.Runtime.InteropServices.DispIdAttribute(15)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        string DependsFrom {
            [global::System.Runtime.InteropServices.DispIdAttribute(16)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        string DialogParams {
            [global::System.Runtime.InteropServices.DispIdAttribute(17)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        string DefaultFilter {
            [global::System.Runtime.InteropServices.DispIdAttribute(18)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        string XPathQuery {
            [global::System.Runtime.InteropServices.DispIdAttribute(19)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        bool IsLanguageDependent {
            [global::System.Runtime.InteropServices.DispIdAttribute(20)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        string GroupByField {
            [global::System.Runtime.InteropServices.DispIdAttribute(21)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        string GroupBy {
            [global::System.Runtime.InteropServices.DispIdAttribute(22)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(23)]
        string XSL {
            [global::System.Runtime.InteropServices.DispIdAttribute(23)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Reads a value by name as a string; both the key and the result cross as BSTR. How an
        /// empty or unknown name is answered is decided by the COM object, and a failure surfaces
        /// as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(24)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(25)]
        bool IsScriptable {
            [global::System.Runtime.InteropServices.DispIdAttribute(25)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(26)]
        bool SpecReadOnly {
            [global::System.Runtime.InteropServices.DispIdAttribute(26)]
            get;
        }
    }
    
    /// <summary>
    /// Interface ISchemaTemplate
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("B7551387-D3FC-4FEF-B527-AE493DFBA460")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface ISchemaTemplate {
        
        /// <summary>
        /// Initialize takes two strings and an application object passed as IUnknown, so any
        /// COM-callable object can be passed without IDispatch support. The interface itself does
        /// not enforce that Initialize runs before the other members are read.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void Initialize([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sLang, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pApp);
        
        /// <summary>
        /// search and update are get-only string properties, not methods, so they take no arguments
        /// and each read is a fresh call to the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        string search {
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        string update {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        string _parsingError {
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Template is returned as an IDispatch pointer wrapped in object, so without a further
        /// interface cast it can only be used through late binding, for example with dynamic.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        object Template {
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Same name-in, string-out pattern as ISchemaProperty.getProperty, here under dispatch id
        /// 6.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string propertyName);
        
        /// <summary>
        /// Returns a typed IPropertySetCollection for a collection name, unlike
        /// ISchemaObject.get_Collection, which returns a raw pointer for the same kind of argument.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        CCPROJECTLib.IPropertySetCollection getCollection([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string collectionName);
    }
    
    /// <summary>
    /// Interface IStatusBar
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("08EEC805-7F98-4484-AE69-80EFEA7420F0")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface IStatusBar {
        
        /// <summary>
        /// varData crosses as a VARIANT, so strings, numbers or COM objects can all be passed. How
        /// nIndex maps to a slot and which variant types are accepted is decided by the COM object;
        /// if it returns a failing HRESULT, the call throws.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        void SetData([global::System.Runtime.InteropServices.InAttribute()] int nIndex, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varData);
    }
    
    /// <summary>
    /// Interface IUndoBuffer
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("64B4EC70-C3EE-4929-8A4D-293A56BD5CF8")]
    [global::System.Runtime.InteropServices.ComConversionLossAttribute()]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface IUndoBuffer {
        
        /// <summary>
        /// ComConversionLoss on this interface covers the IntPtr results of StartTransaction and
        /// get_RedoItem: the caller gets an unmarshalled pointer and must manage it.
        /// StartTransaction takes a name, a script string and a context object passed as IDispatch.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        System.IntPtr StartTransaction([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sScript, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContextObject);
        
        /// <summary>
        /// The strings are passed as BSTR and the context object as IDispatch, the same context
        /// type used by StartTransaction, PurgeContext and the Context property.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        void AddCommand([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sScript, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sCounterScript, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContextObject);
        
        /// <summary>
        /// Count is fetched from the COM object on each access rather than held on the managed
        /// side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        int Count {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        void Reset();
        
        /// <summary>
        /// Suspend and Resume take no arguments and return nothing; Suspended is the member that
        /// reports the state. If a failure can occur between the two calls, pairing them in
        /// try/finally keeps them balanced.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        void Suspend();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        void Resume();
        
        /// <summary>
        /// IndexerName sets the metadata name ItemName, so reflection and other languages see
        /// get_ItemName(int). In C# the buffer is indexed as buffer[n] and yields a string for each
        /// position.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("ItemName")]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        string this[[global::System.Runtime.InteropServices.InAttribute()] int nItem] {
            [global::System.Runtime.InteropServices.DispIdAttribute(7)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        void Undo();
        
        /// <summary>
        /// UndoN takes a count in one call instead of a loop over Undo. What a count of zero, a
        /// negative number or one above Count does is left to the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        void UndoN([global::System.Runtime.InteropServices.InAttribute()] int nCount);
        
        /// <summary>
        /// Takes a context object as IDispatch, matching the context parameter of StartTransaction
        /// and AddCommand.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        void PurgeContext([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContextObject);
        
        /// <summary>
        /// Context is the only read-write property in this interface. Its getter and setter share
        /// dispatch id 11, as property get and put do under IDispatch, and both cross as IDispatch.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        object Context {
            [global::System.Runtime.InteropServices.DispIdAttribute(11)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(11)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        bool Suspended {
            [global::System.Runtime.InteropServices.DispIdAttribute(12)]
            get;
        }
        
        /// <summary>
        /// Returns a typed IUndoTransaction, while StartTransaction returns only a raw pointer. A
        /// null pointer becomes null here, so check the result before use.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        CCPROJECTLib.IUndoTransaction ActiveTransaction {
            [global::System.Runtime.InteropServices.DispIdAttribute(13)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        void Redo();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        int RedoCount {
            [global::System.Runtime.InteropServices.DispIdAttribute(15)]
            get;
        }
        
        /// <summary>
        /// Takes the application object as IUnknown rather than IDispatch, the same pattern as
        /// ISchemaTemplate.Initialize, so the object needs no dispatch support to be passed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        void Initialize([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pApplication);
        
        /// <summary>
        /// Takes a position and returns an unmarshalled pointer rather than a string like the
        /// ItemName indexer. Because C# has no named indexed properties, it appears as a get_
        /// method under dispatch id 17.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        System.IntPtr get_RedoItem([global::System.Runtime.InteropServices.InAttribute()] int nIndex);
        
        /// <summary>
        /// Maps a command id to an int result whose meaning is set by the COM object. The result is
        /// the method's return value, and a failing HRESULT is raised as an exception instead of
        /// being returned.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        int QueryStatus([global::System.Runtime.InteropServices.InAttribute()] int nCmdID);
    }
}
