/*
 * Wraps a creatable COM toolbox object that describes a palette as tabs holding items, groups, and
 * popup buttons that have their own groups of items. Callers pass indices down this hierarchy
 * (tab, group, button, popup group, item), and each level has a count method that gives its
 * bounds. Initialize takes a late-bound IDispatch object, and all results come back through return
 * values or out parameters.
 */
namespace BraraDor {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("A83349B0-CD68-4296-BF1F-4F7175449F8C")]
    public partial class CCToolBoxClass : CCPROJECTLib.ICCToolBox, CCToolBox {

        [DispId(1)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.IDispatch)] object pCodeCharge);

        [DispId(2)]
        public virtual extern void Uninitialize();

        /// <summary>
        /// Indexed COM properties such as tabName are declared as get_ methods that take the tab
        /// index, because a C# property cannot take an argument; the runtime supplies the body.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string get_tabName([In] int nTab);
        /// <summary>
        /// Returns all the data for one item of a tab in a single call. The strings come back as
        /// BSTRs, and icon, size, group and caption come back as integers.
        /// </summary>
        [DispId(6)]
        public virtual extern void GetItem([In] int nTab, [In] int nItem, [MarshalAs(UnmanagedType.BStr)] out string bstrName, [MarshalAs(UnmanagedType.BStr)] out string bstrHint, [MarshalAs(UnmanagedType.BStr)] out string bstrScript, out int nIcon, out int nLarge, out int nGroup, out int nCaption);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int get_tabIcon([In] int nTab);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_tabTranslation([In] int nTab);
        [DispId(9)]
        public virtual extern void GetLargeIcon([In] int nTab, [In] int nItem, out int nIcon);
        [DispId(10)]
        public virtual extern void GetPopups([In] int nTab, [In] int nItem, out int nPopupButton, out int nPopupGroup);
        [DispId(11)]
        public virtual extern void GetGroupsCount([In] int nTab, out int nGroupCount);
        [DispId(12)]
        public virtual extern void GetGroup([In] int nTab, [In] int nGroup, [MarshalAs(UnmanagedType.BStr)] out string bstrName);
        [DispId(13)]
        public virtual extern void GetGroupItemsCount([In] int nTab, [In] int nGroup, out int nItemCount);
        /// <summary>
        /// Translates the nItem position within a group into nItemIndex, returning an index rather
        /// than the item's data.
        /// </summary>
        [DispId(14)]
        public virtual extern void GetGroupItem([In] int nTab, [In] int nGroup, [In] int nItem, out int nItemIndex);
        [DispId(15)]
        public virtual extern void GetPopupButtonCount([In] int nTab, [In] int nGroup, out int nButtonCount);
        /// <summary>
        /// From here the DispIds are written in hexadecimal: 0x10 is 16, continuing after 15, and
        /// the decimal 20 below falls between 0x13 (19) and 0x15 (21).
        /// </summary>
        [DispId(0x10)]
        public virtual extern void GetPopupButton([In] int nTab, [In] int nGroup, [In] int nButton, [MarshalAs(UnmanagedType.BStr)] out string bstrName, out int nLarge);
        [DispId(0x11)]
        public virtual extern void GetPopupButtonIcon([In] int nTab, [In] int nGroup, [In] int nButton, out int nIcon, out int nLargeIcon);
        [DispId(0x12)]
        public virtual extern void GetPopupGroupCount([In] int nTab, [In] int nGroup, [In] int nButton, out int nGroupCount);
        [DispId(0x13)]
        public virtual extern void GetPopupGroup([In] int nTab, [In] int nGroup, [In] int nButton, [In] int nPopupGroup, [MarshalAs(UnmanagedType.BStr)] out string bstrName);
        [DispId(20)]
        public virtual extern void GetPopupGroupItemsCount([In] int nTab, [In] int nGroup, [In] int nButton, [In] int nPopupGroup, out int nCount);
        /// <summary>
        /// Needs five indices, one for each level from tab down to item, to reach an item inside a
        /// popup group.
        /// </summary>
        [DispId(0x15)]
        public virtual extern void GetPopupGroupItem([In] int nTab, [In] int nGroup, [In] int nButton, [In] int nPopupGroup, [In] int nItem, out int nItemIndex);
        [DispId(0x16)]
        public virtual extern void GetGroupIcon([In] int nTab, [In] int nGroup, out int nIcon);
    }
}
