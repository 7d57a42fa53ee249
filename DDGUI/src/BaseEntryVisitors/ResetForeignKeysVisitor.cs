/*
 * Walks a connection tree and removes the "ddforeignkey" property from every column it reaches.
 * The connection, catalog, schema and table levels only pass the visitor on to their children. The
 * column level does the removal and goes no further.
 */
using DD.GUI.CcsOM;
using System.Collections.Generic;

namespace DD.GUI.BaseEntryVisitors
{
    class ResetForeignKeysVisitor : IBaseEntryVisitor
    {
        #region ctors

        public ResetForeignKeysVisitor()
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Null children mark a level with nothing below it, so nothing is visited.
        /// </summary>
        private void VisitChildren(List<BaseEntry> children)
        {
            if (children == null)
                return;

            foreach (BaseEntry item in children)
            {
                item.AcceptVisitor(this);
            }
        }


        #endregion
        
        #region IBaseEntryVisitor interface implementation
        public void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            VisitChildren(children);
        }

        public void VisitColumn(BaseEntryColumn column, List<BaseEntry> children)
        {
            if (column == null)
                return;

            if (column.Properties == null)
                return;

            // Columns without this key are left as they are, as are columns without a property
            // collection.
            if (column.Properties.ContainsKey("ddforeignkey"))
            {
                column.Properties.Remove("ddforeignkey");
            }
        }

        public void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children)
        {
            VisitChildren(children);
        }

        public void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children)
        {
            VisitChildren(children);
        }

        public void VisitTable(BaseEntryTable table, List<BaseEntry> children)
        {
            VisitChildren(children);
        }
        #endregion
    }
}
