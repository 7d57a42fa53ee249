/*
 * Reads Informix foreign-key metadata from the system catalog tables over ODBC and returns it in
 * the table shape from DataTablesTemplates.CreateForeignKeys. GetForeignKeys runs one fixed query
 * under a lock on Connection and loads the whole result into a plain DataTable. The lock is
 * released before ParseForeignKeys copies each usable row into the result. The helper methods pass
 * every name through Context.Delimiters, and the catalog comes from Context.Database, so
 * Connection and Context must be set before the call.
 */
using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX;

namespace ELRINEX.Odbc.Metadata
{
	internal class InformixOdbcGetForeignKeysStrategy : IOdbcGetForeignKeysStrategy
	{
#region Members
		/// <summary>
		/// Each sysconstraints row of type 'R' is joined through its index to its own table and
		/// columns, and through sysreferences to the referenced constraint, that constraint's index
		/// and its table's columns. Columns are matched on part1 of each index. Only tables with
		/// tabid above 99 are kept on both sides, and the query has no placeholders.
		/// </summary>
		private const string GetFKSQL = 
			"SELECT fkc.constrname AS fk_name, " +
			"ta.owner AS fk_owner, " +
			"ta.tabname AS fk_table, " +
			"ca.colname AS fk_column, " +
			"tb.owner AS pk_owner, " +
			"tb.tabname AS pk_table, " +
			"cb.colname AS pk_column " +
			"FROM systables tb INNER JOIN " +
			"(((sysconstraints fkc INNER JOIN (systables ta INNER JOIN syscolumns ca ON ta.tabid = ca.tabid) " +
			"ON fkc.tabid = ta.tabid AND fkc.owner = ta.owner) " +
			"INNER JOIN sysindexes ia ON fkc.idxname = ia.idxname) " +
			"INNER JOIN (sysreferences r INNER JOIN (\tsysconstraints pkc INNER JOIN " +
			"(sysindexes ib INNER JOIN syscolumns cb ON ib.tabid = cb.tabid AND ib.part1 = cb.colno) " +
			"ON pkc.idxname = ib.idxname) ON r.primary = pkc.constrid) ON fkc.constrid = r.constrid) " +
			"ON ta.tabid = ia.tabid AND ia.part1 = ca.colno AND tb.tabid = r.ptabid " +
			"WHERE fkc.constrtype = 'R' AND tb.tabid > 99 AND ta.tabid > 99";

		/// <summary>
		/// These are the column aliases from GetFKSQL; IsValidST requires all seven in the loaded
		/// table.
		/// </summary>
		private const string FKName			= "fk_name";
		private const string FKOwner		= "fk_owner";
		private const string FKTable		= "fk_table";
		private const string FKColumn		= "fk_column";
		private const string PKOwner		= "pk_owner";
		private const string PKTable		= "pk_table";
		private const string PKColumn		= "pk_column";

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
			// The check runs before the try, so a connection that is not open throws to the caller
			// instead of being logged.
			if ( this.context.State != ConnectionState.Open )
				throw new InvalidOperationException();

			DataTableEx resultTable = DataTablesTemplates.CreateForeignKeys();

			try
			{
				// Loading the reader into a DataTable lets the lock on Connection end before
				// parsing starts.
				DataTable unBufferedTable = new DataTable();
				lock( this.Connection )
				{
					using ( OdbcCommand command = (OdbcCommand)this.Connection.CreateCommand() )
					{
						command.CommandText = GetFKSQL;
						command.CommandType = CommandType.Text;
				
						using ( OdbcDataReader reader = command.ExecuteReader() )
							unBufferedTable.Load(reader);
					}
				}

				//Parse
				ParseForeignKeys( unBufferedTable, resultTable );

				return resultTable;
			}
			catch( Exception exc )
			{
				// The returned table has no rows if the query failed, or holds the rows added
				// before a failure during parsing.
				Logger.WriteError( LogLevel.Base, exc );
				return resultTable;
			}
		}

#endregion
#region Methods
		private void ParseForeignKeys(DataTable sourceTable, DataTableEx destTable)
		{
			if ( destTable == null )
				return;

			// If any expected column is missing or not typed string, nothing is copied and the
			// result stays empty.
			if ( !IsValidST( sourceTable ))
				return;

			foreach( DataRow FK in sourceTable.Rows )
			{
				// Rows that lack a table or column name on either side are skipped; a null owner
				// is allowed and becomes DBNull in the schema column.
				if(IsVaildSR(FK))
				{
					DataRowEx DR = destTable.NewRow();
				
					destTable.Rows.Add(DR);

					DR["PK_TABLE_CATALOG"] = GetTableCatalog();
					DR["PK_TABLE_SCHEMA"] = GetPKTableSchema(FK);
					DR["PK_TABLE_NAME"] = GetPKTableName(FK);
					DR["PK_COLUMN_NAME"] = GetPKColumnName(FK);
					DR["KEY_NAME"] = FK[FKName];
					DR["ENABLED"] = true;

					DR["FK_TABLE_CATALOG"] = GetTableCatalog();
					DR["FK_TABLE_SCHEMA"] = GetFKTableSchema(FK);
					DR["FK_TABLE_NAME"] = GetFKTableName(FK);
					DR["FK_COLUMN_NAME"] = GetFKColumnName(FK);
				}
			}
		}

