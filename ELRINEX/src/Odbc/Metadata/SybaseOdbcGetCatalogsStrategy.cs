/*
 * Gathers the distinct catalog names from the TABLE_CAT column of the Tables collection and then
 * of the Views collection, both read through the provider's GetSchema. A closed provider throws
 * InvalidOperationException. If either GetSchema call fails, the error is logged and the catalogs
 * found so far are returned. For example, table catalogs are kept when only the views call fails.
 */
using System.Data;
using System.Data.Odbc;

using ELRINEX.Common;


namespace ELRINEX.Odbc.Metadata {
	/// <summary>
	/// Получает каталоги SybaseASE.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Каталоги извлекаются из таблиц Tables и Views.
	/// </para>
	/// </remarks>
	internal class SybaseOdbcGetCatalogsStrategy : IOdbcGetCatalogsStrategy {
		#region Константы
		/// <summary>
		/// Name of the catalog column in the Tables and Views collections of the ODBC driver.
		/// </summary>
		private const string SybaseCatalogColumn = "TABLE_CAT";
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
		/// Возвращает каталоги.
		/// </summary>
		/// <returns>Каталоги.</returns>
		public DataTableEx GetCatalogs() {
			if(context.State != ConnectionState.Open) {
				throw new System.InvalidOperationException();
			}

			// Both passes add to this one table, so catalogs from views are merged with catalogs
			// from tables.
			DataTableEx destTable = DataTablesTemplates.CreateCatalogs();
			DataTable sourceTable = null;
			try{
				// Открытое соединение гарантированно, но сначала получаем таблицы.
				//
				sourceTable = context.GetSchema(OdbcColumnsNames.TABLES_COLLECTION, null);
			} catch(System.Exception exc) {
				Logger.WriteError(0, exc);
				return destTable;
			}
			// Извлекаем каталоги.
			//
			if(this.CheckSourceTable(sourceTable)) {
				ParseCatalogs(sourceTable, destTable);
			}

			// Аналогично с представлениями.
			//
			try{
				sourceTable = context.GetSchema(OdbcColumnsNames.VIEWS_COLLECTION, null);
			} catch(System.Exception exc) {
				Logger.WriteError(0, exc);
				return destTable;
			}
			// Извлекаем каталоги.
			//
			if(this.CheckSourceTable(sourceTable)) {
				ParseCatalogs(sourceTable, destTable);
			}
			return destTable;
		}

		/// <summary>
		/// Removes duplicates by a linear search of the rows already added. For example, TABLE_CAT
		/// values db1, db1, db2 produce two rows, db1 and db2, and a view in db1 adds nothing.
		/// </summary>
		private void ParseCatalogs(DataTable sourceTable, DataTableEx destTable) {
			foreach(DataRow sourceRow in sourceTable.Rows) {
				bool valueOk = (sourceRow[SybaseCatalogColumn] != System.DBNull.Value);
				if(valueOk) {
					bool exists = false;
					foreach(DataRowEx destCatalogRow in destTable.Rows) {
						// object.Equals compares the boxed values, so the match is exact and
						// case-sensitive for strings.
						exists = object.Equals(destCatalogRow["CATALOG_NAME"], sourceRow[SybaseCatalogColumn]);
						if(exists) {
							break;
						}
					}
					if(!exists) {
						DataRowEx destRow = destTable.NewRow();
						destTable.Rows.Add(destRow);
						destRow["CATALOG_NAME"] = sourceRow[SybaseCatalogColumn];
					}
				}
			}
		}

		/// <summary>
		/// Requires TABLE_CAT to exist and to be typed string before any row is read.
		/// </summary>
		private bool CheckSourceTable(DataTable sourceTable) {
			return sourceTable.Columns.Contains(SybaseCatalogColumn)
				&& sourceTable.Columns[SybaseCatalogColumn].DataType == typeof(string);
		}
		#endregion
	}
}
