/*
 * Exposes a COM library to .NET code. One part is a provider that maps .NET add and remove calls
 * for seven messages-window events onto a COM connection point. The other part is a set of
 * ComImport classes whose extern methods the runtime forwards to the COM object, plus an enum of
 * entry priority values. The provider is built around one COM object. Its connection point and its
 * list of sink helpers are created on the first add of any event and released when the last sink
 * is removed. After that, a later add starts the cycle again.
 */
namespace BraraDor {
  internal sealed partial class _IMessagesWindowEvents_EventProvider : _IMessagesWindowEvents_Event, System.IDisposable {
    /// <summary>
    /// Set once by the constructor; it is read only by Init, to look up the connection point.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Holds every sink helper that is currently advised. It is null before the first add and again
    /// after the last remove; the remove methods test for that null before searching.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// Null means not yet initialized, or released after the last unsubscribe. The add methods test
    /// this field to decide whether Init must run first.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
    /// <summary>
    /// Called only from an add method, inside the lock, while m_ConnectionPoint is null. It finds
    /// the connection point for the event interface and starts an empty helper list.
    /// </summary>
    void Init()
    {
      System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
      // These sixteen bytes form the interface id passed to FindConnectionPoint. They must name
      // the event source interface of the wrapped COM object, or the lookup fails.
      System.Guid tmpGuid = new System.Guid(new byte[] {188, 195, 46, 24, 243, 13, 40, 66, 156, 225, 116, 246, 44, 135, 23, 42});
      // A failing HRESULT surfaces as an exception here. The fields then stay unset, so the next
      // add calls Init again.
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmp);
      m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint) tmp;
      // A fresh list is safe to create here, because a null connection point only occurs together
      // with a null or never-created list.
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }
    /// <summary>
    /// Subscription steps shared by every add method: create a helper, Advise it to get a cookie,
    /// store the cookie and the handler, then record the helper.
    /// </summary>
    public void add_OnClearLog(_IMessagesWindowEvents_OnClearLogEventHandler value)
    {
      // The lock makes concurrent add and remove calls on one provider take turns. As a result,
      // Init runs once and the list and connection point change together.
      lock (this) {
        if (m_ConnectionPoint == null) Init();
        _IMessagesWindowEvents_SinkHelper esh = new _IMessagesWindowEvents_SinkHelper();
        int cookie;
        // If Advise throws, the exception leaves before the helper is stored, so the list never
        // holds a helper without a valid cookie.
        m_ConnectionPoint.Advise(esh, out cookie);
        // The cookie is kept on the helper because Unadvise in the matching remove method needs it
        // to cancel this exact advise.
        esh.m_dwCookie = cookie;
        // Only this field is set, and it is the field that remove_OnClearLog tests, so helpers for
        // other events are never matched here.
        esh.m_OnClearLogDelegate = value;
        m_aEventSinkHelpers.Add(esh);
      }
    }
    /// <summary>
    /// Searches linearly for the first helper whose OnClearLog delegate equals value, and unadvises
    /// only that one. For example, a handler added twice creates two helpers: one remove drops the
    /// first, and the second stays advised until another remove.
    /// </summary>
    public void remove_OnClearLog(_IMessagesWindowEvents_OnClearLogEventHandler value)
    {
      lock (this) {
        // With nothing subscribed, the call returns with no effect. A handler that was never added
        // also has no effect, because nothing matches.
        if (m_aEventSinkHelpers == null) return;
        // The count is taken before any removal. The loop breaks right after a removal, so the
        // stale bound is never used past it.
        int count = m_aEventSinkHelpers.Count;
        for (int index = 0; index < count; ) {
          _IMessagesWindowEvents_SinkHelper esh = (_IMessagesWindowEvents_SinkHelper) m_aEventSinkHelpers[index];
          // Delegate.Equals compares both target and method, so a new delegate for the same method
          // on the same instance still matches. The null test skips helpers that belong to other
          // events.
          if (esh.m_OnClearLogDelegate != null && esh.m_OnClearLogDelegate.Equals(value)) {
            // The helper leaves the list before Unadvise runs, so an exception from Unadvise still
            // leaves it out of the list.
            m_aEventSinkHelpers.RemoveAt(index);
            m_ConnectionPoint.Unadvise(esh.m_dwCookie);
            // Here count is the size before removal, so 1 means the list is now empty. Example:
            // one subscriber, so count is 1. RemoveAt leaves 0 entries, the connection point is
            // released, and both fields return to null.
            if (count == 1) {
              // ReleaseComObject lowers the wrapper's reference count on the connection point,
              // instead of waiting for garbage collection.
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
          // The index advances only on a miss; a match ends the loop through break.
          ++index;
        }
      }
    }
    /// <summary>
    /// Same steps as add_OnClearLog, but the handler goes into m_OnAddLogEntryDelegate, which is
    /// where remove_OnAddLogEntry looks for it.
    /// </summary>
    public void add_OnAddLogEntry(_IMessagesWindowEvents_OnAddLogEntryEventHandler value)
    {
      lock (this) {
        if (m_ConnectionPoint == null) Init();
        _IMessagesWindowEvents_SinkHelper esh = new _IMessagesWindowEvents_SinkHelper();
        int cookie;
        m_ConnectionPoint.Advise(esh, out cookie);
        esh.m_dwCookie = cookie;
        esh.m_OnAddLogEntryDelegate = value;
        m_aEventSinkHelpers.Add(esh);
      }
    }
    /// <summary>
    /// Same search and release logic as remove_OnClearLog, matching on m_OnAddLogEntryDelegate.
    /// </summary>
    public void remove_OnAddLogEntry(_IMessagesWindowEvents_OnAddLogEntryEventHandler value)
    {
      lock (this) {
        if (m_aEventSinkHelpers == null) return;
        int count = m_aEventSinkHelpers.Count;
        for (int index = 0; index < count; ) {
          _IMessagesWindowEvents_SinkHelper esh = (_IMessagesWindowEvents_SinkHelper) m_aEventSinkHelpers[index];
          if (esh.m_OnAddLogEntryDelegate != null && esh.m_OnAddLogEntryDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(index);
            m_ConnectionPoint.Unadvise(esh.m_dwCookie);
            if (count == 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
          ++index;
        }
      }
    }
    /// <summary>
    /// Same steps as add_OnClearLog, storing the handler in m_ShowDelegate.
    /// </summary>
    public void add_Show(_IMessagesWindowEvents_ShowEventHandler value)
    {
      lock (this) {
        if (m_ConnectionPoint == null) Init();
        _IMessagesWindowEvents_SinkHelper esh = new _IMessagesWindowEvents_SinkHelper();
        int cookie;
        m_ConnectionPoint.Advise(esh, out cookie);
        esh.m_dwCookie = cookie;
        esh.m_ShowDelegate = value;
        m_aEventSinkHelpers.Add(esh);
      }
    }
    /// <summary>
    /// Same search and release logic as remove_OnClearLog, matching on m_ShowDelegate.
    /// </summary>
    public void remove_Show(_IMessagesWindowEvents_ShowEventHandler value)
    {
      lock (this) {
        if (m_aEventSinkHelpers == null) return;
        int count = m_aEventSinkHelpers.Count;
        for (int index = 0; index < count; ) {
          _IMessagesWindowEvents_SinkHelper esh = (_IMessagesWindowEvents_SinkHelper) m_aEventSinkHelpers[index];
          if (esh.m_ShowDelegate != null && esh.m_ShowDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(index);
            m_ConnectionPoint.Unadvise(esh.m_dwCookie);
            // Removing the last Show subscriber also releases the connection point, even if it was
            // only this event that had ever been subscribed.
            if (count == 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
          ++index;
        }
      }
    }
    /// <summary>
    /// Same steps as add_OnClearLog, storing the handler in m_OnAddFindEntryDelegate.
    /// </summary>
    public void add_OnAddFindEntry(_IMessagesWindowEvents_OnAddFindEntryEventHandler value)
    {
      lock (this) {
        if (m_ConnectionPoint == null) Init();
        _IMessagesWindowEvents_SinkHelper esh = new _IMessagesWindowEvents_SinkHelper();
        int cookie;
        m_ConnectionPoint.Advise(esh, out cookie);
        esh.m_dwCookie = cookie;
        esh.m_OnAddFindEntryDelegate = value;
        m_aEventSinkHelpers.Add(esh);
      }
    }
    /// <summary>
    /// Same search and release logic, matching on m_OnAddFindEntryDelegate.
    /// </summary>
    public void remove_OnAddFindEntry(_IMessagesWindowEvents_OnAddFindEntryEventHandler value)
    {
      lock (this) {
        if (m_aEventSinkHelpers == null) return;
        int count = m_aEventSinkHelpers.Count;
        for (int index = 0; index < count; ) {
          _IMessagesWindowEvents_SinkHelper esh = (_IMessagesWindowEvents_SinkHelper) m_aEventSinkHelpers[index];
          if (esh.m_OnAddFindEntryDelegate != null && esh.m_OnAddFindEntryDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(index);
            m_ConnectionPoint.Unadvise(esh.m_dwCookie);
            if (count == 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
          ++index;
        }
      }
    }
    /// <summary>
    /// Same steps as add_OnClearLog, storing the handler in m_OnStartFindDelegate.
    /// </summary>
    public void add_OnStartFind(_IMessagesWindowEvents_OnStartFindEventHandler value)
    {
      lock (this) {
        if (m_ConnectionPoint == null) Init();
        _IMessagesWindowEvents_SinkHelper esh = new _IMessagesWindowEvents_SinkHelper();
        int cookie;
        m_ConnectionPoint.Advise(esh, out cookie);
        esh.m_dwCookie = cookie;
        esh.m_OnStartFindDelegate = value;
        m_aEventSinkHelpers.Add(esh);
      }
    }
    /// <summary>
    /// Same search and release logic, matching on m_OnStartFindDelegate.
    /// </summary>
    public void remove_OnStartFind(_IMessagesWindowEvents_OnStartFindEventHandler value)
    {
      lock (this) {
        if (m_aEventSinkHelpers == null) return;
        int count = m_aEventSinkHelpers.Count;
        for (int index = 0; index < count; ) {
          _IMessagesWindowEvents_SinkHelper esh = (_IMessagesWindowEvents_SinkHelper) m_aEventSinkHelpers[index];
          if (esh.m_OnStartFindDelegate != null && esh.m_OnStartFindDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(index);
            m_ConnectionPoint.Unadvise(esh.m_dwCookie);
            if (count == 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
          ++index;
        }
      }
    }
    /// <summary>
    /// Same steps as add_OnClearLog, storing the handler in m_OnFinishFindDelegate.
    /// </summary>
    public void add_OnFinishFind(_IMessagesWindowEvents_OnFinishFindEventHandler value)
    {
      lock (this) {
        if (m_ConnectionPoint == null) Init();
        _IMessagesWindowEvents_SinkHelper esh = new _IMessagesWindowEvents_SinkHelper();
        int cookie;
        m_ConnectionPoint.Advise(esh, out cookie);
        esh.m_dwCookie = cookie;
        esh.m_OnFinishFindDelegate = value;
        m_aEventSinkHelpers.Add(esh);
      }
    }
    /// <summary>
    /// Same search and release logic, matching on m_OnFinishFindDelegate.
    /// </summary>
    public void remove_OnFinishFind(_IMessagesWindowEvents_OnFinishFindEventHandler value)
    {
      lock (this) {
        if (m_aEventSinkHelpers == null) return;
        int count = m_aEventSinkHelpers.Count;
        for (int index = 0; index < count; ) {
          _IMessagesWindowEvents_SinkHelper esh = (_IMessagesWindowEvents_SinkHelper) m_aEventSinkHelpers[index];
          if (esh.m_OnFinishFindDelegate != null && esh.m_OnFinishFindDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(index);
            m_ConnectionPoint.Unadvise(esh.m_dwCookie);
            if (count == 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
          ++index;
        }
      }
    }
    /// <summary>
    /// Same steps as add_OnClearLog, storing the handler in m_OnClearFindDelegate.
    /// </summary>
    public void add_OnClearFind(_IMessagesWindowEvents_OnClearFindEventHandler value)
    {
      lock (this) {
        if (m_ConnectionPoint == null) Init();
        _IMessagesWindowEvents_SinkHelper esh = new _IMessagesWindowEvents_SinkHelper();
        int cookie;
        m_ConnectionPoint.Advise(esh, out cookie);
        esh.m_dwCookie = cookie;
        esh.m_OnClearFindDelegate = value;
        m_aEventSinkHelpers.Add(esh);
      }
    }
    /// <summary>
    /// Same search and release logic, matching on m_OnClearFindDelegate.
    /// </summary>
    public void remove_OnClearFind(_IMessagesWindowEvents_OnClearFindEventHandler value)
    {
      lock (this) {
        if (m_aEventSinkHelpers == null) return;
        int count = m_aEventSinkHelpers.Count;
        for (int index = 0; index < count; ) {
          _IMessagesWindowEvents_SinkHelper esh = (_IMessagesWindowEvents_SinkHelper) m_aEventSinkHelpers[index];
          if (esh.m_OnClearFindDelegate != null && esh.m_OnClearFindDelegate.Equals(value)) {
            m_aEventSinkHelpers.RemoveAt(index);
            m_ConnectionPoint.Unadvise(esh.m_dwCookie);
            // Because all seven events share one list, the connection point is released only when
            // the helper removed was the last one of any event.
            if (count == 1) {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
          ++index;
        }
      }
    }
    /// <summary>
    /// No COM call happens here. An object that does not implement IConnectionPointContainer fails
    /// at this cast with InvalidCastException, before any subscription is attempted.
    /// </summary>
    public _IMessagesWindowEvents_EventProvider(object container)
    {
      m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
    }
    /// <summary>
    /// Runs Cleanup, then tells the garbage collector not to call a finalizer for this object.
    /// </summary>
    public void Dispose()
    {
      Cleanup();
      System.GC.SuppressFinalize(this);
    }
  }
  /// <summary>
  /// The attributes declare a COM class by its class id. Flag 2 is TypeLibTypeFlags.FCanCreate, and
  /// ClassInterfaceType.None (0) means no class interface is generated, so members are reached
  /// through the implemented interfaces.
  /// </summary>
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("0CAAF434-E2E5-4A89-9C78-63E4364D8A71")]
  [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
  [System.Runtime.InteropServices.ClassInterfaceAttribute((System.Int16) 0)]
  public class CCElementCollectionClass : ICCElementCollection, CCElementCollection, System.Collections.IEnumerable {
    /// <summary>
    /// Dispatch id -4 is the standard new-enumerator id. The custom marshaler wraps the COM
    /// IEnumVARIANT in an IEnumerator, so foreach works over the collection.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(-4)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern System.Collections.IEnumerator GetEnumerator();
    /// <summary>
    /// The InternalCall extern methods have no managed body; the runtime forwards each call to the
    /// COM object. The argument is marshaled as a VARIANT.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(7)]
    public virtual extern void Add([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] System.Object newVal);
    /// <summary>
    /// The index is passed through unchanged. Any failing HRESULT from the COM side surfaces as an
    /// exception.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(8)]
    public virtual extern void Remove(System.Int32 Index);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(9)]
    public virtual extern void removeAll();
    /// <summary>
    /// The sort methods take no arguments and return nothing; the COM object reorders the
    /// collection in place.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(10)]
    public virtual extern void sortAsStrings();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(11)]
    public virtual extern void sortElements();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(12)]
    public virtual extern void sortDatabases();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(13)]
    public virtual extern void sortTMessages();
  }
  /// <summary>
  /// These values cross the interop boundary as plain integers, so their numbers must stay as
  /// listed for the COM side to read them the same way.
  /// </summary>
  [System.Runtime.InteropServices.Guid("B05928D3-AF5F-4FB6-BDA4-6F539AAAF74C")]
  public enum CCMSGWINDOW_ENTRY_PRIORITY {
    CMWEP_NONE = 0,
    CMWEP_INFO = 1,
    CMWEP_WARNING = 2,
    CMWEP_ERROR = 3,
    CMWEP_FATAL_ERROR = 4,
    CMWEP_START_OPERATION = 5,
    CMWEP_END_OPERATION = 6,
  }
  /// <summary>
  /// ComSourceInterfaces names the event interface this class raises. The string is a list ended by
  /// two null characters, and it lets the runtime connect .NET event handlers to it.
  /// </summary>
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("9940367A-9635-4635-B488-D88FFEC4BC82")]
  [System.Runtime.InteropServices.ClassInterfaceAttribute((System.Int16) 0)]
  [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BraraDor._ICCSDiagramFileEvents\0\0")]
  [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
  public class CCSDiagramFileClass : ICCSDiagramFile, CCSDiagramFile, _ICCSDiagramFileEvents_Event {
    /// <summary>
    /// The diagram comes back through the out parameter as an IDispatch pointer, which the caller
    /// sees as a runtime wrapper object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetDiagram([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out System.Object ppDiagram);
    /// <summary>
    /// The diagram is passed in only, as an IDispatch pointer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void SetDiagram([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch), System.Runtime.InteropServices.InAttribute] System.Object pDiagram);
  }
  /// <summary>
  /// Unlike the file classes, this one lists no source interface, so it exposes no events.
  /// </summary>
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("14310B8D-E526-4C16-8DE4-507D0019F4E0")]
  [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
  [System.Runtime.InteropServices.ClassInterfaceAttribute((System.Int16) 0)]
  public class CCSDirectoryClass : ICCSDirectory, CCSDirectory {
    /// <summary>
    /// The path is sent as a BSTR. The Boolean uses the COM interop default marshaling,
    /// VARIANT_BOOL.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(1)]
    public virtual extern void Open([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sPath, [System.Runtime.InteropServices.InAttribute] System.Boolean bSubs);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(3)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern System.String GetRelativePathTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sPath);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(4)]
    public virtual extern void Close();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(7)]
    public virtual extern void Refresh();
    /// <summary>
    /// SpecialName marks this as the getter of a property that takes parameters: a recursion flag
    /// plus include and exclude filter strings. It returns an IDispatch object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(12)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.CompilerServices.SpecialName()]
    public virtual extern System.Object get_FilesEx2([System.Runtime.InteropServices.InAttribute] System.Boolean bRecursive, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sIncludeFilter, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sExcludeFilter);
  }
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("334C1C92-C9D3-4937-B8CE-2BBCACCB4DE1")]
  [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BraraDor.ICCSFileEvents\0\0")]
  [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
  [System.Runtime.InteropServices.ClassInterfaceAttribute((System.Int16) 0)]
  public partial class CCSFileClass : ICCSFile, CCSFile, ICCSFileEvents_Event {
    /// <summary>
    /// Method calls are forwarded to the COM object by dispatch id; the strings travel as BSTRs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(2)]
    public virtual extern void Open([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sPath);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(6)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern System.String GetRelativePathTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sPath);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(7)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    public virtual extern System.String GetRelativePathFrom([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sPath);
    /// <summary>
    /// Takes no arguments; the COM object acts on its own current state.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(10)]
    public virtual extern void Save();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(11)]
    public virtual extern void PasteText([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String sText);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(22)]
    public virtual extern void Load();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(24)]
    public virtual extern void SaveTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String bstrPath);
    /// <summary>
    /// The connection argument is marshaled as an interface pointer of the CCPROJECTLib event
    /// interface.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(25)]
    public virtual extern void SetActiveConnection([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.InAttribute] CCPROJECTLib.ICCSFileEvents pConnection);
    /// <summary>
    /// Both integers and the text are input-only. What lFrom and lCount refer to is decided by the
    /// COM object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(26)]
    public virtual extern void InsertText([System.Runtime.InteropServices.InAttribute] System.Int32 lFrom, [System.Runtime.InteropServices.InAttribute] System.Int32 lCount, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String bstrText);
  }
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("DB8B5172-8CAA-4CCA-849A-7478500CC746")]
  [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BraraDor.ICCSFilesEvents\0\0")]
  [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
  [System.Runtime.InteropServices.ClassInterfaceAttribute((System.Int16) 0)]
  public partial class CCSFilesClass : CCPROJECTLib.ICCSFiles, CCSFiles, ICCSFilesEvents_Event {
    /// <summary>
    /// Returns the file as an ICCSFile interface pointer looked up by the BSTR path.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(3)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
    public virtual extern ICCSFile GetFile([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String bstrPath);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(4)]
    public virtual extern void CloseFile([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.InAttribute] ICCSFile pFile);
    /// <summary>
    /// The argument is passed as an IDispatch pointer, input only.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(5)]
    public virtual extern void Initialize([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch), System.Runtime.InteropServices.InAttribute] System.Object pDisp);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(6)]
    public virtual extern void CleanUp();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(7)]
    public virtual extern void ChangePath([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String bstrOldPath, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String bstrNewPath);
    /// <summary>
    /// The answer comes back through the out Boolean rather than as a return value, so callers must
    /// read bRes after the call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispIdAttribute(8)]
    public virtual extern void IsFileInCollection([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.InAttribute] System.String bstrPath, out System.Boolean bRes);
  }
}
