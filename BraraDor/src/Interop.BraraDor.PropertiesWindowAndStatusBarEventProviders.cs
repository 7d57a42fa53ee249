/*
 * Bridges two COM event interfaces, the properties window events and the status bar events, to
 * .NET delegates. For each interface, a sink helper implements the COM methods and forwards each
 * call to the one delegate it holds, and an event provider attaches and detaches those sinks.
 * Adding a handler locks the provider, creates the connection point on first use through Init,
 * advises a new sink holding only that handler, and records it in a list. Removing a handler finds
 * the first sink whose delegate matches and unadvises it. When that sink was the last one in the
 * list, the connection point is released, so the next add starts over with Init.
 */
namespace BraraDor
{
    using System;

    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IPropertiesWindowEvents_SinkHelper : _IPropertiesWindowEvents
    {

        /// <summary>
        /// Each delegate field is called by the method of the same event; the provider sets exactly
        /// one of them per sink, leaving the rest null.
        /// </summary>
        public _IPropertiesWindowEvents_ShowPropertiesEventHandler m_ShowPropertiesDelegate;

        public _IPropertiesWindowEvents_ShowEventHandler m_ShowDelegate;

        public _IPropertiesWindowEvents_PutModeEventHandler m_PutModeDelegate;

        public _IPropertiesWindowEvents_GetModeEventHandler m_GetModeDelegate;

        public _IPropertiesWindowEvents_RefreshEventHandler m_RefreshDelegate;

        /// <summary>
        /// Cookie returned by Advise; the provider passes it to Unadvise to detach this one sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// propertyObject, value and show go to the delegate unchanged; with no delegate, the call
        /// returns without doing anything.
        /// </summary>
        public void ShowProperties(PropertyObject propertyObject, object value, bool show)
        {
            if ((this.m_ShowPropertiesDelegate != null))
            {
                this.m_ShowPropertiesDelegate(propertyObject, value, show);
            }
        }

        public void Show(bool show)
        {
            if ((this.m_ShowDelegate != null))
            {
                this.m_ShowDelegate(show);
            }
        }

        public void PutMode(PropertyModeType mode)
        {
            if ((this.m_PutModeDelegate != null))
            {
                this.m_PutModeDelegate(mode);
            }
        }

        /// <summary>
        /// mode is passed by reference so the delegate can write the answer back to the COM caller;
        /// when no delegate is set, mode goes back holding whatever the caller passed in.
        /// </summary>
        public void GetMode(ref PropertyModeType mode)
        {
            if ((this.m_GetModeDelegate != null))
            {
                this.m_GetModeDelegate(ref mode);
            }
        }

        public void Refresh(int value)
        {
            if ((this.m_RefreshDelegate != null))
            {
                this.m_RefreshDelegate(value);
            }
        }

        /// <summary>
        /// All delegates start null; the provider sets the cookie and one delegate only after
        /// Advise has returned.
        /// </summary>
        internal _IPropertiesWindowEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ShowPropertiesDelegate = null;
            this.m_ShowDelegate = null;
            this.m_PutModeDelegate = null;
            this.m_GetModeDelegate = null;
            this.m_RefreshDelegate = null;
        }
    }


    sealed partial class _IPropertiesWindowEvents_EventProvider : _IPropertiesWindowEvents_Event, System.IDisposable
    {

        /// <summary>
        /// Source object cast at construction; only Init uses it, to look up the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds the sinks for every event of this provider in one list, in the order they were
        /// added; it is null before the first add and again after the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Connection point for the properties window events interface; null means not yet set up
        /// or already released, and each add_ method checks it to decide whether to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the events interface given by the byte-array interface
        /// ID and starts a fresh, empty sink list. Callers invoke it under the provider's lock and
        /// only while m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            System.Guid tmpIID = new System.Guid(new byte[] {
                        200,
                        8,
                        216,
                        246,
                        113,
                        208,
                        157,
                        72,
                        158,
                        194,
                        184,
                        118,
                        65,
                        9,
                        233,
                        66});
            // If the source has no connection point for this ID, the call throws,
            // m_ConnectionPoint stays null, and the next add tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call advises a separate sink, even for a handler that is already attached, so
        /// adding the same handler twice makes it run twice per event and needs two removals.
        /// </summary>
        public void add_ShowProperties(_IPropertiesWindowEvents_ShowPropertiesEventHandler handler)
        {
            // Locks on the provider itself so the add_ and remove_ methods run one at a time
            // against the shared list and connection point.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = new _IPropertiesWindowEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise registers the sink with the COM source and returns the cookie; if it
                // throws, the sink is not added to the list and the finally block still releases
                // the lock.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ShowPropertiesDelegate = handler;
                // The remove_ methods search this list, so this entry is how the sink is later
                // found and unadvised.
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes at most one sink: the first in add order whose ShowProperties delegate equals
        /// handler. Delegate.Equals compares target and method, so a different delegate instance
        /// for the same method and object still matches. An unknown handler, or a provider with no
        /// list, leaves everything unchanged.
        /// </summary>
        public void remove_ShowProperties(_IPropertiesWindowEvents_ShowPropertiesEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    // tmpCount is the size of the whole shared list before removal, counting sinks
                    // of every event, not just ShowProperties.
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                    {
                        _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = ((_IPropertiesWindowEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_ShowPropertiesDelegate != null)
                                    && (tmpSinkHelper.m_ShowPropertiesDelegate.Equals(handler) != false)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // For example, with a ShowProperties sink and a Refresh sink attached,
                            // tmpCount is 2, so removing the ShowProperties sink stops here and
                            // the connection point stays for Refresh. With only one sink, tmpCount
                            // is 1 and the lines below tear the connection down.
                            if ((tmpCount > 1))
                            {
                                break;
                            }
                            // Releasing the connection point and nulling both fields returns the
                            // provider to its starting state, so the next add_ call runs Init
                            // again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Attaches a Show handler through its own new sink; that sink's other delegate fields stay
        /// null, so it forwards only Show calls.
        /// </summary>
        public void add_Show(_IPropertiesWindowEvents_ShowEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = new _IPropertiesWindowEvents_SinkHelper();
                int tmpCookie = 0;
                // The cookie is copied into the sink right after Advise so the matching
                // remove_Show can pass it to Unadvise.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ShowDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Checks only the Show field of each sink, so sinks attached for other events are skipped
        /// even though they share the list.
        /// </summary>
        public void remove_Show(_IPropertiesWindowEvents_ShowEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                    {
                        _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = ((_IPropertiesWindowEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_ShowDelegate != null)
                                    && (tmpSinkHelper.m_ShowDelegate.Equals(handler) != false)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            // Unadvise uses the cookie stored when this sink was advised; the
                            // entry was taken out of the list first, so it is gone even if
                            // Unadvise throws.
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Attaches a PutMode handler; the first add on a fresh or fully emptied provider is the
        /// one that calls Init.
        /// </summary>
        public void add_PutMode(_IPropertiesWindowEvents_PutModeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = new _IPropertiesWindowEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_PutModeDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Detaches the first sink whose PutMode delegate equals handler, releasing the connection
        /// point when it was the only sink left.
        /// </summary>
        public void remove_PutMode(_IPropertiesWindowEvents_PutModeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                    {
                        _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = ((_IPropertiesWindowEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_PutModeDelegate != null)
                                    && (tmpSinkHelper.m_PutModeDelegate.Equals(handler) != false)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // The loop breaks right after a match because RemoveAt shifted later
                            // entries down, while tmpCount and tmpIndex still describe the old
                            // list.
                            if ((tmpCount > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Attaches a GetMode handler; because GetMode passes mode by reference, the handler's
        /// assignment is what the COM caller reads back.
        /// </summary>
        public void add_GetMode(_IPropertiesWindowEvents_GetModeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = new _IPropertiesWindowEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_GetModeDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Detaches one GetMode sink; a handler attached twice needs two calls to detach fully.
        /// </summary>
        public void remove_GetMode(_IPropertiesWindowEvents_GetModeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                    {
                        _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = ((_IPropertiesWindowEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_GetModeDelegate != null)
                                    && (tmpSinkHelper.m_GetModeDelegate.Equals(handler) != false)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // With the list set to null, the guard at the top of every remove_
                            // method skips all work until an add_ call runs Init.
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Attaches a Refresh handler, which receives the int argument of each Refresh call.
        /// </summary>
        public void add_Refresh(_IPropertiesWindowEvents_RefreshEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = new _IPropertiesWindowEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_RefreshDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Detaches the first matching Refresh sink; if none matches, the loop ends without
        /// changing the list or the connection.
        /// </summary>
        public void remove_Refresh(_IPropertiesWindowEvents_RefreshEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                    {
                        _IPropertiesWindowEvents_SinkHelper tmpSinkHelper = ((_IPropertiesWindowEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_RefreshDelegate != null)
                                    && (tmpSinkHelper.m_RefreshDelegate.Equals(handler) != false)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Keeps obj0 as an IConnectionPointContainer and connects nothing; the cast throws
        /// InvalidCastException if obj0 does not implement that interface.
        /// </summary>
        public _IPropertiesWindowEvents_EventProvider(object obj0)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(obj0));
        }

        /// <summary>
        /// Cleanup is defined outside this file; it is called directly here, then finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            System.GC.SuppressFinalize(this);
        }
    }


    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IStatusBarEvents_SinkHelper : _IStatusBarEvents
    {

        /// <summary>
        /// Called by SetData; the provider sets it once per sink, after Advise.
        /// </summary>
        public _IStatusBarEvents_SetDataEventHandler m_SetDataDelegate;

        /// <summary>
        /// Cookie from Advise, used by remove_SetData to detach this sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// index and data go to the delegate unchanged; the call is dropped when no delegate is
        /// set.
        /// </summary>
        public void SetData(int index, object data)
        {
            if ((this.m_SetDataDelegate != null))
            {
                this.m_SetDataDelegate(index, data);
            }
        }

        internal _IStatusBarEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_SetDataDelegate = null;
        }
    }


    sealed partial class _IStatusBarEvents_EventProvider : _IStatusBarEvents_Event, System.IDisposable
    {

        /// <summary>
        /// Status bar source cast at construction and read only by Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// SetData sinks in add order; null before the first add and after the last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Does the same lookup as the properties provider's Init, but with the status bar events
        /// interface ID, and assigns a new empty list.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            System.Guid tmpIID = new System.Guid(new byte[] {
                        138,
                        140,
                        223,
                        146,
                        217,
                        181,
                        63,
                        66,
                        178,
                        118,
                        102,
                        11,
                        111,
                        6,
                        136,
                        20});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Creates and advises one sink per call under the provider lock, calling Init first when
        /// no connection point is held.
        /// </summary>
        public void add_SetData(_IStatusBarEvents_SetDataEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _IStatusBarEvents_SinkHelper tmpSinkHelper = new _IStatusBarEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_SetDataDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only one event exists here, so tmpCount counts only SetData sinks. Removing the last one
        /// releases the connection point, and the next add_SetData reconnects through Init.
        /// </summary>
        public void remove_SetData(_IStatusBarEvents_SetDataEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1))
                    {
                        _IStatusBarEvents_SinkHelper tmpSinkHelper = ((_IStatusBarEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if (((tmpSinkHelper.m_SetDataDelegate != null)
                                    && (tmpSinkHelper.m_SetDataDelegate.Equals(handler) != false)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1))
                            {
                                break;
                            }
                            // Decrements the runtime callable wrapper's reference count for the
                            // connection point before the field is cleared.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the source as a connection-point container; no COM call happens until the first
        /// add_SetData.
        /// </summary>
        public _IStatusBarEvents_EventProvider(object obj0)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(obj0));
        }

        /// <summary>
        /// Runs Cleanup, then asks the garbage collector not to call this object's finalizer.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            System.GC.SuppressFinalize(this);
        }
    }
}
