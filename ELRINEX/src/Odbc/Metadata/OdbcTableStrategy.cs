/*
 * Base for table-listing strategies. It keeps a required provider, an optional ODBC connection and
 * two flags that subclasses read to decide whether views and system views join the list. Both
 * flags start false, so a subclass that honours them lists no views until a caller sets them
 * before GetTables.
 */
using System;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	// Strategy pattern.
	// Объявляет общий интерфейс для поиска списка таблиц в источнике
	// данных.
	internal abstract class OdbcTableStrategy 
	{	
		private OdbcConnection connection;
		private OdbcElrinexProvider provider;
		private bool showViews;
		private bool showSystemViews;

		public abstract DataTableEx GetTables(string catalog, string schema);

		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}
		
		public OdbcElrinexProvider Provider
		{
			get { return provider; }
			set { provider = value; }
		}

		public bool ShowViews
		{
			get { return showViews; }
			set { showViews = value; }
		}

		public bool ShowSystemViews
		{
			get { return showSystemViews; }
			set { showSystemViews = value; }
		}

		protected OdbcTableStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
		{
			if (provider == null)
				throw new ArgumentNullException("provider");
			this.connection = connection;
			this.provider = provider;
			showSystemViews = false;
			showViews = false;
		}
	}
}
