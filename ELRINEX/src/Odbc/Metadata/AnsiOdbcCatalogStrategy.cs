/*
 * Reports catalogs for an ODBC source by listing just the provider's current database. The name
 * and the open-state check both come from the provider, not from the connection passed to the base
 * class.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	// Concrete Strategy pattern.
	// Возвращает текущую базу данных провайдера как единственный каталог.
	internal class AnsiOdbcCatalogStrategy : CatalogsStrategy
	{
		private OdbcElrinexProvider provider;

		public OdbcElrinexProvider Provider
		{
			get { return provider; }
		}

		public AnsiOdbcCatalogStrategy(OdbcElrinexProvider provider, OdbcConnection connection) : base(connection)
		{
			if (provider == null)
				throw new ArgumentNullException("provider");
			this.provider = provider;
		}

		public override DataTableEx GetCatalogs()
		{
			// When the provider is not open this throws rather than returning an empty table.
			if (provider.State != ConnectionState.Open)
				throw new InvalidOperationException();

			// The result holds exactly one row per call.
			DataTableEx result = DataTablesTemplates.CreateCatalogs();
			DataRowEx newRow = result.NewRow();
			newRow["CATALOG_NAME"] = provider.Database;
			result.Rows.Add(newRow);
			return result;
		}
	}
}
