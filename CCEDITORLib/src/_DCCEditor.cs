/*
 * Declares the dispatch-only COM interface through which managed code drives an external editor
 * object. Each call goes through IDispatch using the DispId on the member, with strings marshalled
 * as BSTRs and untyped values as VARIANTs. The interface is flagged hidden in the type library.
 */
namespace CCEDITORLib
{
    using System;
    using System.Runtime.InteropServices;


    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("56BA160D-5D1A-4FEF-8A6C-FEC0B0B4A85A"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DCCEditor
    {
        /// <summary>
        /// The value is marshalled as a BSTR in both the getter and the setter.
        /// </summary>
        string Text { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        bool modified { get; set; }
        [DispId(5)]
        void SetCodeCharge([MarshalAs(UnmanagedType.IUnknown)] object pCodeCharge);
        [DispId(6)]
        bool SaveFile([MarshalAs(UnmanagedType.BStr)] string szPathName);
        [DispId(7)]
        bool LoadFile([MarshalAs(UnmanagedType.BStr)] string szPathName);
        [DispId(8)]
        void GetSel(ref int nStartChar, ref int nEndChar);
        [DispId(9)]
        void SetSel(int nStartChar, int nEndChar, bool bNoScroll);
        [DispId(10)]
        void ReplaceSel([MarshalAs(UnmanagedType.BStr)] string lpszNewText, bool bCanUndo);
        [DispId(11)]
        bool InsertText(int nIndex, [MarshalAs(UnmanagedType.BStr)] string szText);
        [DispId(12)]
        bool SetLang([MarshalAs(UnmanagedType.BStr)] string strLangID);
        [DispId(13)]
        int QueryStatus(int cmdID);
        /// <summary>
        /// The input and the return value are both VARIANTs; pInVar is passed by reference, so the
        /// editor can also replace the caller's input value.
        /// </summary>
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ExecCommand(int cmdID, int cmdexecopt, [MarshalAs(UnmanagedType.Struct)] ref object pInVar);
        [DispId(15)]
        bool NavigateBlock([MarshalAs(UnmanagedType.BStr)] string strBlockName, [MarshalAs(UnmanagedType.BStr)] string strComponentID);
        [DispId(0x10)]
        void SetContextObject([MarshalAs(UnmanagedType.IDispatch)] object pObj);
        [DispId(0x11)]
        bool SetCursorPosition(int nRow, int nCol);
        [DispId(0x12)]
        void UseStandalone(bool flag);
        [DispId(0x13)]
        int GetLineCount();
        [DispId(0x14)]
        void SetPathToFile([MarshalAs(UnmanagedType.BStr)] string pathToFile);
        [DispId(0x15)]
        void SetSaved(bool bSaved);
        [DispId(0x16)]
        void SetModifyUnsaved(bool bModify);
    }
}
