#pragma warning disable 1591

namespace CCPROJECTLib
{
    /// <summary>
    /// Toolbox interface whose Guid attribute is the IID the runtime asks for with QueryInterface
    /// when a COM object is cast to it. ComImport means no managed class implements it here. FDual
    /// with FDispatchable lets a caller reach each member either by vtable slot, taken from
    /// declaration order, or late-bound through IDispatch by DispId. Reordering members breaks
    /// early-bound callers, and renumbering a DispId breaks late-bound ones.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("E2EA18E0-1E64-4036-88F8-90B305D2A66F")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface ICCToolBox
    {
        
        /// <summary>
        /// The host object crosses as an IDispatch pointer, so a managed argument must be something
        /// the runtime can expose through IDispatch. Nothing in this interface enforces an order
        /// between Initialize, Uninitialize and the getters.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Initialize([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pCodeCharge);
        
        /// <summary>
        /// Takes and returns nothing; a failure in the COM object reaches the caller only as a
        /// thrown exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Uninitialize();
        
        /// <summary>
        /// Read-only: only a getter is declared, so assigning tabsCount does not compile. DispId 3
        /// appears on both the property and its getter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        int tabsCount
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// C# allows one indexer per type, so the per-tab item count is exposed as the indexer.
        /// Managed callers write toolBox[nTab], and IndexerName makes the accessor appear in
        /// metadata as get_itemsCount, the name late-bound callers reach under DispId 4. For
        /// example, toolBox[2] asks the COM object for the item count of the tab passed as 2.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.IndexerNameAttribute("itemsCount")]
        int this[[global::System.Runtime.InteropServices.InAttribute()] int nTab]
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A COM property that takes a parameter cannot be a named C# property, so tabName is
        /// declared as an ordinary method called get_tabName. The returned BSTR becomes a managed
        /// string; tabIcon and tabTranslation below follow the same pattern.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        string get_tabName([global::System.Runtime.InteropServices.InAttribute()] int nTab);
        
        /// <summary>
        /// Returns one item's whole description in a single cross-boundary call: three BSTR outs
        /// become managed strings and four int outs are copied back, all selected by the tab and
        /// item indexes. A caller must supply a variable or a discard for every out parameter, even
        /// when it needs only one value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetItem(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nItem, 
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrName, 
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrHint, 
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrScript, 
                    out int nIcon, 
                    out int nLarge, 
                    out int nGroup, 
                    out int nCaption);
        
        /// <summary>
        /// Same get_ pattern as get_tabName, but the int result crosses without conversion.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_tabIcon([global::System.Runtime.InteropServices.InAttribute()] int nTab);
        
        /// <summary>
        /// Another per-tab getter with a BSTR result converted to a managed string; it shares the
        /// nTab key with get_tabName and get_tabIcon.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        string get_tabTranslation([global::System.Runtime.InteropServices.InAttribute()] int nTab);
        
        /// <summary>
        /// Addressed by tab and item like GetItem, but it hands back only a single int through an
        /// out parameter, which crosses as a pointer the COM side writes to.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetLargeIcon([global::System.Runtime.InteropServices.InAttribute()] int nTab, [global::System.Runtime.InteropServices.InAttribute()] int nItem, out int nIcon);
        
