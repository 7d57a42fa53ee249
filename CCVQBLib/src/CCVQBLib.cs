/*
 * Declares the managed interop surface for a COM designer control: the dispatch interface _DCCVQB,
 * its coclass wrapper CCVQBClass, the CCVQB interface that lets C# create that class with new, the
 * command ids used by queryCommand and executeCommand, and an empty event interface. None of the
 * members has a managed body; the runtime forwards each call to the COM object by its DispId.
 * Event wiring runs through _DCCVQBEvents_EventProvider. It takes the object as an
 * IConnectionPointContainer, finds the event connection point in Init, and in Cleanup unadvises
 * each sink helper by its cookie and releases the point.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace CCVQBLib
{
    /// <summary>
    /// Sink object for the event connection point; because the event interface it implements
    /// declares nothing, its only state is the connection cookie.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DCCVQBEvents_SinkHelper : _DCCVQBEvents
    {
        /// <summary>
        /// Cookie identifying this sink's connection; Cleanup passes it to Unadvise for each helper
        /// in the provider's list.
        /// </summary>
        public int m_dwCookie;
        internal _DCCVQBEvents_SinkHelper() 
        {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _DCCVQBEvents_EventProvider : _DCCVQBEvents_Event, IDisposable
    {
        #region Member Variables
        
        /// <summary>
        /// Set from the COM object by the constructor; Init asks it for the event connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds the sink helpers whose cookies Cleanup unadvises; Init creates it empty and
        /// Cleanup sets it to null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until Init finds a point and again after Cleanup; Cleanup treats null as nothing to
        /// release.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        #endregion

        #region Constructor

        /// <summary>
        /// Looks up the connection point for the event IID, then creates an empty helper list; the
        /// point must exist before Cleanup has anything to unadvise. FindConnectionPoint reports a
        /// failing HRESULT as an exception, which leaves m_ConnectionPoint and the list unset.
        /// </summary>
        private void Init() 
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // Built from the same value as the Guid attribute on _DCCVQBEvents, so the point found
            // is the one for that interface.
            Guid tmpIID = new Guid(unchecked((int)0x9ecce06e), unchecked((short)0xaac6), (short)0x4ce9, new byte[] { 0x81, 0x59, 0xd5, 0xcf, 0x2a, 0x8c, 0x22, 0x70 });
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Only stores the container and looks nothing up; the cast throws InvalidCastException if
        /// obj does not implement IConnectionPointContainer.
        /// </summary>
        public _DCCVQBEvents_EventProvider(Object obj)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)obj;
        }

        #endregion

        #region Finalization

        /// <summary>
        /// Unadvises and releases through Cleanup, then tells the GC this instance needs no
        /// finalization; a second call does nothing because Cleanup returns once m_ConnectionPoint
        /// is null.
        /// </summary>
        public void Dispose() {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Command ids passed as cmd to queryCommand and executeCommand; the numeric values cross the
    /// COM boundary as they are, so existing values must keep their numbers.
    /// </summary>
    [Guid("FC2CF8B2-539D-4584-AB9A-BC9DE7CEC136")]
    public enum CCVQBCMDID
    {
        /// <summary>
        /// Zero, so it is also the value of default(CCVQBCMDID).
        /// </summary>
        CMD_NONE = 0,
        CMD_CONNECTIONS = 1,
        CMD_REFRESHCONNECTION = 2,
        CMD_ADDPROCEDUREPARAMETER = 3,
        CMD_PROPPROCEDUREPARAMETER = 4,
        CMD_DELETEPROCEDUREPARAMETER = 5,
        CMD_REBUILDSQL = 6,
        CMD_ADDSQLPARAMETER = 7,
        CMD_PROPSQLPARAMETER = 8,
        CMD_DELETESQLPARAMETER = 9,
        CMD_ADDSQLPARAMETERTOSQL = 10,
        CMD_PROPTABLEPARAMETER = 11,
        CMD_DELETETABLEPARAMETER = 12,
        CMD_ADDTABLEPARAMETER = 13,
        CMD_ISTABLEEXIST = 14,
        CMD_UNDO = 15,
        CMD_REDO = 16,
        CMD_INSERTBRACKETS = 17,
        CMD_REMOVEBRACKETS = 18,
        CMD_EDITCONDITION = 19,
        CMD_APPLYFOCUS = 20,
        CMD_EDITCONNECTION = 21,
        CMD_CHANGECONNECTION = 22,
        CMD_DIALOGMODE = 23,
        CMD_SOURCETYPE = 24,
        CMD_DATASOURCE = 25
    }
    /// <summary>
    /// Runtime-backed wrapper for the COM coclass, normally obtained through new CCVQB(). The
    /// extern members have no managed code: each call is dispatched to the COM object's member with
    /// the same DispId, and ComSourceInterfaces names _DCCVQBEvents as the source interface in its
    /// null-terminated list form.
    /// </summary>
    [ComImport, Guid("9F0310B5-7D29-4943-B70D-227D9BA0715B"), TypeLibType((short)34), ComSourceInterfaces("CCVQBLib._DCCVQBEvents\0\0"), ClassInterface((short)0)]
    public class CCVQBClass : _DCCVQB, CCVQB, _DCCVQBEvents_Event
    {
        /// <summary>
        /// DispIds must stay equal to those on _DCCVQB; DispId 11 is the dirty property.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1)]
        public virtual extern void setXml([MarshalAs(UnmanagedType.IDispatch)] object pProjectDisp, [MarshalAs(UnmanagedType.BStr)] string connectionName, [MarshalAs(UnmanagedType.BStr)] string xml);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)]
        public virtual extern string getXml();

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(3)]
        public virtual extern int getModeCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        public virtual extern string getModeCaption(int mode);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        public virtual extern bool activateMode(int mode);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(6)]
        public virtual extern void activateEditMode(int mode);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(7)]
        public virtual extern bool queryCommand(CCVQBCMDID cmd);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(8)]
        public virtual extern bool executeCommand(CCVQBCMDID cmd, [MarshalAs(UnmanagedType.BStr)] string param);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(9)]
        public virtual extern int applyFocus();

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        public virtual extern void save();

        /// <summary>
        /// DispId 12 follows 10 here because 11 is taken by the property declared at the end.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(12)]
        public virtual extern void showTableDialog();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(13)]
        public virtual extern string getConnection();

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(14)]
        public virtual extern int getMode();

        [DispId(11)]
        public virtual extern bool dirty { get; set; }
    }
    /// <summary>
    /// Dispatch-only interface (InterfaceType 2 is InterfaceIsIDispatch), so members bind by DispId
    /// through IDispatch::Invoke rather than by their position in this declaration.
    /// </summary>
    [ComImport, Guid("09E7E2E1-954F-4D6E-A526-0DB1C97CAFDD"), InterfaceType((short)2), TypeLibType((short)4096)]
    public interface _DCCVQB
    {
        /// <summary>
        /// The project object goes across as an IDispatch pointer and both strings as BSTRs.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1)]
        void setXml([MarshalAs(UnmanagedType.IDispatch)] object pProjectDisp, [MarshalAs(UnmanagedType.BStr)] string connectionName, [MarshalAs(UnmanagedType.BStr)] string xml);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)]
        string getXml();

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(3)]
        int getModeCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        string getModeCaption(int mode);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        bool activateMode(int mode);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(6)]
        void activateEditMode(int mode);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(7)]
        bool queryCommand(CCVQBCMDID cmd);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(8)]
        bool executeCommand(CCVQBCMDID cmd, [MarshalAs(UnmanagedType.BStr)] string param);

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(9)]
        int applyFocus();

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        void save();

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(12)]
        void showTableDialog();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(13)]
        string getConnection();

        [MethodImplAttribute(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(14)]
        int getMode();

        [DispId(11)]
        bool dirty { get; set; }
    }

    /// <summary>
    /// Shares the GUID of _DCCVQB; the CoClass attribute makes new CCVQB() create a CCVQBClass, and
    /// inheriting _DCCVQBEvents_Event brings in the event side.
    /// </summary>
    [ComImport, Guid("09E7E2E1-954F-4D6E-A526-0DB1C97CAFDD"), CoClass(typeof(CCVQBClass))]
    public interface CCVQB : _DCCVQB, _DCCVQBEvents_Event { }

    /// <summary>
    /// The designer's event interface declares no events; the sink only has to be advised.
    /// </summary>
    [ComImport, Guid("9ECCE06E-AAC6-4CE9-8159-D5CF2A8C2270"), InterfaceType((short)2), TypeLibType((short)4096)]
    public interface _DCCVQBEvents { }

    /// <summary>
    /// ComEventInterface ties this interface to _DCCVQBEvents and names _DCCVQBEvents_EventProvider
    /// as the class the runtime uses to connect its events; ComVisible(false) keeps it out of the
    /// COM view.
    /// </summary>
    [ComEventInterface(typeof(_DCCVQBEvents), typeof(_DCCVQBEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface _DCCVQBEvents_Event { }

    internal sealed partial class _DCCVQBEvents_EventProvider
    {
        /// <summary>
        /// Disconnects every sink and releases the connection point; returning early on a null
        /// point covers both a provider whose Init never found one and a repeated call.
        /// </summary>
        private void Cleanup()
        {
            if (m_ConnectionPoint == null) return;
            // Unadvise runs on the live point before it is released, since the released reference
            // can no longer be used to disconnect.
            foreach (_DCCVQBEvents_SinkHelper h in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(h.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            // Nulling both fields makes any later call return at the first check instead of
            // unadvising or releasing twice.
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }
}
