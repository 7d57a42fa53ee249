using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for ForeignKeyStrategy.
	/// </summary>
	internal abstract class ForeignKeyStrategy
	{
		private OdbcConnection connection;

		public abstract DataTableEx GetForeignKeys(string catalog, string schema, string table);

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
