using System;
using System.Data;

namespace ELRINEX.OleDb.Metadata
{
	/// <summary>
	/// Стратегия получения схем SQL-сервера IBM DB2.
	/// </summary>
	internal class OleDbGetSchemasDb2 : OleDbGetMetadataStrategy
	{
		/// <summary>
		/// Создаёт новый экземпляр класса.
		/// </summary>
		public OleDbGetSchemasDb2() : base() { }

		/// <summary>
		/// Создаёт новый экземпляр класса.
		/// </summary>
		/// <param name="provider">Объект, предоставляющий методы получения метаданных БД.</param>
		public OleDbGetSchemasDb2(CommonOleDbElrinexProvider provider) {
			// The parameterless constructor leaves OleDbProvider unset, so GetMetadata throws
			// until it is assigned.
			OleDbProvider = provider;
		}

		public override DataTableEx GetMetadata(string[] restrictions) {
			if (OleDbProvider == null) {
				throw new InvalidOperationException();
			}
			if (OleDbProvider.State != ConnectionState.Open) {
				throw new InvalidOperationException();
			}

			var cmd = OleDbProvider.CreateCommand();
			cmd.CommandText = OleDbConst.DB2_SCHEMES_QUERY;
			cmd.CommandType = CommandType.Text;

			IElrinexDataReader reader = null;
			var rawTable = new DataTableEx();
			try {
				// On any error the reader is closed by the finally block and an empty schemes
				// table is returned.
				reader = cmd.ExecuteReader();
				reader.FillTableData(rawTable);
			} catch (Exception ex) {
				Logger.WriteError(0, ex);
				return DataTablesTemplates.CreateSchemes();
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}

			var table = DataTablesTemplates.CreateSchemes();

			foreach (DataRowEx row in rawTable.Rows) {
				var newRow = table.NewRow();
				// The catalog is the connection's current database for every row, not a value from
				// the query.
				newRow["CATALOG_NAME"] = this.RemoveSpace(OleDbProvider.Database);
				// The cast throws if the schema name is DBNull; trailing spaces are cut because
				// the names come back padded.
				newRow["SCHEMA_NAME"] = this.RemoveSpace((string)row[OleDbConst.DB2_SCHMA_NAME]);
				newRow["SCHEMA_OWNER"] = row[OleDbConst.DB2_SCHEMA_OWNER];

				table.Rows.Add(newRow);
			}

			return table;
		}

		/// <summary>
		/// Корректирует имя, устраняя пробелы на конце.
		/// </summary>
		/// <param name="id">Имя объекта БД.</param>
		/// <returns>Скорректированное имя.</returns>
		private string RemoveSpace(string id) {
			// Only spaces are trimmed, and only at the end; a null id throws.
			return id.TrimEnd(' ');
		}
	}
}
