/*
 * Holds the integer codes compared against a connection's State. These are non-const static
 * fields, so any caller can reassign them.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
namespace CCDB
{
    /// <summary>
    /// Состояния соединения <see cref="Connection"/>.
    /// </summary>    
    [Guid("DD1B86C6-F20B-48E3-9F81-E5DB4C0E6BB3")]
    [ProgId("CCDB5.ConnectionStates")]
    public static class ConnectionStates
    {
        public static int Open = 1;
        public static int Closed = 0;
    }
}
