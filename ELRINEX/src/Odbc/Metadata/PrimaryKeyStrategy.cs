/*
 * Base for primary-key strategies: keeps a settable ODBC connection from construction and leaves
 * GetPrimaryKeys for a catalog, schema and table to subclasses.
 */
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for PrimaryKeyStrategy.
	/// </summary>
	internal abstract class PrimaryKeyStrategy
	{
		private OdbcConnection connection;

		public abstract DataTableEx GetPrimaryKeys(string catalog, string schema, string table);

		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected PrimaryKeyStrategy(OdbcConnection connection)
		{
			this.connection = connection;
		}
	}
}
