/*
 * Lists schemas by running a fixed schema query through a provider command and mapping each result
 * row into the schemes template, with the current database name as the catalog.
 */
using System;
using System.Data;

namespace ELRINEX.OleDb.Metadata
{
	internal class DB2OleDbSchemaStrategy : OleDbSchemaStrategy
	{
		public DB2OleDbSchemaStrategy(CommonOleDbElrinexProvider provider, System.Data.OleDb.OleDbConnection connection) : base(provider, connection)
		{
		}

		/// <summary>
		/// Throws unless the provider is open. A failing query returns an empty template, and the
		/// reader is closed either way. Rows are mapped after the reader closes, so errors during
		/// mapping reach the caller.
		/// </summary>
		public override DataTableEx GetSchemes()
		{
			if(Provider.State != ConnectionState.Open)
			{
				throw new System.InvalidOperationException();
			}
			
			ElrinexCommand elrinexCommand     = Provider.CreateCommand();
			elrinexCommand.CommandText     = OleDbConst.DB2_SCHEMES_QUERY;
			elrinexCommand.CommandType     = CommandType.Text;
			
			IElrinexDataReader reader = null;
			DataTableEx buffer = new DataTableEx();
			try
			{
				reader = elrinexCommand.ExecuteReader();
				reader.FillTableData(buffer);
			}
			catch(Exception)
			{
				return DataTablesTemplates.CreateSchemes();
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
			
			
			DataTableEx dtSchemes = DataTablesTemplates.CreateSchemes();

			foreach(DataRowEx row  in buffer.Rows)
			{
				DataRowEx destination = dtSchemes.NewRow();
				destination["CATALOG_NAME"] = RemoveSpace(Provider.Database);
				destination["SCHEMA_NAME"] = RemoveSpace((string)row[OleDbConst.DB2_SCHMA_NAME]);
				destination["SCHEMA_OWNER"] = row[OleDbConst.DB2_SCHEMA_OWNER];
				dtSchemes.Rows.Add(destination);
			}
			return dtSchemes;
		}
		
		/// <summary>
		/// Trims trailing spaces only, so "SALES   " becomes "SALES" while leading spaces stay.
		/// </summary>
		private string RemoveSpace(string id)
		{
			return id.TrimEnd(' ');
		}

		public override bool DbSupportSchemes()
		{
			return true;
		}

	}
}
