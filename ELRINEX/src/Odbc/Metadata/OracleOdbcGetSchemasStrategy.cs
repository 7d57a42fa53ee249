/*
 * Builds the schema list for an Oracle source reached over ODBC. It runs a fixed query through the
 * provider context and loads the result into a scratch table. Each row with a non-null schema name
 * then becomes one row of a table shaped by DataTablesTemplates.CreateSchemes. Context must be
 * assigned and open before GetSchemes is called.
 */
using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for OracleOdbcGetSchemasStrategy.
	/// </summary>
	class OracleOdbcGetSchemasStrategy : IOdbcGetSchemasStrategy
	{
		OdbcConnection connection;
		OdbcElrinexProvider context;

		public OracleOdbcGetSchemasStrategy()
		{
		}

		public OdbcConnection Connection
		{
			get
			{
				return this.connection;
			}
			set
			{
				this.connection = value;
			}
		}

		public OdbcElrinexProvider Context
		{
			get
			{
				return this.context;
			}
			set
			{
				this.context = value;
			}
		}

		public DataTableEx GetSchemes()
		{
			// Checks the provider context's state, not the Connection property, before any command
			// is created.
			if (context.State != ConnectionState.Open)
				throw new InvalidOperationException("Connection state is " + context.State.ToString());

			DataTableEx schemes = DataTablesTemplates.CreateSchemes();
            ElrinexCommand cmd = context.CreateCommand();
            ElrinexDataReader reader = null;
            DataTableEx enumeration = null;
            DataRowEx row;
            
            
            try
            {
                cmd.CommandText = OdbcColumnsNames.ORACLE_SCHEMES_QUERY;
                cmd.CommandType = CommandType.Text;
                reader = cmd.ExecuteReader();
                try
                {
                    enumeration = new DataTableEx();

                    reader.FillTableData(enumeration);

                    foreach (DataRowEx r in enumeration.Rows)
                    {
                        // Rows whose schema name is DBNull are skipped and never reach the result.
                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.ORACLE_SCHMA_NAME]))
                        {
                            row = schemes.NewRow();
                            row["SCHEMA_NAME"] = r[OdbcColumnsNames.ORACLE_SCHMA_NAME];
                            // The query result supplies only a name, so that same value fills the
                            // owner column.
                            row["SCHEMA_OWNER"] = r[OdbcColumnsNames.ORACLE_SCHMA_NAME];
                            schemes.Rows.Add(row);
                        }
                    }
                }
                finally
                {
                    // The reader is closed in the inner finally so it is released even when
                    // FillTableData throws; the outer catch then logs the error.
                    reader.Close();
                    reader.Dispose();
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, and the method returns whatever rows were
                // added before the failure.
                Logger.WriteError(0, e);
            }
            finally
            {
                cmd.Dispose();
            }

			return schemes;
		}
	}
}
