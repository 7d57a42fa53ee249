/*
 * Receives calls on the editor's event interface as a COM sink and forwards each one to a .NET
 * delegate. The event provider creates one helper per subscribed handler, fills one of the
 * delegate fields and advises the helper on the server's connection point. The server can then
 * call any event method on it, and a method whose delegate is null returns without doing anything.
 * The cookie field ties the helper to its connection for the later Unadvise.
 */
#pragma warning disable 1591

namespace CCEDITORLib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event sink helper</summary>
    [System.Runtime.InteropServices.TypeLibType(((System.Int16)(16)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DCCEditorEvents_SinkHelper : _DCCEditorEvents
    {
        /// <summary>
        /// Holds the cookie from Advise, which the remove method passes to Unadvise. It is zero
        /// until the provider sets it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Handler delegate for the OnContextMenu event.</summary>
        public _DCCEditorEvents_OnContextMenuEventHandler m_OnContextMenuDelegate;

        /// <summary>
        /// Handler delegate for the OnCursorPosChanged event.</summary>
        public _DCCEditorEvents_OnCursorPosChangedEventHandler m_OnCursorPosChangedDelegate;

        /// <summary>
        /// Handler delegate for the OnChanged event.</summary>
        public _DCCEditorEvents_OnChangedEventHandler m_OnChangedDelegate;

        /// <summary>
        /// Handler delegate for the OnLButtonDown event.</summary>
        public _DCCEditorEvents_OnLButtonDownEventHandler m_OnLButtonDownDelegate;

        /// <summary>
        /// Handler delegate for the OnRefreshContentRequest event.</summary>
        public _DCCEditorEvents_OnRefreshContentRequestEventHandler m_OnRefreshContentRequestDelegate;

        /// <summary>
        /// Handler delegate for the BeforeChange event.</summary>
        public _DCCEditorEvents_BeforeChangeEventHandler m_BeforeChangeDelegate;

        /// <summary>
        /// Handler delegate for the BeforeDrop event.</summary>
        public _DCCEditorEvents_BeforeDropEventHandler m_BeforeDropDelegate;

        /// <summary>
        /// Handler delegate for the OnDragStart event.</summary>
        public _DCCEditorEvents_OnDragStartEventHandler m_OnDragStartDelegate;

        /// <summary>
        /// Handler delegate for the OnUndoBufferChanged event.</summary>
        public _DCCEditorEvents_OnUndoBufferChangedEventHandler m_OnUndoBufferChangedDelegate;

        /// <summary>
        /// Handler delegate for the OnF6Key event.</summary>
        public _DCCEditorEvents_OnF6KeyEventHandler m_OnF6KeyDelegate;

        /// <summary>
        /// The three ints go to the handler unchanged. With no handler set the call is ignored, and
        /// nothing is returned to the server.
        /// </summary>
        public void OnContextMenu(int a, int b, int c)
        {
            if (m_OnContextMenuDelegate != null)
            {
                m_OnContextMenuDelegate(a, b, c);
                return;
            }
        }

        /// <summary>
        /// Forwards the single int unchanged, or does nothing when this helper serves another
        /// event.
        /// </summary>
        public void OnCursorPosChanged(int a)
        {
            if (m_OnCursorPosChangedDelegate != null)
            {
                m_OnCursorPosChangedDelegate(a);
                return;
            }
        }

        public void OnChanged()
        {
            if (m_OnChangedDelegate != null)
            {
                m_OnChangedDelegate();
                return;
            }
        }

        public void OnLButtonDown()
        {
            if (m_OnLButtonDownDelegate != null)
            {
                m_OnLButtonDownDelegate();
                return;
            }
        }

        public void OnRefreshContentRequest()
        {
            if (m_OnRefreshContentRequestDelegate != null)
            {
                m_OnRefreshContentRequestDelegate();
                return;
            }
        }

        /// <summary>
        /// a is passed by reference through the delegate, so a value the handler assigns is what
        /// the caller holds after the call returns.
        /// </summary>
        public void BeforeChange(ref bool a)
        {
            if (m_BeforeChangeDelegate != null)
            {
                m_BeforeChangeDelegate(ref a);
                return;
            }
        }

        /// <summary>
        /// Both arguments travel by reference, so the handler may replace the string or the object
        /// and the caller sees the new values.
        /// </summary>
        public void BeforeDrop(ref System.String a, ref System.Object b)
        {
            if (m_BeforeDropDelegate != null)
            {
                m_BeforeDropDelegate(ref a, ref b);
                return;
            }
        }

        /// <summary>
        /// Passes both ints through, in the order received.
        /// </summary>
        public void OnDragStart(int a, int b)
        {
            if (m_OnDragStartDelegate != null)
            {
                m_OnDragStartDelegate(a, b);
                return;
            }
        }

        public void OnUndoBufferChanged()
        {
            if (m_OnUndoBufferChangedDelegate != null)
            {
                m_OnUndoBufferChangedDelegate();
                return;
            }
        }

        public void OnF6Key()
        {
            if (m_OnF6KeyDelegate != null)
            {
                m_OnF6KeyDelegate();
                return;
            }
        }

        /// <summary>
        /// Only code in this assembly can create helpers. Every delegate starts null, so a helper
        /// whose provider hasn't set one ignores every event.
        /// </summary>
        internal _DCCEditorEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnContextMenuDelegate = null;
            m_OnCursorPosChangedDelegate = null;
            m_OnChangedDelegate = null;
            m_OnLButtonDownDelegate = null;
            m_OnRefreshContentRequestDelegate = null;
            m_BeforeChangeDelegate = null;
            m_BeforeDropDelegate = null;
            m_OnDragStartDelegate = null;
            m_OnUndoBufferChangedDelegate = null;
            m_OnF6KeyDelegate = null;
        }
    }
}

#pragma warning restore 1591
