/*
 * Builds a primary-key table for a MySQL table from the provider's "Indexes" metadata collection,
 * keeping only index rows whose name contains "PRIMARY". GetPrimaryKeys normalizes the schema
 * argument, fetches the indexes through Context, resolves a schema to report and hands both to
 * PreparePrimaryKeys, which copies the matching rows into the template. Context must be set and
 * open. Connection is used only when no schema was given, to look one up from the "Tables"
 * collection. Any exception inside the lookup returns an empty template, so callers always get the
 * expected columns.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    internal class MysqlOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy
    {
        /// <summary>
        /// A schema argument equal to this text is treated as no schema at all.
        /// </summary>
        private const string Undefined = "undefined";
        private const string PkTableCatalog = "TABLE_CAT";
        private const string PkTableSchema = "TABLE_SCHEM";
        private const string PkTableName = "TABLE_NAME";
        private const string PkColumnName = "COLUMN_NAME";
        private const string PkName = "INDEX_NAME";
        /// <summary>
        /// Matched as a case-sensitive substring of the index name, so "PRIMARY" and "PRIMARY_2"
        /// both count, but "primary" does not.
        /// </summary>
        private const string PkFlag = "PRIMARY";
        private const string PrimaryKeyCollection = "Indexes";
        private const string TablesCollection = "Tables";
        /// <summary>
        /// DetectSchema reports this catalog column of the Tables result as the schema.
        /// </summary>
        private const string TableCatalogColumn = "TABLE_CAT";

        private OdbcConnection connection;
        private OdbcElrinexProvider context;

        #region IOdbcGetPrimaryKeysStrategy Members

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

        public DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
        {
            if (context == null)
                throw new InvalidOperationException();
            if (context.State != ConnectionState.Open)
                throw new System.InvalidOperationException();
            try
            {
                DataTableEx dtPrimaryKeys = DataTablesTemplates.CreatePrimaryKeys();
                if (schema == Undefined)
                    schema = null;
                // The restrictions are catalog, schema and table, in that order. A null entry
                // applies no filter for that position.
                DataTable buffer = context.GetSchema(PrimaryKeyCollection, new string[] { catalog, schema, table });

                // Only the reported schema is resolved here; the index lookup above has already
                // used the caller's value.
                string actualSchema = schema;
                if (string.IsNullOrEmpty(actualSchema))
                {
                    actualSchema = DetectSchema(table);
                }

                PreparePrimaryKeys(dtPrimaryKeys, buffer, actualSchema);
                return dtPrimaryKeys;
            }
            catch (Exception)
            {
                return DataTablesTemplates.CreatePrimaryKeys();
            }
        }
        
        #endregion


        /// <summary>
        /// Returns the catalog of the first table row found with this name, so when several
        /// catalogs hold the same table name, the first one the driver lists wins. A failing
        /// lookup, including an unset Connection, no rows or a DBNull catalog, all give null.
        /// </summary>
        private string DetectSchema(string table)
        {
            DataTable buffer;
            try
            {
                buffer = Connection.GetSchema(TablesCollection, new string[] { null, null, table });
            }
            catch
            {
                return null;
            }
            if (
                buffer != null &&
                buffer.Rows.Count > 0 &&
                buffer.Columns.Contains(TableCatalogColumn) &&
                !(DBNull.Value.Equals(buffer.Rows[0][TableCatalogColumn]))
                )
            {
                return (string)buffer.Rows[0][TableCatalogColumn];
            }

            return null;
        }

        private void PreparePrimaryKeys(DataTableEx dtPrimaryKeys, DataTable buffer, string schema)
        {
            // Null inputs leave dtPrimaryKeys as it is, which is empty when called from
            // GetPrimaryKeys.
            if ((dtPrimaryKeys == null) || (buffer == null))
                return;

            // If the driver names these columns differently, no rows are added and the result
            // stays empty.
            bool isRightTable =
            buffer.Columns.Contains(PkTableName) &&
            buffer.Columns.Contains(PkColumnName) &&
            buffer.Columns.Contains(PkName);

            if (!isRightTable)
                return;


            foreach (DataRow row in buffer.Rows)
            {
                // A row with DBNull in any of the three columns is skipped.
                if (!DBNull.Value.Equals(row[PkTableName]) && !DBNull.Value.Equals(row[PkColumnName]) && !DBNull.Value.Equals(row[PkName]))
                {
                    string keyName = (string)row[PkName];
                    if (keyName.Contains(PkFlag))
                    {
                        DataRowEx newRow = dtPrimaryKeys.NewRow();
                        string pkTableName = (string)row[PkTableName];
                        string pkColumnName = (string)row[PkColumnName];

                        newRow["PK_TABLE_NAME"] = pkTableName;
                        newRow["PK_COLUMN_NAME"] = pkColumnName;
                        newRow["ENABLED"] = true;
                        newRow["KEY_NAME"] = keyName;
                        // Every row gets the same schema, which may be null. PK_TABLE_CATALOG is
                        // not set here.
                        newRow["PK_TABLE_SCHEMA"] = schema;
                        dtPrimaryKeys.Rows.Add(newRow);
                    }
                }
            }
        }


    }
}
