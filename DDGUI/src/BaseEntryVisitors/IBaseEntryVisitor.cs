/*
 * Declares a COM-hidden visitor over the entry tree with one method per entry kind: catalog,
 * column, connection, schema and table. Each call receives the entry together with a list of
 * BaseEntry children.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI.BaseEntryVisitors
{
    #region IBaseEntryVisitor

    [ComVisible(false)]
    public interface IBaseEntryVisitor
    {
        void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children);
        void VisitColumn(BaseEntryColumn column, List<BaseEntry> children);
        void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children);
        void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children);
        void VisitTable(BaseEntryTable table, List<BaseEntry> children);
    }

    #endregion
}
