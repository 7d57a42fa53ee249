using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.Common;


namespace ELRINEX.Odbc.Metadata {
	/// <summary>
	/// Реализует стратегию извлечения схем MS SQL Server через ODBC.
	/// </summary>
	internal class MssqlOdbcGetSchemasStrategy : IOdbcGetSchemasStrategy {
		#region Константы
		private const string SchemaSQL = "select * from INFORMATION_SCHEMA.SCHEMATA";
		private const string CatalogName = "CATALOG_NAME";
		private const string SchemaName = "SCHEMA_NAME";
		private const string Owner = "SCHEMA_OWNER";
		#endregion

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
		/// Получить метаданные (таблицу схем) с помощью данной стратегии метаданных.
		/// </summary>
		/// <returns>Таблица схем.</returns>
		/// <remarks>
		/// Метод не выбрасывает исключения, но может возвращать таблицы, пустые или не заполнены некоторыми метаданными,
		/// которые можно было получить.
		/// </remarks>
		public DataTableEx GetSchemes() {
			DataTableEx result = DataTablesTemplates.CreateSchemes();
			
			// Если соединение неоткрыто, то бессмысленно продолжать работу.
			//
			if(Connection == null || Connection.State != System.Data.ConnectionState.Open) {
				return result;
			}

			try {
				using(OdbcCommand command = this.Connection.CreateCommand()) {
					command.CommandText = SchemaSQL;
					command.CommandType = CommandType.Text;
					
					using(OdbcDataReader reader = command.ExecuteReader()) {
						this.ParseSchemes(result, reader);
					}
				}
			} catch(Exception exc) {
				Logger.WriteError(0, exc);
				result.Clear();
			}

			return result;
		}

		/// <summary>
		/// Парсит метаданные схемы из глобальной таблицы схем в таблицу <paramref name="result"/>.
		/// </summary>
		/// <param name="result">Таблица, в которую будет помещен результат.</param>
		/// <param name="reader">Ридер, который содержит выгруженные схемы.</param>
		private void ParseSchemes(DataTableEx result, OdbcDataReader reader) {
			if(result == null || reader == null) {
				return;
			}

			try {
                DataTable table = new DataTable();
                // The whole result is loaded first so the column names can be checked before any
                // row is read.
                table.Load(reader);
				// Если обязательных колонок нет, то делать нечего.
				//
				bool check = table.Columns.Contains(MssqlOdbcGetSchemasStrategy.CatalogName)
					&& table.Columns.Contains(MssqlOdbcGetSchemasStrategy.SchemaName);
				// Without the catalog and schema columns the result stays empty and no error is
				// logged.
				if(!check) {
					return;
				}
				foreach(DataRow rowOfSchemes in table.Rows) {
					// Проверяем значения на нулл.
					//
					check = rowOfSchemes[MssqlOdbcGetSchemasStrategy.CatalogName] != System.DBNull.Value &&
						rowOfSchemes[MssqlOdbcGetSchemasStrategy.SchemaName] != System.DBNull.Value;;
					// Rows with a null catalog or schema are skipped; the owner is optional and is
					// copied only when it is present and not null.
					if(check) {
						DataRowEx row = result.NewRow();
						string catalogName = (string)rowOfSchemes[MssqlOdbcGetSchemasStrategy.CatalogName];
						string schemaName = (string)rowOfSchemes[MssqlOdbcGetSchemasStrategy.SchemaName];

						row[MssqlOdbcGetSchemasStrategy.CatalogName] = catalogName;
						row[MssqlOdbcGetSchemasStrategy.SchemaName] = schemaName;
						if(table.Columns.Contains(Owner) && rowOfSchemes[Owner] != System.DBNull.Value) {
							row[Owner] = rowOfSchemes[Owner];
						}
						result.Rows.Add(row);
					}
				}
			} catch(Exception exc) {
				Logger.WriteError(0, exc);
			}
		}
		#endregion
	}
}
