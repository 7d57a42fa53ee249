/*
 * Builds the catalog list for an ODBC provider that exposes only its current database. When
 * UseCatalogs is set, the result has one row named after the provider's Database; otherwise it is
 * empty. Context must be open or InvalidOperationException is thrown.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class AnsiOdbcGetCatalogsStrategy : IOdbcGetCatalogsStrategy
	{
		#region Private fields
		private OdbcConnection connection;
		private OdbcElrinexProvider context;
		private bool useCatalogs;
		#endregion

		#region Class properties
		public bool UseCatalogs
		{
			get { return useCatalogs; }
			set { useCatalogs = value; }
		}


		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public OdbcElrinexProvider Context
		{
			get { return context; }
			set { context = value; }
		}
		#endregion

		#region Methods
		public DataTableEx GetCatalogs()
		{
			if (context.State != ConnectionState.Open)
				throw new InvalidOperationException();

			DataTableEx retVal = DataTablesTemplates.CreateCatalogs();
			// Example: with UseCatalogs false the caller gets the template table with zero rows.
			if (useCatalogs)
			{
				DataRowEx row = retVal.NewRow();
				row["CATALOG_NAME"] = context.Database;
				retVal.Rows.Add(row);
			}
			return retVal;
		}
		#endregion
	}
}
