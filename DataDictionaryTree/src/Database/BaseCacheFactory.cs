/*
 * Builds an in-memory tree of catalogs, schemas and tables under a BaseCacheConnection node from
 * an open CCDB connection. LoadSchema clears the node's children and opens the catalog, schema and
 * table metadata. It then attaches each schema to the catalog node whose name matches and each
 * table to the matching catalog and schema. AddTable sorts tables into per-schema group nodes by
 * type. Undelimiter strips the connection's field delimiters from names before they are stored or
 * compared, so lookups match on bare names, and a BaseCacheQueries node is appended last.
 */
using System;


using DD.GUI;
using CCDB;





namespace DataDictionaryTree.Database
{
    internal class BaseCacheFactory
    {
        /// <summary>
        /// A null argument throws before the try block; exceptions inside the try are caught and
        /// logged, so a failure part way through leaves the partly built tree in Children and the
        /// method returns normally.
        /// </summary>
        public void LoadSchema(BaseCacheConnection baseCacheConnection)
        {
            if (baseCacheConnection == null)
            {
                throw new ArgumentNullException("baseCacheConnection");
            }

            try
            {
                CCDB.IConnection dbConnection = baseCacheConnection.GetConnection();
                // A missing or non-open connection returns before the clear below has run, so the
                // existing children stay as they were.
                if (dbConnection == null || dbConnection.State != CCDB.ConnectionStates.Open)
                {
                    return;
                }

                // The delimiter setting is saved so the finally block can restore it, including on
                // the early returns further down.
                bool useDelimiters = dbConnection.UseDelimiters;
                try
                {
                    // Children are cleared first so a repeated load does not add the catalogs
                    // twice; the credentials are copied from the live connection onto the node.
                    baseCacheConnection.Children.Clear();
                    baseCacheConnection.ConnectionString = dbConnection.ConnectionString;
                    baseCacheConnection.UserID = dbConnection.UserID;
                    baseCacheConnection.Password = dbConnection.Password;

                    // Delimiters are switched off while the schema collections are opened; every
                    // name read below still passes through Undelimiter, so a name wrapped in the
                    // field delimiters is stored bare.
                    dbConnection.UseDelimiters = false;
                    // Catalogs, schemas and tables are opened and then read in this order because
                    // schemas are attached to catalog nodes, and tables to schema nodes, that must
                    // already exist.
                    dbConnection.OpenSchema(OpenSchemaType.DBSchemaCatalogs);
                    dbConnection.OpenSchema(OpenSchemaType.DBSchemaSchematas);
                    dbConnection.OpenSchema(OpenSchemaType.DBSchemaTables);

                    // A null catalog collection ends the load here: no schemas, tables or queries
                    // node are added and the connection node is not marked as loaded.
                    if (dbConnection.Catalogs == null)
                    {
                        return;
                    }

                    for (int i = 0; i < dbConnection.Catalogs.Count; i++)
                    {
                        IDefCatalog dbCatalog = dbConnection.Catalogs[i];

                        BaseCacheCatalog ddCatalog = new BaseCacheCatalog(dbCatalog, baseCacheConnection);
                        ddCatalog.Name = this.Undelimiter(
                                        dbCatalog.Name,
                                        dbConnection.FieldLeftDelimiter,
                                        dbConnection.FieldRightDelimiter);

                        // Each catalog node is marked with ChildrenLoaded as it is created; its
                        // schemas are added by the next loop.
                        ddCatalog.ChildrenLoaded = true;

                        baseCacheConnection.Children.Add(ddCatalog);
                    }

                    // The guard tests the same Schemas collection that the loop reads.
                    if (dbConnection.Schemas == null)
                    {
                        return;
                    }

                    for (int i = 0; i < dbConnection.Schemas.Count; i++)
                    {
                        IDefSchema dbSchema = dbConnection.Schemas[i];
                        // The schema's catalog name is undelimited and compared case-sensitively
                        // against each catalog node's Name; the first match wins, and a schema
                        // with no matching catalog is dropped.
                        BaseCacheItem ddCatalog = null;
                        foreach (BaseCacheItem currentCatalog in baseCacheConnection.Children)
                        {
                            string catalogName = this.Undelimiter(
                                    dbSchema.Catalog,
                                    dbConnection.FieldLeftDelimiter,
                                    dbConnection.FieldRightDelimiter);

                            if (string.Equals(currentCatalog.Name, catalogName))
                            {
                                ddCatalog = currentCatalog;
                                break;
                            }
                        }

                        if (ddCatalog != null)
                        {
                            BaseCacheSchema newSchema = new BaseCacheSchema(dbSchema, ddCatalog);
                            // The undelimited schema name is stored as VisibleName.
                            newSchema.VisibleName = this.Undelimiter(dbSchema.Name, dbConnection.FieldLeftDelimiter, dbConnection.FieldRightDelimiter);
                            ddCatalog.Children.Add(newSchema);
                            newSchema.ChildrenLoaded = true;
                        }
                    }

                    if (dbConnection.Tables == null)
                    {
                        return;
                    }

                    for (int i = 0; i < dbConnection.Tables.Count; i++)
                    {
                        // Entries of the tables collection that are not IDefTable are skipped.
                        if (dbConnection.Tables[i] is IDefTable)
                        {
                            IDefTable dbTable = (IDefTable)dbConnection.Tables[i];

                            string tableCatalog = this.Undelimiter(
                                                        dbTable.Catalog,
                                                        dbConnection.FieldLeftDelimiter,
                                                        dbConnection.FieldRightDelimiter);
                            // The table's schema name is used as read, without Undelimiter, and
                            // compared against the Name of each schema node.
                            string tableSchema = dbTable.Schema;                            
                            string tableName = this.Undelimiter(
                                                    dbTable.Name,
                                                    dbConnection.FieldLeftDelimiter,
                                                    dbConnection.FieldRightDelimiter);                               
                            BaseCacheItem newSchema = null;
                            // The inner break leaves only the schema loop and the catalog loop
                            // keeps going, so if several catalog nodes share the name, the match
                            // from the last one containing the schema is kept; a table with no
                            // matching catalog and schema is dropped.
                            foreach(BaseCacheItem currentCatalog in baseCacheConnection.Children)
                            {
                                if (string.Equals(currentCatalog.Name, tableCatalog))
                                {
                                    foreach (BaseCacheItem currentSchema in currentCatalog.Children)
                                    {
                                        if (string.Equals(currentSchema.Name, tableSchema))
                                        {
                                            newSchema = currentSchema;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (newSchema != null)
                            {
                                // The table node receives the raw catalog and schema names as read
                                // from the table, while its Name is the undelimited table name.
                                BaseCacheTable newTable = new BaseCacheTable(dbTable, newSchema, dbTable.Catalog, dbTable.Schema);
                                newTable.Name = tableName;

                                AddTable(newTable, dbTable.Type, newSchema);
                            }
                        }
                    }
                    // The queries node is added after all catalogs, so it ends up as the
                    // connection's last child; both of its string arguments are the literal
                    // "undefined".
                    BaseCacheQueries Q1 = new BaseCacheQueries(baseCacheConnection, "undefined", "undefined");
                    baseCacheConnection.Children.Add(Q1);
                    
                    // Only a load that gets this far marks the connection node as loaded.
                    baseCacheConnection.ChildrenLoaded = true;
                }
                finally
                {
                    // Restores the caller's delimiter setting whether the load finished, returned
                    // early or threw.
                    dbConnection.UseDelimiters = useDelimiters;
                }
            }     

            catch (Exception exc)
            {
                Logger.Log(exc.ToString());
            }
        }


        //Добавление табличных элементов в катагорийное дерево(выделение в подкатегории) 
        private void AddTable(BaseCacheTable ddTable, string tableType, BaseCacheItem tableParent)                             
        {
            BaseCacheTables ddTables = null;
            BaseCacheViews ddViews= null;
            BaseCacheSystemViews ddSystemViews = null;
            BaseCacheSystemTables ddSystemTables = null;

            foreach (BaseCacheItem child in tableParent.Children)
            {
                if (child is BaseCacheTables)
                {
                    ddTables = child as BaseCacheTables;
                }
                else if (child is BaseCacheViews)
                {
                    ddViews= child as BaseCacheViews;
                }
                else if (child is BaseCacheSystemViews)
                {
                    ddSystemViews = child as BaseCacheSystemViews;
                }
                else if (child is BaseCacheSystemTables)
                {
                    ddSystemTables = child as BaseCacheSystemTables;
                }
            }

            if (ddTables == null)
            {
                ddTables = new BaseCacheTables(tableParent);
                tableParent.Children.Add(ddTables);
            }

            if (ddViews== null)
            {
                ddViews= new BaseCacheViews(tableParent);
                tableParent.Children.Add(ddViews);
            }

            if (ddSystemViews == null)
            {
                ddSystemViews = new BaseCacheSystemViews(tableParent);
                tableParent.Children.Add(ddSystemViews);
            }
          
            if (ddSystemTables == null)
            {
                ddSystemTables = new BaseCacheSystemTables(tableParent);
                tableParent.Children.Add(ddSystemTables);
            }

            {
                // Type strings are matched exactly and case-sensitively: "VIEW", "SYSTEM VIEW" and
                // "SYSTEM TABLE" pick their groups, and anything else, such as "TABLE", null or a
                // lowercase "view", goes to the tables group.
                BaseCacheItem currentType = null;
                if (tableType == "VIEW")
                {
                    currentType = ddViews;
                }
                else if (tableType == "SYSTEM VIEW")
                {
                    currentType = ddSystemViews;
                }
                else if (tableType == "SYSTEM TABLE")
                {
                    currentType = ddSystemTables;
                }
                else
                {
                    currentType = ddTables;
                }

                if (currentType != null)
                {
                    currentType.Children.Add(ddTable);
                }
            }
        }



        /// <summary>
        /// Removes one leading left delimiter and one trailing right delimiter only when both are
        /// present; if either is absent, or the name or either delimiter is null or empty, the name
        /// comes back unchanged. For example "[Orders]" with "[" and "]" becomes Substring(1, 8 - 1
        /// - 1) = "Orders", while "[Orders" stays as it is.
        /// </summary>
        public string Undelimiter(string keyword, string leftDelimiter, string rightDelimiter)
        {
            if (String.IsNullOrEmpty(keyword))
            {
                return keyword;
            }

            if (String.IsNullOrEmpty(leftDelimiter) || string.IsNullOrEmpty(rightDelimiter))
            {
                return keyword;
            }

            if (keyword.StartsWith(leftDelimiter) && keyword.EndsWith(rightDelimiter))
            {
                return keyword.Substring(
                    leftDelimiter.Length,
                    keyword.Length - leftDelimiter.Length - rightDelimiter.Length);
            }

            return keyword;
        }
    }
}
