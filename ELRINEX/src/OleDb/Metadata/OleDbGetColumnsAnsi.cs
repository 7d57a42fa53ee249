/*
 * Builds the column metadata table from the OLE DB Columns schema collection, using ANSI column
 * names. The source rows are read through the DefaultView, sorted by ordinal position, and each
 * row is mapped into the Columns template. Catalog and schema names are copied only when the
 * provider reports support for them. A missing table name or column name is replaced by a
 * placeholder. Data type fields are filled by an optional OleDbDataTypeStrategy. The provider must
 * be set and open; after that check, errors are logged and the partly filled result is returned.
 */
using System;
using System.Data;
using System.Data.OleDb;

using ELRINEX.OleDb;
using ELRINEX.Common;
using ELRINEX.Common.Metadata;


namespace ELRINEX.OleDb.Metadata {
	/// <summary>
	/// Получает колонки в соответствии с стандартом ANSI.
	/// </summary>
	internal class OleDbGetColumnsAnsi : OleDbGetMetadataStrategy {
		#region Константы
		#endregion

		#region Поля
		/// <summary>
		/// When null, type columns in the result are left unfilled.
		/// </summary>
		private OleDbDataTypeStrategy dataTypeStrategy;
		#endregion

		#region Свойства

		public OleDbDataTypeStrategy DataTypeStrategy {
			get {
				return dataTypeStrategy;
			}
			set {
				dataTypeStrategy = value;
			}
		}
		#endregion

		#region Конструкторы
		/// <summary>
		/// Создает экземпляр типа <see cref="OleDbGetColumnsAnsi"/>.
		/// </summary>
		/// <remarks>
		/// Используется для методов наследности.
		/// </remarks>
		public OleDbGetColumnsAnsi() {}
		/// <summary>
		/// Инициализирует экземпляр типа <see cref="OleDbGetColumnsAnsi"/> с помощью поставщика OleDb.
		/// </summary>
		/// <param name="provider">Поставщик, вызывающий вызывающий метод.</param>
		public OleDbGetColumnsAnsi(CommonOleDbElrinexProvider provider) {
			OleDbProvider = provider;
		}
		/// <summary>
		/// Инициализирует экземпляр типа <see cref="OleDbGetColumnsAnsi"/> с помощью поставщика OleDb и 
		/// описания типов OleDb.
		/// </summary>
		/// <param name="provider">Поставщик, вызывающий вызывающий метод.</param>
		/// <param name="dataTypeStrategy">Карта описаний типов.</param>
		public OleDbGetColumnsAnsi(CommonOleDbElrinexProvider provider, OleDbDataTypeStrategy dataTypeStrategy) {
			OleDbProvider = provider;
			this.dataTypeStrategy = dataTypeStrategy;
		}
		#endregion

		#region Методы базового класса
		/// <summary>
		/// Получает таблицу метаданных в соответствии с указанными ограничениями.
		/// </summary>
		/// <param name="restrictions">Набор ограничений метаданных.</param>
		/// <returns>Таблица метаданных.</returns>
		/// <exception cref="InvalidOperationException">Невозможно получить метаданные.</exception>
		public override DataTableEx GetMetadata(string[] restrictions) {
			// These checks are outside the try block, so their exceptions reach the caller instead
			// of being logged.
			if(OleDbProvider == null) {
				throw new InvalidOperationException();
			}
			if(OleDbProvider.State != ConnectionState.Open) {
				throw new InvalidOperationException();
			}
			// Created before the try block so the catch returns the template, keeping any rows
			// added before the failure.
			DataTableEx result = DataTablesTemplates.CreateColumns();
			try {
				DataTable source = OleDbProvider.GetSchema(OleDbMetaDataCollectionNames.Columns, restrictions);
				// ParseColumns iterates DefaultView rather than Rows, so this sort decides the
				// order of the result rows.
				source.DefaultView.Sort = OleDbConst.ANSI_COLUMN_ORDINAL_POSITION;
				ParseColumns(source, result);
				return result;
			} catch(Exception exc) {
				Logger.WriteError(0, exc);
				return result;
			}
		}
		#endregion

