/*
 * Declares the managed side of a set of COM types. It has three classes for an undo buffer, its
 * commands and its transactions, and dispatch-only event interfaces for design, messages,
 * properties, status-bar and undo-buffer notifications, along with handler delegates and enums. No
 * managed logic runs here: every class member is extern, and each call crosses into COM using the
 * marshaling written on its parameters, such as BSTR for strings, IDispatch or IUnknown for
 * objects, and VARIANT where UnmanagedType.Struct is given. StartTransaction returns an
 * UndoTransaction and get_RedoItem returns an UndoCommand, so the buffer is the entry point that
 * hands out the other two types. UndoBufferClass names _IUndoBufferEvents as its event source, and
 * the last delegate mirrors that interface's single OnChange member.
 */
namespace BraraDor {
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("BraraDor._IUndoBufferEvents\0\0")]
    [System.Runtime.InteropServices.Guid("A5087F90-D41C-4F6C-A1F0-D6D83F72F08E")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public partial class UndoBufferClass : CCPROJECTLib.IUndoBuffer, UndoBuffer, _IUndoBufferEvents_Event {
        /// <summary>
        /// Every member of UndoBufferClass is extern with InternalCall, so the runtime forwards
        /// each call to the underlying COM object. Because ClassInterface is None, the DispId on
        /// each member, not its position, is what has to agree with the COM side. StartTransaction
        /// passes both strings as BSTRs and the context object as an IDispatch pointer, then wraps
        /// the returned interface pointer as an UndoTransaction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern UndoTransaction StartTransaction([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sScript, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContextObject);
        /// <summary>
        /// AddCommand takes three BSTRs and an IDispatch context. A null string or null context is
        /// handed to COM as a null pointer, with no managed check before the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void AddCommand([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sName, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sScript, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sCounterScript, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContextObject);
        /// <summary>
        /// Reset, Suspend and Resume take no arguments and return nothing, and they lack
        /// PreserveSig, so a failure reaches the caller only as an exception translated from the
        /// COM error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern void Reset();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void Suspend();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        public virtual extern void Resume();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern void Undo();
        /// <summary>
        /// UndoN sends nCount as a plain 32-bit integer. No managed code checks it, so zero,
        /// negative or very large counts reach the COM object unchanged, and their handling is up
        /// to that object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        public virtual extern void UndoN([System.Runtime.InteropServices.In] int nCount);
        /// <summary>
        /// PurgeContext marshals its argument as IDispatch, the same way StartTransaction and
        /// AddCommand pass pContextObject, so one managed object can be given to all three.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        public virtual extern void PurgeContext([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pContextObject);
        /// <summary>
        /// Undo and Redo take no arguments, while UndoN at DispId 9 is the counted form sitting
        /// between them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(14)]
        public virtual extern void Redo();
        /// <summary>
        /// Initialize is the only member in this file that marshals its argument as IUnknown rather
        /// than IDispatch, so pApplication does not have to expose a dispatch interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern void Initialize([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pApplication);
        /// <summary>
        /// SpecialName marks get_RedoItem as an accessor-style member. nIndex is sent as a 32-bit
        /// integer, and the returned interface pointer is wrapped as an UndoCommand, whose only
        /// member shown is Execute.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(17)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern UndoCommand get_RedoItem([System.Runtime.InteropServices.In] int nIndex);
        /// <summary>
        /// QueryStatus returns a plain int rather than an enum, so callers compare the result
        /// against raw values, and nCmdID is likewise passed without a check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(18)]
        public virtual extern int QueryStatus([System.Runtime.InteropServices.In] int nCmdID);
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("40929F0E-5A3B-4624-B987-C2DCF57FAAFB")]
    public partial class UndoCommandClass : CCPROJECTLib.IUndoCommand, UndoCommand {
        /// <summary>
        /// UndoCommandClass has no class interface, so its one member, Execute, is reached only
        /// through the implemented interfaces at DispId 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern void Execute();
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("3F17520D-CE52-49F3-B086-128884B8A648")]
    public partial class UndoTransactionClass : CCPROJECTLib.IUndoTransaction, UndoTransaction {
        /// <summary>
        /// UndoTransactionClass also places Execute at DispId 1, with Commit and Rollback at
        /// DispIds 5 and 6. DispIds are scoped per interface, so the same numbers used across these
        /// classes do not clash.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern void Execute();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void Commit();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        public virtual extern void Rollback();
    }

    /// <summary>
    /// _IDesignWindowEvents is a dispinterface: InterfaceIsIDispatch means each call goes through
    /// IDispatch::Invoke keyed by DispId. Renaming a method here is therefore harmless, but
    /// changing a DispId or a parameter's marshaling breaks the match with the COM side.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("44A08007-FD67-4799-84A7-711C68247AFD")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IDesignWindowEvents {
        /// <summary>
        /// OnOpenFile and OnCloseFile receive the file as an IDispatch object. PreserveSig on the
        /// members of these event interfaces tells the runtime to keep each signature as written
        /// instead of applying the HRESULT-to-exception translation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void OnOpenFile([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pFile);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void OnCloseFile([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pFile);

        /// <summary>
        /// GetActiveFile delivers its result through an out parameter rather than a return value,
        /// so an implementer must assign pFile, possibly to null, before returning. The matching
        /// delegate below uses the same out shape.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        void GetActiveFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object pFile);

        /// <summary>
        /// nLine and nPosition are raw 32-bit integers, and nothing in this declaration fixes
        /// whether they count from zero or from one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        void OnSetPositionInText([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, [System.Runtime.InteropServices.In] int nLine, [System.Runtime.InteropServices.In] int nPosition);

        /// <summary>
        /// OnSetSelectionInText takes a start and an end position on a single nLine, so this call
        /// cannot express a selection that spans lines.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        void OnSetSelectionInText([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, [System.Runtime.InteropServices.In] int nLine, [System.Runtime.InteropServices.In] int nStartPosition, [System.Runtime.InteropServices.In] int nEndPosition);

        /// <summary>
        /// OnReplaceSelectionInText carries only the replacement text as a BSTR and no target
        /// object, unlike the two positioning calls before it, which take pDisp.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        void OnReplaceSelectionInText([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sReplaceWith);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        void OnRefresh([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);

        /// <summary>
        /// IsSelectionActive reports through an out bool with no MarshalAs, so the runtime's
        /// default COM marshaling for bool applies. An implementer must assign bActive before
        /// returning.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        void IsSelectionActive(out bool bActive);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        void OnActivate();

        /// <summary>
        /// OnExecCommand is the only member of this interface with a return value. Both varIn1 and
        /// the result are marshaled as VARIANTs, and because varIn1 is passed by ref, a value
        /// written to it is also carried back to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object OnExecCommand([System.Runtime.InteropServices.In] int CMDID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object varIn1);
    }

    /// <summary>
    /// ComVisible(false) keeps these handler delegates out of what COM sees. Each one copies the
    /// parameter list and marshaling of the same-named method of _IDesignWindowEvents, including
    /// the out parameters.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IDesignWindowEvents_GetActiveFileEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object pFile);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IDesignWindowEvents_IsSelectionActiveEventHandler(out bool bActive);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IDesignWindowEvents_OnActivateEventHandler();
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IDesignWindowEvents_OnCloseFileEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pFile);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IDesignWindowEvents_OnOpenFileEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pFile);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IDesignWindowEvents_OnRefreshEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);

    /// <summary>
    /// _IMessagesWindowEvents is another dispinterface, with DispIds 1 through 7, and every member
    /// returns void.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.Guid("182EC3BC-0DF3-4228-9CE1-74F62C87172A")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IMessagesWindowEvents {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void OnClearLog();

        /// <summary>
        /// Priority is passed as a CCMSGWINDOW_ENTRY_PRIORITY value and sEntry as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void OnAddLogEntry([System.Runtime.InteropServices.In] CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sEntry);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        void Show([System.Runtime.InteropServices.In] bool bShow);

        /// <summary>
        /// OnAddFindEntry sends six values in one call. The path and the line text go as BSTRs, the
        /// location as two 32-bit integers, bOpened as a bool under default marshaling, and pObject
        /// as IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        void OnAddFindEntry([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.In] int nLine, [System.Runtime.InteropServices.In] int nPosition, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLine, [System.Runtime.InteropServices.In] bool bOpened, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);

        /// <summary>
        /// OnStartFind, OnAddFindEntry and OnFinishFind carry DispIds 5, 4 and 6. Nothing in these
        /// declarations enforces an order between them, so any sequencing rests with the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        void OnStartFind([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFindWhat);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        void OnFinishFind();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        void OnClearFind();
    }

    /// <summary>
    /// These four delegates mirror the members of _IMessagesWindowEvents that take no arguments or
    /// a single bool, and like the design-window delegates they are hidden from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMessagesWindowEvents_OnClearFindEventHandler();
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMessagesWindowEvents_OnClearLogEventHandler();
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMessagesWindowEvents_OnFinishFindEventHandler();
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IMessagesWindowEvents_ShowEventHandler([System.Runtime.InteropServices.In] bool bShow);

    /// <summary>
    /// _IPropertiesWindowEvents mixes push and pull calls. PutMode hands a PropertyModeType to the
    /// implementer, while GetMode passes one by ref so the implementer can overwrite it.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("F6D808C8-D071-489D-9EC2-B8764109E942")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IPropertiesWindowEvents {
        /// <summary>
        /// The ComAliasName on objShow only records the type-library alias name and does not change
        /// marshaling. varIn travels as a VARIANT, so its actual type depends on the sender and the
        /// receiver has to check it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void ShowProperties([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.ComAliasName("BraraDor.PropertyObject")] PropertyObject objShow, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varIn, [System.Runtime.InteropServices.In] bool bShow);

        /// <summary>
        /// Unlike Show in _IMessagesWindowEvents, this Show has no In attribute on its parameter,
        /// but a by-value bool is passed inward either way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void Show(bool bShow);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        void PutMode(PropertyModeType Mode);

        /// <summary>
        /// Because Mode is ref, the caller's current value goes in, and any change made by the
        /// implementer comes back out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        void GetMode(ref PropertyModeType Mode);

        /// <summary>
        /// Refresh takes nType as a plain int with no enum attached, so its meaning is carried only
        /// by the number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        void Refresh(int nType);
    }

    /// <summary>
    /// These five delegates match the five methods of _IPropertiesWindowEvents one for one,
    /// including the ref on GetMode and the VARIANT and alias attributes on ShowProperties.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IPropertiesWindowEvents_GetModeEventHandler(ref PropertyModeType Mode);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IPropertiesWindowEvents_PutModeEventHandler(PropertyModeType Mode);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IPropertiesWindowEvents_RefreshEventHandler(int nType);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IPropertiesWindowEvents_ShowEventHandler(bool bShow);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IPropertiesWindowEvents_ShowPropertiesEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.ComAliasName("BraraDor.PropertyObject")] PropertyObject objShow, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varIn, [System.Runtime.InteropServices.In] bool bShow);

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.Guid("92DF8C8A-B5D9-423F-B276-660B6F068814")]
    public interface _IStatusBarEvents {
        /// <summary>
        /// SetData addresses a status-bar slot by nIndex and passes its content as a VARIANT, so
        /// any automation type can be sent and the receiver must check what arrived.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void SetData([System.Runtime.InteropServices.In] int nIndex, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varData);
    }

    /// <summary>
    /// sccCommand numbers its members 0 through 11 with no gaps. The numeric value is what travels
    /// over COM, so reordering or renumbering members changes their meaning on the other side even
    /// if the names stay the same.
    /// </summary>
    [System.Runtime.InteropServices.Guid("473DC617-199C-4AF4-804F-CB2517B0DDB7")]
    public enum sccCommand {
        sccCommand_Get = 0,
        sccCommand_Checkout = 1,
        sccCommand_Checkin = 2,
        sccCommand_Uncheckout = 3,
        sccCommand_Add = 4,
        sccCommand_Remove = 5,
        sccCommand_Rename = 6,
        sccCommand_Diff = 7,
        sccCommand_History = 8,
        sccCommand_Properties = 9,
        sccCommand_Exec = 10,
        sccCommand_RefreshStatus = 11,
    }

    /// <summary>
    /// tag_PropertyObject starts at 1, so default(tag_PropertyObject), which is 0, matches none of
    /// its named members, and a field left uninitialized holds an unnamed value. Unlike the two scc
    /// enums, it carries no Guid.
    /// </summary>
    public enum tag_PropertyObject {
        ccPropertyObject_Object = 1,
        ccPropertyObject_HTML = 2,
        ccPropertyObject_Text = 3,
        ccPropertyObject_Event = 4,
        ccPropertyObject_Action = 5,
        ccPropertyObject_File = 6,
    }

    /// <summary>
    /// sccState runs from 0 through 9 without gaps. sccState_NotInSC is 0, so it is also the value
    /// an uninitialized sccState variable holds.
    /// </summary>
    [System.Runtime.InteropServices.Guid("03FA95B6-38E7-447B-8ED0-A999C832E02C")]
    public enum sccState {
        sccState_NotInSC = 0,
        sccState_InSC = 1,
        sccState_InSCPart = 2,
        sccState_COToUser = 3,
        sccState_COToUserPart = 4,
        sccState_COToAnotherUser = 5,
        sccState_COToAnotherUser2 = 6,
        sccState_COToAnotherUser3 = 7,
        sccState_InSCPartCOToUserPart = 8,
        sccState_InSCPartCOToUser = 9,
    }

    /// <summary>
    /// _IUndoBufferEvents is the source interface named in ComSourceInterfaces on UndoBufferClass.
    /// That attribute's string lists interface names separated by null characters and ends with a
    /// double null, which is why it ends in \0\0.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("6405A183-2710-427B-BEA2-88357EC25B2C")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IUndoBufferEvents {
        /// <summary>
        /// OnChange is this interface's only event and reports the kind of change as an
        /// UndoBufferChangeType value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void OnChange([System.Runtime.InteropServices.In] UndoBufferChangeType ChangeType);
    }

    /// <summary>
    /// This delegate mirrors OnChange exactly, including the In attribute, and like the other
    /// handler delegates it is hidden from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IUndoBufferEvents_OnChangeEventHandler([System.Runtime.InteropServices.In] UndoBufferChangeType ChangeType);
} // namespace
