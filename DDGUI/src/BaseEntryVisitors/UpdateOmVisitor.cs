/*
 * Refreshes the column metadata of an entry tree from the live database. VisitConnection looks up
 * the project connection by the entry's AccessName, opens it if needed, loads catalogs, schemas
 * and tables, and then walks the children. Catalog, schema and table visits set the matching
 * context field for their subtree and reset it to null afterwards. At a table, the column list is
 * loaded and updated, and each column then gets its metadata for the current catalog, schema and
 * table. Project must be set before the walk, or the connection level returns without visiting
 * anything.
 */
using System;
using System.Collections.Generic;
using DD.GUI.CcsOM;

namespace DD.GUI.BaseEntryVisitors
{
    class UpdateOmVisitor : IBaseEntryVisitor
    {
        /// <summary>
        /// Context of the walk in progress; catalog and schema stay null when no catalog or schema
        /// entry lies above the table.
        /// </summary>
        private string catalog;
        private string schema;
        private string table;
        private CcdbConnection connection;
        private IProject project;
        
        public IProject Project
        {
            get { return project; }
            set { project = value; }
        }

        public CcdbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        public string Catalog
        {
            get { return catalog; }
            set { catalog = value; }
        }

        public string Schema
        {
            get { return schema; }
            set { schema = value; }
        }

        public string Table
        {
            get { return table; }
            set { table = value; }
        }

        #region IBaseEntryVisitor interface implementation

        /// <summary>
        /// Project is kept, so the same visitor can run again on another tree.
        /// </summary>
        public void Clear()
        {
            catalog = null;
            schema = null;
            table = null;
            connection = null;
        }

        public void VisitDictionaryBase(DictionaryDataBase ddbase)
        {
            if (ddbase != null)
            {
                // Starts the walk at the dictionary's base entry.
                ddbase.Base.AcceptVisitor(this);
            }
        }

        public void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            if (catalog == null)
                return;

            Catalog = catalog.AccessName;
            
            if (children != null)
            {
                foreach (BaseEntry item in children)
                {
                    item.AcceptVisitor(this);
                }
            }
            
            // Reset so that a later sibling, or a table outside this catalog, does not pick up
            // this catalog's name.
            Catalog = null;
        }

        public void VisitColumn(BaseEntryColumn column, List<BaseEntry> children)
        {
            if (column == null)
                return;

            // A column is only updated during a table visit, the one place where Table is set.
            if (String.IsNullOrEmpty(Table))
                return;

            if ((Connection != null) && (connection.IsOpen))
            {
                connection.UpdateColumnMetadata(column, catalog, schema, table);
            }
        }

        public void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children)
        {
            if (connection == null)
                return;

            if (Project == null)
                return;

            this.Connection = Project.Connections[connection.AccessName];

            if (Connection != null)
            {
                //if not open connect to db                
                bool openFlag = !Connection.IsOpen;

                if (openFlag)
                {
                    Connection.Open();
                }

                //load catalogs, schemas, tables
                this.connection.OpenCatalogs();
                this.connection.OpenSchemas();
                this.connection.OpenTables();

                // Children are visited only if the connection is open at this point.
                if (children != null) if (Connection.IsOpen)
                {
                    foreach (BaseEntry item in children)
                    {
                        item.AcceptVisitor(this);
                    }
                }

                //if open by this function the close connection
                if (openFlag)
                {
                    Connection.Close();
                }
            }
        }

        public void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children)
        {
            if (schema == null)
                return;

            Schema = schema.AccessName;

            if (children != null)
            {
                foreach (BaseEntry item in children)
                {
                    item.AcceptVisitor(this);
                }
            }

            Schema = null;
        }

        public void VisitTable(BaseEntryTable table, List<BaseEntry> children)
        {
            if (table == null)
                return;

            // A table reached without an open connection is skipped, and so are its columns.
            if ((connection == null) || (!connection.IsOpen))
                return;

            Table = table.AccessName;

            //load column metadatas
            connection.OpenColumns(catalog,schema,this.table);
            //update column metadatas
            connection.UpdateColumnList(table, catalog, schema);
            
            // Walks the table's ChildItems rather than the children argument, and only after
            // UpdateColumnList has run.
            if (table.ChildItems != null)
            {
                foreach (BaseEntry item in table.ChildItems)
                {
                    item.AcceptVisitor(this);
                }
            }

            Table = null;
        }

        #endregion
    }
}
