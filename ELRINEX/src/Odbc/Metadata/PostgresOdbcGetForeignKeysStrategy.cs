using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Postgres ODBC metadata strategy.
	/// </summary>
	class PostgresOdbcGetForeignKeysStrategy : IOdbcGetForeignKeysStrategy
	{
		// Fields
		OdbcConnection connection;
		OdbcElrinexProvider context;

		// Properties
		/// <summary>
		/// Gets or sets the ODBC connection.
		/// </summary>
		/// <value>The ODBC connection.</value>
		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}
		/// <summary>
		/// Gets or sets the context.
		/// </summary>
		/// <value>The context.</value>
		public OdbcElrinexProvider Context
		{
			get { return context; }
			set { context = value; }
		}

		/// <summary>
		/// Gets the foreign keys.
		/// </summary>
		/// <param name="catalog">The catalog.</param>
		/// <param name="schema">The schema.</param>
		/// <param name="table">The table.</param>
		/// <returns></returns>
		/// <exception cref="System.InvalidOperationException"></exception>
		public DataTableEx GetForeignKeys(string catalog, string schema, string table)
		{
			// Only the state of the context is checked, never the Connection property; the query
			// runs through the context's command.
			if (context.State != ConnectionState.Open)
			{
				throw new InvalidOperationException();
			}

			// Create command to get foreign keys information.
			ElrinexCommand com = context.CreateCommand();
			// The query returns rows for every foreign key it finds; this method's catalog, schema
			// and table arguments are applied to the rows below.
			com.CommandText = OdbcColumnsNames.PG_FOREIGN_KEY_QUERY;
			com.CommandType = CommandType.Text;

			// Create informational table.
			DataTableEx infoTable = DataTablesTemplates.CreateForeignKeys();
			IElrinexDataReader reader = null;
			DataTableEx resultTable = new DataTableEx();
			try
			{
				// Executing query.
				reader = com.ExecuteReader();

				// Fill result.
				reader.FillTableData(resultTable);
			}
			catch (Exception ex)
			{
				// A failed query is logged and an empty foreign-key table is returned instead of
				// throwing, so callers cannot tell failure from no keys.
				Logger.WriteError(0, ex);
				return infoTable;
			}
			finally
			{
				// The reader is null when ExecuteReader threw, so only an opened reader is closed.
				if (reader != null)
				{
					reader.Close();
				}
			}
			bool validate;
			// Filter foreign keys.
			foreach (DataRowEx row in resultTable.Rows)
			{
				// A row is kept only when both table names and both column names are present;
				// catalog and schema may be DBNull and are then left unset.
				validate =
					!System.DBNull.Value.Equals(row[OdbcColumnsNames.PG_PK_TABLE_NAME])
					&& !System.DBNull.Value.Equals(row[OdbcColumnsNames.PG_PK_COLUMN_NAME])
					&& !System.DBNull.Value.Equals(row[OdbcColumnsNames.PG_FK_TABLE_NAME])
					&& !System.DBNull.Value.Equals(row[OdbcColumnsNames.PG_FK_COLUMN_NAME])
					&& MatchesFilter(catalog, row[OdbcColumnsNames.PG_FK_CATALOG_NAME])
					&& MatchesFilter(schema, row[OdbcColumnsNames.PG_FK_SCHEMA_NAME])
					&& MatchesFilter(table, row[OdbcColumnsNames.PG_FK_TABLE_NAME]);

				// Filter records.
				if (validate)
				{
					DataRowEx newRow = infoTable.NewRow();
					// PK part
					if (row[OdbcColumnsNames.PG_PK_CATALOG_NAME] != System.DBNull.Value)
					{
						newRow["PK_TABLE_CATALOG"] =
							row[OdbcColumnsNames.PG_PK_CATALOG_NAME];
					}

					if (row[OdbcColumnsNames.PG_PK_SCHEMA_NAME] != System.DBNull.Value)
					{
						newRow["PK_TABLE_SCHEMA"] =
							row[OdbcColumnsNames.PG_PK_SCHEMA_NAME];
					}

					newRow["PK_TABLE_NAME"] =
						row[OdbcColumnsNames.PG_PK_TABLE_NAME];

					newRow["PK_COLUMN_NAME"] =
						row[OdbcColumnsNames.PG_PK_COLUMN_NAME];

					// KEY_NAME takes the foreign key's constraint name (the query's key_name).
					newRow["KEY_NAME"] =
						row["key_name"];

					// Every returned key is reported as enabled.
					newRow["ENABLED"] = true;

					// FK part
					if (row[OdbcColumnsNames.PG_FK_CATALOG_NAME] != System.DBNull.Value)
					{
						newRow["FK_TABLE_CATALOG"] =
							row[OdbcColumnsNames.PG_FK_CATALOG_NAME];
					}

					if (row[OdbcColumnsNames.PG_FK_SCHEMA_NAME] != System.DBNull.Value)
					{
						newRow["FK_TABLE_SCHEMA"] =
							row[OdbcColumnsNames.PG_FK_SCHEMA_NAME];
					}

					newRow["FK_TABLE_NAME"] =
						row[OdbcColumnsNames.PG_FK_TABLE_NAME];

					newRow["FK_COLUMN_NAME"] =
						row[OdbcColumnsNames.PG_FK_COLUMN_NAME];

					infoTable.Rows.Add(newRow);
				}
			}

			return infoTable;
		}

		internal static bool MatchesFilter(string filter, object value)
		{
			return string.IsNullOrEmpty(filter)
				|| System.DBNull.Value.Equals(value)
				|| filter == Convert.ToString(value);
		}
	}
}
