using System;
using System.Data.OleDb;
using System.Data;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Oracle table strategy implementation for OLE DB provider using CommonOleDbElrinexProvider for API exit point
    /// and obtaining source connection state and OleDbConnection as a source connection
    /// </summary>
    class OracleOleDbTableStrategy : OleDbTableStrategy
    {
        /// <summary>
        /// Constructor. Takes CommonOleDbElrinexProvider as a running API exit point and source OleDbConnection as source connection
        /// </summary>
        /// <param name="provider">CommonOleDbElrinexProvider</param>
        /// <param name="connection">OleDbConnection</param>
        public OracleOleDbTableStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base (provider, connection)
        {
        }

        /// <summary>
        /// Gets tables and views.
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <returns>List of tables</returns>
        public override DataTableEx GetTables(string catalog, string schema)
        {
            // Only an open connection may be queried; any other state throws.
            if (Provider.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection state is " + Provider.State);

            // The result table is created before the try so that any failure still returns an
            // empty table with the expected shape.
            DataTableEx dataTable = DataTablesTemplates.CreateTables();
            try
            {
                // A single collection supplies both tables and views, and any exception is
                // swallowed by the catch below.
                DataTable tables = Provider.GetSchema(OleDbConst.ORACLE_MS_TABLES_COLLECTION, new string[] { catalog, schema });
                PrepareTables(dataTable, tables);
                return dataTable;
            }
            catch (Exception)
            {
                return dataTable;
            }
        }

        private void PrepareTables(DataTableEx destTable, DataTable sourceTable)
        {
            if (destTable == null || sourceTable == null)
                return;

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Both a name and a schema are required, because SCHEMA_NAME is copied without a
                // null check.
                bool isTable = !DBNull.Value.Equals(sourceRow[OleDbConst.ORACLE_TABLE_NAME])  
                            && !DBNull.Value.Equals(sourceRow[OleDbConst.ORACLE_TABLE_SCHEMA]);

                if (isTable)
                {
                    DataRowEx destRow = destTable.NewRow();
                    destRow["SCHEMA_NAME"] = sourceRow[OleDbConst.ORACLE_TABLE_SCHEMA];
                    destRow["TABLE_NAME"] = sourceRow[OleDbConst.ORACLE_TABLE_NAME];

                    // A DBNull type leaves TABLE_TYPE unset.
                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.ORACLE_TABLE_TYPE]))
                    {
                        // Synonyms are checked first. System views are reported as View, not
                        // SystemView, which differs from the ODBC Oracle strategy.
                        if (OleDbConst.ORACLE_TABLE_TYPE_SYNONYM.Equals(sourceRow[OleDbConst.ORACLE_TABLE_TYPE]))
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.Synonym;
                        else if (OleDbConst.ORACLE_TABLE_TYPE_SYSTEM_TABLE.Equals(sourceRow[OleDbConst.ORACLE_TABLE_TYPE]))
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.SystemTable;
                        else if (OleDbConst.ORACLE_TABLE_TYPE_SYSTEM_VIEW.Equals(sourceRow[OleDbConst.ORACLE_TABLE_TYPE]))
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.View;
                        else if (OleDbConst.ORACLE_TABLE_TYPE_VIEW.Equals(sourceRow[OleDbConst.ORACLE_TABLE_TYPE]))
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.View;
                        else // by default if it is nor system nor a view then its the table
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
                    }

                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.ORACLE_TABLE_DESCRIPTION]))
                        destRow["DESCRIPTION"] = sourceRow[OleDbConst.ORACLE_TABLE_DESCRIPTION];
                    destTable.Rows.Add(destRow);
                }
            }
        }
    }
}
