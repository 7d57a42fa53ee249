/*
 * Implements the connections event interface as a COM class whose close-all handler does nothing
 * and returns zero.
 */
using System;
using System.Runtime.InteropServices;

namespace CCDB
{
    [Guid("0C3DCD26-ABA4-4d38-95A3-67F6D1E99A72")]
    [ProgId("CCDB5.ConnectionEvents")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ConnectionEvents : _IConnectionsEvents
    {
        public int OnCloseAll()
        {
            return 0;
        }
    }
}
