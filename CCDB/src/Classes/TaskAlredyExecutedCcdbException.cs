using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace CCDB.Classes
{
    /// <summary>
    /// The exception that is thrown when a task has already been executed
    /// </summary>
    [Serializable]
    [ProgId("CCDB5.TaskAlredyExecutedCcdbException")]
    [Guid("198CE61C-1856-4fc6-A37E-A7A9221928FF")]
    public class TaskAlredyExecutedCcdbException : System.ArgumentException
    {
        /// <summary>
        /// The connection the failed task was run on. It is set once by each constructor and is
        /// read-only afterwards through Connection. It may be null if the caller passes null. The
        /// inherited GetObjectData does not write this field, so the deserializing constructor
        /// takes the connection as its own argument.
        /// </summary>
        private IConnection cn = null;

        // Creates a new TaskAlredyExecutedCcdbException for the given connection.
        public TaskAlredyExecutedCcdbException(IConnection connection) { cn = connection; }

        // Creates a new TaskAlredyExecutedCcdbException with its message
		// string set to message.
        public TaskAlredyExecutedCcdbException(IConnection connection, string message) : base(message) { cn = connection; }

        // Creates a new TaskAlredyExecutedCcdbException with its message
		// string set to message and its InnerException set to inner.
        public TaskAlredyExecutedCcdbException(IConnection connection, string message, Exception inner) : base(message, inner) { cn = connection; }

        // Creates a new TaskAlredyExecutedCcdbException from serialized data.
        protected TaskAlredyExecutedCcdbException(IConnection connection, SerializationInfo info, StreamingContext context) : base(info, context) { cn = connection; }

        /// <summary>
        /// Return connection
        /// </summary>
        public IConnection Connection { get { return cn; } }
    }
}
