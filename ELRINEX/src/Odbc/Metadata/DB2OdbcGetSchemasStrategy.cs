/*
 * Lists DB2 schemas by running a fixed query through the open provider context, copying the reader
 * into a buffer table and then mapping each buffered row into the standard schema template. If the
 * query or the read throws, the error is logged and an empty template is returned, so callers get
 * the expected columns either way. Every row takes its catalog name from the provider's current
 * database. Connection is stored but this path uses only Context.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class DB2OdbcGetSchemasStrategy : IOdbcGetSchemasStrategy
	{
		#region IOdbcGetSchemeStrategy Members

		private OdbcConnection connection;
		private OdbcElrinexProvider context;
		public OdbcConnection Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}
		public OdbcElrinexProvider Context
		{
			get
			{
				return context;
			}
			set
			{
				context = value;
			}
		}

		public DataTableEx  GetSchemes()
		{
			if 
				(
				context == null ||
				context.State != ConnectionState.Open
				)
				throw new System.InvalidOperationException();

			ElrinexCommand command = context.CreateCommand();
			command.CommandText = OdbcColumnsNames.DB2_SCHEMES_QUERY;
			command.CommandType = CommandType.Text;
			IElrinexDataReader dataReader = null;
			
			DataTableEx buffer = new DataTableEx();
			try
			{
				dataReader = command.ExecuteReader();
				dataReader.FillTableData(buffer);
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				// The early return still runs the finally block, so the reader is closed on
				// failure too.
				return DataTablesTemplates.CreateSchemes();
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
			}

			DataTableEx schemes = DataTablesTemplates.CreateSchemes();
			foreach (DataRowEx row in buffer.Rows)
			{
				DataRowEx newRow = schemes.NewRow();
				newRow["CATALOG_NAME"] = RemoveSpace(context.Database);
				// The cast requires a string, so a DBNull schema name throws out of this method.
				newRow["SCHEMA_NAME"] = RemoveSpace((string)row[OdbcColumnsNames.DB2_SCHMA_NAME]);
				newRow["SCHEMA_OWNER"] = row[OdbcColumnsNames.DB_SCHEMA_OWNER];
				schemes.Rows.Add(newRow);
			}
			return schemes;
		}

		#endregion

		/// <summary>
		/// Remove space
		/// </summary>
		/// <param name="id">string.</param>
		/// <returns>string.</returns>
		private string RemoveSpace(string id)
		{
			// Only trailing blanks go, so "ADMIN   " becomes "ADMIN", while leading blanks and
			// tabs stay; a null id throws.
			string result = id;
			return result.TrimEnd(' ');
		}
	}

}
