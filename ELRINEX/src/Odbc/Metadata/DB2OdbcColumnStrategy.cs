using System;
using System.Data.Odbc;
using System.Data;
using System.Collections.Generic;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Container class for DB2 columns strategy implementation
    /// </summary>
    class DB2OdbcColumnStrategy : ColumnStrategy
    {
        /// <summary>
        /// Set only in the constructors and never null after construction.
        /// </summary>
        private OdbcElrinexProvider provider;
        /// <summary>
        /// OdbcElrinexProvider for obtaining API entry points and connection state
        /// </summary>
        public OdbcElrinexProvider Provider { get { return provider; } }

        /// <summary>
        /// Constructor for DB2 column strategy implementation.
        /// Takes OdbcElrinexProvider as a running API entry point, OdbcConnection as a source connection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        public DB2OdbcColumnStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(connection)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;
        }

        /// <summary>
        /// Constructor for DB2 column strategy implementation.
        /// Takes OdbcElrinexProvider as a running API entry point, OdbcConnection as a source connection
        /// and OdbcDataTypeStrategy as the data types strategy for data types parsing
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        /// <param name="dataTypeStrategy">OdbcDataTypeStrategy</param>
        public DB2OdbcColumnStrategy(OdbcElrinexProvider provider, OdbcConnection connection, OdbcDataTypeStrategy dataTypeStrategy)
            : base(connection, dataTypeStrategy)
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
            // Unlike the Oracle strategies, there is no catch here, so GetSchema failures reach
            // the caller.
            if (provider.State != ConnectionState.Open)
                throw new InvalidOperationException();

            DataTable pgColumns = provider.GetSchema(OdbcColumnsNames.DB2_COLUMNS_COLLECTION, new string[] { catalog, schema, table });
            DataTableEx res = DataTablesTemplates.CreateColumns();
            foreach (DataRow pgColumnsRow in pgColumns.Rows)
            {
                // A row counts as a column only when both its table name and its column name are
                // present.
                bool isColumn = !DBNull.Value.Equals(pgColumnsRow[OdbcColumnsNames.DB2_COLUMN_TABLE_NAME]) &&
                                !DBNull.Value.Equals(pgColumnsRow[OdbcColumnsNames.DB2_COLUMN_NAME]);

                if (isColumn)
                {
                    DataRowEx row = res.NewRow();
                    // The catalog is always the provider's current database, whatever catalog
                    // argument was passed.
                    row["CATALOG_NAME"] = provider.Database;
                    if (!DBNull.Value.Equals(pgColumnsRow[OdbcColumnsNames.DB2_COLUMN_SCHEMA]))
                        row["SCHEMA_NAME"] = pgColumnsRow[OdbcColumnsNames.DB2_COLUMN_SCHEMA];

                    // The table name, column name, ordinal position and nullability are read
                    // through the PG_* name constants.
                    row["TABLE_NAME"] = pgColumnsRow[OdbcColumnsNames.PG_COLUMN_TABLE_NAME];
                    row["COLUMN_NAME"] = pgColumnsRow[OdbcColumnsNames.PG_COLUMN_NAME];
                    // The null check uses the PG_* ordinal position constant, but the value is
                    // read through the DB2_* constant.
                    if (!DBNull.Value.Equals(pgColumnsRow[OdbcColumnsNames.PG_COLUMN_ORDINAL_POSITION]))
                        row["ORDINAL_POSITION"] = Convert.ToUInt64(pgColumnsRow[OdbcColumnsNames.DB2_COLUMN_ORDINAL_POSITION]);
                    // Nullable is true only when the value equals DB2_TRUE; any other non-null
                    // value means false.
                    if (!DBNull.Value.Equals(pgColumnsRow[OdbcColumnsNames.PG_COLUMN_IS_NULLABLE]))
                        row["IS_NULLABLE"] = Object.Equals(pgColumnsRow[OdbcColumnsNames.PG_COLUMN_IS_NULLABLE], OdbcColumnsNames.DB2_TRUE);
                    // Always false, because no default-value information is read from this
                    // collection.
                    row["COLUMN_HAS_DEFAULT"] = false;
                    row["DESCRIPTION"] = pgColumnsRow[OdbcColumnsNames.DB2_REMARK];

                    // Without a data type strategy, the type columns stay unset.
                    if (DataTypeStrategy != null)
                        DataTypeStrategy.FillDataType(pgColumnsRow, row);

                    res.Rows.Add(row);
                }
            }
            return res;
        }


    }
}
