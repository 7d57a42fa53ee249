/*
 * Bridges three callbacks from a COM object's ICCSFilesEvents connection point to managed
 * delegates. The provider takes the object's connection point container in its constructor and
 * looks up the connection point only when the first handler is added. Each added handler gets its
 * own sink helper, which is advised separately, keeps its cookie and holds that one delegate; the
 * provider keeps every sink in one list. Removing a handler unadvises its sink, and removing the
 * last one releases the connection point so a later add connects again. Every add and remove runs
 * under a lock on the provider instance.
 */
namespace BraraDor
{
	using System.Runtime.InteropServices;
	using System;
	
	
	/// <summary>
	/// Sink helper for ICCSFilesEvents.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class ICCSFilesEvents_SinkHelper : ICCSFilesEvents
	{
		
		/// <summary>
		/// As the provider fills it, each sink has exactly one of these three delegates set and the
		/// other two null, so a sink forwards only the event its handler was added for.
		/// </summary>
		public ICCSFilesEvents_OnAddEventHandler m_OnAddDelegate;
		
		public ICCSFilesEvents_OnRemoveEventHandler m_OnRemoveDelegate;
		
		public ICCSFilesEvents_OnChangePathEventHandler m_OnChangePathDelegate;
		
		/// <summary>
		/// Cookie returned by Advise for this sink; the provider passes it back to Unadvise when
		/// the handler is removed. It stays 0 until the provider stores it after Advise returns.
		/// </summary>
		public int m_dwCookie;
		
		/// <summary>
		/// With one OnAdd handler and one OnRemove handler there are two sinks; if the source
		/// notifies both of an add, only the sink whose OnAdd delegate is set forwards it and the
		/// other does nothing.
		/// </summary>
		public void OnAdd(string path, object files)
		{
			if ((m_OnAddDelegate != null))
			{
				m_OnAddDelegate(path, files);
				return;
			}
		}
		
		public void OnRemove(string path, object files)
		{
			if ((m_OnRemoveDelegate != null))
			{
				m_OnRemoveDelegate(path, files);
				return;
			}
		}
		
		public void OnChangePath(string oldPath, string newPath, object files)
		{
			if ((m_OnChangePathDelegate != null))
			{
				m_OnChangePathDelegate(oldPath, newPath, files);
				return;
			}
		}
		
		/// <summary>
		/// Internal, so only this assembly creates sinks; the provider sets the cookie and one
		/// delegate after Advise.
		/// </summary>
		internal ICCSFilesEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnAddDelegate = null;
			m_OnRemoveDelegate = null;
			m_OnChangePathDelegate = null;
		}
	}
	
	/// <summary>
	/// Handles ICCSFilesEvents's events.
	/// </summary>
	internal sealed partial class ICCSFilesEvents_EventProvider : ICCSFilesEvents_Event, IDisposable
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
			// Looks up the connection point for the event interface identified by the byte array
			// below. If FindConnectionPoint throws, m_ConnectionPoint stays null and the next add
			// tries again. The list is created here alongside the connection point, and the remove
			// methods clear both together.
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
			Guid gIID = new Guid(new byte[] {45, 47, 102, 111, 166, 94, 229, 67, 150, 22, 139, 118, 57, 151, 217, 82});
			m_ConnectionPointContainer.FindConnectionPoint(ref gIID, out pCP);
			m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		
		/// <summary>
		/// Add OnAdd Event Handler
		/// </summary>
		public void add_OnAdd(ICCSFilesEvents_OnAddEventHandler h)
		{
			// Locking the provider itself serialises every add and remove across all three events,
			// so the lazy Init, Advise and the list update never interleave between threads.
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
				ICCSFilesEvents_SinkHelper EventSink = new ICCSFilesEvents_SinkHelper();
				int nCookie = 0;
				// Advise runs before the sink enters the list; if it throws, nothing is recorded
				// and the finally block still releases the lock. A callback arriving before the
				// delegate is assigned finds a null field and does nothing.
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				EventSink.m_OnAddDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnAdd Event Handler
		/// </summary>
		public void remove_OnAdd(ICCSFilesEvents_OnAddEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				// A null list means no handler was added yet or the last one was removed; removing
				// then does nothing.
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						ICCSFilesEvents_SinkHelper EventSink = ((ICCSFilesEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						// Delegate equality compares target and method, so a separately built
						// delegate for the same method on the same object matches. Because of the
						// break below, only the earliest matching sink is removed; a handler added
						// twice needs two removes.
						if ((((EventSink.m_OnAddDelegate != null) 
									&& EventSink.m_OnAddDelegate.Equals(h)) 
									== true))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
							// nCount was taken before RemoveAt, so 1 means the list is now empty.
							// With two OnAdd handlers, the first remove sees nCount 2 and keeps
							// the connection point; the second sees 1, releases it and clears both
							// fields, so the next add calls Init again.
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
		/// Add OnRemove Event Handler
		/// </summary>
		public void add_OnRemove(ICCSFilesEvents_OnRemoveEventHandler h)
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
				ICCSFilesEvents_SinkHelper EventSink = new ICCSFilesEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				EventSink.m_OnRemoveDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnRemove Event Handler
		/// </summary>
		public void remove_OnRemove(ICCSFilesEvents_OnRemoveEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						ICCSFilesEvents_SinkHelper EventSink = ((ICCSFilesEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_OnRemoveDelegate != null) 
									&& EventSink.m_OnRemoveDelegate.Equals(h)) 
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
		/// Add OnChangePath Event Handler
		/// </summary>
		public void add_OnChangePath(ICCSFilesEvents_OnChangePathEventHandler h)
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
				ICCSFilesEvents_SinkHelper EventSink = new ICCSFilesEvents_SinkHelper();
				int nCookie = 0;
				m_ConnectionPoint.Advise(EventSink, out nCookie);
				EventSink.m_dwCookie = nCookie;
				EventSink.m_OnChangePathDelegate = h;
				m_aEventSinkHelpers.Add(EventSink);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		
		/// <summary>
		/// Remove OnChangePath Event Handler
		/// </summary>
		public void remove_OnChangePath(ICCSFilesEvents_OnChangePathEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if ((m_aEventSinkHelpers != null))
				{
					int nCount = m_aEventSinkHelpers.Count;
					for (int i = 0; (i < nCount); i = (i + 1))
					{
						ICCSFilesEvents_SinkHelper EventSink = ((ICCSFilesEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((((EventSink.m_OnChangePathDelegate != null) 
									&& EventSink.m_OnChangePathDelegate.Equals(h)) 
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
		/// Constructor.
		/// </summary>
		public ICCSFilesEvents_EventProvider(object pContainer)
		{
			// Only stores the container; the cast throws InvalidCastException if the object lacks
			// IConnectionPointContainer, and nothing connects until the first add.
			m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
		}
		
		/// <summary>
		/// Calls Cleanup, defined in another part of this partial class, and suppresses the runtime's
		/// own finalization.
		/// </summary>
		public void Dispose()
		{
			this.Cleanup();
			System.GC.SuppressFinalize(this);
		}
	}
}
