/*
 * Lists tables and column metadata for three ODBC back ends. TableStrategyAccess reads the
 * driver's Tables collection, and the Views collection when views are shown, turning the
 * TABLE_TYPE text into an ElrinexTableTypes value. OdbcPostgresTablesStrategy reads table and view
 * collections through the provider and keeps only the kinds the provider's Show flags allow.
 * ColumnStrategyMySql works out a missing schema from the provider's table list, reads the Columns
 * and Indexes collections, and marks primary-key columns as not nullable.
 */
using System;
using System.Data.Odbc;
using System.Data;


namespace ELRINEX.Odbc.Metadata
{
	#region TableStrategyAccess

	internal class TableStrategyAccess:OdbcTableStrategy
	{
		private const string TYPE_TABLE = "TABLE";
		private const string TYPE_VIEW  = "VIEW";
		private const string TYPE_SYSTEM_TABLE = "SYSTEM TABLE";
		private const string TYPE_SYSTEM_VIEW = "SYSTEM_VIEW";

		private const string TABLE_CATALOG = "TABLE_CAT";
		private const string TABLE_SCHEMA = "TABLE_SCHEM";
		private const string TABLE_NAME   = "TABLE_NAME";  
		private const string TABLE_TYPE   = "TABLE_TYPE";
		
		private const string TABLE_DESCRIPTION = "REMARKS";

		public TableStrategyAccess(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection):base(provider, connection)
		{
			
		}
		
		/// <summary>
		/// Requires an open connection; catalog and schema are ignored and the Tables collection is
		/// read unrestricted. A failed tables fetch returns the empty template. A failed views
		/// fetch keeps the rows already added from tables.
		/// </summary>
		public override DataTableEx GetTables(string catalog, string schema)
		{
			if(Connection == null || Connection.State != System.Data.ConnectionState.Open)
			{
				throw new System.InvalidOperationException();
			}

			DataTableEx dtTables = DataTablesTemplates.CreateTables();
			System.Data.DataTable buffer;
			
			try
			{
				buffer = Connection.GetSchema(OdbcMetaDataCollectionNames.Tables);
			}
			catch
			{
				return dtTables;
			}
			
			if(buffer != null)
			{
				PrepareTables(dtTables, buffer);
			}

			// The Show flags only decide whether views are read; PrepareTables adds every named
			// row whatever its type.
			if(ShowViews || ShowSystemViews)
			{
				try
				{
					buffer = Connection.GetSchema(OdbcMetaDataCollectionNames.Views);
				}
				catch
				{
					return dtTables;
				}
			
				if(buffer != null)
				{
					PrepareViews(dtTables, buffer);
				}
			}		
			return dtTables;
		}
		
		
		/// <summary>
		/// Views rows share the table rows' layout, so they go through the same mapping.
		/// </summary>
		private void PrepareViews(DataTableEx dtTables, System.Data.DataTable buffer)
		{
			PrepareTables(dtTables, buffer);	
		}
		
		private void PrepareTables(DataTableEx dtTables, System.Data.DataTable buffer)
		{
			// The destination must be the template from CreateTables, recognised by its
			// case-sensitive name "TABLES"; any other table is left untouched.
			if(dtTables == null || ! dtTables.TableName.Equals("TABLES"))
			{
				return;
			}

			if(buffer == null || !buffer.Columns.Contains(TABLE_NAME))
			{
				return;
			}
			
			foreach(System.Data.DataRow sourceRow in buffer.Rows)
			{
				if(!System.DBNull.Value.Equals(sourceRow[TABLE_NAME]))
				{
					DataRowEx destRow = dtTables.NewRow();
					string tableName = (string)sourceRow[TABLE_NAME];
					destRow[TABLE_NAME] = tableName;
				
				
					// The type text is matched exactly and case-sensitively against the four
					// literals. Any other value, a null, or a missing TABLE_TYPE column gives
					// Table, so "SYNONYM" and "table" both become Table.
					if(buffer.Columns.Contains(TABLE_TYPE) && !System.DBNull.Value.Equals(sourceRow[TABLE_TYPE]))
					{
						if(TYPE_TABLE.Equals(sourceRow[TABLE_TYPE]))
						{
							destRow[TABLE_TYPE] = ElrinexTableTypes.Table;
						}
						else if(TYPE_VIEW.Equals(sourceRow[TABLE_TYPE]))
						{
							destRow[TABLE_TYPE] = ElrinexTableTypes.View;
						}
						else if(TYPE_SYSTEM_TABLE.Equals(sourceRow[TABLE_TYPE]))
						{
							destRow[TABLE_TYPE] = ElrinexTableTypes.SystemTable;
						}
						else if(TYPE_SYSTEM_VIEW.Equals(sourceRow[TABLE_TYPE]))
						{
							destRow[TABLE_TYPE] = ElrinexTableTypes.SystemView;
						}
						else
						{
							destRow[TABLE_TYPE] = ElrinexTableTypes.Table;
						}
					}
					else
					{
						destRow[TABLE_TYPE] = ElrinexTableTypes.Table;
					}
				
					// When REMARKS is absent or null, DESCRIPTION is not set.
					if(buffer.Columns.Contains(TABLE_DESCRIPTION) && !System.DBNull.Value.Equals(sourceRow[TABLE_DESCRIPTION]))
					{
						destRow["DESCRIPTION"] = sourceRow[TABLE_DESCRIPTION];
					}

					dtTables.Rows.Add(destRow);
				}
			}
		}
	}

