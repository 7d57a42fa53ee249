/*
 * Declares the managed bindings for the CCPROJECTLib COM objects. Delegate types describe each
 * event's parameters and their marshaling. The _Event interfaces are tied by ComEventInterface to
 * a source interface and a provider type. Coclass interfaces pair a default interface with its
 * _Event interface, so one reference can make calls and receive events. When a handler is added
 * through an _Event interface, the runtime creates the named provider, whose explicit event
 * members forward to its add_/remove_ methods, and whose Cleanup unadvises every sink cookie and
 * releases the connection point. The partial coclass classes add extern events and explicit extern
 * interface members that carry the DispIds and marshaling that calls through CCPROJECTLib
 * interfaces need.
 */
namespace BraraDor
{
    using System;
    using CCPROJECTLib;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Undo buffer event interface. ComEventInterface names the source interface and the provider
    /// type the runtime creates when the first handler is attached. TypeLibType 16 is
    /// TypeLibTypeFlags.FHidden, and ComVisible(false) keeps the interface out of any COM export of
    /// this assembly.
    /// </summary>
    [ComEventInterface(typeof(_IUndoBufferEvents), typeof(_IUndoBufferEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _IUndoBufferEvents_Event
    {
        /// <summary>
        /// A handler added here reaches add_OnChange on _IUndoBufferEvents_EventProvider through
        /// that provider's explicit implementation further down.
        /// </summary>
        event _IUndoBufferEvents_OnChangeEventHandler OnChange;
    }

    /// <summary>
    /// Priority arrives by value as the CCPROJECTLib enum, and sEntry arrives as a BSTR that is
    /// turned into a managed string before the handler runs.
    /// </summary>
    [ComVisible(false)] public delegate void _IMessagesWindowEvents_OnAddLogEntryEventHandler([System.Runtime.InteropServices.In] CCMSGWINDOW_ENTRY_PRIORITY Priority, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sEntry);
    /// <summary>
    /// pObject is marshaled as IDispatch, so the handler gets a late-bound object. nLine and
    /// nPosition are plain 32-bit ints, and bOpened is the only flag in the signature.
    /// </summary>
    [ComVisible(false)] public delegate void _IMessagesWindowEvents_OnAddFindEntryEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPath, [System.Runtime.InteropServices.In] int nLine, [System.Runtime.InteropServices.In] int nPosition, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLine, [System.Runtime.InteropServices.In] bool bOpened, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObject);
    /// <summary>
    /// sFindWhat is passed in as a BSTR. The handler cannot send anything back, because the
    /// delegate returns void and has no out parameter.
    /// </summary>
    [ComVisible(false)] public delegate void _IMessagesWindowEvents_OnStartFindEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFindWhat);
    /// <summary>
    /// Binds the seven messages-window events to _IMessagesWindowEvents_EventProvider, which
    /// forwards each one to its own add_/remove_ pair.
    /// </summary>
    [ComEventInterface(typeof(_IMessagesWindowEvents), typeof(_IMessagesWindowEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _IMessagesWindowEvents_Event
    {
        /// <summary>
        /// The order of these events does not decide dispatch. The provider's explicit
        /// implementations pair each event with its methods by name.
        /// </summary>
        event _IMessagesWindowEvents_OnClearLogEventHandler OnClearLog;
        event _IMessagesWindowEvents_OnAddLogEntryEventHandler OnAddLogEntry;
        event _IMessagesWindowEvents_ShowEventHandler Show;
        event _IMessagesWindowEvents_OnAddFindEntryEventHandler OnAddFindEntry;
        event _IMessagesWindowEvents_OnStartFindEventHandler OnStartFind;
        event _IMessagesWindowEvents_OnFinishFindEventHandler OnFinishFind;
        event _IMessagesWindowEvents_OnClearFindEventHandler OnClearFind;
    }

    /// <summary>
    /// Five events, each routed through _IPropertiesWindowEvents_EventProvider. GetMode and PutMode
    /// share that provider with the other three.
    /// </summary>
    [ComEventInterface(typeof(_IPropertiesWindowEvents), typeof(_IPropertiesWindowEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _IPropertiesWindowEvents_Event
    {
        event _IPropertiesWindowEvents_ShowPropertiesEventHandler ShowProperties;
        event _IPropertiesWindowEvents_ShowEventHandler Show;
        event _IPropertiesWindowEvents_PutModeEventHandler PutMode;
        event _IPropertiesWindowEvents_GetModeEventHandler GetMode;
        event _IPropertiesWindowEvents_RefreshEventHandler Refresh;
    }

    /// <summary>
    /// UnmanagedType.Struct on an object parameter means a VARIANT, so varData reaches the handler
    /// as a boxed value of whatever type the source stored. nIndex selects which part receives it.
    /// </summary>
    [ComVisible(false)] public delegate void _IStatusBarEvents_SetDataEventHandler([System.Runtime.InteropServices.In] int nIndex, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varData);
    [ComEventInterface(typeof(_IStatusBarEvents), typeof(_IStatusBarEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _IStatusBarEvents_Event
    {
        event _IStatusBarEvents_SetDataEventHandler SetData;
    }

    /// <summary>
    /// pFile is marshaled as a COM interface pointer and wrapped as CCPROJECTLib.ICCSFile, so the
    /// handler can call back into the file that raised the event.
    /// </summary>
    [ComVisible(false)] public delegate void ICCSFileEvents_OnSaveFileEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile);
    /// <summary>
    /// Returns bool. If several handlers are combined in one delegate, invoking it yields only the
    /// last handler's result.
    /// </summary>
    [ComVisible(false)] public delegate bool ICCSFileEvents_IsDirtyEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile);
    /// <summary>
    /// Returns bool like IsDirty, so with several handlers only the last one's answer is returned.
    /// sText is passed in as a BSTR.
    /// </summary>
    [ComVisible(false)] public delegate bool ICCSFileEvents_OnPasteTextEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sText);
    /// <summary>
    /// sText is an out BSTR, so every handler must assign it. With combined handlers, the value
    /// from the last one invoked is the one that remains.
    /// </summary>
    [ComVisible(false)] public delegate void ICCSFileEvents_GetTemplateContentEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, [MarshalAs(UnmanagedType.BStr)] out string sText);
    [ComVisible(false)] public delegate void ICCSFileEvents_GetSelectedTextEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, [MarshalAs(UnmanagedType.BStr)] out string sText);
    /// <summary>
    /// The Set handlers take sText as an in BSTR and return nothing. They pair with the Get
    /// handlers above, which use out parameters instead.
    /// </summary>
    [ComVisible(false)] public delegate void ICCSFileEvents_SetTemplateContentEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sText);
    [ComVisible(false)] public delegate void ICCSFileEvents_SetSelectedTextEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sText);
    [ComVisible(false)] public delegate void ICCSFileEvents_OnPathChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, [In, MarshalAs(UnmanagedType.BStr)] string sPath);
    /// <summary>
    /// The answer comes back through the out bool pbRes rather than a return value, unlike IsDirty.
    /// With several handlers, the last assignment wins.
    /// </summary>
    [ComVisible(false)] public delegate void ICCSFileEvents_CanCloseEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, out bool pbRes);
    /// <summary>
    /// lFrom and lCount are 32-bit ints passed by value, and bstrText is an in BSTR. The handler
    /// only receives the text and cannot change it.
    /// </summary>
    [ComVisible(false)] public delegate void ICCSFileEvents_OnInsertTextEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile, [In] int lFrom, [In] int lCount, [In, MarshalAs(UnmanagedType.BStr)] string bstrText);
    /// <summary>
    /// Ten file events routed through ICCSFileEvents_EventProvider. Both CCSXMLFile and CCSFile
    /// below inherit this interface.
    /// </summary>
    [ComEventInterface(typeof(ICCSFileEvents), typeof(ICCSFileEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface ICCSFileEvents_Event
    {
        event ICCSFileEvents_OnSaveFileEventHandler OnSaveFile;
        event ICCSFileEvents_IsDirtyEventHandler IsDirty;
        event ICCSFileEvents_OnPasteTextEventHandler OnPasteText;
        event ICCSFileEvents_GetTemplateContentEventHandler GetTemplateContent;
        event ICCSFileEvents_GetSelectedTextEventHandler GetSelectedText;
        event ICCSFileEvents_SetTemplateContentEventHandler SetTemplateContent;
        event ICCSFileEvents_SetSelectedTextEventHandler SetSelectedText;
        event ICCSFileEvents_OnPathChangedEventHandler OnPathChanged;
        event ICCSFileEvents_CanCloseEventHandler CanClose;
        event ICCSFileEvents_OnInsertTextEventHandler OnInsertText;
    }

    /// <summary>
    /// pDisp is late-bound through IDispatch. The position is a line and a position within that
    /// line, both 32-bit ints.
    /// </summary>
    [ComVisible(false)] public delegate void _IDesignWindowEvents_OnSetPositionInTextEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, [System.Runtime.InteropServices.In] int nLine, [System.Runtime.InteropServices.In] int nPosition);
    /// <summary>
    /// Like OnSetPositionInText but with a start and end position on the same nLine, so a selection
    /// here cannot span lines.
    /// </summary>
    [ComVisible(false)] public delegate void _IDesignWindowEvents_OnSetSelectionInTextEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp, [System.Runtime.InteropServices.In] int nLine, [System.Runtime.InteropServices.In] int nStartPosition, [System.Runtime.InteropServices.In] int nEndPosition);
    [ComVisible(false)] public delegate void _IDesignWindowEvents_OnReplaceSelectionInTextEventHandler([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sReplaceWith);
    /// <summary>
    /// varIn1 is a ref VARIANT, so a handler may replace the caller's value. The returned object is
    /// the command result, selected by CMDID.
    /// </summary>
    [ComVisible(false)] public delegate object _IDesignWindowEvents_OnExecCommandEventHandler([System.Runtime.InteropServices.In] int CMDID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object varIn1);
    /// <summary>
    /// Ten design-window events. Among the delegates declared above, only OnExecCommand both
    /// returns a value and takes a ref parameter.
    /// </summary>
    [ComEventInterface(typeof(_IDesignWindowEvents), typeof(_IDesignWindowEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _IDesignWindowEvents_Event
    {
        event _IDesignWindowEvents_OnOpenFileEventHandler OnOpenFile;
        event _IDesignWindowEvents_OnCloseFileEventHandler OnCloseFile;
        event _IDesignWindowEvents_GetActiveFileEventHandler GetActiveFile;
        event _IDesignWindowEvents_OnSetPositionInTextEventHandler OnSetPositionInText;
        event _IDesignWindowEvents_OnSetSelectionInTextEventHandler OnSetSelectionInText;
        event _IDesignWindowEvents_OnReplaceSelectionInTextEventHandler OnReplaceSelectionInText;
        event _IDesignWindowEvents_OnRefreshEventHandler OnRefresh;
        event _IDesignWindowEvents_IsSelectionActiveEventHandler IsSelectionActive;
        event _IDesignWindowEvents_OnActivateEventHandler OnActivate;
        event _IDesignWindowEvents_OnExecCommandEventHandler OnExecCommand;
    }

    /// <summary>
    /// Not declared in these files: rebuilt from its sink helper, with the IID its event provider
    /// looks up; the DispIds follow the helper's order.
    /// </summary>
    [ComImport, Guid("7E940FD2-ECB0-4080-AA94-6B1719D14F53"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ICCSDiagramFileEvents
    {
    }

    /// <summary>
    /// The source interface above has no members, so this event interface offers nothing to
    /// subscribe to. CCSDiagramFile still inherits it alongside ICCSDiagramFile.
    /// </summary>
    [ComEventInterface(typeof(_ICCSDiagramFileEvents), typeof(_ICCSDiagramFileEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICCSDiagramFileEvents_Event
    {
    }

    /// <summary>
    /// Not declared in these files: rebuilt from its sink helper, with the IID its event provider
    /// looks up; the DispIds follow the helper's order.
    /// </summary>
    [ComImport, Guid("6F662F2D-5EA6-43E5-9616-8B763997D952"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ICCSFilesEvents
    {
        /// <summary>
        /// InterfaceIsIDispatch means calls arrive through IDispatch::Invoke keyed by these
        /// DispIds, so renumbering breaks delivery while reordering the methods does not. files is
        /// passed as a late-bound object.
        /// </summary>
        [DispId(1)] void OnAdd(string path, object files);
        [DispId(2)] void OnRemove(string path, object files);
        /// <summary>
        /// Both the old path and the new path are given, so a handler can rekey anything it stored
        /// under oldPath.
        /// </summary>
        [DispId(3)] void OnChangePath(string oldPath, string newPath, object files);
    }

    /// <summary>
    /// The parameter lists match OnAdd, OnRemove and OnChangePath in ICCSFilesEvents, so a sink
    /// method can pass its arguments straight to these delegates.
    /// </summary>
    [ComVisible(false)] public delegate void ICCSFilesEvents_OnAddEventHandler(string path, object files);
    [ComVisible(false)] public delegate void ICCSFilesEvents_OnRemoveEventHandler(string path, object files);
    [ComVisible(false)] public delegate void ICCSFilesEvents_OnChangePathEventHandler(string oldPath, string newPath, object files);
    /// <summary>
    /// Three events routed through ICCSFilesEvents_EventProvider. They line up one to one with
    /// DispIds 1 to 3 of the source interface.
    /// </summary>
    [ComEventInterface(typeof(ICCSFilesEvents), typeof(ICCSFilesEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface ICCSFilesEvents_Event
    {
        event ICCSFilesEvents_OnAddEventHandler OnAdd;
        event ICCSFilesEvents_OnRemoveEventHandler OnRemove;
        event ICCSFilesEvents_OnChangePathEventHandler OnChangePath;
    }

    /// <summary>
    /// Not declared in these files: rebuilt from its sink helper, with the IID its event provider
    /// looks up; the DispIds follow the helper's order.
    /// </summary>
    [ComImport, Guid("D6234310-A2A8-46D0-87B0-218C9C386304"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ICCSTemplateFileEvents
    {
    }

    /// <summary>
    /// Like the diagram file events, this interface has no events because its source interface is
    /// empty.
    /// </summary>
    [ComEventInterface(typeof(_ICCSTemplateFileEvents), typeof(_ICCSTemplateFileEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICCSTemplateFileEvents_Event
    {
    }

    /// <summary>
    /// Not declared in these files: rebuilt from its sink helper, with the IID its event provider
    /// looks up; the DispIds follow the helper's order.
    /// </summary>
    [ComImport, Guid("1E30A072-C205-4637-B8EF-44D3507193DD"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ICCSPageXMLFileEvents
    {
    }

    /// <summary>
    /// Empty as well. Its provider below still has a Cleanup that unadvises any sinks it holds.
    /// </summary>
    [ComEventInterface(typeof(_ICCSPageXMLFileEvents), typeof(_ICCSPageXMLFileEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICCSPageXMLFileEvents_Event
    {
    }

    /// <summary>
    /// With ComImport and CoClass(typeof(UndoBufferClass)), `new UndoBuffer()` creates an
    /// UndoBufferClass. Because it also inherits _IUndoBufferEvents_Event, OnChange can be used on
    /// the same reference without a cast.
    /// </summary>
    [ComImport, Guid("64B4EC70-C3EE-4929-8A4D-293A56BD5CF8"), CoClass(typeof(UndoBufferClass))]
    public interface UndoBuffer : IUndoBuffer, _IUndoBufferEvents_Event { }
    /// <summary>
    /// Only the call interface is inherited here, since no event interface is listed.
    /// UndoTransaction below follows the same pattern.
    /// </summary>
    [ComImport, Guid("14A47D0E-814D-46FD-90DE-61CA1749B73E"), CoClass(typeof(UndoCommandClass))]
    public interface UndoCommand : IUndoCommand { }
    [ComImport, Guid("BC7B3A3A-A750-4F37-9CC7-63D358BB30F9"), CoClass(typeof(UndoTransactionClass))]
    public interface UndoTransaction : IUndoTransaction { }
    /// <summary>
    /// Combines calls and events, so += on the seven messages-window events works directly on a
    /// MessagesWindow reference.
    /// </summary>
    [ComImport, Guid("B0A67B81-5E8D-43B3-B1C4-3217E3CB3F56"), CoClass(typeof(MessagesWindowClass))]
    public interface MessagesWindow : IMessagesWindow, _IMessagesWindowEvents_Event { }
    [ComImport, Guid("867828BB-359A-4F40-A5DE-B9547B688F16"), CoClass(typeof(PropertiesWindowClass))]
    public interface PropertiesWindow : IPropertiesWindow, _IPropertiesWindowEvents_Event { }
    /// <summary>
    /// The recent document list has no event interface. Its members are only reachable through
    /// IRecentDocumentList, whose explicit implementations appear near the end.
    /// </summary>
    [ComImport, Guid("93D303A8-795B-4268-A607-C47AB41A0AE5"), CoClass(typeof(RecentDocumentListClass))]
    public interface RecentDocumentList : IRecentDocumentList { }
    [ComImport, Guid("08EEC805-7F98-4484-AE69-80EFEA7420F0"), CoClass(typeof(StatusBarClass))]
    public interface StatusBar : IStatusBar, _IStatusBarEvents_Event { }
    /// <summary>
    /// Pairs ICCSFile with the file events. `new CCSXMLFile()` creates a CCSXMLFileClass.
    /// </summary>
    [ComImport, Guid("E8CCE5F1-D234-466D-BC87-63E62165F405"), CoClass(typeof(CCSXMLFileClass))]
    public interface CCSXMLFile : ICCSFile, ICCSFileEvents_Event { }
    [ComImport, Guid("E2EA18E0-1E64-4036-88F8-90B305D2A66F"), CoClass(typeof(CCToolBoxClass))]
    public interface CCToolBox : ICCToolBox { }
    /// <summary>
    /// Not declared in these files: rebuilt from the members of DatabaseClass. Its IID is not
    /// known here, so it is no ComImport interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDatabase
    {
        /// <summary>
        /// DispIds 1 and 2 take effect only when the interface is reached through IDispatch. Name
        /// carries no DispId.
        /// </summary>
        [DispId(1)]
        void Initialize([In, MarshalAs(UnmanagedType.BStr)] string sPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string getProperty([In, MarshalAs(UnmanagedType.BStr)] string sName);
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Has no ComImport or CoClass attribute, unlike the coclass interfaces around it, so C# cannot
    /// construct it with new. An instance has to be obtained as an object that implements it.
    /// </summary>
    public interface Database : IDatabase { }
    /// <summary>
    /// `new DesignWindow()` creates a DesignWindowClass, and the ten design-window events are
    /// available on the same reference.
    /// </summary>
    [ComImport, Guid("12D90A59-DD1B-444C-BCF4-B03559A652C6"), CoClass(typeof(DesignWindowClass))]
    public interface DesignWindow : IDesignWindow, _IDesignWindowEvents_Event { }
    [ComImport, Guid("5FCDF14F-A9F7-4EE3-B807-9BE6DBBC02D2"), CoClass(typeof(CCElementCollectionClass))]
    public interface CCElementCollection : ICCElementCollection { }
    /// <summary>
    /// Inherits the empty _ICCSDiagramFileEvents_Event, so this interface adds no events to
    /// ICCSDiagramFile.
    /// </summary>
    [ComImport, Guid("CA3BB873-E54E-49C9-8F06-208459B0EA88"), CoClass(typeof(CCSDiagramFileClass))]
    public interface CCSDiagramFile : ICCSDiagramFile, _ICCSDiagramFileEvents_Event { }
    [ComImport, Guid("F11B31C9-9207-46A6-9541-CA4FB0C14452"), CoClass(typeof(CCSDirectoryClass))]
    public interface CCSDirectory : ICCSDirectory { }
    /// <summary>
    /// Same shape as CCSXMLFile, but `new CCSFile()` creates a CCSFileClass instead.
    /// </summary>
    [ComImport, Guid("E8CCE5F1-D234-466D-BC87-63E62165F405"), CoClass(typeof(CCSFileClass))]
    public interface CCSFile : ICCSFile, ICCSFileEvents_Event { }
    /// <summary>
    /// Adds OnAdd, OnRemove and OnChangePath on top of ICCSFiles.
    /// </summary>
    [ComImport, Guid("457D36FF-5E90-4B66-BDFE-555FB05EC68A"), CoClass(typeof(CCSFilesClass))]
    public interface CCSFiles : ICCSFiles, ICCSFilesEvents_Event { }

    public partial class UndoBufferClass
    {
        /// <summary>
        /// virtual extern with no body and no backing field, so adding and removing handlers is
        /// supplied by the runtime rather than by C#. It mirrors OnChange of
        /// _IUndoBufferEvents_Event with the same handler type.
        /// </summary>
        public virtual extern event _IUndoBufferEvents_OnChangeEventHandler OnChange;
    }

    public partial class MessagesWindowClass
    {
        /// <summary>
        /// Each extern event matches one in _IMessagesWindowEvents_Event by name and handler type,
        /// and there are seven in both.
        /// </summary>
        public virtual extern event _IMessagesWindowEvents_OnClearLogEventHandler OnClearLog;
        public virtual extern event _IMessagesWindowEvents_OnAddLogEntryEventHandler OnAddLogEntry;
        public virtual extern event _IMessagesWindowEvents_ShowEventHandler Show;
        public virtual extern event _IMessagesWindowEvents_OnAddFindEntryEventHandler OnAddFindEntry;
        public virtual extern event _IMessagesWindowEvents_OnStartFindEventHandler OnStartFind;
        public virtual extern event _IMessagesWindowEvents_OnFinishFindEventHandler OnFinishFind;
        public virtual extern event _IMessagesWindowEvents_OnClearFindEventHandler OnClearFind;
    }

    public partial class PropertiesWindowClass
    {
        /// <summary>
        /// Five extern events, matching _IPropertiesWindowEvents_Event one to one.
        /// </summary>
        public virtual extern event _IPropertiesWindowEvents_ShowPropertiesEventHandler ShowProperties;
        public virtual extern event _IPropertiesWindowEvents_ShowEventHandler Show;
        public virtual extern event _IPropertiesWindowEvents_PutModeEventHandler PutMode;
        public virtual extern event _IPropertiesWindowEvents_GetModeEventHandler GetMode;
        public virtual extern event _IPropertiesWindowEvents_RefreshEventHandler Refresh;
    }

    public partial class StatusBarClass
    {
        /// <summary>
        /// The one status-bar event, with the same VARIANT-carrying handler type as the interface.
        /// </summary>
        public virtual extern event _IStatusBarEvents_SetDataEventHandler SetData;
    }

    public partial class CCSXMLFileClass
    {
        /// <summary>
        /// These ten extern events have the same names and types as in ICCSFileEvents_Event.
        /// CCSFileClass declares the same set again further down.
        /// </summary>
        public virtual extern event ICCSFileEvents_OnSaveFileEventHandler OnSaveFile;
        public virtual extern event ICCSFileEvents_IsDirtyEventHandler IsDirty;
        public virtual extern event ICCSFileEvents_OnPasteTextEventHandler OnPasteText;
        public virtual extern event ICCSFileEvents_GetTemplateContentEventHandler GetTemplateContent;
        public virtual extern event ICCSFileEvents_GetSelectedTextEventHandler GetSelectedText;
        public virtual extern event ICCSFileEvents_SetTemplateContentEventHandler SetTemplateContent;
        public virtual extern event ICCSFileEvents_SetSelectedTextEventHandler SetSelectedText;
        public virtual extern event ICCSFileEvents_OnPathChangedEventHandler OnPathChanged;
        public virtual extern event ICCSFileEvents_CanCloseEventHandler CanClose;
        public virtual extern event ICCSFileEvents_OnInsertTextEventHandler OnInsertText;
    }

    public partial class DesignWindowClass
    {
        /// <summary>
        /// Ten extern events, one for each event of _IDesignWindowEvents_Event.
        /// </summary>
        public virtual extern event _IDesignWindowEvents_OnOpenFileEventHandler OnOpenFile;
        public virtual extern event _IDesignWindowEvents_OnCloseFileEventHandler OnCloseFile;
        public virtual extern event _IDesignWindowEvents_GetActiveFileEventHandler GetActiveFile;
        public virtual extern event _IDesignWindowEvents_OnSetPositionInTextEventHandler OnSetPositionInText;
        public virtual extern event _IDesignWindowEvents_OnSetSelectionInTextEventHandler OnSetSelectionInText;
        public virtual extern event _IDesignWindowEvents_OnReplaceSelectionInTextEventHandler OnReplaceSelectionInText;
        public virtual extern event _IDesignWindowEvents_OnRefreshEventHandler OnRefresh;
        public virtual extern event _IDesignWindowEvents_IsSelectionActiveEventHandler IsSelectionActive;
        public virtual extern event _IDesignWindowEvents_OnActivateEventHandler OnActivate;
        public virtual extern event _IDesignWindowEvents_OnExecCommandEventHandler OnExecCommand;
    }

    internal sealed partial class ICCSFilesEvents_EventProvider
    {
        /// <summary>
        /// Explicit implementation, so these events are reached only through ICCSFilesEvents_Event.
        /// Each += calls add_OnAdd, add_OnRemove or add_OnChangePath, and each -= calls the
        /// matching remove_.
        /// </summary>
        event ICCSFilesEvents_OnAddEventHandler ICCSFilesEvents_Event.OnAdd { add { add_OnAdd(value); } remove { remove_OnAdd(value); } }
        event ICCSFilesEvents_OnRemoveEventHandler ICCSFilesEvents_Event.OnRemove { add { add_OnRemove(value); } remove { remove_OnRemove(value); } }
        event ICCSFilesEvents_OnChangePathEventHandler ICCSFilesEvents_Event.OnChangePath { add { add_OnChangePath(value); } remove { remove_OnChangePath(value); } }
        /// <summary>
        /// Tears down the connection. Every sink helper cookie is unadvised first, while the
        /// connection point is still held, and only then is the connection point released.
        /// </summary>
        private void Cleanup()
        {
            // With no connection point there is nothing to undo. After one Cleanup this check
            // makes any further call return at once.
            if (m_ConnectionPoint == null) return;
            // Each sink helper holds the cookie it got when it was advised. Unadvising with that
            // cookie stops the source from calling that sink.
            foreach (ICCSFilesEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            // Drops this runtime callable wrapper's reference. If Unadvise throws above, this line
            // and the resets below are skipped.
            Marshal.ReleaseComObject(m_ConnectionPoint);
            // Resetting both fields is what lets the null check above treat a repeated Cleanup as
            // already done.
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _IUndoBufferEvents_EventProvider
    {
        /// <summary>
        /// Explicit implementation: += and -= on OnChange become add_OnChange and remove_OnChange
        /// on this provider.
        /// </summary>
        event _IUndoBufferEvents_OnChangeEventHandler _IUndoBufferEvents_Event.OnChange { add { add_OnChange(value); } remove { remove_OnChange(value); } }
    }

    internal sealed partial class ICCSFileEvents_EventProvider
    {
        /// <summary>
        /// Each of the ten explicit events forwards to the add_/remove_ pair of the same name.
        /// Adding or removing a file event means editing both the event interface and this list.
        /// </summary>
        event ICCSFileEvents_OnSaveFileEventHandler ICCSFileEvents_Event.OnSaveFile { add { add_OnSaveFile(value); } remove { remove_OnSaveFile(value); } }
        event ICCSFileEvents_IsDirtyEventHandler ICCSFileEvents_Event.IsDirty { add { add_IsDirty(value); } remove { remove_IsDirty(value); } }
        event ICCSFileEvents_OnPasteTextEventHandler ICCSFileEvents_Event.OnPasteText { add { add_OnPasteText(value); } remove { remove_OnPasteText(value); } }
        event ICCSFileEvents_GetTemplateContentEventHandler ICCSFileEvents_Event.GetTemplateContent { add { add_GetTemplateContent(value); } remove { remove_GetTemplateContent(value); } }
        event ICCSFileEvents_GetSelectedTextEventHandler ICCSFileEvents_Event.GetSelectedText { add { add_GetSelectedText(value); } remove { remove_GetSelectedText(value); } }
        event ICCSFileEvents_SetTemplateContentEventHandler ICCSFileEvents_Event.SetTemplateContent { add { add_SetTemplateContent(value); } remove { remove_SetTemplateContent(value); } }
        event ICCSFileEvents_SetSelectedTextEventHandler ICCSFileEvents_Event.SetSelectedText { add { add_SetSelectedText(value); } remove { remove_SetSelectedText(value); } }
        event ICCSFileEvents_OnPathChangedEventHandler ICCSFileEvents_Event.OnPathChanged { add { add_OnPathChanged(value); } remove { remove_OnPathChanged(value); } }
        event ICCSFileEvents_CanCloseEventHandler ICCSFileEvents_Event.CanClose { add { add_CanClose(value); } remove { remove_CanClose(value); } }
        event ICCSFileEvents_OnInsertTextEventHandler ICCSFileEvents_Event.OnInsertText { add { add_OnInsertText(value); } remove { remove_OnInsertText(value); } }
    }

    internal sealed partial class _IMessagesWindowEvents_EventProvider
    {
        /// <summary>
        /// The seven explicit events forward by name to add_X and remove_X.
        /// </summary>
        event _IMessagesWindowEvents_OnClearLogEventHandler _IMessagesWindowEvents_Event.OnClearLog { add { add_OnClearLog(value); } remove { remove_OnClearLog(value); } }
        event _IMessagesWindowEvents_OnAddLogEntryEventHandler _IMessagesWindowEvents_Event.OnAddLogEntry { add { add_OnAddLogEntry(value); } remove { remove_OnAddLogEntry(value); } }
        event _IMessagesWindowEvents_ShowEventHandler _IMessagesWindowEvents_Event.Show { add { add_Show(value); } remove { remove_Show(value); } }
        event _IMessagesWindowEvents_OnAddFindEntryEventHandler _IMessagesWindowEvents_Event.OnAddFindEntry { add { add_OnAddFindEntry(value); } remove { remove_OnAddFindEntry(value); } }
        event _IMessagesWindowEvents_OnStartFindEventHandler _IMessagesWindowEvents_Event.OnStartFind { add { add_OnStartFind(value); } remove { remove_OnStartFind(value); } }
        event _IMessagesWindowEvents_OnFinishFindEventHandler _IMessagesWindowEvents_Event.OnFinishFind { add { add_OnFinishFind(value); } remove { remove_OnFinishFind(value); } }
        event _IMessagesWindowEvents_OnClearFindEventHandler _IMessagesWindowEvents_Event.OnClearFind { add { add_OnClearFind(value); } remove { remove_OnClearFind(value); } }
        /// <summary>
        /// Same teardown as ICCSFilesEvents_EventProvider.Cleanup, here over the cookies of
        /// _IMessagesWindowEvents_SinkHelper.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_IMessagesWindowEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    public partial class CCSFileClass
    {
        public virtual extern event ICCSFileEvents_OnSaveFileEventHandler OnSaveFile;
        public virtual extern event ICCSFileEvents_IsDirtyEventHandler IsDirty;
        public virtual extern event ICCSFileEvents_OnPasteTextEventHandler OnPasteText;
        public virtual extern event ICCSFileEvents_GetTemplateContentEventHandler GetTemplateContent;
        public virtual extern event ICCSFileEvents_GetSelectedTextEventHandler GetSelectedText;
        public virtual extern event ICCSFileEvents_SetTemplateContentEventHandler SetTemplateContent;
        public virtual extern event ICCSFileEvents_SetSelectedTextEventHandler SetSelectedText;
        public virtual extern event ICCSFileEvents_OnPathChangedEventHandler OnPathChanged;
        public virtual extern event ICCSFileEvents_CanCloseEventHandler CanClose;
        public virtual extern event ICCSFileEvents_OnInsertTextEventHandler OnInsertText;
    }

    public partial class CCSFilesClass
    {
        public virtual extern event ICCSFilesEvents_OnAddEventHandler OnAdd;
        public virtual extern event ICCSFilesEvents_OnRemoveEventHandler OnRemove;
        public virtual extern event ICCSFilesEvents_OnChangePathEventHandler OnChangePath;
    }

    internal sealed partial class _IDesignWindowEvents_EventProvider
    {
        /// <summary>
        /// Ten explicit forwards, including OnExecCommand, whose handler returns a value and takes
        /// a ref VARIANT.
        /// </summary>
        event _IDesignWindowEvents_OnOpenFileEventHandler _IDesignWindowEvents_Event.OnOpenFile { add { add_OnOpenFile(value); } remove { remove_OnOpenFile(value); } }
        event _IDesignWindowEvents_OnCloseFileEventHandler _IDesignWindowEvents_Event.OnCloseFile { add { add_OnCloseFile(value); } remove { remove_OnCloseFile(value); } }
        event _IDesignWindowEvents_GetActiveFileEventHandler _IDesignWindowEvents_Event.GetActiveFile { add { add_GetActiveFile(value); } remove { remove_GetActiveFile(value); } }
        event _IDesignWindowEvents_OnSetPositionInTextEventHandler _IDesignWindowEvents_Event.OnSetPositionInText { add { add_OnSetPositionInText(value); } remove { remove_OnSetPositionInText(value); } }
        event _IDesignWindowEvents_OnSetSelectionInTextEventHandler _IDesignWindowEvents_Event.OnSetSelectionInText { add { add_OnSetSelectionInText(value); } remove { remove_OnSetSelectionInText(value); } }
        event _IDesignWindowEvents_OnReplaceSelectionInTextEventHandler _IDesignWindowEvents_Event.OnReplaceSelectionInText { add { add_OnReplaceSelectionInText(value); } remove { remove_OnReplaceSelectionInText(value); } }
        event _IDesignWindowEvents_OnRefreshEventHandler _IDesignWindowEvents_Event.OnRefresh { add { add_OnRefresh(value); } remove { remove_OnRefresh(value); } }
        event _IDesignWindowEvents_IsSelectionActiveEventHandler _IDesignWindowEvents_Event.IsSelectionActive { add { add_IsSelectionActive(value); } remove { remove_IsSelectionActive(value); } }
        event _IDesignWindowEvents_OnActivateEventHandler _IDesignWindowEvents_Event.OnActivate { add { add_OnActivate(value); } remove { remove_OnActivate(value); } }
        event _IDesignWindowEvents_OnExecCommandEventHandler _IDesignWindowEvents_Event.OnExecCommand { add { add_OnExecCommand(value); } remove { remove_OnExecCommand(value); } }
        /// <summary>
        /// Unadvises each _IDesignWindowEvents_SinkHelper cookie, then releases and clears the
        /// connection point and the helper list.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_IDesignWindowEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _ICCSPageXMLFileEvents_EventProvider
    {
        /// <summary>
        /// This provider exposes no events because its source interface is empty. Cleanup still
        /// unadvises whatever _ICCSPageXMLFileEvents_SinkHelper entries the list holds.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_ICCSPageXMLFileEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _IPropertiesWindowEvents_EventProvider
    {
        /// <summary>
        /// Five explicit forwards. Show has the same name as in the messages window, but it belongs
        /// to a different interface and handler type.
        /// </summary>
        event _IPropertiesWindowEvents_ShowPropertiesEventHandler _IPropertiesWindowEvents_Event.ShowProperties { add { add_ShowProperties(value); } remove { remove_ShowProperties(value); } }
        event _IPropertiesWindowEvents_ShowEventHandler _IPropertiesWindowEvents_Event.Show { add { add_Show(value); } remove { remove_Show(value); } }
        event _IPropertiesWindowEvents_PutModeEventHandler _IPropertiesWindowEvents_Event.PutMode { add { add_PutMode(value); } remove { remove_PutMode(value); } }
        event _IPropertiesWindowEvents_GetModeEventHandler _IPropertiesWindowEvents_Event.GetMode { add { add_GetMode(value); } remove { remove_GetMode(value); } }
        event _IPropertiesWindowEvents_RefreshEventHandler _IPropertiesWindowEvents_Event.Refresh { add { add_Refresh(value); } remove { remove_Refresh(value); } }
        /// <summary>
        /// Same unadvise, release and reset order, over _IPropertiesWindowEvents_SinkHelper
        /// cookies.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_IPropertiesWindowEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _IStatusBarEvents_EventProvider
    {
        /// <summary>
        /// Routes SetData handlers to add_SetData and remove_SetData.
        /// </summary>
        event _IStatusBarEvents_SetDataEventHandler _IStatusBarEvents_Event.SetData { add { add_SetData(value); } remove { remove_SetData(value); } }
        /// <summary>
        /// Unadvises each _IStatusBarEvents_SinkHelper, then releases the connection point and
        /// nulls both fields, so a second call returns at once.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_IStatusBarEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    /// <summary>
    /// The XML DOM interfaces IXMLDOMText builds on; it declares every member it uses again
    /// itself, so only their identities are given here.
    /// </summary>
    [ComImport, TypeLibType((short)4288), Guid("2933BF80-7B36-11D2-B20E-00C04F983E60")]
    public interface IXMLDOMNode { }

    /// <summary>
    /// TypeLibType 4288 is 4096 + 128 + 64, that is FDispatchable, FNonExtensible and FDual. The
    /// interface extends IXMLDOMNode, as character data extends node in the MSXML DOM.
    /// </summary>
    [ComImport, TypeLibType((short)4288), Guid("2933BF84-7B36-11D2-B20E-00C04F983E60")]
    public interface IXMLDOMCharacterData : IXMLDOMNode { }

    /// <summary>
    /// Carries the same flags as the two interfaces above but derives from nothing here, so only
    /// its identity is declared.
    /// </summary>
    [ComImport, TypeLibType((short)4288), Guid("2933BF82-7B36-11D2-B20E-00C04F983E60")]
    public interface IXMLDOMNodeList { }

    // The members of the shared interfaces that these classes do not declare themselves.
    public partial class UndoBufferClass
    {
        /// <summary>
        /// Explicit implementation, so ActiveTransaction is reachable only through a cast to
        /// IUndoBuffer. The DispId is repeated on the getter so late-bound calls use 13.
        /// </summary>
        [DispId(13)]
        extern CCPROJECTLib.IUndoTransaction CCPROJECTLib.IUndoBuffer.ActiveTransaction { [DispId(13)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Context is read and written as IDispatch, so any late-bound object may be stored. The
        /// setter's value is marked In.
        /// </summary>
        [DispId(11)]
        extern object CCPROJECTLib.IUndoBuffer.Context { [DispId(11)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(11)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(3)]
        extern int CCPROJECTLib.IUndoBuffer.Count { [DispId(3)] get; }
        [DispId(15)]
        extern int CCPROJECTLib.IUndoBuffer.RedoCount { [DispId(15)] get; }
        [DispId(12)]
        extern bool CCPROJECTLib.IUndoBuffer.Suspended { [DispId(12)] get; }
        /// <summary>
        /// Indexer over the buffer entries by nItem, returning a BSTR as a string. It shares
        /// dispatch number 7 through its getter.
        /// </summary>
        [DispId(7)]
        extern string CCPROJECTLib.IUndoBuffer.this[[In] int nItem] { [DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Returns a raw IntPtr rather than an interface, so no runtime callable wrapper is created
        /// for the result. The caller receives only the pointer.
        /// </summary>
        [DispId(1)]
        extern System.IntPtr CCPROJECTLib.IUndoBuffer.StartTransaction([In] [MarshalAs(UnmanagedType.BStr)] string sName, [In] [MarshalAs(UnmanagedType.BStr)] string sScript, [In] [MarshalAs(UnmanagedType.IDispatch)] object pContextObject);
        /// <summary>
        /// Also returns a raw IntPtr, for the redo entry at nIndex. RedoCount above gives the
        /// number of entries.
        /// </summary>
        [DispId(17)]
        extern System.IntPtr CCPROJECTLib.IUndoBuffer.get_RedoItem([In] int nIndex);
    }

    public partial class UndoCommandClass
    {
        /// <summary>
        /// These five are explicit IUndoCommand members. ContextObject is read-only and comes back
        /// as IDispatch.
        /// </summary>
        [DispId(3)]
        extern object CCPROJECTLib.IUndoCommand.ContextObject { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// IsOptimized can be both read and written, while IsSimple below is read-only.
        /// </summary>
        [DispId(11)]
        extern bool CCPROJECTLib.IUndoCommand.IsOptimized { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(10)]
        extern bool CCPROJECTLib.IUndoCommand.IsSimple { [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(2)]
        extern string CCPROJECTLib.IUndoCommand.Name { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(4)]
        extern string CCPROJECTLib.IUndoCommand.Script { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    public partial class UndoTransactionClass
    {
        /// <summary>
        /// UndoTransactionClass implements IUndoCommand and IUndoTransaction separately. This first
        /// group handles calls made through IUndoCommand.
        /// </summary>
        [DispId(3)]
        extern object CCPROJECTLib.IUndoCommand.ContextObject { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(11)]
        extern bool CCPROJECTLib.IUndoCommand.IsOptimized { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(10)]
        extern bool CCPROJECTLib.IUndoCommand.IsSimple { [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(2)]
        extern string CCPROJECTLib.IUndoCommand.Name { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(4)]
        extern string CCPROJECTLib.IUndoCommand.Script { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The IUndoTransaction copies reuse DispIds 3, 11, 10, 2 and 4, so a late-bound call
        /// reaches the same member whichever interface it came through.
        /// </summary>
        [DispId(3)]
        extern object CCPROJECTLib.IUndoTransaction.ContextObject { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(11)]
        extern bool CCPROJECTLib.IUndoTransaction.IsOptimized { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] [param: In] set; }
        [DispId(10)]
        extern bool CCPROJECTLib.IUndoTransaction.IsSimple { [DispId(10)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(2)]
        extern string CCPROJECTLib.IUndoTransaction.Name { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(4)]
        extern string CCPROJECTLib.IUndoTransaction.Script { [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// DispId 0x1f is 31. It returns the number of commands in this transaction as an int.
        /// </summary>
        [DispId(0x1f)]
        extern int CCPROJECTLib.IUndoTransaction.commandsCount { [DispId(0x1f)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// parentTransaction comes back as an interface pointer. It is the only member here that
        /// leads to another transaction.
        /// </summary>
        [DispId(7)]
        extern IUndoTransaction CCPROJECTLib.IUndoTransaction.parentTransaction { [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    public partial class MessagesWindowClass
    {
        /// <summary>
        /// Indexed by a CCMSGWINDOW_ENTRY_PRIORITY value and returns an int. The indexer is
        /// read-only.
        /// </summary>
        [DispId(10)]
        extern int CCPROJECTLib.IMessagesWindow.this[[In] CCPROJECTLib.CCMSGWINDOW_ENTRY_PRIORITY Priority] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)] get; }
    }

    public partial class PropertiesWindowClass
    {
        /// <summary>
        /// Mode is read and written as the PropertyModeType enum under DispId 3.
        /// </summary>
        [DispId(3)]
        extern CCPROJECTLib.PropertyModeType CCPROJECTLib.IPropertiesWindow.Mode { [DispId(3)] get; [DispId(3)] [param: In] set; }
    }

    public partial class RecentDocumentListClass
    {
        [DispId(2)]
        extern int CCPROJECTLib.IRecentDocumentList.Count { [DispId(2)] get; }
        /// <summary>
        /// add and remove are explicit void methods. add takes a BSTR value, while remove takes an
        /// index, so removing by text needs a search through the indexer first.
        /// </summary>
        [DispId(3)]
        extern void CCPROJECTLib.IRecentDocumentList.add([In] [MarshalAs(UnmanagedType.BStr)] string sValue);
        [DispId(4)]
        extern void CCPROJECTLib.IRecentDocumentList.remove([In] int nIndex);
        /// <summary>
        /// Read-only string indexer, where nIndex is expected to lie between 0 and Count. Count
        /// uses DispId 2.
        /// </summary>
        [DispId(5)]
        extern string CCPROJECTLib.IRecentDocumentList.this[[In] int nIndex] { [DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    public partial class CCToolBoxClass
    {
        /// <summary>
        /// tabsCount gives the number of tabs. The int indexer below is keyed by a tab number nTab.
        /// </summary>
        [DispId(3)]
        extern int CCPROJECTLib.ICCToolBox.tabsCount { [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4)]
        extern int CCPROJECTLib.ICCToolBox.this[[In] int nTab] { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class DesignWindowClass
    {
        /// <summary>
        /// ActiveFile returns the file as an ICCSFile wrapper, or null if the COM side returns a
        /// null pointer.
        /// </summary>
        [DispId(6)]
        extern CCPROJECTLib.ICCSFile CCPROJECTLib.IDesignWindow.ActiveFile { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(15)]
        extern bool CCPROJECTLib.IDesignWindow.AllowComponentInsert { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)] get; }
        /// <summary>
        /// Files comes back as an ICCElementCollection, which is a separate interface from
        /// ICCSFiles.
        /// </summary>
        [DispId(1)]
        extern CCPROJECTLib.ICCElementCollection CCPROJECTLib.IDesignWindow.Files { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// OpenFile takes a path, a FileOpenType and an sHilight BSTR, and returns the opened file
        /// as an ICCSFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern CCPROJECTLib.ICCSFile CCPROJECTLib.IDesignWindow.OpenFile([In] [MarshalAs(UnmanagedType.BStr)] string sPath, [In] CCPROJECTLib.FileOpenType nType, [In] [MarshalAs(UnmanagedType.BStr)] string sHilight);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        extern void CCPROJECTLib.IDesignWindow.activate();
        [DispId(9)]
        extern bool CCPROJECTLib.IDesignWindow.canPaste { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] get; }
        /// <summary>
        /// Read-only bool indexer keyed by an ICCSFile, which is passed as an interface pointer.
        /// </summary>
        [DispId(10)]
        extern bool CCPROJECTLib.IDesignWindow.this[[In] [MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)] get; }
    }

    public partial class CCSFilesClass
    {
        /// <summary>
        /// CloseFile takes the file object itself rather than a path or an index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        extern void CCPROJECTLib.ICCSFiles.CloseFile([In, MarshalAs(UnmanagedType.Interface)] CCPROJECTLib.ICCSFile pFile);
        [DispId(2)]
        extern int CCPROJECTLib.ICCSFiles.Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; }
        /// <summary>
        /// Indexed by an int and returns ICCSFile. GetFile below looks a file up by bstrPath
        /// instead.
        /// </summary>
        [DispId(1)]
        extern CCPROJECTLib.ICCSFile CCPROJECTLib.ICCSFiles.this[[In] int nIndex] { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern CCPROJECTLib.ICCSFile CCPROJECTLib.ICCSFiles.GetFile([In, MarshalAs(UnmanagedType.BStr)] string bstrPath);
    }
}
