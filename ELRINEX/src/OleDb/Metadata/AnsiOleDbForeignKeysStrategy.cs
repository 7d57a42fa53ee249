using System.Data.OleDb;
using System.Linq;
using System.Data;
using System;

namespace ELRINEX.OleDb.Metadata
{
	/// <summary>
	/// Стратегия получения внешних ключей через OleDb по стандарту ANSI
	/// </summary>
	class AnsiOleDbForeignKeysStrategy : OleDbForeignKeysStrategy
	{
		public AnsiOleDbForeignKeysStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection) : base(provider, connection) { }

		/// <summary>
		/// Throws when the connection is not open; failures after that give the table as filled so
		/// far.
		/// </summary>
		public override DataTableEx FetchForeignKeys(string catalog, string schema, string table)
		{
			// проверка подключения
			if (Connection.State != System.Data.ConnectionState.Open) throw new InvalidOperationException("connection closed");

			// попытка заполнения данных
			DataTableEx result = DataTablesTemplates.CreateForeignKeys();
			try
			{
				// Filters on the referencing side: FK_TABLE_CATALOG, FK_TABLE_SCHEMA and
				// FK_TABLE_NAME are the fourth to sixth slots (the first three name the referenced table).
				string[] restrictionValues = new string[] { null, null, null, catalog, schema, table };
				System.Data.DataTable buffer;
				lock (Connection)
				{
					// Locks on the connection so schema reads from strategies that share it do not
					// overlap.
					buffer = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Foreign_Keys, restrictionValues);
				}
				#region Получена таблица внешних ключей парсинг и возврат
				ParseForeignKeys(result, buffer);
				return result;
				#endregion
			}
			catch (Exception ex)
			{
				#region Неверный парсинг результата сведений об внешних ключах
				return result;
				#endregion
			}
		}

		/// <summary>
		/// Проводить разбор структуры внешних ключей
		/// </summary>
		/// <param name="destTable">таблица назначения</param>
		/// <param name="sourceTable">таблица источника</param>
		private void ParseForeignKeys(DataTableEx destTable, DataTable sourceTable)
		{
			if (destTable == null || sourceTable == null) return;
			// проверка полей
			bool isExists = (sourceTable.Columns.Contains("PK_TABLE_NAME")) && // наименование внешней таблицы найдено
				(sourceTable.Columns.Contains("PK_COLUMN_NAME")) && // имя внешнего поля найдено
				(sourceTable.Columns.Contains("FK_TABLE_NAME")) && // наименование найдено
				(sourceTable.Columns.Contains("FK_COLUMN_NAME")) && // имя поля найдено
				(sourceTable.Columns.Contains("FK_NAME")); // ИД описания найдено
			// All five key columns must exist, otherwise the result stays empty.
			if (!isExists) return;
			foreach (DataRow row in sourceTable.Rows)
			{
				#region Установка иностранного ключа
				DataRowEx foreignKey = destTable.NewRow();
				// A row that fails, for example a null name where the string cast throws, is
				// skipped without stopping the other rows.
				try
				{
					foreignKey["PK_TABLE_NAME"] = (string)row["PK_TABLE_NAME"];
					foreignKey["PK_COLUMN_NAME"] = (string)row["PK_COLUMN_NAME"];
					foreignKey["KEY_NAME"] = row["FK_NAME"];
					foreignKey["ENABLED"] = true;
					foreignKey["FK_TABLE_NAME"] = (string)row["FK_TABLE_NAME"];
					foreignKey["FK_COLUMN_NAME"] = (string)row["FK_COLUMN_NAME"];
					if ((sourceTable.Columns.Contains("PK_TABLE_CATALOG")) && (!DBNull.Value.Equals(row["PK_TABLE_CATALOG"]))) foreignKey["PK_TABLE_CATALOG"] = (string)row["PK_TABLE_CATALOG"];
					if ((sourceTable.Columns.Contains("PK_TABLE_SCHEMA")) && (!DBNull.Value.Equals(row["PK_TABLE_SCHEMA"]))) foreignKey["PK_TABLE_SCHEMA"] = row["PK_TABLE_SCHEMA"];
					if ((sourceTable.Columns.Contains("FK_TABLE_CATALOG")) && (!DBNull.Value.Equals(row["FK_TABLE_CATALOG"]))) foreignKey["FK_TABLE_CATALOG"] = row["FK_TABLE_CATALOG"];
					if ((sourceTable.Columns.Contains("FK_TABLE_SCHEMA")) && (!DBNull.Value.Equals(row["FK_TABLE_SCHEMA"]))) foreignKey["FK_TABLE_SCHEMA"] = row["FK_TABLE_SCHEMA"];
					destTable.Rows.Add(foreignKey);
					
				}
				catch (Exception ex)
				{ }
				#endregion
			}
		}
	}
}
