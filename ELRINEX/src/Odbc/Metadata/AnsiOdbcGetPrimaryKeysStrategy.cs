using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata {
	///<summary><c>AnsiOdbcGetPrimaryKeysStrategy</c> is an implementation of
	///<c>IOdbcGetPrimaryKeysStrategy</c> which retrieves primary keys
	///metadata for generic ODBC data sources.</summary>
	///<remarks>Some DBMSs could not provide access to primary keys information
	///therefore the only way to retrieve it is by filling the schema of each table
	///through a data adapter and then looking for primary keys.</remarks>
	internal class AnsiOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy {

		// non_SQL92_ODBC_Compliant_DBMS_identifiers
		private const string PkSelectPattern = "SELECT * FROM {0}";
		// SQL_92_ODBC_Compliant_DBMS_identifiers
		private const string PkTableCatalog = "TABLE_CAT";
		private const string PkTableSchema = "TABLE_SCHEM";
		private const string PkTableName = "TABLE_NAME";
		private const string PkIndexName = "INDEX_NAME";
		private const string PkColumnName = "COLUMN_NAME";

		private bool useCatalog;		// Does the DBMS make use of Catalogs
		public bool UseCatalog {
			get { return useCatalog; }
			set { useCatalog = value; }
		}
		private bool useSchema;			// Does the DBMS make use of Schemas
		public bool UseSchema {
			get { return useSchema; }
			set { useSchema = value; }
		}

		private OdbcConnection connection;
		public OdbcConnection Connection {
			get { return connection; }
			set { connection = value; }
		}

		private OdbcElrinexProvider context;
		public OdbcElrinexProvider Context {
			get { return context; }
			set { context = value; }
		}

		/// <summary>
		/// Throws InvalidOperationException when the context is not open; metadata failures are
		/// logged and return what has been collected so far.
		/// </summary>
		public DataTableEx GetPrimaryKeys (string catalog, string schema, string table) {
			if (context.State != ConnectionState.Open)
				throw new InvalidOperationException();

			DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();

			// Using the provider table as list of queries to execute
			DataTableEx providerTables;
			try {
				// Catalog and schema restrictions are passed only where the DBMS uses them;
				// otherwise null widens the table list.
				if (useCatalog && useSchema) {
					providerTables = context.GetTables(catalog, schema);
				} else if (useSchema) {
					providerTables = context.GetTables(null, schema);
				} else if (useCatalog) {
					providerTables = context.GetTables(catalog, null);
				} else {
					providerTables = context.GetTables();
				}
			} catch (Exception ex) {
				Logger.WriteError(WriteMsg.DBMSDoesntSupportMetadataOperation, ex);
				return result;
			}
			foreach (DataRowEx providerTable in providerTables.Rows) {
				// filter, bypass non schema information
				if (table != null && !table.Equals(providerTable[PkTableName]))
					continue;

				// formatting table name
				string tCatalog = !DBNull.Value.Equals(providerTable["CATALOG_NAME"])
									  ? context.UnDelimiters((string)providerTable["CATALOG_NAME"])
									  : null;
				// Names come undelimited here so they can be stored plainly and delimited once
				// more when the query text is built.
				string tSchema = !DBNull.Value.Equals(providerTable["SCHEMA_NAME"])
									 ? context.UnDelimiters((string)providerTable["SCHEMA_NAME"])
									 : null;
				string tName = !DBNull.Value.Equals(providerTable[PkTableName])
								   ? context.UnDelimiters((string)providerTable[PkTableName])
								   : null;

				// empty DataTable to contain the result of the query
				DataTable dataTable = new DataTable();

				// Perform the query in order to get table information structure
				OdbcCommand odbcComm = Connection.CreateCommand();
				try {
					// The table is schema-qualified only when schemas are in use and the row has
					// one, for example "S"."T".
					String qTableName = useSchema && tSchema != null
						? context.DelimetersForSQL(tSchema) + "." + context.DelimetersForSQL(tName)
						: context.DelimetersForSQL(tName);
					odbcComm.CommandText = String.Format(PkSelectPattern, qTableName);
					odbcComm.CommandType = CommandType.Text;
					OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter(odbcComm);
					try {						
						// FillSchema runs the SELECT for schema only and sets dataTable.PrimaryKey
						// from the key information the driver reports.
						odbcDataAdapter.FillSchema(dataTable, SchemaType.Mapped);
					} catch (Exception ex) {
						Logger.WriteError(WriteMsg.DBMSDoesntSupportMetadataOperation, ex);
						// A table whose schema cannot be read is skipped; the finally blocks still
						// dispose the adapter and the command.
						continue;
					} finally {
						if (odbcDataAdapter != null)
							odbcDataAdapter.Dispose();
					}
				} finally {
					if (odbcComm != null)
						odbcComm.Dispose();
				}

				// populate primary key for the handled table
				ParsePrimaryKey(tCatalog, tSchema, tName, dataTable.PrimaryKey, result);

			}

			//return the primary keys table
			return result;
		}

		private bool CheckIndexes (DataTable indexes) {
			return indexes != null &&
				   indexes.Columns.Contains(PkIndexName) && indexes.Columns[PkIndexName].DataType.Equals(typeof(string)) &&
				   indexes.Columns.Contains(PkColumnName) && indexes.Columns[PkColumnName].DataType.Equals(typeof(string));
		}

		/// <summary>
		/// Writes one row for each key column, with the key name set to the column name, because
		/// this route never sees the constraint name.
		/// </summary>
		private void ParsePrimaryKey (string tCatalog, string tSchema, string tName, DataColumn[] primaryKey, DataTableEx destTable) {
			if (primaryKey == null) return;
			if (destTable == null) return;

			foreach (DataColumn pkColumn in primaryKey) {
				DataRowEx destRow = destTable.NewRow();
				destTable.Rows.Add(destRow);

				// Catalog and schema stay DBNull when the DBMS does not use them or the table has
				// no value.
				if (useCatalog && tCatalog != null)
					destRow[DataTablesTemplates.PK_TABLE_CATALOG] = tCatalog;
				if (useSchema && tSchema != null)
					destRow[DataTablesTemplates.PK_TABLE_SCHEMA] = tSchema;
				destRow[DataTablesTemplates.PK_TABLE_NAME] = tName;
				destRow[DataTablesTemplates.PK_COLUMN_NAME] = pkColumn.ColumnName;
				destRow[DataTablesTemplates.KEY_NAME] = pkColumn.ColumnName;
				destRow[DataTablesTemplates.KEY_ENABLED] = true;
			}
		}
	}
}
