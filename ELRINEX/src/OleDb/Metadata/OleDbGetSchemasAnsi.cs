/*
 * Reads the list of schemas from an open OLE DB connection and copies each one's catalog name,
 * schema name and owner into the Elrinex schemes template. GetMetadata checks that a provider is
 * set and open, runs the query under the provider's SyncRoot lock, and passes the raw table to
 * PrepareSchemes, which subclasses may override.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Implements retrieval schemas metadata for OleDB Providers.
    /// Invokes GetOleDbSchema(System.Data.OleDb.OleDbSchemaGuid.Schemata, null)
    /// </summary>
    internal class OleDbGetSchemasAnsi : OleDbGetMetadataStrategy
    {
        #region constructors
        /// <summary>
        /// This constructor leaves OleDbProvider unset, so GetMetadata throws until a provider is
        /// assigned.
        /// </summary>
        public OleDbGetSchemasAnsi()
        {
        }

        public OleDbGetSchemasAnsi(CommonOleDbElrinexProvider provider)
        {
            this.OleDbProvider = provider;
        }
        #endregion
        #region public methods
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if (OleDbProvider == null)
            {
                throw new InvalidOperationException();
            }

            // A provider whose connection is not Open also causes InvalidOperationException.
            if (OleDbProvider.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            // restrictions are ignored

            lock (OleDbProvider.SyncRoot)
            {
                try
                {
                    System.Data.DataTable raw = OleDbProvider.GetOleDbSchema(
                        System.Data.OleDb.OleDbSchemaGuid.Schemata, null);

                    return PrepareSchemes(raw);
                }
                catch
                {
                    // Any failure in the query or in PrepareSchemes yields an empty schemes table.
                    // A single bad row, such as an owner that is not a string, therefore empties
                    // the whole result.
                    return DataTablesTemplates.CreateSchemes();
                }
            }
        }

        #endregion
        #region protected methods

        protected virtual DataTableEx PrepareSchemes(System.Data.DataTable raw)
        {
            DataTableEx result = DataTablesTemplates.CreateSchemes();
            if (raw == null)
            {
                return DataTablesTemplates.CreateSchemes();
            }

            foreach (System.Data.DataRow row in raw.Rows)
            {
                DataRowEx dataRowEx = result.NewRow();

                // Each field is copied only when the raw table has that column and the value is
                // not DBNull; otherwise it stays unset in the row.
                if (raw.Columns.Contains(OleDbConst.SCHEMA_CATALOG_NAME)
                    && !row[OleDbConst.SCHEMA_CATALOG_NAME].Equals(DBNull.Value))
                {
                    dataRowEx["CATALOG_NAME"] = row[OleDbConst.SCHEMA_CATALOG_NAME];
                }

                if (raw.Columns.Contains(OleDbConst.SCHEMA_NAME)
                    && !row[OleDbConst.SCHEMA_NAME].Equals(DBNull.Value))
                {
                    dataRowEx["SCHEMA_NAME"] = row[OleDbConst.SCHEMA_NAME];
                }

                // The owner, when present, is written to its own SCHEMA_OWNER column.
                if (raw.Columns.Contains(OleDbConst.SCHEMA_OWNER)
                    && !row[OleDbConst.SCHEMA_OWNER].Equals(DBNull.Value))
                {
                    dataRowEx["SCHEMA_OWNER"] = (string)row[OleDbConst.SCHEMA_OWNER];
                }

                result.Rows.Add(dataRowEx);
            }
            return result;
        }
        #endregion
    }
}
