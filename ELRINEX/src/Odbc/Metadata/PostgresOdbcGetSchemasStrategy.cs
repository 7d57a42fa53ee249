/*
 * Lists PostgreSQL schemas over ODBC. It runs a fixed query through the provider context, loads
 * every result row into a scratch table, and copies the catalog, schema and owner columns into a
 * CreateSchemes-shaped table. A query failure is logged and produces an empty schema table instead
 * of an exception.
 */
using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for PostgresOdbcGetSchemasStrategy.
	/// </summary>
	class PostgresOdbcGetSchemasStrategy : IOdbcGetSchemasStrategy
	{
		OdbcConnection connection;
		OdbcElrinexProvider context;

		public PostgresOdbcGetSchemasStrategy()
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
			// A missing context and a context that is not open are both rejected with the same
			// parameterless exception.
			if (context == null || context.State != ConnectionState.Open)
				throw new InvalidOperationException();

			ElrinexCommand cmd = context.CreateCommand();
			cmd.CommandText = OdbcColumnsNames.PG_GET_SCHEMATA_QUERY;
			cmd.CommandType = CommandType.Text;
			IElrinexDataReader reader = null;
			DataTableEx enumeration = new DataTableEx();

			try
			{
				reader = cmd.ExecuteReader();
				reader.FillTableData(enumeration);
			}
			catch (Exception e)
			{
				Logger.WriteError(0, e);
				// Returns a fresh empty template, so rows partly loaded before the failure are
				// discarded.
				return DataTablesTemplates.CreateSchemes();
			}
			finally
			{
				// The reader is null when ExecuteReader itself threw.
				if (reader != null)
					reader.Close();
			}

			DataTableEx schemes = DataTablesTemplates.CreateSchemes();
			DataRowEx row;

			// Every fetched row is copied unchanged, including rows whose fields are DBNull.
			foreach (DataRowEx r in enumeration.Rows)
			{
				row = schemes.NewRow();
				row["CATALOG_NAME"] = r[OdbcColumnsNames.PG_SCHEMA_CATALOG_NAME];
				row["SCHEMA_NAME"] = r[OdbcColumnsNames.PG_SCHEMA_SCHEMA_NAME];
				row["SCHEMA_OWNER"] = r[OdbcColumnsNames.PG_SCHEMA_OWNER_USER];
				
				schemes.Rows.Add(row);
			}

			return schemes;
		}
	}
}
