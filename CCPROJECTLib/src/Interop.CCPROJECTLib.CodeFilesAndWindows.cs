/*
 * Declares managed views of COM interfaces from the CCPROJECTLib type library, so .NET code can
 * call objects that live in COM rather than implement them. Every interface is marked ComImport
 * with a fixed GUID. A caller gets an object from COM, casts it to one of these interfaces, and
 * the runtime sends each call to the COM method whose vtable slot matches the member's position in
 * its declaration, or by DispId when called late-bound. Strings cross as BSTRs, object values as
 * VARIANTs, and typed or IDispatch arguments as interface pointers. The managed side holds no
 * state, so any needed call order is kept by the COM objects.
 */
namespace CCPROJECTLib {
    
    
    /// <summary>
    /// These attributes mark ICodeFiles as an interface the runtime does not implement itself. The
    /// GUID must equal the interface ID in the type library. The flag value 4160 combines
    /// TypeLibTypeFlags FDual and FDispatchable, so callers can reach the interface through its
    /// vtable and also through IDispatch using the DispIds below.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("E1F84D5E-C98F-475E-AAC1-3E95AE465A15")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICodeFiles : ICCCollection {
        
        /// <summary>
        /// The name goes in as a BSTR and the result comes back as a BSTR, which the marshaler
        /// turns into a managed string and then frees.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Both the name and the value cross as BSTRs. DispId 3 is the number late-bound callers
        /// use for this member, so changing it breaks IDispatch callers even though vtable calls
        /// keep working.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void putProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);

