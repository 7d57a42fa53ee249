/*
 * Wraps a COM coclass for managed code, with the Guid attribute as its CLSID: constructing the
 * class with new asks COM to create that object, and each member is an extern declaration whose
 * body the runtime's interop layer supplies. Strings travel as BSTRs, object parameters and
 * results as VARIANTs, and component and collection arguments as interface pointers, so each call
 * converts its arguments, crosses into the COM object and converts the result back. Events raised
 * through the _ICCPageEvents source interface reach managed code through _ICCPageEvents_Event. The
 * class declares no fields, so all state lives in the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CCPROJECTLib
{
    [Guid("DCDDC790-25B1-4EC9-AB56-77935000C9ED")]
    [TypeLibType(2)]
    [ClassInterface((short)0)]
    [ComSourceInterfaces("CCPROJECTLib._ICCPageEvents\0\0")]
    [ComImport]
    public partial class CCPageClass : ICCPage, CCPage, _ICCPageEvents_Event
    {
        /// <summary>
        /// Name goes across as a BSTR and the returned BSTR comes back as a managed string; no
        /// member here uses PreserveSig, so a failing HRESULT surfaces as an exception rather than
        /// a return value.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string getProperty([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Both arguments are marshaled as BSTRs with no managed-side check, so whatever the caller
        /// passes, null included, goes straight to the COM object.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void putProperty([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void removeProperty([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The VARIANT result is converted according to its variant type, so callers must cast it:
        /// a VT_BSTR arrives as a string and a VT_I4 as an int.
        /// </summary>
        [DispId(109)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object getPropertyVariant([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The runtime picks the VARIANT type from Value's runtime type: an int goes across as
        /// VT_I4, a string as VT_BSTR and null as VT_EMPTY.
        /// </summary>
        [DispId(110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void putPropertyVariant([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.Struct)] object Value);

        [DispId(112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void eliminate();

        [DispId(113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void initCollections();

        [DispId(114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CleanUp();

        /// <summary>
        /// A returned interface pointer is wrapped in a runtime callable wrapper typed as
        /// CCComponent; a null pointer from the COM object reaches the caller as null, so check
        /// before use.
        /// </summary>
        [DispId(61)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CCComponent getComponentByName([In][MarshalAs(UnmanagedType.BStr)] string sName);

        [DispId(67)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string transformTemplate();

        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void changeType([In][MarshalAs(UnmanagedType.BStr)] string sNewType);

        /// <summary>
        /// This getter and the setter below share DispId 69 and carry SpecialName because together
        /// they form one COM property with an extra bool argument. C# cannot declare that as an
        /// ordinary property, so callers invoke get_ and set_ directly.
        /// </summary>
        [DispId(69)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_templateReflection([In] bool bFireEvent);

        /// <summary>
        /// The bool comes first and the new value last, matching the parameter order of the COM
        /// property put.
        /// </summary>
        [DispId(69)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_templateReflection([In] bool bFireEvent, [In][MarshalAs(UnmanagedType.BStr)] string pVal);

        [DispId(70)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void copy([In][MarshalAs(UnmanagedType.BStr)] string bstrText);

        /// <summary>
        /// Only an interface pointer to the collection is passed; the collection object itself
        /// stays in COM and is referenced through its wrapper.
        /// </summary>
        [DispId(71)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void paste([In][MarshalAs(UnmanagedType.Interface)] ICCElementCollection pCollection);

        [DispId(74)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string convertTemplate([In][MarshalAs(UnmanagedType.BStr)] string sHTML);

        [DispId(79)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CCComponent getFeatureByName([In][MarshalAs(UnmanagedType.BStr)] string sName);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Load([In][MarshalAs(UnmanagedType.BStr)] string Source);

        /// <summary>
        /// PagePart is an enum and crosses by value as its underlying integer.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In] PagePart part);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void createEmpty([In][MarshalAs(UnmanagedType.BStr)] string sName, [In][MarshalAs(UnmanagedType.BStr)] string sPath);

        /// <summary>
        /// This is an explicit interface implementation with no public counterpart on the class.
        /// Like navigateToTemplateBlock, navigateTo and isPastePossible, it can be called only
        /// through an ICCPage reference, for example ((ICCPage)page).pasteHTML(html).
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ICCPage.pasteHTML([In][MarshalAs(UnmanagedType.BStr)] string sHTML);

        [DispId(17)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CCComponent getComponentByID([In][MarshalAs(UnmanagedType.BStr)] string sID);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void generate();

        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void publish();

        /// <summary>
        /// Uses the same paired-accessor pattern as templateReflection, here under DispId 23.
        /// </summary>
        [DispId(23)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_TemplateContent([In] bool bFireEvent);

        [DispId(23)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_TemplateContent([In] bool bFireEvent, [In][MarshalAs(UnmanagedType.BStr)] string pVal);

        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void move([In][MarshalAs(UnmanagedType.BStr)] string sPath);

        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void rename([In][MarshalAs(UnmanagedType.BStr)] string sNewName);

        [DispId(29)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CCComponent getCurrentComponent([In] bool bContainer);

        [DispId(30)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ICCElementCollection getComponentsByName([In][MarshalAs(UnmanagedType.BStr)] string sName);

        /// <summary>
        /// The component's interface pointer and the ObjectChangeType value, as its integer, go
        /// across together in one call.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ChildChanged([In][MarshalAs(UnmanagedType.Interface)] CCComponent pComp, [In] ObjectChangeType Type);

        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void synchronize();

        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void findComponentInText([In][MarshalAs(UnmanagedType.Interface)] CCComponent pVal);

        /// <summary>
        /// Only a getter is declared for DispId 36, so this indexed property is read-only and there
        /// is no set_pageXML to call.
        /// </summary>
        [DispId(36)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_pageXML([In][MarshalAs(UnmanagedType.BStr)] string bstrTemplate);

        /// <summary>
        /// The flag is read and written per PagePart, so each access needs a part; set_DirtyState
        /// takes the part first and the flag second.
        /// </summary>
        [DispId(37)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_DirtyState([In] PagePart part);

        [DispId(37)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_DirtyState([In] PagePart part, [In] bool pVal);

        /// <summary>
        /// lPos is handed over as a 32-bit int, with no check against bstrText's length on the
        /// managed side.
        /// </summary>
        [DispId(38)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CCComponent getComponentByPosInText([In][MarshalAs(UnmanagedType.BStr)] string bstrText, [In] int lPos);

        /// <summary>
        /// Unlike its neighbours, this bool has no In attribute, but a by-value parameter is passed
        /// in only either way.
        /// </summary>
        [DispId(39)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_serviceTemplateContent(bool bGenerate);

        [DispId(39)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_serviceTemplateContent(bool bGenerate, [In][MarshalAs(UnmanagedType.BStr)] string pVal);

        [DispId(40)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_originalTemplateContent([In] bool bGenerate);

        [DispId(40)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_originalTemplateContent([In] bool bGenerate, [In][MarshalAs(UnmanagedType.BStr)] string pVal);

        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ICCPage.navigateToTemplateBlock([In][MarshalAs(UnmanagedType.BStr)] string sID);

        [DispId(200)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ICCElementCollection getComponentsByType([In][MarshalAs(UnmanagedType.BStr)] string sTypeName);

        /// <summary>
        /// Like pageXML, this property has only a getter and is keyed by PagePart.
        /// </summary>
        [DispId(201)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_ModifiedExternally(PagePart part);

        [DispId(202)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void loadPart([In] PagePart part);

        /// <summary>
        /// A collection and two strings go across in one call, and none of them is returned or
        /// changed on the managed side.
        /// </summary>
        [DispId(205)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void copyRange([In][MarshalAs(UnmanagedType.Interface)] ICCElementCollection pCollection, [In][MarshalAs(UnmanagedType.BStr)] string sHTML, [In][MarshalAs(UnmanagedType.BStr)] string sHTMLDesign);

        [DispId(206)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void ICCPage.navigateTo([In][MarshalAs(UnmanagedType.Interface)] CCComponent pComp);

        [DispId(208)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ICCElementCollection GetPartiallySelectedComponents();

        [DispId(209)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PasteSelectedComponents([In][MarshalAs(UnmanagedType.Interface)] CCComponent pInto, [In] bool bCut);

        /// <summary>
        /// The two VARIANT inputs let a command take arguments of any type, and the caller must
        /// cast the VARIANT result. For example, passing 5 and "x" sends VT_I4 and VT_BSTR.
        /// </summary>
        [DispId(210)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ExecCommand([In] int lCommand, [In] int lCommandOption, [In][MarshalAs(UnmanagedType.Struct)] object varIn1, [In][MarshalAs(UnmanagedType.Struct)] object varIn2);

        /// <summary>
        /// Both results come back through out parameters: the status as an int and the text as a
        /// BSTR, which the marshaler converts to a managed string and frees.
        /// </summary>
        [DispId(211)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void QueryStatus([In] int lCommand, out int plStatus, [MarshalAs(UnmanagedType.BStr)] out string pbstrStatus);

        [DispId(212)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPageXMLWithStructure([In][MarshalAs(UnmanagedType.BStr)] string bstrTemplate, [In] int iCursorPos, [MarshalAs(UnmanagedType.BStr)] out string pbstrXML, [MarshalAs(UnmanagedType.BStr)] out string pbstrStructure);

        [DispId(213)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CCComponent getFeatureByID([In][MarshalAs(UnmanagedType.BStr)] string sID);

        /// <summary>
        /// The parameter is marshaled as IUnknown, so any object the runtime can expose to COM is
        /// accepted.
        /// </summary>
        [DispId(214)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void setPasteParent([MarshalAs(UnmanagedType.IUnknown)] object pPasteParent);

        [DispId(215)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void pasteActionsCode();

        [DispId(216)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool ICCPage.isPastePossible([In][MarshalAs(UnmanagedType.BStr)] string sCheckParam);

        /// <summary>
        /// One call yields both the component as the return value and its text through an out BSTR.
        /// </summary>
        [DispId(217)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CCComponent getSelectedComponent([MarshalAs(UnmanagedType.BStr)] out string sComponentText);

        /// <summary>
        /// The component comes back through an out parameter instead of the return value, and a
        /// null pointer from COM arrives as null.
        /// </summary>
        [DispId(218)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void getHeadPanel([MarshalAs(UnmanagedType.Interface)] out CCComponent pPanel);

        /// <summary>
        /// lStart and lEnd pass as plain 32-bit ints; nothing on the managed side checks their
        /// order or range.
        /// </summary>
        [DispId(219)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceText([In] int lStart, [In] int lEnd, [In][MarshalAs(UnmanagedType.BStr)] string strNewText);

        [DispId(5184)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void setSelectedComponent([In][MarshalAs(UnmanagedType.Interface)] CCComponent pComponent);

        [DispId(5185)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void publishLinkedServicePages();

        [DispId(5186)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool isFeaturesLinked([In][MarshalAs(UnmanagedType.Interface)] CCComponent pComponent);

        /// <summary>
        /// pDir is marshaled as IDispatch, so the argument must be exposable through that
        /// interface; the old path goes as a BSTR.
        /// </summary>
        [DispId(5183)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void updatePaths([In][MarshalAs(UnmanagedType.IDispatch)] object pDir, [In][MarshalAs(UnmanagedType.BStr)] string sOldPath);

        /// <summary>
        /// It takes and returns nothing; like the other void members, its only managed-side sign of
        /// failure is an exception from a failing HRESULT.
        /// </summary>
        [DispId(5187)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void recalculatePathID();
    }
}
