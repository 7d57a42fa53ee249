/*
 * Visitors and a command that work over the cached database tree. BaseCacheVisitorElementKeeper
 * remembers the last item passed to VisitBase. SyncCommandGetCatalog finds a catalog entry in the
 * object model and creates it when it is missing. BaseCacheVisitorKeyStatusUpdater walks
 * connection, catalog, schema, table and column in that order, keeping the live connection, the
 * current catalog and schema, and one table's key lookups in fields. It sets each loaded column's
 * primary-key and foreign-key flags from the database schema. BaseCacheVisitorGetTablesList
 * collects table and query names together with their catalog and schema.
 */
namespace DataDictionaryTree.Database
{
    using System;
    using System.Collections.Generic;
    using DataDictionaryTree.Database;
    using CCDB;
    using DD.GUI;

    internal class BaseCacheVisitorElementKeeper: BaseCacheVisitor
    {
        private BaseCacheItem lastVisitedElement;

        public BaseCacheVisitorElementKeeper()
        {
            lastVisitedElement = null;
        }

        public BaseCacheItem Element
        {
            get
            {
                return lastVisitedElement;
            }
        }

        public void Reset()
        {
            lastVisitedElement = null;
        }

        /// <summary>
        /// Null items are ignored, so Element keeps the previous item; call Reset before reusing
        /// the keeper.
        /// </summary>
        protected override void VisitBase(BaseCacheItem item)
        {
            if (item != null)
            {
                lastVisitedElement = item;
            }
        }
    }

    internal class SyncCommandGetCatalog : DataDictionaryTree.Database.Sync.ISyncCommand
    {
        private string baseName;
        private string catalogName;
        private DD.GUI.COblectModelWrapper om;
        private DD.GUI.BaseEntry catalogEntry;

        public SyncCommandGetCatalog(string catalogName, string connectionName, DD.GUI.COblectModelWrapper om)
        {
            this.baseName = connectionName;
            this.catalogName = catalogName;
            this.om = om;
            this.catalogEntry = null;
        }

        public DD.GUI.BaseEntry CatalogEntry
        {
            get
            {
                return catalogEntry;
            }
        }

        public void Execute()
        {
            if (baseName == null || om == null)
            {
                return;
            }

            if (catalogName == null)
            {
                return;
            }

            // Looks the catalog up under the connection name, using a one-element name list.
            List<string> names = new List<string>(new string[] { catalogName });
            catalogEntry = om.GetEntry(baseName, names);
            
            // When the lookup fails, creating the catalog supplies the entry. CatalogEntry stays
            // null if creation also returns null.
            if (catalogEntry == null)
            {
                DataDictionaryTree.Database.Sync.SyncCommandCreateCatalog cc = new DataDictionaryTree.Database.Sync.SyncCommandCreateCatalog(this.catalogName, this.baseName, this.om);
                cc.Execute();
                this.catalogEntry = cc.CatalogEntry;
            }
        }
    }

    internal class BaseCacheVisitorKeyStatusUpdater : BaseCacheVisitor
    {
        /// <summary>
        /// Filled from the open connection at the start of Visit(BaseCacheConnection) and emptied
        /// in its finally block. Each matched table is removed, so the list holds only database
        /// tables not yet matched.
        /// </summary>
        private List<IDefTable> tables = new List<IDefTable>();
        /// <summary>
        /// Both dictionaries are keyed by the Undelimiter result for field names. They hold entries
        /// only for the table being visited and are cleared after each table.
        /// </summary>
        private Dictionary<string, IDefField> primaryKeysDictionary = new Dictionary<string, IDefField>();
        private Dictionary<string, IDefForeignKey> foreignKeysDictionary = new Dictionary<string, IDefForeignKey>();
        private IConnection connection;
        private string catalog;
        private string schema;

        /// <summary>
        /// Non-null items are descended into without touching any state, so items lying between the
        /// visited levels are passed through.
        /// </summary>
        protected override void VisitBase(DataDictionaryTree.Database.BaseCacheItem item)
        {
            if (item != null)
            {
                foreach (BaseCacheItem bci in item.Children)
                {
                    bci.Accept(this);
                }
            }
        }

