/*
 * Visitor that acts only on catalog entries. It asks the assigned connection for the schema list
 * under the catalog's access name, opening the connection just for this call when it was closed,
 * then hands the catalog to the base handling. With no connection set it does nothing.
 */
using System.Collections.Generic;
using DD.GUI.CcsOM;

namespace DD.GUI.BaseEntryVisitors
{
    class DatabaseLoader : DdVisitors.BaseEntryVisitor
    {
        private CcdbConnection connection;
        public CcdbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override void Visit(BaseEntry o, List<BaseEntry> children)
        {
            
        }

        public override void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            if (catalog == null)
            {
                return;
            }
            if (Connection == null)
            {
                return;
            }
            // wasOpen is true when the connection was closed on entry, so only a connection opened
            // here is closed again below, and a caller's open connection stays open.
            bool wasOpen = !Connection.IsOpen;
            if (!Connection.IsOpen)
            {
                Connection.Open();
            }
            Connection.GetSchemaList(catalog.AccessName);
            _ = Connection.Catalogs;
            if (wasOpen)
            {
                Connection.Close();
            }
            base.VisitCatalog(catalog, children);
        }
    }
}
