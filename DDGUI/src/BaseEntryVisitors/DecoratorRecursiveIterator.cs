/*
 * Decorates an inner BaseEntryVisitor. Each VisitX call is forwarded to the inner visitor first
 * and then passed to the base implementation, whose role, per its own comments, is visiting
 * children. The Visit override makes every child accept this decorator rather than the inner
 * visitor, so descent through nested entries stays inside the decorator while the inner visitor
 * handles one node per call. The inner visitor is fixed at construction, cannot be null and is
 * exposed read-only.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI.BaseEntryVisitors
{
    internal class DecoratorRecursiveIterator : DdVisitors.BaseEntryVisitor
    {
        #region Fields

        DdVisitors.BaseEntryVisitor visitor;

        #endregion

        /// <summary>
        /// Wraps the given visitor in a new decorator; a null argument throws from the constructor.
        /// </summary>
        static DdVisitors.BaseEntryVisitor Decorate(DdVisitors.BaseEntryVisitor entry)
        {
            return new DecoratorRecursiveIterator(entry);
        }

        public DecoratorRecursiveIterator(DdVisitors.BaseEntryVisitor internalVisitor)
        {
            // Null is rejected here because every VisitX override dereferences visitor without
            // checking it.
            if (internalVisitor == null)
                throw new ArgumentNullException();
            visitor = internalVisitor;
        }

        public DdVisitors.BaseEntryVisitor InternalVisitor
        {
            get { return visitor; }
        }

        /// <summary>
        /// Children accept this decorator, not the inner visitor, so each child is routed back
        /// through the forwarding methods below. A null children list is treated as having no
        /// children.
        /// </summary>
        protected override void Visit(BaseEntry o, List<BaseEntry> children)
        {
            // Обработка детей
            if (children != null)
            {
                foreach (BaseEntry child in children)
                {
                    child.AcceptVisitor(this);
                }
            }

        }

        #region BaseEntryVisitor Members

        /// <summary>
        /// Order matters: the inner handler sees the catalog before the base call reaches any of
        /// its descendants.
        /// </summary>
        public override void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            // Visitor's event handler 
            visitor.VisitCatalog(catalog, children);
            
            // Default execution (visiting children)
            base.VisitCatalog(catalog, children);
        }

        public override void VisitColumn(BaseEntryColumn column, List<BaseEntry> children)
        {
            // Visitor's event handler  
            visitor.VisitColumn(column, children);

            // Default execution (visiting children)
            base.VisitColumn(column, children);
        }

        public override void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children)
        {
            // Visitor's event handler  
            visitor.VisitConnection(connection, children);

            // Default execution (visiting children)
            base.VisitConnection(connection, children);
        }

        public override void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children)
        {
            // Visitor's event handler  
            visitor.VisitSchema(schema,children);

            //Default execution (visiting children)
            base.VisitSchema(schema, children);
        }

        /// <summary>
        /// This follows the same pattern as VisitCatalog; it is the method that
        /// BaseEntryTable.AcceptVisitor dispatches to.
        /// </summary>
        public override void VisitTable(BaseEntryTable table, List<BaseEntry> children)
        {
            // Visitor's event handler   
            visitor.VisitTable(table,children);

            // Default execution (visiting children)
            base.VisitTable(table, children);
        }

        #endregion

    }
}
