/*
 * Adds one named child under an entry, and the parent's type decides the child's type: a
 * connection gets a catalog, a catalog a schema, a schema a table and a table a column.
 * AddChildren stores the name and lets the parent accept this visitor so the matching Visit method
 * runs. It then clears the name so it cannot carry into a later call. Column entries fall through
 * to the empty Visit and get nothing. No child is added when one with the same access name already
 * exists.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI.BaseEntryVisitors
{
    class VisitorAddChildren : DdVisitors.BaseEntryVisitor
    {
        private string childrenName;
        public string ChildrenName
        {
            get { return childrenName; }
            set { childrenName = value; }
        }
        /// <summary>
        /// A null parent adds nothing; a null or empty name is rejected inside each Visit method.
        /// </summary>
        public void AddChildren(BaseEntry parent, string childrenName)
        {
            if(parent == null)
            {
                return;
            }
            ChildrenName = childrenName;
            parent.AcceptVisitor(this);            
            Clear();
        }

        /// <summary>
        /// Scans the children in order and stops at the first whose AccessName equals ChildrenName
        /// under ordinal, case-sensitive comparison; an empty child list gives false.
        /// </summary>
        private Boolean Exist(BaseEntry parent, string childrenName)
        {
            Boolean match = false;
            for (int i = 0; i < parent.ChildItems.Count && !match; i++)
            {
                match = string.Equals(parent.ChildItems[i].AccessName, ChildrenName);
            }
            return match;
        }

        private void Clear()
        {
            ChildrenName = null;
        }

        /// <summary>
        /// Entry types without their own override end here, so nothing is added for them.
        /// </summary>
        protected override void Visit(BaseEntry o, List<BaseEntry> children)        {}
        public override void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            if (catalog == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(ChildrenName))
            {
                return;
            }
            if (!Exist(catalog,childrenName))
            {
                catalog.ChildItems.Add(BaseEntryFactory.InstanceBaseEntrySchema(ChildrenName));
            }
        }
        public override void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children)
        {
            if (connection == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(ChildrenName))
            {
                return;
            }
            if (!Exist(connection, childrenName))
            {
                connection.ChildItems.Add(BaseEntryFactory.InstanceBaseEntryCatalog(ChildrenName));
            }
        }
        public override void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children)
        {
            if (schema == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(ChildrenName))
            {
                return;
            }
            if (!Exist(schema, childrenName))
            {
                schema.ChildItems.Add(BaseEntryFactory.InstanceBaseEntryTable(ChildrenName));
            }
        }
        public override void VisitTable(BaseEntryTable table, List<BaseEntry> children)
        {
            if (table == null)
            {
                return;
            }
            if(string.IsNullOrEmpty(ChildrenName))
            {
                return;
            }
            if (!Exist(table, childrenName))
            {
                table.ChildItems.Add(BaseEntryFactory.InstanceBaseEntryColumn(ChildrenName));
            }
        }
    }
}
