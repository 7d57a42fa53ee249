/*
 * Base for catalog-listing strategies: it holds the ODBC connection given at construction, which
 * subclasses read through Connection, plus a settable Context provider; each subclass supplies
 * GetCatalogs.
 */
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	// Strategy pattern.
	// Объявляет общий интерфейс для запроса списка каталогов.
	internal abstract class CatalogsStrategy : IOdbcGetCatalogsStrategy
	{
		private OdbcConnection connection;

	    public abstract DataTableEx GetCatalogs();

		public OdbcElrinexProvider Context { get; set; }

		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected CatalogsStrategy(OdbcConnection connection)
		{
            this.connection = connection;
		}
	}
}
