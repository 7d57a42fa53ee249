using System;

namespace ELRINEX.DBMS {
	static class SQLiteQueries {
		/// <summary>
		/// Название колонки имени колонки в результате запроса <see cref="GetPrimaryKeyQuery"/>.
		/// </summary>
		public const string PKColumnNameColumn = "name";
		/// <summary>
		/// Название колонки кода первичного ключа в результате запроса <see cref="GetPrimaryKeyQuery"/>.
		/// </summary>
		public const string PKStatusColumn = "pk";
		/// <summary>
		/// Значение колонки поля таблицы <see cref="PKStatusColumn"/> для колонки, не являющейся первичным ключом.
		/// </summary>
		public const int PKStatusFalse = 0;
		/// <summary>
		/// Значение колонки поля таблицы <see cref="PKStatusColumn"/> для колонки, являющейся первичным ключом.
		/// </summary>
		public const int PKStatusTrue = 1;

		#region Строки запросов
		/// <summary>
		/// Строка, получающая первичный ключ определенной таблицы.
		/// </summary>
		private const string GetPrimaryKeyQuery = @"pragma table_info({0})";
		#endregion

		#region Методы

		/// <summary>
		/// Запрос, получающий первычный ключ определенной таблицы в результате запроса.
		/// </summary>
		/// <param name="table">Имя таблицы, первый ключ который нужно получить.</param>
		/// <returns>Строка запроса.</returns>
		public static string GetPrimaryKeyQueryP(string table) {
			if (table == null) {
				return String.Format(GetPrimaryKeyQuery, table);
			}
			// The name is wrapped in double quotes and inner quotes are doubled, so a name such as
			// a"b becomes "a""b".
			return String.Format(GetPrimaryKeyQuery, "\"" + table.Replace("\"", "\"\"") + "\"");
		}
		#endregion
	}
}
