/*
 * Reads the OLE DB Catalogs schema rowset and reshapes it into the catalog template table, copying
 * only CATALOG_NAME. A missing provider or a connection that is not open throws
 * InvalidOperationException. Any error during the fetch or the reshaping is logged, and an empty
 * template table is returned instead.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    internal class OleDbGetCatalogsAnsi : OleDbGetMetadataStrategy
    {

        public OleDbGetCatalogsAnsi() { }
        public OleDbGetCatalogsAnsi(CommonOleDbElrinexProvider provider) { this.OleDbProvider = provider; }

        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if( OleDbProvider == null)
                throw new InvalidOperationException();

            if( this.OleDbProvider.State != ConnectionState.Open)
                throw new InvalidOperationException();

            try
            {
                DataTable raw = OleDbProvider.GetOleDbSchema(OleDbSchemaGuid.Catalogs, null);

                return PrepareCatalogs(raw);
            }
            catch ( System.Exception e)
            {
                Logger.WriteError(0, e);
                return DataTablesTemplates.CreateCatalogs();
            }
        }

        /// <summary>
        /// Yields one output row per input row. When the CATALOG_NAME column is missing or a value
        /// is DBNull, the row is still added with that column left at its template default.
        /// </summary>
        protected virtual DataTableEx PrepareCatalogs(DataTable raw)
        {
            DataTableEx result = DataTablesTemplates.CreateCatalogs();

            if( raw == null)
                return result;


            foreach (DataRow row in raw.Rows)
            {
                DataRowEx newRow = result.NewRow();
                if( raw.Columns.Contains( OleDbConst.CATALOG_NAME) && !DBNull.Value.Equals( row[OleDbConst.CATALOG_NAME]))
                    newRow["CATALOG_NAME"] = (string)row[ OleDbConst.CATALOG_NAME ];

                result.Rows.Add(newRow);
            }

            return result;
        }

    }
}
