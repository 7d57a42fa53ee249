/*
 * Finds one entry in a connection tree by its access path, whose elements name a catalog, a
 * schema, a table and a column in that order. The tree drives the walk through AcceptVisitor. A
 * connection passes the visitor to all its children. Each lower level compares its AccessName with
 * its own path slot and descends only on a match. The entry whose level equals the path length is
 * stored in Entry and in the matching typed property. Results persist between walks and change
 * only on a match, so set AccessPath and call Clear before each walk.
 */
using DD.GUI.CcsOM;
using System;
using System.Collections.Generic;

namespace DD.GUI.BaseEntryVisitors
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class GetElementVisitor : IBaseEntryVisitor
    {
        /// <summary>
        /// Index 0 is the catalog, 1 the schema, 2 the table and 3 the column; the array length
        /// decides which level ends the search. Clear leaves this array as it is.
        /// </summary>
        private string[] accessPath;

        /// <summary>
        /// Holds the match of any kind; when siblings share a name, the one visited last overwrites
        /// the earlier one.
        /// </summary>
        private BaseEntry entry;
        private BaseEntryCatalog catalogEntry;
        private BaseEntryColumn columnEntry;
        private BaseEntrySchema schemaEntry;
        private BaseEntryTable tableEntry;

        public string[] AccessPath
        {
            get { return accessPath; }
            set { accessPath = value; }
        }

        public BaseEntry Entry
        {
            get { return entry; }
        }

        public BaseEntryCatalog CatalogEntry
        {
            get { return catalogEntry; }
        }

        public BaseEntryColumn ColumnEntry
        {
            get { return columnEntry; }
        }

        public BaseEntrySchema SchemaEntry
        {
            get { return schemaEntry; }
        }

        public BaseEntryTable TableEntry
        {
            get { return tableEntry; }
        }

        #region IBaseEntryVisitor interface implementation
        
        public void Clear()
        {
            entry = null;
            catalogEntry = null;
            columnEntry = null;
            schemaEntry = null;
            tableEntry = null;
        }

        public void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            if (catalog == null)
                return;

            if ((accessPath == null) || (accessPath.Length < 1))
                return;

            // string.Equals with a string argument compares ordinally, so the match is
            // case-sensitive.
            if (!catalog.AccessName.Equals(accessPath[0]))
                return;

            // Example: the path {"db","dbo","Orders"} has length 3. The catalog "db" and the
            // schema "dbo" both pass the visitor on, and the table "Orders" is stored because 3 is
            // not greater than 3.
            if (accessPath.Length > 1)
            {
                if (children != null)
                {
                    foreach (BaseEntry item in children)
                    {
                        item.AcceptVisitor(this);
                    }
                }
            }
            else
            {
                catalogEntry = catalog;
                entry = catalog;
            }
        }

        public void VisitColumn(BaseEntryColumn column, List<BaseEntry> children)
        {
            if (column == null)
                return;

            if ((accessPath == null) || (accessPath.Length < 4))
                return;

            if (!column.AccessName.Equals(accessPath[3]))
                return;

            // Columns have no deeper level, so a path longer than four elements matches nothing at
            // all.
            if (accessPath.Length == 4)
            {
                columnEntry = column;
                entry = column;
            }
        }

        public void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children)
        {
            // The connection has no path slot and does no name check; every child is tried against
            // accessPath[0].
            if (children != null)
            {
                foreach (BaseEntry item in children)
                {
                    item.AcceptVisitor(this);
                }
            }
        }

        public void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children)
        {
            if (schema == null)
                return;

            if ((accessPath == null) || (accessPath.Length < 2))
                return;

            if (!schema.AccessName.Equals(accessPath[1]))
                return;

            if (accessPath.Length > 2)
            {
                if (children != null)
                {
                    foreach (BaseEntry item in children)
                    {
                        item.AcceptVisitor(this);
                    }
                }
            }
            else
            {
                schemaEntry = schema;
                entry = schema;
            }
        }

        public void VisitTable(BaseEntryTable table, List<BaseEntry> children)
        {
            if (table == null)
                return;

            if ((accessPath == null) || (accessPath.Length < 3))
                return;

            if (!table.AccessName.Equals(accessPath[2]))
                return;

            if (accessPath.Length > 3)
            {
                if (children != null)
                {
                    foreach (BaseEntry item in children)
                    {
                        item.AcceptVisitor(this);
                    }
                }
            }
            else
            {
                tableEntry = table;
                entry = table;
            }
        }
        #endregion
    }
}
