/*
 * Lists schemas by running a query against INFORMATION_SCHEMA.SCHEMATA over the ODBC connection.
 * The reader is loaded into a DataTable, and the catalog, the schema and the optional owner of
 * each row are copied into the schemes template.
 */
using ELRINEX.Odbc;
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Реализация поиска схемы для MS SQL
	/// </summary>
	class SchemaStrategyMsSQL : OdbcSchemaStrategy
	{
		private const string SchemaSQL = "select * from INFORMATION_SCHEMA.SCHEMATA";
		private const string CatalogName = "CATALOG_NAME";
		private const string SchemaName = "SCHEMA_NAME";
		private const string Owner = "SCHEMA_OWNER";

		/// <summary>
		/// Конструктор экземпляра
		/// </summary>
		public SchemaStrategyMsSQL(OdbcElrinexProvider provider, OdbcConnection connection)
			: base(provider, connection)
		{ }

		/// <summary>
		/// Получить схему
		/// </summary>
		/// <returns>экземпляр таблицы схемы</returns>
		public override DataTableEx GetSchemes()
		{
			DataTableEx result = DataTablesTemplates.CreateSchemes();
			// Unlike the column and key strategies, a missing or closed connection is not an error
			// here; the empty template is returned.
			if ((Connection == null) || (Connection.State != System.Data.ConnectionState.Open)) return result;
			try
			{
				using (OdbcCommand cmdSchemaSQL = Connection.CreateCommand())
				{
					cmdSchemaSQL.CommandText = SchemaSQL;
					cmdSchemaSQL.CommandType = CommandType.Text;
					using (OdbcDataReader rdrSchemaSQL = cmdSchemaSQL.ExecuteReader())
					{
						ParseSchemes(result, rdrSchemaSQL);
					}
				}
			}
			catch (Exception)
			{
				// Clearing drops rows added before a failure in the command or the reader, so such
				// failures give an empty result.
				result.Clear();
			}
			return result;
		}

		/// <summary>
		/// Парсинг объектов схемы
		/// </summary>
		/// <param name="result">результирующая запись</param>
		/// <param name="reader">читатель результатов интегратора</param>
		private void ParseSchemes(DataTableEx result, OdbcDataReader reader)
		{
			if (result == null) return;
			if (reader == null) return;
			// Exceptions here are swallowed, so rows added before one stay in the result and
			// GetSchemes does not clear them.
			try
			{
				System.Data.DataTable buffer = new System.Data.DataTable();
				// Buffering lets the required columns be checked by name before any row is copied.
				buffer.Load(reader);
				bool isStructureExists = (buffer.Columns.Contains(CatalogName)) && (buffer.Columns.Contains(SchemaName));
				if (!isStructureExists) return;
				bool isRowExists;
				foreach (DataRow row in buffer.Rows)
				{
					// Rows missing a catalog or schema name are skipped; the owner is copied only
					// when its column exists and holds a value.
					isRowExists = (!DBNull.Value.Equals(row[CatalogName])) && (!DBNull.Value.Equals(row[SchemaName]));
					if (!isRowExists) continue;
					DataRowEx rowEx = result.NewRow();
					string catalog = (string)row[CatalogName];
					string schema = (string)row[SchemaName];
					rowEx[CatalogName] = catalog;
					rowEx[SchemaName] = schema;
					if ((buffer.Columns.Contains(Owner)) && (!DBNull.Value.Equals(row[Owner]))) rowEx[Owner] = row[Owner];
					result.Rows.Add(rowEx);
				}
			}
			catch (Exception ex)
			{ }
		}
	}
}
