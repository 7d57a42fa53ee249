using System;
using System.Linq;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// ODBC MySQL procedures metadata strategy.
	/// </summary>
	class OdbcMySqlProcedureStrategy : OdbcProceduresStrategy
	{
		// Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="OdbcMySqlProcedureStrategy"/> class.
		/// </summary>
		/// <param name="provider">The ELRINEX provider.</param>
		public OdbcMySqlProcedureStrategy(OdbcElrinexProvider provider)
			: base(provider)
		{ }

		// Methods
		/// <summary>
		/// Gets the procedures.
		/// </summary>
		/// <param name="catalog">The catalog.</param>
		/// <param name="schema">The schema.</param>
		/// <returns></returns>
		/// <exception cref="System.InvalidOperationException"></exception>
		public override DataTableEx GetProcedures(string catalog, string schema)
		{
			// Reading the schema needs an open connection, so a closed provider is rejected before
			// any work.
			if (Provider.State != ConnectionState.Open)
			{
				throw new InvalidOperationException();
			}

			// Get data table from provider.
			System.Data.DataTable procTable =
				Provider.GetSchema("procedures", new string[] { catalog, schema });

			// Prepare result table.
			DataTableEx resultTable = DataTablesTemplates.CreateProcedures();

			// Fill resultTable.
			PrepareProcedures(procTable, resultTable);

			return resultTable;
		}

		private void PrepareProcedures(System.Data.DataTable sourceTable, DataTableEx destTable)
		{
			// This returns only when both tables are null; a null sourceTable with a non-null
			// destTable fails on the Columns access below.
			if (sourceTable == null && destTable == null)
			{
				return;
			}

			// The MySQL driver reports the database under PROCEDURE_CAT, which is why it fills
			// SCHEMA_NAME below; without both columns nothing is copied.
			bool valid = sourceTable.Columns.Contains("PROCEDURE_CAT")
				&& sourceTable.Columns.Contains("PROCEDURE_NAME");

			if (!valid)
			{
				return;
			}
			
			foreach (System.Data.DataRow row in sourceTable.Rows)
			{
				if (valid)
				{
					DataRowEx newRow = destTable.NewRow();
					newRow["SCHEMA_NAME"] = row["PROCEDURE_CAT"];
					newRow["PROCEDURE_NAME"] = row["PROCEDURE_NAME"];

					destTable.Rows.Add(newRow);
				}
			}
		}
	}
}
