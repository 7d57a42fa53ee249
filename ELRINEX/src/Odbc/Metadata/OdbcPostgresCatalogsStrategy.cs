/*
 * Supplies catalog metadata for a Postgres database reached through ODBC by reporting exactly one
 * catalog, the database the provider is connected to. GetCatalogs needs an open provider and
 * returns a fresh catalogs template table holding that single row.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    class OdbcPostgresCatalogsStrategy : CatalogsStrategy
    {
        #region members

        /// <summary>
        /// Set once by the constructor, which rejects null.
        /// </summary>
        OdbcElrinexProvider provider;

        #endregion
        #region properties
        public OdbcElrinexProvider Provider
        {
            get
            {
                return provider;
            }
        }
        #endregion
        #region constructors
        public OdbcPostgresCatalogsStrategy(OdbcElrinexProvider provider, OdbcConnection connection) : base(connection)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
        }
        #endregion

        public override DataTableEx GetCatalogs()
        {
            // Unlike the Firebird foreign-key strategy, a closed provider is an error here rather
            // than an empty result.
            if (this.provider.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            DataTableEx dataTableCatalogs = DataTablesTemplates.CreateCatalogs();

            //Provider.Database is the catalog where the driver is configured
            DataRowEx newCatalogRow = dataTableCatalogs.NewRow();
            newCatalogRow["CATALOG_NAME"] = provider.Database;

            dataTableCatalogs.Rows.Add(newCatalogRow);

            return dataTableCatalogs;
        }
    }
}
