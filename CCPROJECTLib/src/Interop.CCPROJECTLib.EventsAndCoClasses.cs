/*
 * Connects the COM object model to .NET events and completes the partial CoClasses with extern
 * events and explicit interface members. Each *_Event interface marked ComEventInterface names a
 * source interface and a provider class. When a handler is added through such an interface, the
 * add goes to the provider, which attaches sink helpers to the object's connection point; Cleanup
 * later unadvises them and releases that point. Interfaces carrying a CoClass attribute pair an
 * IID with the class that new creates. The CCObject interfaces inherit the matching event
 * interface, so handlers can be attached on the interface reference itself. Each extern member
 * runs in the COM object.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 16 is TYPEFLAG_FHIDDEN, which hides the interface from type browsers.
    /// ComVisible(false) keeps these .NET-side event interfaces from being exported back to COM.
    /// Adding a handler here starts at the provider named second in ComEventInterface.
    /// </summary>
    [ComEventInterface(typeof(_ICCPagesEvents), typeof(_ICCPagesEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICCPagesEvents_Event
    {
        /// <summary>
        /// Each of these four events has an extern twin on CCPagesClass. Because CCPages inherits
        /// this interface, a handler can be added on either the class or the interface.
        /// </summary>
        event _ICCPagesEvents_OnPageOpenEventHandler OnPageOpen;
        event _ICCPagesEvents_OnPageNewEventHandler OnPageNew;
        event _ICCPagesEvents_OnPageCloseEventHandler OnPageClose;
        event _ICCPagesEvents_OnPageNewSilentEventHandler OnPageNewSilent;
    }

    [ComEventInterface(typeof(_ICCProjectEvents), typeof(_ICCProjectEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICCProjectEvents_Event
    {
        /// <summary>
        /// These eight events are mirrored one for one by extern events on CCProjectClass, and they
        /// reach the provider through the CCProject interface.
        /// </summary>
        event _ICCProjectEvents_GetActivePageEventHandler GetActivePage;
        event _ICCProjectEvents_ObjectChangedEventHandler ObjectChanged;
        event _ICCProjectEvents_UpdateObjectEventHandler UpdateObject;
        event _ICCProjectEvents_ObjectStateChangedEventHandler ObjectStateChanged;
        event _ICCProjectEvents_openCodeFilesEventHandler openCodeFiles;
        event _ICCProjectEvents_closeCodeFilesEventHandler closeCodeFiles;
        event _ICCProjectEvents_CCObjectChangedEventHandler CCObjectChanged;
        event _ICCProjectEvents_ProjectGeneratingEventHandler ProjectGenerating;
    }

    [ComEventInterface(typeof(_ICodeFileEvents), typeof(_ICodeFileEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICodeFileEvents_Event
    {
        /// <summary>
        /// CodeFile inherits this interface, so OnChanged can be subscribed on any CodeFile
        /// reference. The add and remove go to _ICodeFileEvents_EventProvider below.
        /// </summary>
        event _ICodeFileEvents_OnChangedEventHandler OnChanged;
    }

    [ComEventInterface(typeof(_ICodeFilesEvents), typeof(_ICodeFilesEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICodeFilesEvents_Event
    {
        event _ICodeFilesEvents_OnRemoveEventHandler OnRemove;
        /// <summary>
        /// This event has the same name as the method ICodeFiles.navigateToBlock. That clash is why
        /// CodeFilesClass implements the method only explicitly.
        /// </summary>
        event _ICodeFilesEvents_navigateToBlockEventHandler navigateToBlock;
        event _ICodeFilesEvents_OnAddEventHandler OnAdd;
        event _ICodeFilesEvents_OnOpenEventHandler OnOpen;
        event _ICodeFilesEvents_ObjectStateChangedEventHandler ObjectStateChanged;
        event _ICodeFilesEvents_OnCloseEventHandler OnClose;
    }

    [ComEventInterface(typeof(IResourcesEvents), typeof(IResourcesEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface IResourcesEvents_Event
    {
        /// <summary>
        /// ResourcesClass declares the same two events as externs, and the Resources interface
        /// inherits this interface. Handlers added through either end up at
        /// IResourcesEvents_EventProvider.
        /// </summary>
        event IResourcesEvents_OnAddEventHandler OnAdd;
        event IResourcesEvents_OnRemoveEventHandler OnRemove;
    }

    /// <summary>
    /// sPath and sHilight arrive as BSTRs, and FileOpenType crosses as its underlying integer
    /// value, as enums do in COM marshalling.
    /// </summary>
    [ComVisible(false)] public delegate void _IApplicationEvents_OnOpenFileEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sPath, [In] FileOpenType nType, [In, MarshalAs(UnmanagedType.BStr)] string sHilight);
    [ComEventInterface(typeof(_IApplicationEvents), typeof(_IApplicationEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _IApplicationEvents_Event
    {
        event _IApplicationEvents_OnOpenFileEventHandler OnOpenFile;
        event _IApplicationEvents_PageShowModeEventHandler PageShowMode;
        event _IApplicationEvents_DestroyEventHandler Destroy;
        event _IApplicationEvents_RequestFileOperationEventHandler RequestFileOperation;
    }

    /// <summary>
    /// The page passes both collections as ICCElementCollection interface pointers. The handler
    /// receives the pointers themselves, not copies of the elements.
    /// </summary>
    [ComVisible(false)] public delegate void _ICCPageEvents_GetSelectedComponentsEventHandler([In, MarshalAs(UnmanagedType.Interface)] ICCElementCollection pSelected, [In, MarshalAs(UnmanagedType.Interface)] ICCElementCollection pPartiallySelected);
    [ComVisible(false)] public delegate void _ICCPageEvents_navigateToTemplateBlockEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sID);
    /// <summary>
    /// Unlike most event delegates in this file, isPastePossible and pasteHTML return bool, so the
    /// handler's answer travels back to the page that raised the event. When one delegate instance
    /// holds several handlers, invoking it returns only the last handler's result.
    /// </summary>
    [ComVisible(false)] public delegate bool _ICCPageEvents_isPastePossibleEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sParam);
    /// <summary>
    /// pPage is marshalled as a bare IDispatch object, so a handler reaches the page late-bound or
    /// casts it to a typed page interface.
    /// </summary>
    [ComVisible(false)] public delegate bool _ICCPageEvents_pasteHTMLEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [In, MarshalAs(UnmanagedType.BStr)] string sHTML);
    [ComEventInterface(typeof(_ICCPageEvents), typeof(_ICCPageEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICCPageEvents_Event
    {
        event _ICCPageEvents_ObjectChangedEventHandler ObjectChanged;
        event _ICCPageEvents_navigateToEventHandler navigateTo;
        event _ICCPageEvents_GetCurrentTextAndPosEventHandler GetCurrentTextAndPos;
        event _ICCPageEvents_GetSelectedComponentsEventHandler GetSelectedComponents;
        event _ICCPageEvents_navigateToTemplateBlockEventHandler navigateToTemplateBlock;
        event _ICCPageEvents_FileChangedEventHandler FileChanged;
        event _ICCPageEvents_isPastePossibleEventHandler isPastePossible;
        event _ICCPageEvents_GetDocumentHTMLEventHandler GetDocumentHTML;
        event _ICCPageEvents_SetCurrentPosEventHandler SetCurrentPos;
        event _ICCPageEvents_GetSelectedTextAndPosEventHandler GetSelectedTextAndPos;
        event _ICCPageEvents_ObjectStateChangedEventHandler ObjectStateChanged;
        event _ICCPageEvents_UpdateObjectEventHandler UpdateObject;
        event _ICCPageEvents_pasteHTMLEventHandler pasteHTML;
        event _ICCPageEvents_GetHTMLInterfaceEventHandler GetHTMLInterface;
    }

    /// <summary>
    /// Not declared in these files: rebuilt from its sink helper, with the IID its event provider
    /// looks up; the DispIds follow the helper's order.
    /// </summary>
    [ComImport, Guid("50894826-1570-44E4-9007-E7558A0FAA4A"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ICCFileSystemEvents
    {
        /// <summary>
        /// The event source calls Invoke on the sink with these ids, and the id alone selects the
        /// handler that runs. Renumbering a member therefore sends its notification to another
        /// method. The strings carry no MarshalAs and cross as BSTR, the default for strings in a
        /// COM interface.
        /// </summary>
        [DispId(1)] void OnFolderDeleted(string folderName);
        [DispId(2)] void OnFolderCreated(string folderName, string newParentName);
        [DispId(3)] void OnFileCreated(string fileName, string newParentName);
        [DispId(4)] void OnFileDeleted(string fileName);
        [DispId(5)] void OnFolderRenamed(string oldFolder, string newFolder);
        [DispId(6)] void OnFileRenamed(string oldName, string newName);
        [DispId(7)] void OnFileMoved(string fileName, string newParentName);
    }

    /// <summary>
    /// Each delegate has the same parameter list as the _ICCFileSystemEvents method that shares its
    /// event name. A change to one signature must be matched in the other.
    /// </summary>
    [ComVisible(false)] public delegate void _ICCFileSystemEvents_OnFolderDeletedEventHandler(string folderName);
    [ComVisible(false)] public delegate void _ICCFileSystemEvents_OnFolderCreatedEventHandler(string folderName, string newParentName);
    [ComVisible(false)] public delegate void _ICCFileSystemEvents_OnFileCreatedEventHandler(string fileName, string newParentName);
    [ComVisible(false)] public delegate void _ICCFileSystemEvents_OnFileDeletedEventHandler(string fileName);
    [ComVisible(false)] public delegate void _ICCFileSystemEvents_OnFolderRenamedEventHandler(string oldFolder, string newFolder);
    [ComVisible(false)] public delegate void _ICCFileSystemEvents_OnFileRenamedEventHandler(string oldName, string newName);
    [ComVisible(false)] public delegate void _ICCFileSystemEvents_OnFileMovedEventHandler(string fileName, string newParentName);
    /// <summary>
    /// The seven events here are bound to _ICCFileSystemEvents_EventProvider, whose explicit event
    /// implementations and Cleanup appear in its partial class below.
    /// </summary>
    [ComEventInterface(typeof(_ICCFileSystemEvents), typeof(_ICCFileSystemEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _ICCFileSystemEvents_Event
    {
        event _ICCFileSystemEvents_OnFolderDeletedEventHandler OnFolderDeleted;
        event _ICCFileSystemEvents_OnFolderCreatedEventHandler OnFolderCreated;
        event _ICCFileSystemEvents_OnFileCreatedEventHandler OnFileCreated;
        event _ICCFileSystemEvents_OnFileDeletedEventHandler OnFileDeleted;
        event _ICCFileSystemEvents_OnFolderRenamedEventHandler OnFolderRenamed;
        event _ICCFileSystemEvents_OnFileRenamedEventHandler OnFileRenamed;
        event _ICCFileSystemEvents_OnFileMovedEventHandler OnFileMoved;
    }

    /// <summary>
    /// A ComImport interface with a CoClass attribute lets C# write new CCObjectFiles(), which
    /// creates a CCObjectFilesClass. The Guid is the IID the runtime requests through
    /// QueryInterface when an object is cast to this type.
    /// </summary>
    [ComImport, Guid("003C2064-9F48-4476-844F-863E9EBC7539"), CoClass(typeof(CCObjectFilesClass))]
    public interface CCObjectFiles : ICCObjectFiles { }
    /// <summary>
    /// CCPages adds _ICCPagesEvents_Event to ICCPages, so page events can be subscribed on the
    /// interface reference without casting to CCPagesClass.
    /// </summary>
    [ComImport, Guid("E2383AB8-5465-4ABA-AD5B-C83ECE7844A0"), CoClass(typeof(CCPagesClass))]
    public interface CCPages : ICCPages, _ICCPagesEvents_Event { }
    [ComImport, Guid("1BD533F0-A2E6-4267-9843-CE6281115773"), CoClass(typeof(CCProfilesClass))]
    public interface CCProfiles : ICCProfiles { }
    /// <summary>
    /// CCProject is also the type that ICCBase.project and IApplication.project return, so events
    /// can be attached straight to those results.
    /// </summary>
    [ComImport, Guid("903F738C-25A5-4C25-85C4-CBA54A4E8243"), CoClass(typeof(CCProjectClass))]
    public interface CCProject : ICCProject, _ICCProjectEvents_Event { }
    [ComImport, Guid("BAE730AA-BE66-45AF-A3A9-95C0F7157595"), CoClass(typeof(CCSThemeVariationsClass))]
    public interface CCSThemeVariations : ICCSThemeVariations { }
    [ComImport, Guid("5B4F4D6A-25D6-4862-8FD7-CB23808A5DDF"), CoClass(typeof(CCSThemesClass))]
    public interface CCSThemes : ICCSThemes { }
    /// <summary>
    /// Not declared in these files: rebuilt from the members of CCBaseClass. Its IID is not
    /// known here, so it is no ComImport interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICCBase
    {
        /// <summary>
        /// The ids 2, 3, 4, 109, 110, 112, 113 and 114 match those on CodeFileClass and
        /// CodeFilesClass. The two string accessors and the VARIANT accessors work on the same
        /// named properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void putProperty([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void removeProperty([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(109)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object getPropertyVariant([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(110)]
        void putPropertyVariant([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(112)]
        void eliminate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(113)]
        void initCollections();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(114)]
        void CleanUp();
        /// <summary>
        /// These properties carry no DispId, unlike the methods above. Parent is typed as ICCBase,
        /// so a caller must cast the result to reach the members of a more specific parent type.
        /// </summary>
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        ICCBase Parent { get; }
        Application Application { get; }
        CCProject project { get; }
    }

    /// <summary>
    /// CCBase has neither ComImport nor CoClass, so unlike the CoClass interfaces around it, new
    /// CCBase() does not compile.
    /// </summary>
    public interface CCBase : ICCBase { }
    [ComImport, Guid("A9AD0923-F372-4EF8-A852-7AC4C1B0C175"), CoClass(typeof(CCCollectionClass))]
    public interface CCCollection : ICCCollection { }
    [ComImport, Guid("C9D174B3-FD7B-4B8F-B86C-EC03601FC616"), CoClass(typeof(CCComponentClass))]
    public interface CCComponent : ICCComponent { }
    /// <summary>
    /// This Guid is the IID used for casts to CodeFile. The CLSID on CodeFileClass is a different
    /// value, and it is the one that new passes to CoCreateInstance.
    /// </summary>
    [ComImport, Guid("6C2193D0-144D-40F6-8EF3-D4632C153A83"), CoClass(typeof(CodeFileClass))]
    public interface CodeFile : ICodeFile, _ICodeFileEvents_Event { }
    /// <summary>
    /// CodeFiles brings the six collection events of _ICodeFilesEvents_Event onto the interface
    /// reference, next to the ICodeFiles methods.
    /// </summary>
    [ComImport, Guid("E1F84D5E-C98F-475E-AAC1-3E95AE465A15"), CoClass(typeof(CodeFilesClass))]
    public interface CodeFiles : ICodeFiles, _ICodeFilesEvents_Event { }
    [ComImport, Guid("FEC66442-B798-4651-8CAE-506CEEF51FA9"), CoClass(typeof(ComponentEventClass))]
    public interface ComponentEvent : IComponentEvent { }
    [ComImport, Guid("F5898C94-4E93-43F5-8E14-0D6C49178428"), CoClass(typeof(ComponentEventsClass))]
    public interface ComponentEvents : IComponentEvents { }
    [ComImport, Guid("E11DAEF7-AC57-40E0-BBF1-16401918C7CF"), CoClass(typeof(CCTemplateClass))]
    public interface CCTemplate : ICCTemplate { }
    [ComImport, Guid("6EF21E49-19F6-4D82-A06F-49EADBA520B0"), CoClass(typeof(CCTypedCollectionClass))]
    public interface CCTypedCollection : ICCTypedCollection { }
    [ComImport, Guid("7F0493BC-D949-4B07-92DE-E446375FF9B6"), CoClass(typeof(LocaleInfoClass))]
    public interface LocaleInfo : ILocaleInfo { }
    [ComImport, Guid("C7F7780C-C96C-49C7-B339-56F0E4FAA791"), CoClass(typeof(ObjectCreatorClass))]
    public interface ObjectCreator : IObjectCreator { }
    [ComImport, Guid("C17A5B49-87DE-4612-9157-B78CEA650834"), CoClass(typeof(ResLanguageClass))]
    public interface ResLanguage : IResLanguage { }
    /// <summary>
    /// Not declared in these files: rebuilt from the members of ResTranslationsClass. Its IID is not
    /// known here, so it is no ComImport interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IResTranslations
    {
        /// <summary>
        /// add takes a key and a value and returns the new ResTranslation. get_ItemsByKey returns a
        /// whole collection for a key, while get_ItemByKey returns a single entry. Both getters are
        /// SpecialName accessors of indexed properties, so callers invoke them as methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ResTranslation add([In, MarshalAs(UnmanagedType.BStr)] string sKey, [In, MarshalAs(UnmanagedType.BStr)] string sValue);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        ICCElementCollection get_ItemsByKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);
        /// <summary>
        /// The bool result of get_KeyExists crosses as a VARIANT_BOOL. The code here does not say
        /// what get_ItemByKey returns for an absent key.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        bool get_KeyExists([In, MarshalAs(UnmanagedType.BStr)] string sKey);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void remove([In, MarshalAs(UnmanagedType.BStr)] string sKey);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        ResTranslation get_ItemByKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);
    }

    /// <summary>
    /// Like CCBase, ResTranslations has no CoClass, so it can be obtained from an existing object,
    /// such as IResLanguage.Translations, but not created with new.
    /// </summary>
    public interface ResTranslations : IResTranslations { }
    [ComImport, Guid("919E467E-5519-465E-8E02-A42CF848E59A"), CoClass(typeof(ResourcesClass))]
    public interface Resources : IResources, IResourcesEvents_Event { }
    [ComImport, Guid("992AE16A-3984-4F9A-9676-63CF83247131"), CoClass(typeof(UniqueStringCollectionClass))]
    public interface UniqueStringCollection : IUniqueStringCollection { }
    [ComImport, Guid("96F503AF-FDB9-4FC1-B7DA-3DD33C502C5D"), CoClass(typeof(languageClass))]
    public interface language : ILanguage { }
    /// <summary>
    /// new Application() creates an ApplicationClass. The same interface is returned by
    /// ICCBase.Application, and its four events can be subscribed on either.
    /// </summary>
    [ComImport, Guid("D5D5B28A-6B04-43C2-A3B7-D94A42FD3FB5"), CoClass(typeof(ApplicationClass))]
    public interface Application : IApplication, _IApplicationEvents_Event { }
    [ComImport, Guid("9C9C3BDB-A298-4FA7-8B1E-47ADB468D525"), CoClass(typeof(CCActionClass))]
    public interface CCAction : ICCAction { }
    [ComImport, Guid("7E86D7D5-BE1E-489C-A37A-144CE8C7E4B7"), CoClass(typeof(CCActionsClass))]
    public interface CCActions : ICCActions { }
    /// <summary>
    /// CCPage combines ICCPage with all fourteen page events. This is the type that
    /// ICCProject.CurrentPage returns.
    /// </summary>
    [ComImport, Guid("2AAABFC8-28F1-4CD6-9C03-FFAFEEA94F45"), CoClass(typeof(CCPageClass))]
    public interface CCPage : ICCPage, _ICCPageEvents_Event { }

    public partial class CCPagesClass
    {
        /// <summary>
        /// A ComImport class has no managed event storage. The runtime supplies the add and remove
        /// of these extern events and passes them on to the provider named by the ComEventInterface
        /// of _ICCPagesEvents_Event.
        /// </summary>
        public virtual extern event _ICCPagesEvents_OnPageOpenEventHandler OnPageOpen;
        public virtual extern event _ICCPagesEvents_OnPageNewEventHandler OnPageNew;
        public virtual extern event _ICCPagesEvents_OnPageCloseEventHandler OnPageClose;
        public virtual extern event _ICCPagesEvents_OnPageNewSilentEventHandler OnPageNewSilent;
    }

    public partial class CCProjectClass
    {
        public virtual extern event _ICCProjectEvents_GetActivePageEventHandler GetActivePage;
        /// <summary>
        /// The names ObjectChanged and ObjectStateChanged also appear on CCPageClass and
        /// CodeFilesClass, but each uses its own delegate type. A handler built for one of these
        /// events cannot be attached to another.
        /// </summary>
        public virtual extern event _ICCProjectEvents_ObjectChangedEventHandler ObjectChanged;
        public virtual extern event _ICCProjectEvents_UpdateObjectEventHandler UpdateObject;
        public virtual extern event _ICCProjectEvents_ObjectStateChangedEventHandler ObjectStateChanged;
        public virtual extern event _ICCProjectEvents_openCodeFilesEventHandler openCodeFiles;
        public virtual extern event _ICCProjectEvents_closeCodeFilesEventHandler closeCodeFiles;
        public virtual extern event _ICCProjectEvents_CCObjectChangedEventHandler CCObjectChanged;
        public virtual extern event _ICCProjectEvents_ProjectGeneratingEventHandler ProjectGenerating;
    }

    public partial class CodeFileClass
    {
        /// <summary>
        /// This is the only event of CodeFileClass; it is routed to _ICodeFileEvents_EventProvider.
        /// </summary>
        public virtual extern event _ICodeFileEvents_OnChangedEventHandler OnChanged;
    }

    public partial class CodeFilesClass
    {
        /// <summary>
        /// These six events come from _ICodeFilesEvents and reach _ICodeFilesEvents_EventProvider.
        /// navigateToBlock is an event here, while the method of the same name stays explicit on
        /// ICodeFiles.
        /// </summary>
        public virtual extern event _ICodeFilesEvents_OnRemoveEventHandler OnRemove;
        public virtual extern event _ICodeFilesEvents_navigateToBlockEventHandler navigateToBlock;
        public virtual extern event _ICodeFilesEvents_OnAddEventHandler OnAdd;
        public virtual extern event _ICodeFilesEvents_OnOpenEventHandler OnOpen;
        public virtual extern event _ICodeFilesEvents_ObjectStateChangedEventHandler ObjectStateChanged;
        public virtual extern event _ICodeFilesEvents_OnCloseEventHandler OnClose;
    }

    public partial class ResourcesClass
    {
        public virtual extern event IResourcesEvents_OnAddEventHandler OnAdd;
        public virtual extern event IResourcesEvents_OnRemoveEventHandler OnRemove;
    }

    public partial class ApplicationClass
    {
        /// <summary>
        /// OnOpenFile uses the delegate declared near the top of this file, which passes a path, a
        /// FileOpenType and a highlight string.
        /// </summary>
        public virtual extern event _IApplicationEvents_OnOpenFileEventHandler OnOpenFile;
        public virtual extern event _IApplicationEvents_PageShowModeEventHandler PageShowMode;
        public virtual extern event _IApplicationEvents_DestroyEventHandler Destroy;
        public virtual extern event _IApplicationEvents_RequestFileOperationEventHandler RequestFileOperation;
    }

    public partial class CCPageClass
    {
        /// <summary>
        /// The fourteen page events are bound to _ICCPageEvents_EventProvider. isPastePossible and
        /// pasteHTML are the two whose handlers return a value.
        /// </summary>
        public virtual extern event _ICCPageEvents_ObjectChangedEventHandler ObjectChanged;
        public virtual extern event _ICCPageEvents_navigateToEventHandler navigateTo;
        public virtual extern event _ICCPageEvents_GetCurrentTextAndPosEventHandler GetCurrentTextAndPos;
        public virtual extern event _ICCPageEvents_GetSelectedComponentsEventHandler GetSelectedComponents;
        public virtual extern event _ICCPageEvents_navigateToTemplateBlockEventHandler navigateToTemplateBlock;
        public virtual extern event _ICCPageEvents_FileChangedEventHandler FileChanged;
        public virtual extern event _ICCPageEvents_isPastePossibleEventHandler isPastePossible;
        public virtual extern event _ICCPageEvents_GetDocumentHTMLEventHandler GetDocumentHTML;
        public virtual extern event _ICCPageEvents_SetCurrentPosEventHandler SetCurrentPos;
        public virtual extern event _ICCPageEvents_GetSelectedTextAndPosEventHandler GetSelectedTextAndPos;
        public virtual extern event _ICCPageEvents_ObjectStateChangedEventHandler ObjectStateChanged;
        public virtual extern event _ICCPageEvents_UpdateObjectEventHandler UpdateObject;
        public virtual extern event _ICCPageEvents_pasteHTMLEventHandler pasteHTML;
        public virtual extern event _ICCPageEvents_GetHTMLInterfaceEventHandler GetHTMLInterface;
    }

    internal sealed partial class IResourcesEvents_EventProvider
    {
        /// <summary>
        /// Explicit event implementations: adding a handler through IResourcesEvents_Event calls
        /// this provider's add_OnAdd, and removing it calls remove_OnAdd. Because they are
        /// explicit, code reaches them only through the interface.
        /// </summary>
        event IResourcesEvents_OnAddEventHandler IResourcesEvents_Event.OnAdd { add { add_OnAdd(value); } remove { remove_OnAdd(value); } }
        event IResourcesEvents_OnRemoveEventHandler IResourcesEvents_Event.OnRemove { add { add_OnRemove(value); } remove { remove_OnRemove(value); } }
        /// <summary>
        /// Unadvises every sink helper by the cookie stored in its m_dwCookie, releases the
        /// connection point and clears both fields. Unadvise must come first because it is a call
        /// on m_ConnectionPoint. The null check at the top turns a second call into a no-op. For
        /// example, with two handlers attached there are two helpers, which gives two Unadvise
        /// calls followed by one release.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (IResourcesEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            // ReleaseComObject drops the runtime wrapper's reference. The field is cleared on the
            // next line, so nothing in this method touches the wrapper again.
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _ICodeFileEvents_EventProvider
    {
        event _ICodeFileEvents_OnChangedEventHandler _ICodeFileEvents_Event.OnChanged { add { add_OnChanged(value); } remove { remove_OnChanged(value); } }
        /// <summary>
        /// Follows the same steps as the resources provider. The foreach casts each list entry to
        /// _ICodeFileEvents_SinkHelper, so an entry of any other type would throw
        /// InvalidCastException.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_ICodeFileEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _IApplicationEvents_EventProvider
    {
        /// <summary>
        /// Each of the four application events forwards to the provider's add_ or remove_ method of
        /// the same name.
        /// </summary>
        event _IApplicationEvents_OnOpenFileEventHandler _IApplicationEvents_Event.OnOpenFile { add { add_OnOpenFile(value); } remove { remove_OnOpenFile(value); } }
        event _IApplicationEvents_PageShowModeEventHandler _IApplicationEvents_Event.PageShowMode { add { add_PageShowMode(value); } remove { remove_PageShowMode(value); } }
        event _IApplicationEvents_DestroyEventHandler _IApplicationEvents_Event.Destroy { add { add_Destroy(value); } remove { remove_Destroy(value); } }
        event _IApplicationEvents_RequestFileOperationEventHandler _IApplicationEvents_Event.RequestFileOperation { add { add_RequestFileOperation(value); } remove { remove_RequestFileOperation(value); } }
        /// <summary>
        /// Unadvises the application-event sinks by cookie, then releases and clears the connection
        /// point. An empty helper list skips the loop, and the point is still released.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_IApplicationEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _ICCFileSystemEvents_EventProvider
    {
        /// <summary>
        /// Each of the seven file system events forwards to the provider's add_ or remove_ method
        /// of the same name. _ICCFileSystemEvents_Event names this provider in its
        /// ComEventInterface attribute.
        /// </summary>
        event _ICCFileSystemEvents_OnFolderDeletedEventHandler _ICCFileSystemEvents_Event.OnFolderDeleted { add { add_OnFolderDeleted(value); } remove { remove_OnFolderDeleted(value); } }
        event _ICCFileSystemEvents_OnFolderCreatedEventHandler _ICCFileSystemEvents_Event.OnFolderCreated { add { add_OnFolderCreated(value); } remove { remove_OnFolderCreated(value); } }
        event _ICCFileSystemEvents_OnFileCreatedEventHandler _ICCFileSystemEvents_Event.OnFileCreated { add { add_OnFileCreated(value); } remove { remove_OnFileCreated(value); } }
        event _ICCFileSystemEvents_OnFileDeletedEventHandler _ICCFileSystemEvents_Event.OnFileDeleted { add { add_OnFileDeleted(value); } remove { remove_OnFileDeleted(value); } }
        event _ICCFileSystemEvents_OnFolderRenamedEventHandler _ICCFileSystemEvents_Event.OnFolderRenamed { add { add_OnFolderRenamed(value); } remove { remove_OnFolderRenamed(value); } }
        event _ICCFileSystemEvents_OnFileRenamedEventHandler _ICCFileSystemEvents_Event.OnFileRenamed { add { add_OnFileRenamed(value); } remove { remove_OnFileRenamed(value); } }
        event _ICCFileSystemEvents_OnFileMovedEventHandler _ICCFileSystemEvents_Event.OnFileMoved { add { add_OnFileMoved(value); } remove { remove_OnFileMoved(value); } }
        /// <summary>
        /// Unadvises each _ICCFileSystemEvents_SinkHelper by its cookie before the connection point
        /// is released. Leaving m_aEventSinkHelpers null afterwards matches the early return on a
        /// repeated call.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_ICCFileSystemEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    internal sealed partial class _ICCPageEvents_EventProvider
    {
        /// <summary>
        /// Each of the fourteen page events forwards to the provider's add_ or remove_ method of
        /// the same name, including the two events whose delegates return bool.
        /// </summary>
        event _ICCPageEvents_ObjectChangedEventHandler _ICCPageEvents_Event.ObjectChanged { add { add_ObjectChanged(value); } remove { remove_ObjectChanged(value); } }
        event _ICCPageEvents_navigateToEventHandler _ICCPageEvents_Event.navigateTo { add { add_navigateTo(value); } remove { remove_navigateTo(value); } }
        event _ICCPageEvents_GetCurrentTextAndPosEventHandler _ICCPageEvents_Event.GetCurrentTextAndPos { add { add_GetCurrentTextAndPos(value); } remove { remove_GetCurrentTextAndPos(value); } }
        event _ICCPageEvents_GetSelectedComponentsEventHandler _ICCPageEvents_Event.GetSelectedComponents { add { add_GetSelectedComponents(value); } remove { remove_GetSelectedComponents(value); } }
        event _ICCPageEvents_navigateToTemplateBlockEventHandler _ICCPageEvents_Event.navigateToTemplateBlock { add { add_navigateToTemplateBlock(value); } remove { remove_navigateToTemplateBlock(value); } }
        event _ICCPageEvents_FileChangedEventHandler _ICCPageEvents_Event.FileChanged { add { add_FileChanged(value); } remove { remove_FileChanged(value); } }
        event _ICCPageEvents_isPastePossibleEventHandler _ICCPageEvents_Event.isPastePossible { add { add_isPastePossible(value); } remove { remove_isPastePossible(value); } }
        event _ICCPageEvents_GetDocumentHTMLEventHandler _ICCPageEvents_Event.GetDocumentHTML { add { add_GetDocumentHTML(value); } remove { remove_GetDocumentHTML(value); } }
        event _ICCPageEvents_SetCurrentPosEventHandler _ICCPageEvents_Event.SetCurrentPos { add { add_SetCurrentPos(value); } remove { remove_SetCurrentPos(value); } }
        event _ICCPageEvents_GetSelectedTextAndPosEventHandler _ICCPageEvents_Event.GetSelectedTextAndPos { add { add_GetSelectedTextAndPos(value); } remove { remove_GetSelectedTextAndPos(value); } }
        event _ICCPageEvents_ObjectStateChangedEventHandler _ICCPageEvents_Event.ObjectStateChanged { add { add_ObjectStateChanged(value); } remove { remove_ObjectStateChanged(value); } }
        event _ICCPageEvents_UpdateObjectEventHandler _ICCPageEvents_Event.UpdateObject { add { add_UpdateObject(value); } remove { remove_UpdateObject(value); } }
        event _ICCPageEvents_pasteHTMLEventHandler _ICCPageEvents_Event.pasteHTML { add { add_pasteHTML(value); } remove { remove_pasteHTML(value); } }
        event _ICCPageEvents_GetHTMLInterfaceEventHandler _ICCPageEvents_Event.GetHTMLInterface { add { add_GetHTMLInterface(value); } remove { remove_GetHTMLInterface(value); } }
    }

    internal sealed partial class _ICodeFilesEvents_EventProvider
    {
        /// <summary>
        /// Each of the six code-file collection events forwards to the provider's add_ or remove_
        /// method of the same name.
        /// </summary>
        event _ICodeFilesEvents_OnRemoveEventHandler _ICodeFilesEvents_Event.OnRemove { add { add_OnRemove(value); } remove { remove_OnRemove(value); } }
        event _ICodeFilesEvents_navigateToBlockEventHandler _ICodeFilesEvents_Event.navigateToBlock { add { add_navigateToBlock(value); } remove { remove_navigateToBlock(value); } }
        event _ICodeFilesEvents_OnAddEventHandler _ICodeFilesEvents_Event.OnAdd { add { add_OnAdd(value); } remove { remove_OnAdd(value); } }
        event _ICodeFilesEvents_OnOpenEventHandler _ICodeFilesEvents_Event.OnOpen { add { add_OnOpen(value); } remove { remove_OnOpen(value); } }
        event _ICodeFilesEvents_ObjectStateChangedEventHandler _ICodeFilesEvents_Event.ObjectStateChanged { add { add_ObjectStateChanged(value); } remove { remove_ObjectStateChanged(value); } }
        event _ICodeFilesEvents_OnCloseEventHandler _ICodeFilesEvents_Event.OnClose { add { add_OnClose(value); } remove { remove_OnClose(value); } }
        /// <summary>
        /// Unadvises every sink helper on the code-file collection by its cookie, then releases the
        /// connection point and clears the fields. A second call returns at the null check.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            foreach (_ICodeFilesEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }

    /// <summary>
    /// The code block, translation and language list objects are only handed around by these
    /// interfaces; their own interfaces are not declared in these files, so only what callers use
    /// is given here.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CodeBlock { }

    /// <summary>
    /// Value is read and written as BSTR. This is the only member that callers of ResTranslation
    /// use.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IResTranslation
    {
        string Value { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    public interface ResTranslation : IResTranslation { }

    /// <summary>
    /// Looks up a language either by one language id string or by separate language and country
    /// strings. Both lookups return a ResLanguage.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ResLanguages
    {
        ResLanguage get_ItemByLangID([In, MarshalAs(UnmanagedType.BStr)] string sLangID);
        ResLanguage get_ItemByLangAndCountry([In, MarshalAs(UnmanagedType.BStr)] string sLang, [In, MarshalAs(UnmanagedType.BStr)] string sCountry);
    }

    /// <summary>
    /// Explicit layout places all three fields at offset 0, so they overlap like a union and
    /// writing one field overwrites the others. The struct is 8 bytes wide because of the long. For
    /// example, on a little-endian machine, setting hInproc64 to 0x100000002 reads back as 2
    /// through both hInproc and hRemote.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack=4)]
    public struct __MIDL_IWinTypes_0007
    {
        [FieldOffset(0)]
        public int hInproc;
        [FieldOffset(0)]
        public int hRemote;
        [FieldOffset(0)]
        public long hInproc64;
    }

    // The members of the model interfaces that these classes do not declare themselves.
    public partial class CCProjectClass
    {
        /// <summary>
        /// Explicit extern implementations, which the runtime forwards to the COM object. Callers
        /// cast first to reach them, as in ((ICCBase)project).Name or ((ICCProject)project).pages.
        /// </summary>
        extern Application ICCBase.Application { get; }
        extern string ICCBase.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern ICCBase ICCBase.Parent { get; }
        extern string ICCBase.Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCProject ICCBase.project { get; }
        extern ComponentEvents ICCComponent.ServerEvents { get; }
        extern string ICCComponent.XML { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCCollection ICCComponent.components { get; }
        extern int ICCComponent.endIdx { get; }
        extern CCCollection ICCComponent.features { get; }
        /// <summary>
        /// get_Collection is the getter of a property indexed by name, so it is called as a method.
        /// It returns the same CCCollection type as components and features.
        /// </summary>
        extern CCCollection ICCComponent.get_Collection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        extern CCComponent ICCComponent.page { get; }
        extern int ICCComponent.startIdx { get; }
        extern CCPage ICCProject.CurrentPage { get; }
        extern ICCObjectFiles ICCProject.Files { get; }
        extern string ICCProject.Path { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern Resources ICCProject.Resources { get; }
        extern ISCAdapter ICCProject.SCAdapter { get; }
        extern object ICCProject.connections { get; }
        extern ICCSDirectory ICCProject.directory { get; }
        extern CCPages ICCProject.pages { get; }
    }

    public partial class CCPagesClass
    {
        /// <summary>
        /// The CCPages indexer returns a plain object, so each page must be cast, for example to
        /// CCPage, before its typed members can be used.
        /// </summary>
        extern int ICCPages.Count { get; }
        extern object ICCPages.this[int Index] { get; }
    }

    public partial class CCCollectionClass
    {
        extern Application ICCBase.Application { get; }
        extern string ICCBase.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern ICCBase ICCBase.Parent { get; }
        extern string ICCBase.Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCProject ICCBase.project { get; }
        extern int ICCCollection.Count { get; }
        /// <summary>
        /// DispId 0 makes this indexer the default member, which a late-bound caller reaches
        /// without naming it.
        /// </summary>
        [DispId(0)]
        extern object ICCCollection.this[[In] int Index] { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class CCComponentClass
    {
        extern Application ICCBase.Application { get; }
        extern string ICCBase.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern ICCBase ICCBase.Parent { get; }
        extern string ICCBase.Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCProject ICCBase.project { get; }
        extern ComponentEvents ICCComponent.ServerEvents { get; }
        extern string ICCComponent.XML { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCCollection ICCComponent.components { get; }
        extern int ICCComponent.endIdx { get; }
        extern CCCollection ICCComponent.features { get; }
        extern CCCollection ICCComponent.get_Collection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        extern CCComponent ICCComponent.page { get; }
        extern int ICCComponent.startIdx { get; }
    }

    public partial class CodeFileClass
    {
        /// <summary>
        /// These five base properties are the ICCBase part of a code file. Its property and
        /// lifetime methods are the public externs in CodeFileClass.cs.
        /// </summary>
        extern Application ICCBase.Application { get; }
        extern string ICCBase.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern ICCBase ICCBase.Parent { get; }
        extern string ICCBase.Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCProject ICCBase.project { get; }
    }

    public partial class CodeFilesClass
    {
        /// <summary>
        /// This indexer uses the same DispId 0 as the public get_Item in CodeFileClass.cs, so both
        /// reach the default member of the COM object.
        /// </summary>
        [DispId(0)]
        extern object ICCCollection.this[[In] int Index] { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern Application ICCBase.Application { get; }
        extern string ICCBase.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern ICCBase ICCBase.Parent { get; }
        extern string ICCBase.Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCProject ICCBase.project { get; }
        extern int ICCCollection.Count { get; }
    }

    public partial class ComponentEventClass
    {
        /// <summary>
        /// Returns the CCActions collection of the event. AddAction on ComponentEventClass creates
        /// a new action in it.
        /// </summary>
        extern CCActions IComponentEvent.actions { get; }
    }

    public partial class ComponentEventsClass
    {
        /// <summary>
        /// Paired with get_ItemByIndex, Count lets callers loop over the component events by index.
        /// </summary>
        extern int IComponentEvents.Count { get; }
    }

    public partial class CCTypedCollectionClass
    {
        extern Application ICCBase.Application { get; }
        extern string ICCBase.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern ICCBase ICCBase.Parent { get; }
        extern string ICCBase.Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCProject ICCBase.project { get; }
        extern int ICCCollection.Count { get; }
        [DispId(0)]
        extern object ICCCollection.this[[In] int Index] { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class ResLanguageClass
    {
        /// <summary>
        /// Translations returns ResTranslations, which has no CoClass, so this property is how
        /// callers obtain one.
        /// </summary>
        extern ResTranslations IResLanguage.Translations { get; }
    }

    public partial class ResourcesClass
    {
        extern ICCObjectFiles IResources.Files { get; }
        extern ResLanguages IResources.Languages { get; }
    }

    public partial class ApplicationClass
    {
        /// <summary>
        /// DDObjectModel is the one property here with a setter. The value crosses as a VARIANT
        /// object.
        /// </summary>
        extern object IApplication.DDObjectModel { get; set; }
        extern IPropertiesWindow IApplication.PropertiesWindow { get; }
        extern Resources IApplication.Resources { get; }
        extern object IApplication.Translations { get; }
        extern CCCollection IApplication.databases { get; }
        extern object IApplication.options { get; }
        extern CCProject IApplication.project { get; }
    }

    public partial class CCActionClass
    {
        extern string ICCAction.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    public partial class CCActionsClass
    {
        /// <summary>
        /// Unlike the CCPages indexer, this one returns a typed CCAction, so no cast is needed.
        /// </summary>
        extern int ICCActions.Count { get; }
        extern CCAction ICCActions.this[int Index] { get; }
    }

    public partial class CCPageClass
    {
        extern Application ICCBase.Application { get; }
        extern string ICCBase.Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern ICCBase ICCBase.Parent { get; }
        extern string ICCBase.Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCProject ICCBase.project { get; }
        extern ComponentEvents ICCComponent.ServerEvents { get; }
        extern string ICCComponent.XML { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern CCCollection ICCComponent.components { get; }
        extern int ICCComponent.endIdx { get; }
        extern CCCollection ICCComponent.features { get; }
        extern CCCollection ICCComponent.get_Collection([In, MarshalAs(UnmanagedType.BStr)] string Name);
        extern CCComponent ICCComponent.page { get; }
        extern int ICCComponent.startIdx { get; }
        /// <summary>
        /// DesignMode and Path belong to ICCPage itself, while the members above come from ICCBase
        /// and ICCComponent.
        /// </summary>
        extern DesignMode ICCPage.DesignMode { get; }
        extern string ICCPage.Path { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
