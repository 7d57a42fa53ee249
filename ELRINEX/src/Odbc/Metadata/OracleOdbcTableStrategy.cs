using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Provides the strategy for getting tables and views for Oracle provider using OdbcConnection
    /// </summary>
    class OracleOdbcTableStrategy : OdbcTableStrategy
    {
        /// <summary>
        /// Construct the object using OdbcElrinexProvider and OdbcConnection. 
        /// OdbcElrinexProvider is required for obtaining connection state and parameters (database, server etc) and API entry 
        /// points (GetSchema),
        /// Data will be fetched using OdbcConnection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        public OracleOdbcTableStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(provider,connection)
        {
        }

        /// <summary>
        /// Gets the list of available tables (and views)
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <returns>List of tables and views</returns>
        public override DataTableEx GetTables(string catalog, string schema)
        {
            // Only an open connection may be queried; any other state throws instead of returning
            // an empty list.
            if (Provider.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection state is " + Provider.State);

            // The result table is created before the try so that a failed fetch still yields the
            // empty, correctly shaped tables table.
            DataTableEx dataTable = DataTablesTemplates.CreateTables();
             try
            {
                // Tables and views come from two separate collections and are appended to the same
                // result, tables first and then views.
                DataTable tables = Provider.GetSchema(OdbcColumnsNames.ORACLE_TABLES_COLLECTION, new string[] { catalog, schema });
                ParseTables(tables, dataTable);
                DataTable views = Provider.GetSchema(OdbcColumnsNames.ORACLE_VIEWS_COLLECTION, new string[] { catalog, schema });
                // If the views fetch throws, the tables already parsed are kept and returned by
                // the catch below.
                ParseTables(views, dataTable);
                return dataTable;
            }
            catch (Exception)
            {
               // Any failure is swallowed, so callers get whatever rows were parsed before the
               // error, possibly none.
               return dataTable;
            }
        }
        
        /// <summary>
        /// Parses source table and append rows to destination table
        /// </summary>
        /// <param name="sourceTable">Source table</param>
        /// <param name="destTable">Destination table</param>
        private void ParseTables(DataTable sourceTable, DataTableEx destTable)
        {
            // A missing collection is treated as empty, so nothing is appended.
            if (sourceTable == null || destTable == null)
                return;

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Rows without a table name are skipped because every result row needs a name.
                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_NAME]))
                {
                    DataRowEx destRow = destTable.NewRow();
                    // Drivers differ in which column carries the schema; the owner column wins and
                    // the schema column is the fallback. If neither is present or set, SCHEMA_NAME
                    // stays unset.
                    if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_TABLE_OWNER)
                        && !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_OWNER]))
                        destRow["SCHEMA_NAME"] = sourceRow[OdbcColumnsNames.ORACLE_TABLE_OWNER];
                    else if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_TABLE_SCHEMA)
                        && !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_SCHEMA]))
                        destRow["SCHEMA_NAME"] = sourceRow[OdbcColumnsNames.ORACLE_TABLE_SCHEMA];

                    destRow["TABLE_NAME"] = sourceRow[OdbcColumnsNames.ORACLE_TABLE_NAME];

                    // When the type is DBNull, TABLE_TYPE is left unset rather than defaulted to
                    // Table.
                    if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                    {
                        if (OdbcColumnsNames.ORACLE_TABLE_TYPE_SYSTEM_TABLE.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.SystemTable;
                        else if (OdbcColumnsNames.ORACLE_TABLE_TYPE_SYSTEM_VIEW.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.SystemView;
                        else if (OdbcColumnsNames.ORACLE_TABLE_TYPE_VIEW.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.View;
                        else // by default is a table
                            destRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
                    }
                    if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_TABLE_DESCRIPTION]))
                        destRow["DESCRIPTION"] = sourceRow[OdbcColumnsNames.ORACLE_TABLE_DESCRIPTION];
                    destTable.Rows.Add(destRow);
                }
            }
        }
    }
}
