/*
 * Defines the library's exception hierarchy. A base exception offers the standard constructor set,
 * a connection exception carries the provider involved, and the already-exists exception always
 * uses one fixed message.
 */
using System;
using System.Runtime.Serialization;

namespace ELRINEX.Exceptions
{
    public class ElrinexException : Exception
    {
        public ElrinexException()
        {
        }

        public ElrinexException(string message)
            : base(message)
        {
        }

        public ElrinexException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor; passes info and context to Exception so the serialized
        /// state is restored.
        /// </summary>
        public ElrinexException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Exception that throws when a some problem with IDbConnection happens.
    /// </summary>
    public class ConnectionElrinexException : ElrinexException
    {
        #region Fields
        private IDbProvider _provider;
        #endregion

        #region Constructors
        /// <summary>
        /// Protected, so only derived types construct it; the provider is stored as given, null
        /// included.
        /// </summary>
        protected ConnectionElrinexException(IDbProvider provider, string message)
            : base(message)
        {
            _provider = provider;
        }
        #endregion

        #region Properties
        public IDbProvider Provider
        {
            get
            {
                return _provider;
            }
        }
        #endregion
    }

    /// <summary>
    /// Exception that throws when a connection already exists.
    /// </summary>
    public class ConnectionAlredyExistElrinexException : ConnectionElrinexException
    {
        /// <summary>
        /// Fixed text shared by every instance; the constructor accepts no message of its own.
        /// </summary>
        private const string MESSAGE = "Connection alredy exist";

        #region Constructors
        public ConnectionAlredyExistElrinexException(IDbProvider provider)
            : base(provider, MESSAGE)
        {
        }
        #endregion
    }
}
