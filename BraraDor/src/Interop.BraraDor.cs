/*
 * Bridges the ten callbacks of a COM object's _IDesignWindowEvents connection point to managed
 * delegates. The sink helper implements each callback by forwarding to its matching delegate field
 * when set; with none set, the two out-parameter callbacks report null and false and OnExecCommand
 * returns null. The provider, built around the object's connection point container, finds the
 * connection point on the first add, gives every added handler its own advised sink, and keeps
 * sinks of all kinds in one list. Removal unadvises the first sink holding an equal delegate and
 * releases the connection point once the list becomes empty.
 */
namespace BraraDor
{
	using System.Runtime.InteropServices;
	using System;
	
	
	/// <summary>
	/// Sink helper for _IDesignWindowEvents.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IDesignWindowEvents_SinkHelper : _IDesignWindowEvents
	{
		
		/// <summary>
		/// The provider sets exactly one of these ten delegates on each sink it creates and leaves
		/// the rest null, so each sink serves one handler of one event.
		/// </summary>
		public _IDesignWindowEvents_OnOpenFileEventHandler m_OnOpenFileDelegate;
		
		public _IDesignWindowEvents_OnCloseFileEventHandler m_OnCloseFileDelegate;
		
		public _IDesignWindowEvents_GetActiveFileEventHandler m_GetActiveFileDelegate;
		
		public _IDesignWindowEvents_OnSetPositionInTextEventHandler m_OnSetPositionInTextDelegate;
		
		public _IDesignWindowEvents_OnSetSelectionInTextEventHandler m_OnSetSelectionInTextDelegate;
		
		public _IDesignWindowEvents_OnReplaceSelectionInTextEventHandler m_OnReplaceSelectionInTextDelegate;
		
		public _IDesignWindowEvents_OnRefreshEventHandler m_OnRefreshDelegate;
		
		public _IDesignWindowEvents_IsSelectionActiveEventHandler m_IsSelectionActiveDelegate;
		
		public _IDesignWindowEvents_OnActivateEventHandler m_OnActivateDelegate;
		
		public _IDesignWindowEvents_OnExecCommandEventHandler m_OnExecCommandDelegate;
		
		/// <summary>
		/// Cookie handed out by Advise; the matching remove method passes it to Unadvise to
		/// disconnect just this sink.
		/// </summary>
		public int m_dwCookie;
		
		/// <summary>
		/// Like every callback here, this does nothing unless the sink was created for this event;
		/// a source that notifies each advised sink will reach many sinks that ignore the call.
		/// </summary>
		public void OnOpenFile(object fileurl)
		{
			if ((m_OnOpenFileDelegate != null))
			{
				m_OnOpenFileDelegate(fileurl);
				return;
			}
		}
		
		public void OnCloseFile(object fileurl)
		{
			if ((m_OnCloseFileDelegate != null))
			{
				m_OnCloseFileDelegate(fileurl);
				return;
			}
		}
		
		/// <summary>
		/// With no handler the out argument comes back null.
		/// </summary>
		public void GetActiveFile(out
					object fileurl)
		{
			// C# requires the out argument to be assigned on every path, including the one with no
			// handler; when a handler runs it overwrites this value.
			fileurl = null;
			if ((m_GetActiveFileDelegate != null))
			{
				// The handler must assign fileurl before it returns.
				m_GetActiveFileDelegate(out fileurl);
				return;
			}
		}
		
		/// <summary>
		/// The position and offset arguments are passed through as received; this sink does not
		/// check or adjust them.
		/// </summary>
		public void OnSetPositionInText(object fileurl, int position, int insertOffset)
		{
			if ((m_OnSetPositionInTextDelegate != null))
			{
				m_OnSetPositionInTextDelegate(fileurl, position, insertOffset);
				return;
			}
		}
		
		public void OnSetSelectionInText(object fileurl, int position, int insertOffset, int deleteCount)
		{
			if ((m_OnSetSelectionInTextDelegate != null))
			{
				m_OnSetSelectionInTextDelegate(fileurl, position, insertOffset, deleteCount);
				return;
			}
		}
		
		public void OnReplaceSelectionInText(string text)
		{
			if ((m_OnReplaceSelectionInTextDelegate != null))
			{
				m_OnReplaceSelectionInTextDelegate(text);
				return;
			}
		}
		
		public void OnRefresh(object fileurl)
		{
			if ((m_OnRefreshDelegate != null))
			{
				m_OnRefreshDelegate(fileurl);
				return;
			}
		}
		
		/// <summary>
		/// As with GetActiveFile, a sink without this handler gives false.
		/// </summary>
		public void IsSelectionActive(out
					bool active)
		{
			// Assigned first for the same reason as in GetActiveFile; the handler's value replaces
			// it.
			active = false;
			if ((m_IsSelectionActiveDelegate != null))
			{
				m_IsSelectionActiveDelegate(out active);
				return;
			}
		}
		
		public void OnActivate()
		{
			if ((m_OnActivateDelegate != null))
			{
				m_OnActivateDelegate();
				return;
			}
		}
		
		/// <summary>
		/// Unlike the other callbacks, this one returns a value: the handler's result, or null
		/// without a handler. param is passed by reference, so a value the handler assigns to it
		/// flows back to the caller; without a handler it is left as received.
		/// </summary>
		public object OnExecCommand(int command, ref object param)
		{
			if ((m_OnExecCommandDelegate != null))
			{
				return m_OnExecCommandDelegate(command, ref param);
			}
			return null;
		}
		
		/// <summary>
		/// Internal, so only this assembly creates sinks; all ten delegates and the cookie stay
		/// cleared until the provider fills them after Advise.
		/// </summary>
		internal _IDesignWindowEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnOpenFileDelegate = null;
			m_OnCloseFileDelegate = null;
			m_GetActiveFileDelegate = null;
			m_OnSetPositionInTextDelegate = null;
			m_OnSetSelectionInTextDelegate = null;
			m_OnReplaceSelectionInTextDelegate = null;
			m_OnRefreshDelegate = null;
			m_IsSelectionActiveDelegate = null;
			m_OnActivateDelegate = null;
			m_OnExecCommandDelegate = null;
		}
	}
	
	/// <summary>
	/// Handles _IDesignWindowEvents's events.
	/// </summary>
	internal sealed partial class _IDesignWindowEvents_EventProvider : _IDesignWindowEvents_Event, IDisposable
	{
		
		// Connection point container.
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		
		// Stores list of current event handlers hooked up.
		private System.Collections.ArrayList m_aEventSinkHelpers;
		
		// Connection point.
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		
		// Private initialization.
		private void Init()
		{
			// Asks the container for the connection point of the event interface given by this
			// identifier; the point and a new empty list are kept until the last handler is
			// removed. If the lookup throws, m_ConnectionPoint stays null and the next add
			// retries.
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
			Guid gIID = new Guid(new byte[] {7, 128, 160, 68, 103, 253, 153, 71, 132, 167, 113, 28, 104, 36, 122, 253});
			m_ConnectionPointContainer.FindConnectionPoint(ref gIID, out pCP);
			m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		
		/// <summary>
		/// Add OnOpenFile Event Handler
		/// </summary>
		public void add_OnOpenFile(_IDesignWindowEvents_OnOpenFileEventHandler h)
		{
			// Taking the monitor on the provider instance serialises this add with every other add
			// and remove of all ten events, which all share the list and the connection point.
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				// The sink is advised before it is recorded: if Advise throws, no cookie or
				// delegate is stored, the list is unchanged and the finally block still exits the
				// monitor.
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				EventSink.m_OnOpenFileDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnOpenFile Event Handler
		/// </summary>
		public void remove_OnOpenFile(_IDesignWindowEvents_OnOpenFileEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// A null list means no handler has been added since construction or since the last
				// one was removed, so this remove does nothing.
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						// Delegate Equals compares method and target, so an equivalent delegate
						// built separately still matches. Sinks made for other events have this
						// field null and are skipped.
						if ((((EventSink.m_OnOpenFileDelegate != null) 
									&& EventSink.m_OnOpenFileDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							// nCount is the size before RemoveAt, so 1 means the removed sink was
							// the last of any kind. Releasing the connection point and clearing
							// both fields makes the next add of any event call Init again.
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add OnCloseFile Event Handler
		/// </summary>
		public void add_OnCloseFile(_IDesignWindowEvents_OnCloseFileEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// Each added handler gets a separate sink and a separate Advise; adding the same
				// OnCloseFile handler twice leaves two sinks, so if the source notifies both the
				// handler runs twice per notification.
				EventSink.m_OnCloseFileDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnCloseFile Event Handler
		/// </summary>
		public void remove_OnCloseFile(_IDesignWindowEvents_OnCloseFileEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						// Only the first matching sink is removed because of the break below;
						// after two identical adds, one remove leaves the other sink advised.
						if ((((EventSink.m_OnCloseFileDelegate != null) 
									&& EventSink.m_OnCloseFileDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add GetActiveFile Event Handler
		/// </summary>
		public void add_GetActiveFile(_IDesignWindowEvents_GetActiveFileEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// With several GetActiveFile handlers each lives on its own sink, so each answers
				// the source through its own out argument; nothing here combines the answers.
				EventSink.m_GetActiveFileDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove GetActiveFile Event Handler
		/// </summary>
		public void remove_GetActiveFile(_IDesignWindowEvents_GetActiveFileEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_GetActiveFileDelegate != null) 
									&& EventSink.m_GetActiveFileDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							// The cookie stored when this sink was added identifies the connection
							// to Unadvise.
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add OnSetPositionInText Event Handler
		/// </summary>
		public void add_OnSetPositionInText(_IDesignWindowEvents_OnSetPositionInTextEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// The delegate is set after Advise has already connected the sink; a callback
				// arriving in between finds the field null and does nothing.
				EventSink.m_OnSetPositionInTextDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnSetPositionInText Event Handler
		/// </summary>
		public void remove_OnSetPositionInText(_IDesignWindowEvents_OnSetPositionInTextEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_OnSetPositionInTextDelegate != null) 
									&& EventSink.m_OnSetPositionInTextDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							// RemoveAt runs before Unadvise, so if Unadvise throws the sink is
							// already out of the list while the connection point is still held;
							// the finally block exits the monitor either way.
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add OnSetSelectionInText Event Handler
		/// </summary>
		public void add_OnSetSelectionInText(_IDesignWindowEvents_OnSetSelectionInTextEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// The list holds sinks in the order handlers were added, across all event kinds,
				// and removal scans from the front.
				EventSink.m_OnSetSelectionInTextDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnSetSelectionInText Event Handler
		/// </summary>
		public void remove_OnSetSelectionInText(_IDesignWindowEvents_OnSetSelectionInTextEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_OnSetSelectionInTextDelegate != null) 
									&& EventSink.m_OnSetSelectionInTextDelegate.Equals(h)) 
									== true))
						{
							// The loop exits right after RemoveAt, so the shifted indexes and the
							// old nCount bound are never used.
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add OnReplaceSelectionInText Event Handler
		/// </summary>
		public void add_OnReplaceSelectionInText(_IDesignWindowEvents_OnReplaceSelectionInTextEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// From here on this sink forwards OnReplaceSelectionInText and ignores the other
				// nine callbacks.
				EventSink.m_OnReplaceSelectionInTextDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnReplaceSelectionInText Event Handler
		/// </summary>
		public void remove_OnReplaceSelectionInText(_IDesignWindowEvents_OnReplaceSelectionInTextEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						// Passing a null handler removes nothing: the null check skips sinks of
						// other events and Equals(null) is false for the rest.
						if ((((EventSink.m_OnReplaceSelectionInTextDelegate != null) 
									&& EventSink.m_OnReplaceSelectionInTextDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add OnRefresh Event Handler
		/// </summary>
		public void add_OnRefresh(_IDesignWindowEvents_OnRefreshEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// Adding a handler while handlers for other events exist reuses the connection
				// point found earlier; Init is not called again.
				EventSink.m_OnRefreshDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnRefresh Event Handler
		/// </summary>
		public void remove_OnRefresh(_IDesignWindowEvents_OnRefreshEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_OnRefreshDelegate != null) 
									&& EventSink.m_OnRefreshDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							// nCount counts sinks of every event, not only OnRefresh ones. With
							// one OnRefresh and one OnActivate handler, removing OnRefresh sees
							// nCount 2 and keeps the connection point for OnActivate.
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add IsSelectionActive Event Handler
		/// </summary>
		public void add_IsSelectionActive(_IDesignWindowEvents_IsSelectionActiveEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// A sink whose IsSelectionActive delegate is set here reports the handler's value;
				// every other sink reports false for this callback.
				EventSink.m_IsSelectionActiveDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove IsSelectionActive Event Handler
		/// </summary>
		public void remove_IsSelectionActive(_IDesignWindowEvents_IsSelectionActiveEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_IsSelectionActiveDelegate != null) 
									&& EventSink.m_IsSelectionActiveDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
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
		
		/// <summary>
		/// Add OnActivate Event Handler
		/// </summary>
		public void add_OnActivate(_IDesignWindowEvents_OnActivateEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				EventSink.m_OnActivateDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnActivate Event Handler
		/// </summary>
		public void remove_OnActivate(_IDesignWindowEvents_OnActivateEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						// The field compared is the one add_OnActivate assigns, so this remove
						// only finds sinks made by that add.
						if ((((EventSink.m_OnActivateDelegate != null) 
									&& EventSink.m_OnActivateDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								// Once the list is null, later remove calls find nothing until an
								// add runs Init and creates a new list.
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
		
		/// <summary>
		/// Add OnExecCommand Event Handler
		/// </summary>
		public void add_OnExecCommand(_IDesignWindowEvents_OnExecCommandEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// Init the connection point if 
				// this is the first time that we're here.
				if ((m_ConnectionPoint == null))
				{
					this.Init();
				}
				// Setup the advise.
				_IDesignWindowEvents_SinkHelper EventSink = new _IDesignWindowEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				// The value this handler returns becomes the sink's return value to the source for
				// OnExecCommand.
				EventSink.m_OnExecCommandDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnExecCommand Event Handler
		/// </summary>
		public void remove_OnExecCommand(_IDesignWindowEvents_OnExecCommandEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						_IDesignWindowEvents_SinkHelper EventSink = ((_IDesignWindowEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_OnExecCommandDelegate != null) 
									&& EventSink.m_OnExecCommandDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							if ((nCount == 1))
							{
								// ReleaseComObject drops the runtime callable wrapper's reference
								// to the connection point; the container itself stays held in
								// m_ConnectionPointContainer.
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
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public _IDesignWindowEvents_EventProvider(object pContainer)
		{
			// Only keeps the container; the cast throws InvalidCastException when the object lacks
			// IConnectionPointContainer, and nothing connects until the first add.
			m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
		}
		
		/// <summary>
		/// Runs Cleanup from another part of this partial class, then stops the runtime from
		/// finalizing it.
		/// </summary>
		public void Dispose()
		{
			this.Cleanup();
			System.GC.SuppressFinalize(this);
		}
	}
}
