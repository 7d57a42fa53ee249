using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI.CcsOM
{
    /// <summary>
    /// Helper class for passing metadata (structural information) between COblectDataModel class and the COM world
    /// It describes an SQL table with it's columns and foreign keys
    /// </summary>
    [ComVisible(false)]
    public class CCTableMetadata
    {
        /// <summary>
        /// These describe the table as passed to and from COM. Alias holds the SQL alias. The
        /// collections are created once and exposed read-write through IList, so callers fill them
        /// directly.
        /// </summary>
        private string catalog;        // catalog (database) name of the table
        private string schema;          // schema name of the table
        private string name;            // name of the table
        private string alias;           // [SQL] alias name of the table
        private List<CCColumn> columns = new List<CCColumn>();      // collecions of the columns of the table
        private List<CCForeignKey> foreignKeys = new List<CCForeignKey>(); // collection of the forreign keys of the table
        private List<string> primaryKeys = new List<string>(); // collection of the primar keys of the taleb

        public string Catalog
        {
            get { return catalog; }
            set { catalog = value; }
        }        
        public string Schema
        {
            get { return schema; }
            set { schema = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }
        public IList<CCColumn> Columns { get { return columns; } }
        public IList<CCForeignKey> ForeingKeys { get { return foreignKeys; } }
        public IList<string> PrimaryKeys { get { return primaryKeys; } }
    }
}
