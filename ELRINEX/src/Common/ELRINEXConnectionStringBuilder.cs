namespace ELRINEX.Common {
	using System;
	using System.Data.Common;
	using System.Data.OleDb;
	using System.Data.Odbc;
	using MySql.Data.MySqlClient;

	/// <summary>
	/// A wrapper over connection string builders to generalize access to different builder instances.
	/// </summary>
	public class ELRINEXConnectionStringBuilder {
		/// <summary>
		/// The alias for the UserID keyword for OleDbConnectionStringBuilder.
		/// </summary>
		private const string OleDbUserId = "User ID";
		/// <summary>
		/// The alias for the Password keyword for OleDbConnectionStringBuilder.
		/// </summary>
		private const string OleDbPassword = "Password";
		/// <summary>
		/// The alias for the UserID keyword for OdbcConnectionStringBuilder.
		/// </summary>
		private const string OdbcUserId = "uid";
		/// <summary>
		/// The alias for the Password keyword for OdbcConnectionStringBuilder.
		/// </summary>
		private const string OdbcPassword = "pwd";
		/// <summary>
		/// The underlying wrapped connection string builder instance.
		/// </summary>
		private DbConnectionStringBuilder csb;
		/// <summary>
		/// Initializes a new instance of the ELRINEXConnectionStringBuilder class.
		/// </summary>
		public ELRINEXConnectionStringBuilder() {
			// The parameterless wrapper starts unbound, so every member throws
			// InvalidOperationException until Wrap supplies a builder.
			csb = null;
		}
		/// <summary>
		/// Initializes a new instance of the ELRINEXConnectionStringBuilder class wrapper over the specified connection string builder instance.
		/// </summary>
		/// <param name="csb">The connection string builder instance.</param>
		public ELRINEXConnectionStringBuilder(DbConnectionStringBuilder csb) {
			// A null builder is accepted here and only rejected on first use, through
			// ValidateState.
			this.csb = csb;
		}
		/// <summary>
		/// Gets or sets the connection string associated with the List DataLayer.
		/// </summary>
		public string ConnectionString {
			get {
				ValidateState();
				return csb.ConnectionString;
			}
			set {
				ValidateState();
				csb.ConnectionString = value;
			}
		}
		/// <summary>
		/// Gets the number of keys that are contained within the 
		/// DbConnectionStringBuilder.ConnectionString property.
		/// </summary>
		public int Count {
			get {
				ValidateState();
				return csb.Count;
			}
		}
		/// <summary>
		/// Gets a value that indicates whether the DbConnectionStringBuilder has a 
		/// fixed size.
		/// </summary>
		public bool IsFixedSize {
			get {
				ValidateState();
				return csb.IsFixedSize;
			}
		}
		/// <summary>
		/// Gets a value that indicates whether the DbConnectionStringBuilder instance 
		/// is read-only.
		/// </summary>
		public bool IsReadOnly {
			get {
				ValidateState();
				return csb.IsReadOnly;
			}
		}
		/// <summary>
		/// Gets a System.Collections.ICollection that contains the keys in the 
		/// System.Data.Common.DbConnectionStringBuilder.
		/// </summary>
		public System.Collections.ICollection Keys {
			get {
				ValidateState();
				return csb.Keys;
			}
		}
		/// <summary>
		/// Gets or sets MySQL database name.
		/// </summary>
		public string MySQLDatabase {
			get {
				ValidateMySQL();
				// ValidateMySQL checks the exact runtime type, so a subclass of
				// MySqlConnectionStringBuilder is rejected with NotSupportedException even though
				// this cast would succeed.
				return ((MySqlConnectionStringBuilder)csb).Database;
			}
			set {
				ValidateMySQL();
				((MySqlConnectionStringBuilder)csb).Database = value;
			}
		}
		/// <summary>
		/// Gets or sets MySQL server name.
		/// </summary>
		public string MySQLServer {
			get {
				ValidateMySQL();
				return ((MySqlConnectionStringBuilder)csb).Server;
			}
			set {
				ValidateMySQL();
				((MySqlConnectionStringBuilder)csb).Server = value;
			}
		}
		/// <summary>
		/// Gets or sets the MySQL server port.
		/// </summary>
		public uint MySQLPort {
			get {
				ValidateMySQL();
				return ((MySqlConnectionStringBuilder)csb).Port;
			}
			set {
				ValidateMySQL();
				((MySqlConnectionStringBuilder)csb).Port = value;
			}
		}
		/// <summary>
		/// Gets or sets the name of the ODBC driver to use.
		/// </summary>
		public string OdbcDriver {
			get {
				ValidateOdbc();
				// ValidateOdbc compares types exactly, so only a plain OdbcConnectionStringBuilder
				// reaches this cast; derived builders throw NotSupportedException.
				return ((OdbcConnectionStringBuilder)csb).Driver;
			}
			set {
				ValidateOdbc();
				((OdbcConnectionStringBuilder)csb).Driver = value;
			}
		}
		/// <summary>
		/// Gets or sets the value of the data source name (DSN) in the connection string.
		/// </summary>
		public string OdbcDsn {
			get {
				ValidateOdbc();
				return ((OdbcConnectionStringBuilder)csb).Dsn;
			}
			set {
				ValidateOdbc();
				((OdbcConnectionStringBuilder)csb).Dsn = value;
			}
		}
		/// <summary>
		/// Gets or sets the Persist Security Info value within the OleDb connection string.
		/// </summary>
		public bool OleDbDataSouce {
			get {
				ValidateOleDb();
				// This property reads and writes PersistSecurityInfo, not the data source, so
				// callers must go by the behaviour rather than the name.
				return ((OleDbConnectionStringBuilder)csb).PersistSecurityInfo;
			}
			set {
				ValidateOleDb();
				((OleDbConnectionStringBuilder)csb).PersistSecurityInfo = value;
			}
		}
		/// <summary>
		/// Gets or sets the value associated with the Provider keyword.
		/// </summary>
		public string OleDbProvider {
			get {
				ValidateOleDb();
				// Only an exact OleDbConnectionStringBuilder passes ValidateOleDb, so this cast
				// never meets another builder type.
				return ((OleDbConnectionStringBuilder)csb).Provider;
			}
			set {
				ValidateOleDb();
				((OleDbConnectionStringBuilder)csb).Provider = value;
			}
		}
		/// <summary>
		/// Gets or sets the associated connection string by key.
		/// </summary>
		/// <param name="keyword">The key of the item to get or set.</param>
		/// <returns>The value associated with the key.</returns>
		public object this[string keyword] {
			get {
				ValidateState();
				return csb[keyword];
			}
			set {
				ValidateState();
				csb[keyword] = value;
			}
		}
		/// <summary>
		/// Gets or sets the password for the data source account.
		/// </summary>
		public string Password {
			get {
				ValidateState();
				// The password getters use "is" checks, unlike the Validate helpers, so derived
				// builder types are handled here too.
				if (csb is OleDbConnectionStringBuilder) {
					object data;
					// OleDb has no typed password property, so the value is read under the
					// "Password" keyword; a missing key yields an empty string rather than null.
					if (((OleDbConnectionStringBuilder)csb).TryGetValue(OleDbPassword, out data)) {
						return data.ToString();
					} else {
						return string.Empty;
					}
				} else if (csb is OdbcConnectionStringBuilder) {
					object data;
					// ODBC stores the password under "pwd"; a value set under another alias is not
					// found and an empty string comes back.
					if (((OdbcConnectionStringBuilder)csb).TryGetValue(OdbcPassword, out data)) {
						return data.ToString();
					} else {
						return string.Empty;
					}
				} else if (csb is MySqlConnectionStringBuilder) {
					return ((MySqlConnectionStringBuilder)csb).Password;
				} else {
					// Any other builder type reports an empty password rather than throwing.
					return string.Empty;
				}
			}
			set {
				ValidateState();
				// The first matching builder type wins and returns; for an unknown builder type
				// the assignment is silently dropped.
				if (csb is OleDbConnectionStringBuilder) {
					((OleDbConnectionStringBuilder)csb)[OleDbPassword] = value;
					return;
				}
				if (csb is OdbcConnectionStringBuilder) {
					((OdbcConnectionStringBuilder)csb)[OdbcPassword] = value;
					return;
				}
				if (csb is MySqlConnectionStringBuilder) {
					((MySqlConnectionStringBuilder)csb).Password = value;
					return;
				}
			}
		}
		/// <summary>
		/// Gets or sets the amount of time to wait for a connection to open.
		/// </summary>
		public uint ConnectionTimeOut {
			get {
				ValidateState();
				// Only the MySQL builder exposes a timeout here; every other builder reports 0,
				// which callers cannot tell apart from a real zero timeout.
				if (csb is MySqlConnectionStringBuilder) {
					return ((MySqlConnectionStringBuilder)csb).ConnectionTimeout;
				} else {
					return 0;
				}
			}
			set {
				ValidateState();
				// Setting the timeout on a non-MySQL builder has no effect and raises no error.
				if (csb is MySqlConnectionStringBuilder) {
					((MySqlConnectionStringBuilder)csb).ConnectionTimeout = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the User ID associated with the data source account.
		/// </summary>
		public string UserID {
			get {
				ValidateState();
				if (csb is OleDbConnectionStringBuilder) {
					object data;
					// OleDb keeps the user under "User ID"; an absent key gives an empty string.
					if (((OleDbConnectionStringBuilder)csb).TryGetValue(OleDbUserId, out data)) {
						return data.ToString();
					} else {
						return string.Empty;
					}
				} else if (csb is OdbcConnectionStringBuilder) {
					object data;
					// ODBC keeps the user under "uid"; an absent key gives an empty string.
					if (((OdbcConnectionStringBuilder)csb).TryGetValue(OdbcUserId, out data)) {
						return data.ToString();
					} else {
						return string.Empty;
					}
				} else if (csb is MySqlConnectionStringBuilder) {
					return ((MySqlConnectionStringBuilder)csb).UserID;
				} else {
					return string.Empty;
				}
			}
			set {
				ValidateState();
				// As with Password, an unrecognised builder type ignores the assignment.
				if (csb is OleDbConnectionStringBuilder) {
					((OleDbConnectionStringBuilder)csb)[OleDbUserId] = value;
					return;
				}
				if (csb is OdbcConnectionStringBuilder) {
					((OdbcConnectionStringBuilder)csb)[OdbcUserId] = value;
					return;
				}
				if (csb is MySqlConnectionStringBuilder) {
					((MySqlConnectionStringBuilder)csb).UserID = value;
					return;
				}
			}
		}
		/// <summary>
		/// Gets a System.Collections.ICollection that contains the values in the 
		/// System.Data.Common.DbConnectionStringBuilder.
		/// </summary>
		public System.Collections.ICollection Values {
			get {
				ValidateState();
				return csb.Values;
			}
		}
		/// <summary>
		///  Adds an entry with the specified key and value into the underlying dictionary using the 
		///  provided key and value.
		/// </summary>
		/// <param name="keyword">The key to be added.</param>
		/// <param name="value">The value for the key.</param>
		public void Add(string keyword, object value) {
			ValidateState();
			csb.Add(keyword, value);
		}
		/// <summary>
		/// Sets the connection string builder instance.
		/// </summary>
		/// <param name="csb">The underlying connection string builder instance to be wrapped.</param>
		public void Wrap(DbConnectionStringBuilder csb) {
			// Rebinding replaces the wrapped builder without validation; passing null returns the
			// wrapper to its unusable state.
			this.csb = csb;
		}
		/// <summary>
		/// Clears the wrapped connection string builder instance of all settings and the 
		/// connection string corresponding to it.
		/// </summary>
		public void Clear() {
			ValidateState();
			csb.Clear();
		}
		/// <summary>
		/// Determines whether the DbConnectionStringBuilder contains a specific key.
		/// </summary>
		/// <param name="keyword">The key to locate in the internal dictionary.</param>
		/// <returns>True if the key is present.</returns>
		public bool ContainsKey(string keyword) {
			ValidateState();
			return csb.ContainsKey(keyword);
		}
		/// <summary>
		/// Determines whether the current instance has the same connection string as the 
		/// specified connection string builder.
		/// </summary>
		/// <param name="connectionStringBuilder">The connection string builder instance
		/// to compare to the underlying connection string builder instance.</param>
		/// <returns>True if the connection strings are equivalent.</returns>
		public bool EquivalentTo(DbConnectionStringBuilder connectionStringBuilder) {
			ValidateState();
			return csb.EquivalentTo(connectionStringBuilder);
		}
		/// <summary>
		/// Removes the entry with the specified key from the internal dictionary containing the user-defined 
		/// keywords and connection-string values.
		/// </summary>
		/// <param name="keyword">The key of the key/value pair to be removed from the connection string in 
		/// this DbConnectionStringBuilder.</param>
		/// <returns>True if the key was removed.</returns>
		public bool Remove(string keyword) {
			ValidateState();
			return csb.Remove(keyword);
		}
		/// <summary>
		/// Determines whether the Keyword associated with the key should be 
		/// persisted in the connection string.
		/// </summary>
		/// <param name="keyword">The keyword associated with the key.</param>
		/// <returns>True if the keyword should be persisted.</returns>
		public bool ShouldSerialize(string keyword) {
			ValidateState();
			return csb.ShouldSerialize(keyword);
		}
		/// <summary>
		/// Returns result from the underlying connection string builder ToString method.
		/// </summary>
		/// <returns>The underlying connection string builder instance.</returns>
		public override string ToString() {
			ValidateState();
			return csb.ToString();
		}
		/// <summary>
		/// Retrieves a value corresponding to the supplied key from the internal dictionary containing 
		/// the keywords and connection-string values parsed from the DbConnectionStringBuilder.ConnectionString 
		/// property.
		/// </summary>
		/// <param name="keyword">The key to locate in the internal dictionary.</param>
		/// <param name="value">The value associated with the supplied key to be retrieved.</param>
		/// <returns>True if the key was found.</returns>
		public bool TryGetValue(string keyword, out object value) {
			ValidateState();
			return csb.TryGetValue(keyword, out value);
		}
		/// <summary>
		/// Validates the current wrapper state for usage.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The wrapper hasn't been set up to work with an 
		/// instance of a connection string builder.</exception>
		private void ValidateState() {
			// Shared guard for all members that only need some builder, whatever its type.
			if (csb == null) {
				throw new InvalidOperationException();
			}
		}
		/// <summary>
		/// Validates that the wrapped instance subtype is Odbc.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The wrapper hasn't been set up to work with an 
		/// instance of a connection string builder.</exception>
		/// <exception cref="System.NotSupportedException">the wrapped type is not the Odbc one.</exception>
		private void ValidateOdbc() {
			if (csb == null) {
				throw new InvalidOperationException();
			}
			// Exact type equality is used, not "is", so subclasses fail this check.
			if (!csb.GetType().Equals(typeof(OdbcConnectionStringBuilder))) {
				throw new NotSupportedException();
			}
		}
		/// <summary>
		/// Validates that the wrapped instance subtype is OleDb.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The wrapper hasn't been set up to work with an 
		/// instance of a connection string builder.</exception>
		/// <exception cref="System.NotSupportedException">the wrapped type is not the OleDb one.</exception>
		private void ValidateOleDb() {
			if (csb == null) {
				throw new InvalidOperationException();
			}
			if (!csb.GetType().Equals(typeof(OleDbConnectionStringBuilder))) {
				throw new NotSupportedException();
			}
		}
		/// <summary>
		/// Validates that the wrapped instance subtype is MySQL.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The wrapper hasn't been set up to work with an 
		/// instance of a connection string builder.</exception>
		/// <exception cref="System.NotSupportedException">the wrapped type is not the MySQL one.</exception>
		private void ValidateMySQL() {
			if (csb == null) {
				throw new InvalidOperationException();
			}
			if (!csb.GetType().Equals(typeof(MySqlConnectionStringBuilder))) {
				throw new NotSupportedException();
			}
		}
	}
}
