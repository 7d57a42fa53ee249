/*
 * Walks a tree of base entries from connection down to columns and, for each column, hands the
 * path of catalog, schema, table and column access names to a FillEditControlCommand that fills
 * that column's edit control metadata. Each Visit method records the visited entry's access name
 * in a field and then visits the children, so these fields carry the current position down the
 * tree. Every level does work only while a connection is already set. VisitConnection also needs
 * Project, and the project's connection of the same name replaces the current one and is forwarded
 * to the fill command. VisitCatalog needs Catalog set beforehand, and columns are filled only
 * after a table has been visited.
 */
using System.Collections.Generic;
using DD.GUI.CcsOM;
using DD.GUI.DdVisitors;
using DD.GUI.ExtProperties;

namespace DD.GUI.BaseEntryVisitors
{
    /// <summary>
    /// Refreshes edit control metadata of the visited table columns.
    /// </summary>
    internal class RefreshControlPropertiesVisitor : BaseEntryVisitor
    {
        /// <summary>
        /// Access name of the catalog being walked. VisitCatalog proceeds only while this is
        /// non-null, then overwrites it with the visited catalog's name.
        /// </summary>
        private string catalog;
        /// <summary>
        /// Connection catalog to match with referenced table.
        /// </summary>
        public string Catalog
        {
            get { return catalog; }
            set { catalog = value; }
        }

        /// <summary>
        /// Source of the connections that VisitConnection looks up by access name; without it, that
        /// method stops before touching any children.
        /// </summary>
        private CcsOM.IProject project;
        /// <summary>
        /// Project.
        /// </summary>
        public CcsOM.IProject Project
        {
            get { return project; }
            set { project = value; }
        }

        private CcsOM.CcdbConnection connection;
        /// <summary>
        /// Connection.
        /// </summary>
        public CcsOM.CcdbConnection Connection
        {
            get { return connection; }
            set { connection = value;
                // The fill command is created by its field initializer, so it already exists when
                // this setter forwards the value to it.
                fillEditControlStrategy.Connection = value;
            }
        }

        private string schema;
        /// <summary>
        /// Referenced table schema.
        /// </summary>
        public string Schema
        {
            get { return schema; }
            set { schema = value; }
        }

        private string table;
        /// <summary>
        /// Access name of the current table, set by VisitTable; VisitColumn does nothing while it
        /// is null or empty.
        /// </summary>
        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        private FillEditControlCommand fillEditControlStrategy = new FillEditControlCommand();
        /// <summary>
        /// Fill edit control metadata.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="catalog"></param>
        /// <param name="schema"></param>
        /// <param name="table"></param>
        private void FillEditControl(BaseEntryColumn column, string catalog, string schema, string table)
        {
            // Path order is catalog, schema, table, column. For example, catalog "C", schema "S",
            // table "T" and column "ID" give {"C","S","T","ID"}. Catalog and schema may still be
            // null here, since VisitColumn checks only the table.
            string[] accessPath = { catalog, schema, table, column.AccessName };
            if (fillEditControlStrategy != null)
            {
                fillEditControlStrategy.FillBaseEntry(column, accessPath);
            }
        }

        #region BaseEntryVisitor Members

        /// <summary>
        /// Entries of any other kind are ignored, and their children are not visited.
        /// </summary>
        protected override void Visit(BaseEntry o, List<BaseEntry> children)
        {
        }

        public override void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            // With no connection nothing below can be filled, so the whole subtree is skipped.
            if(connection == null)
            {
                return;
            }
            if(this.catalog == null)
            {
                return;
            }

            // Every column reached below this catalog uses this name as the first path element.
            this.Catalog = catalog.AccessName;
            if (null != children)
            {
                foreach(BaseEntry childEntry in children)
                {
                    childEntry.AcceptVisitor(this);
                }
            }
        }

        public override void VisitColumn(BaseEntryColumn column, List<BaseEntry> children)
        {
            if (connection == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(table))
            {
                return;
            }

            if (column == null)
            {
                return;
            }

            FillEditControl(column, catalog, schema, table);
        }

        public override void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children)
        {
            if(project == null)
            {
                return;
            }
            // Requires a connection already set from outside; the connection found by name in the
            // project then replaces it.
            if(this.connection == null)
            {
                return;
            }
            // Setting through the property setter keeps the fill command on the same
            // connection as the visitor.
            this.Connection = project.Connections[connection.AccessName];
            // If the lookup gave no connection, the children are skipped, and later visits return
            // early until Connection is set again.
            if (this.connection != null && children != null)
            {
                foreach (BaseEntry childEntry in children)
                {
                    childEntry.AcceptVisitor(this);
                }
            }
        }

        public override void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children)
        {
            if (connection == null)
            {
                return;
            }

            if (schema == null)
            {
                return;
            }

            // Kept until the next schema is visited; it becomes the second path element.
            this.schema = schema.AccessName;
            if (null != children)
            {
                foreach (BaseEntry childEntry in children)
                {
                    childEntry.AcceptVisitor(this);
                }
            }
        }

        public override void VisitTable(BaseEntryTable table, List<BaseEntry> children)
        {
            if (connection == null)
            {
                return;
            }
            if (table == null)
            {
                return;
            }

            // Overwritten for each table, so columns always pair with the table visited most
            // recently.
            this.table = table.AccessName;
            if (null != children)
            {
                foreach (BaseEntry childEntry in children)
                {
                    childEntry.AcceptVisitor(this);
                }
            }
        }

        #endregion
    }
}
