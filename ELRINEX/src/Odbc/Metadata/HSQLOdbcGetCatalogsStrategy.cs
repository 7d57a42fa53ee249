/*
 * Lists HyperSQL catalogs as a DataTableEx built from the catalogs template. GetCatalogs runs a
 * distinct-catalog query over INFORMATION_SCHEMA.SCHEMATA on Connection, loads the reader into a
 * plain DataTable, and FillCatalogs copies each non-null CATALOG_NAME into the result. Both
 * Context and Connection must be set before the call: the open-state check reads Context, while
 * the query runs on Connection.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// HyperSQL (HSQLDB) catalogs metadata strategy.
	/// </summary>
	class HSQLOdbcGetCatalogsStrategy : IOdbcGetCatalogsStrategy
	{
		// Fields
		OdbcConnection connection;
		OdbcElrinexProvider context;

		// Properties
		/// <summary>
		/// Gets or sets the connection.
		/// </summary>
		/// <value>The connection.</value>
		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}
		/// <summary>
		/// Gets or sets the context.
		/// </summary>
		/// <value>The context.</value>
		public OdbcElrinexProvider Context
		{
			get { return context; }
			set { context = value; }
		}

		/// <summary>
		/// Gets the catalogs.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="System.InvalidOperationException"></exception>
		public DataTableEx GetCatalogs()
		{
			// Because the check reads Context, a null Context fails here with
			// NullReferenceException rather than InvalidOperationException.
			if (context.State != ConnectionState.Open)
			{
				throw new InvalidOperationException();
			}

			DataTableEx resultTable = DataTablesTemplates.CreateCatalogs();

			try
			{
				DataTable infoTable = new DataTable();
				// Locking the shared connection object keeps this command from running alongside
				// other code that locks the same instance.
				lock (Connection)
				{
					using (OdbcCommand command = Connection.CreateCommand())
					{
						command.CommandText = "SELECT DISTINCT CATALOG_NAME FROM INFORMATION_SCHEMA.SCHEMATA";
						command.CommandType = CommandType.Text;
						using (OdbcDataReader reader = command.ExecuteReader())
						{
							infoTable.Load(reader);
						}
					}
				}
				FillCatalogs(infoTable, resultTable);

				return resultTable;
			}
			catch (Exception ex)
			{
				// Any failure in the query or the fill is logged and the table is returned as it
				// stands, so callers get an empty or partly filled table instead of an exception.
				Logger.WriteError(0, ex);
				return resultTable;
			}
		}
		private void FillCatalogs(System.Data.DataTable sourceTable, DataTableEx destTable)
		{
			if (destTable == null)
			{
				return;
			}

			// A missing CATALOG_NAME column, or one that is not a string, leaves the result empty.
			bool valid = ValidateSC(sourceTable);

			if (!valid)
			{
				return;
			}
			foreach (System.Data.DataRow row in sourceTable.Rows)
			{
				// Rows whose CATALOG_NAME is DBNull are skipped, and the loop goes on with the
				// next row.
				valid = ValidateSCR(row);
				if (valid)
				{
					DataRowEx newRow = destTable.NewRow();
					destTable.Rows.Add(newRow);
					newRow["CATALOG_NAME"] = row["CATALOG_NAME"];
				}
			}
		}

		private bool ValidateSCR(System.Data.DataRow sourceRow)
		{
			return sourceRow != null && !sourceRow.IsNull("CATALOG_NAME");
		}

		private bool ValidateSC(System.Data.DataTable sourceTable)
		{
			return sourceTable != null
				&& sourceTable.Columns.Contains("CATALOG_NAME")
				&& sourceTable.Columns["CATALOG_NAME"].DataType.Equals(typeof(System.String));
		}
	}
}
