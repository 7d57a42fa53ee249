using System.Runtime.InteropServices;

namespace CCDB
{
    /// <summary>
    /// The event handler that is provided with a 
    /// <see cref="ConnectionLoadMetadataCompletedEventArgs"/>.
    /// </summary>
    public delegate void ConnectionLoadMetadataCompletedEventHandler(object sender, ConnectionLoadMetadataCompletedEventArgs e);

    /// <summary>
    /// Enumerates the available data provider types supported by 
    /// data connectivity library (CCDB).
    /// </summary>
    [ComVisible(true)]
    public enum DBConnectionType
    {
        /// <summary>
        /// The values cross the COM boundary, so they must not be renumbered.
        /// </summary>
        ctConnectionString = 0,
        ctODBC = 1,
        ctDataDictionary = 2,
        ctMySQL = 3
    }

    [ComVisible(true)]
    public enum DBSPParameterType
    {
        UNKNOWN = 0,
        INPUT = 1,
        INPUTOUTPUT = 2,
        OUTPUT = 3,
        RETURNVALUE = 4
    }
}
