using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Provides the strategy for getting columns of a query for Oracle provider using OdbcConnection
    /// </summary>
    class OracleOdbcColumnStrategy : ColumnStrategy
    {
        private OdbcElrinexProvider provider;

        /// <summary>
        /// OdbcElrinexProvider which is used for API entry points
        /// </summary>
        public OdbcElrinexProvider Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        /// <summary>
        /// Construct the object using OdbcElrinexProvider and OdbcConnection. 
        /// OdbcElrinexProvider is required for obtaining connection state and parameters (database, server etc) and API entry 
        /// points (GetSchema),
        /// Data will be fetched using OdbcConnection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        public OracleOdbcColumnStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(connection)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;
        }

        /// <summary>
        /// Construct the object using OdbcElrinexProvider, OdbcConnection and source strategies parser of DataTypes.
        /// OdbcElrinexProvider is required for obtaining connection state and parameters (database, server etc) and API entry 
        /// points (GetSchema),
        /// Data will be fetched using OdbcConnection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        /// <param name="dataTypeStrategy">Strategy of source for data type parsing</param>
        public OracleOdbcColumnStrategy(OdbcElrinexProvider provider, OdbcConnection connection, OdbcDataTypeStrategy dataTypeStrategy) : 
            base(connection, dataTypeStrategy)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;
        }

        /// <summary>
        /// Gets list of columns for the specified query using Odbc API and parsing results
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="table">Table name</param>
        /// <returns>List of columns</returns>
        public override DataTableEx GetColumns(string catalog, string schema, string table)
        {
            // Only an open connection may be queried; any other state throws.
            if (provider.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection state is " + Provider.State);
            // The result table is created before the try so that a failure returns an empty table
            // with the expected shape.
            DataTableEx dataTable = DataTablesTemplates.CreateColumns();
            try
            {
                // This uses the standard "Columns" collection name, unlike the table strategy,
                // which uses named constants.
                DataTable columns = provider.GetSchema("Columns", new string[] { catalog, schema, table});
                ParseColumns(columns, dataTable);
                return dataTable;
            }
            catch (Exception)
            {
               // Any failure is swallowed; rows already parsed are returned.
               return dataTable;
            }
        }

        /// <summary>
        /// Parses columns using provider GetSchema API call
        /// </summary>
        /// <param name="sourceTable">Source from GetSchema API call</param>
        /// <param name="destTable">Destination table</param>
        private void ParseColumns(DataTable sourceTable, DataTableEx destTable)
        {
            if (sourceTable == null || destTable == null)
                return;

            foreach (DataRow row in sourceTable.Rows)
            {   
                // Rows missing either a column name or a table name are skipped.
                bool isColumn = !DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_COLUMN_NAME])
                                && !DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_COLUMN_TABLE_NAME]);

                if (isColumn)
                {
                    DataRowEx destTableRow = destTable.NewRow();
                    // The owner column wins over the schema column; if neither is present,
                    // SCHEMA_NAME stays unset.
                    if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_COLUMN_OWNER) && 
                        !DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_COLUMN_OWNER]))
                        destTableRow["SCHEMA_NAME"] = row[OdbcColumnsNames.ORACLE_COLUMN_OWNER];
                    else if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_COLUMN_SCHEMA_NAME) && 
                        !DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_COLUMN_SCHEMA_NAME]))
                        destTableRow["SCHEMA_NAME"] = row[OdbcColumnsNames.ORACLE_COLUMN_SCHEMA_NAME];
                    destTableRow["TABLE_NAME"] = row[OdbcColumnsNames.ORACLE_COLUMN_TABLE_NAME];
                    destTableRow["COLUMN_NAME"] = row[OdbcColumnsNames.ORACLE_COLUMN_NAME];
                    // The ordinal is stored as Int64 here, whereas the DB2 strategy stores it as
                    // UInt64.
                    if (!DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_COLUMN_ORDINAL_POSITION]))
                        destTableRow["ORDINAL_POSITION"] = Convert.ToInt64(row[OdbcColumnsNames.ORACLE_COLUMN_ORDINAL_POSITION]);
                    if (!DBNull.Value.Equals(row[OdbcColumnsNames.ORACLE_COLUMN_REMARKS]))
                        destTableRow["DESCRIPTION"] = row[OdbcColumnsNames.ORACLE_COLUMN_REMARKS];
                    ParseDataType(row, destTableRow);
                    destTable.Rows.Add(destTableRow);
                }
            }
        }

        /// <summary>
        /// Parses info for data type by source and filles destination DataRowEx data type
        /// </summary>
        /// <param name="sourceRow">Source DataRow</param>
        /// <param name="destRow">Destination DataRowEx</param>
        private void ParseDataType(DataRow sourceRow, DataRowEx destRow)
        {
            if (this.DataTypeStrategy != null)
                DataTypeStrategy.FillDataType(sourceRow,destRow);
        }
    }
}
