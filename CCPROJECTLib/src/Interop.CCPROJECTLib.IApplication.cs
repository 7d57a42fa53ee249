/*
 * Declares the managed view of a COM application object through which .NET code drives project,
 * page, file, folder, code-block and schema operations implemented in native code. The runtime
 * wraps a native object and routes each call either through the vtable, in declaration order, or
 * through IDispatch using the DispId on each member. Strings cross the boundary as BSTRs. Object
 * parameters travel as IDispatch, IUnknown or VARIANT according to their MarshalAs, and model
 * types such as CCPage, CCComponent and ICCSFile travel as interface pointers. The interface
 * declares no fields, so every member call goes to the wrapped native object.
 */
namespace CCPROJECTLib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport marks this as a description of an existing COM interface identified by the Guid
    /// below, so casting a COM wrapper to IApplication performs a QueryInterface for that Guid, and
    /// any change to the Guid makes the cast fail. TypeLibType 4160 is FDual (64) plus
    /// FDispatchable (4096), so the interface can be reached through both its vtable and IDispatch.
    /// No member uses PreserveSig, so a failing HRESULT from any call is raised as an exception,
    /// and each C# return value stands for the native out-retval parameter.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("D5D5B28A-6B04-43C2-A3B7-D94A42FD3FB5")]
    public interface IApplication
    {
        /// <summary>
        /// No InterfaceType attribute is given, so the interface is treated as dual, and
        /// early-bound calls use vtable slots in declaration order starting with this member.
        /// Inserting, removing or reordering members shifts every later slot and invokes the wrong
        /// native function without any error. DispId 11 matters only when the object is called
        /// late-bound through IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void NewProjectDlg();
        
        /// <summary>
        /// The enum is marshalled as its underlying integer, so the member values of
        /// OpenProjectType must stay in step with the type library's definition.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void OpenProjectDlg([System.Runtime.InteropServices.In()] OpenProjectType eType);
        
        /// <summary>
        /// Each string is converted to a BSTR for the call and freed by the marshaller afterwards.
        /// A null string arrives as a null BSTR, not an empty one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void NewProject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLang);
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void OpenProject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath);
        
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void NewPageDlg([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath);
        
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void OpenPageDlg();
        
        /// <summary>
        /// The page is passed as an interface pointer, and the result string is built from the
        /// retval BSTR, which the marshaller then frees. With the COM default for interface
        /// methods, the bool is marshalled as VARIANT_BOOL, so true arrives as -1 and false as 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string PublishPage([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCPage pPage, [System.Runtime.InteropServices.In()] bool bPublishIncludedPages);
        
        /// <summary>
        /// A null BSTR from native code arrives as a null string, so callers should not assume a
        /// non-null result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string PublishProject();
        
        /// <summary>
        /// Exit takes no arguments and returns nothing, so a failing HRESULT, surfacing as an
        /// exception, is the only outcome a caller can observe.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void Exit();
        
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void PageShowMode([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCPage pPage, [System.Runtime.InteropServices.In()] DesignMode Mode);
        
        /// <summary>
        /// This has the same three leading strings as NewProject, with a fourth BSTR appended. All
        /// four parameters are strings, so a swapped pair compiles and marshals without complaint.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        void NewProjectFromScript([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLang, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sScript);
        
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string NewFolder([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFullRootPath, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// The new path comes before the old path. Both are strings, so passing them in the other
        /// order is not caught at compile time or during marshalling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void RenameFolder([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sNewFullPath, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sOldFullPath);
        
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        void DeleteFolder([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// The get_ prefix with a name argument matches the accessor form of a parameterized COM
        /// property, which C# cannot declare as a property. The returned collection is an interface
        /// pointer wrapped by the runtime.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ICCElementCollection get_typelibList([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// The method takes the page as an interface pointer and the force flag as VARIANT_BOOL,
        /// and its retval VARIANT_BOOL maps to the bool result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        bool SavePage([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCPage pPage, [System.Runtime.InteropServices.In()] bool bForce);
        
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        void SaveProject([System.Runtime.InteropServices.In()] bool bForce);
        
        /// <summary>
        /// The three flags share one type, so only their position tells them apart, in the order
        /// force, opened-only-in-IDE, only-project-pages. CloseProject takes the same three in the
        /// same order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        void SaveAll([System.Runtime.InteropServices.In()] bool bForce, [System.Runtime.InteropServices.In()] bool bOpenedOnlyInIDE, [System.Runtime.InteropServices.In()] bool bOnlyProjectPages);
        
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        void ShowComponentDlg([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCComponent pComp);
        
        /// <summary>
        /// pPage is typed object and marshalled as IDispatch, so native code receives a dispatch
        /// pointer for whatever object is passed. sNewPath has no In attribute, but as a by-value
        /// string it is still marshalled into native code only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        bool RequestFileOperation([System.Runtime.InteropServices.In()] FileOperationType Type, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pPage, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sNewPath);
        
        /// <summary>
        /// hwnd is a 32-bit int. A window handle held as IntPtr must be narrowed with ToInt32,
        /// which throws OverflowException on a 64-bit process when the handle does not fit.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        void ShowErrorInfoDlg([System.Runtime.InteropServices.In()] int hwnd, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);
        
        /// <summary>
        /// Initialize uses the same 32-bit hwnd convention as ShowErrorInfoDlg, and bShowUI travels
        /// as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        void Initialize([System.Runtime.InteropServices.In()] int hwnd, [System.Runtime.InteropServices.In()] bool bShowUI);
        
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        void SetStatusText([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sText);
        
        /// <summary>
        /// AboutDlg uses the same 32-bit hwnd narrowing as ShowErrorInfoDlg and Initialize.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        void AboutDlg([System.Runtime.InteropServices.In()] int hwnd);
        
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        void RenameProjectDlg();
        
        [System.Runtime.InteropServices.DispIdAttribute(43)]
        void GenerateProject();
        
        /// <summary>
        /// __PublishProject keeps its leading underscores as declared. It takes no arguments and
        /// returns nothing, so its position in the member list is what binds it to its vtable slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(44)]
        void __PublishProject();
        
        [System.Runtime.InteropServices.DispIdAttribute(47)]
        void Activation();
        
        [System.Runtime.InteropServices.DispIdAttribute(51)]
        void SavePageAs([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCPage pPage);
        
        [System.Runtime.InteropServices.DispIdAttribute(52)]
        void PublishCommonFiles();
        
        /// <summary>
        /// The returned ICCSFile is a runtime callable wrapper that holds a reference on the native
        /// object until the wrapper is collected or released with Marshal.ReleaseComObject.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(53)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ICCSFile OpenFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath);
        
        [System.Runtime.InteropServices.DispIdAttribute(54)]
        void GenerateFolder([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFolder);
        
        [System.Runtime.InteropServices.DispIdAttribute(55)]
        void PublishFolder([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFolder);
        
        /// <summary>
        /// The file travels as an interface pointer and the force flag as VARIANT_BOOL, and the
        /// retval VARIANT_BOOL maps back to bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(58)]
        bool SaveFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile, [System.Runtime.InteropServices.In()] bool bForce);
        
        [System.Runtime.InteropServices.DispIdAttribute(61)]
        void MoveFileToProject([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
        
        [System.Runtime.InteropServices.DispIdAttribute(62)]
        void SaveFileAs([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile);
        
        [System.Runtime.InteropServices.DispIdAttribute(63)]
        bool CloseActivePage([System.Runtime.InteropServices.In()] bool bForce);
        
        /// <summary>
        /// CloseProject takes the same three VARIANT_BOOL flags as SaveAll in the same order, so
        /// code passing one set of flags to both calls can reuse the same arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        void CloseProject([System.Runtime.InteropServices.In()] bool bForce, [System.Runtime.InteropServices.In()] bool bOpenedOnlyInIDE, [System.Runtime.InteropServices.In()] bool bOnlyProjectPages);
        
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        void FindInFiles();
        
        /// <summary>
        /// This is another parameterized accessor form. It returns a late-bound IDispatch object
        /// typed object, so members on the result are reached through dynamic or reflection unless
        /// it is cast to a known interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(66)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object get_SccProvider([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProviderName);
        
        /// <summary>
        /// pPage is an IDispatch object here, while PublishPage and SavePage take a CCPage
        /// interface. Both reach native code as interface pointers, but this member accepts any
        /// object at compile time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(67)]
        void GeneratePage([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pPage);
        
        [System.Runtime.InteropServices.DispIdAttribute(68)]
        void ReplaceInFiles();
        
        [System.Runtime.InteropServices.DispIdAttribute(69)]
        void ShowHelp([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sRelativePath);
        
        [System.Runtime.InteropServices.DispIdAttribute(71)]
        void __PublishFolder();
        
        [System.Runtime.InteropServices.DispIdAttribute(73)]
        void ShowWaitCursor([System.Runtime.InteropServices.In()] bool bShow);
        
        [System.Runtime.InteropServices.DispIdAttribute(77)]
        void __GenerateFolder();
        
        /// <summary>
        /// CodeFile is passed as an interface pointer, and the retval VARIANT_BOOL maps back to
        /// bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(78)]
        bool SaveCodeFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CodeFile pFile, [System.Runtime.InteropServices.In()] bool bForce);
        
        [System.Runtime.InteropServices.DispIdAttribute(80)]
        void OpenObjectExternally([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);
        
        /// <summary>
        /// This takes the same name argument as get_typelibList, but the result is an untyped
        /// IDispatch object rather than an ICCElementCollection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(82)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object get_typelibListXML([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        [System.Runtime.InteropServices.DispIdAttribute(83)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFileEncoding([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFileEncodingName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAttributeName);
        
        /// <summary>
        /// The call yields two values: the retval VARIANT_BOOL returned as bool, and bState as a
        /// separate out VARIANT_BOOL. Because bState is out, nothing is sent in through it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(84)]
        bool GetAllowModify4Object([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, out bool bState);
        
        /// <summary>
        /// Both the result and pInVar are VARIANTs, because UnmanagedType.Struct on object means
        /// VARIANT. For example, an int is sent as VT_I4, a string as VT_BSTR, and null as
        /// VT_EMPTY. pInVar is by ref, so the caller passes an assignable variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(85)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ExecCommand([System.Runtime.InteropServices.In()] ApplicationCommand CMDID, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Optional(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pInVar);
        
        /// <summary>
        /// The string result comes back through pbstrOut rather than the return value, so the
        /// method is void, and the caller must read the out variable after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(86)]
        void getCCPageByFile([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCSFile pFile, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrOut);
        
        /// <summary>
        /// The result is a VARIANT, so its managed type depends on what native code stores in it.
        /// Callers should test the runtime type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(91)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object DoXPathQuery([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sQuery);
        
        /// <summary>
        /// LockPaste takes no arguments. When a caller brackets work between LockPaste and
        /// UnlockPaste, a try/finally keeps an exception from a failing HRESULT from skipping the
        /// second call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(92)]
        void LockPaste();
        
        [System.Runtime.InteropServices.DispIdAttribute(93)]
        void UnlockPaste();
        
        /// <summary>
        /// The two interface pointers and the string are passed in only, and bClientEvents travels
        /// as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(98)]
        void checkForAction([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCComponent pComponent, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAction, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCElementCollection pComponents, [System.Runtime.InteropServices.In()] bool bClientEvents);
        
        /// <summary>
        /// ppEvents is declared In and passed by value, so the caller creates and passes the
        /// collection object. The method is void and hands back no new collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(99)]
        void getEventsWithAction([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCComponent pComponent, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAction, [System.Runtime.InteropServices.In()] bool bClientEvents, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICCElementCollection ppEvents);
        
        /// <summary>
        /// The event is passed as an interface pointer, and the resulting collection is wrapped by
        /// the runtime like the one from get_typelibList.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ICCElementCollection getActionCollByName([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAction, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ComponentEvent pEvent);
        
        /// <summary>
        /// sText is a ref BSTR, so callers must pass an assignable string variable rather than a
        /// literal or expression.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        void getCodeBlockText([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sBlockName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sComponentID, [System.Runtime.InteropServices.In()] bool bClient, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string sText);
        
        /// <summary>
        /// Two interface pointers go in, and the retval BSTR is converted into the returned string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string findCodeBlockText([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CodeFile pCodeFile, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CodeBlock pCodeBlock);
        
        /// <summary>
        /// pNode and pPasteXML are untyped IDispatch objects, while the component uses its
        /// interface type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        void insertActionsCode([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sAction, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pNode, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCComponent pComponent, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pPasteXML);
        
        /// <summary>
        /// saveFocus takes no arguments. Where it is paired with restoreFocus, the same try/finally
        /// reasoning as for LockPaste applies.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        void saveFocus();
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        void restoreFocus();
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        bool isActionCodeBlockChanged([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sCodeBlock);
        
        /// <summary>
        /// get_cachedXMLDOM and set_cachedXMLDOM share DispId 1001, so together they form the get
        /// and put accessors of one parameterized dispatch property keyed by name and path.
        /// Late-bound callers tell them apart by invoke kind, not by the id. The DOM is returned as
        /// IUnknown, not IDispatch, so it must be cast to a known interface before its members are
        /// used.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1001)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object get_cachedXMLDOM([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// The setter takes the same name and path arguments as the getter, followed by the value.
        /// The value is sent as an IUnknown pointer, so it must be a COM object or a COM-visible
        /// managed object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1001)]
        void set_cachedXMLDOM([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object ppDOM);
        
        /// <summary>
        /// The getter is keyed by name alone, without the path used by the cachedXMLDOM accessors,
        /// and returns its BSTR as a string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1002)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_pathFromCachedXMLDOM([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        [System.Runtime.InteropServices.DispIdAttribute(1003)]
        void runVisualStudio();
        
        /// <summary>
        /// The instance ID comes back as the native 32-bit retval, mapped to int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1004)]
        int getInstanceID();
        
        /// <summary>
        /// The holder comes back as an IDispatch pointer typed object, so using it requires late
        /// binding or a cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1005)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object getAppHolder();
        
        [System.Runtime.InteropServices.DispIdAttribute(1006)]
        bool isFeature([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pComponent);
        
        [System.Runtime.InteropServices.DispIdAttribute(1007)]
        void ExampleLoadDlg([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sExamplePath);
        
        /// <summary>
        /// One call yields five results: the retval bool and four out parameters, three
        /// VARIANT_BOOLs and one BSTR. Out parameters are not read on entry, so callers can write
        /// isComponent(name, out var b, out var s, out var c, out var m) without initializing
        /// anything.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1008)]
        bool isComponent([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, out bool isBlock, out bool IsSimple, out bool IsContainer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string sMatchName);
        
        /// <summary>
        /// The component name comes first and the schema path second. Both are strings, so a swap
        /// is not caught.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1009)]
        void cachSchemaPath([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sComponentName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPathToSchema);
        
        /// <summary>
        /// getSchemaPath takes the same component-name argument as cachSchemaPath and returns a
        /// BSTR as a string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1010)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getSchemaPath([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sComponentName);
        
        /// <summary>
        /// The component name comes before the language string, the same order getTemplateSchema
        /// uses.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1011)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getPatternSchema([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sComponentName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sCodeLanguage);
        
        [System.Runtime.InteropServices.DispIdAttribute(1012)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string getTemplateSchema([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sComponentName, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sTemplateLanguage);
        
        [System.Runtime.InteropServices.DispIdAttribute(1013)]
        void firePropertyChanged();
        
        /// <summary>
        /// The component is passed as an interface pointer, and the method returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1014)]
        void fireUpdateID([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCComponent pComponent);
        
        [System.Runtime.InteropServices.DispIdAttribute(1015)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string prepareTemplateForUpdateID([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sTemplate);
        
        /// <summary>
        /// nMinutes is a 32-bit float, so fractional values such as 0.5 pass unchanged. A double
        /// argument needs an explicit cast to float.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1016)]
        void autoSaving([System.Runtime.InteropServices.In()] float nMinutes);
        
        /// <summary>
        /// This takes the same component as fireUpdateID, plus a BSTR in and a BSTR out. The result
        /// arrives only through sOut because the method is void.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1018)]
        void fireUpdateIDEx([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCComponent pComponent, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sContent, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string sOut);
        /// <summary>
        /// These properties are declared after every method, so their accessors take the last
        /// vtable slots in the order listed. They carry no DispId or MarshalAs attributes and use
        /// default marshalling. Each read is a separate call into native code.
        /// </summary>
        CCProject project { get; }
        CCCollection databases { get; }
        /// <summary>
        /// options and Translations return object under default COM marshalling, which means
        /// VARIANT, so the managed type of the value depends on what native code returns.
        /// </summary>
        object options { get; }
        object Translations { get; }
        Resources Resources { get; }
        IPropertiesWindow PropertiesWindow { get; }
        /// <summary>
        /// DDObjectModel is the only settable property. Its get and set accessors take consecutive
        /// slots at the end of the vtable, and assigned values are marshalled as VARIANTs.
        /// </summary>
        object DDObjectModel { get; set; }
    }
}
