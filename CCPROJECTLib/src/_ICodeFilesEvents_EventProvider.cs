/*
 * Connects .NET event subscription for the code-file event interface to a COM connection point,
 * using one pattern for all six events. The constructor keeps the wrapped object as a
 * connection-point container. Init runs lazily on the first add_; it fetches the connection point
 * for one interface ID and creates the sink list. Each add_ advises a new sink that holds only
 * that handler. Each remove_ unadvises the first sink whose field for that event equals the
 * handler, and the removal that empties the list releases the connection point. Dispose hands
 * teardown to Cleanup.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;
using System;
namespace CCPROJECTLib
{
	internal sealed partial class _ICodeFilesEvents_EventProvider : _ICodeFilesEvents_Event, IDisposable
	{
		/// <summary>
		/// Assigned only in the constructor and read only by Init.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Each entry is a _ICodeFilesEvents_SinkHelper carrying its cookie and one handler, so the
		/// list length equals the number of active advisories.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means not yet set up or fully torn down; the add_ methods test this field, while
		/// the remove_ methods test the list instead.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Called only while the instance lock is held and only when m_ConnectionPoint is null.
		/// </summary>
		private void Init()
		{
			IConnectionPoint pCP = null;
			// Interface ID of the event interface, given as 16 raw bytes.
			Guid riid = new Guid(new byte[]
			{
				48, 145, 58, 91, 196, 5, 106, 69, 165, 7,
				84, 55, 251, 132, 68, 88
			});
			// If FindConnectionPoint throws, neither field is assigned, so a later add_ tries Init
			// again.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out pCP);
			this.m_ConnectionPoint = (IConnectionPoint)pCP;
			this.m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Creates a new sink on each call. Advising first produces the cookie, which is stored on
		/// the sink before the sink enters the list, so remove_OnRemove always has the right value
		/// for Unadvise.
		/// </summary>
		public void add_OnRemove(_ICodeFilesEvents_OnRemoveEventHandler handler)
		{
			checked
			{
				// Every add_ and remove_ of all six events uses this instance's monitor, so they
				// never change the list or connection point at the same time as each other.
				Monitor.Enter(this);
				try
				{
					// Runs on the first subscription, or on the first one after the last
					// unsubscription.
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_ICodeFilesEvents_SinkHelper eventSink = new _ICodeFilesEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_OnRemoveDelegate = (_ICodeFilesEvents_OnRemoveEventHandler)Delegate.Combine(eventSink.m_OnRemoveDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Removes only the earliest-added matching sink; if the same handler was added twice, a
		/// second call is needed to remove the second sink.
		/// </summary>
		public void remove_OnRemove(_ICodeFilesEvents_OnRemoveEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					// Null before any add_ and after the last removal; in that case the call does
					// nothing.
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_ICodeFilesEvents_SinkHelper eventSink = (_ICodeFilesEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								// Delegate equality compares target and method, so an equal
								// delegate passed here matches even if it is a different delegate
								// instance.
								if (eventSink.m_OnRemoveDelegate != null && eventSink.m_OnRemoveDelegate.Equals(handler))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
									// Example: two OnAdd sinks and one OnRemove sink give count 3,
									// so removing the OnRemove handler keeps the connection point
									// for the remaining two.
									if (count <= 1)
									{
										Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								num++;
							}
							while (num < count);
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
		/// Same path as add_OnRemove; the handler goes in the sink's navigateToBlock field and
		/// receives both objects the callback passes.
		/// </summary>
		public void add_navigateToBlock(_ICodeFilesEvents_navigateToBlockEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_ICodeFilesEvents_SinkHelper eventSink = new _ICodeFilesEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_navigateToBlockDelegate = (_ICodeFilesEvents_navigateToBlockEventHandler)Delegate.Combine(eventSink.m_navigateToBlockDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Only sinks whose navigateToBlock field is set can match; the null check skips sinks for
		/// other events.
		/// </summary>
		public void remove_navigateToBlock(_ICodeFilesEvents_navigateToBlockEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_ICodeFilesEvents_SinkHelper eventSink = (_ICodeFilesEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_navigateToBlockDelegate != null && eventSink.m_navigateToBlockDelegate.Equals(handler))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
									if (count <= 1)
									{
										Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								num++;
							}
							while (num < count);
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
		/// Same path, with the handler stored in the OnAdd field.
		/// </summary>
		public void add_OnAdd(_ICodeFilesEvents_OnAddEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_ICodeFilesEvents_SinkHelper eventSink = new _ICodeFilesEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_OnAddDelegate = (_ICodeFilesEvents_OnAddEventHandler)Delegate.Combine(eventSink.m_OnAddDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Breaks after the first match because RemoveAt shifts later entries down while the loop
		/// bound still uses the original count.
		/// </summary>
		public void remove_OnAdd(_ICodeFilesEvents_OnAddEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_ICodeFilesEvents_SinkHelper eventSink = (_ICodeFilesEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_OnAddDelegate != null && eventSink.m_OnAddDelegate.Equals(handler))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
									if (count <= 1)
									{
										Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								num++;
							}
							while (num < count);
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
		/// Same path, with the handler stored in the OnOpen field.
		/// </summary>
		public void add_OnOpen(_ICodeFilesEvents_OnOpenEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_ICodeFilesEvents_SinkHelper eventSink = new _ICodeFilesEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_OnOpenDelegate = (_ICodeFilesEvents_OnOpenEventHandler)Delegate.Combine(eventSink.m_OnOpenDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Matches on the OnOpen field; it unadvises and tears down in the same way as
		/// remove_OnRemove.
		/// </summary>
		public void remove_OnOpen(_ICodeFilesEvents_OnOpenEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_ICodeFilesEvents_SinkHelper eventSink = (_ICodeFilesEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_OnOpenDelegate != null && eventSink.m_OnOpenDelegate.Equals(handler))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
									if (count <= 1)
									{
										Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								num++;
							}
							while (num < count);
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
		/// Same path, with the handler stored in the ObjectStateChanged field; it receives the old
		/// and new states.
		/// </summary>
		public void add_ObjectStateChanged(_ICodeFilesEvents_ObjectStateChangedEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_ICodeFilesEvents_SinkHelper eventSink = new _ICodeFilesEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_ObjectStateChangedDelegate = (_ICodeFilesEvents_ObjectStateChangedEventHandler)Delegate.Combine(eventSink.m_ObjectStateChangedDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Matches on the ObjectStateChanged field and leaves sinks for other events alone.
		/// </summary>
		public void remove_ObjectStateChanged(_ICodeFilesEvents_ObjectStateChangedEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_ICodeFilesEvents_SinkHelper eventSink = (_ICodeFilesEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_ObjectStateChangedDelegate != null && eventSink.m_ObjectStateChangedDelegate.Equals(handler))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
									if (count <= 1)
									{
										Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								num++;
							}
							while (num < count);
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
		/// Each OnClose handler gets its own sink, so each handler's boolean result comes back
		/// through its own sink's OnClose.
		/// </summary>
		public void add_OnClose(_ICodeFilesEvents_OnCloseEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_ICodeFilesEvents_SinkHelper eventSink = new _ICodeFilesEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_OnCloseDelegate = (_ICodeFilesEvents_OnCloseEventHandler)Delegate.Combine(eventSink.m_OnCloseDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Matches on the OnClose field; when this removes the only remaining sink, the provider
		/// returns to its uninitialized state.
		/// </summary>
		public void remove_OnClose(_ICodeFilesEvents_OnCloseEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_ICodeFilesEvents_SinkHelper eventSink = (_ICodeFilesEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_OnCloseDelegate != null && eventSink.m_OnCloseDelegate.Equals(handler))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
									if (count <= 1)
									{
										// After this the provider holds none of the references it
										// got in Init; the container reference from the
										// constructor is kept.
										Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									break;
								}
								num++;
							}
							while (num < count);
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
		/// The cast fails immediately if the object is not a connection-point container; the lookup
		/// itself waits until the first add_.
		/// </summary>
		public _ICodeFilesEvents_EventProvider(object RCWObject)
		{
			this.m_ConnectionPointContainer = (IConnectionPointContainer)RCWObject;
		}

		/// <summary>
		/// Delegates teardown to Cleanup and then suppresses finalization for this instance.
		/// </summary>
		public void Dispose()
		{
			this.Cleanup();
			GC.SuppressFinalize(this);
		}
	}
}