        /// <summary>
        /// Each member's position in this declaration fixes its vtable slot. Members must not be
        /// reordered, inserted or removed unless the COM interface changes the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void removeProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT. The caller gets whatever
        /// managed type the VARIANT maps to: for example, VT_I4 arrives as a boxed int and VT_BSTR
        /// as a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object getPropertyVariant([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Value is sent as a VARIANT built from the managed object's runtime type. A boxed int
        /// becomes VT_I4, a string becomes VT_BSTR, and a null reference becomes VT_EMPTY.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(110)]
        void putPropertyVariant([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// No PreserveSig attribute is present, so a failure HRESULT from the COM object is turned
        /// by the runtime into a managed exception. This holds for every member in these
        /// interfaces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(112)]
        void eliminate();

        /// <summary>
        /// Like eliminate, this passes no arguments. Any state it changes stays inside the COM
        /// object, and the managed wrapper keeps none of its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        void initCollections();

        /// <summary>
        /// CleanUp also appears on IDesignWindow with a different DispId (8 there, 114 here).
        /// DispIds only need to be unique within one interface, not across interfaces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        void CleanUp();

        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, the standard member COM clients call to get an enumerator.
        /// The custom marshaler wraps the returned IEnumVARIANT as an IEnumerator, which makes
        /// foreach over an ICodeFiles work. The new keyword hides the GetEnumerator inherited
        /// through ICCCollection, so calls bind to this marshaled version.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d" +
            "50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound clients can index the object
        /// directly. The element comes back as a VARIANT typed as object, and the caller has to
        /// cast it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Item([System.Runtime.InteropServices.In()] int Index);

        /// <summary>
        /// The new element crosses as a VARIANT, so either an interface pointer or a plain value
        /// can be passed. This parameter lacks the In attribute its neighbours have, but for a
        /// by-value parameter that makes no difference to marshaling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        void add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object newVal);

        /// <summary>
        /// Index is a 32-bit int passed by value. The COM object decides whether counting starts at
        /// zero or one and how an out-of-range index is handled; that case reaches this code as an
        /// exception only if a failure HRESULT comes back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        void remove(int Index);

        /// <summary>
        /// The created element comes back as a VARIANT. A COM interface pointer inside it arrives
        /// as a runtime callable wrapper, which the caller casts to the interface it expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(203)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object createNew();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(204)]
        void removeAll();

        /// <summary>
        /// The two move methods each take one int, named nFirst here and nSecond in moveUp. The COM
        /// object, not this declaration, fixes what each index refers to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(205)]
        void moveDown([System.Runtime.InteropServices.In()] int nFirst);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(206)]
        void moveUp([System.Runtime.InteropServices.In()] int nSecond);

        /// <summary>
        /// Both arguments are In: the anchor index is an int and the element is a VARIANT. The same
        /// managed-to-VARIANT mapping as in add applies to the element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(207)]
        void insertAfter([System.Runtime.InteropServices.In()] int nIndex, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object newVal);

        /// <summary>
        /// This is a method with a get_ prefix rather than a property, so C# calls it as
        /// get_indexOf(x). The object is sent as a VARIANT and the result is a 32-bit int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(208)]
        int get_indexOf([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object Object);

        /// <summary>
        /// Save and Load take no arguments, so any location or source they use is held inside the
        /// COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void Save();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void Load();

        /// <summary>
        /// DispIds do not have to be contiguous. In this range 10 and 15 are skipped, and
        /// late-bound callers find members only by the exact numbers declared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void publish();

        /// <summary>
        /// Both the block name and the component ID are BSTRs. A null managed string crosses as a
        /// null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void navigateToBlock([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sBlockName, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sComponentID);

        /// <summary>
        /// UnmanagedType.Interface sends the CodeFile as a pointer to its own interface rather than
        /// as IDispatch. IDesignWindow.CloseFile differs: it takes a plain IDispatch object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void Open([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CodeFile pFile);

        /// <summary>
        /// close takes the same typed pointer as Open, so a CodeFile reference that was passed to
        /// Open can be passed here unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void close([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CodeFile pFile);

        /// <summary>
        /// sort takes no comparison argument; the COM object decides the resulting order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void sort();
    }

    /// <summary>
    /// The attribute set matches ICodeFiles, but this interface has no base interface and no
    /// enumerator.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("FEC66442-B798-4651-8CAE-506CEEF51FA9")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IComponentEvent {
        
        /// <summary>
        /// The three string property members reuse DispIds 2 to 4 from ICodeFiles. Late-bound code
        /// using those numbers therefore reaches the matching member on either object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void putProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void removeProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// For COM interop methods, the bool argument marshals by default as a VARIANT_BOOL, where
        /// true is -1 and false is 0. The new action comes back as a typed CCAction pointer, not a
        /// VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        CCAction AddAction([System.Runtime.InteropServices.In()] bool bFireEvent);
        /// <summary>
        /// This getter has no DispId or MarshalAs of its own, so a CCActions return gets the
        /// default interface marshaling. Its vtable slot is the one right after AddAction.
        /// </summary>
        CCActions actions { get; }
    }

    /// <summary>
    /// This interface has no enumerator, so callers walk it with Count and get_ItemByIndex instead
    /// of foreach.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F5898C94-4E93-43F5-8E14-0D6C49178428")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IComponentEvents {
        
        /// <summary>
        /// The created ComponentEvent comes back as a typed pointer, so unlike ICodeFiles.createNew
        /// the caller needs no cast from object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ComponentEvent add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sType);

        /// <summary>
        /// Removal here goes by name, not by index as in ICodeFiles.remove. The COM object decides
        /// what an unknown name does, and a failure HRESULT surfaces as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void remove([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);

