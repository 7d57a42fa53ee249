#pragma warning disable CS1591

namespace BraraDor
{
    using System.Runtime.InteropServices;

    //Sink that receives the source interface's calls from the COM object
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ICCSDiagramFileEvents_SinkHelper : _ICCSDiagramFileEvents
    {
        /// <summary>
        /// Holds the cookie from Advise for this sink. It stays 0 until a connection is made.
        /// </summary>
        public int m_dwCookie;

        internal _ICCSDiagramFileEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }

    //Connects .NET handlers to the events of the CCSDiagram COM object
    internal sealed partial class _ICCSDiagramFileEvents_EventProvider : _ICCSDiagramFileEvents_Event, System.IDisposable
    {
        //Connection point container of the COM object
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        //Sink helpers of the connected handlers
        System.Collections.ArrayList m_aEventSinkHelpers;

        //Connection point of the source interface
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        //Initialize local variables
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;

            //IID of the source interface
            System.Guid g = new System.Guid(new byte[] {
                210,
                15,
                148,
                126,
                176,
                236,
                128,
                64,
                170,
                148,
                107,
                23,
                25,
                209,
                79,
                83 });

            //Get the connection point of the source interface
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tempConnectionPoint);

            // FindConnectionPoint returns its result through an out parameter, so the value is
            // copied from the temporary into the field that add and remove check.
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tempConnectionPoint;

            //Make a new array for sink helpers
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        //Pass RCW of class that has source interface as A1
        public _ICCSDiagramFileEvents_EventProvider(object A1)
        {
            // The cast throws InvalidCastException at once if A1 does not implement
            // IConnectionPointContainer. No COM call is made here; the connection point is looked
            // up only when the first handler is added.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)A1;
        }

        public void Dispose()
        {
            // Finalize is looked up by reflection and run here so Dispose goes through the same
            // cleanup path as finalization. SuppressFinalize then keeps the garbage collector from
            // running it a second time.
            GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }

    //Sink that forwards the source interface's calls to the registered delegate
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IUndoBufferEvents_SinkHelper : _IUndoBufferEvents
    {
        /// <summary>
        /// Holds the one handler this sink forwards to. A sink created for a different event leaves
        /// it null.
        /// </summary>
        public _IUndoBufferEvents_OnChangeEventHandler m_OnChangeDelegate;
        public int m_dwCookie;

        public void OnChange(UndoBufferChangeType Change)
        {
            // A null check guards the call, so a change notification on a sink with no handler is
            // ignored rather than throwing.
            if (m_OnChangeDelegate != null)
                m_OnChangeDelegate(Change);
        }

        /// <summary>
        /// Each sink starts with no cookie and no handler. The add method fills both in after
        /// Advise succeeds.
        /// </summary>
        internal _IUndoBufferEvents_SinkHelper()
        { m_dwCookie = 0; m_OnChangeDelegate = null; }
    }

    //Connects .NET handlers to the events of the UndoBuffer COM object
    internal sealed partial class _IUndoBufferEvents_EventProvider : _IUndoBufferEvents_Event, System.IDisposable
    {
        //Connection point container of the COM object
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        //Sink helpers of the connected handlers
        System.Collections.ArrayList m_aEventSinkHelpers;

        //Connection point of the source interface
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        //Initialize local variables
        private void Init()
        {
            // The connection point is filled by the out argument of FindConnectionPoint below, and
            // the null start value is overwritten there.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;

            //IID of the source interface
            System.Guid g = new System.Guid(new byte[] {
                131,
                161,
                5,
                100,
                16,
                39,
                123,
                66,
                190,
                162,
                136,
                53,
                126,
                194,
                91,
                44 });

            //Get the connection point of the source interface
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tempConnectionPoint);

            // The cast result is stored in the field that marks this provider as connected, so add
            // skips Init on later calls.
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tempConnectionPoint;

