using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace CCPROJECTLib
{
    #region _ICCPageEvents_EventProvider

	// Helper class containing Connection Point information.
	internal sealed partial class _ICCPageEvents_EventProvider : _ICCPageEvents_Event, IDisposable
	{
		// Private fields containing Connection Point and Connection Point Container.
		private IConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;

		// Private function to establish connection with the COM object.
		private void Init ()
		{
			IConnectionPoint oConnectionPoint = null;
			// Identifies the outgoing event interface whose connection point is requested from the
			// container. The component must support it, or FindConnectionPoint fails and Init
			// throws before the sink list exists.
			Guid      guid = new Guid (new byte[] {107, 104, 94, 163, 204, 130, 174, 65, 139, 140, 215, 57, 158, 81, 136, 145});

			// Query for Connectionpoint that handles the events.
			m_ConnectionPointContainer.FindConnectionPoint (ref guid, out oConnectionPoint);
			// Init runs only while m_ConnectionPoint is null, that is, on the first add or after
			// the last sink was removed.
			m_ConnectionPoint = oConnectionPoint;

			// A fresh list is created on every reconnect, because the last removal sets it to
			// null.
			m_aEventSinkHelpers = new ArrayList ();
		}

		public void add_pasteHTML (_ICCPageEvents_pasteHTMLEventHandler handler)
		{
			// All adds and removes lock this instance, so the connection point, the sink list and
			// the null checks change together. Outside code that locks the provider contends for
			// the same lock.
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					// Init needs the container set by the constructor, so it fails if the object
					// passed in did not implement IConnectionPointContainer.
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Each handler gets its own sink object and its own Advise call. Ten subscriptions
				// across any events mean ten connections, and each sink forwards only the one
				// delegate set on it.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				// The cookie is the only key Unadvise accepts for this sink, so it must be stored
				// before the sink goes into the list.
				oSinkHelper.m_dwCookie = iCookie;
				// The delegate is set after Advise, and the lock does not cover calls arriving
				// from the component. A call that arrives in this gap finds a null delegate and is
				// not forwarded.
				oSinkHelper.m_pasteHTMLDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_pasteHTML (_ICCPageEvents_pasteHTMLEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						// Sinks for other events hold null here and are skipped. Matching uses
						// delegate equality, so a new delegate built over the same target and
						// method also matches.
						if ( ( oSinkHelper.m_pasteHTMLDelegate != null ) && ( oSinkHelper.m_pasteHTMLDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// The sink is taken out of the list before Unadvise. If Unadvise
							// throws, the sink is already gone and the cookie cannot be retried.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								// Releasing the runtime wrapper only after Unadvise keeps the
								// cookie valid for that call. Nulling both fields makes the next
								// add call Init again and reconnect from scratch.
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							// Only the first matching sink is removed. A handler added twice has
							// two sinks and two cookies, so it needs two remove calls to stop
							// firing twice.
							break;
						}
					}
				}
			}
		}

		public void add_GetDocumentHTML (_ICCPageEvents_GetDocumentHTMLEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					// Same first-handler connection as for pasteHTML; every add method shares one
					// connection point and one sink list.
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_GetDocumentHTMLDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_GetDocumentHTML (_ICCPageEvents_GetDocumentHTMLEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_GetDocumentHTMLDelegate != null ) && ( oSinkHelper.m_GetDocumentHTMLDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// Same teardown order as for pasteHTML: remove from the list, unadvise
							// by cookie, then release the connection when the list is empty.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_ObjectChanged (_ICCPageEvents_ObjectChangedEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					// Shares the connection opened by any earlier add of another event type.
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_ObjectChangedDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_ObjectChanged (_ICCPageEvents_ObjectChangedEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_ObjectChangedDelegate != null ) && ( oSinkHelper.m_ObjectChangedDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// Removing an ObjectChanged handler can close the connection used by
							// every other event, but only if it was the last sink.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_UpdateObject (_ICCPageEvents_UpdateObjectEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					// Connects on demand; the container comes from the constructor.
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_UpdateObjectDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_UpdateObject (_ICCPageEvents_UpdateObjectEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_UpdateObjectDelegate != null ) && ( oSinkHelper.m_UpdateObjectDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// A handler never added leaves the list and the connection untouched.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_ObjectStateChanged (_ICCPageEvents_ObjectStateChangedEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Each add advises a new sink, even when the same handler is already registered.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_ObjectStateChangedDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_ObjectStateChanged (_ICCPageEvents_ObjectStateChangedEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_ObjectStateChangedDelegate != null ) && ( oSinkHelper.m_ObjectStateChangedDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// Unadvise runs only for a matched sink, never for sinks of other
							// events.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_FileChanged (_ICCPageEvents_FileChangedEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// The cookie returned here is what remove_FileChanged later passes to Unadvise.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_FileChangedDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_FileChanged (_ICCPageEvents_FileChangedEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_FileChangedDelegate != null ) && ( oSinkHelper.m_FileChangedDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// The sink list may still hold sinks for other events after this
							// removal.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_GetCurrentTextAndPos (_ICCPageEvents_GetCurrentTextAndPosEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern; the delegate field differs per event.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_GetCurrentTextAndPosDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_GetCurrentTextAndPos (_ICCPageEvents_GetCurrentTextAndPosEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_GetCurrentTextAndPosDelegate != null ) && ( oSinkHelper.m_GetCurrentTextAndPosDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_GetHTMLInterface (_ICCPageEvents_GetHTMLInterfaceEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern; the sink keeps the handler only in its GetHTMLInterface field.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_GetHTMLInterfaceDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_GetHTMLInterface (_ICCPageEvents_GetHTMLInterfaceEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_GetHTMLInterfaceDelegate != null ) && ( oSinkHelper.m_GetHTMLInterfaceDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_SetCurrentPos (_ICCPageEvents_SetCurrentPosEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern for SetCurrentPos.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_SetCurrentPosDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_SetCurrentPos (_ICCPageEvents_SetCurrentPosEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_SetCurrentPosDelegate != null ) && ( oSinkHelper.m_SetCurrentPosDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_navigateToTemplateBlock (_ICCPageEvents_navigateToTemplateBlockEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern for navigateToTemplateBlock.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_navigateToTemplateBlockDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_navigateToTemplateBlock (_ICCPageEvents_navigateToTemplateBlockEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_navigateToTemplateBlockDelegate != null ) && ( oSinkHelper.m_navigateToTemplateBlockDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_navigateTo (_ICCPageEvents_navigateToEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern for navigateTo.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_navigateToDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_navigateTo (_ICCPageEvents_navigateToEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_navigateToDelegate != null ) && ( oSinkHelper.m_navigateToDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// After break, later sinks holding an equal delegate stay connected.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_GetSelectedTextAndPos (_ICCPageEvents_GetSelectedTextAndPosEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern for GetSelectedTextAndPos.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_GetSelectedTextAndPosDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_GetSelectedTextAndPos (_ICCPageEvents_GetSelectedTextAndPosEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_GetSelectedTextAndPosDelegate != null ) && ( oSinkHelper.m_GetSelectedTextAndPosDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_GetSelectedComponents (_ICCPageEvents_GetSelectedComponentsEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern for GetSelectedComponents.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_GetSelectedComponentsDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_GetSelectedComponents (_ICCPageEvents_GetSelectedComponentsEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_GetSelectedComponentsDelegate != null ) && ( oSinkHelper.m_GetSelectedComponentsDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

		public void add_isPastePossible (_ICCPageEvents_isPastePossibleEventHandler handler)
		{
			lock(this) 
			{
				// If this is the first event handler added, establish connection.
				if ( m_ConnectionPoint == null )
				{
					Init ();
				}

				// Create Sink Helper and insert it in the list of sinks.
				_ICCPageEvents_SinkHelper oSinkHelper = new _ICCPageEvents_SinkHelper();
				int  iCookie = 0;
				// Same pattern for isPastePossible.
				m_ConnectionPoint.Advise (oSinkHelper, out iCookie);
				oSinkHelper.m_dwCookie = iCookie;
				oSinkHelper.m_isPastePossibleDelegate = handler;
				m_aEventSinkHelpers.Add (oSinkHelper);

			}
		}

		public void remove_isPastePossible (_ICCPageEvents_isPastePossibleEventHandler handler)
		{
			lock(this) 
			{
				// Validate that the sink list is initialized and contains sinks.
				if ( m_aEventSinkHelpers != null )
				{
					int             iCount = m_aEventSinkHelpers.Count;

					// Find the sink to remove from the list of sinks.
					for ( int  i = 0; i < iCount; i ++ )
					{
						_ICCPageEvents_SinkHelper oSinkHelper = (_ICCPageEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if ( ( oSinkHelper.m_isPastePossibleDelegate != null ) && ( oSinkHelper.m_isPastePossibleDelegate.Equals (handler) ) )
						{
							// Remove the sink from the list and unadvise from the connection point.
							m_aEventSinkHelpers.RemoveAt (i);
							// Closing happens only when this removal empties the shared list.
							m_ConnectionPoint.Unadvise (oSinkHelper.m_dwCookie);

							// If we have no more sinks in the list, release Connection Point.
							if ( iCount == 1 )
							{
								Marshal.ReleaseComObject (m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}

        /// <summary>
        /// Initializes a new instance of _ICCPageEvents_EventProvider.
        /// Get the ConnectionPointContainer from the object we are connecting to.
        /// </summary>
        /// <param name="obj">Object to connect to.</param>
		public _ICCPageEvents_EventProvider (object obj)
		{
			// The cast throws InvalidCastException when obj does not expose
			// IConnectionPointContainer. No connection is made here; that waits for the first add.
			m_ConnectionPointContainer = (IConnectionPointContainer)obj;
		}
      
		// Call Dispose to release the Connection Point.
		public void Dispose ()
		{
			// Dispose delegates teardown to the instance's Finalize method through reflection and
			// then suppresses finalization, so the teardown does not run a second time on the
			// finalizer thread.
			GetType ().GetMethod ("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (this, null);
         GC.SuppressFinalize(this);
		}

	}

    #endregion

}
