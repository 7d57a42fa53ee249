/*
 * Reads a table's column metadata through the provider's "Columns" schema collection and copies it
 * into the shared column-table template. GetColumns requires Connection to be set and open,
 * fetches the raw schema rows and the source's data-type table, and passes both to PrepareColumns.
 * For each usable row, PrepareColumns copies the name, position and default value, then lets the
 * optional ConvertDataTypesStrategy fill that row's type fields. Only the table name restricts the
 * query; catalog and schema are passed on as null.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	class AccessOdbcGetColumnsStrategy: IOdbcGetColumnsStrategy
	{
		#region Данные
		
		OdbcConnection connection;
		OdbcElrinexProvider context;
		IOdbcConvertDataTypesStrategy convertDataTypesStrategy;
		
		#endregion
		
		#region Методы
		
		#region Доступ
		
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
    	
    	public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy 
    	{
    		get 
    		{
    			return convertDataTypesStrategy;
    		}
    		set 
    		{
    			convertDataTypesStrategy = value;
    		}
    	}
    	#endregion
		#region IOdbcGetColumnsStrategy
		
    	public DataTableEx GetColumns(string catalog, string schema, string table)
    	{
    		if (Connection == null)
    			throw new System.InvalidOperationException();
	    	if (Connection.State != System.Data.ConnectionState.Open)
	    		throw new System.InvalidOperationException();
	    		
	    	const string COLLECTION_COLUMNS = "Columns";
	    	
	    	DataTableEx columnsTemplate = DataTablesTemplates.CreateColumns();

	    	// An ArgumentException raised while fetching the schema or the data types returns the
	    	// empty template; any other exception propagates to the caller.
	    	try
	    	{
	    		System.Data.DataTable buffer = context.GetSchema(COLLECTION_COLUMNS, new string[] {null, null, table});
	    		
	    		DataTableEx dataTypes = context.GetDataTypes();
	    		
				PrepareColumns(columnsTemplate, buffer, dataTypes);
			}
			catch (System.ArgumentException)
			{
				return columnsTemplate;
			}
	    		    	
	    	return  columnsTemplate;
    	}
		
		#endregion
		
		/// <summary>
		/// Virtual, so subclasses can replace how rows are copied. Null inputs, or a buffer without
		/// TABLE_NAME or COLUMN_NAME, add nothing, and rows with DBNull in either of those columns
		/// are skipped.
		/// </summary>
		protected virtual void PrepareColumns(DataTableEx dtColumns, System.Data.DataTable buffer, DataTableEx dataTypes)
		{
			if (dtColumns == null)
			    return;
			if (buffer == null)
			    return;
			if (!buffer.Columns.Contains(COLUMN_TABLE_NAME) ||
				!buffer.Columns.Contains(COLUMN_NAME))
			    return;
			    
			bool isValidRow;
			
			DataRowEx newDestColumnRow;
			
			string table;
			string column;
			
			int ordinalPosition;
			
			foreach (System.Data.DataRow curSourceRow in buffer.Rows)
			{
				isValidRow = !System.DBNull.Value.Equals(curSourceRow[COLUMN_TABLE_NAME]) &&
							 !System.DBNull.Value.Equals(curSourceRow[COLUMN_NAME]);
							 
				if (isValidRow)
				{
					newDestColumnRow = dtColumns.NewRow();
					
					table = (string)curSourceRow[COLUMN_TABLE_NAME];
					column = (string)curSourceRow[COLUMN_NAME];
					
					newDestColumnRow[COLUMN_TABLE_NAME] = table;
					
					newDestColumnRow[COLUMN_NAME] = column;
					
					if (buffer.Columns.Contains(COLUMN_ORDINAL_POSITION) &&
						!System.DBNull.Value.Equals(curSourceRow[COLUMN_ORDINAL_POSITION]))
					{
						ordinalPosition = Convert.ToInt32(curSourceRow[COLUMN_ORDINAL_POSITION]);
						// A negative position is stored as 0 and any other is widened to UInt64:
						// -1 becomes 0, and 3 becomes 3.
						if (ordinalPosition >= 0)
						    newDestColumnRow[COLUMN_ORDINAL_POSITION] = Convert.ToUInt64(ordinalPosition);
						else
						    newDestColumnRow[COLUMN_ORDINAL_POSITION] = 0;
					}
					
					// The default is stored as text through ToString(). When there is no
					// COLUMN_DEF column or its value is DBNull, the row is marked as having no
					// default.
					if (buffer.Columns.Contains(COLUMN_DEF) &&
						!System.DBNull.Value.Equals(curSourceRow[COLUMN_DEF]))
					{
						newDestColumnRow["DEFAULT_VALUE"] = curSourceRow[COLUMN_DEF].ToString();
						newDestColumnRow["COLUMN_HAS_DEFAULT"] = true;
					}
					else
					    newDestColumnRow["COLUMN_HAS_DEFAULT"] = false;
					
					// The type fields stay unset when no conversion strategy is assigned.
					if (convertDataTypesStrategy != null)
						convertDataTypesStrategy.FillDataType(dataTypes, curSourceRow, newDestColumnRow);
					    
					dtColumns.Rows.Add(newDestColumnRow);
				}
			}
		}
		
		#endregion
		
		#region Константы
		
		/// <summary>
		/// These names match the result-set columns of the ODBC SQLColumns catalog function;
		/// COLUMN_CHARACTER_MAXIMUM_LENGTH and COLUMN_SIZE both refer to COLUMN_SIZE.
		/// </summary>
		const string COLUMN_TABLE_CATALOG = "TABLE_CAT";
		
		const string COLUMN_TABLE_SCHEMA = "TABLE_SCHEM";
		
		const string COLUMN_TABLE_NAME = "TABLE_NAME";
		
		const string COLUMN_NAME = "COLUMN_NAME";
		
		const string COLUMN_DATA_TYPE = "DATA_TYPE";
		
		const string COLUMN_TYPE_NAME = "TYPE_NAME";
		
		const string COLUMN_CHARACTER_MAXIMUM_LENGTH = "COLUMN_SIZE";
		
		const string COLUMN_SIZE = "COLUMN_SIZE";
		
		const string COLUMN_NUMERIC_PRECISION_RADIX = "NUM_PREC_RADIX";
		
		const string COLUMN_IS_NULLABLE = "NULLABLE";
		
		const string COLUMN_DESCRIPTION = "REMARKS";
		
		const string COLUMN_CHARACTER_OCTET_LENGTH = "CHAR_OCTET_LENGTH";
		
		const string COLUMN_ORDINAL_POSITION = "ORDINAL_POSITION";

		const string COLUMN_DEF = "COLUMN_DEF";
		
		#endregion
	}
}
