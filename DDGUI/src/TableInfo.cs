using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    /// <summary>
    /// Encapsulates Table information
    /// </summary>
    [ComVisible(false)]
    public class TableInfo
    {
        /// <summary>
        /// backing store for the table name
        /// </summary>
        private string _tableName;
        /// <summary>
        /// backing store for the schema name
        /// </summary>
        private string _schemaName;
        /// <summary>
        /// backing store for the catalog name
        /// </summary>
        private string _catalogName;
        /// <summary>
        /// backing store of the table type
        /// </summary>
        public string TableType = "TABLE";

        /// <summary>
        /// Initializes a new instance of the TableInfo class
        /// </summary>
        public TableInfo()
        {
            // The parameterless form leaves the table name null while schema and catalog get the
            // placeholder "undefined", so AccessPath sees a null name.
            _schemaName = "undefined";
            _catalogName = "undefined";
        }

        /// <summary>
        /// Initializes a new instance of the TableInfo class
        /// </summary>
        /// <param name="tableName">the name of this table</param>
        public TableInfo(string tableName)
        {
            _tableName = tableName;
            // Schema and catalog are not known from a bare name, so both carry the placeholder
            // "undefined" rather than null.
            _schemaName = "undefined";
            _catalogName = "undefined";
        }

        /// <summary>
        /// Initializes a new instance of the TableInfo class
        /// </summary>
        /// <param name="tableName">the name of this table</param>
        /// <param name="catalogName">the name of the table's catalog</param>
        /// <param name="schemaName">the name of the table's schema</param>
        /// <param name="tableType">the type of this table</param>
        public TableInfo(string tableName, string catalogName, string schemaName, string tableType)
        {
            // No placeholder is applied here; null catalog or schema arguments are stored as
            // given.
            _tableName = tableName;
            _schemaName = schemaName;
            _catalogName = catalogName;
            TableType = tableType;
        }
        
        /// <summary>
        /// Gets or sets the name of this Table
        /// </summary>
        public string Name
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the table's schema
        /// </summary>
        public string SchemaName
        {
            get { return _schemaName; }
            set { _schemaName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the table's catalog
        /// </summary>
        public string CatalogName
        {
            get { return _catalogName; }
            set { _catalogName = value; }
        }

        /// <summary>
        /// Gets the tables access path
        /// </summary>
        public System.Collections.Generic.List<string> AccessPath
        {
            // A new list is built from the current catalog, schema and name on every read, so
            // changes to the list do not flow back into this object.
            get
            {
                return COblectModelWrapper.AccessPath(CatalogName, SchemaName, Name);
            }
        }
    }
}
