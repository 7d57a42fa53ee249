/*
 * Declares a COM event sink with no event methods of its own, and an event provider that reaches a
 * source object's connection point for the page XML file events interface. The provider keeps the
 * object passed to its constructor as a connection-point container and connects nothing until Init
 * runs. Init looks up the connection point by interface ID and starts an empty sink list.
 */
namespace BraraDor
{
    using System;


    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ICCSPageXMLFileEvents_SinkHelper : _ICCSPageXMLFileEvents
    {

        /// <summary>
        /// Cookie from the connection point's Advise; it is 0 until set.
        /// </summary>
        public int m_dwCookie;

        internal _ICCSPageXMLFileEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }


    sealed partial class _ICCSPageXMLFileEvents_EventProvider : _ICCSPageXMLFileEvents_Event, System.IDisposable
    {

        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private System.Collections.ArrayList m_aEventSinkHelpers;

        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            System.Guid tmpIID = new System.Guid(new byte[] {
                        114,
                        160,
                        48,
                        30,
                        5,
                        194,
                        55,
                        70,
                        184,
                        239,
                        68,
                        211,
                        80,
                        113,
                        147,
                        221});
            // FindConnectionPoint throws if the container has no connection point for this ID, and
            // then both fields stay unset.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public _ICCSPageXMLFileEvents_EventProvider(object obj0)
        {
            // The cast throws InvalidCastException when obj0 does not implement
            // IConnectionPointContainer; a null obj0 is stored as null.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(obj0));
        }

        /// <summary>
        /// Calls Cleanup directly and then suppresses finalization, so cleanup happens once.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            System.GC.SuppressFinalize(this);
        }
    }
}
