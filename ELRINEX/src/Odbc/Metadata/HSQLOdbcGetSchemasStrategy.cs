/*
 * Reads the HSQLDB schema list by querying INFORMATION_SCHEMA.SCHEMATA over the ODBC connection.
 * The results are loaded into a DataTable and copied into the standard schema template. A closed
 * provider causes InvalidOperationException. Any later failure is logged, and whatever has been
 * copied so far is returned. FillSchemas copies only rows that have both a catalog name and a
 * schema name, and only when all three source columns are typed as string.
 */
using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.Common;


namespace ELRINEX.Odbc.Metadata {
	/// <summary>
	/// Взвращает схемы HSQLDB.
	/// </summary>
	internal class HSQLOdbcGetSchemasStrategy : IOdbcGetSchemasStrategy {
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
		/// <exception cref="InvalidOperationException">Закрытое соединение.</exception>
		/// <remarks>
		/// <para>
		/// Метод не выбрасывает исключения, но может возвращать таблицы, пустые или не заполнены некоторыми метаданными,
		/// которые можно было получить.
		/// </para>
		/// </remarks>
		public DataTableEx GetSchemes() {
			// The open check is done on Context, not Connection, so both must be set before the
			// call.
			if(context.State != ConnectionState.Open) {
				throw new InvalidOperationException();
			}

			DataTable table;
			// Created before the try block so the catch can return the same, possibly partly
			// filled, table.
			DataTableEx result = DataTablesTemplates.CreateSchemes();
			try {
				table = new DataTable();
				// Locking the shared connection serializes this query with other code that locks
				// the same object.
				lock(Connection) {
					using(OdbcCommand command = Connection.CreateCommand()) {
						command.CommandText = "SELECT CATALOG_NAME, SCHEMA_NAME, SCHEMA_OWNER FROM " +
							"INFORMATION_SCHEMA.SCHEMATA";
						command.CommandType = CommandType.Text;
						using(OdbcDataReader reader = command.ExecuteReader()) {
							table.Load(reader);
						}
					}
				}
				FillSchemas(table, result);
				return result;
			} catch(Exception exc) {
				// Errors from the query or from copying are swallowed; the caller cannot tell an
				// empty result from a failure.
				Logger.WriteError(0, exc);
				return result;
			}
		}
		
		/// <summary>
		/// Returns without adding rows when the source table fails validation, so a driver that
		/// reports any column with a non-string type gives an empty result.
		/// </summary>
		private void FillSchemas(DataTable sourceTable, DataTableEx destTable) {
			if(destTable == null) {
				return;
			}
			if(!this.ValidateSS(sourceTable)) {
				return;
			}
			foreach(DataRow source in sourceTable.Rows) {
				if(this.ValidateSSR(source)) {
					// The row is added first and then filled; its columns are set in place.
					DataRowEx destination = destTable.NewRow();
					destTable.Rows.Add(destination);
					destination["CATALOG_NAME"] = source["CATALOG_NAME"];
					destination["SCHEMA_NAME"] = source["SCHEMA_NAME"];
					destination["SCHEMA_OWNER"] = source["SCHEMA_OWNER"];
				}
			}
		}

		/// <summary>
		/// SCHEMA_OWNER may be DBNull; only the catalog and schema name are required.
		/// </summary>
		private bool ValidateSSR(DataRow sourceRow) {
			return sourceRow != null && !System.DBNull.Value.Equals(sourceRow["CATALOG_NAME"])
				&& !System.DBNull.Value.Equals(sourceRow["SCHEMA_NAME"]);
		}

		private bool ValidateSS(DataTable sourceTable) {
			return sourceTable != null && sourceTable.Columns.Contains("CATALOG_NAME")
				&& sourceTable.Columns["CATALOG_NAME"].DataType.Equals(typeof(string))
				&& sourceTable.Columns.Contains("SCHEMA_NAME")
				&& sourceTable.Columns["SCHEMA_NAME"].DataType.Equals(typeof(string))
				&& sourceTable.Columns.Contains("SCHEMA_OWNER")
				&& sourceTable.Columns["SCHEMA_OWNER"].DataType.Equals(typeof(string));
		}
		#endregion
	}
}