		#region Методы
		/// <summary>
		/// Virtual so derived strategies can map a different set of source columns while reusing
		/// GetMetadata.
		/// </summary>
		protected virtual void ParseColumns(DataTable sourceTable, DataTableEx destTable) {
			if(sourceTable == null || destTable == null) {
				return;
			}
			// Counts only nameless columns, so the placeholders are numbered in sort order. For
			// example, if the second and fourth rows have no name, they become
			// ANSI_UNDEFINED_COLUMN_NAME followed by 0 and then by 1.
			int undefinedCounter = 0;
			foreach(DataRowView source in sourceTable.DefaultView) {
				DataRowEx destSchemaRow = destTable.NewRow();
				// All three conditions are needed: provider support, presence of the column, and a
				// non-null value; otherwise CATALOG_NAME stays unset.
				if(OleDbProvider.ProviderSupportCatalogs
					&& sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_CATALOG)
					&& source[OleDbConst.ANSI_COLUMN_TABLE_CATALOG] != System.DBNull.Value ) {
					// The cast expects a string value; an InvalidCastException stops parsing and
					// is caught in GetMetadata.
					destSchemaRow["CATALOG_NAME"] = (string)source[OleDbConst.ANSI_COLUMN_TABLE_CATALOG];
				}
				if(OleDbProvider.ProviderSupportSchemes
					&& sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_SCHEMA)
					&& source[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA] != System.DBNull.Value) {
					destSchemaRow["SCHEMA_NAME"] = (string)source[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA];
				}
				
				if(sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_NAME)
					&& source[OleDbConst.ANSI_COLUMN_TABLE_NAME] != System.DBNull.Value) {
					destSchemaRow["TABLE_NAME"] = (string)source[OleDbConst.ANSI_COLUMN_TABLE_NAME];
				} else {
					// Unlike column names, this placeholder has no counter, so all rows without a
					// table name share one name.
					destSchemaRow["TABLE_NAME"] = OleDbConst.ANSI_UNDEFINED_TABLE_NAME;
				}
				if(sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_NAME)
					&& source[OleDbConst.ANSI_COLUMN_NAME] != System.DBNull.Value) {
					destSchemaRow["COLUMN_NAME"] = (string)source[OleDbConst.ANSI_COLUMN_NAME];
				} else {
					destSchemaRow["COLUMN_NAME"] = OleDbConst.ANSI_UNDEFINED_COLUMN_NAME + undefinedCounter;
					undefinedCounter++;
				}
				
				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_ORDINAL_POSITION)
					&& source[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION] != System.DBNull.Value) {
					// Convert.ToUInt64 accepts any numeric source type, for example Int32 3
					// becomes 3UL; a negative value throws OverflowException.
					destSchemaRow["ORDINAL_POSITION"] = System.Convert.ToUInt64(source[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION]);
				}
				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT)
					&& source[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT] != System.DBNull.Value) {
					// Default values and flags are copied as they are, with no type conversion.
					destSchemaRow["DEFAULT_VALUE"] = source[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT];
				}
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_HAS_DEFAULT)
					&& source[OleDbConst.ANSI_COLUMN_HAS_DEFAULT] != System.DBNull.Value) {
                    destSchemaRow["COLUMN_HAS_DEFAULT"] = source[OleDbConst.ANSI_COLUMN_HAS_DEFAULT];
                }
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_DESCRIPTION)
					&& source[OleDbConst.ANSI_COLUMN_DESCRIPTION] != System.DBNull.Value) {
					destSchemaRow["DESCRIPTION"] = source[OleDbConst.ANSI_COLUMN_DESCRIPTION];
				}
				if(this.DataTypeStrategy != null) {
					// Passes the underlying DataRow, so the strategy reads the raw source row.
					this.DataTypeStrategy.FillDataType(source.Row, destSchemaRow);
				}
				// Added only after all fields are set, so a row that throws during mapping is not
				// added.
				destTable.Rows.Add(destSchemaRow);
			}
		}
		#endregion
	}
}
