using System.Data;
using System.Data.Common;

namespace ELRINEX.Common
{
    /// <summary>
    /// Base for driver-specific commands. Parameters and ExecuteReader hide the DbCommand members
    /// so callers receive ELRINEX types.
    /// </summary>
    abstract class ElrinexCommandImp : DbCommand
    {
        public abstract DbCommand Command { get; }

        public abstract ElrinexParameterCollection Parameters { get;  }

        public abstract ElrinexProvider Provider { get; set; }

        /// <summary>
        /// Sends the CommandText to the Connection, and builds a ElrinexDataReader.
        /// </summary>
        /// <returns>A ElrinexDataReader object.</returns>
        public abstract ElrinexDataReader ExecuteReader();

        /// <summary>
        /// Sends the CommandText to the Connection, and builds a ElrinexDataReader 
	    /// using one of the CommandBehavior values.
        /// </summary>
        /// <param name="behavior">One of the CommandBehavior values.</param>
        /// <returns>A ElrinexDataReader object.</returns>
        public abstract ElrinexDataReader ExecuteReader(CommandBehavior behavior);
    }
}
