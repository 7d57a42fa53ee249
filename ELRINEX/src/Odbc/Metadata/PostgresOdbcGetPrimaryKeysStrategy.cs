using System;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;

using ELRINEX.Common;
using ELRINEX.Odbc;
using ELRINEX.Common.Metadata;


namespace ELRINEX.Odbc.Metadata {
	/// <summary>
	/// Получает первичные ключи PostgreSQL через ODBC.
	/// </summary>
	internal class PostgresOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy {
		#region Поля
		private OdbcConnection connection;
		/// <summary>
		/// Используемое соединение.
		/// </summary>
		public OdbcConnection Connection {
			get {
				return connection;
			}
			set {
				connection = value;
			}
		}

		private OdbcElrinexProvider context;
		/// <summary>
		/// Провайдер, вызывающий объект.
		/// </summary>
		public OdbcElrinexProvider Context {
			get {
				return context;
			}
			set {
				context = value;
			}
		}
		#endregion

		#region Методы базового класса
		/// <summary>
		/// Возвращает схему первичных ключей указанной таблицы.
		/// </summary>
		/// <param name="catalog">Каталог таблицы, или null, если каталоги не поддерживаются.</param>
		/// <param name="schema">Схема таблицы, или null, если схемы не поддерживаются.</param>
		/// <param name="table">Таблица, для которой требуется вернуть схему первичных ключей.</param>
		/// <returns>Схема первичных ключей.</returns>
		/// <exception cref="InvalidOperationException">Закрытое соединение.</exception>
		public DataTableEx GetPrimaryKeys(string catalog, string schema, string table) {
			// Брошенные в ответ на эти условия исключения - исключительные ситуации,
			// то есть при правильном использовании, не могут появиться во время выполнения.
			//
			if(context.State != ConnectionState.Open) {
				throw new InvalidOperationException();
			}

			// The restrictions are passed in the order catalog, schema, table; a null entry leaves
			// that level unrestricted.
			DataTable sourceTable = context.GetSchema(OdbcColumnsNames.PG_INDEXES_COLLECTION, new string[]{catalog, schema, table});
			DataTableEx destTable = DataTablesTemplates.CreatePrimaryKeys();
			foreach(DataRow row in sourceTable.Rows) {
				bool check = row[OdbcColumnsNames.PG_INDEX_COLUMN_NAME] != DBNull.Value
					&& row[OdbcColumnsNames.PG_INDEX_TABLE_NAME] != DBNull.Value;
				// A primary key is recognised only by its index name ending with the configured
				// suffix; other indexes are dropped.
				bool isPrimaryKey = row[OdbcColumnsNames.PG_INDEX_NAME] != DBNull.Value
					&& ((string)row[OdbcColumnsNames.PG_INDEX_NAME]).
					EndsWith(OdbcColumnsNames.PG_INDEX_IS_PRIMARY_KEY);
				if(check && isPrimaryKey) {
					
					DataRowEx destRow = destTable.NewRow();
					if(row[OdbcColumnsNames.PG_INDEX_CATALOG_NAME] != DBNull.Value) {
						destRow["PK_TABLE_CATALOG"] = row[OdbcColumnsNames.PG_INDEX_CATALOG_NAME];
					}
					if(row[OdbcColumnsNames.PG_INDEX_SCHEMA_NAME] != DBNull.Value) {
						destRow["PK_TABLE_SCHEMA"] = row[OdbcColumnsNames.PG_INDEX_SCHEMA_NAME];
					}
					destRow["PK_TABLE_NAME"] = row[OdbcColumnsNames.PG_INDEX_TABLE_NAME];
					destRow["PK_COLUMN_NAME"] = row[OdbcColumnsNames.PG_INDEX_COLUMN_NAME];
					destRow["KEY_NAME"] = row[OdbcColumnsNames.PG_INDEX_NAME];
					// ENABLED is always true, because the indexes collection has no flag for
					// disabled keys.
					destRow["ENABLED"] = true;
					destTable.Rows.Add(destRow);
				}
			}

			return destTable;
		}
		#endregion
	}
}
