/*
 * Opens an ODBC connection, works out the database type and version from the driver's
 * DataSourceInformation schema, and then builds one metadata strategy for each kind of lookup:
 * catalogs, schemas, tables, columns, primary keys, foreign keys, procedures and procedure
 * parameters. Open runs its steps in a fixed order: connect, read data source information, read
 * reserved words, restore an optional cache file, record the driver name, and call InitProvider,
 * whose switches depend on both DatabaseType and that driver name. The Fetch methods pass each
 * request to the strategy InitProvider stored; when that strategy throws, they log the error and
 * return a template table. Close clears every strategy, so fetches made between Close and the next
 * Open find none.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Diagnostics;
using System.Security;
using ELRINEX.Odbc;
using ELRINEX.Common;
using ELRINEX.Strategy;
using ELRINEX.Odbc.Metadata;
namespace ELRINEX.Odbc
{
	internal class OdbcElrinexProvider : CommonElrinexProvider
	{
        private const string DataSourceInformation = "DataSourceInformation";
		/// <summary>
		/// Column names read from the first row of the DataSourceInformation schema table in Open;
		/// that row supplies the product name used to pick DatabaseType and the version string
		/// passed to DetermineVersion.
		/// </summary>
		private const string DataSourceName = "DataSourceProductName";
		private const string DataSourceVersion = "DataSourceProductVersion";
		/// <summary>
		/// The native ODBC connection that all strategies, the command factory and the base class
		/// (through the Connection property) share. It is set once in Initialize.
		/// </summary>
		OdbcConnection connection;
		/// <summary>
		/// Built in Initialize around the same connection instance, so every command it creates
		/// runs on that native connection.
		/// </summary>
		ElrinexCommandFactory commandFactory;
		/// <summary>
		/// Driver name taken from the open connection near the end of Open, before InitProvider
		/// runs. Several InitProvider branches compare it with driver file names to choose a
		/// strategy variant.
		/// </summary>
		string driver;
		/// <summary>
		/// Set only by InitProvider. When true, Open closes the native connection right after
		/// setup, and Close leaves that connection alone.
		/// </summary>
		bool instantConnect;
		private MetadataStrategyFactory metadataStrategyFactory;

		/// <summary>
		/// Each strategy field below stays null until InitProvider picks an implementation for the
		/// detected DatabaseType, and Close sets it back to null.
		/// </summary>
		private IOdbcGetCatalogsStrategy							getCatalogsStrategy;
		private IOdbcGetSchemasStrategy								getSchemasStrategy;
		private IOdbcGetTablesStrategy								getTablesStrategy;
		private IOdbcGetColumnsStrategy								getColumnsStrategy;
		private IOdbcGetPrimaryKeysStrategy							getPrimaryKeysStrategy;
		private IOdbcGetForeignKeysStrategy							getForeignKeysStrategy;
		private IOdbcGetSpParamStrategy								getSpParamStrategy;
		private OdbcProceduresStrategy									procedureStrategy;

		/// <summary>
		/// The default level is Off, so these trace calls produce no output unless the
		/// application's configuration gives this source a level.
		/// </summary>
		private readonly TraceSource traceSource = new TraceSource("OdbcElrinexProviderTrace", SourceLevels.Off);

		/// <summary>
		/// Starts with a fresh OdbcConnection and no connection string. ConnectionString must be
		/// set before Open, which copies it into the native connection.
		/// </summary>
		public OdbcElrinexProvider(string connectionName) : base(connectionName)
		{
			this.Initialize();
		}

		/// <summary>
		/// ConnectionString is stored before Initialize creates the native connection, but it only
		/// reaches that connection when Open assigns it.
		/// </summary>
		public OdbcElrinexProvider(string connectionName, string connectionString) : base(connectionName)
		{
			this.ConnectionString = connectionString;
			this.Initialize();
		}

		/// <summary>
		/// Wraps a connection the caller supplies. Open still assigns this provider's
		/// ConnectionString to it, so that value replaces any string the passed connection already
		/// carried.
		/// </summary>
		public OdbcElrinexProvider(string connectionName, OdbcConnection connection) : base(connectionName)
		{
			if (connection == null)
				throw new ArgumentNullException();

			this.Initialize(connection);
		}

		/// <summary>
		/// The setter replaces only this field; the command factory keeps the connection it
		/// received in Initialize.
		/// </summary>
		public OdbcConnection NativeConnection
		{
			get { return connection; }
			set { connection = value; }
		}

		internal override ElrinexCommandFactory CommandFactory
		{
			get { return commandFactory; }
		}

		public string Driver
		{
			get { return driver; }
		}

		public bool InstantConnect
		{
			get { return instantConnect; }
		}

		private void Initialize()
		{
			this.Initialize(new OdbcConnection());
		}

		/// <summary>
		/// Shared by every constructor: it stores the connection and binds a new command factory to
		/// this provider and that connection. No strategy exists until Open calls InitProvider.
		/// </summary>
		private void Initialize(OdbcConnection connection)
		{
			this.connection = connection;
			this.commandFactory = new OdbcElrinexCommandFactory(this, this.connection);
		}
		
		/// <summary>
		/// Returns the identifier unchanged while any of LeftDelimiter, RightDelimiter,
		/// ReservedWords or SpecificSymbols is null. ReservedWords is filled from the schema in
		/// Open, so a provider that has not been opened may get identifiers back without
		/// delimiters.
		/// </summary>
		public string DelimetersForSQL(string id)
		{
			if (this.LeftDelimiter == null || this.RightDelimiter == null)
			{
				return id;
			}
			if (this.ReservedWords == null)
			{
				return id;
			}
			if (this.SpecificSymbols == null)
			{
				return id;
			}
			// The shared helper decides from the reserved words and special symbols whether the
			// identifier needs quoting; only then is it wrapped with the left and right
			// delimiters.
			if (ELRINEX.Delimiters.IsDelimitersNeed(id, this.LeftDelimiter, this.RightDelimiter, this.SpecificSymbols, this.ReservedWords))
			{
				return ELRINEX.Delimiters.AddDelimiters(id, this.LeftDelimiter, this.RightDelimiter);
			}
			return id;
		}
		/// <summary>
		/// Opens the database connection with the property settings 
		/// specified by the ElrinexConnection.ConnectionString.
		/// </summary>
		public override void Open()
		{
			traceSource.TraceEvent(TraceEventType.Verbose, 256, "open connection '{0}'", this.Name);

			// Any failure while connecting or attaching the metadata collections is traced,
			// flushed and rethrown with its original stack, so nothing after this block runs.
			try
			{
				// The provider's ConnectionString is copied into the native connection on every
				// Open, so a change to it takes effect the next time Open runs.
				connection.ConnectionString = ConnectionString;
				connection.Open();
				// Attach runs right after the connection opens and before the GetSchema calls
				// below read its metadata.
				OdbcMetaDataCollections.Attach(connection);

			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, ex.Message);
				traceSource.Flush();
				throw;
			}
			#region Reading datasource information
			try
			{
				traceSource.TraceEvent(TraceEventType.Start, 0, "get datasource information");
				// Only the first row is read. If the table is null or has no rows, DatabaseType
				// and DbVersion keep their earlier values.
				DataTable dsi = connection.GetSchema(DbMetaDataCollectionNames.DataSourceInformation);
				if (dsi != null && dsi.Rows.Count > 0)
				{
					// The product name sets DatabaseType only when its column exists and holds a
					// non-DBNull value. Otherwise DatabaseType stays as it was, and InitProvider's
					// switches then work from that earlier value.
					if (dsi.Columns.Contains(DataSourceName) && !DBNull.Value.Equals(dsi.Rows[0][DataSourceName]))
					{
						string nameStr = dsi.Rows[0][DataSourceName].ToString();
						DatabaseType = this.DetectDatabaseTypeByString(nameStr);
					}

					if (dsi.Columns.Contains(DataSourceVersion) && !DBNull.Value.Equals(dsi.Rows[0][DataSourceVersion]))
					{
						// The version cell is cast straight to string and passed to
						// DetermineVersion to produce DbVersion.
						string versionStr = (string)dsi.Rows[0][DataSourceVersion];
						DbVersion = DatabaseCommonTools.DetermineVersion(versionStr);
					}
				}
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
			#endregion
			#region Reading Reserved Words
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, ex.Message);
				traceSource.Flush();
				throw;
			}
			try
			{
				traceSource.TraceEvent(TraceEventType.Start, 0, "get reserved words");
				// A null result leaves ReservedWords unchanged. Otherwise the array is replaced by
				// a new one sized to the row count.
				DataTable dataTable = connection.GetSchema(DbMetaDataCollectionNames.ReservedWords);

				if (dataTable != null)
				{
					// Rows whose ReservedWord cell is DBNull leave a null entry at that index. For
					// example, three rows with a DBNull in the middle give an array of word, null,
					// word.
					ReservedWords = new string[dataTable.Rows.Count];
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						if (!Convert.IsDBNull(dataTable.Rows[i][DbMetaDataColumnNames.ReservedWord]))
						{
							ReservedWords[i] = Convert.ToString(dataTable.Rows[i][DbMetaDataColumnNames.ReservedWord]);
						}
					}
				}
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
#endregion
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, ex.Message);
				traceSource.Flush();
				throw;
			}
			#region Restore Cache From File
			try
			{
				traceSource.TraceEvent(TraceEventType.Start, 0, "loading cache");
				// The cache is restored only when CacheXmlPath is non-empty. It runs after
				// DatabaseType and ReservedWords are known and before any strategy is built.
				if (!string.IsNullOrEmpty(this.CacheXmlPath))
				{
					base.RestoreCacheFromFile(this.CacheXmlPath);
				};

				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
			#endregion
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, ex.Message);
				traceSource.Flush();
				throw;
			}
			// Driver is read here because InitProvider compares it with driver file names. Moving
			// this line below InitProvider would make those comparisons use an empty or stale
			// value.
			driver = this.connection.Driver;
			// InitProvider sets instantConnect, so it must run before the check below that may
			// close the native connection.
			InitProvider();
			// State is set to Open even when instantConnect closes the native connection on the
			// next lines. The provider then counts as open while the ODBC connection itself is
			// closed.
			this.State = ConnectionState.Open;
			if (this.instantConnect == true)
			{
				this.connection.Close();
			}
			traceSource.TraceEvent(TraceEventType.Stop, 0, "open connection");
			traceSource.Flush();
		}

		// Close the connection with the database.		
		public override void Close()
		{
			// Marks the provider closed before touching the native connection. With instantConnect
			// true the native connection was already closed at the end of Open, so it is not
			// closed again here.
			traceSource.TraceEvent(TraceEventType.Start, 0, "close connection");
			this.State = ConnectionState.Closed;
			if (this.instantConnect == false)
			this.connection.Close();

			#region Refresh all Strategy
			// Clearing the strategies makes FetchCatalogs, FetchSchemes, FetchTables,
			// FetchColumns, FetchPrimaryKeys and FetchForeignKeys return null until the next Open.
			// FetchProcedures and FetchProcedureParameters return their template tables instead.
			this.getCatalogsStrategy = null;
			this.getSchemasStrategy = null;
			this.getTablesStrategy = null;
			this.getColumnsStrategy = null;
			this.getPrimaryKeysStrategy = null;
			this.getForeignKeysStrategy = null;

			// The base schema and data type strategies are cleared too; InitProvider sets both
			// again on the next Open.
			base.SetGetSchemaStrategy(null);
			base.SetGetDataTypeStrategy(null);
			
			this.metadataStrategyFactory = null;

			this.procedureStrategy = null;
			this.getSpParamStrategy = null;
			#endregion
			traceSource.TraceEvent(TraceEventType.Stop, 0, "close connection");
			traceSource.Flush();
		}
		
		/// <summary>
		/// Maps the first row's DataSourceProductName cell to a DatabaseType with the same rules,
		/// in the same order, as DetectDatabaseTypeByString. It returns ANSI_SQL_92 when the table
		/// is null or empty, lacks the column, or holds DBNull there.
		/// </summary>
		DatabaseType GetDatabaseType(DataTable dsi)
		{
			if (dsi != null && 0 < dsi.Rows.Count &&
				dsi.Columns.Contains(DbMetaDataColumnNames.DataSourceProductName) &&
				!Convert.IsDBNull(dsi.Rows[0][DbMetaDataColumnNames.DataSourceProductName]))
			{
				String databaseName = Convert.ToString(dsi.Rows[0][DbMetaDataColumnNames.DataSourceProductName]);
				if (databaseName.Equals("MS Jet") || databaseName.Equals("ACCESS"))
				{
					return DatabaseType.MS_ACCESS;
				}
				if (databaseName.Equals("Oracle"))
				{
					return DatabaseType.ORACLE;
				}
				if (databaseName.StartsWith("DB2"))
				{
					return DatabaseType.DB2;
				}
				if (databaseName.Equals("InterBase"))
				{
					return DatabaseType.INTERBASE;
				}
				if (databaseName.Equals("Firebird"))
				{
					return DatabaseType.FIREBIRD;
				}
				if (databaseName.Equals("MySQL"))
				{
					return DatabaseType.MYSQL;
				}
				if (databaseName.Equals("Microsoft SQL Server"))
				{
					return DatabaseType.MSSQL;
				}
				if (databaseName.Equals("PostgreSQL") || databaseName.Equals("PGNP.1"))
				{
					return DatabaseType.POSTGRESQL;
				}
				if (databaseName.StartsWith("R:BASE"))
				{
					return DatabaseType.R_BASE;
				}
				if (databaseName.Equals("Oterro"))
				{
					return DatabaseType.R_BASE;
				}
				if (databaseName.Equals("HSQL Database Server"))
				{
					return DatabaseType.HYPERSONC_SQL;
				}
				if (databaseName.Equals("SQLite"))
				{
					return DatabaseType.SQLITE;
				}
				if (databaseName.Equals("Microsoft Visual FoxPro"))
				{
					return DatabaseType.VFP_DBC;
				}
				if (databaseName.Equals("SQL Server"))
				{
					return DatabaseType.SYBASE;
				}
				if (databaseName.Equals("Informix"))
				{
					return DatabaseType.INFORMIX;
				}
				if (databaseName.Contains("NexusDB"))
				{
					return DatabaseType.NEXUSDB;
				}

			}
			return DatabaseType.ANSI_SQL_92;
		}

		/// <summary>
		/// Returns the first row's DataSourceProductVersion cell as a string, or null when the
		/// table is null or empty, lacks the column, or holds DBNull there.
		/// </summary>
		string GetDatabaseVersion(DataTable dsi)
		{
			if (dsi != null && 0 < dsi.Rows.Count &&
				dsi.Columns.Contains(DbMetaDataColumnNames.DataSourceProductVersion) &&
				!Convert.IsDBNull(dsi.Rows[0][DbMetaDataColumnNames.DataSourceProductVersion]))
			{
				return Convert.ToString(
		   dsi.Rows[0][DbMetaDataColumnNames.DataSourceProductVersion]);
			}
			return null;
		}
		
		/// <summary>
		/// Builds one strategy per metadata kind from DatabaseType, plus the driver name for some
		/// branches. Most strategies get the shared connection and this provider as Context, so
		/// they run on the same native connection and can read provider settings. DatabaseType is
		/// read once per switch but does not change while this method runs.
		/// </summary>
		void InitProvider()
		{
            #region getCatalogsStrategy
            DatabaseType dbType0 = this.DatabaseType;
            switch (dbType0)
            {
                case DatabaseType.MSSQL:
                    // This strategy receives the connection through its constructor and again
                    // through the Connection property.
                    this.getCatalogsStrategy = new CatalogStrategyMsSQL(this.connection);
                    this.getCatalogsStrategy.Connection = this.connection;
                    this.getCatalogsStrategy.Context = this;
                    break;
                case DatabaseType.POSTGRESQL:
                    this.getCatalogsStrategy = new OdbcPostgresCatalogsStrategy(this, this.connection);
                    this.getCatalogsStrategy.Connection = this.connection;
                    this.getCatalogsStrategy.Context = this;
                    break;
                case DatabaseType.SYBASE:
                    this.getCatalogsStrategy = new SybaseOdbcGetCatalogsStrategy();
                    this.getCatalogsStrategy.Connection = this.connection;
                    this.getCatalogsStrategy.Context = this;
                    break;
                case DatabaseType.INTERBASE:
                case DatabaseType.FIREBIRD:
                case DatabaseType.MS_ACCESS:
                case DatabaseType.MYSQL:
                case DatabaseType.ORACLE:
                case DatabaseType.SQLITE:
                    // All six of these types share an implementation that is created without its
                    // Connection or Context being assigned here.
                    this.getCatalogsStrategy = new EmptyOdbcGetCatalogsStrategy();
                    break;
                case DatabaseType.DB2:
                    // DB2 uses the ANSI catalog strategy with UseCatalogs turned on, unlike the
                    // default branch, which keeps the strategy's own setting.
                    this.getCatalogsStrategy = new AnsiOdbcGetCatalogsStrategy();
                    ((AnsiOdbcGetCatalogsStrategy)this.getCatalogsStrategy).UseCatalogs = true;
                    this.getCatalogsStrategy.Connection = this.connection;
                    this.getCatalogsStrategy.Context = this;
                    break;
                case DatabaseType.HYPERSONC_SQL:
                    this.getCatalogsStrategy = new HSQLOdbcGetCatalogsStrategy();
                    this.getCatalogsStrategy.Connection = this.connection;
                    this.getCatalogsStrategy.Context = this;
                    break;
                default:
                    this.getCatalogsStrategy = new AnsiOdbcGetCatalogsStrategy();
                    this.getCatalogsStrategy.Connection = this.connection;
                    this.getCatalogsStrategy.Context = this;
                    break;
            }
            #endregion
            #region getSchemasStrategy
            DatabaseType dbType1 = this.DatabaseType;
            switch (dbType1)
            {
                case DatabaseType.MYSQL:
                    this.getSchemasStrategy = new MysqlOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.MSSQL:
                    this.getSchemasStrategy = new MssqlOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.POSTGRESQL:
                    this.getSchemasStrategy = new PostgresOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.DB2:
                    this.getSchemasStrategy = new DB2OdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.ORACLE:
                    this.getSchemasStrategy = new OracleOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.SQLITE:
                    // SQLITE and SYBASE get the same ANSI schema strategy as the default branch;
                    // they are listed separately but configured identically.
                    this.getSchemasStrategy = new AnsiOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.SYBASE:
                    this.getSchemasStrategy = new AnsiOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.INFORMIX:
                    this.getSchemasStrategy = new InformixOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                case DatabaseType.HYPERSONC_SQL:
                    this.getSchemasStrategy = new HSQLOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
                default:
                    this.getSchemasStrategy = new AnsiOdbcGetSchemasStrategy();
                    this.getSchemasStrategy.Connection = this.connection;
                    this.getSchemasStrategy.Context = this;
                    break;
            }
            #endregion
            #region getTablesStrategy
            DatabaseType dbType2 = this.DatabaseType;
            switch (dbType2)
            {
                case DatabaseType.MYSQL:
                    this.getTablesStrategy = new MysqlOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    // With the driver file name compared here, the MySQL table strategy has
                    // AllowReqViewCollection turned off. Any other driver keeps the strategy's
                    // default. The same driver name also sets instantConnect further down.
                    if (String.Equals(this.driver, "myodbc5w.dll"))
                    {
                        ((MysqlOdbcGetTablesStrategy)this.getTablesStrategy).AllowReqViewCollection = false;
                    }
                    break;
                case DatabaseType.MSSQL:
                    this.getTablesStrategy = new MssqlOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.POSTGRESQL:
                    this.getTablesStrategy = new PostgresOdbcGetTablesStrategy();

                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.DB2:
                    this.getTablesStrategy = new DB2OdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.ORACLE:
                    this.getTablesStrategy = new OracleOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.SYBASE:
                    this.getTablesStrategy = new SybaseOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.MS_ACCESS:
                    this.getTablesStrategy = new AccessOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.INFORMIX:
                    // Informix uses the ANSI table strategy with both UseCatalog and UseSchema
                    // turned on; the default branch leaves both at their defaults.
                    this.getTablesStrategy = new AnsiOdbcGetTablesStrategy();
                    ((AnsiOdbcGetTablesStrategy)this.getTablesStrategy).UseCatalog = true;
                    ((AnsiOdbcGetTablesStrategy)this.getTablesStrategy).UseSchema = true;
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.HYPERSONC_SQL:
                    this.getTablesStrategy = new HSQLOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                case DatabaseType.R_BASE:
                    this.getTablesStrategy = new RbaseOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
                default:
                    this.getTablesStrategy = new AnsiOdbcGetTablesStrategy();
                    this.getTablesStrategy.Connection = this.connection;
                    this.getTablesStrategy.Context = this;
                    break;
            }
            #endregion
            #region getColumnsStrategy
            DatabaseType dbType3 = this.DatabaseType;
            switch (dbType3)
            {
                case DatabaseType.MYSQL:
                    this.getColumnsStrategy = new MysqlOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    // The MySQL column strategy's data type converter depends on the driver: this
                    // driver file name gets the second converter, and any other driver gets the
                    // first. Each converter receives this provider as Context.
                    if (String.Equals("myodbc3.dll", this.driver))
                    {
                        this.getColumnsStrategy.ConvertDataTypesStrategy = new MysqlOdbcConvertDataTypesStrategy2();
                        this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    }
                    else
                    {
                        this.getColumnsStrategy.ConvertDataTypesStrategy = new MysqlOdbcConvertDataTypesStrategy();
                        this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    }
                    break;
                case DatabaseType.MSSQL:
                    // MSSQL uses the ANSI column strategy built with two true arguments, whereas
                    // the Informix and default branches use its parameterless constructor.
                    this.getColumnsStrategy = new AnsiOdbcGetColumnsStrategy(true, true);
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.POSTGRESQL:
                    this.getColumnsStrategy = new PostgresOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new PostgresOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.DB2:
                    this.getColumnsStrategy = new DB2OdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.ORACLE:
                    this.getColumnsStrategy = new OracleOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;

                    // Compares the Driver property, which returns the driver field, with a named
                    // constant. An exact match selects the first Oracle converter; every other
                    // driver, including an empty name, selects the second.
                    if (String.Equals(OdbcColumnsNames.ORACLE_PROVIDER_MICROSOFT, this.Driver))
                    {
                        this.getColumnsStrategy.ConvertDataTypesStrategy = new OracleOdbcConvertDataTypesStrategy();
                        this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    }
                    else
                    {
                        this.getColumnsStrategy.ConvertDataTypesStrategy = new OracleOdbcConvertDataTypesStrategy2();
                        this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    }
                    break;
                case DatabaseType.R_BASE:
                    this.getColumnsStrategy = new RbaseOdbcGetColumnsColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.SQLITE:
                    this.getColumnsStrategy = new SqliteOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.SYBASE:
                    this.getColumnsStrategy = new SybaseOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.MS_ACCESS:
                    this.getColumnsStrategy = new AccessOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AccessOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.INFORMIX:
                    this.getColumnsStrategy = new AnsiOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                case DatabaseType.HYPERSONC_SQL:
                    this.getColumnsStrategy = new HSQLOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                // INTERBASE and FIREBIRD share one column strategy and one foreign key strategy
                // below.
                case DatabaseType.INTERBASE:
                case DatabaseType.FIREBIRD:
                    this.getColumnsStrategy = new FireBirdOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
                default:
                    this.getColumnsStrategy = new AnsiOdbcGetColumnsStrategy();
                    this.getColumnsStrategy.Connection = this.connection;
                    this.getColumnsStrategy.Context = this;
                    this.getColumnsStrategy.ConvertDataTypesStrategy = new AnsiOdbcConvertDataTypesStrategy();
                    this.getColumnsStrategy.ConvertDataTypesStrategy.Context = this;
                    break;
            }
            #endregion
            #region getPrimaryKeysStrategy
            DatabaseType dbType4 = this.DatabaseType;
            switch (dbType4)
            {
                case DatabaseType.DB2:
                    this.getPrimaryKeysStrategy = new DB2OdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
                case DatabaseType.ORACLE:
                    this.getPrimaryKeysStrategy = new OracleOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
                case DatabaseType.POSTGRESQL:
                    this.getPrimaryKeysStrategy = new PostgresOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
                case DatabaseType.MYSQL:
                    this.getPrimaryKeysStrategy = new MysqlOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
                // These three types use the ANSI primary key strategy with UseCatalog and
                // UseSchema turned on. The default branch uses the same class with both left at
                // their defaults.
                case DatabaseType.INFORMIX:
                case DatabaseType.MSSQL:
                case DatabaseType.SYBASE:
                    this.getPrimaryKeysStrategy = new AnsiOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    ((AnsiOdbcGetPrimaryKeysStrategy)this.getPrimaryKeysStrategy).UseCatalog = true;
                    ((AnsiOdbcGetPrimaryKeysStrategy)this.getPrimaryKeysStrategy).UseSchema = true;
                    break;
                case DatabaseType.NEXUSDB:
                    this.getPrimaryKeysStrategy = new NexusDBOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
                case DatabaseType.HYPERSONC_SQL:
                    this.getPrimaryKeysStrategy = new HSQLOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
                case DatabaseType.SQLITE:
                    this.getPrimaryKeysStrategy = new SqliteOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
                default:
                    this.getPrimaryKeysStrategy = new AnsiOdbcGetPrimaryKeysStrategy();
                    this.getPrimaryKeysStrategy.Connection = this.connection;
                    this.getPrimaryKeysStrategy.Context = this;
                    break;
            }
            #endregion
            #region getForeignKeysStrategy
            DatabaseType dbType5 = this.DatabaseType;
            switch (dbType5)
            {
                case DatabaseType.MYSQL:
                    this.getForeignKeysStrategy = new MysqlOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                // MSSQL gets the same empty foreign key strategy as the default branch, rather
                // than a type-specific one.
                case DatabaseType.MSSQL:
                    this.getForeignKeysStrategy = new EmptyOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                case DatabaseType.POSTGRESQL:
                    this.getForeignKeysStrategy = new PostgresOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                case DatabaseType.MS_ACCESS:
                    // The Access foreign key strategy takes the connection in its constructor and
                    // is then given it again through the Connection property.
                    this.getForeignKeysStrategy = new ForeignKeyStrategyAccess(this.connection);
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                case DatabaseType.INTERBASE:
                case DatabaseType.FIREBIRD:
                    this.getForeignKeysStrategy = new FireBirdOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                case DatabaseType.DB2:
                    this.getForeignKeysStrategy = new DB2OdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                case DatabaseType.INFORMIX:
                    this.getForeignKeysStrategy = new InformixOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                case DatabaseType.HYPERSONC_SQL:
                    this.getForeignKeysStrategy = new HSQLOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                case DatabaseType.ORACLE:
                    this.getForeignKeysStrategy = new OracleOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
                default:
                    this.getForeignKeysStrategy = new EmptyOdbcGetForeignKeysStrategy();
                    this.getForeignKeysStrategy.Connection = this.connection;
                    this.getForeignKeysStrategy.Context = this;
                    break;
            }
            #endregion
            // The factory must exist before the parameter switch, because the MYSQL branch asks it
            // for a data type strategy; procedureStrategy is also taken from it at the end of this
            // method.
            this.metadataStrategyFactory = new MetadataStrategyFactory(this, this.connection);
            switch (this.DatabaseType)
            {
                case DatabaseType.POSTGRESQL:
                    // Only the default branch sets Connection and Context through properties. The
                    // other branches pass this provider, and sometimes the connection, to the
                    // constructor.
                    this.getSpParamStrategy = new SppStrategyPostgresql(this);
                    break;
                case DatabaseType.MYSQL:
                    this.getSpParamStrategy = new OdbcAnsiProcedureParametersStrategy(this, this.metadataStrategyFactory.InstanceProcParamDataTypeStrategy());
                    break;
                case DatabaseType.INTERBASE:
                case DatabaseType.FIREBIRD:
                    this.getSpParamStrategy = new OdbcFireBirdProcedureParametersStrategy(this);
                    break;
                case DatabaseType.HYPERSONC_SQL:
                    this.getSpParamStrategy = new OdbcHSQLProcedureParameterStrategy(this, this.connection);
                    break;
                case DatabaseType.ORACLE:
                    this.getSpParamStrategy = new OracleOdbcSpParameters(this);
                    break;
                default:
                    this.getSpParamStrategy = new AnsiOdbcGetSpParamStrategy();
                    this.getSpParamStrategy.Connection = this.connection;
                    this.getSpParamStrategy.Context = this;
                    break;
            }

            // Only DatabaseType.MYSQL together with this driver file name turns on instantConnect
            // and uses ICGetSchemaStrategy. Every other combination, including MYSQL with another
            // driver, turns it off and uses DefaultGetSchemaStrategy.
            if (DatabaseType == DatabaseType.MYSQL)
            {
                if (String.Equals(driver, "myodbc5w.dll"))
                {
                    instantConnect = true;
                    SetGetSchemaStrategy(new ICGetSchemaStrategy());
                }
                else
                {
                    instantConnect = false;
                    SetGetSchemaStrategy(new DefaultGetSchemaStrategy());
                }
            }
            else
            {
                instantConnect = false;
                SetGetSchemaStrategy(new DefaultGetSchemaStrategy());
            }
            // Every database type gets the same default data type strategy.
            SetGetDataTypeStrategy(new DefaultGetDataTypeStrategy());
            procedureStrategy = metadataStrategyFactory.InstanceProceduresStrategy();
        }
		/// <summary>
		/// Gives the base class the native ODBC connection as a DbConnection, so base code works on
		/// the same instance as the strategies.
		/// </summary>
		protected override DbConnection Connection
		{
			get { return connection; }
		}

		/// <summary>
		/// Checks are made in order and the first match wins. Most are exact, case-sensitive Equals
		/// tests; the DB2 and R_BASE checks use StartsWith, and the NEXUSDB check uses Contains.
		/// For example, a name that starts with the DB2 prefix and has any suffix maps to DB2,
		/// while the shorter literal tested for SYBASE cannot match the longer one tested for
		/// MSSQL. A name that matches nothing maps to ANSI_SQL_92.
		/// </summary>
		DatabaseType DetectDatabaseTypeByString(string databaseName)
		{
			if (databaseName.Equals("MS Jet") || databaseName.Equals("ACCESS"))
			{
				return DatabaseType.MS_ACCESS;
			}
			if (databaseName.Equals("Oracle"))
			{
				return DatabaseType.ORACLE;
			}
			if (databaseName.StartsWith("DB2"))
			{
				return DatabaseType.DB2;
			}
			if (databaseName.Equals("InterBase"))
			{
				return DatabaseType.INTERBASE;
			}
			if (databaseName.Equals("Firebird"))
			{
				return DatabaseType.FIREBIRD;
			}
			if (databaseName.Equals("MySQL"))
			{
				return DatabaseType.MYSQL;
			}
			if (databaseName.Equals("Microsoft SQL Server"))
			{
				return DatabaseType.MSSQL;
			}
			if (databaseName.Equals("PostgreSQL") || databaseName.Equals("PGNP.1"))
			{
				return DatabaseType.POSTGRESQL;
			}
			if (databaseName.StartsWith("R:BASE"))
			{
				return DatabaseType.R_BASE;
			}
			// A second exact literal that also maps to R_BASE.
			if (databaseName.Equals("Oterro"))
			{
				return DatabaseType.R_BASE;
			}
			if (databaseName.Equals("HSQL Database Server"))
			{
				return DatabaseType.HYPERSONC_SQL;
			}
			if (databaseName.Equals("SQLite"))
			{
				return DatabaseType.SQLITE;
			}
			if (databaseName.Equals("Microsoft Visual FoxPro"))
			{
				return DatabaseType.VFP_DBC;
			}
			if (databaseName.Equals("SQL Server"))
			{
				return DatabaseType.SYBASE;
			}
			if (databaseName.Equals("Informix"))
			{
				return DatabaseType.INFORMIX;
			}
			if (databaseName.Contains("NexusDB"))
			{
				return DatabaseType.NEXUSDB;
			}

			return DatabaseType.ANSI_SQL_92;
		}

		/// <summary>
		/// Returns null; this provider builds its strategies directly in InitProvider rather than
		/// through a strategy factory.
		/// </summary>
		protected override ELRINEX.Strategy.IStrategyFactory InstanceStrategyFactory()
		{
			return null;
		}
		/// <summary>
		/// Returns null when no catalog strategy is set, such as before Open or after Close. If the
		/// strategy throws, the error is logged and a template catalogs table is returned instead
		/// of the exception.
		/// </summary>
		protected override DataTableEx FetchCatalogs()
		{
			try
            {
                if (this.getCatalogsStrategy != null)
                {
                    return this.getCatalogsStrategy.GetCatalogs();
                }
				return null;
			}
			catch(Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateCatalogs();
			}
		}
		/// <summary>
		/// Same pattern as FetchCatalogs: null when no strategy is set, and a template columns
		/// table when the strategy throws. Catalog, schema and table are passed through unchanged.
		/// </summary>
		protected override DataTableEx FetchColumns(string catalog, string schema, string table)
		{
			try
			{
				if(this.getColumnsStrategy!=null)
				{
					return getColumnsStrategy.GetColumns(catalog, schema, table);
				}
				return null;
			}
			catch(Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateColumns();
			}
		}
		
		/// <summary>
		/// Null when no strategy is set, and a template foreign keys table when the strategy
		/// throws. For MSSQL and unrecognised types the strategy is the empty one chosen in
		/// InitProvider.
		/// </summary>
		protected override DataTableEx FetchForeignKeys(string catalog, string schema, string table)
		{
			try
			{
				if (this.getForeignKeysStrategy != null)
				{
					return this.getForeignKeysStrategy.GetForeignKeys(catalog, schema, table);
				}
				return null;
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateForeignKeys();
			}
		}

		/// <summary>
		/// Unlike the table, column and key fetches, this returns a template procedures table when
		/// no strategy is set, so callers get a table back even after Close.
		/// </summary>
		protected override DataTableEx FetchProcedures(string catalog, string schema)
		{
			try
			{
				if (this.procedureStrategy != null)
				{
					return this.procedureStrategy.GetProcedures(catalog, schema);
				}
				return DataTablesTemplates.CreateProcedures();
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateProcedures();
			}
		}

		/// <summary>
		/// Like FetchProcedures, this returns a template parameters table both when no strategy is
		/// set and when the strategy throws.
		/// </summary>
		protected override DataTableEx FetchProcedureParameters(string catalog, string schema, string procedure)
		{
			try
			{
				if (this.getSpParamStrategy != null)
				{
					return this.getSpParamStrategy.GetProcedureParameters(catalog, schema, procedure);
				}
				return DataTablesTemplates.CreateProcedureParameters();
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateProcedureParameters();
			}
		}

		/// <summary>
		/// Null when no strategy is set, and a template primary keys table when the strategy
		/// throws.
		/// </summary>
		protected override DataTableEx FetchPrimaryKeys(string catalog, string schema, string table)
		{
			try
			{
				if (this.getPrimaryKeysStrategy != null)
				{
					return this.getPrimaryKeysStrategy.GetPrimaryKeys(catalog, schema, table);
				}
				return null;
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreatePrimaryKeys();
			}
		}

		/// <summary>
		/// Null when no strategy is set, and a template schemes table when the strategy throws.
		/// </summary>
		protected override DataTableEx FetchSchemes()
		{
			try
			{
				if(getSchemasStrategy!=null)
				{
					return this.getSchemasStrategy.GetSchemes();
				}
				return null;
			}
			catch(Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateSchemes();
			}
		}

		/// <summary>
		/// Null when no strategy is set, and a template tables table when the strategy throws.
		/// </summary>
		protected override DataTableEx FetchTables(string catalog, string schema)
		{
			try
			{
				if (getTablesStrategy != null)
				{
					// The base class's view flags are copied to the strategy on every call, so a
					// change made to them after Open applies to the next fetch without rebuilding
					// the strategy.
					this.getTablesStrategy.ShowSystemViews = base.ShowSystemViews;
					this.getTablesStrategy.ShowViews = base.ShowViews;
					
					return getTablesStrategy.GetTables(catalog, schema);
				}
				return null;
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateTables();
			}
		}

		/// <summary>
		/// Delegates to GetDataTypes without a try block, so unlike the other fetches an exception
		/// here reaches the caller.
		/// </summary>
		protected override DataTableEx FetchDataTypes()
		{
			return GetDataTypes();
		}

        /// <summary>
        /// Commands come from the factory that Initialize bound to the native connection.
        /// </summary>
        protected override ElrinexCommand CreateCommandInternal()
        {
            return this.commandFactory.CreateCommand();
        }

        /// <summary>
        /// Each call returns a new adapter; no connection is passed to it here.
        /// </summary>
        protected override ElrinexDataAdapter CreateDataAdapterInternal()
        {
            return new OdbcElrinexDataAdapter();
        }

        /// <summary>
        /// Runs base disposal first and then disposes the native connection. This happens whether
        /// or not the connection was passed in through the constructor.
        /// </summary>
        public override void Dispose()
	    {
	        base.Dispose();
            this.connection.Dispose();
	    }
	}
}