        public override void Visit(DataDictionaryTree.Database.BaseCacheConnection connection)
        {
            if (connection == null)
            {
                return;
            }

            try
            {
                // The finally block below also runs on the early return, so the connection and the
                // table list never outlive this call.
                this.connection = connection.GetConnection();

                // Only an open connection is used; otherwise nothing under this connection is
                // updated.
                if (!ValidateConnection(this.connection))
                {
                    return;
                }

                this.connection.OpenSchema(OpenSchemaType.DBSchemaTables);
                for (int i = 0; i < this.connection.Tables.Count; i++)
                {
                    IDBObject dbObj = this.connection.Tables[i];
                    if (dbObj is IDefTable)
                    {
                        this.tables.Add((IDefTable)dbObj);
                    }
                }

                foreach (BaseCacheItem bci in connection.Children)
                {
                    bci.Accept(this);
                }
            }
            finally
            {
                this.connection = null;
                this.tables.Clear();
            }
        }

        public override void Visit(DataDictionaryTree.Database.BaseCacheCatalog catalog)
        {
            if (catalog == null)
            {
                return;
            }
            if (this.connection == null)
            {
                return;
            }
            // Also returns when no connection visit is in progress. A connection bound to a
            // catalog skips every other catalog (ordinal, case-sensitive), while a null connection
            // catalog lets every catalog through.
            if (this.connection.Catalog != null && !string.Equals(this.connection.Catalog, catalog.Name))
            {
                return;
            }

            // set current catalog
            this.catalog = catalog.Name;
            try
            {

                foreach (BaseCacheItem bci in catalog.Children)
                {
                    bci.Accept(this);
                }
            }
            finally 
            {
                this.catalog = null;
            }

        }

        public override void Visit(DataDictionaryTree.Database.BaseCacheSchema schema)
        {
            if (schema == null)
            {
                return;
            }
            if (this.connection == null)
            {
                return;
            }
            // Same filter as for catalogs, applied to the connection's schema.
            if (this.connection.Schema != null && !string.Equals(this.connection.Schema, schema.Name))
            {
                return;
            }

            // set current schema
            this.schema = schema.Name;
            try
            {
                foreach (BaseCacheItem bci in schema.Children)
                {
                    bci.Accept(this);
                }
            }
            finally
            {
                this.schema = null;
            }

        }

        public override void Visit(DataDictionaryTree.Database.BaseCacheTable table)
        {
            if (table == null)
            {
                return;
            }
            if (this.connection == null)
            {
                return;
            }

            IDefTable foundTable = null;

            bool matched = false;
            foreach(IDefTable dTable in tables)
            {
                // The first match wins. Catalog and schema come from the enclosing visits and are
                // null when none happened. string.Equals treats two nulls as equal, so a table
                // reached under a schema with no catalog visit matches a database table whose
                // Catalog is null.
                matched = MatchTables(dTable, table, this.catalog, this.schema);
                if (matched)
                {
                    foundTable = dTable;
                    break;
                }
            }



            if (matched)
            {
                // Removing the match means a second cache table with the same catalog, schema and
                // name finds no match and is left unchanged.
                tables.Remove(foundTable);

                try
                {



                    // Tables whose columns were never loaded are skipped, so only cached columns
                    // get flags.
                    if (table.ChildrenLoaded)
                    {

                        
                        foundTable.OpenSchemaUnsort();
                        foundTable.FetchForeignKeys();

                        for (int fieldIx = 0; fieldIx < foundTable.Fields.Count; fieldIx++)
                        {
                            IDefField field = foundTable.Fields[fieldIx];
                            if (field.IsPrimaryKey != 0)
                            {
                                string fieldName = Undelimiter(field.Name, this.connection.FieldLeftDelimiter, this.connection.FieldRightDelimiter);
                                // When several fields give the same name after Undelimiter, the
                                // first field is kept.
                                if (!primaryKeysDictionary.ContainsKey(fieldName))
                                {
                                    primaryKeysDictionary.Add(fieldName, field);
                                }
                            }
                        }

                        for (int keyIx = 0; keyIx < foundTable.ForeignKeys.Count; keyIx++)
                        {
                            IDefForeignKey key = foundTable.ForeignKeys[keyIx];
                            string fieldName = Undelimiter(key.FKColumnName, this.connection.FieldLeftDelimiter, this.connection.FieldRightDelimiter);
                            if (!foreignKeysDictionary.ContainsKey(fieldName))
                            {
                                foreignKeysDictionary.Add(fieldName, key);
                            }
                        }

                        foreach (BaseCacheItem bci in table.Children)
                        {
                            bci.Accept(this);
                        }
                    }

                }
                finally
                {
                    // Cleared even when loading throws, so the next table starts with empty
                    // lookups.
                    foreignKeysDictionary.Clear();
                    primaryKeysDictionary.Clear();
                }


            }
        }

