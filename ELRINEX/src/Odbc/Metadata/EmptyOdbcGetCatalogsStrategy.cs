/*
 * Catalog strategy that never queries its source: GetCatalogs returns a new table from
 * DataTablesTemplates.CreateCatalogs without adding rows. The Connection and Context properties
 * are stored but not read by this class.
 */
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for EmptyOdbcGetCatalogsStrategy.
	/// </summary>
	internal class EmptyOdbcGetCatalogsStrategy : IOdbcGetCatalogsStrategy
	{
		#region " fields "
		private OdbcConnection connection;
		private OdbcElrinexProvider context;
		#endregion

		#region " properties "
		
		public OdbcConnection Connection
		{
			get {return this.connection;}
			set {this.connection = value;}
		}

		public OdbcElrinexProvider Context
		{
			get {return this.context;}
			set {this.context = value;}
		}
		#endregion

		#region " do area "

		public DataTableEx GetCatalogs()
		{
			return DataTablesTemplates.CreateCatalogs();
		}
		#endregion
	}
}
