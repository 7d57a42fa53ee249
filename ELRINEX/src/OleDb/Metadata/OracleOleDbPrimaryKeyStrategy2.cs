/*
 * Reads Oracle primary keys through the OLE DB Primary_Keys schema rowset, restricted by catalog,
 * schema and table, and copies each key column into the primary-key template. Rows lacking a
 * schema or table name are skipped, and every copied row is marked enabled. A closed connection
 * throws, while errors during reading return the template with any rows added so far.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    internal class OracleOleDbPrimaryKeyStrategy2 : OleDbPrimaryKeyStrategy
    {
        public OracleOleDbPrimaryKeyStrategy2(CommonOleDbElrinexProvider provider, OleDbConnection connection) : base (provider, connection)
        {
        }
        public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
        {
            if (Connection.State != System.Data.ConnectionState.Open)
                throw new InvalidOperationException("Connection state is " + Connection.State);

            DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();
            try
            {
                // Restrictions follow the rowset's catalog, schema, table order; a null entry
                // leaves that level unfiltered.
                string[] restrictions = new string[] { catalog, schema, table };
                DataTable readingTable = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, restrictions);
                ParseSchema(readingTable, result);
                return result;
            }
            catch (Exception e)
            {
                return result;
            }
        }
        private void ParseSchema(DataTable sourceTable, DataTableEx destTable)
        {
            if (sourceTable == null || destTable == null)
                return;
            // Each source row describes one column of a key, so a composite key yields several
            // output rows.
            foreach (DataRow row in sourceTable.Rows)
            {
                // The column name is not checked, so a row with a null column name is still
                // copied, with DBNull in PK_COLUMN_NAME.
                bool valid =
                    !DBNull.Value.Equals(row[OleDbConst.ORACLE_NATIVE_PK_TABLE_SCHEMA])
                    && !DBNull.Value.Equals(row[OleDbConst.ORACLE_NATIVE_PK_TABLE_NAME]);
                if (valid)
                {
                    DataRowEx newRow = destTable.NewRow();
                    newRow["PK_TABLE_SCHEMA"] = row[OleDbConst.ORACLE_NATIVE_PK_TABLE_SCHEMA];
                    newRow["PK_TABLE_NAME"] = row[OleDbConst.ORACLE_NATIVE_PK_TABLE_NAME];
                    newRow["PK_COLUMN_NAME"] = row[OleDbConst.ORACLE_NATIVE_PK_COLUMN_NAME];
                    // KEY_NAME receives the constraint name, so all key columns of one table share
                    // one KEY_NAME value.
                    newRow["KEY_NAME"] = row["PK_NAME"];
                    newRow["ENABLED"] = true;
                    destTable.Rows.Add(newRow);
                }
            }
        }
    }
}
