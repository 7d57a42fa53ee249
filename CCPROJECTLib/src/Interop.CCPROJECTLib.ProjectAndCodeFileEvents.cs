/*
 * Declares the managed view of a COM type library's project, page and code-file objects, so .NET
 * code can create the language object and receive its events. The languageClass coclass is created
 * by CLSID and forwards each call to the COM object. The four dispinterfaces describe event sinks
 * whose methods the COM side calls by DispId. Each ComVisible(false) delegate mirrors one of those
 * methods so that a managed handler can be bound to it. The structs reproduce the native memory
 * layout of remoted handles and bitmaps, and the enums hold the numeric codes for change levels,
 * object states and property objects.
 */
namespace CCPROJECTLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes new languageClass() create the COM object by that CLSID.
    /// ClassInterfaceType.None means no class interface is produced, so callers reach its members
    /// through the implemented interfaces.
    /// </summary>
    [ComImport]
    [Guid("980A8B74-33EA-4523-B14D-2BCB54B9B505")]
    [ClassInterface(ClassInterfaceType.None)]
    public class languageClass : ILanguage,
        language
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Initialize();
        
        /// <summary>
        /// The marshaler converts sName to a BSTR for the call and converts the returned BSTR back
        /// into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getProperty([In, MarshalAs(UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// DispIds need not be consecutive: this method is 5 after 2, and calls are matched by that
        /// number, not by declaration order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void UpdateFileExtForPHP();
    }

    /// <summary>
    /// With Pack=4 and sequential layout, u starts right after fContext at offset 4; with the
    /// four-byte union below, the struct takes 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _RemotableHandle
    {
        public int fContext;
        public __MIDL_IWinTypes_0009 u;
    }

    /// <summary>
    /// Field order fixes the native layout. The four ints fill offsets 0-15, the two ushorts 16-19
    /// and cbSize 20-23, so pBuffer starts at 24. Pack=4 keeps a 64-bit pointer from being padded
    /// to 8, giving 32 bytes in all, or 28 in a 32-bit process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss]
    public struct _userBITMAP
    {
        public int bmType;
        public int bmWidth;
        public int bmHeight;
        public int bmWidthBytes;
        public ushort bmPlanes;
        public ushort bmBitsPixel;
        public uint cbSize;
        /// <summary>
        /// ComConversionLoss marks that the native pointer type is not carried over; pBuffer is
        /// only an address, and the bytes behind it must be read through the IntPtr.
        /// </summary>
        [ComConversionLoss]
        public System.IntPtr pBuffer;
    }

    /// <summary>
    /// Unlike the structs above, this one packs at 8, so u may be aligned to an 8-byte boundary
    /// instead of following fContext at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _userHBITMAP
    {
        public int fContext;
        public __MIDL_IWinTypes_0007 u;
    }

    /// <summary>
    /// The COM source fires these events through IDispatch::Invoke with each method's DispId, so
    /// the DispId, not the method's position, must match the type library.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("621F69C6-6EEE-4121-9A55-DDBD5F29DCCB")]
    public interface _ICCProjectEvents
    {
        /// <summary>
        /// PreserveSig keeps the declared bool as the direct return value. The page comes back
        /// through ppPage as an IDispatch pointer, and bResult is a second out flag, separate from
        /// the return.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        bool GetActivePage([MarshalAs(UnmanagedType.IDispatch)] out object ppPage, out bool bResult);
        /// <summary>
        /// ComAliasName only records the type library's name for the parameter type; the managed
        /// ChangeLevel type is used as it stands.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        void ObjectChanged([In, ComAliasName("CCPROJECTLib.ChangeLevel")] ChangeLevel cl);
        /// <summary>
        /// Takes the same ChangeLevel argument as ObjectChanged, but unlike it returns a bool to
        /// the source.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool UpdateObject([In, ComAliasName("CCPROJECTLib.ChangeLevel")] ChangeLevel cl);
        /// <summary>
        /// Receives the previous and the new state as a pair. This version returns bool, while
        /// ObjectStateChanged in _ICodeFilesEvents returns void, so the two need different
        /// handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(5)]
        bool ObjectStateChanged([In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osOld, [In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osNew);
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void openCodeFiles();
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void closeCodeFiles();
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CCObjectChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pObject, [In, MarshalAs(UnmanagedType.IDispatch)] object pParent, [In] ObjectChangeType Type);
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ProjectGenerating([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);
    }

    /// <summary>
    /// Each delegate repeats one event method's parameters and marshaling attributes exactly, so a
    /// handler bound to it has the signature the source calls. ComVisible(false) keeps the
    /// delegates out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ICCProjectEvents_CCObjectChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pObject, [In, MarshalAs(UnmanagedType.IDispatch)] object pParent, [In] ObjectChangeType Type);
    /// <summary>
    /// Delegates for bool-returning events keep the bool, so the handler's answer is passed back to
    /// the source; here the out parameters must also be assigned by the handler.
    /// </summary>
    [ComVisible(false)]
    public delegate bool _ICCProjectEvents_GetActivePageEventHandler([MarshalAs(UnmanagedType.IDispatch)] out object ppPage, out bool bResult);
    [ComVisible(false)]
    public delegate void _ICCProjectEvents_ObjectChangedEventHandler([In, ComAliasName("CCPROJECTLib.ChangeLevel")] ChangeLevel cl);
    [ComVisible(false)]
    public delegate bool _ICCProjectEvents_ObjectStateChangedEventHandler([In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osOld, [In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osNew);
    [ComVisible(false)]
    public delegate void _ICCProjectEvents_ProjectGeneratingEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);
    [ComVisible(false)]
    public delegate bool _ICCProjectEvents_UpdateObjectEventHandler([In, ComAliasName("CCPROJECTLib.ChangeLevel")] ChangeLevel cl);
    [ComVisible(false)]
    public delegate void _ICCProjectEvents_closeCodeFilesEventHandler();
    [ComVisible(false)]
    public delegate void _ICCProjectEvents_openCodeFilesEventHandler();

    /// <summary>
    /// Values start at 1 and no member is 0, so default(tag_ChangeLevel) or an unset field holds 0,
    /// which matches no named level.
    /// </summary>
    public enum tag_ChangeLevel
    {
        ccChangeLevel_Object = 1,
        ccChangeLevel_HTML = 2,
        ccChangeLevel_CodeFiles = 3,
        ccChangeLevel_All = 4,
        ccChangeLevel_XML = 5
    }

    public enum tag_ObjectState
    {
        ccObjectState_Closed = 1,
        ccObjectState_NewCreated = 2,
        ccObjectState_Loaded = 3,
        ccObjectState_Closing = 4,
        ccObjectState_Saving = 5,
        ccObjectState_None = 6,
        ccObjectState_Loading = 7,
        ccObjectState_NewCreating = 8,
        ccObjectState_Initialized = 9,
        ccObjectState_Published = 10,
        ccObjectState_Saved = 11,
        ccObjectState_Publishing = 12,
        ccObjectState_Generating = 13,
        ccObjectState_Generated = 14,
        ccObjectState_CancellingLongProcessing = 15,
        /// <summary>
        /// 0x10 to 0x12 continue the run after 15: Loading2 is 16, Loading3 is 17 and
        /// OpeningInViews is 18. These numbers are what crosses the COM boundary, so members must
        /// not be renumbered.
        /// </summary>
        ccObjectState_Loading2 = 0x10,
        ccObjectState_Loading3 = 0x11,
        ccObjectState_OpeningInViews = 0x12
    }

    /// <summary>
    /// Like the other enums it begins at 1; casting 0 or 7 gives an unnamed value, for which
    /// Enum.IsDefined returns false.
    /// </summary>
    public enum tag_PropertyObject
    {
        ccPropertyObject_Object = 1,
        ccPropertyObject_HTML = 2,
        ccPropertyObject_Text = 3,
        ccPropertyObject_Event = 4,
        ccPropertyObject_Action = 5,
        ccPropertyObject_File = 6
    }

    /// <summary>
    /// Both fields sit at offset 0, forming a C-style union: writing hRemote overwrites hInproc,
    /// and the struct is 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack=4)]
    public struct __MIDL_IWinTypes_0009
    {
        [FieldOffset(0)]
        public int hInproc;
        [FieldOffset(0)]
        public int hRemote;
    }

    /// <summary>
    /// Page events use DispIds 1-4. Only OnPageClose returns a value, a bool sent back to the
    /// source.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("17F94B89-9A75-44AE-A66D-3AB843CDAAA4")]
    public interface _ICCPagesEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnPageOpen([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        void OnPageNew([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        bool OnPageClose([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        void OnPageNewSilent([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
    }

    [ComVisible(false)]
    public delegate bool _ICCPagesEvents_OnPageCloseEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
    [ComVisible(false)]
    public delegate void _ICCPagesEvents_OnPageNewEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
    [ComVisible(false)]
    public delegate void _ICCPagesEvents_OnPageNewSilentEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
    [ComVisible(false)]
    public delegate void _ICCPagesEvents_OnPageOpenEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);

    /// <summary>
    /// A single event whose argument is the changed code file, passed as an IDispatch pointer.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("CEC1316E-6A17-4395-8CE3-98E0467AE516")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ICodeFileEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        void OnChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pCodeFile);
    }

    [ComVisible(false)]
    public delegate void _ICodeFileEvents_OnChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pCodeFile);

    /// <summary>
    /// DispId 6 is not used here, so OnClose is 7. OnRemove is the only one of the six methods
    /// declared without PreserveSig.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("5B3A9130-05C4-456A-A507-5437FB844458")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ICodeFilesEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnRemove([In, MarshalAs(UnmanagedType.IDispatch)] object pFile);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        void navigateToBlock([In, MarshalAs(UnmanagedType.IDispatch)] object pCodeFile, [In, MarshalAs(UnmanagedType.IDispatch)] object pCodeBlock);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        void OnAdd([In, MarshalAs(UnmanagedType.IDispatch)] object pFile);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        void OnOpen([In, MarshalAs(UnmanagedType.IDispatch)] object pCodeFile);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ObjectStateChanged([In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osOld, [In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osNew);
        /// <summary>
        /// Returns a bool to the source in the same way as OnPageClose in _ICCPagesEvents.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool OnClose([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
    }

    /// <summary>
    /// This handler returns void, matching _ICodeFilesEvents.ObjectStateChanged rather than the
    /// bool-returning version in _ICCProjectEvents.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ICodeFilesEvents_ObjectStateChangedEventHandler([In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osOld, [In, ComAliasName("CCPROJECTLib.ObjectState")] ObjectState osNew);
    [ComVisible(false)]
    public delegate void _ICodeFilesEvents_OnAddEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pFile);
    [ComVisible(false)]
    public delegate bool _ICodeFilesEvents_OnCloseEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
    [ComVisible(false)]
    public delegate void _ICodeFilesEvents_OnOpenEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pCodeFile);
    [ComVisible(false)]
    public delegate void _ICodeFilesEvents_OnRemoveEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pFile);
    /// <summary>
    /// Keeps the order of navigateToBlock's arguments, so a handler receives the file first and the
    /// block second.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ICodeFilesEvents_navigateToBlockEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pCodeFile, [In, MarshalAs(UnmanagedType.IDispatch)] object pCodeBlock);
}
