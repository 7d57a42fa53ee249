/*
 * Base for foreign-key strategies: it holds the ODBC connection passed to the public constructor,
 * exposes it along with a settable Context provider, and leaves GetForeignKeys for a catalog,
 * schema and table to subclasses.
 */
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for ForeignKeyStrategy.
	/// </summary>
	internal abstract class ForeignKeyStrategy : IOdbcGetForeignKeysStrategy
	{
		private OdbcConnection connection;

		public abstract DataTableEx GetForeignKeys(string catalog, string schema, string table);

		public OdbcElrinexProvider Context { get; set; }

		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public ForeignKeyStrategy(OdbcConnection connection)
		{
			this.connection = connection;
		}
	}
}