        /// <summary>
        /// This declaration does not state whether the index starts at zero or one. Check that base
        /// against Count before writing a loop over the items.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ComponentEvent get_ItemByIndex([System.Runtime.InteropServices.In()] int nIndex);
        /// <summary>
        /// Like actions, Count has no DispId or marshaling attributes, and its getter takes the
        /// last vtable slot of this interface.
        /// </summary>
        int Count { get; }
    }

    /// <summary>
    /// This interface defines methods and properties corresponding to the CodeCharge
    /// Studio Design Window
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("12D90A59-DD1B-444C-BCF4-B03559A652C6")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDesignWindow {
        
        /// <summary>
        /// Read-only value which is the collection of all opened files in Editor
        /// ICCElementCollection is a collection of ICCSFile elements
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        ICCElementCollection Files {
            // For COM interface properties, the DispId and MarshalAs go on the accessor. Here the
            // collection is returned as its own interface pointer.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// nType crosses as the underlying value of the FileOpenType enum and sHilight as a BSTR.
        /// The opened file comes back as an ICCSFile pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ICCSFile OpenFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.In()] FileOpenType nType, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sHilight);

        /// <summary>
        /// The file is marshaled as IDispatch, so the argument must be an object that can be
        /// exposed to COM through IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void CloseFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pFile);

        /// <summary>
        /// The result crosses as a VARIANT_BOOL. The COM object does the path comparison, so this
        /// code does not decide whether case or separators matter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        bool IsFileOpened([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath);

        /// <summary>
        /// The text crosses as a BSTR. Callers can read canPaste before calling this.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void PasteText([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sText);

        /// <summary>
        /// Read-only value which is the currently Active file
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        ICCSFile ActiveFile {
            // Each read of this getter goes to the COM object; the managed side caches nothing, so
            // a value read earlier may not match a later read.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The application object is passed as IDispatch. Nothing in this declaration enforces
        /// calling Initialize first or CleanUp last; any such rule is checked, if at all, by the
        /// COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void Initialize([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pApp);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void CleanUp();

        /// <summary>
        /// Read-only parameter which tells if paste operation is allowed now or not
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        bool canPaste {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            get;
        }

        /// <summary>
        /// IndexerName makes this indexer appear in metadata as FileInProject instead of Item. C#
        /// still writes window[file], while other .NET languages see a FileInProject property that
        /// takes an ICCSFile.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("FileInProject")]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        bool this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile] {
            // The indexer has only a getter, so it can be read but not assigned. The result is a
            // VARIANT_BOOL mapped to bool.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }

        /// <summary>
        /// The target is passed as IDispatch, followed by two ints. The COM object fixes whether
        /// line and position count from zero or one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void SetPositionInText([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, [System.Runtime.InteropServices.In()] int nLine, [System.Runtime.InteropServices.In()] int nPosition);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void SetSelectionInText([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, [System.Runtime.InteropServices.In()] int nLine, [System.Runtime.InteropServices.In()] int nStartPos, [System.Runtime.InteropServices.In()] int nEndPos);

        /// <summary>
        /// There is no target argument, so this acts on selection state held inside the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void ReplaceSelectionInText([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sReplaceWith);

        /// <summary>
        /// Refresh accepts any object that can be marshaled as IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void Refresh([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);

        /// <summary>
        /// As with the other properties in this interface, the DispId appears both on the property
        /// and on its getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        bool AllowComponentInsert {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(15)]
            get;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void activate();

        /// <summary>
        /// varIn1 is passed by reference as a VARIANT, so the COM object may replace it, and after
        /// the call the caller's variable holds whatever value comes back. The command ID is a
        /// plain int and the result is another VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ExecCommand([System.Runtime.InteropServices.In()] int CMDID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object varIn1);

        /// <summary>
        /// This is a get_ method taking an argument rather than a property, so C# calls it as
        /// get_IsObjectOpened(obj). The argument goes as IDispatch and the answer comes back as a
        /// VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        bool get_IsObjectOpened([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp);
    }

    /// <summary>
    /// Interface is implemented by all language add-ins
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("96F503AF-FDB9-4FC1-B7DA-3DD33C502C5D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ILanguage {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Initialize();

        /// <summary>
        /// The parameter is named sName here but Name on ICodeFiles and IComponentEvent. Parameter
        /// names affect only named-argument calls, not vtable or DispId binding.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);

        /// <summary>
        /// DispIds 3 and 4 are not declared in this interface. Late binding uses only the numbers
        /// actually given, so this member is found at 5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void UpdateFileExtForPHP();
    }

    /// <summary>
    /// This interface defines methods and properties corresponding to the CodeCharge
    /// Studio LocaleInfo Object
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("7F0493BC-D949-4B07-92DE-E446375FF9B6")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ILocaleInfo {
        
        /// <summary>
        /// This interface numbers its property members from 1, whereas ICodeFiles and
        /// IComponentEvent start at 2. Code must not assume one DispId means the same member across
        /// these interfaces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void putProperty([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sValue);

        /// <summary>
        /// The destination is passed as a LocaleInfo interface pointer rather than IDispatch, and
        /// the source is the object the call is made on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void CopyTo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] LocaleInfo pTo);
    }

    /// <summary>
    /// This interface defines methods and properties corresponding to the Coe Studio
    /// message window
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("B0A67B81-5E8D-43B3-B1C4-3217E3CB3F56")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IMessagesWindow {
        
        /// <summary>
        /// Adds one entry in the log window
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void AddLogEntry([System.Runtime.InteropServices.In()] CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sEntry);

        /// <summary>
        /// Clears log
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void ClearLog();

        /// <summary>
        /// Shows Log window
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void Show([System.Runtime.InteropServices.In()] bool bShow);

        /// <summary>
        /// Starts the find with parameter
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void StartFind([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFindWhat);

        /// <summary>
        /// Finishes find and adds results like "End of search" to Find result window
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void FinishFind();

        /// <summary>
        /// Adds find entry
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void AddFindEntry([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.In()] int nLine, [System.Runtime.InteropServices.In()] int nPosition, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLine, [System.Runtime.InteropServices.In()] bool bOpened, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);

        /// <summary>
        /// Clears Find window
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void ClearFind();

        /// <summary>
        /// The host is passed as IDispatch, as in IDesignWindow.Initialize. Any setup the other
        /// members depend on happens inside the COM object, since the wrapper holds no state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void Initialize([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pCodeCharge);

        /// <summary>
        /// Adds one entry in the log window
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void AddLogEntryEx([System.Runtime.InteropServices.In()] CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sText, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFile, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLine);

        /// <summary>
        /// Count of messages with specified priority
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("MsgCount")]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int this[[System.Runtime.InteropServices.In()] CCMSGWINDOW_ENTRY_PRIORITY Priority] {
            // C# reads this indexer as window[priority]. The CCMSGWINDOW_ENTRY_PRIORITY value is
            // sent as its underlying enum value and the count comes back as a 32-bit int.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            get;
        }

        /// <summary>
        /// Three strings come back through out parameters. Each is a BSTR allocated by the COM
        /// object, which the marshaler converts to a managed string. There is no return value, so a
        /// bad index shows up as an exception only if the COM object returns a failure HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void GetMsgItem([System.Runtime.InteropServices.In()] CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.In()] int nIndex, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string psText, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string psFile, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string psLine);
    }

    /// <summary>
    /// Unlike ICodeFiles, this interface derives directly from IEnumerable, so foreach over it
    /// compiles and binds to the GetEnumerator redeclared below.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C7F7780C-C96C-49C7-B339-56F0E4FAA791")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IObjectCreator : System.Collections.IEnumerable {
        
        /// <summary>
        /// This follows the same DISPID_NEWENUM pattern as ICodeFiles. The new keyword hides
        /// IEnumerable.GetEnumerator, so calls go through the custom marshaler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler" +
            ", CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d" +
            "50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// The ProgID goes in as a BSTR and the created object comes back as a VARIANT, which the
        /// caller casts to the interface it expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object createNew([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sProgID);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void removeAll();

        /// <summary>
        /// The GUID is passed by value as a 16-byte structure, while getGUID returns a string. The
        /// two calls are therefore not direct inverses in type: feeding getGUID's result back into
        /// this method needs new Guid(string) first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getProgID([System.Runtime.InteropServices.In()] System.Guid guid);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getGUID([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sProgID);

        /// <summary>
        /// The version is returned as a plain 32-bit int; this declaration does not say how it is
        /// encoded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int getVersion();
    }

    /// <summary>
    /// Event interace for PropertyData object
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("3680DC0C-5071-45B3-8D59-810D126F8F87")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IPropertiesDataEvents {
        
        /// <summary>
        /// The only event method takes no arguments. A sink implementing this interface learns that
        /// a property changed but not which one, and has to read any values it needs itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void PropertyChanged();
    }
}
