using System;
using System.Data;

namespace ELRINEX.Odbc.Metadata {
	internal class OdbcFireBirdProcedureStrategy : OdbcProceduresStrategy {

		public OdbcFireBirdProcedureStrategy (OdbcElrinexProvider provider) : base(provider) {}

		/// <summary>
		/// Returns an empty procedures table, and does not throw, when the connection is not open
		/// or the driver rejects the schema collection.
		/// </summary>
		public override DataTableEx GetProcedures (string catalog, string schema) {
			DataTableEx dtDataTableEx = DataTablesTemplates.CreateProcedures();

			// Check the provider to make sure its state is not closed;
			if (Provider.State != ConnectionState.Open)
				return dtDataTableEx;

			DataTable dtprocs;

			//Get the list of Procedures with their properties
			try {
				// The restrictions are passed in order catalog, schema; a null entry leaves that
				// level unrestricted.
				dtprocs = Provider.GetSchema(OdbcColumnsNames.FB_PROCEDURES_COLLECTION, new string[] { catalog, schema });
			} catch (Exception ex) {
				Logger.WriteError(WriteMsg.DBMSDoesntSupportMetadataOperation, ex);
				return dtDataTableEx;
			}
			//Populate the TableDataEx structure with retrieved data
			ParseProcedures(dtprocs, dtDataTableEx);
			return dtDataTableEx;
		}

		/// <summary>
		/// Without the name and type columns the whole source is ignored; rows where either value
		/// is DBNull are skipped one by one.
		/// </summary>
		private void ParseProcedures (DataTable sourceTable, DataTableEx destTable) {
			// Both the source and the destination tables must be not NULL
			if (sourceTable == null || destTable == null) return;

			// The most table must contain the ProcedureName and the ProcedureType column
			bool isValid = sourceTable.Columns.Contains(OdbcColumnsNames.FB_PROCEDURE_NAME) &&
						   sourceTable.Columns.Contains(OdbcColumnsNames.FB_PROCEDURE_TYPE);
			if (!isValid) return;

			bool isPresentAndValid;
			foreach (DataRow dataRow in sourceTable.Rows) {
				//NULL Rows are not valid
				isPresentAndValid = !DBNull.Value.Equals(dataRow[OdbcColumnsNames.FB_PROCEDURE_NAME]) &&
									!DBNull.Value.Equals(dataRow[OdbcColumnsNames.FB_PROCEDURE_TYPE]);
				if (isPresentAndValid) {
					DataRowEx destRow = destTable.NewRow();
					destRow["PROCEDURE_NAME"] = dataRow[OdbcColumnsNames.FB_PROCEDURE_NAME];
					// The type is stored as text whatever type the driver reports it as.
					destRow["PROCEDURE_TYPE"] = dataRow[OdbcColumnsNames.FB_PROCEDURE_TYPE].ToString();
					destTable.Rows.Add(destRow);
				}
			}
		}
	}
}
