using System.Data;
using System.Data.Common;

namespace ELRINEX.Common
{
    /// <summary>
    /// ELRINEX Common Tools.
    /// </summary>
    internal static class CommonTools
    {
        /// <summary>
        /// Try to make opened connection.
        /// </summary>
        /// <param name="connection">Source connection.</param>
        /// <returns>Result opened or not.</returns>
        public static bool TryToFixConnection(DbConnection connection)
        {
            if (connection.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    // Close is called first so that a Broken connection returns to Closed, the
                    // only state from which Open is allowed. Failures from either call are
                    // swallowed, and the return value reports only the resulting state.
                    connection.Close();
                }
                catch { }
                try
                {
                    connection.Open();
                }
                catch { }
            }

            // A null connection throws here or above, because nothing checks for it.
            return connection.State == System.Data.ConnectionState.Open;
        }
    }
}
