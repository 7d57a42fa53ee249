/*
 * Fetches DB2 foreign-key metadata over an ODBC connection and returns it in the table shape from
 * DataTablesTemplates.CreateForeignKeys. GetForeignKeys builds a SELECT over the DB2 foreign-key
 * columns, with positional '?' filters for a non-empty schema and table. It runs the query while
 * holding a lock on Connection and hands the reader to ParseFK, which writes one output row per
 * reader row. Connection and Context must be set first, and Context supplies the database name
 * used for both catalog columns.
 */
using System;
using System.Data;
using System.Data.Odbc;
namespace ELRINEX.Odbc.Metadata
{
	internal class DB2OdbcGetForeignKeysStrategy: IOdbcGetForeignKeysStrategy
	{
#region Members
		private OdbcConnection connection;
		private OdbcElrinexProvider context;
#endregion
#region Properties
		public OdbcConnection Connection
		{
			get { return this.connection; }
			set { this.connection = value; }
		}

		public OdbcElrinexProvider Context
		{
			get { return this.context; }
			set { this.context = value; }
		}
#endregion
#region IOdbcGetForeignKeysStrategy Members
		public DataTableEx GetForeignKeys( string catalog, string schema, string table )
		{
			#region Query

			string SQL 	= 
				OdbcColumnsNames.SQL_SELECT + OdbcColumnsNames.DB2_FK_COLUMNS + 
				OdbcColumnsNames.SQL_FROM + OdbcColumnsNames.DB2_FK_TABLE;

			// A null and an empty string both mean no filter on schema or table.
			if ( (schema != null) && (schema != string.Empty) &&
				(table != null) && (table != string.Empty ))
			{
				SQL += OdbcColumnsNames.SQL_WHERE + 
						OdbcColumnsNames.DB2_FK_TABLE_SCHEMA + " = ?" + 
						" AND " + OdbcColumnsNames.DB2_FK_TABLE_NAME + " = ?";
			}
			else 
				if ((schema != null) && (schema != string.Empty))
				SQL += OdbcColumnsNames.SQL_WHERE + 
					OdbcColumnsNames.DB2_FK_TABLE_SCHEMA + " = ?";
			else 
				if ((table != null) && (table != string.Empty))
				SQL += OdbcColumnsNames.SQL_WHERE + 
					OdbcColumnsNames.DB2_FK_TABLE_NAME + " = ?";

			SQL += ";"; //End of command

			#endregion
			DataTableEx dataTable = DataTablesTemplates.CreateForeignKeys();

			// Commands on the shared Connection run one at a time among callers that lock the same
			// object; a null Connection makes the lock throw before the try.
			lock(this.Connection)
			{
				using(OdbcCommand command = (OdbcCommand)this.Connection.CreateCommand())
				{
					command.CommandText = SQL;
					command.CommandType = CommandType.Text;

					// ODBC binds '?' markers by position, so parameters must be added in the order
					// of their markers, schema before table; the names given here play no part in
					// binding.
					if ((schema != null) && (schema != string.Empty))
						command.Parameters.AddWithValue("@schema", schema);
					if ((table != null) && (table != string.Empty))
						command.Parameters.AddWithValue("@table", table);

					try
					{
						using ( OdbcDataReader reader = command.ExecuteReader() )
							ParseFK(reader , dataTable);

					}
					catch (Exception exc)
					{
						// A failure, including a cast of a DBNull value in ParseFK, leaves the
						// rows parsed so far in dataTable, which is returned after the error is
						// logged.
						Logger.WriteError(LogLevel.Base, exc);
						return dataTable;
					}
				}
			}
			return dataTable;
		}

#endregion
#region Methods

		private void ParseFK(OdbcDataReader reader, DataTableEx destTable)
		{
			while( reader.Read() )
			{
				DataRowEx newRow = destTable.NewRow();

				newRow["PK_TABLE_CATALOG"] = this.context.Database;
				newRow["PK_TABLE_SCHEMA"] = ((string)reader[OdbcColumnsNames.DB2_FK_REF_TABLE_SCHEMA]).Trim();
				newRow["PK_TABLE_NAME"] = ((string)reader[OdbcColumnsNames.DB2_FK_REF_TABLE_NAME]).Trim();
				newRow["PK_COLUMN_NAME"] = ((string)reader[OdbcColumnsNames.DB2_FK_REF_COLUMN_NAME]).Trim();
				newRow["KEY_NAME"] = (string)reader[OdbcColumnsNames.DB2_FK_NAME];
				newRow["ENABLED"] = true;

				newRow["FK_TABLE_CATALOG"] = this.context.Database;
				newRow["FK_TABLE_SCHEMA"] = ((string)reader[OdbcColumnsNames.DB2_FK_TABLE_SCHEMA]).Trim();
				newRow["FK_TABLE_NAME"] = ((string)reader[OdbcColumnsNames.DB2_FK_TABLE_NAME]).Trim();
				newRow["FK_COLUMN_NAME"] = ((string)reader[OdbcColumnsNames.DB2_FK_COLUMN_NAME]).Trim();
								
				destTable.Rows.Add(newRow);
			}
		}
#endregion
	}
}
