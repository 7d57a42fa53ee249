/*
 * Bridges COM connection-point events to .NET delegates. For each outgoing event interface, a sink
 * helper class implements that interface and forwards each incoming call to the single delegate it
 * holds. An event provider wraps an IConnectionPointContainer and looks up the connection point
 * only when the first handler is added. Every handler added gets its own sink helper, which is
 * advised on the connection point and kept in a list together with its cookie. Removing a handler
 * unadvises the first helper holding an equal delegate; when that helper was the last one, the
 * provider releases the connection point, and the next add looks it up again. All add and remove
 * accessors lock on the provider instance, so the helper list, the connection point and the
 * cookies change together under one lock.
 */
namespace CCPROJECTLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM sees this object only
    /// through the page event interface it implements. FHidden keeps the type out of type-library
    /// browsers. A provider advises one instance per handler, and each instance fills only one of
    /// the delegate fields below.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ICCPagesEvents_SinkHelper : _ICCPagesEvents
    {
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise for this helper. The provider keeps it so
        /// that Unadvise can disconnect exactly this sink. It stays 0 until the provider writes it
        /// right after advising.
        /// </summary>
        public int m_dwCookie = 0;
        /// <summary>
        /// Each delegate field starts null, and the provider sets just one of them. Because every
        /// advised helper receives every event of the interface, a call on a method whose delegate
        /// is null does nothing, or returns false.
        /// </summary>
        public _ICCPagesEvents_OnPageCloseEventHandler m_OnPageCloseDelegate = null;
        public _ICCPagesEvents_OnPageNewEventHandler m_OnPageNewDelegate = null;
        public _ICCPagesEvents_OnPageNewSilentEventHandler m_OnPageNewSilentDelegate = null;
        public _ICCPagesEvents_OnPageOpenEventHandler m_OnPageOpenDelegate = null;

        /// <summary>
        /// Internal, so sink helpers are created only inside this assembly, by the providers, which
        /// advise them and wire their delegates.
        /// </summary>
        internal _ICCPagesEvents_SinkHelper()
        {
        }

        /// <summary>
        /// A bool-returning event. With no close handler on this helper, it returns false without
        /// calling anything; otherwise it passes the argument through and returns whatever the
        /// handler decides.
        /// </summary>
        public bool OnPageClose(object a)
        {
            return ((this.m_OnPageCloseDelegate != null) && this.m_OnPageCloseDelegate(a));
        }

        /// <summary>
        /// Forwards the page-new event only when this helper was created for an OnPageNew handler.
        /// Helpers created for the other page events receive the same call and ignore it.
        /// </summary>
        public void OnPageNew(object a)
        {
            if (this.m_OnPageNewDelegate != null)
            {
                this.m_OnPageNewDelegate(a);
            }
        }

        public void OnPageNewSilent(object a)
        {
            if (this.m_OnPageNewSilentDelegate != null)
            {
                this.m_OnPageNewSilentDelegate(a);
            }
        }

        public void OnPageOpen(object a)
        {
            if (this.m_OnPageOpenDelegate != null)
            {
                this.m_OnPageOpenDelegate(a);
            }
        }
    }

    /// <summary>
    /// Implements the page event interface's .NET events on top of one COM connection point. Each
    /// event's add and remove accessor follows the same pattern and differs only in which delegate
    /// field of the sink helper it sets or compares. Helpers for all four events share one list and
    /// one connection point.
    /// </summary>
    internal sealed class _ICCPagesEvents_EventProvider : _ICCPagesEvents_Event, IDisposable
    {
        /// <summary>
        /// Sink helpers currently advised, in the order their handlers were added. It is null until
        /// the first add runs Init, and it is set back to null when the last helper is removed. The
        /// remove accessors test this field for null to tell whether anything is connected.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Source object cast once in the constructor. It is kept for the provider's whole life, so
        /// that Init can look up the connection point again after a full teardown.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Null means not connected. It is set by Init on the first add, and released and nulled
        /// when the last helper is removed; every add checks it to decide whether to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// The argument must implement IConnectionPointContainer; otherwise the cast throws
        /// InvalidCastException here. No connection point is looked up yet, so building a provider
        /// does not contact the event source.
        /// </summary>
        public _ICCPagesEvents_EventProvider(object a)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) a;
        }

        /// <summary>
        /// Adding a handler: under the lock, connect if needed, create a fresh helper, advise it,
        /// record the cookie and the delegate, and store the helper. Adding the same delegate twice
        /// advises two helpers, so the handler runs twice per event until it is removed twice.
        /// </summary>
        public event _ICCPagesEvents_OnPageCloseEventHandler OnPageClose
        {
            add
            {
                // Locks on the provider itself. The add and remove accessors of all four events
                // therefore serialise against each other, because they share the helper list and
                // the connection point.
                Monitor.Enter(this);
                try
                {
                    // The first add, or the first add after the last remove, has no connection
                    // point yet. Init finds it and creates an empty helper list before the helper
                    // is advised.
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    // A new helper per handler, so each handler has its own cookie and can be
                    // unadvised on its own, without disturbing other handlers.
                    _ICCPagesEvents_SinkHelper helper = new _ICCPagesEvents_SinkHelper();
                    int cookie = 0;
                    // Advise hands the helper to the COM source and returns its cookie. If Advise
                    // throws, the helper is never stored, and the finally block still releases the
                    // lock.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    // The delegate is assigned only after Advise returns. An event that arrives in
                    // between reaches a helper whose delegate is still null, and is ignored.
                    helper.m_dwCookie = cookie;
                    helper.m_OnPageCloseDelegate = value;
                    // Stored so that remove can find the helper by delegate and read its cookie
                    // for Unadvise.
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // Null when nothing was ever added or everything was removed; removing a
                    // handler then does nothing and raises no error.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // Count is taken before any removal. It is both the loop bound and the
                        // test for whether the helper about to be removed is the last one.
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            // Linear scan from the front. It stops at the first helper whose
                            // delegate for this event equals the handler, so one remove call
                            // undoes only one add of a duplicated handler.
                            while (true)
                            {
                                _ICCPagesEvents_SinkHelper box = (_ICCPagesEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                // Delegate.Equals compares target and method, so a different
                                // delegate instance built from the same method and target also
                                // matches. Helpers created for other events have a null field here
                                // and are skipped.
                                if ((box.m_OnPageCloseDelegate != null) && box.m_OnPageCloseDelegate.Equals(value))
                                {
                                    // The helper leaves the list before Unadvise. The break just
                                    // below means the shifted indexes are never read again.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    // Uses the count from before the removal: a value of 1 means
                                    // the list is now empty. For example, with two handlers added,
                                    // the first remove leaves one helper connected; the second
                                    // finds count 1 and tears down the connection point and the
                                    // list.
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                // No helper matched after checking all count entries. The handler
                                // is silently ignored, and the connection point and list stay as
                                // they were.
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same add and remove pattern as OnPageClose, but it sets and compares the helper's
        /// OnPageNew delegate. It shares the helper list and connection point with the other page
        /// events.
        /// </summary>
        public event _ICCPagesEvents_OnPageNewEventHandler OnPageNew
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCPagesEvents_SinkHelper helper = new _ICCPagesEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnPageNewDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCPagesEvents_SinkHelper box = (_ICCPagesEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_OnPageNewDelegate != null) && box.m_OnPageNewDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern again, tied to the helper's OnPageNewSilent delegate. Its helpers also
        /// receive OnPageClose, OnPageNew and OnPageOpen calls and ignore them.
        /// </summary>
        public event _ICCPagesEvents_OnPageNewSilentEventHandler OnPageNewSilent
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCPagesEvents_SinkHelper helper = new _ICCPagesEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnPageNewSilentDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCPagesEvents_SinkHelper box = (_ICCPagesEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_OnPageNewSilentDelegate != null) && box.m_OnPageNewSilentDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern, tied to the helper's OnPageOpen delegate. Removing the last helper of any
        /// page event drops the shared connection point, even if it was added for a different
        /// event.
        /// </summary>
        public event _ICCPagesEvents_OnPageOpenEventHandler OnPageOpen
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCPagesEvents_SinkHelper helper = new _ICCPagesEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OnPageOpenDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCPagesEvents_SinkHelper box = (_ICCPagesEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_OnPageOpenDelegate != null) && box.m_OnPageOpenDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Called only from add accessors while the lock is held and m_ConnectionPoint is null. It
        /// finds the connection point for the page event interface and starts a fresh, empty helper
        /// list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pCP = null;
            // Interface ID of the outgoing interface whose connection point is requested. It must
            // match the interface the sink helpers implement, or Advise will not accept them.
            Guid gUID = new Guid("17f94b89-9a75-44ae-a66d-3ab843cdaaa4");
            this.m_ConnectionPointContainer.FindConnectionPoint(ref gUID, out pCP);
            this.m_ConnectionPoint = (IConnectionPoint) pCP;
            // A new list replaces any old one, so helpers from before a full teardown are never
            // mixed with new ones.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Only suppresses finalisation. Sinks advised earlier stay connected until their handlers
        /// are removed through the remove accessors.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink for the project event interface, built the same way as the page sink: one instance per
    /// handler, only one delegate field filled, COM sees only the implemented interface. Methods
    /// with no handler return without action, and the bool-returning ones return false.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ICCProjectEvents_SinkHelper : _ICCProjectEvents
    {
        /// <summary>
        /// Cookie from Advise, written by the project event provider and read back when the handler
        /// is removed, to unadvise this helper.
        /// </summary>
        public int m_dwCookie = 0;
        public _ICCProjectEvents_closeCodeFilesEventHandler m_closeCodeFilesDelegate = null;
        public _ICCProjectEvents_GetActivePageEventHandler m_GetActivePageDelegate = null;
        public _ICCProjectEvents_CCObjectChangedEventHandler m_CCObjectChangedDelegate = null;
        public _ICCProjectEvents_ObjectChangedEventHandler m_ObjectChangedDelegate = null;
        public _ICCProjectEvents_ObjectStateChangedEventHandler m_ObjectStateChangedDelegate = null;
        public _ICCProjectEvents_openCodeFilesEventHandler m_openCodeFilesDelegate = null;
        public _ICCProjectEvents_ProjectGeneratingEventHandler m_ProjectGeneratingDelegate = null;
        public _ICCProjectEvents_UpdateObjectEventHandler m_UpdateObjectDelegate = null;

        /// <summary>
        /// Created only by the project event provider in this assembly, which advises the helper
        /// and then sets one delegate field.
        /// </summary>
        internal _ICCProjectEvents_SinkHelper()
        {
        }

        /// <summary>
        /// Passes all three arguments, including the ObjectChangeType value, to the handler
        /// unchanged. Helpers created for other project events ignore the call.
        /// </summary>
        public void CCObjectChanged(object a, object b, ObjectChangeType c)
        {
            if (this.m_CCObjectChangedDelegate != null)
            {
                this.m_CCObjectChangedDelegate(a, b, c);
            }
        }

        public void closeCodeFiles()
        {
            if (this.m_closeCodeFilesDelegate != null)
            {
                this.m_closeCodeFilesDelegate();
            }
        }

        /// <summary>
        /// Both values are out, as in the native interface and the handler, so a handler must
        /// assign both. With no handler, they come back null and false and the method returns false.
        /// </summary>
        public bool GetActivePage(out object a, out bool b)
        {
            a = null;
            b = false;
            return ((this.m_GetActivePageDelegate != null) && this.m_GetActivePageDelegate(out a, out b));
        }

        /// <summary>
        /// The ChangeLevel enum crosses COM as a 4-byte integer (I4) and is handed to the handler
        /// as the enum.
        /// </summary>
        public void ObjectChanged([MarshalAs(UnmanagedType.I4), In] ChangeLevel a)
        {
            if (this.m_ObjectChangedDelegate != null)
            {
                this.m_ObjectChangedDelegate(a);
            }
        }

        /// <summary>
        /// Both ObjectState values are marshalled as 4-byte integers. Without a handler the result
        /// is false; otherwise the handler's own answer goes back to the COM source.
        /// </summary>
        public bool ObjectStateChanged([MarshalAs(UnmanagedType.I4), In] ObjectState a, [MarshalAs(UnmanagedType.I4), In] ObjectState b)
        {
            return ((this.m_ObjectStateChangedDelegate != null) && this.m_ObjectStateChangedDelegate(a, b));
        }

        public void openCodeFiles()
        {
            if (this.m_openCodeFilesDelegate != null)
            {
                this.m_openCodeFilesDelegate();
            }
        }

        /// <summary>
        /// The argument is marshalled as an IDispatch interface pointer and reaches the handler as
        /// a plain object.
        /// </summary>
        public void ProjectGenerating([MarshalAs(UnmanagedType.IDispatch, SafeArraySubType=VarEnum.VT_EMPTY), In] object a)
        {
            if (this.m_ProjectGeneratingDelegate != null)
            {
                this.m_ProjectGeneratingDelegate(a);
            }
        }

        /// <summary>
        /// Returns false when this helper has no UpdateObject handler, which covers every helper
        /// created for the other project events.
        /// </summary>
        public bool UpdateObject([In, MarshalAs(UnmanagedType.I4)] ChangeLevel a)
        {
            return ((this.m_UpdateObjectDelegate != null) && this.m_UpdateObjectDelegate(a));
        }
    }

    /// <summary>
    /// Project event counterpart of the page event provider. It has eight events built on the same
    /// lock, lazy Init, per-handler helper and cookie pattern, all sharing one helper list and one
    /// connection point.
    /// </summary>
    internal sealed class _ICCProjectEvents_EventProvider : _ICCProjectEvents_Event, IDisposable
    {
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPointContainer m_ConnectionPointContainer;
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Casting here fails immediately when the source object is not a connection-point
        /// container. The connection point itself is found only on the first add.
        /// </summary>
        public _ICCProjectEvents_EventProvider(object a)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) a;
        }

        /// <summary>
        /// Add advises a new helper holding the closeCodeFiles delegate. Remove unadvises the first
        /// helper whose closeCodeFiles delegate equals the handler, and releases the connection
        /// point when that helper was the only one left.
        /// </summary>
        public event _ICCProjectEvents_closeCodeFilesEventHandler closeCodeFiles
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_closeCodeFilesDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_closeCodeFilesDelegate != null) && box.m_closeCodeFilesDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern for GetActivePage. The helper's GetActivePage method sets its out values
        /// even when it has no handler, so helpers for other events still answer with null and
        /// false.
        /// </summary>
        public event _ICCProjectEvents_GetActivePageEventHandler GetActivePage
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_GetActivePageDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_GetActivePageDelegate != null) && box.m_GetActivePageDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern, tied to the helper's CCObjectChanged delegate, which receives all three
        /// event arguments.
        /// </summary>
        public event _ICCProjectEvents_CCObjectChangedEventHandler CCObjectChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_CCObjectChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_CCObjectChangedDelegate != null) && box.m_CCObjectChangedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern, tied to the ObjectChanged delegate. A handler that was never added is
        /// ignored on remove.
        /// </summary>
        public event _ICCProjectEvents_ObjectChangedEventHandler ObjectChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_ObjectChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_ObjectChangedDelegate != null) && box.m_ObjectChangedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern, tied to the ObjectStateChanged delegate, whose bool result goes back to
        /// the source through the helper.
        /// </summary>
        public event _ICCProjectEvents_ObjectStateChangedEventHandler ObjectStateChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_ObjectStateChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_ObjectStateChangedDelegate != null) && box.m_ObjectStateChangedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern, tied to the openCodeFiles delegate. The event has no arguments, so the
        /// helper just calls the handler.
        /// </summary>
        public event _ICCProjectEvents_openCodeFilesEventHandler openCodeFiles
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_openCodeFilesDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_openCodeFilesDelegate != null) && box.m_openCodeFilesDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern, tied to the ProjectGenerating delegate. Duplicate adds need matching
        /// duplicate removes.
        /// </summary>
        public event _ICCProjectEvents_ProjectGeneratingEventHandler ProjectGenerating
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_ProjectGeneratingDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_ProjectGeneratingDelegate != null) && box.m_ProjectGeneratingDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same pattern, tied to the UpdateObject delegate. Removing the last project helper,
        /// whatever its event, releases the shared connection point.
        /// </summary>
        public event _ICCProjectEvents_UpdateObjectEventHandler UpdateObject
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _ICCProjectEvents_SinkHelper helper = new _ICCProjectEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_UpdateObjectDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            while (true)
                            {
                                _ICCProjectEvents_SinkHelper box = (_ICCProjectEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                                if ((box.m_UpdateObjectDelegate != null) && box.m_UpdateObjectDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(box.m_dwCookie);
                                    if (count <= 1)
                                    {
                                        Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                        this.m_ConnectionPoint = null;
                                        this.m_aEventSinkHelpers = null;
                                    }
                                    break;
                                }
                                index++;
                                if (index >= count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Runs under the lock, and only when no connection point is held. It asks the container
        /// for the project event interface's connection point and resets the helper list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pCP = null;
            // Interface ID of the project event interface. The sink helpers advised on the
            // resulting connection point implement that interface.
            Guid gUID = new Guid("621f69c6-6eee-4121-9a55-ddbd5f29dccb");
            this.m_ConnectionPointContainer.FindConnectionPoint(ref gUID, out pCP);
            this.m_ConnectionPoint = (IConnectionPoint) pCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Does nothing beyond suppressing finalisation. Disconnecting goes through removing each
        /// handler.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Sink for the resources event interface, with the same per-instance, single-delegate design
    /// as the other sinks. OnAdd and OnRemove each forward an ICCSFile to their own delegate when
    /// it is set.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IResourcesEvents_SinkHelper : IResourcesEvents
    {
        /// <summary>
        /// Cookie slot for Advise and Unadvise. This class only stores it and never reads it.
        /// </summary>
        public int m_dwCookie = 0;
        public IResourcesEvents_OnAddEventHandler m_OnAddDelegate = null;
        public IResourcesEvents_OnRemoveEventHandler m_OnRemoveDelegate = null;

        internal IResourcesEvents_SinkHelper()
        {
        }

        /// <summary>
        /// Passes the ICCSFile argument straight to the add handler, and does nothing when this
        /// helper was created for OnRemove.
        /// </summary>
        public void OnAdd(ICCSFile a)
        {
            if (this.m_OnAddDelegate != null)
            {
                this.m_OnAddDelegate(a);
            }
        }

        /// <summary>
        /// Passes the ICCSFile argument to the remove handler only when one is set; otherwise the
        /// call is ignored.
        /// </summary>
        public void OnRemove(ICCSFile a)
        {
            if (this.m_OnRemoveDelegate != null)
            {
                this.m_OnRemoveDelegate(a);
            }
        }
    }
}
