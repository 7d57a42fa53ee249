/*
 * Bridges .NET event subscriptions for the editor's event interface to a COM connection point.
 * Each add call creates its own sink helper, advises it on the connection point and keeps the
 * cookie that comes back. Each remove call finds the first helper holding an equal delegate of the
 * matching kind, unadvises it and drops it from the list. Init finds the connection point and
 * creates the helper list lazily on the first add, and both are torn down when the last helper of
 * any kind is removed, so all ten event kinds share them. Every add and remove runs under a lock
 * on the provider instance.
 */
#pragma warning disable 1591

namespace CCEDITORLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    using COMTypes = System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Event source helper class</summary>
    internal sealed partial class _DCCEditorEvents_EventProvider : _DCCEditorEvents_Event, System.IDisposable
    {
        // Reference to the server's connection point container
        private COMTypes.IConnectionPointContainer m_ConnectionPointContainer;

        // The registered sink helpers
        private System.Collections.ArrayList m_aEventSinkHelpers;

        // The event interface for which this is a helper
        private COMTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Locate the connection point for the events</summary>
        private void Init()
        {
            // Init is reached only while m_ConnectionPoint is null. That happens on the first add,
            // and again on the first add after the last remove released everything.
            COMTypes.IConnectionPoint pTempConnectionPoint = null;

            // FindConnectionPoint takes the IID of the wanted event interface. It has to name the
            // same interface the sink helper implements, since that helper is what Advise hands to
            // the server.
            Guid eventGuid = new Guid("{FBD2E069-D07C-480E-AF01-BAFE71D7C0B0}");
            // FindConnectionPoint returns void in this interop signature, so a failing HRESULT
            // surfaces as an exception. It is thrown before the list below is created and while
            // m_ConnectionPoint is still null.
            m_ConnectionPointContainer.FindConnectionPoint(ref eventGuid, out pTempConnectionPoint);
            // The out value is already typed as IConnectionPoint, so this is effectively a plain
            // assignment.
            m_ConnectionPoint = pTempConnectionPoint as COMTypes.IConnectionPoint;
            // The list is created together with the connection point, and the remove methods set
            // both back to null together.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnContextMenu(_DCCEditorEvents_OnContextMenuEventHandler handler)
        {
            // Locking the provider itself serializes all adds and removes for every event kind.
            // The lazy Init, the Advise and the list update therefore happen as one step for each
            // caller.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                // One helper per handler: two handlers for the same event get separate helpers,
                // separate connections and separate cookies.
                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                // Advise registers the helper as a sink for the whole event interface, not just
                // for this one event. It returns the cookie that identifies this single
                // connection.
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                // The cookie is the only key Unadvise accepts, so it is kept on the helper for the
                // matching remove call.
                sinkHelper.m_dwCookie = pdwCookie;

                // Only this delegate field is set. The helper still receives every event of the
                // interface but forwards just OnContextMenu.
                sinkHelper.m_OnContextMenuDelegate = handler;

                // If Init or Advise throws, nothing is added, so the list holds only helpers the
                // server accepted.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnContextMenu(_DCCEditorEvents_OnContextMenuEventHandler handler)
        {
            // Uses the same lock as the add methods, so a removal can't interleave with an Init or
            // Advise on another thread.
            lock (this)
            {
                // A null list means nothing is connected: either nothing was ever added, or the
                // last helper was already removed. Removing then does nothing.
                if (m_aEventSinkHelpers == null)
                    return;

                // The count is taken once before the loop and is not updated after RemoveAt. The
                // loop ends right after a removal, and this pre-removal count drives the last-sink
                // test below.
                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    // Helpers for all event kinds share this list, so many entries hold a null
                    // OnContextMenu delegate and fail the null check.
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // Delegate equality compares target and method, so removal works with a new
                    // delegate built from the same object and method. If the same handler was
                    // added twice, each call removes only the first matching helper.
                    if ((sinkHelper.m_OnContextMenuDelegate != null) &&
                        (sinkHelper.m_OnContextMenuDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // The count is from before the removal and spans every event kind.
                        // Example: with the list [OnContextMenu helper, OnChanged helper],
                        // removing the first sees count 2, so the connection point stays open for
                        // the OnChanged handler. Removing that one later sees count 1 and releases
                        // everything.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            // With the connection point null, the next add of any event runs Init
                            // again and looks the connection point up anew.
                            m_ConnectionPoint = null;
                            // Nulling the list makes every remove method return early until a new
                            // add creates a fresh list.
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnCursorPosChanged(_DCCEditorEvents_OnCursorPosChangedEventHandler handler)
        {
            // Same sequence as add_OnContextMenu; only the delegate field that gets filled
            // differs.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                // If Init ran just above, this Advise is the first connection on the newly found
                // connection point.
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // The helper forwards OnCursorPosChanged calls, with their single int argument, to
                // this handler and ignores every other event.
                sinkHelper.m_OnCursorPosChangedDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnCursorPosChanged(_DCCEditorEvents_OnCursorPosChangedEventHandler handler)
        {
            lock (this)
            {
                // Returns without effect when no helper of any kind is registered.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // Only the cursor-position delegate is compared. A handler equal to one
                    // registered for another event isn't removed here, and an unmatched handler
                    // leaves the list and connection untouched.
                    if ((sinkHelper.m_OnCursorPosChangedDelegate != null) &&
                        (sinkHelper.m_OnCursorPosChangedDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // Example: with one OnCursorPosChanged helper and nothing else, the count
                        // is 1, so after Unadvise the connection point is released and the list
                        // dropped.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        // Leaving right after the removal is what keeps the stale loop bound and
                        // indexes from being used on the shortened list.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnChanged(_DCCEditorEvents_OnChangedEventHandler handler)
        {
            // The lock makes concurrent subscribers each get their own helper and cookie without
            // racing on Init.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                // The server may call the new sink as soon as Advise registers it.
                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // OnChanged carries no arguments, so the helper simply invokes this handler.
                sinkHelper.m_OnChangedDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnChanged(_DCCEditorEvents_OnChangedEventHandler handler)
        {
            lock (this)
            {
                // A null list also covers a remove for OnChanged after some other event's last
                // removal tore everything down.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // A removed helper's delegate field isn't cleared, but the helper is out of
                    // the list and its connection is unadvised.
                    if ((sinkHelper.m_OnChangedDelegate != null) &&
                        (sinkHelper.m_OnChangedDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // The decision counts helpers for every event, not just OnChanged ones, so
                        // the connection point stays open while any other handler is registered.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnLButtonDown(_DCCEditorEvents_OnLButtonDownEventHandler handler)
        {
            // Each call costs one Advise on the server, so subscribing many handlers makes many
            // connections.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // The helper forwards the argument-less OnLButtonDown call here and does nothing
                // for other events.
                sinkHelper.m_OnLButtonDownDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnLButtonDown(_DCCEditorEvents_OnLButtonDownEventHandler handler)
        {
            lock (this)
            {
                // Nothing to undo when the list has been released or never created.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // Handlers registered for other events are skipped here even if they wrap the
                    // same method.
                    if ((sinkHelper.m_OnLButtonDownDelegate != null) &&
                        (sinkHelper.m_OnLButtonDownDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // When other helpers remain, only this cookie's connection is ended and
                        // the shared connection point stays.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnRefreshContentRequest(_DCCEditorEvents_OnRefreshContentRequestEventHandler handler)
        {
            // Same lazy Init and per-handler Advise as the other add methods.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // OnRefreshContentRequest takes no arguments, so the helper invokes this delegate
                // directly.
                sinkHelper.m_OnRefreshContentRequestDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnRefreshContentRequest(_DCCEditorEvents_OnRefreshContentRequestEventHandler handler)
        {
            lock (this)
            {
                // Early return when nothing is connected.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // The first helper with an equal OnRefreshContentRequest delegate is the one
                    // removed; later duplicates need further remove calls.
                    if ((sinkHelper.m_OnRefreshContentRequestDelegate != null) &&
                        (sinkHelper.m_OnRefreshContentRequestDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // Example: with the list [OnRefreshContentRequest helper, OnF6Key helper],
                        // the count is 2, so the connection point is kept for the OnF6Key handler.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_BeforeChange(_DCCEditorEvents_BeforeChangeEventHandler handler)
        {
            // Adds a BeforeChange subscriber the same way as every other event kind.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // BeforeChange passes a bool by reference. The helper hands that reference to this
                // delegate, so the handler can set the value the caller sees.
                sinkHelper.m_BeforeChangeDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_BeforeChange(_DCCEditorEvents_BeforeChangeEventHandler handler)
        {
            lock (this)
            {
                // No list means no registered helpers, so removal is a no-op.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // Matches on the BeforeChange delegate only, and uses delegate equality rather
                    // than reference identity.
                    if ((sinkHelper.m_BeforeChangeDelegate != null) &&
                        (sinkHelper.m_BeforeChangeDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // The server side stops calling this helper once Unadvise has run. The
                        // connection point itself is released only when no helper of any kind
                        // remains.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_BeforeDrop(_DCCEditorEvents_BeforeDropEventHandler handler)
        {
            // Lock, lazy Init, Advise, then store cookie and delegate, in that order.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // BeforeDrop passes a string and an object by reference, and the helper hands both
                // references to this handler.
                sinkHelper.m_BeforeDropDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_BeforeDrop(_DCCEditorEvents_BeforeDropEventHandler handler)
        {
            lock (this)
            {
                // Returns immediately if nothing was ever connected or everything was released.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // Only the BeforeDrop field is compared, so helpers for other events are left
                    // in place.
                    if ((sinkHelper.m_BeforeDropDelegate != null) &&
                        (sinkHelper.m_BeforeDropDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // Example: a lone BeforeDrop helper gives count 1, so removing it also
                        // releases the connection point and clears the list.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnDragStart(_DCCEditorEvents_OnDragStartEventHandler handler)
        {
            // Each subscription is its own helper and connection.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // The handler receives the two int arguments of the OnDragStart call unchanged.
                sinkHelper.m_OnDragStartDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnDragStart(_DCCEditorEvents_OnDragStartEventHandler handler)
        {
            lock (this)
            {
                // A null list means nothing is left to unadvise.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // Removes at most one helper per call, the first whose OnDragStart delegate
                    // equals the given handler.
                    if ((sinkHelper.m_OnDragStartDelegate != null) &&
                        (sinkHelper.m_OnDragStartDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // Any helpers still in the list for other events keep the connection point
                        // alive.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnUndoBufferChanged(_DCCEditorEvents_OnUndoBufferChangedEventHandler handler)
        {
            // Subscribes an OnUndoBufferChanged handler through a new helper and connection.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // This argument-less event is forwarded by the helper straight to the handler.
                sinkHelper.m_OnUndoBufferChangedDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnUndoBufferChanged(_DCCEditorEvents_OnUndoBufferChangedEventHandler handler)
        {
            lock (this)
            {
                // Guards against removing when the list is null.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // If no helper matches, the loop ends without changes and the connection stays
                    // open.
                    if ((sinkHelper.m_OnUndoBufferChangedDelegate != null) &&
                        (sinkHelper.m_OnUndoBufferChangedDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the source to register a sink for the event.</summary>
        public void add_OnF6Key(_DCCEditorEvents_OnF6KeyEventHandler handler)
        {
            // Last of the ten add methods; they differ only in the delegate field they fill.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _DCCEditorEvents_SinkHelper sinkHelper = new _DCCEditorEvents_SinkHelper();

                int pdwCookie = 0;

                m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);

                sinkHelper.m_dwCookie = pdwCookie;

                // OnF6Key takes no arguments, and the helper forwards it here.
                sinkHelper.m_OnF6KeyDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Called by the source to un-register a sink for the event.</summary>
        public void remove_OnF6Key(_DCCEditorEvents_OnF6KeyEventHandler handler)
        {
            lock (this)
            {
                // Returns early when no list exists.
                if (m_aEventSinkHelpers == null)
                    return;

                System.Int32 dwEventSinkHelperCount =
                    m_aEventSinkHelpers.Count;

                for (System.Int32 dwEventSinkHelperIndex = 0;
                    dwEventSinkHelperIndex < dwEventSinkHelperCount;
                    dwEventSinkHelperIndex++)
                {
                    _DCCEditorEvents_SinkHelper sinkHelper =
                        (_DCCEditorEvents_SinkHelper)m_aEventSinkHelpers[dwEventSinkHelperIndex];

                    // Only the F6 key delegate is compared.
                    if ((sinkHelper.m_OnF6KeyDelegate != null) &&
                        (sinkHelper.m_OnF6KeyDelegate.Equals(handler) == true))
                    {
                        // Remove the helper
                        m_aEventSinkHelpers.RemoveAt(dwEventSinkHelperIndex);
                        // Unsink the connection
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

                        // Example: with the list [OnF6Key helper] only, the count is 1, so after
                        // Unadvise the connection point is released and the next add runs Init
                        // again.
                        if (dwEventSinkHelperCount <= 1)
                        {
                            // It was the last remaining sink, release the connection point
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The constructor connects nothing; the connection point is looked up only on the first
        /// add.
        /// </summary>
        public _DCCEditorEvents_EventProvider(object container)
        {
            // The cast queries the object for IConnectionPointContainer and throws
            // InvalidCastException if it doesn't support it.
            m_ConnectionPointContainer =
                (COMTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Dispose only suppresses finalization. Registered helpers and the connection point are
        /// left as they are, so handlers stay connected until they are removed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
