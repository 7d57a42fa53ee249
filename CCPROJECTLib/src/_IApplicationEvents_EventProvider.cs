/*
 * Connects .NET event subscription to the COM connection point for the application event
 * interface. The constructor keeps the wrapped COM object as an IConnectionPointContainer. The
 * first add_ call runs Init, which looks up the connection point by interface ID and creates the
 * sink list. Each add_ call creates its own sink, advises it and stores it with its cookie. The
 * matching remove_ finds that sink by delegate equality and unadvises it; when the list empties,
 * it releases the connection point, so a later add_ goes through Init again.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;
using System;
namespace CCPROJECTLib
{
	internal sealed partial class _IApplicationEvents_EventProvider : _IApplicationEvents_Event, IDisposable
	{
		/// <summary>
		/// Set once by the constructor from the wrapped COM object; Init queries it whenever the
		/// connection point has to be looked up.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Holds one sink per added handler, in the order they were added; null until the first
		/// add_ and again after the last remove_ empties it.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// The add_ methods use null here as the signal to call Init; it is null before the first
		/// subscription and after the last unsubscription.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Runs only under the instance lock and only while m_ConnectionPoint is null, with the
		/// container already set by the constructor.
		/// </summary>
		private void Init()
		{
			IConnectionPoint pCP = null;
			// Interface ID of the outgoing event interface whose connection point is requested,
			// given as 16 raw bytes.
			Guid riid = new Guid(new byte[]
			{
				138, 105, 126, 208, 168, 146, 2, 68, 135, 115,
				179, 232, 59, 63, 136, 55
			});
			this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out pCP);
			this.m_ConnectionPoint = (IConnectionPoint)pCP;
			this.m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Gives the handler a sink of its own: Advise makes the COM object call that sink, and the
		/// returned cookie is kept on the sink so remove_PageShowMode can unadvise exactly it.
		/// Adding the same handler twice creates two sinks and two advisories.
		/// </summary>
		public void add_PageShowMode(_IApplicationEvents_PageShowModeEventHandler handler)
		{
			checked
			{
				// Locks on the provider itself, so add_ and remove_ calls for all events,
				// including the lazy Init, run one at a time.
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_IApplicationEvents_SinkHelper eventSink = new _IApplicationEvents_SinkHelper();
					int cookie = 0;
					// If Advise throws, the sink is never added to the list, and the finally block
					// still releases the lock.
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					// The sink's field is still null, so Combine yields just this handler; each
					// sink carries one handler for one event.
					eventSink.m_PageShowModeDelegate = (_IApplicationEvents_PageShowModeEventHandler)Delegate.Combine(eventSink.m_PageShowModeDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Scans from index 0 and removes only the first sink whose PageShowMode field equals the
		/// handler. Sinks advised for other events have null here and are skipped. With no match,
		/// or no list yet, nothing changes.
		/// </summary>
		public void remove_PageShowMode(_IApplicationEvents_PageShowModeEventHandler handler)
		{
			checked
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						// count is read before removal, so count <= 1 below means the list has
						// just become empty. Example: with three sinks and a match at index 1, two
						// remain and the connection point is kept; with one sink, everything is
						// released.
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_IApplicationEvents_SinkHelper eventSink = (_IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_PageShowModeDelegate != null && eventSink.m_PageShowModeDelegate.Equals(handler))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
									if (count <= 1)
									{
										// Releasing the connection point and nulling both fields
										// returns the provider to its starting state, so the next
										// add_ calls Init again.
										Marshal.ReleaseComObject(this.m_ConnectionPoint);
										this.m_ConnectionPoint = null;
										this.m_aEventSinkHelpers = null;
									}
									// Stops at the first match; RemoveAt has shifted the later
									// entries, and the loop bound still uses the old count.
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
		/// Follows the add_PageShowMode path, but stores the handler in the sink's
		/// RequestFileOperation field.
		/// </summary>
		public void add_RequestFileOperation(_IApplicationEvents_RequestFileOperationEventHandler handler)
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
					_IApplicationEvents_SinkHelper eventSink = new _IApplicationEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_RequestFileOperationDelegate = (_IApplicationEvents_RequestFileOperationEventHandler)Delegate.Combine(eventSink.m_RequestFileOperationDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Matches only on the RequestFileOperation field; its removal and teardown rules are the
		/// same as remove_PageShowMode.
		/// </summary>
		public void remove_RequestFileOperation(_IApplicationEvents_RequestFileOperationEventHandler handler)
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
								_IApplicationEvents_SinkHelper eventSink = (_IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_RequestFileOperationDelegate != null && eventSink.m_RequestFileOperationDelegate.Equals(handler))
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
		/// Same subscription path, with the handler in the OnOpenFile field.
		/// </summary>
		public void add_OnOpenFile(_IApplicationEvents_OnOpenFileEventHandler handler)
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
					_IApplicationEvents_SinkHelper eventSink = new _IApplicationEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_OnOpenFileDelegate = (_IApplicationEvents_OnOpenFileEventHandler)Delegate.Combine(eventSink.m_OnOpenFileDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		public void remove_OnOpenFile(_IApplicationEvents_OnOpenFileEventHandler handler)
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
								_IApplicationEvents_SinkHelper eventSink = (_IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_OnOpenFileDelegate != null && eventSink.m_OnOpenFileDelegate.Equals(handler))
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
		/// Same subscription path, with the handler in the Destroy field.
		/// </summary>
		public void add_Destroy(_IApplicationEvents_DestroyEventHandler handler)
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
					_IApplicationEvents_SinkHelper eventSink = new _IApplicationEvents_SinkHelper();
					int cookie = 0;
					this.m_ConnectionPoint.Advise(eventSink, out cookie);
					eventSink.m_dwCookie = cookie;
					eventSink.m_DestroyDelegate = (_IApplicationEvents_DestroyEventHandler)Delegate.Combine(eventSink.m_DestroyDelegate, handler);
					this.m_aEventSinkHelpers.Add(eventSink);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Matches on the Destroy field; the removal that empties the list also releases the
		/// connection point.
		/// </summary>
		public void remove_Destroy(_IApplicationEvents_DestroyEventHandler handler)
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
								_IApplicationEvents_SinkHelper eventSink = (_IApplicationEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								if (eventSink.m_DestroyDelegate != null && eventSink.m_DestroyDelegate.Equals(handler))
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
		/// The cast fails at once if the object is not an IConnectionPointContainer; no connection
		/// point is looked up until the first add_.
		/// </summary>
		public _IApplicationEvents_EventProvider(object RCWObject)
		{
			this.m_ConnectionPointContainer = (IConnectionPointContainer)RCWObject;
		}

		/// <summary>
		/// Runs Cleanup and then tells the garbage collector not to finalize this instance.
		/// </summary>
		public void Dispose()
		{
			this.Cleanup();
			GC.SuppressFinalize(this);
		}
	}
}
