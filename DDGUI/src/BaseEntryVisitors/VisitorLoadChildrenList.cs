/*
 * Fills tree entries with their child entries from the lists held by a CcdbConnection. A
 * connection entry gets one child per catalog name, a catalog entry one per schema name, and a
 * schema entry one per table name, each added through a shared VisitorAddChildren that is given
 * the entry and the name. Connection must be set before visiting. A null entry, a null Connection
 * or a null list on the connection adds nothing. The children list argument is never read.
 */
using System.Collections.Generic;
using DD.GUI.CcsOM;
using DD.GUI.DdVisitors;


namespace DD.GUI.BaseEntryVisitors {
    internal class VisitorLoadChildrenList : BaseEntryVisitor {
        private CcdbConnection connection;

        public CcdbConnection Connection {
            get { return connection; }
            set { connection = value; }
        }

        VisitorAddChildren addChildrenVisitor = new VisitorAddChildren();

        /// <summary>
        /// Any other kind of entry is given no children by this visitor.
        /// </summary>
        protected override void Visit( BaseEntry o, List<BaseEntry> children ) {
            
        }

        public override void VisitCatalog( BaseEntryCatalog catalog, List<BaseEntry> children ) {
            if(catalog == null) {
                return;
            }

            if(Connection == null) {
                return;
            }

            if (Connection.Schemes != null)
            {
                // Every record in Connection.Schemes is added, with no filtering by the name of
                // the catalog being visited.
                foreach (CcdbRecord item in Connection.Schemes)
                {
                    addChildrenVisitor.AddChildren(catalog, item.SchemaName);
                }
            }
        }

        public override void VisitConnection( BaseEntryConnection connection, List<BaseEntry> children ) {
            if(connection == null) {
                return;
            }

            if(Connection == null) {
                return;
            }

            if (Connection.Catalogs != null)
            {
                foreach (CcdbRecord item in Connection.Catalogs)
                {
                    addChildrenVisitor.AddChildren(connection, item.CatalogName);
                }
            }
        }

        public override void VisitSchema( BaseEntrySchema schema, List<BaseEntry> children ) {
            if(schema == null) {
                return;
            }

            if(Connection == null) {
                return;
            }

            if (Connection.Tables != null){
                // Every record in Connection.Tables is added, with no filtering by the name of the
                // schema being visited.
                foreach (CcdbTableRecord item in Connection.Tables)
                {
                    addChildrenVisitor.AddChildren(schema, item.TableName);
                }
            }
        }
    }
}
