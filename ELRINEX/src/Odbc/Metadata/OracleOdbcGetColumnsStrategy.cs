/*
 * Builds the common column-metadata table for an ODBC connection from the driver's "Columns"
 * schema collection, reading the Oracle-named source columns. GetColumns checks that the provider
 * is open, then fetches the raw column rows and the provider's data type table and passes both to
 * ParseColumns. ParseColumns copies the table name, column name, schema, position and remarks into
 * rows of the template table, and hands each row to the injected type-conversion strategy to fill
 * its type columns. Context must be set before GetColumns is called; without
 * ConvertDataTypesStrategy the rows get no type information.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    class OracleOdbcGetColumnsStrategy : IOdbcGetColumnsStrategy
    {
        private OdbcConnection connection;
        private OdbcElrinexProvider context;
        private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;

        public OdbcConnection Connection   
        {
            get { return connection; }
            set { connection = value; }
        }

        public OdbcElrinexProvider Context
        {
            get { return context; }
            set { context = value; }
        }

        public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
        {
            get { return convertDataTypesStrategy; }
            set { convertDataTypesStrategy = value; }
        }

        /// <summary>
        /// Restrictions are passed in catalog, schema, table order. Under the usual ADO.NET
        /// GetSchema rules, a null entry leaves that part unfiltered.
        /// </summary>
        public DataTableEx GetColumns(String catalog, String schema, String table)
        {
            // The open-state check is made on Context, not on the Connection property.
            if (context.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection state is " + context.State);
            }

            DataTableEx result = DataTablesTemplates.CreateColumns();

            DataTable sourceData;
            try
            {
                sourceData = context.GetSchema("Columns", new[] { catalog, schema, table });
                var dataTypes = context.GetDataTypes();

                ParseColumns(dataTypes, sourceData, result);

                return result;
            }
            catch (Exception e)
            {
                // Any failure is logged and the result is still returned. Rows that ParseColumns
                // added before the failure stay in it, so a caller can receive a partial table
                // instead of an exception.
                Logger.WriteError(0, e);
                return result;
            }
        }

        private void ParseColumns(DataTableEx dataTypes ,DataTable sourceTable, DataTableEx destTable)
        {
            if (sourceTable == null || destTable == null)
            {
                return;
            }

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // A row with no column name or no table name cannot identify a column, so it is
                // skipped rather than copied half-empty.
                Boolean notNull = !sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NAME].Equals(DBNull.Value)
                                && !sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TABLE_NAME].Equals(DBNull.Value);

                if (!notNull)
                {
                    continue;
                }

                var destRow = destTable.NewRow();

                // OWNER takes precedence over the schema-name column. Both are guarded by
                // Columns.Contains because a driver may return either one. The remaining source
                // columns are read directly, so a missing one throws, and GetColumns catches that.
                if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_COLUMN_OWNER)
                    && !sourceRow[OdbcColumnsNames.ORACLE_COLUMN_OWNER].Equals(DBNull.Value))
                {
                    destRow["SCHEMA_NAME"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_OWNER];
                }
                else if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_COLUMN_SCHEMA_NAME)
                    && !sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCHEMA_NAME].Equals(DBNull.Value))
                {
                    destRow["SCHEMA_NAME"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCHEMA_NAME];
                }

                destRow["TABLE_NAME"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TABLE_NAME];
                destRow["COLUMN_NAME"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NAME];

                if (!sourceRow[OdbcColumnsNames.ORACLE_COLUMN_ORDINAL_POSITION].Equals(DBNull.Value))
                {
                    // Stored as Int64 whatever integral type the driver reports, so a boxed int 3
                    // becomes 3L.
                    destRow["ORDINAL_POSITION"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_ORDINAL_POSITION]);
                }

                if (!sourceRow[OdbcColumnsNames.ORACLE_COLUMN_REMARKS].Equals(DBNull.Value))
                {
                    destRow["DESCRIPTION"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_REMARKS];
                }

                // Type columns are filled before the row is added to the table.
                ParseDataType(sourceRow, destRow, dataTypes);

                destTable.Rows.Add(destRow);
            }
        }


        private void ParseDataType(DataRow sourceRow, DataRowEx destRow, DataTableEx dataTypes)
        {
            // When no strategy is set, the row keeps null type columns.
            if (convertDataTypesStrategy != null)
            {
                convertDataTypesStrategy.FillDataType(
                    dataTypes,
                    sourceRow,
                    destRow);
            }
        }
    }
}
