/*
 * Base for schema-listing strategies. It holds the provider and the OLE DB connection, both
 * required to be non-null at construction, and leaves GetSchemes and DbSupportSchemes to each back
 * end.
 */
using System;
using System.Data.OleDb;


namespace ELRINEX.OleDb.Metadata
{
	internal abstract class OleDbSchemaStrategy
	{
		private CommonOleDbElrinexProvider provider;

		private OleDbConnection connection;
		
		public abstract DataTableEx GetSchemes();
		public abstract bool DbSupportSchemes();
		
		public CommonOleDbElrinexProvider  Provider
		{
			get
			{
				return provider;
			}
		}

		public OleDbConnection Connection
		{
			get
			{
				return connection;
			}
		}

		/// <summary>
		/// Throws ArgumentNullException naming the null argument, checking provider before
		/// connection.
		/// </summary>
		public OleDbSchemaStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
		{
			if(provider == null)
			{
				throw new System.ArgumentNullException("provider");
			}
			if(connection == null)
			{
				throw new System.ArgumentNullException("connection");
			}

			this.provider   = provider;
			this.connection = connection;
		}
	}
}
