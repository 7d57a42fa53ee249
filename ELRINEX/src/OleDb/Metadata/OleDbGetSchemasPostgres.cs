using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Represent a strategy to implement the functioning of
    /// the method <see cref="DataProvider.GetSchema(string, string[])"/>
    /// when the passed collection name is equal to 'Schemes'.
    /// </summary>
    internal class OleDbGetSchemasPostgres : OleDbGetMetadataStrategy
    {
        #region Constants

        private const string CatalogName = "CATALOG_NAME";
        private const string SchemaName = "SCHEMA_NAME";
        private const string SchemaOwner = "SCHEMA_OWNER";

        #endregion

        #region Constructors

        public OleDbGetSchemasPostgres()
        {
            
        }

        /// <summary>
        /// Assigns the provider through the property instead of chaining to the base constructor as
        /// the sibling strategies do.
        /// </summary>
        public OleDbGetSchemasPostgres(CommonOleDbElrinexProvider provider)
        {
            this.OleDbProvider = provider;
        }

        #endregion

        #region Public


        #region Overrided Methods

        /// <summary>
        /// Perform the metadata retrieving
        /// </summary>
        /// <param name="restrictions">Filter to be used while retrieving the metadata</param>
        /// <remarks>
        /// Be carefull, the restrictions parameter may not have elements count as
        /// the <see cref="GetSchemesColumns.__RestrictionCount"/> describes. 
        /// </remarks>
        /// <returns>Structured metadata</returns>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            #region Check Assumptions

            if (this.OleDbProvider == null)
            {
                // This is an object that plays the role of a provider
                // exactly. This object should be not null otherwise it is
                // an error.
                throw new InvalidOperationException();
            }

            if (this.OleDbProvider.State != ConnectionState.Open)
            {
                // The provider is not in couple mode.
                throw new InvalidOperationException();
            }
            #endregion

            #region Using the provider to retrieve metadata

            DataTableEx result = DataTablesTemplates.CreateSchemes();

            // Retrieving the OleDb Result Collection
            DataTable tables = null;
            try
            {
                // The shared provider is queried under its SyncRoot to serialize schema calls.
                lock (this.OleDbProvider.SyncRoot)
                {
                    tables = OleDbProvider.GetOleDbSchema(OleDbSchemaGuid.Schemata, null);
                }

                DataRowEx destRow;
                // A null schema table throws here, and that is caught below and yields an empty
                // result.
                foreach (DataRow row in tables.Rows)
                {
                    if (this.ValidateSourceRow(row))
                    {
                        destRow = result.NewRow();
                        destRow[OleDbGetSchemasPostgres.CatalogName] = row[OleDbGetSchemasPostgres.CatalogName];
                        destRow[OleDbGetSchemasPostgres.SchemaName] = row[OleDbGetSchemasPostgres.SchemaName];
                        destRow[OleDbGetSchemasPostgres.SchemaOwner] = row[OleDbGetSchemasPostgres.SchemaOwner];
                        result.Rows.Add(destRow);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // On failure the rows already added remain in the returned table.
                Logger.WriteError(0, ex);
                return result;
            }

            #endregion
        }

        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// A schema row is kept only when both catalog and schema names are present; the owner may
        /// be null.
        /// </summary>
        private bool ValidateSourceRow(DataRow sourceRow)
        {
            return
                !Convert.IsDBNull(sourceRow[OleDbGetSchemasPostgres.CatalogName]) &&
                !Convert.IsDBNull(sourceRow[OleDbGetSchemasPostgres.SchemaName]);
        }
        #endregion
    }
}
