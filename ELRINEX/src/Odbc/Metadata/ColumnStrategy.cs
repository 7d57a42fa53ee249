/*
 * Base for column-listing strategies over an ODBC connection, with GetColumns for a catalog,
 * schema and table left to subclasses. The optional data-type strategy is set by the second
 * constructor or the property and stays null after the first constructor, so subclasses check it
 * before use.
 */
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for ColumnStrategy.
	/// </summary>
	internal abstract class ColumnStrategy
	{
		private OdbcConnection connection;
		private OdbcDataTypeStrategy dataTypeStrategy;

		public abstract DataTableEx GetColumns(string catalog, string schema, string table);
		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public OdbcDataTypeStrategy DataTypeStrategy
		{
			get { return dataTypeStrategy; }
			set { dataTypeStrategy = value; }
		}

		protected ColumnStrategy(OdbcConnection connection)
		{
			this.connection = connection;
		}
		
		protected ColumnStrategy(OdbcConnection connection,
				OdbcDataTypeStrategy dataTypeStrategy)
		{
			this.connection = connection;
			this.dataTypeStrategy = dataTypeStrategy;
		}
	}
}