	#endregion

	internal class OdbcPostgresTablesStrategy:OdbcTableStrategy
	{
		public OdbcPostgresTablesStrategy(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection):base(provider, connection)
		{
		}
		
		/// <summary>
		/// Checks the provider's state and passes catalog and schema as restrictions. Neither fetch
		/// is guarded, so a failing GetSchema reaches the caller. Tables are parsed before views,
		/// so views follow tables in the result.
		/// </summary>
		public override DataTableEx GetTables(string catalog, string schema)
		{
			if(Provider == null || Provider.State != ConnectionState.Open)
			{
				throw new System.InvalidOperationException();
			}
			
			DataTableEx dtTables = DataTablesTemplates.CreateTables();
			System.Data.DataTable dbTables = Provider.GetSchema(OdbcColumnsNames.PG_TABLE_COLLECTION, new string[]{catalog, schema});
			
			ParseTables(dbTables, dtTables);
			
			System.Data.DataTable viewTables = Provider.GetSchema(OdbcColumnsNames.PG_VIEW_COLLECTION, new string[]{catalog, schema});
			
			ParseTables(viewTables, dtTables);
			
			return dtTables;
		}
		
		/// <summary>
		/// Keeps a row only if the provider's Show flag for its parsed type is set and its name is
		/// not null. DESCRIPTION is copied as is, null included; catalog and schema names are set
		/// only when present.
		/// </summary>
		private void ParseTables(System.Data.DataTable sourceTable, DataTableEx destTable)
		{
			foreach(System.Data.DataRow r in sourceTable.Rows)
			{
				ElrinexTableTypes tableType = ParseElrinexTableTypes(r[OdbcColumnsNames.PG_TABLE_TYPE]);
				bool show;
				switch(tableType)
				{
					case ElrinexTableTypes.Alias :
						show = Provider.ShowAliases;
						break;
					case ElrinexTableTypes.Synonym :
						show = Provider.ShowSynonym;
						break;
					case ElrinexTableTypes.SystemTable:
						show = Provider.ShowSystemTables;
						break;
					case ElrinexTableTypes.SystemView :
						show = Provider.ShowSystemViews;
						break;
					case ElrinexTableTypes.Table :
						show = Provider.ShowTables;
						break;
					case ElrinexTableTypes.View :
						show = Provider.ShowViews;
						break;
					default:
						show = true;
						break;
				}

				if(show && !System.DBNull.Value.Equals(r[OdbcColumnsNames.PG_TABLE_NAME]))
				{
					DataRowEx row = destTable.NewRow();
				
					row["TABLE_NAME"]   = r[OdbcColumnsNames.PG_TABLE_NAME];
					row["DESCRIPTION"]  = r[OdbcColumnsNames.PG_TABLE_DESCRIPTION];
					row["TABLE_TYPE"]   = tableType;
					if(!System.DBNull.Value.Equals(r[OdbcColumnsNames.PG_TABLE_CATALOG_NAME]))
					{
						row["CATALOG_NAME"]   = r[OdbcColumnsNames.PG_TABLE_CATALOG_NAME];
					}
					if(!System.DBNull.Value.Equals(r[OdbcColumnsNames.PG_TABLE_SCHEMA_NAME]))
					{
						row["SCHEMA_NAME"]    = r[OdbcColumnsNames.PG_TABLE_SCHEMA_NAME];
					}
				
					destTable.Rows.Add(row);
				}
			
			}
		}
		
		/// <summary>
		/// Non-string values, and strings matching none of the four constants, count as Table.
		/// Matching is case-sensitive string equality.
		/// </summary>
		private ElrinexTableTypes ParseElrinexTableTypes(object tableType)
		{
			if(tableType is string)
			{
				if(tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_SYSTEM_TABLE))
				{
					return ElrinexTableTypes.SystemTable;
				}
				
				if(tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_SYSTEM_VIEW))
				{
					return ElrinexTableTypes.SystemView;
				}
				
