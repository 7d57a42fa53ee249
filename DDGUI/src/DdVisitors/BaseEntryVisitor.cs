/*
 * Base of the entry visitors: each typed Visit method is virtual and by default forwards the entry
 * and its children to the one abstract Visit, so a subclass can treat every entry type alike and
 * override only the types that need their own handling.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DD.GUI.BaseEntryVisitors;

namespace DD.GUI.DdVisitors
{
    [ComVisible(false)]
    abstract public class BaseEntryVisitor : IBaseEntryVisitor
    {
        public BaseEntryVisitor() { }

        public virtual void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children) => Visit(catalog, children);
        public virtual void VisitColumn(BaseEntryColumn column, List<BaseEntry> children) => Visit(column, children);
        public virtual void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children) => Visit(connection, children);
        public virtual void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children) => Visit(schema, children);
        public virtual void VisitTable(BaseEntryTable table, List<BaseEntry> children) => Visit(table, children);
        abstract protected void Visit(BaseEntry o, List<BaseEntry> children);       
    }
}
