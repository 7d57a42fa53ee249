using System;
using System.Collections.Generic;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Container class for primary key strategy which fills values for the specific PostgreSQL queries
    /// </summary>
    class OdbcPostgresPrimaryKeyStrategy : PrimaryKeyStrategy
    {
        private OdbcElrinexProvider provider;
        /// <summary>
        /// OdbcElrinexProvider for obtaining API entry points and connection state
        /// </summary>
        public OdbcElrinexProvider Provider { get { return provider; } }

        /// <summary>
        /// Constructor for PrimaryKeyStrategy implementation for PostgreSQL queries.
        /// This implementation uses OdbcElrinexProvider as a running API entry point and OdbcConnection as a source connection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        public OdbcPostgresPrimaryKeyStrategy(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection)
            : base(connection)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;
        }

        /// <summary>
        /// Gets primary keys for the specific PostgreSQL query, which is defined by Database, Schema and Table names using
        /// OdbcElrinexProvider and OdbcConnection
        /// </summary>
        /// <param name="catalog">Database name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="table">Table name</param>
        /// <returns>List of primary keys for the specific query</returns>
        public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
        {
            // Only an open connection is accepted; GetSchema failures are not caught.
            if (provider.State != ConnectionState.Open)
                throw new InvalidOperationException();

            DataTable pgIndexes = provider.GetSchema(OdbcColumnsNames.PG_INDEXES_COLLECTION, new string[] { catalog, schema, table });
            DataTableEx res = DataTablesTemplates.CreatePrimaryKeys();
            foreach (DataRow iRow in pgIndexes.Rows)
            {
                bool isIndex = !DBNull.Value.Equals(iRow[OdbcColumnsNames.PG_INDEX_COLUMN_NAME]) &&
                               !DBNull.Value.Equals(iRow[OdbcColumnsNames.PG_INDEX_TABLE_NAME]);

                // A primary key is recognised only by its index name ending in the
                // PG_INDEX_IS_PRIMARY_KEY suffix. Rows without an index name are not keys. The
                // cast to string throws if the driver returns a non-string value.
                bool isPrimaryKey = !DBNull.Value.Equals(iRow[OdbcColumnsNames.PG_INDEX_NAME]) &&
                                    ((string)iRow[OdbcColumnsNames.PG_INDEX_NAME]).EndsWith(OdbcColumnsNames.PG_INDEX_IS_PRIMARY_KEY);

                if (isIndex)
                {
                    if (isPrimaryKey)
                    {
                        DataRowEx row = res.NewRow();
                        if (!DBNull.Value.Equals(iRow[OdbcColumnsNames.PG_INDEX_CATALOG_NAME]))
                            row["PK_TABLE_CATALOG"] = iRow[OdbcColumnsNames.PG_INDEX_CATALOG_NAME];
                        if (!DBNull.Value.Equals(iRow[OdbcColumnsNames.PG_INDEX_SCHEMA_NAME]))
                            row["PK_TABLE_SCHEMA"] = iRow[OdbcColumnsNames.PG_INDEX_SCHEMA_NAME];
                        row["PK_TABLE_NAME"] = iRow[OdbcColumnsNames.PG_INDEX_TABLE_NAME];
                        row["PK_COLUMN_NAME"] = iRow[OdbcColumnsNames.PG_INDEX_COLUMN_NAME];
                        row["KEY_NAME"] = iRow[OdbcColumnsNames.PG_INDEX_NAME];
                        // Every reported key is marked enabled, because the index collection
                        // carries no enabled flag.
                        row["ENABLED"] = true;
                        res.Rows.Add(row);
                    }
                }
            }
            return res;
        }
    }
}