				if(tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_TABLE))
				{
					return ElrinexTableTypes.Table;
				}
				
				if(tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_VIEW))
				{
					return ElrinexTableTypes.View;
				}
				
				return ElrinexTableTypes.Table;
			}
			
			
			return ElrinexTableTypes.Table;	
		}
	}

	#region ColumnStrategyMySql

	internal class ColumnStrategyMySql:ColumnStrategy
	{
		private const string Undefined = "undefined";

		private const string TablesCollection = "Columns";

		private const string INDEXES_COLLECTION = "Indexes";
		private const string INDEX_TABLE_NAME = "TABLE_NAME";
		private const string INDEX_COLUMN_NAME = "COLUMN_NAME";
		private const string INDEX_NAME = "INDEX_NAME";

		private const string INDEX_PRIMARY_KEY_NAME = "PRIMARY";
	   
		private const string True     = "YES";

		private const string False     = "NO";

		private const string CTableName = "TABLE_NAME";

		private const string CColumnName = "COLUMN_NAME";

		private const string COrdinalPosition = "ORDINAL_POSITION";
        
		private const string CColumnDefault = "COLUMN_DEF";
        
		private const string CIsNullable= "IS_NULLABLE";

		private const string CTypeName = "TYPE_NAME";
		
		private const string CColumnSize = "COLUMN_SIZE";

		private const string CCharOctetLength = "CHAR_OCTET_LENGTH";
		
		private const string CDecimalDigits = "DECIMAL_DIGITS";

		private const string CNumPrecRadix = "NUM_PREC_RADIX";

		private const string CRemarks = "REMARKS";
		

		private OdbcElrinexProvider provider;

		/// <summary>
		/// A null provider is rejected because DetectSchema reads the table list through it.
		/// </summary>
		public ColumnStrategyMySql(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection):base(connection) 
		{
			if(provider == null)
			{
				throw new System.ArgumentNullException();
			}
			
			this.provider = provider;
		}

		/// <summary>
		/// Also passes a data-type strategy to the base constructor; ParseColumns calls
		/// DataTypeStrategy.FillDataType only when that property is non-null.
		/// </summary>
		public ColumnStrategyMySql(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection, OdbcDataTypeStrategy dataTypeStrategy):base(connection, dataTypeStrategy)
		{
			if(provider == null)
			{
				throw new System.ArgumentNullException();
			}
			this.provider = provider;
		}

		public OdbcElrinexProvider Provider
		{
			get
			{
				return provider;
			}
			set
			{
				provider = value;
			}
		}

		/// <summary>
		/// Returns null rather than throwing when the connection is not open. The literal
		/// "undefined" for catalog or schema means no value. If no schema is given and DetectSchema
		/// finds none, the empty template is returned without reading columns. Errors while reading
		/// or parsing columns are swallowed, and rows added so far are kept.
		/// </summary>
		public override DataTableEx GetColumns(string catalog, string schema, string table)
		{
			if(Connection == null || Connection.State != System.Data.ConnectionState.Open)
			{
				return null;
			}
			
			if(Undefined.Equals(catalog))
			{
				catalog = null;
			}
			
			if(Undefined.Equals(schema))
			{
				schema = null;
			}
			
			if(schema == null)
			{
				schema = DetectSchema(catalog, schema, table);
			}
			DataTableEx dtColumns = DataTablesTemplates.CreateColumns();

			

			// A failed index read gives null, and then no column is marked as a primary key.
			System.Data.DataTable indexes = GetIndexes(catalog, schema, table);

			if(schema != null)
			{
				try
				{
                    System.Data.DataTable columns = Connection.GetSchema(TablesCollection, new string[]{catalog, schema, table});
					ParseColumns(dtColumns, columns, schema, indexes);
				}
				catch(Exception)
				{
				}
			}

			return dtColumns;
		}

		private System.Data.DataTable GetIndexes(string catalog, string schema, string table)
		{
			try
			{
				return Connection.GetSchema(INDEXES_COLLECTION, new string[]{catalog, schema, table});
			}
			catch
			{
				return null;
			}

		}

	
	
		/// <summary>
		/// Returns the SCHEMA_NAME of the first provider table whose TABLE_NAME equals the
		/// requested table and whose schema is non-null, or null if none matches. The catalog and
		/// schema arguments play no part in the search.
		/// </summary>
		private string DetectSchema(string catalog, string schema, string table)
		{
			DataTableEx tables = Provider.GetTables();
			string scheme = null;
			
			foreach(DataRowEx r in tables.Rows)
			{
				if(!System.DBNull.Value.Equals(r["TABLE_NAME"])  && object.Equals(table, r["TABLE_NAME"]) && !System.DBNull.Value.Equals(r["SCHEMA_NAME"]))
				{
					scheme = (string) r["SCHEMA_NAME"];
					break;
				}
			}
		
			return scheme;
		}
	
		/// <summary>
		/// SCHEMA_NAME always gets the schema resolved by GetColumns, never a source value.
		/// Ordinal, default and remarks are copied only when their column exists and is non-null.
		/// </summary>
		private void ParseColumns(DataTableEx elrinexColumns, System.Data.DataTable dbColumns, string schemaName, System.Data.DataTable dtIndexes)
		{
			if(elrinexColumns == null || dbColumns == null)
			{
				return;
			}
		
			if(!dbColumns.Columns.Contains(CTableName) || !dbColumns.Columns.Contains(CColumnName))
			{
				return;
			}

			foreach(System.Data.DataRow dr in dbColumns.Rows)
			{
				bool ifColumnRow = !System.DBNull.Value.Equals(dr[CTableName]) 
					&& !System.DBNull.Value.Equals(dr[CColumnName]);

				if(ifColumnRow)
				{
					DataRowEx elrinexDataRow = elrinexColumns.NewRow();

					elrinexDataRow["COLUMN_NAME"]   = dr["COLUMN_NAME"];
					elrinexDataRow["TABLE_NAME"]    = dr["TABLE_NAME"];
					elrinexDataRow["SCHEMA_NAME"]   = schemaName;
					if(dbColumns.Columns.Contains(COrdinalPosition) && !System.DBNull.Value.Equals(dr[COrdinalPosition]))
					{
						elrinexDataRow[COrdinalPosition] = dr[COrdinalPosition];
					}
					if(dbColumns.Columns.Contains(CColumnDefault) && !System.DBNull.Value.Equals(dr[CColumnDefault]))
					{
						elrinexDataRow["DEFAULT_VALUE"] = dr[CColumnDefault];
					}
					if(dbColumns.Columns.Contains(CRemarks) && !System.DBNull.Value.Equals(dr[CRemarks]))
					{
						elrinexDataRow["DESCRIPTION"] = (string)dr[CRemarks];
					}

					if(DataTypeStrategy != null)
					{
						DataTypeStrategy.FillDataType(dr, elrinexDataRow);
					}


					// This runs after FillDataType, so a key's false IS_NULLABLE overrides
					// whatever the type strategy set; other columns keep that value.
					bool isPrimaryKey = IsPrimaryKey(dtIndexes, dr);

					if(isPrimaryKey)
					{
						elrinexDataRow[CIsNullable] = false;
					}


					elrinexColumns.Rows.Add(elrinexDataRow);
				}
			}
		}

		/// <summary>
		/// True when some index row has the column's TABLE_NAME and COLUMN_NAME and an INDEX_NAME
		/// of exactly "PRIMARY"; the search stops at the first such row. A column in an index named
		/// "idx_id" is not a key.
		/// </summary>
		private bool IsPrimaryKey(System.Data.DataTable dtIndexes, System.Data.DataRow dbColumn)
		{
			if(dtIndexes == null || dbColumn == null)
			{
				return false;
			}

			string tableName = dbColumn.Table.Columns.Contains("TABLE_NAME") && !System.DBNull.Value.Equals(dbColumn["TABLE_NAME"]) ? (string) dbColumn["TABLE_NAME"]: null;
			string columnName = dbColumn.Table.Columns.Contains("COLUMN_NAME") && !System.DBNull.Value.Equals(dbColumn["COLUMN_NAME"]) ? (string) dbColumn["COLUMN_NAME"]: null;
			
			
			bool primary = false;

			foreach(System.Data.DataRow dr in dtIndexes.Rows)
			{
				primary = dr.Table.Columns.Contains("TABLE_NAME") && 
						  !System.DBNull.Value.Equals(dr["TABLE_NAME"]) && 
						  object.Equals(dr["TABLE_NAME"], tableName) &&

						  dr.Table.Columns.Contains("COLUMN_NAME") && 
						  !System.DBNull.Value.Equals(dr["COLUMN_NAME"]) &&
						  object.Equals(dr["COLUMN_NAME"], columnName) &&

						  dr.Table.Columns.Contains(INDEX_NAME) && 
						  !System.DBNull.Value.Equals(dr[INDEX_NAME]) &&
						  object.Equals(dr[INDEX_NAME], INDEX_PRIMARY_KEY_NAME);
				

				if(primary)
				{
					break;
				}
			}

			return primary;
		}

		/// <summary>
		/// Null or empty counts as true, as does exactly "YES"; "NO" or any other text gives false.
		/// </summary>
		private bool ParseBool(string value)
		{
			return string.IsNullOrEmpty(value) || True.Equals(value);
		}
	}

	#endregion
}
