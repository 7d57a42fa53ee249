/*
 * Declares the outgoing event interface that an editor object calls back on, plus one delegate per
 * event with the same parameter list. A sink implementing _DCCEditorEvents receives each
 * notification through IDispatch by DispId 1 to 10. The delegates are hidden from COM, so only
 * managed handlers use them.
 */
namespace CCEDITORLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// pbEnable is passed by reference, so a value the handler assigns is passed back to the editor
    /// that raised the event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DCCEditorEvents_BeforeChangeEventHandler(ref bool pbEnable);

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_BeforeDropEventHandler([MarshalAs(UnmanagedType.BStr)] ref string pbstrText, [MarshalAs(UnmanagedType.Struct)] ref object pbRes);

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnChangedEventHandler();

    /// <summary>
    /// The ComAliasName attributes tag the coordinates with the stdole pixel position types in the
    /// type library; in managed code they are plain ints.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnContextMenuEventHandler(int hWnd, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int xPos, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int yPos);

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnCursorPosChangedEventHandler(int nIndex);

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnDragStartEventHandler(int lStartPos, int lCount);

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnF6KeyEventHandler();

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnLButtonDownEventHandler();

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnRefreshContentRequestEventHandler();

    [ComVisible(false)]
    public delegate void _DCCEditorEvents_OnUndoBufferChangedEventHandler();


    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("FBD2E069-D07C-480E-AF01-BAFE71D7C0B0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DCCEditorEvents
    {
        [DispId(1)]
        void OnContextMenu(int hWnd, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int xPos, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int yPos);
        [DispId(2)]
        void OnCursorPosChanged(int nIndex);
        [DispId(3)]
        void OnChanged();
        [DispId(4)]
        void OnLButtonDown();
        [DispId(5)]
        void OnRefreshContentRequest();
        [DispId(6)]
        void BeforeChange(ref bool pbEnable);
        /// <summary>
        /// Both the dropped text and the VARIANT result are passed by reference, so a sink can
        /// rewrite the text and hand a result back to the editor.
        /// </summary>
        [DispId(7)]
        void BeforeDrop([MarshalAs(UnmanagedType.BStr)] ref string pbstrText, [MarshalAs(UnmanagedType.Struct)] ref object pbRes);
        [DispId(8)]
        void OnDragStart(int lStartPos, int lCount);
        [DispId(9)]
        void OnUndoBufferChanged();
        [DispId(10)]
        void OnF6Key();
    }
}
