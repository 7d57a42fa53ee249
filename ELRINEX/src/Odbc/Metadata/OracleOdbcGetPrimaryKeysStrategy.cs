/*
 * Reads primary keys for an Oracle source over ODBC from the index schema collection, restricted
 * by catalog, schema and table. Only index rows whose name begins with the primary-key prefix are
 * kept. The open-state check uses Context while the query runs on Connection, so both properties
 * must be set before GetPrimaryKeys is called. Query or parsing failures are logged, and the
 * destination table is returned holding whatever rows were added before the error.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for OracleOdbcGetPrimaryKeysStrategy.
	/// </summary>
	internal class OracleOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy
	{
		private OdbcConnection connection;
		private OdbcElrinexProvider context;

		#region " properties "
		
		public OdbcConnection Connection
		{
			get {return this.connection;}
			set {this.connection = value;}
		}

		public OdbcElrinexProvider Context
		{
			get {return this.context;}
			set {this.context = value;}
		}
		#endregion

		#region " last version area "

		public DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
		{
			// Check state
			if (this.context.State!=ConnectionState.Open) 
                throw new InvalidOperationException("Connection state is "+context.State.ToString());

			// binding dest tables
			DataTableEx destTable = DataTablesTemplates.CreatePrimaryKeys();
		
			try
			{	
				DataTable sourceTable = this.Connection.GetSchema(OdbcColumnsNames.ORACLE_INDEX_COLLECTION,new string[]{catalog, schema, table});
				ParsePrimaryKeys(sourceTable, destTable);

				return destTable;
			}
			catch (Exception e) 
			{
				Logger.WriteError(Logger.CategoryError.Exception,e);
				return destTable;
			}
		}

		private void ParsePrimaryKeys(DataTable sourceTable, DataTableEx destTable)
		{
			if (sourceTable==null || destTable==null) return;

			foreach (DataRow row in sourceTable.Rows)
			{
				// Table name, column name and index name are read without checking that the
				// columns exist. A missing column throws, and GetPrimaryKeys catches and logs the
				// exception.
				bool hasnameAndColumn = !(DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_INDEX_TABLE_NAME]))
									 && !(DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_INDEX_COLUMN_NAME]));
				bool isPrimaryKey = !(DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_INDEX_NAME]))
					&& ((string)row[OdbcColumnsNames.ORACLE_INDEX_NAME]).StartsWith(OdbcColumnsNames.ORACLE_INDEX_PK_PREFIX);

				if (hasnameAndColumn)
				{
					if (isPrimaryKey)
					{
						DataRowEx nextRow = destTable.NewRow();

						// The schema comes from the owner column when it holds a value, with the
						// schema-name column as fallback. When neither holds a value,
						// PK_TABLE_SCHEMA is left unset.
						if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_INDEX_OWNER) &&
							!(DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_INDEX_OWNER])))
						{
							nextRow["PK_TABLE_SCHEMA"] = row[OdbcColumnsNames.ORACLE_INDEX_OWNER];
						}
						else if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_INDEX_SCHEMA_NAME) &&
							!(DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_INDEX_SCHEMA_NAME])))
						{
							nextRow["PK_TABLE_SCHEMA"] = row[OdbcColumnsNames.ORACLE_INDEX_SCHEMA_NAME];
						}
						nextRow["PK_TABLE_NAME"] = row[OdbcColumnsNames.ORACLE_INDEX_TABLE_NAME];
						nextRow["PK_COLUMN_NAME"] = row[OdbcColumnsNames.ORACLE_INDEX_COLUMN_NAME];
						// Index rows carry no enabled flag, so every collected key is reported as
						// enabled.
						nextRow["ENABLED"] = true;
						nextRow["KEY_NAME"] = row[OdbcColumnsNames.ORACLE_INDEX_NAME];

						destTable.Rows.Add(nextRow);
					}
				}
			}
		}
		#endregion
	}
}
