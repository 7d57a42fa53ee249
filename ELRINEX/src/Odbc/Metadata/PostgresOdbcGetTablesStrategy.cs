using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Стратегия получения таблиц SQL-сервера PostgreSQL.
	/// </summary>
	internal class PostgresOdbcGetTablesStrategy
		: IOdbcGetTablesStrategy
	{
		/// <summary>
		/// ODBC-подключение к БД.
		/// </summary>
		private OdbcConnection connection;

		/// <summary>
		/// Контекст метода получения метаданных БД.
		/// </summary>
		private OdbcElrinexProvider context;

		/// <summary>
		/// Получает или задаёт ODBC-подключение к БД.
		/// </summary>
		public OdbcConnection Connection {
			get { return this.connection; }
			set { this.connection = value; }
		}

		/// <summary>
		/// Получает или задаёт контекст метода получения метаданных БД.
		/// </summary>
		public OdbcElrinexProvider Context {
			get { return this.context; }
			set { this.context = value; }
		}

		/// <summary>
		/// Указывает на необходимость включить информацию о представлениях в результат выполнения.
		/// </summary>
		private bool showViews = true;

		/// <summary>
		/// Указывает или задаёт необходимость включить информацию о представлениях в контекст провайдера.
		/// </summary>
		public bool ShowViews {
			get { return this.showViews; }
			set { this.showViews = value; }
		}

		/// <summary>
		/// Указывает на необходимость включить информацию о системных представлениях в результат выполнения.
		/// </summary>
		private bool showSystemViews = true;

		/// <summary>
		/// Указывает или задаёт необходимость включить информацию о системных представлениях в контекст провайдера.
		/// </summary>
		public bool ShowSystemViews {
			get { return this.showSystemViews; }
			set { this.showSystemViews = value; }
		}

		/// <summary>
		/// Получает таблицы, представления, псевдонимы и синонимы БД.
		/// </summary>
		/// <param name="catalog">Имя каталога, которому принадлежат таблицы, или значение null.</param>
		/// <param name="schema">Имя схемы, которой принадлежат таблицы, или значение null.</param>
		/// <returns>DataTableEx, содержащий информацию о попрошенных таблицах.</returns>
		public DataTableEx GetTables(
				string catalog,
				string schema)
		{
			// Only the context is checked; the Connection property and the ShowViews and
			// ShowSystemViews flags of this class are not read here, filtering uses the context's
			// flags.
			if ((this.context == null) || (this.context.State != ConnectionState.Open)) {
				throw new InvalidOperationException();
			}

			// Создадим новую таблицу с данными

			var dataTable = DataTablesTemplates.CreateTables();

			// Получим сырые данные о таблицах

			var rawTables = this.context.GetSchema(
					OdbcColumnsNames.PG_TABLE_COLLECTION,
					new string[] {
							catalog,
							schema
					});

			// Разберём их

			this.ParseTables(rawTables, dataTable);

			// Получим сырые данные о представлениях

			rawTables = this.context.GetSchema(
					OdbcColumnsNames.PG_VIEW_COLLECTION,
					new string[] {
							catalog,
							schema
					});

			// Разберём их

			this.ParseTables(rawTables, dataTable);

			// Tables are added before views, so table rows come first in the result; the parse
			// step adds rows and never clears, so both calls fill one table.
			return dataTable;
		}

		/// <summary>
		/// Разбирает данные сырой таблицы, приводит их к виду, соответствующему метаданным БД.
		/// </summary>
		/// <param name="sourceTable">Сырая таблица.</param>
		/// <param name="destTable">Приведённая таблица соответствующая метаданным БД.</param>
		private void ParseTables(DataTable sourceTable, DataTableEx destTable) {
			foreach (DataRow row in sourceTable.Rows) {
				// Any unrecognised or non-string type value is treated as a plain table, so it is
				// filtered by ShowTables.
				var tableType = this.ParseElrinexTableTypes(row[OdbcColumnsNames.PG_TABLE_TYPE]);

				bool show;
				switch (tableType)
				{
				case ElrinexTableTypes.Alias:
					show = this.context.ShowAliases;
					break;
				case ElrinexTableTypes.Synonym:
					show = this.context.ShowSynonym;
					break;
				case ElrinexTableTypes.SystemTable:
					show = this.context.ShowSystemTables;
					break;
				case ElrinexTableTypes.SystemView:
					show = this.context.ShowSystemViews;
					break;
				case ElrinexTableTypes.Table:
					show = this.context.ShowTables;
					break;
				case ElrinexTableTypes.View:
					show = this.context.ShowViews;
					break;
				// Unreachable with the current parser, which only yields the four listed kinds,
				// but any new kind it returns would always be shown.
				default:
					show = true;
					break;
				}

				// Rows without a name are dropped even when their kind is to be shown.
				if (show && (!DBNull.Value.Equals(row[OdbcColumnsNames.PG_TABLE_NAME]))) {
					var newRow = destTable.NewRow();

					newRow["TABLE_NAME"] = row[OdbcColumnsNames.PG_TABLE_NAME];
					newRow["DESCRIPTION"] = row[OdbcColumnsNames.PG_TABLE_DESCRIPTION];
					newRow["TABLE_TYPE"] = tableType;

					// Catalog and schema are copied only when present, so the destination keeps
					// its own default for them otherwise.
					if (!DBNull.Value.Equals(row[OdbcColumnsNames.PG_TABLE_CATALOG_NAME])) {
						newRow["CATALOG_NAME"] = row[OdbcColumnsNames.PG_TABLE_CATALOG_NAME];
					}
					if (!DBNull.Value.Equals(row[OdbcColumnsNames.PG_TABLE_SCHEMA_NAME])) {
						newRow["SCHEMA_NAME"] = row[OdbcColumnsNames.PG_TABLE_SCHEMA_NAME];
					}

					destTable.Rows.Add(newRow);
				}
			}
		}

		/// <summary>
		/// Разбирает данные о типах таблиц.
		/// </summary>
		/// <param name="tableType">Данные о типе таблицы.</param>
		/// <returns>ElrinexTableTypes с данными о типе таблицы.</returns>
		private ElrinexTableTypes ParseElrinexTableTypes(object tableType) {
			// Comparison is exact and case-sensitive via string Equals; a type string differing in
			// case or spacing falls through to Table.
			if (tableType is string) {
				if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_SYSTEM_TABLE)) {
					return ElrinexTableTypes.SystemTable;
				}
				if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_SYSTEM_VIEW)) {
					return ElrinexTableTypes.SystemView;
				}
				if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_TABLE)) {
					return ElrinexTableTypes.Table;
				}
				if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_VIEW)) {
					return ElrinexTableTypes.View;
				}
				return ElrinexTableTypes.Table;
			}
			return ElrinexTableTypes.Table;
		}

	}
}
