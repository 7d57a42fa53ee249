#region Using directives
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;
#endregion

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Odbc provider specific strategy to get primary keys.
	/// </summary>
	internal class NexusDBOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy
	{
		#region constants
		/// <summary>
		/// Select command pattern for finding primary keys using ODBC-driver's FillSchema.
		/// </summary>
		private const string PkSelectPattern = "SELECT * FROM {0}";
		/// <summary>
		/// Name of internal column with ODBC-druver's represents table name. 
		/// </summary>
		private const string PkTableName = "TABLE_NAME";
		/// <summary>
		/// Name of internal column with ODBC-driver's represents primary key. 
		/// </summary>
		private const string PkColumnName = "COLUMN_NAME";
		#endregion

		#region private members
		/// <summary>
		/// ODBC connection.
		/// </summary>
		private OdbcConnection connection;
		/// <summary>
		/// ODBC provider.
		/// </summary>
		private OdbcElrinexProvider context;
		#endregion	

		#region constructors
		/// <summary>
		/// Constructs an odbc provider-specific strategy to get primary keys.
		/// </summary>
		public NexusDBOdbcGetPrimaryKeysStrategy() : base()
		{
		}
		#endregion

		#region public properties
		/// <summary>
		/// Gets or sets the connection.
		/// </summary>
		/// <value>
		/// The connection.
		/// </value>
		public OdbcConnection Connection
		{
			get
			{
				return this.connection;
			}
			set
			{
				this.connection = value;
			}
		}

		/// <summary>
		/// Gets or sets the provider.
		/// </summary>
		/// <value>
		/// The provider.
		/// </value>
		public OdbcElrinexProvider Context
		{
			get
			{
				return this.context;
			}
			set
			{
				this.context = value;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets a set of primary keys of database, related to concrete table.
		/// </summary>
		/// <param name="catalog">
		/// Catalog name.
		/// </param>
		/// <param name="schema">
		/// Schema name.
		/// </param>
		/// <param name="table">
		/// Table name.
		/// </param>
		/// <returns>
		/// DataTableEx which contains a set of primary keys of database, related to concrete table.
		/// </returns>
		public DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
		{
			if (context.State != ConnectionState.Open)
			{
				throw new InvalidOperationException();
			}
			
			DataTableEx pkTable = DataTablesTemplates.CreatePrimaryKeys();
			
			DataTable tablesTable;
			try
			{
				// A three-slot restriction array of nulls asks for all tables; the table filter is
				// applied later in memory.
				tablesTable = context.GetSchema(OdbcColumnsNames.TABLES_COLLECTION, new string[3]);
			}
			catch(Exception  exception)
			{
				// A failure is logged and an empty result returned, so callers cannot tell an
				// error from no keys.
				Logger.WriteError(0, exception);
				return pkTable;
			}
			
			if (!CheckTablesCollection(tablesTable))
			{
				return pkTable;
			}
						
			// A null table name keeps every table; the comparison is exact and ignores catalog and
			// schema.
			if(table != null)
			{
				// Rows are collected first and removed afterwards, because removing them during
				// the foreach would break the enumeration.
				List<DataRow> tablesToDelete = new List<DataRow>();
				foreach (DataRow row in tablesTable.Rows)
				{
					if (!object.Equals(row[PkTableName], table))
					{
						tablesToDelete.Add(row);
					}
				}

				foreach (DataRow row in tablesToDelete)
				{
					tablesTable.Rows.Remove(row);		
				}
			}
			
			foreach (DataRow tableRow in tablesTable.Rows)
			{
				if (CheckTable(tableRow))
				{
					DataTable metaPkTable = new DataTable();
					
					using(OdbcCommand command = Connection.CreateCommand())
					{

						// Only the bare table name is delimited; catalog and schema are not part
						// of the query.
						string tableFullName = context.DelimetersForSQL((string)tableRow[PkTableName]);
					
						// The query fetches schema only; FillSchema reads the result's key
						// information without loading rows.
						command.CommandText = String.Format(PkSelectPattern, tableFullName);
						command.CommandType = CommandType.Text;

						using(OdbcDataAdapter dataAdapter = new OdbcDataAdapter(command)) 
						{
							try
							{
								// SchemaType.Mapped applies the adapter's mappings; with none set
								// the columns keep their source names.
								dataAdapter.FillSchema(metaPkTable, SchemaType.Mapped);
							}
							catch(Exception exception)
							{
								Logger.WriteError(0, exception);
								// A table whose schema cannot be read is logged and skipped;
								// continue leaves both using blocks, so command and adapter are
								// still disposed.
								continue;
							}
						}
					}

					// A table with no detectable key gives an empty PrimaryKey array and adds no
					// rows.
					ParsePrimaryKey(tableRow, metaPkTable.PrimaryKey, pkTable);
				}
			}
			
			return pkTable;
		}
		#endregion
		
		#region private methods
		/// <summary>
		/// Parses primary keys from source row and add it to destination table.
		/// </summary>
		/// <param name="pkTable">
		/// Source row with raw data about primary keys.
		/// </param>
		/// <param name="primaryKey">
		/// Collection of primary columns in pkTable.
		/// </param>
		/// <param name="destTable">
		/// Destination table with native data about primary keys.
		/// </param>
		private void ParsePrimaryKey(DataRow pkTable, DataColumn[] primaryKey, DataTableEx destTable)
		{
			if (pkTable == null)
			{
				return;
			}
			
			if (primaryKey == null)
			{
				return;
			}
			
			if (destTable == null)
			{
				return;
			}

			// One row per key column; KEY_NAME is set to the column name, so a composite key does
			// not share one KEY_NAME. Catalog and schema stay null.
			foreach (DataColumn primaryKeyElement in primaryKey)
			{
				DataRowEx newRow = destTable.NewRow();
				destTable.Rows.Add(newRow);
				newRow[DataTablesTemplates.PK_TABLE_NAME] = pkTable[PkTableName];
				newRow[DataTablesTemplates.PK_COLUMN_NAME] = primaryKeyElement.ColumnName;
				newRow[DataTablesTemplates.KEY_NAME] = primaryKeyElement.ColumnName;
				newRow[DataTablesTemplates.KEY_ENABLED] = true;
			}
		}

		/// <summary>
		/// Checks whether a source SQL rows can be parsed in general.
		/// </summary>
		/// <param name="tableRow">
		/// Row to check.
		/// </param>
		/// <returns>
		/// True - row can be parsed.
		/// False - row can not be parsed.
		///</returns>
		private bool CheckTable(DataRow tableRow)
		{
			// Only the table name has to be non-null; the other fields are not read.
			return tableRow != null && !DBNull.Value.Equals(tableRow[PkTableName]);
		}
		
		/// <summary>
		/// Checks whether a source SQL table can be parsed while retrieving table collumns.
		/// </summary>
		/// <param name="tables">
		/// Table to check.
		/// </param>
		/// <returns>
		/// True - table can be parsed.
		/// False - table can not be parsed.
		///</returns>
		private bool CheckTablesCollection(DataTable tables)
		{
			// The name column must exist and be typed string, because it is cast to string when
			// the query is built.
			return tables != null && tables.Columns.Contains(PkTableName) &&
					(tables.Columns[PkTableName].DataType.Equals(typeof(string)));
		}
		#endregion
	}
}
