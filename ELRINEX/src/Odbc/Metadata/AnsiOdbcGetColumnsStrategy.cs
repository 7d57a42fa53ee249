using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata {
	
	/// <summary> Стратегия заполнения таблицы-описания колонок для Ансйстадарта ODBC. </summary>
	internal class AnsiOdbcGetColumnsStrategy : IOdbcGetColumnsStrategy {
		
		/// <summary> Соединение с источником данных. </summary>
		private OdbcConnection connection;

		/// <summary> Контекст поставщика записи. </summary>
		private OdbcElrinexProvider context;

		/// <summary> Стратегия нормализации содержимого коллекций СУБД. </summary>
		private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;

		/// <summary> Кешировать идентификаторы каталогов. </summary>
		private bool useCatalog;

		/// <summary> Кешировать идентификаторы схем. </summary>
		private bool useSchema;
		
		/// <summary>
		/// The parameterless form leaves both catalog and schema names out of the produced rows
		/// until UseCatalog or UseSchema is set.
		/// </summary>
		public AnsiOdbcGetColumnsStrategy() : this(false, false) {}
		
		/// <summary> Создает стратегию чтения метаописаний для стандарта ODBC 3. </summary>
		/// <param name="useCatalog"> True, если необходимо указывать каталог. </param>
		/// <param name="useSchema"> True, если необходимо указывать схему. </param>
		public AnsiOdbcGetColumnsStrategy(bool useCatalog, bool useSchema) {
			this.useCatalog = useCatalog;
			this.useSchema = useSchema;
		}
		
		/// <summary> Включить кеширование идентификаторов каталогов. </summary>
		public bool UseCatalog {
			get { return useCatalog; }
			set { useCatalog = value; }
		}
		
		/// <summary> Включить кеширование идентификаторов схем. </summary>
		public bool UseSchema {
			get { return useSchema; }
			set { useSchema = value; }
		}
		
		/// <summary> Соединение с источником данных для обращения к метаданным. </summary>
		public OdbcConnection Connection {
			get { return connection; }
			set { connection = value; }
		}
		
		/// <summary> Контекст провайдера кеша. </summary>
		public OdbcElrinexProvider Context {
			get { return context; }
			set { context = value; }
		}
		
		/// <summary> Стратегия нормализации содержимого коллекций СУБД. </summary>
		public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy {
			get { return convertDataTypesStrategy; }
			set { convertDataTypesStrategy = value; }
		}
		
		public DataTableEx GetColumns(string catalog, string schema, string table) {
			#region Предусловия
			// The state is checked on the provider context, not on the Connection property, so
			// Context must be set before the first call.
			if (context.State != ConnectionState.Open)  { throw new InvalidOperationException(); }
			#endregion
			
			DataTableEx result = DataTablesTemplates.CreateColumns();
			DataTable columns = null;
			DataTable dataTypes = null;
			
			// Any failure while reading either collection is logged and yields the empty template
			// table, so a caller cannot tell a failed read from a table with no columns.
			try {
				// The restriction array is ordered catalog, schema, table; a null entry leaves
				// that level unrestricted.
				columns = context.GetSchema(OdbcColumnsNames.COLUMNS_COLLECTION, new String[3] {catalog, schema, table});
				dataTypes = context.GetSchema(OdbcColumnsNames.DATATYPE_COLLECTION, (String[])null);
			}
			catch (Exception exceptionInfo) {
				Logger.WriteError(0, exceptionInfo);
				return result;
			}
			
			ParseColumns(columns, dataTypes, result);
			return result;
		}
		
		/// <summary>
		/// Переносит записи содержимого таблицы колонок sourceTable в таблицу-описание колонок destTable.
		/// </summary>
		/// <param name="sourceTable"> Таблица-источник c описаниями колонок. </param>
		/// <param name="destTable"> Таблица, в которую выполнить перенос. </param>
		private void ParseColumns(DataTable sourceTable, DataTable dataTypes, DataTableEx destTable) {
			#region Предусловия
			// Each structure check returns silently, leaving destTable with whatever rows it
			// already had; a wrong column type in either collection gives an empty result rather
			// than an error.
			if (destTable == null) { return; }
			if (!CheckSourceTable(sourceTable)) { return; }
			if(!CheckDataTypesTable(dataTypes)) { return; }
			#endregion
			
			DataRowEx destRow;
			
			foreach (DataRow sourceRow in sourceTable.Rows) {
				if (CheckSourceRow(sourceRow)) {
					destRow = destTable.NewRow();
					// The row is added before its fields are filled, so a cast failure in
					// ParseDataType leaves a partly filled row in the table.
					destTable.Rows.Add(destRow);
					
					#region Перенос данных
					destRow["CATALOG_NAME"] = GetCatalog(sourceRow);
					destRow["SCHEMA_NAME"] = GetSchema(sourceRow);
					destRow["TABLE_NAME"] = sourceRow[OdbcColumnsNames.COLUMN_TABLE_NAME];
					destRow["COLUMN_NAME"] = sourceRow[OdbcColumnsNames.COLUMN_NAME];
					destRow["ORDINAL_POSITION"] = GetOrdinalPosition(sourceRow);
					destRow["IS_NULLABLE"] = GetIsNullable(sourceRow);
					destRow["DESCRIPTION"] = sourceRow[OdbcColumnsNames.COLUMN_REMARKS];
					#endregion
					
					// Перенос типов
					ParseDataType(dataTypes, sourceRow, destRow);
				}
			}
		}
		
		private Object GetIsNullable(DataRow sourceRow) {
			// Yields DBNull when the driver gives no value, true only for an exact match with
			// ODBC_TRUE, and false for any other string.
			return DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_IS_NULLABLE]) ? 
				(Object)DBNull.Value : 
				Object.Equals(sourceRow[OdbcColumnsNames.COLUMN_IS_NULLABLE], OdbcColumnsNames.ODBC_TRUE);
		}
		
		private void ParseDataType(DataTable dataTypes, DataRow sourceRow, DataRowEx destRow) {
			DataRow dataTypeRow = null;
			
			// Поиск строки описания типа колонки
			foreach (DataRow row in dataTypes.Rows) {
				// The first type row with a matching name wins; rows with a null type name are
				// skipped.
				if (CheckDataTypeRow(row) && Object.Equals(row[OdbcColumnsNames.TYPE_NAME], sourceRow[OdbcColumnsNames.COLUMN_TYPE_NAME])) {
					dataTypeRow = row;
					break;
				}
			}
			
			// A column whose type name is absent from the type collection keeps its name and
			// position but has no type fields.
			if (dataTypeRow == null) { return; }
			
			destRow["DATA_TYPE"] = GetDataType(dataTypeRow);
			destRow["CCS_TYPE"] = GetSimpleType(dataTypeRow);
			destRow["NATIVE_TYPE"] = GetNativeType(dataTypeRow);
			
			// CCS_TYPE was just written from GetSimpleType, so this cast relies on that method
			// always returning a ElrinexSimpleTypes value.
			switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"]) {
				case ElrinexSimpleTypes.CCInteger:
					destRow["NUMERIC_PRECISION"] = GetNumPrec(sourceRow);
					break;
				
				case ElrinexSimpleTypes.CCFloat:
				case ElrinexSimpleTypes.CCSingle:
					destRow["NUMERIC_PRECISION"] = GetNumPrec(sourceRow);
					destRow["NUMERIC_SCALE"] = GetNumScale(sourceRow);
					break;
				
				case ElrinexSimpleTypes.CCText:
				case ElrinexSimpleTypes.CCMemo:
					destRow["MAX_LENGTH"] = GetCharacterMaxLength(sourceRow);
					destRow["OCTET_LENGTH"] = GetCharOctetLength(sourceRow);
					break;
				
				case ElrinexSimpleTypes.CCBoolean:
					// A boolean is treated as a single-digit value regardless of what the driver
					// reports.
					destRow["NUMERIC_PRECISION"] = 1;
					break;
				
				case ElrinexSimpleTypes.CCDateTime:
				case ElrinexSimpleTypes.CCDate:
				case ElrinexSimpleTypes.CCTime:
					// Date and time precision is read from the column size of the source row.
					destRow["DATE_TIME_PRECISION"] = GetDateTimePrecision(sourceRow);
					break;
			}
		}
		
		private Object GetDateTimePrecision(DataRow sourceRow) {
			return DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_SIZE]) ?
				(Object)DBNull.Value :
				Convert.ToInt64(sourceRow[OdbcColumnsNames.COLUMN_SIZE]);
		}
		
		private Object GetNumScale(DataRow sourceRow) {
			return DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_DECIMAL_DIGITS]) ?
				(Object)DBNull.Value :
				Convert.ToInt32(sourceRow[OdbcColumnsNames.COLUMN_DECIMAL_DIGITS]);
		}
		
		private Object GetNumPrec(DataRow sourceRow) {
			return DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_SIZE]) ?
				(Object)DBNull.Value :
				Convert.ToInt32(sourceRow[OdbcColumnsNames.COLUMN_SIZE]);
		}
		
		private Object GetCharOctetLength(DataRow sourceRow) {
			// The octet length is read from the character octet length column.
			return DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_CHAR_OCTET_LENGTH]) ?
				(Object)DBNull.Value :
				Convert.ToInt64(sourceRow[OdbcColumnsNames.COLUMN_CHAR_OCTET_LENGTH]);
		}
		
		private Object GetCharacterMaxLength(DataRow sourceRow) {
			// The maximum length is read from the column size, in characters.
			return DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_SIZE]) ?
				(Object)DBNull.Value :
				Convert.ToInt64(sourceRow[OdbcColumnsNames.COLUMN_SIZE]);
		}
		
		private Object GetNativeType(DataRow dataTypeRow) {
			return DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.TYPE_NATIVE]) ? 
				typeof(Object) :
				Type.GetType((String)(dataTypeRow[OdbcColumnsNames.TYPE_NATIVE]));
		}
		
		private Object GetSimpleType(DataRow dataTypeRow) {
			// A missing provider type or long flag makes the column a memo, the widest text kind.
			return DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.TYPE_PROVIDER]) || DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.TYPE_IS_LONG]) ?
				ElrinexSimpleTypes.CCMemo :
				OdbcTypeConverter.ToSimpleType((OdbcType)dataTypeRow[OdbcColumnsNames.TYPE_PROVIDER], (Boolean)dataTypeRow[OdbcColumnsNames.TYPE_IS_LONG]);
		}

		private Object GetDataType(DataRow dataTypeRow) {
			return DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.TYPE_PROVIDER]) ?
				ElrinexType.Text :
				OdbcTypeConverter.ToOleDbTypes((OdbcType)dataTypeRow[OdbcColumnsNames.TYPE_PROVIDER]);
		}

		private Boolean CheckDataTypeRow(DataRow dataTypeRow) {
			return dataTypeRow != null &&
				!DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.TYPE_NAME]);
		}

		private Object GetOrdinalPosition(DataRow sourceRow) {
			return DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_ORDINAL_POSITION]) ?
				(Object)DBNull.Value :
				Tools.IsNegative(sourceRow[OdbcColumnsNames.COLUMN_ORDINAL_POSITION]) ? (Object)0 : Convert.ToUInt64(sourceRow[OdbcColumnsNames.COLUMN_ORDINAL_POSITION]);
		}

		/// <summary>
		/// Проверяет, корректность содержимого строки таблицы-колонок источника данных.
		/// 
		/// Предусловия:
		/// 	1. sourceRow не может быть null.
		/// 	2. sourceRow[OdbcColumnsNames.COLUMN_TABLE_NAME] не равно DBNull.Value.
		/// 	3. sourceRow[OdbcColumnsNames.COLUMN_NAME] не равно DBNull.Value.
		/// 	4. sourceRow[OdbcColumnsNames.COLUMN_TYPE_NAME] не равно DBNull.Value.
		/// </summary>
		/// <param name="sourceRow"> Строка метаанных, данных, таблицы содержащей описание таблиц. </param>
		/// <returns> Логическое выражение, описывающее корректность записи. </returns>
		private Boolean CheckSourceRow(DataRow sourceRow) {
			// Rows without a table, column or type name are dropped rather than written with gaps.
			return sourceRow != null &&
				!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_TABLE_NAME]) &&
				!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_NAME]) &&
				!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_TYPE_NAME]);
		}

		/// <summary>
		/// Проверяет, корректность структуры таблицы-справочника типов данных.
		/// 
		/// Предусловия:
		/// 	1. В dataTypes существует колонка с именем OdbcColumnsNames.TYPE_NAME типом System.String.
		/// 	2. В dataTypes существует колонка с именем OdbcColumnsNames.TYPE_PROVIDER с типом System.Int32.
		/// 	3. В dataTypes существует колонка с именем OdbcColumnsNames.TYPE_NATIVE с типом System.String.
		/// 	4. В dataTypes существует колонка с именем OdbcColumnsNames.TYPE_IS_LONG с типом System.Boolean.
		/// </summary>
		/// <param name="dataTypes"> Таблица-справочник типов данных. </param>
		/// <returns> Логическое выражение, описывающее корректность записи. </returns>
		private Boolean CheckDataTypesTable(DataTable dataTypes) {
			return dataTypes != null &&
				dataTypes.Columns.Contains(OdbcColumnsNames.TYPE_NAME) &&
				dataTypes.Columns[OdbcColumnsNames.TYPE_NAME].DataType == typeof(String) &&
				dataTypes.Columns.Contains(OdbcColumnsNames.TYPE_PROVIDER) &&
				dataTypes.Columns[OdbcColumnsNames.TYPE_PROVIDER].DataType == typeof(Int32) &&
				dataTypes.Columns.Contains(OdbcColumnsNames.TYPE_NATIVE) &&
				dataTypes.Columns[OdbcColumnsNames.TYPE_NATIVE].DataType == typeof(String) &&
				dataTypes.Columns.Contains(OdbcColumnsNames.TYPE_IS_LONG) &&
				dataTypes.Columns[OdbcColumnsNames.TYPE_IS_LONG].DataType == typeof(Boolean);
		}

		/// <summary>
		/// Проверяет, корректность структуры таблицы-описания колонок источника данных.
		/// 
		/// Предусловия:
		/// 	1. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_TABLE_NAME c типом System.String.
		/// 	2. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_NAME c типом System.String.
		/// 	3. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_TYPE_NAME c типом System.String.
		/// 	4. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_SIZE c типом System.Int32.
		/// 	5. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_BUFFER_LENGTH c типом System.Int32.
		/// 	6. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_DECIMAL_DIGITS c типом System.Int16.
		/// 	7. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_NUMERIC_PRECISION c типом System.Int16.
		/// 	8. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_CHAR_OCTET_LENGTH c типом System.Int32.
		/// 	9. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_ORDINAL_POSITION c типом System.Int16 
		/// или System.Int32.
		/// 	10. В sourceTable существует колонка с именем OdbcColumnsNames.COLUMN_IS_NULLABLE c типом System.String.
		/// </summary>
		/// <param name="sourceTable"> Таблица-описания колонок источника данных. </param>
		/// <returns> Логическое выражение, описывающее корректность записи. </returns>
		private Boolean CheckSourceTable(DataTable sourceTable) {
			// Ordinal position may be Int16 or Int32 because GetOrdinalPosition converts either;
			// every other column must match exactly or nothing is parsed.
			return sourceTable != null &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_TABLE_NAME) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_TABLE_NAME].DataType == typeof(String) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_NAME) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_NAME].DataType == typeof(String) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_TYPE_NAME) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_TYPE_NAME].DataType == typeof(String) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_SIZE) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_SIZE].DataType == typeof(Int32) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_BUFFER_LENGTH) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_BUFFER_LENGTH].DataType == typeof(Int32) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_DECIMAL_DIGITS) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_DECIMAL_DIGITS].DataType == typeof(Int16) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_NUMERIC_PRECISION) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_NUMERIC_PRECISION].DataType == typeof(Int16) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_REMARKS) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_REMARKS].DataType == typeof(String) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_CHAR_OCTET_LENGTH) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_CHAR_OCTET_LENGTH].DataType == typeof(Int32) &&
				sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_ORDINAL_POSITION) &&
				(
					sourceTable.Columns[OdbcColumnsNames.COLUMN_ORDINAL_POSITION].DataType == typeof(Int16) ||
					sourceTable.Columns[OdbcColumnsNames.COLUMN_ORDINAL_POSITION].DataType == typeof(Int32)
				) && sourceTable.Columns.Contains(OdbcColumnsNames.COLUMN_IS_NULLABLE) &&
				sourceTable.Columns[OdbcColumnsNames.COLUMN_IS_NULLABLE].DataType == typeof(String);
		}

		/// <summary>
		/// Возвращает имя схемы.
		/// </summary>
		/// <param name="sourceRow"> Строка-описание колонки таблицы схемы. </param>
		/// <returns> Имя схемы. </returns>
		private Object GetSchema(DataRow sourceRow) {
			#region Предусловия
			// With the flag off, the schema name is always DBNull even when the driver reports
			// one.
			if (!useSchema) { return DBNull.Value; }
			if (sourceRow == null) { return DBNull.Value; }
			if (DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_SCHEMA_NAME])) { return DBNull.Value; }
			#endregion

			return sourceRow[OdbcColumnsNames.COLUMN_SCHEMA_NAME];
		}

		/// <summary>
		/// Возвращает имя каталога.
		/// </summary>
		/// <param name="sourceRow"> Строка-описание колонки таблицы схемы. </param>
		/// <returns> Имя каталога. </returns>
		private Object GetCatalog(DataRow sourceRow) {
			#region Предусловия
			// With the flag off, the catalog name is always DBNull even when the driver reports
			// one.
			if (!useCatalog) { return DBNull.Value; }
			if (sourceRow == null) { return DBNull.Value; }
			if (DBNull.Value.Equals(sourceRow[OdbcColumnsNames.COLUMN_CATALOG_NAME])) { return DBNull.Value; }
			#endregion

			return sourceRow[OdbcColumnsNames.COLUMN_CATALOG_NAME];
		}
	}
}
