/*
 * Exposes a creatable COM application object to managed code. ApplicationClass is a
 * runtime-callable wrapper in which every member is an extern stub, and the runtime forwards each
 * call by dispatch id to the native object identified by the class GUID. Constructing the class
 * with new makes the runtime create that COM object. The wrapper declares no fields, so all
 * project, page, file, cache and lock state is held on the native side. Arguments cross the
 * boundary as the marshaling attributes direct: strings as BSTRs, objects as IDispatch, IUnknown
 * or typed interfaces, and VARIANTs as object. Events are declared through _IApplicationEvents as
 * the source interface.
 */
namespace CCPROJECTLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
 
    
    /// <summary>
    ///The CoClass Application.
    ///</summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("C25F6BD9-6AE4-4223-BB0F-9BCE00101434")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_IApplicationEvents))]
    public partial class ApplicationClass : IApplication, Application, _IApplicationEvents_Event {
        
        /// <summary>
        /// This stub has no managed body. InternalCall with the Runtime code type makes the runtime
        /// route the call to the COM object, and because PreserveSig is not set, a failing HRESULT
        /// is raised as an exception rather than returned as a code.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void NewProjectDlg();
        
        /// <summary>
        /// The OpenProjectType argument crosses as its underlying integer value, so any value cast
        /// to the enum reaches the native side unchecked by this wrapper.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void OpenProjectDlg([In()] OpenProjectType eType);
        
        /// <summary>
        /// Each of the three strings is converted to a BSTR for the duration of the call, and a
        /// null string arrives natively as a null BSTR. The order is name, path, then language.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void NewProject([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath, [In()] [MarshalAs(UnmanagedType.BStr)] string sLang);
        
        /// <summary>
        /// The path is the only input. Any result or failure comes back either as native state or
        /// as an exception from the HRESULT.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void OpenProject([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);
        
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void NewPageDlg([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);
        
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void OpenPageDlg();
        
        /// <summary>
        /// The returned string is the native retval BSTR, which the marshaler converts to a managed
        /// string and frees. The bool flag travels as a COM boolean.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string PublishPage([In()] [MarshalAs(UnmanagedType.Interface)] CCPage pPage, [In()] bool bPublishIncludedPages);
        
        /// <summary>
        /// This method takes no arguments, so the project it works on can only come from state
        /// already held by the native object.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string PublishProject();
        
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Exit();
        
        /// <summary>
        /// This member is implemented explicitly and is not public on the class. Callers must cast
        /// the instance to IApplication to invoke it.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IApplication.PageShowMode([In()] [MarshalAs(UnmanagedType.Interface)] CCPage pPage, [In()] DesignMode Mode);
        
        /// <summary>
        /// The first three arguments follow the same name, path and language order as NewProject.
        /// The fourth string, sScript, is the only extra argument.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void NewProjectFromScript([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath, [In()] [MarshalAs(UnmanagedType.BStr)] string sLang, [In()] [MarshalAs(UnmanagedType.BStr)] string sScript);
        
        /// <summary>
        /// Takes a root path and a folder name, and hands back a string produced natively as the
        /// method's retval.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string NewFolder([In()] [MarshalAs(UnmanagedType.BStr)] string sFullRootPath, [In()] [MarshalAs(UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// The new path comes before the old path here. Swapping them still compiles because both
        /// are strings.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RenameFolder([In()] [MarshalAs(UnmanagedType.BStr)] string sNewFullPath, [In()] [MarshalAs(UnmanagedType.BStr)] string sOldFullPath);
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DeleteFolder([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// SpecialName and the get_ prefix make this the accessor of a COM property indexed by
        /// sName. The result is a typed ICCElementCollection, unlike get_typelibListXML, which
        /// returns an untyped IDispatch.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName()]
        public virtual extern ICCElementCollection get_typelibList([In()] [MarshalAs(UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// The bool result is the native retval and is separate from the bForce input. SaveFile and
        /// SaveCodeFile below use the same object-plus-force-flag shape.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SavePage([In()] [MarshalAs(UnmanagedType.Interface)] CCPage pPage, [In()] bool bForce);
        
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveProject([In()] bool bForce);
        
        /// <summary>
        /// The three bools follow the same order as CloseProject's. They are positional and easy to
        /// transpose, so named arguments make call sites clearer.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveAll([In()] bool bForce, [In()] bool bOpenedOnlyInIDE, [In()] bool bOnlyProjectPages);
        
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowComponentDlg([In()] [MarshalAs(UnmanagedType.Interface)] CCComponent pComp);
        
        /// <summary>
        /// pPage is typed as object and marshaled as IDispatch, so any COM-visible object passes
        /// the compiler. The returned bool is the native answer to the request.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IApplication.RequestFileOperation([In()] FileOperationType Type, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pPage, [MarshalAs(UnmanagedType.BStr)] string sNewPath);
        
        /// <summary>
        /// The window handle is passed as a 32-bit int. The second argument is marshaled as
        /// IDispatch, so it can be any COM-visible object.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowErrorInfoDlg([In()] int hwnd, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pObject);
        
        /// <summary>
        /// Takes a window handle as an int and a flag that travels as a COM boolean. The wrapper
        /// itself records neither value.
        /// </summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Initialize([In()] int hwnd, [In()] bool bShowUI);
        
        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetStatusText([In()] [MarshalAs(UnmanagedType.BStr)] string sText);
        
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AboutDlg([In()] int hwnd);
        
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RenameProjectDlg();
        
        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GenerateProject();
        
        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void __PublishProject();
        
        /// <summary>
        /// This is a parameterless, void entry point, so any effect is visible only through native
        /// state or the events the object raises.
        /// </summary>
        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Activation();
        
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SavePageAs([In()] [MarshalAs(UnmanagedType.Interface)] CCPage pPage);
        
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PublishCommonFiles();
        
        /// <summary>
        /// The returned ICCSFile is a runtime-callable wrapper holding a COM reference. That
        /// reference is released when the wrapper is finalized or when Marshal.ReleaseComObject is
        /// called on it.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ICCSFile OpenFile([In()] [MarshalAs(UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// GenerateFolder and PublishFolder each take one folder string. The double-underscore
        /// variants further down take no arguments at all.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GenerateFolder([In()] [MarshalAs(UnmanagedType.BStr)] string bstrFolder);
        
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PublishFolder([In()] [MarshalAs(UnmanagedType.BStr)] string bstrFolder);
        
        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SaveFile([In()] [MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [In()] bool bForce);
        
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void MoveFileToProject([In()] [MarshalAs(UnmanagedType.Interface)] ICCSFile pFile);
        
        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SaveFileAs([In()] [MarshalAs(UnmanagedType.Interface)] ICCSFile pFile);
        
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool CloseActivePage([In()] bool bForce);
        
        /// <summary>
        /// Takes the same three flags in the same order as SaveAll. Callers may pass the same
        /// values to both.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CloseProject([In()] bool bForce, [In()] bool bOpenedOnlyInIDE, [In()] bool bOnlyProjectPages);
        
        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void FindInFiles();
        
        /// <summary>
        /// This is an indexed property accessor keyed by provider name. The result is an IDispatch
        /// returned as object, so callers must use late binding or cast it to a known interface.
        /// </summary>
        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [SpecialName()]
        public virtual extern object get_SccProvider([In()] [MarshalAs(UnmanagedType.BStr)] string bstrProviderName);
        
        /// <summary>
        /// The page is accepted as a plain IDispatch rather than a CCPage. The compiler therefore
        /// does not check what kind of object is supplied.
        /// </summary>
        [DispId(67)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GeneratePage([In()] [MarshalAs(UnmanagedType.IDispatch)] object pPage);
        
        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ReplaceInFiles();
        
        [DispId(69)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowHelp([In()] [MarshalAs(UnmanagedType.BStr)] string sRelativePath);
        
        [DispId(71)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void __PublishFolder();
        
        [DispId(73)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowWaitCursor([In()] bool bShow);
        
        [DispId(77)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void __GenerateFolder();
        
        [DispId(78)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SaveCodeFile([In()] [MarshalAs(UnmanagedType.Interface)] CodeFile pFile, [In()] bool bForce);
        
        [DispId(80)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void OpenObjectExternally([In()] [MarshalAs(UnmanagedType.IDispatch)] object pObject);
        
        /// <summary>
        /// This accessor shares its string key shape with get_typelibList, but returns an untyped
        /// IDispatch object instead of a collection interface.
        /// </summary>
        [DispId(82)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [SpecialName()]
        public virtual extern object get_typelibListXML([In()] [MarshalAs(UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Both inputs are BSTRs, and the answer comes back as a string retval.
        /// </summary>
        [DispId(83)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFileEncoding([In()] [MarshalAs(UnmanagedType.BStr)] string sFileEncodingName, [In()] [MarshalAs(UnmanagedType.BStr)] string sAttributeName);
        
        /// <summary>
        /// Yields two booleans: the method's return value and bState through the out parameter.
        /// bState is assigned only when the call returns without an exception.
        /// </summary>
        [DispId(84)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetAllowModify4Object([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDisp, out bool bState);
        
        /// <summary>
        /// Both the argument and the result are VARIANTs. pInVar is an optional by-reference
        /// VARIANT, so C# callers of this COM method may omit it. The returned object's runtime
        /// type depends on what the native command puts in the VARIANT.
        /// </summary>
        [DispId(85)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ExecCommand([In()] ApplicationCommand CMDID, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref object pInVar);
        
        /// <summary>
        /// Unlike most string-producing members here, this one hands its string back through an out
        /// BSTR parameter instead of a retval.
        /// </summary>
        [DispId(86)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void getCCPageByFile([In()] [MarshalAs(UnmanagedType.Interface)] ICCSFile pFile, [MarshalAs(UnmanagedType.BStr)] out string pbstrOut);
        
        /// <summary>
        /// The result is a VARIANT boxed into object. Callers must test its runtime type before
        /// using it, because the declaration does not fix that type.
        /// </summary>
        [DispId(91)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DoXPathQuery([In()] [MarshalAs(UnmanagedType.BStr)] string sQuery);
        
        /// <summary>
        /// LockPaste and UnlockPaste take no arguments, and the wrapper keeps no counter. Balancing
        /// the two calls is left to callers and the native object.
        /// </summary>
        [DispId(92)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void LockPaste();
        
        [DispId(93)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void UnlockPaste();
        
        /// <summary>
        /// This method mixes typed interfaces (CCComponent, ICCElementCollection) with a BSTR
        /// action name and a COM boolean. It returns nothing.
        /// </summary>
        [DispId(98)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void checkForAction([In()] [MarshalAs(UnmanagedType.Interface)] CCComponent pComponent, [In()] [MarshalAs(UnmanagedType.BStr)] string sAction, [In()] [MarshalAs(UnmanagedType.Interface)] ICCElementCollection pComponents, [In()] bool bClientEvents);
        
        /// <summary>
        /// The collection is an input-only interface reference, and the method returns void with no
        /// out parameter. Any result can therefore only appear through the object passed in or
        /// through native state.
        /// </summary>
        [DispId(99)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void getEventsWithAction([In()] [MarshalAs(UnmanagedType.Interface)] CCComponent pComponent, [In()] [MarshalAs(UnmanagedType.BStr)] string sAction, [In()] bool bClientEvents, [In()] [MarshalAs(UnmanagedType.Interface)] ICCElementCollection ppEvents);
        
        /// <summary>
        /// Takes an action name and a ComponentEvent interface, and returns a typed collection
        /// interface as the retval.
        /// </summary>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ICCElementCollection getActionCollByName([In()] [MarshalAs(UnmanagedType.BStr)] string sAction, [In()] [MarshalAs(UnmanagedType.Interface)] ComponentEvent pEvent);
        
        /// <summary>
        /// sText is passed by reference, so C# requires callers to supply a definitely assigned
        /// string variable. It is marshaled as a BSTR.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void getCodeBlockText([In()] [MarshalAs(UnmanagedType.BStr)] string sBlockName, [In()] [MarshalAs(UnmanagedType.BStr)] string sComponentID, [In()] bool bClient, [In()] [MarshalAs(UnmanagedType.BStr)] ref string sText);
        
        /// <summary>
        /// Both arguments are typed interfaces, so only CodeFile and CodeBlock wrappers are
        /// accepted. The text comes back as a string retval.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string findCodeBlockText([In()] [MarshalAs(UnmanagedType.Interface)] CodeFile pCodeFile, [In()] [MarshalAs(UnmanagedType.Interface)] CodeBlock pCodeBlock);
        
        /// <summary>
        /// pNode and pPasteXML are untyped IDispatch objects. The argument order is action name,
        /// node, component, then paste object.
        /// </summary>
        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void insertActionsCode([In()] [MarshalAs(UnmanagedType.BStr)] string sAction, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pNode, [In()] [MarshalAs(UnmanagedType.Interface)] CCComponent pComponent, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pPasteXML);
        
        /// <summary>
        /// saveFocus and restoreFocus are both parameterless. Whatever they record lives natively,
        /// since this class holds no fields.
        /// </summary>
        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void saveFocus();
        
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void restoreFocus();
        
        [DispId(106)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool isActionCodeBlockChanged([In()] [MarshalAs(UnmanagedType.BStr)] string sCodeBlock);
        
        /// <summary>
        /// The getter and setter of cachedXMLDOM share dispatch id 1001, and COM tells them apart
        /// by invoke kind. The DOM is typed only as IUnknown, keyed by a name and a path.
        /// </summary>
        [DispId(1001)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [SpecialName()]
        public virtual extern object get_cachedXMLDOM([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath);
        
        /// <summary>
        /// Following the COM property-put shape, the two keys come first and the value, ppDOM,
        /// comes last, marshaled as IUnknown.
        /// </summary>
        [DispId(1001)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName()]
        public virtual extern void set_cachedXMLDOM([In()] [MarshalAs(UnmanagedType.BStr)] string sName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPath, [In()] [MarshalAs(UnmanagedType.IUnknown)] object ppDOM);
        
        /// <summary>
        /// This indexed accessor is keyed by sName alone, unlike cachedXMLDOM, which takes both a
        /// name and a path.
        /// </summary>
        [DispId(1002)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName()]
        public virtual extern string get_pathFromCachedXMLDOM([In()] [MarshalAs(UnmanagedType.BStr)] string sName);
        
        [DispId(1003)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void runVisualStudio();
        
        /// <summary>
        /// Returns a plain 32-bit int from the native object with no inputs.
        /// </summary>
        [DispId(1004)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int getInstanceID();
        
        /// <summary>
        /// The result is an untyped IDispatch, so members on it must be reached late-bound or after
        /// a cast.
        /// </summary>
        [DispId(1005)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object getAppHolder();
        
        [DispId(1006)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool isFeature([In()] [MarshalAs(UnmanagedType.IDispatch)] object pComponent);
        
        [DispId(1007)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ExampleLoadDlg([In()] [MarshalAs(UnmanagedType.BStr)] string sExamplePath);
        
        /// <summary>
        /// Produces five results: the bool return plus four out parameters, three bools and a BSTR.
        /// The out values are assigned only when the call completes without an exception.
        /// </summary>
        [DispId(1008)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool isComponent([In()] [MarshalAs(UnmanagedType.BStr)] string sName, out bool isBlock, out bool IsSimple, out bool IsContainer, [MarshalAs(UnmanagedType.BStr)] out string sMatchName);
        
        /// <summary>
        /// Takes the same component-name key that getSchemaPath takes as its only argument. Any
        /// link between the two calls is kept natively, since the wrapper stores nothing.
        /// </summary>
        [DispId(1009)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void cachSchemaPath([In()] [MarshalAs(UnmanagedType.BStr)] string sComponentName, [In()] [MarshalAs(UnmanagedType.BStr)] string sPathToSchema);
        
        [DispId(1010)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getSchemaPath([In()] [MarshalAs(UnmanagedType.BStr)] string sComponentName);
        
        /// <summary>
        /// getPatternSchema and getTemplateSchema share the same two-string-in, string-out shape.
        /// They differ in what the second string names: a code language or a template language.
        /// </summary>
        [DispId(1011)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getPatternSchema([In()] [MarshalAs(UnmanagedType.BStr)] string sComponentName, [In()] [MarshalAs(UnmanagedType.BStr)] string sCodeLanguage);
        
        [DispId(1012)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getTemplateSchema([In()] [MarshalAs(UnmanagedType.BStr)] string sComponentName, [In()] [MarshalAs(UnmanagedType.BStr)] string sTemplateLanguage);
        
        /// <summary>
        /// Carries no arguments. The events it relates to are surfaced through the
        /// _IApplicationEvents source interface declared on the class.
        /// </summary>
        [DispId(1013)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void firePropertyChanged();
        
        [DispId(1014)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void fireUpdateID([In()] [MarshalAs(UnmanagedType.Interface)] CCComponent pComponent);
        
        /// <summary>
        /// Takes one template string and returns one string, both marshaled as BSTRs.
        /// </summary>
        [DispId(1015)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string prepareTemplateForUpdateID([In()] [MarshalAs(UnmanagedType.BStr)] string sTemplate);
        
        /// <summary>
        /// nMinutes is a single-precision float, so fractional values such as 0.5 can be passed.
        /// </summary>
        [DispId(1016)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void autoSaving([In()] float nMinutes);
        
        /// <summary>
        /// This extends fireUpdateID's component argument with a content string in and a BSTR out.
        /// sOut is assigned only when the call succeeds.
        /// </summary>
        [DispId(1018)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void fireUpdateIDEx([In()] [MarshalAs(UnmanagedType.Interface)] CCComponent pComponent, [In()] [MarshalAs(UnmanagedType.BStr)] string sContent, [MarshalAs(UnmanagedType.BStr)] out string sOut);
    }
}
