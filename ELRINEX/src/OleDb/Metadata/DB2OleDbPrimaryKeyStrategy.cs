/*
 * Loads primary-key columns through the OLE DB Primary_Keys schema rowset, restricted by catalog,
 * schema and table. Each row is copied into the primary-keys template using the DB2 column names
 * held in OleDbConst.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
	/// <summary>
	/// Реализация механизма составления текста запроса первичных ключей для провайдера IBM DB2
	/// </summary>
	internal class DB2OleDbPrimaryKeyStrategy : OleDbPrimaryKeyStrategy
	{
		public DB2OleDbPrimaryKeyStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection) : base(provider, connection) { }

		public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
		{
			if (Connection.State != System.Data.ConnectionState.Open) throw new InvalidOperationException("Connection state is " + Connection.State.ToString());

			DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();
			try
			{
				string[] restrictionValues = new string[] { catalog, schema, table };
				System.Data.DataTable buffer;
				// The lock serializes this schema call with other code that locks the same
				// connection object.
				lock (Connection)
				{
					buffer = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, restrictionValues);
				}
				ParsePrimaryKeys(buffer, result);
				return result;
			}
			catch (Exception)
			{
				// Any failure returns the result as it stands, which may hold rows added before
				// the failure.
				return result;
			}
		}

		private void ParsePrimaryKeys(DataTable sourceTable, DataTableEx destTable)
		{
			if (sourceTable == null || destTable == null) return;
			// Every row is copied without DBNull checks and is marked as enabled.
			foreach (DataRow row in sourceTable.Rows)
			{
				DataRowEx destRow;
				destRow = destTable.NewRow();
				destRow["PK_TABLE_CATALOG"] = row[OleDbConst.DB2_PK_TABLE_CATALOG];
				destRow["PK_TABLE_SCHEMA"] = row[OleDbConst.DB2_PK_TABLE_SCHEMA];
				destRow["PK_TABLE_NAME"] = row[OleDbConst.DB2_PK_TABLE_NAME];
				destRow["PK_COLUMN_NAME"] = row[OleDbConst.DB2_PK_COLUMN_NAME];
				destRow["KEY_NAME"] = row[OleDbConst.DB2_PK_NAME];
				destRow["ENABLED"] = true;
				destTable.Rows.Add(destRow);
			}
		}
	}
}
