using System;
using System.Collections.Generic;
using DataDictionaryTree;
using DataDictionaryTree.Database;
using DD.GUI;
using DD.GUI.Database;
using DataDictionaryTree.DDTreeControl;

namespace DataDictionaryTree.Model
{
    /// <summary>
    /// Exposes a cache connection to the dictionary model: adding tables, listing tables and
    /// listing columns.
    /// </summary>
    class ConnectionWrapper : IDdConnection
    {
        #region Fields

        COblectModelWrapper omw;
        BaseCacheConnection connection;

        #endregion

        #region Ctor

        /// <summary>
        /// Parameterized ctor.
        /// </summary>
        /// <param name="omw"><see cref="DD.GUI.COblectModelWrapper"/>.</param>
        /// <param name="connection"><see cref="BaseCacheConnection"/>.</param>
        /// <exception cref="System.ArgumentNullException">Any argument is null.</exception>
        public ConnectionWrapper(COblectModelWrapper omw, BaseCacheConnection connection)
        {
            if (omw == null)
            {
                throw new ArgumentNullException("omw");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            this.omw = omw;
            this.connection = connection;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the catalog of the <paramref name="catalogName"/>.
        /// </summary>
        /// <param name="catalogName">The name of the catalog to add.</param>
        /// <returns>The entry of the catalog.</returns>
        private BaseEntry AddCatalog(string catalogName)
        {
            if (string.IsNullOrEmpty(catalogName))
            {
                return null;
            }

            List<string> path;
            BaseEntry entry;

            path = new List<string>(new string[] { catalogName });
            entry = omw.GetEntry(connection.Name, path);
            if (entry == null)
            {
                // A catalog is added at the root of the model, so its parent path is empty.
                entry = omw.AddNewEntry(new List<string>(), catalogName, connection.Name, false);
            }
            return entry;
        }

        /// <summary>
        /// Adds the shema <paramref name="schemaName"/> of the <paramref name="catalogName"/>.
        /// </summary>
        /// <param name="catalogName">The name of the catalog that the schema belongs to.</param>
        /// <param name="schemaName">The name of the schema to add.</param>
        /// <returns>The entry of the schema.</returns>
        private BaseEntry AddSchema(string catalogName, string schemaName)
        {
            if (string.IsNullOrEmpty(catalogName))
            {
                return null;
            }

            if (string.IsNullOrEmpty(schemaName))
            {
                return null;
            }

            List<string> path;
            BaseEntry entry;

            path = new List<string>(new string[] { catalogName, schemaName });
            entry = omw.GetEntry(connection.Name, path);
            // The catalog is ensured first, so the schema always has a parent entry to attach to.
            if ((entry == null) && (AddCatalog(catalogName) != null))
            {
                List<string> parentPath;

                parentPath = new List<string>(new string[] { catalogName });
                entry = omw.AddNewEntry(parentPath, schemaName, connection.Name, false);
            }
            return entry;
        }

        /// <summary>
        /// Gets the <see cref="BaseCacheItem"/> that represents the table.
        /// </summary>
        /// <param name="path">Path to the desired table.</param>
        /// <returns>The table's <see cref="BaseCacheItem"/> instance.</returns>
        private Database.BaseCacheItem GetTable(string[] path)
        {
            BaseCacheVisitorGetElement getTableVisitor;

            getTableVisitor = new BaseCacheVisitorGetElement(path);
            // Queries are searched too, so a view or query can be added like a table.
            getTableVisitor.VisitQuery = true;
            connection.Accept(getTableVisitor);

            return getTableVisitor.Element;
        }

        #endregion

        #region IDdConnection Members

        /// <summary>
        /// Adds a table or view to the object model.
        /// </summary>
        /// <param name="path">The levels to the desired table.</param>
        /// <returns>A flag value indicating result.</returns>
        public bool AddTableToOM(String[] path)
        {
            if (path == null)
            {
                return false;
            }

            if (3 != path.Length)
            {
                //The table is always on the third level,
                //because the path is relative to the connection node.
                return false;
            }

            Database.BaseCacheItem tableItem;
            BaseEntry tableEntry;

            tableItem = GetTable(path);
            tableEntry = null;
            if ((tableItem != null) && (tableItem.ParentTable != null))
            {
                List<String> tablePath;

                tablePath = new List<string>(path);
                tableEntry = omw.GetEntry(connection.Name, tablePath);

                // Entries are created only when the table is not yet in the model. An existing
                // entry is returned without re-adding its columns.
                if ((tableEntry == null) && (AddSchema(tableItem.ParentTable.Catalog, tableItem.ParentTable.Schema) != null))
                {
                    string[] parentPath;
                    List<string> ddParentPath;

                    // The parent path excludes the connection name, which matches model paths that
                    // are relative to the connection.
                    parentPath = tableItem.ParentTable.Parent.GetPath(false);
                    ddParentPath = new List<string>(parentPath);
                    tableEntry = omw.AddNewEntry
                    (
                        ddParentPath,
                        tableItem.ParentTable.Name,
                        tableItem.DDConnection.Name,
                        false
                    );

                    if (tableItem.IsQuery)
                    {
                        // The table-type property is set after the entry is created, because it is
                        // addressed through the entry's path.
                        omw.ChangeProperty("ddtabletype", tablePath, "Query", tableItem.DDConnection.Name, false);
                    }

                    // Columns are added only after the table entry exists.
                    tableItem.ParentTable.Accept(new AddColumnsToOMBaseCacheVisitor(omw));
                }
            }

            // True when the table entry already existed or was created.
            return (null != tableEntry);
        }

        /// <summary>
        /// Gets the complete list of tables that belongs to the connection.
        /// </summary>
        /// <returns>
        /// The <see cref="TableList"/> containing all tables associated to the 
        /// connection.
        /// </returns>
        public TableList GetTables()
        {
            BaseCacheVisitorGetTablesList getList;
            TableList tables;

            getList = new BaseCacheVisitorGetTablesList();
            connection.Accept(getList);
            tables = new TableList();
            if (getList.TablesInfoList != null)
            {
                foreach (TableInfo tableInfo in getList.TablesInfoList)
                {
                    // TableRecord is filled field by field from its default value, so any unset
                    // fields stay at their defaults.
                    TableRecord record = default(TableRecord);

                    record.CatalogName = tableInfo.CatalogName;
                    record.SchemaName = tableInfo.SchemaName;
                    record.TableName = tableInfo.Name;
                    tables.Add(record);
                }
            }

            return tables;
        }

        
        /// <summary>
        /// Gets the list of columns.
        /// </summary>
        /// <param name="tablePath">Path to the parent table.</param>
        /// <returns>The list of column names.</returns>
        public String[] GetColumns(String[] tablePath)
        {
            if (connection != null)
            {
                return connection.GetFieldsList(tablePath);
            }
            return null;
        }
        #endregion
    }
}
