/*
 * Builds a primary-key table for one DB2 table by finding it in the provider's table list,
 * querying it with key-info behaviour and reading which result columns the driver flags as keys.
 * Context supplies the table list and Connection runs the query, so both must be set and open
 * before GetPrimaryKeys is called. Each flagged column becomes one row, and the column name is
 * used as both column name and key name.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class DB2OdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy
	{
		#region IOdbcGetPrimaryKeysStrategy Members

		private OdbcConnection connection;
		private OdbcElrinexProvider context;

		public OdbcConnection Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}

		public OdbcElrinexProvider Context
		{
			get
			{
				return context;
			}
			set
			{
				context = value;
			}
		}

		public DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
		{
			if (context.State != ConnectionState.Open)
				throw new System.InvalidOperationException();

			if 
				(
				Connection == null ||
				Connection.State != System.Data.ConnectionState.Open
				)
				throw new System.InvalidOperationException();

			DataTableEx primaryKeys = DataTablesTemplates.CreatePrimaryKeys();

			// All tables of the catalog and schema are listed. The match below uses exact object
			// equality, so the name's case must agree, and each matching row gets its own query.
			DataTableEx tables = context.GetTables(catalog, schema);

			foreach (DataRowEx tableRow in tables.Rows)
			{
				if (object.Equals(tableRow["TABLE_NAME"], table))
				{
					// The schema is delimited only when present; a DBNull schema leaves the table
					// name unqualified in schemaTable below.
					string schemaDelimited = !System.DBNull.Value.Equals(tableRow["SCHEMA_NAME"]) ? string.Format(OdbcColumnsNames.DB2_DELIMITERS_FORMAT, tableRow["SCHEMA_NAME"]) : null;
					string tableDelimited = string.Format(OdbcColumnsNames.DB2_DELIMITERS_FORMAT, tableRow["TABLE_NAME"]);

					string schemaTable = schemaDelimited == null ? tableDelimited : string.Format(OdbcColumnsNames.DB2_SCHEMA_TABLE_FORMAT, schemaDelimited, tableDelimited);
					
					string query = string.Format(OdbcColumnsNames.DB2_SELECT_QUERY_TEMPLATE, schemaTable);

					OdbcCommand command = Connection.CreateCommand();
					command.CommandText = query;
					command.CommandType = CommandType.Text;
					command.Prepare();

					try
					{
						// KeyInfo makes the driver fill key information in the schema table. Only
						// GetSchemaTable is read here, never the data rows.
						OdbcDataReader dataReader = command.ExecuteReader(CommandBehavior.KeyInfo);						
						try
						{
							DataTable buffer = dataReader.GetSchemaTable();

							foreach (DataRow bufferRow in buffer.Rows)
							{
								// A DBNull key flag counts as not a key, so such columns add no
								// row.
								if (!System.DBNull.Value.Equals(bufferRow[OdbcColumnsNames.DB2_IS_KEY]) && (bool)bufferRow[OdbcColumnsNames.DB2_IS_KEY])
								{
									DataRowEx newRow = primaryKeys.NewRow();
									newRow["PK_TABLE_CATALOG"] = tableRow["CATALOG_NAME"];
									newRow["PK_TABLE_SCHEMA"] = tableRow["SCHEMA_NAME"];
									newRow["PK_TABLE_NAME"] = tableRow["TABLE_NAME"];
									newRow["PK_COLUMN_NAME"] = bufferRow[OdbcColumnsNames.DB2_SQL_COLUMN_NAME];
									newRow["KEY_NAME"] = bufferRow[OdbcColumnsNames.DB2_SQL_COLUMN_NAME];
									newRow["ENABLED"] = true;
									primaryKeys.Rows.Add(newRow);
								}
							}
						}
						finally
						{
							dataReader.Close();
						}
					}
					catch {}
				}
			}
			return primaryKeys;
		}
		#endregion
	}
}
