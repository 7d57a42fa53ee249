using System;
using System.Linq;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Стратегия получения первичных ключей таблиц SQL-сервера Firebird и Interbase.
	/// </summary>
	internal class IBOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy
	{
		/// <summary>
		/// Шаблон запроса информации о строчной структуре таблицы с неизвестным заранее именем.
		/// </summary>
		private const string PkSelectPattern = "SELECT * FROM {0}";

		/// <summary>
		/// Имя столбца метаданных первичных ключей базы данных, содержащего имя каталога,
		/// которому принадлежит таблица.
		/// </summary>
		private const string PkTableCatalog = "TABLE_CAT";

		/// <summary>
		/// Имя столбца метаданных первичных ключей базы данных, содержащего имя схемы,
		/// которой принадлежит таблица.
		/// </summary>
		private const string PkTableSchema = "TABLE_SCHEM";

		/// <summary>
		/// Имя столбца метаданных первичных ключей базы данных, содержащего имя таблицы.
		/// </summary>
		private const string PkTableName = "TABLE_NAME";

		/// <summary>
		/// Имя столбца метаданных первичных ключей базы данных, содержащего имя первичного ключа.
		/// </summary>
		private const string PkIndexName = "INDEX_NAME";

		/// <summary>
		/// Имя столбца метаданных первичных ключей базы данных, содержащего имя ключевого столбца таблицы.
		/// </summary>
		private const string PkColumnName = "COLUMN_NAME";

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
		/// Получает первичные ключи таблиц.
		/// </summary>
		/// <param name="catalog">Имя каталога, которому принадлежат таблицы, или значение null.</param>
		/// <param name="schema">Имя схемы, которой принадлежат таблицы, или значение null.</param>
		/// <param name="table">Имя таблицы, её первичные ключи необходимо получить, или значение null.</param>
		/// <returns>Dataset с полями ODBC-типа, заполненный данными о запрошенных столбцах.</returns>
		public DataTableEx GetPrimaryKeys(
				string catalog,
				string schema,
				string table)
		{
			// Unlike the table strategy, a null context here throws NullReferenceException rather
			// than InvalidOperationException.
			if (this.context.State != ConnectionState.Open) {
				throw new InvalidOperationException();
			}

			var dataTable = DataTablesTemplates.CreatePrimaryKeys();

			DataTable tables;

			try {
				tables = this.context.GetSchema(
						OdbcColumnsNames.TABLES_COLLECTION,
						new string[] {
								catalog,
								schema,
								table
						});
			} catch (Exception ex) {
				// Failure to list tables is logged and yields an empty result instead of an
				// exception.
				Logger.WriteError(0, ex);
				return dataTable;
			}

			// All three name columns must exist and be strings, otherwise the whole result is
			// empty.
			if (!this.CheckTablesCollection(tables)) {
				return dataTable;
			}

			foreach (DataRow tableRow in tables.Rows) {
				if (!this.CheckTable(tableRow)) {
					continue;
				}

				DataTable indexes;

				try {
					// Indexes are requested with the current row's table name, so the index list
					// belongs to this table only.
					indexes = this.context.GetSchema(
							OdbcColumnsNames.INDEXES_COLLECTION,
							new string[] {
								catalog,
								schema,
								(string)tableRow[PkTableName]
						});
				} catch (Exception ex) {
					Logger.WriteError(0, ex);
					// A failure for one table skips only that table; the others are still
					// processed.
					continue;
				}

				if (!this.CheckIndexes(indexes)) {
					continue;
				}

				// The key columns come from the schema ADO.NET reads off a SELECT over the table;
				// FillSchema reads no data rows.
				var pkTable = new DataTable();

				using (var cmd = this.Connection.CreateCommand()) {
					cmd.CommandText = string.Format(
							PkSelectPattern,
							(string)tableRow[PkTableName]);
					cmd.CommandType = CommandType.Text;

					using (var da = new OdbcDataAdapter(cmd)) {

						try {
							da.FillSchema(pkTable, SchemaType.Mapped);
						} catch (Exception ex) {
							Logger.WriteError(0, ex);
							// The continue leaves both using blocks, so the command and adapter
							// are still disposed.
							continue;
						}
					}
				}
				this.ParsePrimaryKey(
						tableRow,
						indexes,
						pkTable.PrimaryKey,
						dataTable);
			}

			return dataTable;
		}

		/// <summary>
		/// Проверяет данные об индексах, полученных по ODBC.
		/// </summary>
		/// <param name="indexes">Объект DataTable, содержавший данные об индексах.</param>
		/// <returns>True, если данные корректны и непротиворечивы, в отитвном случае - false.</returns>
		private bool CheckIndexes(DataTable indexes) {
			// Both index columns must exist and be strings, or the table is skipped.
			return ((indexes != null)
					&& (indexes.Columns.Contains(PkIndexName))
					&& (indexes.Columns[PkIndexName].DataType.Equals(typeof(string)))
					&& (indexes.Columns.Contains(PkColumnName))
					&& (indexes.Columns[PkColumnName].DataType.Equals(typeof(string))));

		}

		/// <summary>
		/// Разбирает данные о первичном ключе таблицы, полученные по ODBC.
		/// </summary>
		/// <param name="pkTable">Данные о таблице, которой принадлежит первичный ключ.</param>
		/// <param name="indexes">Данные об индексах таблицы.</param>
		/// <param name="primaryKey">Данные о первичном ключе.</param>
		/// <param name="destTable">Объект, содержащий результат разбора по ODBC-спецификации.</param>
		private void ParsePrimaryKey(
				DataRow pkTable,
				DataTable indexes,
				DataColumn[] primaryKey,
				DataTableEx destTable) {
			if (pkTable == null) {
				return;
			}
			if (indexes == null) {
				return;
			}
			if (primaryKey == null) {
				return;
			}
			if (destTable == null) {
				return;
			}

			foreach (var col in primaryKey) {
				var ind = this.GetIndex(indexes, col);
				if (ind != null) {
					var newRow = destTable.NewRow();

					// The row is added before its fields are set; values assigned afterwards still
					// land in the table because the row is already attached.
					destTable.Rows.Add(newRow);

					newRow["PK_TABLE_CATALOG"] = pkTable[PkTableCatalog];
					newRow["PK_TABLE_SCHEMA"] = pkTable[PkTableSchema];
					newRow["PK_TABLE_NAME"] = pkTable[PkTableName];
					newRow["PK_COLUMN_NAME"] = col.ColumnName;
					newRow["KEY_NAME"] = ind[PkIndexName];
					// Every primary key found is reported as enabled.
					newRow["ENABLED"] = true;
				}
			}
		}

		/// <summary>
		/// Возвращает индекс столбца первичного ключа.
		/// </summary>
		/// <param name="indexes">Данные об индексах таблицы.</param>
		/// <param name="pkColumn">Первичный ключ.</param>
		/// <returns>Строка объекта DataTable, соответствующая индексу первичного ключа.</returns>
		private DataRow GetIndex(DataTable indexes, DataColumn pkColumn) {
			if (indexes == null) {
				return null;
			}
			if (pkColumn == null) {
				return null;
			}

			foreach (DataRow index in indexes.Rows) {
				// The first index row naming the column wins; with several indexes on one column
				// the key name is taken from whichever comes first.
				if (object.Equals(index[PkColumnName], pkColumn.ColumnName)) {
					return index;
				}
			}

			return null;
		}

		/// <summary>
		/// Проверяет столбец с информацией о таблице в схемном объекте.
		/// </summary>
		/// <param name="tableRow">Данные столбца объекта DataTable.</param>
		/// <returns>True, если данные корректны, в противном случае - false, .</returns>
		private bool CheckTable(DataRow tableRow) {
			return ((tableRow != null)
					&& (!DBNull.Value.Equals(tableRow[PkTableName])));
		}

		/// <summary>
		/// Проверяет корректность данных об объекте, полученных по ODBC.
		/// </summary>
		/// <param name="tables">Объект, содержащий данные о таблицах.</param>
		/// <returns>True, если данные корректны, в противном случае - false.</returns>
		private bool CheckTablesCollection(DataTable tables) {
			return ((tables != null)
					&& (tables.Columns.Contains(PkTableCatalog))
					&& (tables.Columns[PkTableCatalog].DataType.Equals(typeof(string)))
					&& (tables.Columns.Contains(PkTableSchema))
					&& (tables.Columns[PkTableSchema].DataType.Equals(typeof(string)))
					&& (tables.Columns.Contains(PkTableName))
					&& (tables.Columns[PkTableName].DataType.Equals(typeof(string))));
		}
	}
}
