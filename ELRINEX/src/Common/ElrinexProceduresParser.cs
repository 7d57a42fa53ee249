using System;
using System.Data;

using ELRINEX.Common.Metadata;


namespace ELRINEX.Common {
	/// <summary>
	/// Реализует алгоритм парсинга таблицы хранимых процедур.
	/// </summary>
	internal abstract class ElrinexProceduresParser {
		#region Поля
		/// <summary>
		/// Both flags default to true, so catalog and schema fields are parsed unless a subclass or
		/// caller turns them off.
		/// </summary>
		private bool supportCatalogs = true;
		/// <summary>
		/// Разрешает парсинг поля каталога.
		/// </summary>
		public bool SupportCatalogs {
			get {
				return supportCatalogs;
			}
			set {
				supportCatalogs = value;
			}
		}

		private bool supportSchemas = true;
		/// <summary>
		/// Разрешает парсинг поля схемы.
		/// </summary>
		public bool SupportSchemas {
			get {
				return supportSchemas;
			}
			set {
				supportSchemas = value;
			}
		}
		#endregion

		#region Методы
		/// <summary>
		/// Парсинг таблицы хранимых процедур из <paramref name="sourceTable"/> в таблицу <paramref name="destTable"/>.
		/// </summary>
		/// <param name="sourceTable">Таблица ProcedureTable, полученная от поставщика ADO .NET.</param>
		/// <param name="destTable">Таблица ProceduresTable, в которую будет помещен результат.</param>
		/// <exception cref="System.ArgumentNullException">Один из аргументов <b>null</b>.</exception>
		public abstract void ParseProceduresTable(DataTable sourceTable, DataTableEx destTable);
		

		/// <summary>
		/// Парсинг строки в одной таблице в другую.
		/// </summary>
		/// <param name="sourceRow">Строка.</param>
		/// <param name="destRow">Строка, в которую будет помещен результат.</param>
		/// <exception cref="System.ArgumentNullException">Один из аргументов <b>null</b>.</exception>
		public abstract void ParseProcedureRow(DataRow sourceRow, DataRowEx destRow);
		#endregion
	}
}
