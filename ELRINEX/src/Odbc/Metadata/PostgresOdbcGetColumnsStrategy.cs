/*
 * Reads column metadata for a source through the provider's schema collection named by
 * OdbcColumnsNames.PG_COLUMNS_COLLECTION and converts each row into the shared column-table
 * template. GetColumns needs the provider open and passes catalog, schema and table as
 * restrictions. For each row that has both a table name and a column name, it copies the names,
 * position, nullability and remarks before the optional ConvertDataTypesStrategy fills the type
 * fields. Unlike the Access strategy, nothing here is caught, so schema or conversion errors reach
 * the caller.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Класс содержит схему получения информации о стоблцах
	/// источника данных типа PostgreSql.
	/// </summary>
	class PostgresOdbcGetColumnsStrategy: IOdbcGetColumnsStrategy
	{
		#region Данные
		
		OdbcConnection connection;
		OdbcElrinexProvider context;
		IOdbcConvertDataTypesStrategy convertDataTypesStrategy;
		
		#endregion
		
		#region Методы
		
		#region Доступ
		
		/// <summary>
		/// Доступ к свойству Connection.
		/// </summary>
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
    	
    	/// <summary>
		/// Доступ к свойству Context.
		/// </summary>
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
    	
    	/// <summary>
		/// Доступ к свойству ConvertDataTypesStrategy.
		/// </summary>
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
		
		/// <summary>
		/// Выполняет получение метаданных "Столбцы".
		/// </summary>
		/// <param name="catalog">Ограничивающий параметр, 
		/// задаёющий каталог данных.</param>
		/// <param name="schema">Ограничивающий параметр,
		/// задающий схему данных.</param>
		/// <param name="table">Ограничивающий параметр, 
		/// задаёющий таблицу определений.</param>
		/// <returns>Коллекция содержащая список определений.</returns>
    	public DataTableEx GetColumns(string catalog, string schema, string table)
    	{
    		// Only the provider's state is checked; a provider that is not open gives
    		// InvalidOperationException.
    		if (context.State != ConnectionState.Open)
				throw new System.InvalidOperationException();
				
    		System.Data.DataTable buffer = context.GetSchema(
    			OdbcColumnsNames.PG_COLUMNS_COLLECTION, new string[]{catalog, schema, table});
    		
    		DataTableEx dataTypes = context.GetDataTypes();
    		
			DataTableEx columnsTemplate = DataTablesTemplates.CreateColumns();

			bool testValue;
    		DataRowEx newDestColumnRow;
    		
			foreach (DataRow curSourceColumn in buffer.Rows) 
			{
				// Rows lacking either name are dropped entirely.
				testValue = 
					!DBNull.Value.Equals(curSourceColumn[OdbcColumnsNames.PG_COLUMN_NAME]) &&
					!DBNull.Value.Equals(curSourceColumn[OdbcColumnsNames.PG_COLUMN_TABLE_NAME]);
					
				if(testValue) 
				{
					newDestColumnRow = columnsTemplate.NewRow();

					// Catalog and schema are left unset when the source value is DBNull.
					if(!DBNull.Value.Equals(curSourceColumn[OdbcColumnsNames.PG_COLUMN_CATALOG_NAME]))
						newDestColumnRow["CATALOG_NAME"] = curSourceColumn[OdbcColumnsNames.PG_COLUMN_CATALOG_NAME];
					if(!DBNull.Value.Equals(curSourceColumn[OdbcColumnsNames.PG_COLUMN_SCHEMA_NAME]))
						newDestColumnRow["SCHEMA_NAME"] = curSourceColumn[OdbcColumnsNames.PG_COLUMN_SCHEMA_NAME];
					newDestColumnRow["TABLE_NAME"] = curSourceColumn[OdbcColumnsNames.PG_COLUMN_TABLE_NAME];
					newDestColumnRow["COLUMN_NAME"] = curSourceColumn[OdbcColumnsNames.PG_COLUMN_NAME];
					if(!DBNull.Value.Equals(curSourceColumn[OdbcColumnsNames.PG_COLUMN_ORDINAL_POSITION]))
						newDestColumnRow["ORDINAL_POSITION"] = Convert.ToUInt64(curSourceColumn[OdbcColumnsNames.PG_COLUMN_ORDINAL_POSITION]);
					// The source nullability is read as a short: 0 means not nullable and any
					// other value means nullable, so 1 gives true and 0 gives false.
					if(!DBNull.Value.Equals(curSourceColumn[OdbcColumnsNames.PG_COLUMN_IS_NULLABLE]))
						newDestColumnRow["IS_NULLABLE"] = !((short)curSourceColumn[OdbcColumnsNames.PG_COLUMN_IS_NULLABLE] == 0);
					// This path never records a default value, so every row is marked as having
					// none.
					newDestColumnRow["COLUMN_HAS_DEFAULT"] = false;
					// Remarks are copied as they are, DBNull included.
					newDestColumnRow["DESCRIPTION"] = curSourceColumn[OdbcColumnsNames.PG_COLUMN_REMARKS];

					// Called after the fixed fields are set, so the strategy receives a row that
					// is already partly filled.
					if (convertDataTypesStrategy != null)
						convertDataTypesStrategy.FillDataType(dataTypes, curSourceColumn, newDestColumnRow);
					    
					columnsTemplate.Rows.Add(newDestColumnRow);
				}
			}
    		   	
    		return columnsTemplate;
    	}
		
		#endregion
		#endregion
	}
}
