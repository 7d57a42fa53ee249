/*
 * Exposes the editor COM component to .NET. CCEditor is the interface clients use: it combines the
 * control's dispatch members with its ten events, and CoClass lets new CCEditor() create a
 * CCEditorClass. Event subscriptions pass through the event provider class, which hands each add
 * or remove to the matching add_ or remove_ method, so handlers are attached to the component's
 * _DCCEditorEvents source interface.
 */
namespace CCEDITORLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComEventInterface ties this event view to the _DCCEditorEvents source interface and names
    /// the provider class that carries out subscriptions; ComVisible(false) keeps it out of what
    /// .NET exports to COM.
    /// </summary>
    [ComEventInterface(typeof(_DCCEditorEvents), typeof(_DCCEditorEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _DCCEditorEvents_Event
    {
        event _DCCEditorEvents_OnContextMenuEventHandler OnContextMenu;
        event _DCCEditorEvents_OnCursorPosChangedEventHandler OnCursorPosChanged;
        event _DCCEditorEvents_OnChangedEventHandler OnChanged;
        event _DCCEditorEvents_OnLButtonDownEventHandler OnLButtonDown;
        event _DCCEditorEvents_OnRefreshContentRequestEventHandler OnRefreshContentRequest;
        event _DCCEditorEvents_BeforeChangeEventHandler BeforeChange;
        event _DCCEditorEvents_BeforeDropEventHandler BeforeDrop;
        event _DCCEditorEvents_OnDragStartEventHandler OnDragStart;
        event _DCCEditorEvents_OnUndoBufferChangedEventHandler OnUndoBufferChanged;
        event _DCCEditorEvents_OnF6KeyEventHandler OnF6Key;
    }

    /// <summary>
    /// ComImport with this Guid maps the interface onto the component's own interface rather than
    /// defining a new one. Because it also inherits the event interface, a client can call members
    /// and subscribe to events through one reference.
    /// </summary>
    [ComImport, Guid("56BA160D-5D1A-4FEF-8A6C-FEC0B0B4A85A"), CoClass(typeof(CCEditorClass))]
    public interface CCEditor : _DCCEditor, _DCCEditorEvents_Event { }

    public partial class CCEditorClass
    {
        /// <summary>
        /// Text crosses COM as a BSTR in both directions. The extern members have no managed body,
        /// so the runtime routes each call to the COM object.
        /// </summary>
        public virtual extern string Text { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        public virtual extern bool modified { get; set; }
        public virtual extern event _DCCEditorEvents_OnContextMenuEventHandler OnContextMenu;
        public virtual extern event _DCCEditorEvents_OnCursorPosChangedEventHandler OnCursorPosChanged;
        public virtual extern event _DCCEditorEvents_OnChangedEventHandler OnChanged;
        public virtual extern event _DCCEditorEvents_OnLButtonDownEventHandler OnLButtonDown;
        public virtual extern event _DCCEditorEvents_OnRefreshContentRequestEventHandler OnRefreshContentRequest;
        public virtual extern event _DCCEditorEvents_BeforeChangeEventHandler BeforeChange;
        public virtual extern event _DCCEditorEvents_BeforeDropEventHandler BeforeDrop;
        public virtual extern event _DCCEditorEvents_OnDragStartEventHandler OnDragStart;
        public virtual extern event _DCCEditorEvents_OnUndoBufferChangedEventHandler OnUndoBufferChanged;
        public virtual extern event _DCCEditorEvents_OnF6KeyEventHandler OnF6Key;
    }

    internal sealed partial class _DCCEditorEvents_EventProvider
    {
        /// <summary>
        /// Subscribing through _DCCEditorEvents_Event lands in this explicit implementation and is
        /// handed to add_OnContextMenu. The nine lines below do the same for the other events, in
        /// the order the interface declares them.
        /// </summary>
        event _DCCEditorEvents_OnContextMenuEventHandler _DCCEditorEvents_Event.OnContextMenu { add { add_OnContextMenu(value); } remove { remove_OnContextMenu(value); } }
        event _DCCEditorEvents_OnCursorPosChangedEventHandler _DCCEditorEvents_Event.OnCursorPosChanged { add { add_OnCursorPosChanged(value); } remove { remove_OnCursorPosChanged(value); } }
        event _DCCEditorEvents_OnChangedEventHandler _DCCEditorEvents_Event.OnChanged { add { add_OnChanged(value); } remove { remove_OnChanged(value); } }
        event _DCCEditorEvents_OnLButtonDownEventHandler _DCCEditorEvents_Event.OnLButtonDown { add { add_OnLButtonDown(value); } remove { remove_OnLButtonDown(value); } }
        event _DCCEditorEvents_OnRefreshContentRequestEventHandler _DCCEditorEvents_Event.OnRefreshContentRequest { add { add_OnRefreshContentRequest(value); } remove { remove_OnRefreshContentRequest(value); } }
        event _DCCEditorEvents_BeforeChangeEventHandler _DCCEditorEvents_Event.BeforeChange { add { add_BeforeChange(value); } remove { remove_BeforeChange(value); } }
        event _DCCEditorEvents_BeforeDropEventHandler _DCCEditorEvents_Event.BeforeDrop { add { add_BeforeDrop(value); } remove { remove_BeforeDrop(value); } }
        event _DCCEditorEvents_OnDragStartEventHandler _DCCEditorEvents_Event.OnDragStart { add { add_OnDragStart(value); } remove { remove_OnDragStart(value); } }
        event _DCCEditorEvents_OnUndoBufferChangedEventHandler _DCCEditorEvents_Event.OnUndoBufferChanged { add { add_OnUndoBufferChanged(value); } remove { remove_OnUndoBufferChanged(value); } }
        event _DCCEditorEvents_OnF6KeyEventHandler _DCCEditorEvents_Event.OnF6Key { add { add_OnF6Key(value); } remove { remove_OnF6Key(value); } }
    }
}
