/*
 * Receives event calls from a COM messages-window source and forwards each one to a .NET delegate.
 * The class implements _IMessagesWindowEvents so an instance can be handed to a COM connection
 * point as the sink. Each interface method checks its own delegate field and calls it with the
 * same arguments, so an event whose field is null is silently dropped. m_dwCookie holds the value
 * needed to disconnect that instance later.
 */
namespace BraraDor
{
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IMessagesWindowEvents_SinkHelper : _IMessagesWindowEvents
    {

        public _IMessagesWindowEvents_OnClearLogEventHandler m_OnClearLogDelegate;

        public _IMessagesWindowEvents_OnAddLogEntryEventHandler m_OnAddLogEntryDelegate;

        public _IMessagesWindowEvents_ShowEventHandler m_ShowDelegate;

        public _IMessagesWindowEvents_OnAddFindEntryEventHandler m_OnAddFindEntryDelegate;

        public _IMessagesWindowEvents_OnStartFindEventHandler m_OnStartFindDelegate;

        public _IMessagesWindowEvents_OnFinishFindEventHandler m_OnFinishFindDelegate;

        public _IMessagesWindowEvents_OnClearFindEventHandler m_OnClearFindDelegate;

        /// <summary>
        /// Connection cookie for this sink; it stays 0 until whoever registers the sink stores the
        /// value it got back.
        /// </summary>
        public int m_dwCookie;

        public void OnClearLog()
        {
            if ((this.m_OnClearLogDelegate != null))
            {
                this.m_OnClearLogDelegate();
            }
        }

        public void OnAddLogEntry(CCMSGWINDOW_ENTRY_PRIORITY priority, string message)
        {
            if ((this.m_OnAddLogEntryDelegate != null))
            {
                this.m_OnAddLogEntryDelegate(priority, message);
            }
        }

        public void Show(bool show)
        {
            if ((this.m_ShowDelegate != null))
            {
                this.m_ShowDelegate(show);
            }
        }

        /// <summary>
        /// All six arguments, including the untyped data object, reach the delegate exactly as
        /// received.
        /// </summary>
        public void OnAddFindEntry(string fileName, int line, int column, string text, bool flag, object data)
        {
            if ((this.m_OnAddFindEntryDelegate != null))
            {
                this.m_OnAddFindEntryDelegate(fileName, line, column, text, flag, data);
            }
        }

        public void OnStartFind(string searchText)
        {
            if ((this.m_OnStartFindDelegate != null))
            {
                this.m_OnStartFindDelegate(searchText);
            }
        }

        public void OnFinishFind()
        {
            if ((this.m_OnFinishFindDelegate != null))
            {
                this.m_OnFinishFindDelegate();
            }
        }

        public void OnClearFind()
        {
            if ((this.m_OnClearFindDelegate != null))
            {
                this.m_OnClearFindDelegate();
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly creates sinks; every delegate starts null, so no
        /// event does anything until a field is assigned.
        /// </summary>
        internal _IMessagesWindowEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnClearLogDelegate = null;
            this.m_OnAddLogEntryDelegate = null;
            this.m_ShowDelegate = null;
            this.m_OnAddFindEntryDelegate = null;
            this.m_OnStartFindDelegate = null;
            this.m_OnFinishFindDelegate = null;
            this.m_OnClearFindDelegate = null;
        }
    }
}
