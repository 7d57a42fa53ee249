/*
 * Bridges a COM object's file-system event connection point to .NET delegates: each handler added
 * for one of seven folder or file events gets its own sink helper, which is advised on the
 * connection point and kept in a list with its cookie. The connection point is looked up lazily on
 * the first add and released again once the last registered helper is removed, so it is reacquired
 * if handlers are added later. Every add and remove holds a lock on this instance, which guards
 * the shared list and connection point.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;

namespace CCPROJECTLib
{
    internal sealed partial class _ICCFileSystemEvents_EventProvider : _ICCFileSystemEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never released or cleared here; Init queries it each
        /// time the connection point has to be found again.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One entry per successful add, in registration order; it is null before the first add and
        /// again after the last remove empties it.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Non-null exactly while at least one sink is advised; the add methods test it for null to
        /// decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Callers hold the instance lock. Fails with an exception from the COM call if the
        /// container has no connection point for this interface, leaving both fields unchanged so a
        /// later add tries again.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pCP = null;
            Guid gUID;
            // Guid(byte[]) needs exactly 16 bytes; these identify the event interface whose
            // connection point is requested.
            byte[] b = new byte[] { 0x26, 0x48, 0x89, 80, 0x70, 0x15, 0xe4, 0x44, 0x90, 7, 0xe7, 0x55, 0x8a, 15, 170, 0x4a };
            gUID = new Guid(b);

            // A failing HRESULT surfaces as an exception here, so the assignment and list creation
            // below are skipped.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref gUID, out pCP);
            this.m_ConnectionPoint = (IConnectionPoint)pCP;
            // A fresh list is created on every Init, which matters because the remove methods set
            // the list to null when they release the connection point.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// A handler added twice gets two separate sinks and cookies, so the source calls it twice
        /// per event until it is removed twice.
        /// </summary>
        public void add_OnFolderDeleted(_ICCFileSystemEvents_OnFolderDeletedEventHandler h)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ICCFileSystemEvents_SinkHelper item = new _ICCFileSystemEvents_SinkHelper();
                int cookie = 0;
                // If Advise throws, the helper is never added to the list, so no cookie is left to
                // unadvise.
                this.m_ConnectionPoint.Advise(item, out cookie);
                item.m_dwCookie = cookie;
                item.m_OnFolderDeletedDelegate = h;
                // The helper stays in the list so remove can later find it by its delegate and
                // pass its cookie to Unadvise.
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Removing a handler that was never added, or removing after everything has already been
        /// released, finds no match and does nothing.
        /// </summary>
        public void remove_OnFolderDeleted(_ICCFileSystemEvents_OnFolderDeletedEventHandler h)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    foreach (_ICCFileSystemEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        // Equals compares delegate target and method, so only an equal delegate
                        // matches; with duplicates only the first matching helper is removed.
                        if ((helper.m_OnFolderDeletedDelegate != null) && helper.m_OnFolderDeletedDelegate.Equals(h))
                        {
                            // Modifying the ArrayList invalidates the foreach enumerator; the
                            // break below ends the loop before the next MoveNext could throw.
                            this.m_aEventSinkHelpers.Remove(helper);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // For example, add A then B gives two helpers; removing A leaves one
                            // and keeps the connection point, and removing B reaches zero here,
                            // releases it, and the next add calls Init again.
                            if (this.m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Required, not just an early exit: the list was changed above, and
                            // continuing the enumeration would throw InvalidOperationException.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the folder-deleted add, but the new helper carries only the
        /// folder-created delegate.
        /// </summary>
        public void add_OnFolderCreated(_ICCFileSystemEvents_OnFolderCreatedEventHandler h)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ICCFileSystemEvents_SinkHelper item = new _ICCFileSystemEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(item, out cookie);
                item.m_dwCookie = cookie;
                item.m_OnFolderCreatedDelegate = h;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Helpers created for other events have this delegate field null, so the null check skips
        /// them without calling Equals.
        /// </summary>
        public void remove_OnFolderCreated(_ICCFileSystemEvents_OnFolderCreatedEventHandler h)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    foreach (_ICCFileSystemEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        if ((helper.m_OnFolderCreatedDelegate != null) && helper.m_OnFolderCreatedDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.Remove(helper);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (this.m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each handler still costs one Advise call, even when sinks for other events are already
        /// advised on the same connection point.
        /// </summary>
        public void add_OnFileCreated(_ICCFileSystemEvents_OnFileCreatedEventHandler h)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ICCFileSystemEvents_SinkHelper item = new _ICCFileSystemEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(item, out cookie);
                item.m_dwCookie = cookie;
                item.m_OnFileCreatedDelegate = h;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// The shared connection point is released only when no helpers for any event remain, not
        /// when the last file-created handler goes.
        /// </summary>
        public void remove_OnFileCreated(_ICCFileSystemEvents_OnFileCreatedEventHandler h)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    foreach (_ICCFileSystemEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        if ((helper.m_OnFileCreatedDelegate != null) && helper.m_OnFileCreatedDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.Remove(helper);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (this.m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazy Init here means constructing the provider does not touch the connection point; the
        /// first add of any event does.
        /// </summary>
        public void add_OnFileDeleted(_ICCFileSystemEvents_OnFileDeletedEventHandler h)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ICCFileSystemEvents_SinkHelper item = new _ICCFileSystemEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(item, out cookie);
                item.m_dwCookie = cookie;
                item.m_OnFileDeletedDelegate = h;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Same removal rules as the other events: first matching helper, then Unadvise with its
        /// stored cookie, then release if the list is empty.
        /// </summary>
        public void remove_OnFileDeleted(_ICCFileSystemEvents_OnFileDeletedEventHandler h)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    foreach (_ICCFileSystemEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        if ((helper.m_OnFileDeletedDelegate != null) && helper.m_OnFileDeletedDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.Remove(helper);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (this.m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The helper is advised before its delegate is assigned; both steps run under the same
        /// lock as removal.
        /// </summary>
        public void add_OnFolderRenamed(_ICCFileSystemEvents_OnFolderRenamedEventHandler h)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ICCFileSystemEvents_SinkHelper item = new _ICCFileSystemEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(item, out cookie);
                item.m_dwCookie = cookie;
                item.m_OnFolderRenamedDelegate = h;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// A remove racing an add on another thread waits on the instance lock, so the list and
        /// connection point are never seen half updated.
        /// </summary>
        public void remove_OnFolderRenamed(_ICCFileSystemEvents_OnFolderRenamedEventHandler h)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    foreach (_ICCFileSystemEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        if ((helper.m_OnFolderRenamedDelegate != null) && helper.m_OnFolderRenamedDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.Remove(helper);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (this.m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Identical flow to the other adds; only the delegate field set on the helper differs.
        /// </summary>
        public void add_OnFileRenamed(_ICCFileSystemEvents_OnFileRenamedEventHandler h)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ICCFileSystemEvents_SinkHelper item = new _ICCFileSystemEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(item, out cookie);
                item.m_dwCookie = cookie;
                item.m_OnFileRenamedDelegate = h;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// After the final release, m_aEventSinkHelpers is null, so a further remove returns at the
        /// null check.
        /// </summary>
        public void remove_OnFileRenamed(_ICCFileSystemEvents_OnFileRenamedEventHandler h)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    foreach (_ICCFileSystemEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        if ((helper.m_OnFileRenamedDelegate != null) && helper.m_OnFileRenamedDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.Remove(helper);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (this.m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The last event kind handled here; each of the seven add methods calls Init only when the
        /// connection point is null.
        /// </summary>
        public void add_OnFileMoved(_ICCFileSystemEvents_OnFileMovedEventHandler h)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ICCFileSystemEvents_SinkHelper item = new _ICCFileSystemEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(item, out cookie);
                item.m_dwCookie = cookie;
                item.m_OnFileMovedDelegate = h;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// The last remove method; it shares the same list and connection point as the other six
        /// and can therefore trigger the release for all of them.
        /// </summary>
        public void remove_OnFileMoved(_ICCFileSystemEvents_OnFileMovedEventHandler h)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    foreach (_ICCFileSystemEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        if ((helper.m_OnFileMovedDelegate != null) && helper.m_OnFileMovedDelegate.Equals(h))
                        {
                            this.m_aEventSinkHelpers.Remove(helper);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (this.m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer; no connection point is requested until a handler is added.
        /// </summary>
        public _ICCFileSystemEvents_EventProvider([In, MarshalAs(UnmanagedType.IUnknown)] object ConnectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)ConnectionPointContainer;
        }

        public void Dispose()
        {
            // Cleanup is defined in another part of this partial class; it unadvises every sink
            // and releases the connection point.
            this.Cleanup();
            // Stops the runtime from finalizing this object after the explicit cleanup has already
            // run.
            GC.SuppressFinalize(this);
        }
    }
}