            //Make a new array for sink helpers
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        //Add and remove methods for event OnChange
        public void add_OnChange(_IUndoBufferEvents_OnChangeEventHandler h)
        {
            // The lock on this instance serializes every add and remove on this provider, so the
            // lazy Init, the Advise call and the list update are never interleaved with another
            // thread's changes to the same connection state.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means either nothing was ever connected or the last
                // handler was removed, which nulls both fields; Init then looks up the connection
                // point again and starts an empty list.
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                _IUndoBufferEvents_SinkHelper SinkHelper = new _IUndoBufferEvents_SinkHelper();
                int Cookie = 0;

                // Each handler gets its own sink and its own Advise, so adding the same delegate
                // twice creates two separate connections, and the component calls both.
                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                // The cookie returned by Advise is the only key Unadvise accepts later, so it is
                // stored on the sink that owns the connection.
                SinkHelper.m_dwCookie = Cookie;
                SinkHelper.m_OnChangeDelegate = h;
                // The sink joins the list only after Advise has returned, so if Advise throws, the
                // list holds no entry without a cookie.
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_OnChange(_IUndoBufferEvents_OnChangeEventHandler h)
        {
            // This takes the same lock as add_OnChange, so a removal cannot run while Init or
            // Advise is half done.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no handler is connected, so removing any handler, including
                // one never added, does nothing.
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    // Count is read before RemoveAt shrinks the list; the loop breaks right after
                    // a removal, so the shifted indexes are never read.
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        _IUndoBufferEvents_SinkHelper tempSink = (_IUndoBufferEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Matching uses delegate equality, so only the first sink with an equal
                        // delegate is removed; if the same handler was added twice, one connection
                        // stays.
                        if (tempSink.m_OnChangeDelegate != null && tempSink.m_OnChangeDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            // The sink is removed from the list before Unadvise runs, so if
                            // Unadvise throws, the list no longer holds that sink.
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            // Count still holds the size from before the removal, so a value of 1
                            // means the list is now empty and this was the last connection.
                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Both fields are nulled together, so the next add sees a null
                                // connection point and runs Init again, and the next remove sees a
                                // null list and returns.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Pass RCW of class that has source interface as A1
        public _IUndoBufferEvents_EventProvider(object A1)
        {
            // The cast throws at once if A1 does not implement IConnectionPointContainer. No COM
            // call is made until the first OnChange handler is added.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)A1;
        }

        public void Dispose()
        {
            // Dispose runs Finalize by reflection and then suppresses the finalizer, so cleanup
            // runs only once.
            GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }

    //Sink that receives the source interface's calls from the COM object
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ICCSTemplateFileEvents_SinkHelper : _ICCSTemplateFileEvents
    {
        /// <summary>
        /// Holds the cookie from Advise for this sink and stays 0 until a connection is made.
        /// </summary>
        public int m_dwCookie;

        internal _ICCSTemplateFileEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }

    //Connects .NET handlers to the events of the CCSTemplate COM object
    internal sealed partial class _ICCSTemplateFileEvents_EventProvider : _ICCSTemplateFileEvents_Event, System.IDisposable
    {
        //Connection point container of the COM object
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        //Sink helpers of the connected handlers
        System.Collections.ArrayList m_aEventSinkHelpers;

        //Connection point of the source interface
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        //Initialize local variables
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;

            //IID of the source interface
            System.Guid g = new System.Guid(new byte[] {
                16,
                67,
                35,
                214,
                168,
                162,
                208,
                70,
                135,
                176,
                33,
                140,
                156,
                56,
                99,
                4 });

            //Get the connection point of the source interface
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tempConnectionPoint);

            // Stores the connection point that the rest of this provider uses for Advise and
            // Unadvise.
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tempConnectionPoint;

            //Make a new array for sink helpers
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        //Pass RCW of class that has source interface as A1
        public _ICCSTemplateFileEvents_EventProvider(object A1)
        {
            // The cast throws at once if A1 does not implement IConnectionPointContainer. No
            // connection is made here.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)A1;
        }

        public void Dispose()
        {
            // Dispose runs Finalize by reflection and then suppresses the finalizer, so cleanup
            // runs only once.
            GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }

    //Sink that forwards the source interface's calls to the registered delegates
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ICCSFileEvents_SinkHelper : CCPROJECTLib.ICCSFileEvents
    {
        /// <summary>
        /// One sink type serves all ten events, but each add method sets just one of these fields,
        /// so every sink forwards exactly one event and the rest stay null.
        /// </summary>
        public ICCSFileEvents_OnSaveFileEventHandler m_OnSaveFileDelegate;
        public ICCSFileEvents_IsDirtyEventHandler m_IsDirtyDelegate;
        public ICCSFileEvents_OnPasteTextEventHandler m_OnPasteTextDelegate;
        public ICCSFileEvents_GetTemplateContentEventHandler m_GetTemplateContentDelegate;
        public ICCSFileEvents_GetSelectedTextEventHandler m_GetSelectedTextDelegate;
        public ICCSFileEvents_SetTemplateContentEventHandler m_SetTemplateContentDelegate;
        public ICCSFileEvents_SetSelectedTextEventHandler m_SetSelectedTextDelegate;
        public ICCSFileEvents_OnPathChangedEventHandler m_OnPathChangedDelegate;
        public ICCSFileEvents_CanCloseEventHandler m_CanCloseDelegate;
        public ICCSFileEvents_OnInsertTextEventHandler m_OnInsertTextDelegate;
        /// <summary>
        /// Holds the cookie from Advise, which remove passes to Unadvise for this sink.
        /// </summary>
        public int m_dwCookie;

        public void OnSaveFile(CCPROJECTLib.ICCSFile File)
        {
            // The component calls every method on every advised sink, so the sinks for the other
            // nine events skip this call through the null check.
            if (m_OnSaveFileDelegate != null)
                m_OnSaveFileDelegate(File);
        }
        public bool IsDirty(CCPROJECTLib.ICCSFile File)
        {
            // Returns false when this sink has no IsDirty handler, so sinks advised for other
            // events answer false instead of throwing.
            return m_IsDirtyDelegate != null && m_IsDirtyDelegate(File);
        }
        public bool OnPasteText(CCPROJECTLib.ICCSFile File, string Text)
        {
            // Returns false when this sink has no OnPasteText handler, the same default as
            // IsDirty.
            return m_OnPasteTextDelegate != null && m_OnPasteTextDelegate(File, Text);
        }
        public void GetTemplateContent(CCPROJECTLib.ICCSFile File, out string Buffer)
        {
            // With no handler, Buffer comes back null. With a handler, the delegate's out
            // parameter must assign it.
            Buffer = null;
            if (m_GetTemplateContentDelegate != null)
                m_GetTemplateContentDelegate(File, out Buffer);
        }
        public void GetSelectedText(CCPROJECTLib.ICCSFile File, out string Buffer)
        {
            // With no handler, Buffer comes back null. A handler must assign it through out.
            Buffer = null;
            if (m_GetSelectedTextDelegate != null)
                m_GetSelectedTextDelegate(File, out Buffer);
        }
        public void SetTemplateContent(CCPROJECTLib.ICCSFile File, string Buffer)
        {
            // Forwards the new content only when a SetTemplateContent handler is set on this sink.
            if (m_SetTemplateContentDelegate != null)
                m_SetTemplateContentDelegate(File, Buffer);
        }
        public void SetSelectedText(CCPROJECTLib.ICCSFile File, string Buffer)
        {
            // Forwards the selected text only when a SetSelectedText handler is set on this sink.
            if (m_SetSelectedTextDelegate != null)
                m_SetSelectedTextDelegate(File, Buffer);
        }
        public void OnPathChanged(CCPROJECTLib.ICCSFile File, string Path)
        {
            // Forwards the new path only when an OnPathChanged handler is set on this sink.
            if (m_OnPathChangedDelegate != null)
                m_OnPathChangedDelegate(File, Path);
        }
        public void CanClose(CCPROJECTLib.ICCSFile File, out bool Result)
        {
            // With no handler, Result comes back false. A handler must assign it through out.
            Result = false;
            if (m_CanCloseDelegate != null)
                m_CanCloseDelegate(File, out Result);
        }
        public void OnInsertText(CCPROJECTLib.ICCSFile File, int StartLine, int StartColumn, string Text)
        {
            // StartLine and StartColumn are passed through as given. No range check is made here.
            if (m_OnInsertTextDelegate != null)
                m_OnInsertTextDelegate(File, StartLine, StartColumn, Text);
        }

        /// <summary>
        /// Starts with no cookie and every delegate null. The add method sets only the cookie and
        /// the one delegate it handles.
        /// </summary>
        internal ICCSFileEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnSaveFileDelegate = null;
            m_IsDirtyDelegate = null;
            m_OnPasteTextDelegate = null;
            m_GetTemplateContentDelegate = null;
            m_GetSelectedTextDelegate = null;
            m_SetTemplateContentDelegate = null;
            m_SetSelectedTextDelegate = null;
            m_OnPathChangedDelegate = null;
            m_CanCloseDelegate = null;
            m_OnInsertTextDelegate = null;
        }
    }

    //Connects .NET handlers to the events of the CCSFile COM object
    internal sealed partial class ICCSFileEvents_EventProvider : ICCSFileEvents_Event, System.IDisposable
    {
        //Connection point container of the COM object
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        //Sink helpers of the connected handlers
        System.Collections.ArrayList m_aEventSinkHelpers;

        //Connection point of the source interface
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        //Initialize local variables
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;

            //IID of the source interface
            System.Guid g = new System.Guid(new byte[] {
                20,
                162,
                138,
                160,
                52,
                29,
                217,
                65,
                154,
                65,
                233,
                116,
                125,
                113,
                66,
                187 });

            //Get the connection point of the source interface
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tempConnectionPoint);

            // Stores the connection point that all ten add and remove pairs share, so there is a
            // single connection point for every event of this interface.
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tempConnectionPoint;

            //Make a new array for sink helpers
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        //Add and remove methods for event OnSaveFile
        public void add_OnSaveFile(ICCSFileEvents_OnSaveFileEventHandler h)
        {
            // One lock on this instance covers all ten events, because they share the connection
            // point and the sink list.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Whichever event is added first runs Init. Later adds for any event reuse the
                // same connection point.
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                // Every event handler gets its own Advise call, so each one costs a separate
                // connection on the component.
                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                SinkHelper.m_OnSaveFileDelegate = h;
                // The sink is listed only after Advise succeeds, so every listed sink has a valid
                // cookie.
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_OnSaveFile(ICCSFileEvents_OnSaveFileEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no handler of any event is connected.
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks whose OnSaveFile delegate is set can match. Sinks for other
                        // events have it null and are skipped.
                        if (tempSink.m_OnSaveFileDelegate != null && tempSink.m_OnSaveFileDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            // Count is the size before removal, so 1 means the shared list is now
                            // empty. Removing the last handler of any event releases the
                            // connection point for all events.
                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Nulling both fields lets the next add of any event run Init
                                // again.
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event IsDirty
        public void add_IsDirty(ICCSFileEvents_IsDirtyEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                // Sets only the IsDirty field; this sink answers false for IsDirty only while the
                // field is null.
                SinkHelper.m_IsDirtyDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_IsDirty(ICCSFileEvents_IsDirtyEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_IsDirty can match here.
                        if (tempSink.m_IsDirtyDelegate != null && tempSink.m_IsDirtyDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            // This is the last connection across all ten events, so the shared
                            // connection point is released.
                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event OnPasteText
        public void add_OnPasteText(ICCSFileEvents_OnPasteTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                // This sink answers OnPasteText with its handler's result. Sinks for other events
                // answer false.
                SinkHelper.m_OnPasteTextDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_OnPasteText(ICCSFileEvents_OnPasteTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_OnPasteText can match.
                        if (tempSink.m_OnPasteTextDelegate != null && tempSink.m_OnPasteTextDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event GetTemplateContent
        public void add_GetTemplateContent(ICCSFileEvents_GetTemplateContentEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                // This sink fills Buffer for GetTemplateContent. Sinks for other events leave it
                // as passed in.
                SinkHelper.m_GetTemplateContentDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_GetTemplateContent(ICCSFileEvents_GetTemplateContentEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_GetTemplateContent can match.
                        if (tempSink.m_GetTemplateContentDelegate != null && tempSink.m_GetTemplateContentDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event GetSelectedText
        public void add_GetSelectedText(ICCSFileEvents_GetSelectedTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                // This sink fills Buffer for GetSelectedText.
                SinkHelper.m_GetSelectedTextDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_GetSelectedText(ICCSFileEvents_GetSelectedTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_GetSelectedText can match.
                        if (tempSink.m_GetSelectedTextDelegate != null && tempSink.m_GetSelectedTextDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event SetTemplateContent
        public void add_SetTemplateContent(ICCSFileEvents_SetTemplateContentEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                SinkHelper.m_SetTemplateContentDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_SetTemplateContent(ICCSFileEvents_SetTemplateContentEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_SetTemplateContent can match.
                        if (tempSink.m_SetTemplateContentDelegate != null && tempSink.m_SetTemplateContentDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event SetSelectedText
        public void add_SetSelectedText(ICCSFileEvents_SetSelectedTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                SinkHelper.m_SetSelectedTextDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_SetSelectedText(ICCSFileEvents_SetSelectedTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_SetSelectedText can match.
                        if (tempSink.m_SetSelectedTextDelegate != null && tempSink.m_SetSelectedTextDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event OnPathChanged
        public void add_OnPathChanged(ICCSFileEvents_OnPathChangedEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                SinkHelper.m_OnPathChangedDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_OnPathChanged(ICCSFileEvents_OnPathChangedEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_OnPathChanged can match.
                        if (tempSink.m_OnPathChangedDelegate != null && tempSink.m_OnPathChangedDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event CanClose
        public void add_CanClose(ICCSFileEvents_CanCloseEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                // This sink sets Result for CanClose. Sinks for other events leave it unchanged.
                SinkHelper.m_CanCloseDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_CanClose(ICCSFileEvents_CanCloseEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_CanClose can match.
                        if (tempSink.m_CanCloseDelegate != null && tempSink.m_CanCloseDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Add and remove methods for event OnInsertText
        public void add_OnInsertText(ICCSFileEvents_OnInsertTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) //No connections yet, initialize the connection point
                    Init();

                ICCSFileEvents_SinkHelper SinkHelper = new ICCSFileEvents_SinkHelper();
                int Cookie = 0;

                m_ConnectionPoint.Advise(SinkHelper, out Cookie);
                SinkHelper.m_dwCookie = Cookie;
                SinkHelper.m_OnInsertTextDelegate = h;
                m_aEventSinkHelpers.Add(SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        public void remove_OnInsertText(ICCSFileEvents_OnInsertTextEventHandler h)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null) //if it is null, we have no connections
                {
                    //Look for the one we need to remove
                    int Count = m_aEventSinkHelpers.Count;
                    int x;
                    for (x = 0; x < Count; x++)
                    {
                        ICCSFileEvents_SinkHelper tempSink = (ICCSFileEvents_SinkHelper)m_aEventSinkHelpers[x];

                        // Only sinks created by add_OnInsertText can match.
                        if (tempSink.m_OnInsertTextDelegate != null && tempSink.m_OnInsertTextDelegate.Equals(h) == true)
                        {
                            //Found it
                            m_aEventSinkHelpers.RemoveAt(x);
                            m_ConnectionPoint.Unadvise(tempSink.m_dwCookie);

                            // Count is the size before removal, so 1 means no handler of any event
                            // is left and the shared connection point is released.
                            if (Count <= 1)
                            {
                                //Release the connection
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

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

        //Pass RCW of class that has source interface as A1
        public ICCSFileEvents_EventProvider(object A1)
        {
            // The cast throws at once if A1 does not implement IConnectionPointContainer. No
            // connection is made until the first handler of any event is added.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)A1;
        }

        public void Dispose()
        {
            // Dispose runs Finalize by reflection and then suppresses the finalizer, so cleanup
            // runs only once.
            GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore CS1591
