using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata {
	/// <summary>
	/// <c>HSQLOdbcGetPrimaryKeysStrategy</c> is an implementation class for the
	/// <c>IOdbcGetPrimaryKeysStrategy</c> interface in order to retrieve primary
	/// keys metadata for HSQL databases.
	/// </summary>
	internal class HSQLOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy {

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
		/// Throws when the context is not open; any query or load failure is logged and returns an
		/// empty table.
		/// </summary>
		public DataTableEx GetPrimaryKeys (string catalog, string schema, string table) {
			if (context.State != ConnectionState.Open)
				throw new InvalidOperationException("Connection is not opened");

			DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();

			try {
				// perform a query to get the primary keys informations
				// about the user tables; these informations, because of
				// the driver's support, are stored as constraints on
				// user tables; the driver does not provide a means to
				// get this information; so we have to query the 
				// hsqldb schema information tables SYSTEM_TABLES and
				// SYSTEM_TABLE_CONSTRAINTS.
				DataTable qtable = new DataTable();
				// Locked on the shared connection so that only one command reader is open on it at
				// a time.
				lock (Connection) {
					using (OdbcCommand comm = Connection.CreateCommand()) {
						comm.CommandText = HyperSQLQueries.GetPrimaryKeysQueryP(catalog, schema, table);
						comm.CommandType = CommandType.Text;
						using (OdbcDataReader reader = comm.ExecuteReader())
							qtable.Load(reader);
					}
				}

				FillPrimaryKeys(qtable, result);

				return result;
			} catch (Exception ex) {
				Logger.WriteError(WriteMsg.DBMSDoesntSupportMetadataOperation, ex);
				return result;
			}
		}

		/// <summary>
		/// Copies only rows whose catalog, schema, table and column are all non-null; the key name
		/// repeats the column name.
		/// </summary>
		private void FillPrimaryKeys (DataTable sourceTable, DataTableEx destTable) {
			if (destTable == null) return;

			bool isValid = ValidateST(sourceTable);
			if (!isValid) return;

			foreach (DataRow sourceRow in sourceTable.Rows) {
				if (ValidateSR(sourceRow)) {
					DataRowEx destRow = destTable.NewRow();
					destRow[DataTablesTemplates.PK_TABLE_CATALOG] = sourceRow[DataTablesTemplates.PK_TABLE_CATALOG];
					destRow[DataTablesTemplates.PK_TABLE_SCHEMA] = sourceRow[DataTablesTemplates.PK_TABLE_SCHEMA];
					destRow[DataTablesTemplates.PK_TABLE_NAME] = sourceRow[DataTablesTemplates.PK_TABLE_NAME];
					destRow[DataTablesTemplates.PK_COLUMN_NAME] = sourceRow[DataTablesTemplates.PK_COLUMN_NAME];
					destRow[DataTablesTemplates.KEY_NAME] = sourceRow[DataTablesTemplates.PK_COLUMN_NAME];
					destRow[DataTablesTemplates.KEY_ENABLED] = true;
					destTable.Rows.Add(destRow);
				}
			}
		}

		private bool ValidateSR (DataRow sourceRow) {
			return sourceRow != null &&
				   !DBNull.Value.Equals(sourceRow[DataTablesTemplates.PK_TABLE_CATALOG]) &&
				   !DBNull.Value.Equals(sourceRow[DataTablesTemplates.PK_TABLE_SCHEMA]) &&
				   !DBNull.Value.Equals(sourceRow[DataTablesTemplates.PK_TABLE_NAME]) &&
				   !DBNull.Value.Equals(sourceRow[DataTablesTemplates.PK_COLUMN_NAME]);
		}

		/// <summary>
		/// The query result must expose all four key columns typed as string, otherwise nothing is
		/// copied.
		/// </summary>
		private bool ValidateST (DataTable sourceTable) {
			return sourceTable != null &&
				   sourceTable.Columns.Contains(DataTablesTemplates.PK_TABLE_CATALOG) &&
				   sourceTable.Columns.Contains(DataTablesTemplates.PK_TABLE_SCHEMA) &&
				   sourceTable.Columns.Contains(DataTablesTemplates.PK_TABLE_NAME) &&
				   sourceTable.Columns.Contains(DataTablesTemplates.PK_COLUMN_NAME) &&
				   sourceTable.Columns[DataTablesTemplates.PK_TABLE_CATALOG].DataType.Equals(typeof(string)) &&
				   sourceTable.Columns[DataTablesTemplates.PK_TABLE_SCHEMA].DataType.Equals(typeof(string)) &&
				   sourceTable.Columns[DataTablesTemplates.PK_TABLE_NAME].DataType.Equals(typeof(string)) &&
				   sourceTable.Columns[DataTablesTemplates.PK_COLUMN_NAME].DataType.Equals(typeof(string));
		}
	}
}
