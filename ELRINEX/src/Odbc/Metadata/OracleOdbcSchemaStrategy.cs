/*
 * Lists database schemas by running a fixed schema query through a provider command. Each non-null
 * schema name is copied into both SCHEMA_NAME and SCHEMA_OWNER.
 */
using System;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	internal class OracleOdbcSchemaStrategy:OdbcSchemaStrategy
	{
		public OracleOdbcSchemaStrategy(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection) : base(provider, connection)
		{
		}

		/// <summary>
		/// Throws unless the provider is open. Any exception during the query or the copy is
		/// swallowed, and the table is returned with whatever rows were added before it. The reader
		/// is closed and disposed before the command is disposed.
		/// </summary>
		public override DataTableEx GetSchemes()
		{
			if(Provider.State != ELRINEX.ConnectionState.Open)
			{
				throw new System.InvalidOperationException("Connection state is " + Provider.State);
			}
			DataTableEx dtSchemes = DataTablesTemplates.CreateSchemes();

			ElrinexCommand elrinexCommand = Provider.CreateCommand();
			try
			{
				elrinexCommand.CommandText = OdbcColumnsNames.ORACLE_SCHEMES_QUERY;
				elrinexCommand.CommandType = CommandType.Text;
				
				
				ELRINEX.Common.ElrinexDataReader reader = elrinexCommand.ExecuteReader();
				
				
				try
				{
					DataTableEx buffer = new DataTableEx();
					reader.FillTableData(buffer);
					
					foreach(DataRowEx row  in buffer.Rows)
					{
						if(!System.DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_SCHMA_NAME]))
						{
							DataRowEx destination = dtSchemes.NewRow();
							
							destination["SCHEMA_NAME"] = row[OdbcColumnsNames.ORACLE_SCHMA_NAME];
							destination["SCHEMA_OWNER"] = row[OdbcColumnsNames.ORACLE_SCHMA_NAME];
							
							dtSchemes.Rows.Add(destination);
						}
					}
				}
				finally
				{
					reader.Close();
					reader.Dispose();
				}

			}
			catch(Exception)
			{
				return dtSchemes;
			}
			finally
			{
				elrinexCommand.Dispose();
			}
			
			return dtSchemes;
		}
	}
}
