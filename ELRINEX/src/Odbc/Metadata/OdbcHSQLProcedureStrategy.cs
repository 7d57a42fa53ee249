/*
 * Lists stored routines by running the text query that HyperSQLQueries.GetProceduresQueryP builds
 * from catalog and schema, then maps the routine columns of the result into the shared procedures
 * template. GetProcedures loads the whole result into a buffer while holding a lock on the
 * connection. FillProcedures then copies only the rows that pass ValidateST and ValidateSR.
 * Failures after the open-state check are logged, and the call returns whatever rows were already
 * copied.
 */
using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata
{
	class OdbcHSQLProcedureStrategy: OdbcProceduresStrategy
	{
		OdbcConnection connection;
		
		/// <summary>
		/// A null connection throws ArgumentNullException before anything is stored.
		/// </summary>
		public OdbcHSQLProcedureStrategy (OdbcElrinexProvider provider, OdbcConnection connection): base(provider)
		{
			if (connection == null)
		    {
		        throw new ArgumentNullException("Parameter connection is null.");
		    }	
		    this.connection = connection;
		}
		
		public override DataTableEx GetProcedures(string catalog, string schema)
    	{
    		// This check sits outside the try, so its InvalidOperationException reaches the caller
    		// instead of being logged.
    		if (Provider.State != ConnectionState.Open)
		    {
		        throw new System.InvalidOperationException();
		    }
		    
		    DataTableEx resultTable = DataTablesTemplates.CreateProcedures();
		    
		    try
			{
				System.Data.DataTable buffer = new System.Data.DataTable();
				
			    // Locking on the connection object serialises running the command and reading its
			    // result with any other code that locks the same connection.
			    lock (connection)
				{
					using (System.Data.Odbc.OdbcCommand command = connection.CreateCommand())
				    {
				        command.CommandText = HyperSQLQueries.GetProceduresQueryP(catalog, schema);
			    		command.CommandType = System.Data.CommandType.Text;
				
				    	using (System.Data.Odbc.OdbcDataReader reader = command.ExecuteReader())
				    		buffer.Load(reader);
				    }
				}

			   	// Runs after the lock is released, since it reads only the buffered copy.
			   	FillProcedures(buffer, resultTable);
			    return resultTable;
			}
			catch (System.Exception ex)
			{
				Logger.WriteError(LogMessage.ERROR_GetMetadata, ex);
				return resultTable;
			}
    	}
    	
    	private void FillProcedures(System.Data.DataTable sourceTable, DataTableEx destTable)
    	{
    		if (destTable == null)
			    return;
			if (!ValidateST(sourceTable))
			    return;
			
			DataRowEx newRow;
			
			foreach (System.Data.DataRow curSourceRow in sourceTable.Rows)
			{
				if (ValidateSR(curSourceRow) == true)
				{
					newRow = destTable.NewRow();
					newRow["CATALOG_NAME"] = curSourceRow["ROUTINE_CATALOG"];
					newRow["SCHEMA_NAME"] = curSourceRow["ROUTINE_SCHEMA"];
					newRow["PROCEDURE_NAME"] = curSourceRow["ROUTINE_NAME"];
					newRow["PROCEDURE_TYPE"] = curSourceRow["ROUTINE_TYPE"];
					destTable.Rows.Add(newRow);
				}
			}
    	}
    	
    	/// <summary>
    	/// A row with DBNull in any of the four ROUTINE fields is skipped.
    	/// </summary>
    	private bool ValidateSR(System.Data.DataRow sourceRow) 
    	{
			return sourceRow != null && 
			!System.DBNull.Value.Equals(sourceRow["ROUTINE_CATALOG"]) &&
			!System.DBNull.Value.Equals(sourceRow["ROUTINE_SCHEMA"]) &&
			!System.DBNull.Value.Equals(sourceRow["ROUTINE_NAME"]) &&
			!System.DBNull.Value.Equals(sourceRow["ROUTINE_TYPE"]);
    	}
    	
    	/// <summary>
    	/// All four ROUTINE columns must exist and be typed string; otherwise no row is copied and
    	/// the result stays empty.
    	/// </summary>
    	private bool ValidateST(System.Data.DataTable sourceTable)
    	{
			return sourceTable != null &&
			sourceTable.Columns.Contains("ROUTINE_CATALOG") &&
			sourceTable.Columns.Contains("ROUTINE_SCHEMA") &&
			sourceTable.Columns.Contains("ROUTINE_NAME") &&
			sourceTable.Columns.Contains("ROUTINE_TYPE") &&
			sourceTable.Columns["ROUTINE_CATALOG"].DataType.Equals(typeof(string)) &&
			sourceTable.Columns["ROUTINE_SCHEMA"].DataType.Equals(typeof(string)) &&
			sourceTable.Columns["ROUTINE_NAME"].DataType.Equals(typeof(string)) &&
			sourceTable.Columns["ROUTINE_TYPE"].DataType.Equals(typeof(string));
    	}
	}
}
