/*
 * Holds table items that all share one object model wrapper, building each item from the catalog,
 * schema and table names of a table list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DD.GUI.Database
{
    internal class TableItemCollection : Collection<TablesItem>
    {
        private COblectModelWrapper omw;

        public TableItemCollection(COblectModelWrapper omw)
        {
            this.omw = omw;
        }

        /// <summary>
        /// Wraps the given list instead of copying it.
        /// </summary>
        public TableItemCollection(COblectModelWrapper omw, IList<TablesItem> list)
            : base(list)
        {
            this.omw = omw;
        }

        public TableItemCollection(COblectModelWrapper omw, TableList tableList)
        {
            this.omw = omw;
            ImportList(tableList);
        }

        public COblectModelWrapper ObjectModel
        {
            get { return omw; }
            set { omw = value; }
        }

        /// <summary>
        /// Replaces the contents: existing items are removed first, and a null list leaves the
        /// collection empty. Each record becomes an item with the path {catalog, schema, table} and
        /// the current wrapper.
        /// </summary>
        public void ImportList(TableList tableList)
        {
            Clear();
            if (tableList != null)
            {
                foreach (TableRecord record in tableList)
                {
                    string[] vals = { record.CatalogName, record.SchemaName, record.TableName };
                    List<string> arP = new List<string>(vals);
                    Add(new TablesItem(arP, omw));
                }
            }
        }
    }
}
