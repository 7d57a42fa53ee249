/*
 * Builds foreign-key rows for a MySQL table from information_schema.KEY_COLUMN_USAGE, queried with
 * positional ODBC parameters. Only usage rows that reference another table become output rows,
 * each pairing one referencing column with the column it references. The catalog argument is not
 * used, and the schema filter applies only when the schema is neither null nor "undefined".
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for ForeignKeyStrategyMySql.
	/// </summary>
	internal class ForeignKeyStrategyMySql : ForeignKeyStrategy
	{
		private const string Undefined = "undefined";
		public ForeignKeyStrategyMySql(OdbcConnection connection) : base(connection) {}
		public override DataTableEx GetForeignKeys(string catalog, string schema, string table)
		{
			if ( Connection == null || Connection.State != System.Data.ConnectionState.Open )
				throw new InvalidOperationException();

			DataTableEx result = DataTablesTemplates.CreateForeignKeys();
			// Only the exact lowercase string "undefined" turns off schema filtering; a null
			// schema also leaves it off.
			string restSchema = Undefined.Equals(schema) ? null : schema;

			string tableName = table;
			string sql;
			if (restSchema != null)
				sql = "SELECT * FROM information_schema.KEY_COLUMN_USAGE " +
					"WHERE TABLE_NAME = ? AND CONSTRAINT_SCHEMA = ?";
			else
				sql = "SELECT * FROM information_schema.KEY_COLUMN_USAGE " +
					"WHERE TABLE_NAME = ?";

			DataTable keyColumnUsage = new DataTable();

			using ( OdbcCommand command = Connection.CreateCommand() )
			{
				command.CommandText = sql;
				command.CommandType = CommandType.Text;
				// ODBC binds the ? markers by position, so parameters are added in the SQL's
				// order: table first, then schema. A null table is sent as an empty string.
				command.Parameters.AddWithValue("@table", tableName ?? string.Empty);
				if (restSchema != null)
					command.Parameters.AddWithValue("@schema", restSchema);
				// Unlike the connection check, query errors are not caught here and reach the
				// caller.
				using ( OdbcDataReader reader = command.ExecuteReader() )
					keyColumnUsage.Load(reader);
			}
			
			if ( keyColumnUsage != null )
			{
				foreach ( DataRow sourceRow in keyColumnUsage.Rows)
				{
					DataRowEx newRow = result.NewRow();

					// Rows with no referenced table belong to primary or unique keys rather than
					// foreign keys, so they are skipped.
					if (!DBNull.Value.Equals(sourceRow["REFERENCED_TABLE_NAME"]))
					{
						newRow["PK_TABLE_SCHEMA"] = sourceRow["REFERENCED_TABLE_SCHEMA"];
						newRow["PK_TABLE_NAME"] = sourceRow["REFERENCED_TABLE_NAME"];
						newRow["PK_COLUMN_NAME"] = sourceRow["REFERENCED_COLUMN_NAME"];

						newRow["KEY_NAME"] = sourceRow["CONSTRAINT_NAME"];

						newRow["FK_TABLE_SCHEMA"] = sourceRow["CONSTRAINT_SCHEMA"];
						newRow["FK_TABLE_NAME"] = sourceRow["TABLE_NAME"];
						newRow["FK_COLUMN_NAME"] = sourceRow["COLUMN_NAME"];
						result.Rows.Add(newRow);
					}
				}
				keyColumnUsage.Dispose();
			}
			return result;
		}
	}

}
