/*
 * Declares the managed class through which the runtime creates and drives the editor's COM object.
 * Each extern member has no managed body. The runtime forwards each call to the COM server under
 * the dispatch ID in the member's DispId attribute. Strings cross as BSTRs, and object arguments
 * cross as IUnknown, IDispatch or VARIANT as each parameter's MarshalAs states. Handlers for the
 * event interface named in ComSourceInterfaces reach the server through per-handler sink objects,
 * which the event provider advises on the server's connection point.
 */
#pragma warning disable 1591

namespace CCEDITORLib
{
    /// <summary>
    /// CCEditor Class</summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType(((System.Int16)(34)))]
    [System.Runtime.InteropServices.ClassInterface(((System.Int16)(0)))]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("CCEDITORLib._DCCEditorEvents\x0\x0")]
    [System.Runtime.InteropServices.Guid("BD9B28CA-1F8C-48BF-896F-56B5CAEFF055")]
    public partial class CCEditorClass : _DCCEditor, CCEditor, _DCCEditorEvents_Event
    {
        /// <summary>
        /// The DispId is the ID this member has on the COM side, so it has to stay in step with the
        /// server's dispatch table. PreserveSig means the declared return type is the native return
        /// value itself, rather than a value behind an HRESULT. The argument is handed over as a
        /// raw IUnknown pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void SetCodeCharge([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pCodeCharge);
        
        /// <summary>
        /// The path goes to the server as a BSTR, and the bool result comes straight back from the
        /// server's return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        public virtual extern bool SaveFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szPathName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        public virtual extern bool LoadFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szPathName);
        
        /// <summary>
        /// Both arguments are passed by reference. The values the server writes into them are what
        /// the caller reads after the call, so callers need variables, not literals.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern void GetSel(ref int nStartChar, ref int nEndChar);
        
        /// <summary>
        /// The two character indexes and the scroll flag go across by value, and nothing is
        /// returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        public virtual extern void SetSel(int nStartChar, int nEndChar, bool bNoScroll);
        
        /// <summary>
        /// The replacement text is marshaled as a BSTR, and the flag is passed through unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        public virtual extern void ReplaceSel([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string lpszNewText, bool bCanUndo);
        
        /// <summary>
        /// The index and the BSTR text go to the server, and the bool result is the server's own
        /// return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(11)]
        public virtual extern bool InsertText(int nIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szText);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(12)]
        public virtual extern bool SetLang([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strLangID);

        /// <summary>
        /// The command ID goes across by value, and the int result is returned as the server
        /// produced it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(13)]
        public virtual extern int QueryStatus(int cmdID);

        /// <summary>
        /// UnmanagedType.Struct marshals an object as a VARIANT. The input is passed by reference,
        /// so the server can replace the value pInVar holds, and the result also comes back as a
        /// VARIANT converted to object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(14)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object ExecCommand(int cmdID, int cmdexecopt, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pInVar);

        /// <summary>
        /// Both names are separate BSTR arguments, in the order block name, then component ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(15)]
        public virtual extern bool NavigateBlock([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strBlockName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strComponentID);

        /// <summary>
        /// Unlike the IUnknown argument of SetCodeCharge, this object is marshaled as an IDispatch
        /// pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern void SetContextObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pObj);

        /// <summary>
        /// Row and column go across as two ints, and the bool result comes from the server.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(17)]
        public virtual extern bool SetCursorPosition(int nRow, int nCol);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(18)]
        public virtual extern void UseStandalone(bool flag);

        /// <summary>
        /// Takes no arguments and returns the server's int as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(19)]
        public virtual extern int GetLineCount();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        public virtual extern void SetPathToFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pathToFile);

        /// <summary>
        /// The flag is passed by value, and there is no return value to check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(21)]
        public virtual extern void SetSaved(bool bSaved);

        /// <summary>
        /// Same shape as SetSaved: a single bool argument and no result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(22)]
        public virtual extern void SetModifyUnsaved(bool bModify);
    }
}

#pragma warning restore 1591
