/*
 * Declares managed COM interop types so .NET code can create the resource-translation and
 * string-collection objects and receive application and page events from the native side. The
 * class wrappers hold no managed state. Each of their methods is extern with InternalCall, so the
 * runtime forwards the call to the underlying COM object. The two dispatch interfaces describe
 * callbacks delivered through IDispatch, identified by DispId. The delegates after each interface
 * repeat callback signatures so handlers can be attached as .NET events. The enums carry fixed
 * numbers that must match the native library exactly.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with ClassInterfaceType.None means no managed class interface is generated, so
    /// callers should reach these members through IResTranslations or ResTranslations rather than
    /// relying on the class shape.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("420D9A8E-B7E2-421F-ACA5-7B5C34DBCE70"), ComImport, ClassInterface(ClassInterfaceType.None)]
    public class ResTranslationsClass : IResTranslations, ResTranslations
    {
        /// <summary>
        /// Creates a translation from the key and value strings, each marshaled as a BSTR, and
        /// returns the new entry as a COM interface pointer wrapped in a runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ResTranslation add([In, MarshalAs(UnmanagedType.BStr)] string sKey, [In, MarshalAs(UnmanagedType.BStr)] string sValue);
        /// <summary>
        /// Marked SpecialName as a property getter, so it backs an indexed ItemsByKey property; it
        /// returns a collection for the key, whereas get_ItemByKey returns a single ResTranslation.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ICCElementCollection get_ItemsByKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);
        /// <summary>
        /// Lets callers test a key before calling get_ItemByKey or remove, whose behavior on an
        /// absent key is decided by the COM object.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern bool get_KeyExists([In, MarshalAs(UnmanagedType.BStr)] string sKey);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void remove([In, MarshalAs(UnmanagedType.BStr)] string sKey);
        /// <summary>
        /// DispId 7 is the identity used for late-bound calls, so it must stay equal to the number
        /// the COM class publishes even though it is declared after remove.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ResTranslation get_ItemByKey([In, MarshalAs(UnmanagedType.BStr)] string sKey);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("617640F8-2AA1-4811-9A32-918B76701390"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("CCPROJECTLib.IResourcesEvents\0\0")]
    public partial class ResourcesClass : IResources, Resources, IResourcesEvents_Event
    {
        /// <summary>
        /// The parent is marshaled as IDispatch, so any COM object exposing IDispatch can be
        /// passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.IDispatch)] object pParent);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CleanUp();
    }

    /// <summary>
    /// Members are declared out of numeric order; only the assigned numbers matter when values
    /// cross to COM.
    /// </summary>
    [Guid("95F23FB3-2C2F-4A2A-AFB7-BBE3FD4C5CEC")]
    public enum TranslationFilterCondition
    {
        ccTranslationFilterCondition_Ignore = 0,
        ccTranslationFilterCondition_Key = 1,
        /// <summary>
        /// The value is 3, which equals Key | Value (1 | 2), yet KeyOrValue is 4 rather than a bit
        /// combination, so these values must be compared for equality and never tested as flags.
        /// </summary>
        ccTranslationFilterCondition_KeyAndValue = 3,
        ccTranslationFilterCondition_KeyOrValue = 4,
        ccTranslationFilterCondition_Value = 2
    }

    [Guid("705E438F-8277-48C8-9390-26975791253F"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport, ClassInterface(ClassInterfaceType.None)]
    public class UniqueStringCollectionClass : IUniqueStringCollection, UniqueStringCollection
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void add([In, MarshalAs(UnmanagedType.BStr)] string sValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void remove([In] int nIndex);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void removeAll();
    }

    /// <summary>
    /// No member has the value 0, so default(WizardTemplateType) and an uninitialized field hold an
    /// unnamed value that matches none of the cases below.
    /// </summary>
    [Guid("722373E4-7881-458A-AF03-A042F8E7FE57")]
    public enum WizardTemplateType
    {
        ccWizardTemplateType_Projects = 1,
        ccWizardTemplateType_Pages = 2,
        ccWizardTemplateType_Components = 3,
        ccWizardTemplateType_Examples = 4,
        ccWizardTemplateType_Files = 5
    }

    /// <summary>
    /// A pure dispinterface: the COM source invokes these methods by DispId through
    /// IDispatch::Invoke, so the DispIds, not the declaration order, bind each callback.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("D07E698A-92A8-4402-8773-B3E83B3F8837"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IApplicationEvents
    {
        [DispId(3), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void OnOpenFile([In, MarshalAs(UnmanagedType.BStr)] string sPath, [In] FileOpenType nType, [In, MarshalAs(UnmanagedType.BStr)] string sHilight);
        [PreserveSig, DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void PageShowMode([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [In] DesignMode Mode);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void Destroy([In] int nID);
        /// <summary>
        /// The bool result goes back to the caller that raised the event. sNewPath has no In or Out
        /// attribute, so it is marshaled in as a BSTR and a handler's changes are not returned.
        /// </summary>
        [PreserveSig, DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        bool RequestFileOperation([In] FileOperationType Type, [In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [MarshalAs(UnmanagedType.BStr)] string sNewPath);
    }

    /// <summary>
    /// ComVisible(false) keeps these handler types out of any type library exported from this
    /// assembly; they are used only on the managed side for event subscription.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IApplicationEvents_DestroyEventHandler([In] int nID);

    [ComVisible(false)]
    public delegate void _IApplicationEvents_PageShowModeEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [In] DesignMode Mode);

    [ComVisible(false)]
    public delegate bool _IApplicationEvents_RequestFileOperationEventHandler([In] FileOperationType Type, [In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [MarshalAs(UnmanagedType.BStr)] string sNewPath);

    /// <summary>
    /// Page-side callbacks, several of which pull data from the handler through out parameters
    /// rather than only notifying it.
    /// </summary>
    [ComImport, Guid("A35E686B-82CC-41AE-8B8C-D7399E518891"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ICCPageEvents
    {
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void ObjectChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [ComAliasName("CCPROJECTLib.ChangeLevel"), In] ChangeLevel cl);
        [DispId(11), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void navigateTo([In, MarshalAs(UnmanagedType.Interface)] CCComponent pComp);
        /// <summary>
        /// The handler supplies the text and a position through out parameters, and the bool result
        /// reports whether it did so.
        /// </summary>
        [PreserveSig, DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        bool GetCurrentTextAndPos([MarshalAs(UnmanagedType.BStr)] out string bstrText, out int lPos);
        [PreserveSig, DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        void GetSelectedComponents([In, MarshalAs(UnmanagedType.Interface)] ICCElementCollection pSelected, [In, MarshalAs(UnmanagedType.Interface)] ICCElementCollection pPartiallySelected);
        [DispId(10), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void navigateToTemplateBlock([In, MarshalAs(UnmanagedType.BStr)] string sID);
        [DispId(6), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        void FileChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);
        /// <summary>
        /// Unlike most neighbors it has no PreserveSig, so its bool travels as the COM return value
        /// of the call.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        bool isPastePossible([In, MarshalAs(UnmanagedType.BStr)] string sParam);
        [PreserveSig, DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        bool GetDocumentHTML([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [MarshalAs(UnmanagedType.BStr)] out string psHTML);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        void SetCurrentPos([In] int lPos);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void GetSelectedTextAndPos([MarshalAs(UnmanagedType.BStr)] out string bstrText, out int lPos);
        [PreserveSig, DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        bool ObjectStateChanged([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [ComAliasName("CCPROJECTLib.ObjectState"), In] ObjectState osOld, [ComAliasName("CCPROJECTLib.ObjectState"), In] ObjectState osNew);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        bool UpdateObject([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [ComAliasName("CCPROJECTLib.ChangeLevel"), In] ChangeLevel cl);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        bool pasteHTML([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [In, MarshalAs(UnmanagedType.BStr)] string sHTML);
        /// <summary>
        /// Returns an HTML object as IDispatch plus pbHandled, letting a handler report whether it
        /// produced ppHTML.
        /// </summary>
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void GetHTMLInterface([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [MarshalAs(UnmanagedType.IDispatch)] out object ppHTML, out bool pbHandled);
    }

    [ComVisible(false)]
    public delegate void _ICCPageEvents_FileChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage);

    /// <summary>
    /// C# requires every handler to assign both bstrText and lPos before returning, because they
    /// are out parameters.
    /// </summary>
    [ComVisible(false)]
    public delegate bool _ICCPageEvents_GetCurrentTextAndPosEventHandler([MarshalAs(UnmanagedType.BStr)] out string bstrText, out int lPos);

    [ComVisible(false)]
    public delegate bool _ICCPageEvents_GetDocumentHTMLEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [MarshalAs(UnmanagedType.BStr)] out string psHTML);

    [ComVisible(false)]
    public delegate void _ICCPageEvents_GetHTMLInterfaceEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [MarshalAs(UnmanagedType.IDispatch)] out object ppHTML, out bool pbHandled);

    [ComVisible(false)]
    public delegate void _ICCPageEvents_GetSelectedTextAndPosEventHandler([MarshalAs(UnmanagedType.BStr)] out string bstrText, out int lPos);

    [ComVisible(false)]
    public delegate void _ICCPageEvents_ObjectChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [ComAliasName("CCPROJECTLib.ChangeLevel"), In] ChangeLevel cl);

    [ComVisible(false)]
    public delegate bool _ICCPageEvents_ObjectStateChangedEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [ComAliasName("CCPROJECTLib.ObjectState"), In] ObjectState osOld, [ComAliasName("CCPROJECTLib.ObjectState"), In] ObjectState osNew);

    [ComVisible(false)]
    public delegate void _ICCPageEvents_SetCurrentPosEventHandler([In] int lPos);

    [ComVisible(false)]
    public delegate bool _ICCPageEvents_UpdateObjectEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pPage, [ComAliasName("CCPROJECTLib.ChangeLevel"), In] ChangeLevel cl);

    /// <summary>
    /// CCComponent is marshaled as a COM interface pointer, not as IDispatch like the pPage
    /// arguments elsewhere.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ICCPageEvents_navigateToEventHandler([In, MarshalAs(UnmanagedType.Interface)] CCComponent pComp);
}
