/*
 * Base for schema-listing strategies: stores a required provider, rejecting null, and an optional
 * ODBC connection. Both stay settable afterward, so the null check holds only at construction.
 * Subclasses implement GetSchemes.
 */
using System;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for OdbcSchemaStrategy.
	/// </summary>
	internal abstract class OdbcSchemaStrategy
	{
		private OdbcConnection connection;
		private OdbcElrinexProvider provider;
		public abstract DataTableEx GetSchemes();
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
		protected OdbcSchemaStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
		{
			if (provider == null)
				throw new ArgumentNullException("provider");
			this.connection = connection;
			this.provider = provider;
		}
	}
}