        /// <summary>
        /// Yields two ints for one item in a single call; both outs must be received even if only
        /// one is used.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopups(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nItem, 
                    out int nPopupButton, 
                    out int nPopupGroup);
        
        /// <summary>
        /// Starts the group chain: GetGroupsCount, GetGroup, GetGroupItemsCount and GetGroupItem
        /// each add one index level (tab, then group, then item within the group), and each answer
        /// returns through the final out parameter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetGroupsCount([global::System.Runtime.InteropServices.InAttribute()] int nTab, out int nGroupCount);
        
        /// <summary>
        /// The group name arrives as an out BSTR; the marshaler turns it into a managed string.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetGroup([global::System.Runtime.InteropServices.InAttribute()] int nTab, [global::System.Runtime.InteropServices.InAttribute()] int nGroup, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrName);
        
        /// <summary>
        /// Keyed by both tab and group, so the same group index under a different tab is a separate
        /// query.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetGroupItemsCount([global::System.Runtime.InteropServices.InAttribute()] int nTab, [global::System.Runtime.InteropServices.InAttribute()] int nGroup, out int nItemCount);
        
        /// <summary>
        /// Takes three indexes (tab, group, position within the group) and yields one int,
        /// nItemIndex, through the out parameter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetGroupItem(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nGroup, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nItem, 
                    out int nItemIndex);
        
        /// <summary>
        /// Starts the popup-button chain under a group. The chain goes tab, then group, then
        /// button, then popup group, then item, each member adding one index.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopupButtonCount([global::System.Runtime.InteropServices.InAttribute()] int nTab, [global::System.Runtime.InteropServices.InAttribute()] int nGroup, out int nButtonCount);
        
        /// <summary>
        /// Returns a button's name as a managed string and an int through nLarge, selected by tab,
        /// group and button.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopupButton(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nGroup, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nButton, 
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrName, 
                    out int nLarge);
		
        /// <summary>
        /// Yields two icon ints for one popup button; the addressing matches GetPopupButton.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopupButtonIcon(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nGroup, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nButton, 
                    out int nIcon, 
                    out int nLargeIcon);
		
        /// <summary>
        /// Needs the full tab, group and button path before it can report how many popup groups
        /// exist under that button.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopupGroupCount([global::System.Runtime.InteropServices.InAttribute()] int nTab, [global::System.Runtime.InteropServices.InAttribute()] int nGroup, [global::System.Runtime.InteropServices.InAttribute()] int nButton, out int nGroupCount);
		
        /// <summary>
        /// Four indexes select one popup group, whose name comes back as an out BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopupGroup(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nGroup, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nButton, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nPopupGroup, 
                    [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrName);
		
        /// <summary>
        /// Adds the popup-group index to the path and reports its item count through nCount.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopupGroupItemsCount(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nGroup, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nButton, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nPopupGroup, 
                    out int nCount);
		
        /// <summary>
        /// Deepest lookup in the interface: five indexes (tab, group, button, popup group, item)
        /// yield one int through nItemIndex.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPopupGroupItem(
                    [global::System.Runtime.InteropServices.InAttribute()] int nTab, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nGroup, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nButton, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nPopupGroup, 
                    [global::System.Runtime.InteropServices.InAttribute()] int nItem, 
                    out int nItemIndex);
		
        /// <summary>
        /// Declared last, so it occupies the final vtable slot. A new member added anywhere other
        /// than the end would shift the slots of everything after it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetGroupIcon(
			[global::System.Runtime.InteropServices.InAttribute()] int nTab, 
			[global::System.Runtime.InteropServices.InAttribute()] int nGroup, 
			out int nIcon);
	}
    
    /// <summary>
    /// Typed collection interface, dual and dispatchable like the toolbox. For a ComImport
    /// interface the runtime builds the vtable from the members declared in that interface, so the
    /// property-bag members at the top and the collection members after them must keep this
    /// declaration order. DispIds need not ascend: 109 precedes 5 here because vtable slots follow
    /// declaration order and DispIds only serve late binding.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [global::System.Runtime.InteropServices.GuidAttribute("6EF21E49-19F6-4D82-A06F-49EADBA520B0")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICCTypedCollection : global::CCPROJECTLib.ICCCollection
    {
        /// <summary>
        /// With putProperty and removeProperty below, this forms a string-valued property store
        /// keyed by Name, both crossing as BSTRs. ICodeFile declares the same three members under
        /// the same DispIds 2, 3 and 4.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string getProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Name and Value both cross as BSTRs; a null managed string becomes a null BSTR.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void putProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);
        
        /// <summary>
        /// Takes only the key; nothing is returned, so the interface gives no signal of whether
        /// Name existed beyond a possible exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void removeProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Takes the same Name key but returns the value as a VARIANT, which the marshaler converts
        /// to a boxed managed value. For example, VT_BSTR arrives as string, VT_I4 as int and
        /// VT_EMPTY as null, so callers must check the runtime type before casting.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(109)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object getPropertyVariant([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// The managed Value is converted to a VARIANT according to its runtime type. For example,
        /// a string becomes VT_BSTR, an int VT_I4 and null VT_EMPTY.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(110)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void putPropertyVariant([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// Parameterless lifecycle calls: eliminate, initCollections and CleanUp use DispIds 112,
        /// 113 and 114, the same numbers ICodeFile gives them.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(112)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void eliminate();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(113)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void initCollections();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(114)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CleanUp();
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, and because C# foreach binds to a GetEnumerator method
        /// by pattern, foreach over this interface compiles. Each element arrives as a VARIANT
        /// converted to object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        global::System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member for late-bound callers. C# sees an ordinary
        /// method, so managed code calls get_Item(i) and casts the VARIANT-converted result.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        object get_Item([global::System.Runtime.InteropServices.InAttribute()] int Index);
        
        /// <summary>
        /// The @ only escapes the identifier, so the member is named add in metadata and to
        /// IDispatch. newVal is converted to a VARIANT by its runtime type, as in
        /// putPropertyVariant.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(201)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void @add([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object newVal);
        
        /// <summary>
        /// Removes by int position; an out-of-range index is handled by the COM object and can come
        /// back as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(202)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void @remove(int Index);
        
        /// <summary>
        /// Returns the new element as a VARIANT converted to object, so the caller must cast it to
        /// the interface it expects.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(203)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object createNew();
        
        /// <summary>
        /// Clears the collection in one call instead of repeated remove calls.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(204)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void removeAll();
        
        /// <summary>
        /// moveDown takes nFirst and moveUp takes nSecond; both are plain ints, and the COM object
        /// decides how an index at either end is treated.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(205)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void moveDown([global::System.Runtime.InteropServices.InAttribute()] int nFirst);
        
        [global::System.Runtime.InteropServices.DispIdAttribute(206)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void moveUp([global::System.Runtime.InteropServices.InAttribute()] int nSecond);
        
        /// <summary>
        /// nIndex selects the anchor element and newVal crosses as a VARIANT, as in add.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(207)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void insertAfter(
                    [global::System.Runtime.InteropServices.InAttribute()] int nIndex, 
                    [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object newVal);
        
        /// <summary>
        /// Parameterized getter declared as a method, like get_Item. The object argument is
        /// converted to a VARIANT, so passing a COM object sends its interface pointer and the int
        /// result is whatever position the COM side reports.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(208)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_indexOf([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Object);
        
        /// <summary>
        /// sType is a BSTR, and the result is an interface pointer (UnmanagedType.Interface) that
        /// the runtime wraps and exposes as CCBase. The caller gets a new wrapper, not a managed
        /// copy.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        global::CCPROJECTLib.CCBase createComponent([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sType);
        
        /// <summary>
        /// Looks up an element by its BSTR name and returns it as a CCComponent interface wrapper.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        global::CCPROJECTLib.CCComponent getItemByName([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sName);
        
        /// <summary>
        /// Reorders in place with no arguments; the ordering rule belongs to the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void sort();
        
        /// <summary>
        /// pDisp crosses as an IDispatch pointer, the same way Initialize on the toolbox takes its
        /// host object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void loadComponent([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pDisp);
    }
    
    /// <summary>
    /// Read-only descriptor: all eight properties have only getters. ComConversionLoss marks that
    /// some type information was lost when the interface was imported from its type library, which
    /// shows here in the handle properties being plain IntPtr. FNonExtensible declares that the
    /// object's IDispatch exposes no members beyond those described.
    /// </summary>
    [global::System.Runtime.InteropServices.ComConversionLossAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("4AAEDB40-F0F9-48FE-96D9-20301C51F6A3")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | global::System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    public interface ICSourceControlCommand
    {
        /// <summary>
        /// The name arrives as a BSTR converted to a managed string on each read; nothing is cached
        /// on the managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        string Name
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// ComAliasName records the type library alias wireHICON. The value is a raw icon handle in
        /// an IntPtr, and nothing in this interface wraps or releases it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.InteropServices.ComAliasNameAttribute("CCPROJECTLib.wireHICON")]
        System.IntPtr CMIcon
        {
			[return: global::System.Runtime.InteropServices.ComAliasNameAttribute("CCPROJECTLib.wireHICON")]
            [global::System.Runtime.InteropServices.DispIdAttribute(2)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Plain int read; no conversion is applied.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        int Command
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(3)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// With no MarshalAs, a bool on a COM interface crosses as VARIANT_BOOL: zero reads as
        /// false and any other value as true. IsAllowedInCM below follows the same rule.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        bool IsEnabled
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(4)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Like CMIcon, a raw handle in an IntPtr, here under the wireHBITMAP alias; the caller
        /// receives the bare value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [global::System.Runtime.InteropServices.ComAliasNameAttribute("CCPROJECTLib.wireHBITMAP")]
        System.IntPtr TBIcon
        {
			[return: global::System.Runtime.InteropServices.ComAliasNameAttribute("CCPROJECTLib.wireHBITMAP")]
            [global::System.Runtime.InteropServices.DispIdAttribute(5)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read as a BSTR and converted to a managed string on each access.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        string Tooltip
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Another BSTR-backed read-only string, under DispId 7.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        string MMName
        {
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.InteropServices.DispIdAttribute(7)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Last member, so it holds the final vtable slot; new properties belong after it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        bool IsAllowedInCM
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(8)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// Code-file interface deriving from ICCBase. It begins with the same property-store and
    /// lifecycle members as ICCTypedCollection, under the same DispIds, because a ComImport
    /// interface's vtable comes only from its own declarations. Its own operations (Load, Save,
    /// publish, get_CodeBlock, reload) follow them in slot order.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("6C2193D0-144D-40F6-8EF3-D4632C153A83")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface ICodeFile : global::CCPROJECTLib.ICCBase
    {
        
        /// <summary>
        /// Same BSTR-in, BSTR-out lookup by Name as the collection's getProperty.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string getProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Both strings are converted to BSTRs for the call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void putProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);
        
        /// <summary>
        /// Removes a named entry; any failure surfaces as an exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void removeProperty([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Returns a VARIANT converted to a boxed managed value; callers must check its type before
        /// casting.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(109)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object getPropertyVariant([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Value is converted to a VARIANT by its runtime type before the call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(110)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void putPropertyVariant([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// The three lifecycle calls keep DispIds 112 to 114 and this relative order, matching the
        /// collection interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(112)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void eliminate();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(113)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void initCollections();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(114)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CleanUp();
        
        /// <summary>
        /// Load, Save and publish take no arguments and return nothing, so the file to act on is
        /// whatever this COM object already refers to; success shows only as the absence of an
        /// exception.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Load();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save();
        
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void publish();
        
        /// <summary>
        /// A named parameterized getter declared as a method. Both keys, sBlockName and
        /// sComponentID, cross as BSTRs, and the result is a CodeBlock interface wrapper.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        global::CCPROJECTLib.CodeBlock get_CodeBlock([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sBlockName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string sComponentID);

        /// <summary>
        /// Declared last with DispId 17, after get_CodeBlock's 15, so it occupies the final vtable
        /// slot of this interface.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void reload();
    }
}
