/*
 * Reads DB2 primary keys through the OLE DB Primary_Keys schema rowset and copies every returned
 * row, without filtering, into the primary-keys template with ENABLED set to true. The provider
 * must be assigned and open, otherwise InvalidOperationException is thrown. Failures during the
 * query or the copy are logged, and the partly filled table is returned.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
	using ELRINEX.Common;

	/// <summary>
	/// Summary description for OleDbGetPrimaryKeysDb2.
	/// </summary>
	internal class OleDbGetPrimaryKeysDb2 : OleDbGetMetadataStrategy
	{
		#region " ctors "

		public OleDbGetPrimaryKeysDb2()
		{
		}

		public OleDbGetPrimaryKeysDb2(CommonOleDbElrinexProvider provider): base(provider)
		{
		}
		#endregion

		#region " last version area "

		public override DataTableEx GetMetadata(string[] restrictions)
		{
			// Check prerequsites
			if (this.OleDbProvider==null) throw new InvalidOperationException();
			if (this.OleDbProvider.State!=ConnectionState.Open) throw new InvalidOperationException();

			// binding dest tables
			DataTableEx destTable = DataTablesTemplates.CreatePrimaryKeys();
		
			try
			{
				// Get source table
				System.Data.DataTable sourceTable;
				// The schema call runs under the provider's SyncRoot, so it cannot overlap other
				// code that locks the same object.
				lock (this.OleDbProvider.SyncRoot)
				{
					sourceTable = this.OleDbProvider.GetOleDbSchema(System.Data.OleDb.OleDbSchemaGuid.Primary_Keys, restrictions);
				}

				ParsePrimaryKeys(sourceTable, destTable);

				return destTable;
			}
			catch (Exception e) 
			{
				Logger.WriteError(Logger.CategoryError.Exception,e);
				return destTable;
			}
		}

		private void ParsePrimaryKeys(System.Data.DataTable sourceTable, DataTableEx destTable)
		{
			if (sourceTable==null || destTable==null) return;

			foreach (System.Data.DataRow row in sourceTable.Rows)
			{
				DataRowEx nextRow = destTable.NewRow();
					
				// Values, DBNull included, are copied unchanged from the DB2 column names defined
				// in OleDbConst.
				nextRow["PK_TABLE_CATALOG"] = row[OleDbConst.DB2_PK_TABLE_CATALOG];
				nextRow["PK_TABLE_SCHEMA"] = row[OleDbConst.DB2_PK_TABLE_SCHEMA];
				nextRow["PK_TABLE_NAME"] = row[OleDbConst.DB2_PK_TABLE_NAME];
				nextRow["PK_COLUMN_NAME"] = row[OleDbConst.DB2_PK_COLUMN_NAME];
				nextRow["KEY_NAME"] = row[OleDbConst.DB2_PK_NAME];

				nextRow["ENABLED"] = true;
					
				destTable.Rows.Add(nextRow);
			}
		}

		#endregion
	}
}