        public override void Visit(DataDictionaryTree.Database.BaseCacheColumn column)
        {
            if (column == null)
            {
                return;
            }

            // The lookup uses column.Name as it stands, with the dictionaries' default ordinal,
            // case-sensitive comparer. A column visited outside a table visit finds empty
            // dictionaries and gets both flags set to false.
            column.PrimaryKey = primaryKeysDictionary.ContainsKey(column.Name);
            column.ForeignKey = foreignKeysDictionary.ContainsKey(column.Name);
        }

        private bool MatchTables(IDefTable defTable, BaseCacheTable table, string catalog, string schema)
        {
            return string.Equals(defTable.Catalog, catalog) &&
                string.Equals(defTable.Schema, schema) &&
                string.Equals(defTable.Name, table.Name);
        }

        private bool ValidateConnection(IConnection connection)
        {
            return (connection != null) && (connection.State == ConnectionStates.Open);
        }
    }

    /// <summary>
    /// Collects the names of tables and queries into Tables and, in the same order, TableInfo
    /// records into TablesInfoList. Entries are only appended, so one instance accumulates across
    /// all visits and keeps duplicates.
    /// </summary>
    internal class BaseCacheVisitorGetTablesList : BaseCacheVisitorRecursive
    {
        private List<string> tables;

        private List<DD.GUI.TableInfo> tablesInfoList;
        private BaseCacheVisitorGetCatalogSchema getCatalogSchemaVisitor;
        
        public BaseCacheVisitorGetTablesList()
        {
            tables = new List<string>();
            tablesInfoList = new List<DD.GUI.TableInfo>();
            getCatalogSchemaVisitor = new BaseCacheVisitorGetCatalogSchema();
        }

        public List<string> Tables
        {
            get
            {
                return tables;
            }
        }

        public List<DD.GUI.TableInfo> TablesInfoList
        {
            get
            {
                return tablesInfoList;
            }
        }

        public override void Visit(BaseCacheTable table)
        {
            base.Visit(table);
            if (table != null)
            {
                tables.Add(table.Name);
                // The helper visitor is reused. Its Catalog and Schema describe the item just
                // passed to GetCatalogSchema, so they are read right away.
                getCatalogSchemaVisitor.GetCatalogSchema(table);
                DD.GUI.TableInfo tableInfo = new DD.GUI.TableInfo(table.Name, getCatalogSchemaVisitor.Catalog, getCatalogSchemaVisitor.Schema, "TABLE");
                tablesInfoList.Add(tableInfo);

            }
        }

        public override void Visit(BaseCacheQuery query)
        {
            base.Visit(query);
            if (query != null)
            {
                // Queries go into the same Tables list as tables; only the type string in
                // TableInfo tells them apart.
                tables.Add(query.Name);
                getCatalogSchemaVisitor.GetCatalogSchema(query);

                DD.GUI.TableInfo queryInfo = new DD.GUI.TableInfo(query.Name, getCatalogSchemaVisitor.Catalog, getCatalogSchemaVisitor.Schema, "QUERY");
                tablesInfoList.Add(queryInfo);

            }
        }
    }
}