		private object GetFKColumnName(DataRow sourceRow)
		{
			return this.context.Delimiters((string)sourceRow[FKColumn]);
		}

		private object GetFKTableName(DataRow sourceRow)
		{
			return this.context.Delimiters((string)sourceRow[FKTable]);
		}

		/// <summary>
		/// The owner is trimmed before it is delimited, and a DBNull owner returns DBNull instead
		/// of failing the string cast.
		/// </summary>
		private object GetFKTableSchema(DataRow sourceRow)
		{
			if ( sourceRow == null ||  DBNull.Value.Equals(sourceRow[FKOwner]) )
				return DBNull.Value;

			return this.context.Delimiters(((string)sourceRow[FKOwner]).Trim());
		}

		private object GetPKColumnName(DataRow sourceRow)
		{
			return this.context.Delimiters((string)sourceRow[PKColumn]);
		}

		private object GetPKTableName(DataRow sourceRow)
		{
			return this.context.Delimiters((string)sourceRow[PKTable]);
		}

		private object GetPKTableSchema(DataRow sourceRow)
		{
			if ( sourceRow == null ||  DBNull.Value.Equals(sourceRow[PKOwner]) )
				return DBNull.Value;

			return this.context.Delimiters(((string)sourceRow[PKOwner]).Trim());
		}

		/// <summary>
		/// Both catalog columns get the connection's database name, because the query does not
		/// return a catalog.
		/// </summary>
		private object GetTableCatalog()
		{
			return this.context.Delimiters(this.context.Database.Trim());
		}

		/// <summary>
		/// Only the four name columns are checked; fk_name and both owners may still be DBNull.
		/// </summary>
		private bool IsVaildSR( DataRow sourceRow )
		{
			return 
				(sourceRow != null) &&
				(!DBNull.Value.Equals(sourceRow[FKTable])) &&
				(!DBNull.Value.Equals(sourceRow[FKColumn])) &&
				(!DBNull.Value.Equals(sourceRow[PKTable])) &&
				(!DBNull.Value.Equals(sourceRow[PKColumn]));
		}

		private bool IsValidST( DataTable sourceTable )
		{
			return
				sourceTable != null &&
				sourceTable.Columns.Contains(FKName) &&
				sourceTable.Columns[FKName].DataType.Equals(typeof(string)) &&
				sourceTable.Columns.Contains(FKOwner) &&
				sourceTable.Columns[FKOwner].DataType.Equals(typeof(string)) &&
				sourceTable.Columns.Contains(FKTable) &&
				sourceTable.Columns[FKTable].DataType.Equals(typeof(string)) &&
				sourceTable.Columns.Contains(FKColumn) &&
				sourceTable.Columns[FKColumn].DataType.Equals(typeof(string)) &&
				sourceTable.Columns.Contains(PKOwner) &&
				sourceTable.Columns[PKOwner].DataType.Equals(typeof(string)) &&
				sourceTable.Columns.Contains(PKTable) &&
				sourceTable.Columns[PKTable].DataType.Equals(typeof(string)) &&
				sourceTable.Columns.Contains(PKColumn) &&
				sourceTable.Columns[PKColumn].DataType.Equals(typeof(string));
		}
#endregion
	}
}
