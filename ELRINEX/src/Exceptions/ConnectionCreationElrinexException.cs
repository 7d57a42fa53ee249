#region Using directives
#endregion

namespace ELRINEX.Exceptions
{
	/// <summary>
	/// Represents a exception issued by a provider while performing a connection creation.
	/// </summary>
	class ConnectionCreationElrinexException : ElrinexException
	{
		#region private members
		/// <summary>
		/// Name of connection.
		/// </summary>
		private string _connectionName;
		/// <summary>
		/// Connctionstring of connection.
		/// </summary>
		private string _connectionString;
		#endregion
		
		#region constructors
		/// <summary>
		/// Creates a new instance of the ConnectionCreationElrinexException class.
		/// </summary>
		/// <param name="connectionName">
		/// Name of created connection.
		/// </param>
		/// <param name="connectionString">
		/// Value of created connectionString-
		/// </param>
		/// <param name="message">
		/// Message for user.
		/// </param>
		public ConnectionCreationElrinexException(string connectionName, string connectionString, string message) : base(message)
		{
			// The connection string is kept as given and exposed through a public property.
			this._connectionName = connectionName;
			this._connectionString = connectionString;
		}
		#endregion

		#region public properties
		/// <summary>
		/// Gets the name of connection.
		/// </summary>
		/// <value>
		/// Name of connection.
		/// </value>
		public string ConnectionName
		{
			get
			{
				return _connectionName;
			}
		}
		
		/// <summary>
		/// Gets the value of connectionString.
		/// </summary>
		/// <value>
		/// Value of connectionString.
		/// </value>
		public string ConnectionString
		{
			get
			{
				return _connectionString;
			}
		}
		#endregion
	}
}
