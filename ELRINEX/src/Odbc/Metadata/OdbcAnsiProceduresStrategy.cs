/*
 * Normalises stored-procedure metadata, read through the provider's ANSI procedures collection,
 * into the procedures template table. The provider must be open, otherwise
 * InvalidOperationException is thrown. Catalog and schema are passed straight through as
 * restrictions.
 */
using System;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Реализует нормализацию метаинформации о хранимых процедурах 
	/// для базы данных посредством ODBC, следуя спецификации ANSI-92.
	/// </summary>
	internal class OdbcAnsiProceduresStrategy : OdbcProceduresStrategy
	{
		public OdbcAnsiProceduresStrategy(OdbcElrinexProvider provider) : base(provider)
		{}

		public override DataTableEx GetProcedures(string catalog, string schema)
		{
			// Check state
			if (this.Provider.State!=ConnectionState.Open) throw new InvalidOperationException();

			DataTable sourceTable = Provider.GetSchema(OdbcColumnsNames.ANSI_PROCEDURES_COLLECTION, new string[]{catalog, schema});
			DataTableEx destTable = DataTablesTemplates.CreateProcedures();

			// If the collection is null or lacks any of the four expected columns, no rows are
			// copied and the empty template is returned.
			bool checkTable = sourceTable!=null
				&& sourceTable.Columns.Contains(OdbcColumnsNames.ANSI_PROCEDURE_CATALOG)
				&& sourceTable.Columns.Contains(OdbcColumnsNames.ANSI_PROCEDURE_SCHEMA)
				&& sourceTable.Columns.Contains(OdbcColumnsNames.ANSI_PROCEDURE_NAME)
				&& sourceTable.Columns.Contains(OdbcColumnsNames.ANSI_PRCEDURE_REMARKS);

			if (checkTable)
			{
				foreach (DataRow row in sourceTable.Rows)
				{
					if (checkTable)
					{
						DataRowEx nextRow = destTable.NewRow();
						destTable.Rows.Add(nextRow);

						// The name is copied even when it is DBNull. Catalog, schema and remarks
						// are set only when the source holds a value; otherwise those columns are
						// left unset.
						nextRow["PROCEDURE_NAME"] = row[OdbcColumnsNames.ANSI_PROCEDURE_NAME];
						if (!DBNull.Value.Equals(row[OdbcColumnsNames.ANSI_PROCEDURE_CATALOG]))
						{
							nextRow["CATALOG_NAME"] = row[OdbcColumnsNames.ANSI_PROCEDURE_CATALOG];
						}
						if (!DBNull.Value.Equals(row[OdbcColumnsNames.ANSI_PROCEDURE_SCHEMA]))
						{
							nextRow["SCHEMA_NAME"] = row[OdbcColumnsNames.ANSI_PROCEDURE_SCHEMA];
						}
						if (!DBNull.Value.Equals(row[OdbcColumnsNames.ANSI_PRCEDURE_REMARKS]))
						{
							nextRow["DESCRIPTION"] = row[OdbcColumnsNames.ANSI_PRCEDURE_REMARKS];
						}
					}
				}
			}	

			return destTable;
		}
	}
}
