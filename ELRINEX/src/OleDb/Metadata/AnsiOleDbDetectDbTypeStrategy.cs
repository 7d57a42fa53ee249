namespace ELRINEX.OleDb.Metadata {
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Data.OleDb;

	/// <summary>
	/// The strategy class for non-(MSJet/MSAccess/SQL Server) connection types.
	/// </summary>
	internal class AnsiOleDbDetectDbTypeStrategy : DetectDbTypeStrategy {
		/// <summary>
		/// The name of the column that bears version of the database.
		/// </summary>
		private const string DataSourceProductVersionColumn = "DataSourceProductVersion";
		/// <summary>
		/// The name of the column that bears name of the database.
		/// </summary>
		private const string DataSourceProductNameColumn = "DataSourceProductName";
		/// <summary>
		/// The type of database.
		/// </summary>
		private DatabaseType databaseType;
		/// <summary>
		/// The version of the database.
		/// </summary>
		private Version version;
		/// <summary>
		/// The data types and their type codes.
		/// </summary>
		private DataTable datatypes;

		/// <summary>
		/// Initializes a new instance of the AnsiOleDbDetectDbTypeStrategy class.
		/// </summary>
		/// <param name="provider">The provider instance being accessed.</param>
		/// <param name="connection">The connection being accessed.</param>
		public AnsiOleDbDetectDbTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection) : base(provider, connection) { }
		/// <summary>
		/// Gets the type of the database, atually connecting to.
		/// </summary>
		public override DatabaseType DatabaseType {
			get { return databaseType; }
		}
		/// <summary>
		/// Gets the version of the database, atually connecting to.
		/// </summary>
		public override Version Version {
			get { return version; }
		}
		/// <summary>
		/// Gets the data types and their type codes.
		/// </summary>
		public override DataTable DataTypes {
			get { return datatypes; }
		}
		/// <summary>
		/// Provides strategy specific routines for fetching and analizing metadata.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The current connection state is not open.</exception>
		public override void OpenSchema() {
			// Metadata can only be read over an open connection.
			if (Provider.State != ELRINEX.ConnectionState.Open) {
				throw new InvalidOperationException();
			}
			// data source information
			try {
				DataTable dsi = Provider.GetSchema(DbMetaDataCollectionNames.DataSourceInformation, null);
				// Type and version are set only when the first row has string values for both
				// product columns; otherwise they keep their defaults.
				if (Validate(dsi)) {
					databaseType = GetDatabaseType(dsi.Rows[0]);
					version = GetVersion(dsi.Rows[0]);
				}
			} catch (Exception ex) {
				Logger.WriteError(0, ex);
				// A failure reading data source information stops here, so data types are not
				// fetched and stay null.
				return;
			}
			// data types
			try {
				datatypes = Provider.GetSchema(DbMetaDataCollectionNames.DataTypes, null);
			} catch (Exception ex) {
				// A failure fetching data types is logged and leaves DataTypes null while type and
				// version remain set.
				Logger.WriteError(0, ex);
			}
		}
		/// <summary>
		/// Retrieves version from the given row.
		/// </summary>
		/// <param name="dataRow">The data row to get version from.</param>
		/// <returns>The database version.</returns>
		private Version GetVersion(DataRow dataRow) {
			return DatabaseCommonTools.DetermineVersion((string)dataRow[DataSourceProductVersionColumn]);
		}
		/// <summary>
		/// Retrieves type of the database from the given row.
		/// </summary>
		/// <param name="dataRow">The data row to get database type from.</param>
		/// <returns>The database type.</returns>
		private DatabaseType GetDatabaseType(DataRow dataRow) {
			return DatabaseCommonTools.DetermineDatabaseType((string)dataRow[DataSourceProductNameColumn]);
		}
		/// <summary>
		/// Ensures the current metadata content is valid.
		/// </summary>
		/// <param name="md">The metadata.</param>
		/// <returns>True - the metadata is valid.</returns>
		private bool Validate(DataTable md) {
			// The string type checks make the casts in GetVersion and GetDatabaseType valid, and
			// the DBNull checks keep those casts from throwing on the first row.
			return (md != null) &&
				md.Columns.Contains(DataSourceProductNameColumn) &&
				md.Columns[DataSourceProductNameColumn].DataType.Equals(typeof(string)) &&
				md.Columns.Contains(DataSourceProductVersionColumn) &&
				md.Columns[DataSourceProductVersionColumn].DataType.Equals(typeof(string)) &&
				md.Rows.Count > 0 &&
				!DBNull.Value.Equals(md.Rows[0][DataSourceProductNameColumn]) &&
				!DBNull.Value.Equals(md.Rows[0][DataSourceProductVersionColumn]);
		}
	}
}
