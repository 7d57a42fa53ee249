/*
 * Wraps one row of a catalogs table as a catalog definition exposed through its interface. The
 * parameterless constructor builds an empty catalogs table from a template and a new row whose
 * name is undefined. The other constructor keeps the connection, table and row it is given. Name
 * reads CATALOG_NAME from that row.
 */
using System.Runtime.InteropServices;

namespace CCDB
{
    using ELRINEX;

    [Guid("8e365f1c-4bd9-4f81-b566-e92a35f50fd0"), ProgId("CCDB5.DefCatalog")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DefCatalog : IDefCatalog
    {
        IDbProvider _connection;
        DataTableEx _catalogCollection;
        DataRowEx _catalogRecord;
        DataDictionary _extProps = new DataDictionary();

        public DefCatalog()
        {
            _connection = null;
            _catalogCollection = DataTablesTemplates.CreateCatalogs();
            _catalogRecord = _catalogCollection.NewRow();
            _catalogRecord["CATALOG_NAME"] = "undefined";
        }

        public DefCatalog(IDbProvider conn, DataTableEx catalogCollection, DataRowEx catalog)
        {
            _connection = conn;
            _catalogCollection = catalogCollection;
            _catalogRecord = catalog;
        }

        #region IDefCatalog Members

        public string Name
        {
            // Returns the empty string when no row was supplied.
            get { return _catalogRecord != null ? (string)_catalogRecord["CATALOG_NAME"] : string.Empty; }
        }

        public IDataDictionary ExtProps
        {
            // One dictionary per catalog, so changes made through one reference are kept.
            get { return _extProps; }
        }
        #endregion
    }
}
