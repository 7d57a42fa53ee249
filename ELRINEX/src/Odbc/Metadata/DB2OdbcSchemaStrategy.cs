/*
 * Lists DB2 schemas by running a fixed query through the provider's own command and reader, then
 * copying each row into the schema template with the provider's database as catalog. A failure
 * while executing or reading returns an empty template, and once the reader is opened it is closed
 * in every case. Trailing spaces are trimmed from the catalog and schema names.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for DB2OdbcSchemaStrategy.
	/// </summary>
	internal class DB2OdbcSchemaStrategy : OdbcSchemaStrategy
	{
		/// <summary>
		/// 	<para>Constructor</para>
		/// </summary>
		public DB2OdbcSchemaStrategy(OdbcElrinexProvider provider, OdbcConnection connection) : base (provider, connection)
		{
		}

		/// <summary>
		/// 	<para>Gets a list of all the schemas in data source</para>
		/// </summary>
		public override DataTableEx GetSchemes()
		{
			if (Provider == null || Provider.State != ConnectionState.Open)
				throw new InvalidOperationException();
			ElrinexCommand command = Provider.CreateCommand();
			command.CommandText = OdbcColumnsNames.DB2_SCHEMES_QUERY;
			command.CommandType = System.Data.CommandType.Text;
			IElrinexDataReader reader = null;
			DataTableEx buffer = new DataTableEx();
			try
			{
				reader = command.ExecuteReader();
				reader.FillTableData(buffer);
			}
			catch(Exception e)
			{
				return DataTablesTemplates.CreateSchemes();
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
			DataTableEx result = DataTablesTemplates.CreateSchemes();
			// Buffer rows are converted only after the reader has been closed in the finally
			// block.
			foreach( DataRowEx row in buffer.Rows)
			{
				DataRowEx newRow = result.NewRow();
				newRow["CATALOG_NAME"] = RemoveSpace(Provider.Database);
				newRow["SCHEMA_NAME"] =  RemoveSpace((string) row[OdbcColumnsNames.DB2_SCHMA_NAME]);
				newRow["SCHEMA_OWNER"] = row[OdbcColumnsNames.DB_SCHEMA_OWNER];
				result.Rows.Add(newRow);
			}
			return result;
		}


		private string RemoveSpace(string id)
		{
			// Only trailing spaces are removed: "SALES   " becomes "SALES", while leading spaces
			// stay.
			return id.TrimEnd(' ');
		}
	}
}
