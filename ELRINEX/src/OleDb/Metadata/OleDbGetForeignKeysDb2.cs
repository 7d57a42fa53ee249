using System;
using System.Data;
using System.Data.OleDb;

namespace  ELRINEX.OleDb.Metadata
{
	/// <summary>
	/// Класс реализует схему получения метаданных "Внешние ключи" для источника данных DB2.
	/// </summary>
	class OleDbGetForeignKeysDb2: OleDbGetMetadataStrategy
	{
		#region Константы
		
		private static string PKTableCatalog = "PK_TABLE_CATALOG";
		private static string PKTableSchema = "PK_TABLE_SCHEMA";
		private static string PKTableName = "PK_TABLE_NAME";
		private static string PKColumnName = "PK_COLUMN_NAME";
		private static string FKTableCatalog = "FK_TABLE_CATALOG";
		private static string FKTableSchema = "FK_TABLE_SCHEMA";
		private static string FKTableName = "FK_TABLE_NAME";
		private static string FKColumnName = "FK_COLUMN_NAME";
		private static string FKName = "FK_NAME";
		
		#endregion
		
		#region Методы
		
		#region Инициализация
		
		/// <summary>
        /// Инициализация нового экземпляра класса OleDbGetForeignKeysDb2.
        /// </summary>
		public OleDbGetForeignKeysDb2()
		{
			
		}
		/// <summary>
        /// Инициализация нового экземпляра класса OleDbGetForeignKeysDb2.
        /// </summary>
        /// <param name="provider">Ссылка на объект управляющий схемой получения данных.</param>
		public OleDbGetForeignKeysDb2(CommonOleDbElrinexProvider provider): base(provider)
		{
			
		}
		
		#endregion
		
		#region OleDbGetMetadataStrategy
		
		/// <summary>
		/// Выполняет получение метаданных "Внешние ключи".
		/// </summary>
		/// <param name="restrictions">Переменная содержащая ограничивающиее метаданные.</param>
		/// <returns>Коллекция содержащая внешние ключи.</returns>
		public override DataTableEx GetMetadata(string[] restrictions)
		{
			if (this.OleDbProvider == null)
		        throw new System.InvalidOperationException();
		    if (this.OleDbProvider.State != ConnectionState.Open)
		        throw new System.InvalidOperationException();
		        
		    DataTableEx resultTable = DataTablesTemplates.CreateForeignKeys();

		    try
			{
		    	// The caller's restrictions are shifted three places right so they apply to the
		    	// foreign-key table columns of the Foreign_Keys schema; for example a two-item
		    	// array becomes five items with the first three null.
		    	if (restrictions == null)
		    		restrictions = new string[0];
		    	string[] restr = new string[restrictions.Length+3];
		    	Array.Copy(restrictions, 0, restr, 3, restrictions.Length);
		    	DataTable sourceTableForeignKeys = OleDbProvider.GetOleDbSchema(OleDbSchemaGuid.Foreign_Keys, restr);
		    	
		    	FillResult(resultTable, sourceTableForeignKeys);

		    	return  resultTable;
			}
			catch (Exception ex)
			{
				// Any failure is logged and an empty foreign-key table is returned.
				Logger.WriteError(LogMessage.ERROR_GetMetadata, ex);
				return resultTable;
			}
		}
		
		/// <summary>
		/// Выполняет заполнение временной таблицы данными 
		/// из внутреннего представления таблицы.
		/// </summary>
		/// <param name="destTable">ссылка на результирующую таблицу.</param>
		/// <param name="sourceTable">ссылка на временную таблицу.</param>
		private void FillResult(DataTableEx destTable, DataTable sourceTable)
		{
			if (destTable == null)
			    return;
			if (!ValidateSourceTable(sourceTable))
			    return;
			
			DataRowEx newRow;
			
			foreach (DataRow curSourceRow in sourceTable.Rows)
			{
				if (ValidateSourceRow(curSourceRow) == true)
				{
					newRow = destTable.NewRow();
					// The row is added before its fields are set, so the template's column
					// constraints apply to an empty row first.
					destTable.Rows.Add(newRow);

					newRow["PK_TABLE_CATALOG"] = curSourceRow[PKTableCatalog];
					newRow["PK_TABLE_SCHEMA"] = curSourceRow[PKTableSchema];
					newRow["PK_TABLE_NAME"] = curSourceRow[PKTableName];
					newRow["PK_COLUMN_NAME"] = curSourceRow[PKColumnName];
					newRow["KEY_NAME"] = curSourceRow[FKName];
					// The source schema gives no enabled state, so every key is reported as
					// enabled.
					newRow["ENABLED"] = true;
					newRow["FK_TABLE_CATALOG"] = curSourceRow[FKTableCatalog];
					newRow["FK_TABLE_SCHEMA"] = curSourceRow[FKTableSchema];
					newRow["FK_TABLE_NAME"] = curSourceRow[FKTableName];
					newRow["FK_COLUMN_NAME"] = curSourceRow[FKColumnName];
				}
			}
		}
		
		/// <summary>
		/// Выполняет проверку внутренней структуры строки переменной sourceRow.
		/// </summary>
		/// <param name="sourceRow">Проверяемая строка.</param>
		/// <returns>
		/// true - если таблица соответствует требованиям.
		/// false - если таблица не соответствует требованиям.
		/// </returns>
		private bool ValidateSourceRow(DataRow sourceRow) 
		{
			// PK_TABLE_CATALOG and FK_NAME are not checked here, so rows with null values in those
			// fields are still copied.
			return sourceRow != null && 
			!DBNull.Value.Equals(sourceRow[PKTableName]) &&
			!DBNull.Value.Equals(sourceRow[PKTableSchema]) &&
			!DBNull.Value.Equals(sourceRow[PKTableName]) &&
			!DBNull.Value.Equals(sourceRow[PKColumnName]) &&
			!DBNull.Value.Equals(sourceRow[FKTableCatalog]) &&
			!DBNull.Value.Equals(sourceRow[FKTableSchema]) &&
			!DBNull.Value.Equals(sourceRow[FKTableName]) &&
			!DBNull.Value.Equals(sourceRow[FKColumnName]);
		}
		
		/// <summary>
		/// Выполняет проверку внутренней структуры таблицы sourceTable.
		/// </summary>
		/// <param name="sourceTable">Проверяемая таблица.</param>
		/// <returns>
		/// true - если таблица соответствует требованиям.
		/// false - если таблица не соответствует требованиям.
		/// </returns>
		private bool ValidateSourceTable(DataTable sourceTable)
		{
			// Every copied column must exist and be typed as string, or the whole source table is
			// ignored and the result stays empty.
			return sourceTable != null &&
			sourceTable.Columns.Contains(PKTableCatalog) &&
			sourceTable.Columns[PKTableCatalog].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(PKTableSchema) &&
			sourceTable.Columns[PKTableSchema].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(PKTableName) &&
			sourceTable.Columns[PKTableName].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(PKColumnName) &&
			sourceTable.Columns[PKColumnName].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(FKName) &&
			sourceTable.Columns[FKName].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(FKTableCatalog) &&
			sourceTable.Columns[FKTableCatalog].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(FKTableSchema) &&
			sourceTable.Columns[FKTableSchema].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(FKTableName) &&
			sourceTable.Columns[FKTableName].DataType.Equals(typeof(string)) &&
			sourceTable.Columns.Contains(FKColumnName) &&
			sourceTable.Columns[FKColumnName].DataType.Equals(typeof(string));
		}
		#endregion
		#endregion
	}
}
