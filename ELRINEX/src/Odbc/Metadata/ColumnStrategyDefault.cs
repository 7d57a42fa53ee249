/*
 * Reads column metadata for one table through the ODBC Columns schema collection and copies it
 * into the shared columns template. GetColumns checks the connection, turns the "undefined"
 * catalog or schema into a null restriction, fetches the raw schema table and hands it to
 * ParseColumns. ParseColumns maps the ODBC column names onto the template's names and lets the
 * optional data-type strategy fill the type fields of each row.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Стратегия парсинга сведений о полях источника по умолчанию
	/// </summary>
	internal class ColumnStrategyDefault : ColumnStrategy
	{
		private const string Undefined = "undefined";
		private const string CatalogName = "TABLE_CAT";
		private const string SchemaName = "TABLE_SCHEM";
		private const string TableName = "TABLE_NAME";
		private const string ColumnName = "COLUMN_NAME";
		private const string DataType = "DATA_TYPE";
		private const string TypeName = "TYPE_NAME";
		private const string ColumnSize = "COLUMN_SIZE";
		private const string BufferLength = "BUFFER_LENGTH";
		private const string DecimalDigits = "DECIMAL_DIGITS";
		private const string NumericPrecisionRadix = "NUM_PREC_RADIX";
		private const string Remarks = "REMARKS";
		private const string ColumnDefaults = "COLUMN_DEF";
		private const string SqlDataType = "SQL_DATA_TYPE";
		private const string CharOctetLength = "CHAR_OCTET_LENGTH";
		private const string OrdinalPosition = "ORDINAL_POSITION";
		private const string IsNullable = "IS_NULLABLE";

		/// <summary>
		/// Конструктор экземпляра
		/// </summary>
		public ColumnStrategyDefault(OdbcConnection connection)
			: base(connection)
		{ }

		/// <summary>
		/// Same as the single-argument form, but also supplies the data-type strategy that
		/// ParseColumns calls for each row.
		/// </summary>
		public ColumnStrategyDefault(OdbcConnection connection, OdbcDataTypeStrategy dataTypeStrategy) : 
			base(connection, dataTypeStrategy)
		{ }
		/// <summary>
		/// Загрузить данные о колонках
		/// </summary>
		/// <param name="catalog">каталог</param>
		/// <param name="schema">схема</param>
		/// <param name="table">таблица</param>
		/// <returns>список колонок источника данных</returns>
		public override DataTableEx GetColumns(string catalog, string schema, string table)
		{
			// A missing or closed connection throws here, while failures during the read itself
			// yield null.
			if ((Connection == null) || (Connection.State != System.Data.ConnectionState.Open))
				throw new System.InvalidOperationException();
			DataTableEx result = DataTablesTemplates.CreateColumns();
			// The "undefined" marker becomes null, which GetSchema treats as no restriction, so
			// columns from every catalog or schema match; the table name is passed as given.
			string catalogName = Undefined.Equals(catalog) ? null : catalog;
			string schemaName = Undefined.Equals(schema) ? null : schema;
			try
			{
				DataTable buffer = Connection.GetSchema(OdbcMetaDataCollectionNames.Columns, new string[] { catalogName, schemaName, table });
				ParseColumns(result, buffer);
				return result;
			}
			catch (Exception)
			{
				// Any failure, including one raised while parsing, discards the partly filled
				// table and returns null, so callers must check for null rather than for an empty
				// table.
				return null;
			}
		}

		/// <summary>
		/// Обработка данных о колонках
		/// </summary>
		/// <param name="destTable">таблица-назначение</param>
		/// <param name="sourceTable">таблица-источник</param>
		private void ParseColumns(DataTableEx destTable, DataTable sourceTable)
		{
			if (sourceTable == null || destTable == null) return;
			// Without TABLE_NAME and COLUMN_NAME no row can be identified, so the destination is
			// left empty.
			bool isStructureExists = (sourceTable.Columns.Contains(TableName)) && (sourceTable.Columns.Contains(ColumnName));
			if (!isStructureExists) return;
			bool isRowExists;
			foreach (DataRow row in sourceTable.Rows)
			{
				isRowExists = (!DBNull.Value.Equals(row[TableName])) && (!DBNull.Value.Equals(row[ColumnName]));
				if (!isRowExists) continue;
				DataRowEx rowEx = destTable.NewRow();
				if ((sourceTable.Columns.Contains(CatalogName)) && (!DBNull.Value.Equals(row[CatalogName]))) rowEx["CATALOG_NAME"] = row[CatalogName];
				if ((sourceTable.Columns.Contains(SchemaName)) && (!DBNull.Value.Equals(row[SchemaName]))) rowEx["SCHEMA_NAME"] = row[SchemaName];
				rowEx[TableName] = row[TableName];
				rowEx[ColumnName] = row[ColumnName];
				// Convert.ToUInt64 throws on a negative position, which ends the whole load
				// through the catch in GetColumns.
				if ((sourceTable.Columns.Contains(OrdinalPosition)) && (!DBNull.Value.Equals(row[OrdinalPosition]))) rowEx[OrdinalPosition] = Convert.ToUInt64(row[OrdinalPosition]);
				// COLUMN_HAS_DEFAULT is set on every row: true together with DEFAULT_VALUE when
				// COLUMN_DEF holds a value, false when that column is absent or null.
				if ((sourceTable.Columns.Contains(ColumnDefaults)) && (!DBNull.Value.Equals(row[ColumnDefaults])))
				{
					rowEx["DEFAULT_VALUE"] = row[ColumnDefaults];
					rowEx["COLUMN_HAS_DEFAULT"] = true;
				}
				else rowEx["COLUMN_HAS_DEFAULT"] = false;
				if ((sourceTable.Columns.Contains(Remarks)) && (!DBNull.Value.Equals(row[Remarks]))) rowEx["DESCRIPTION"] = row[Remarks];
				#region Настройка типа
				// Type fields are filled from the raw row by the strategy; when there is none they
				// are not set.
				if (DataTypeStrategy != null) DataTypeStrategy.FillDataType(row, rowEx);
				#endregion
				destTable.Rows.Add(rowEx);
			}
		}
	}
}
