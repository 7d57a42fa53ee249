/*
 * Holds one table's catalog, schema and name for display in lists. It shows the name through the
 * wrapper's NormaliseName, using the current data dictionary base's name, and rebuilds the access
 * path on demand.
 */
using System.Collections.Generic;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class TablesItem
    {
        private string _tableName;
        private string _catalogName;
        private string _schemaName;
        private COblectModelWrapper _OMWrapper;

        /// <summary>
        /// Expects at least three entries, in the order catalog, schema, table.
        /// </summary>
        public TablesItem(List<string> tblAccessPath, COblectModelWrapper oblectModelWrapper)
        {
            _tableName = tblAccessPath[2];
            _catalogName = tblAccessPath[0];
            _schemaName = tblAccessPath[1];
            _OMWrapper = oblectModelWrapper;
        }

        /// <summary>
        /// Returns the same text as TableDisplayName, so list controls show the normalised name.
        /// </summary>
        public override string ToString()
        {
            return _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, _tableName, false);
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public string TableDisplayName
        {
            get { return _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, _tableName, false); }
        }

        public string CatalogName
        {
            get { return _catalogName; }
            set { _catalogName = value; }
        }

        public string SchemaName
        {
            get { return _schemaName; }
            set { _schemaName = value; }
        }

        public List<string> AccessPath
        {
            // A null or empty table name becomes a single space when the path is rebuilt; catalog
            // and schema pass through unchanged.
            get { return COblectModelWrapper.AccessPath(_catalogName, _schemaName, string.IsNullOrEmpty(_tableName)?" ":_tableName); }
        }
    }
}
