/*
 * Wraps an ODBC data reader for DB2 and changes one behaviour of the base reader: if building the
 * schema table raises ArgumentException, an empty column-template table is returned instead of the
 * error.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc
{
	/// <summary>
	/// Summary description for Db2OdbcElrinexDataReader.
	/// </summary>
	internal class Db2OdbcElrinexDataReader : OdbcElrinexDataReader
	{
		public Db2OdbcElrinexDataReader(OdbcElrinexProvider provider, OdbcDataReader reader,
			DataTable types)
			: base(provider, reader, types)
		{}
		public override DataTableEx GetSchemaTable()
		{
			try
			{
				return base.GetSchemaTable();
			}
			catch(System.ArgumentException e)
			{
				return DataTablesTemplates.CreateColumns();
			}
		}
	}
}
