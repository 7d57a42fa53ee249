/*
 * Wraps a CCDB connection and presents its catalogs, schemas, tables, columns and keys as records,
 * name lists and column properties for the GUI. Most queries call OpenSchema on the connection
 * with a schema type and then read its Catalogs, Schemas or Tables lists. Methods that narrow a
 * query by catalog, schema or delimiter mode save the connection's current values, change them,
 * and restore them in a finally block, so the shared connection is left as callers set it. A
 * separate path builds a tree of CcdbCatalog objects once per OpenSchema and walks it with
 * visitors. Failures are mostly logged and turned into empty results.
 */
namespace DD.GUI.CcsOM
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;

    using DD.GUI;
    using DD.GUI.CcsOM.Visitors;

    /// <summary>
    /// Class wrapper for ICCDBConnection interface
    /// </summary>
    [ComVisible(false)]
    public class CcdbConnection
    {
        /// <summary>
        /// Undefined value
        /// </summary>
        private const string Undefined = "undefined";

        /// <summary>
        /// Collection of catalogs
        /// </summary>
        private CcdbRecordCollection catalogs = new CcdbRecordCollection();

        /// <summary>
        /// Collection of schemes
        /// </summary>
        private CcdbRecordCollection schemes = new CcdbRecordCollection();

        /// <summary>
        /// Collection of tables
        /// </summary>
        private CcdbTableCollection tables = new CcdbTableCollection();

        /// <summary>
        /// Schema has opend
        /// </summary>
        private bool schemaIsOpend;

        /// <summary>
        /// useDelimiters
        /// </summary>
        private bool useDelimiters;

        /// <summary>
        /// Holds the catalog tree: OpenSchema fills it with CcdbCatalog objects, Refresh clears it,
        /// and Accept walks it.
        /// </summary>
        private List<DbObject> inernalCollection;

        /// <summary>
        /// Built from inernalCollection in the constructor and passed to DbObjectCollectionVisitor
        /// by GetObjects.
        /// </summary>
        private DbObjectCollection children;

        /// <summary>
        /// Foreign keys list.
        /// </summary>
        private List<ForeignKeyInfo> foreinKeys = new List<ForeignKeyInfo>();

        /// <summary>
        /// CCDBConnection instance
        /// </summary>
        private CCDB.IConnection connection;

        /// <summary>
        /// Set by UpdateColumnList and GetTableMetadata when they catch an exception instead of
        /// throwing it; GetLastException hands it out once and clears it.
        /// </summary>
        private Exception lastException;

        /// <summary>
        /// A null connection is rejected here because every member dereferences it. The catalog
        /// tree starts empty and marked unopened, so the first Accept or OpenSchema call loads it.
        /// </summary>
        public CcdbConnection(CCDB.IConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException();
            }

            this.connection = connection;
            this.inernalCollection = new List<DbObject>();
            this.children = new DbObjectCollection(this.inernalCollection);

            this.schemaIsOpend = false;
        }

        /// <summary>
        /// Gets ICCDBConnection instance
        /// </summary>
        public CCDB.IConnection ICCDBConnection
        {
            get { return this.connection; }
        }

        /// <summary>
        /// Gets connection name.
        /// </summary>
        public string Name
        {
            get { return this.connection.Name; }
        }

        /// <summary>
        /// Gets connection string
        /// </summary>
        public string ConnectionString
        {
            get { return this.connection.ConnectionString; }
        }

        /// <summary>
        /// Gets user ID.
        /// </summary>
        public string UserID
        {
            get { return this.connection.UserID; }
        }

        /// <summary>
        /// Gets value indicating whether a connection is open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // Only a State value of 1 counts as open; any other value is reported as closed.
                return 1 == this.connection.State;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether delimiters will be use for tables and fields.
        /// </summary>
        public bool UseDelimiters
        {
            get { return this.useDelimiters; }
            set { this.useDelimiters = value; }
        }

        /// <summary>
        /// Gets foreign keys list.
        /// </summary>
        public ReadOnlyCollection<ForeignKeyInfo> ForeignKeys
        {
            // AsReadOnly wraps the list rather than copying it, so a view taken earlier also shows
            // later refills by OpenSchemaForeignKeys.
            get { return this.foreinKeys.AsReadOnly(); }
        }

        /// <summary>
        /// Gets collection of tables.
        /// </summary>
        public CcdbTableCollection Tables
        {
            get { return tables; }
        }

        /// <summary>
        /// Gets collection of schemes.
        /// </summary>
        public CcdbRecordCollection Schemes
        {
            get { return schemes; }
        }

        /// <summary>
        /// Gets collection of catalogs.
        /// </summary>
        public CcdbRecordCollection Catalogs
        {
            get { return catalogs; }
        }

        /// <summary>
        /// Updates list of catalogs.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Error during receiving catalogs</exception>
        public void GetCatalogList()
        {
            Logger.Log("GetCatalogList()");
            // The old list is cleared before the query. If OpenSchema fails, the list stays empty
            // and the original error is rethrown inside an InvalidOperationException.
            this.catalogs.Clear();

            try
            {
                this.connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaCatalogs);
            }
            catch (Exception ex)
            {
                Logger.Log("GetCatalogList(): " + ex.Message);
                throw new InvalidOperationException(ex.Message, ex);
            }

            // Every catalog the connection reports is copied. CcdbRecordCollection.Add skips nulls
            // and stores the catalog name with a null schema name.
            for (int nIndex = 0; nIndex < this.connection.Catalogs.Count; ++nIndex)
            {
                catalogs.Add(this.connection.Catalogs[nIndex]);
            }
        }

        /// <summary>
        /// Updates list of schemas.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Error during receiving schemas</exception>
        public void GetSchemaList(string catalog)
        {
            Logger.Log("GetSchemaList()");
            this.schemes.Clear();

            try
            {
                this.connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaSchematas);
            }
            catch (Exception ex)
            {
                Logger.Log("GetSchemaList():" + ex.Message);
                throw new InvalidOperationException(ex.Message, ex);
            }

            for (int nIndex = 0; nIndex < this.connection.Schemas.Count; ++nIndex)
            {
                CCDB.IDefSchema schema = this.connection.Schemas[nIndex];
                // A null or empty catalog keeps every schema. Otherwise the match is exact and
                // case-sensitive, so "sales" keeps schemas whose Catalog is "sales" but not
                // "Sales".
                if (string.IsNullOrEmpty(catalog) || string.Equals(catalog, schema.Catalog))
                {
                    schemes.Add(schema);
                }
            }
        }

        /// <summary>
        /// Fetches list of tables.
        /// </summary>
        /// <returns>List of tables</returns>
        /// <exception cref="InvalidOperationException">If connection is not opened</exception>
        public CcdbTableCollection GetTableList()
        {
            Logger.Log("DD.GUI.CcsOM.CcdbConnection.GetTableList()");
            // A closed connection throws before any connection state is touched.
            if (!this.IsOpen)
            {
                throw new InvalidOperationException();
            }

            // The connection's own delimiter flag is saved here so the finally block can restore
            // it after this wrapper's UseDelimiters value has been applied for the query.
            bool useDelimiters = this.connection.UseDelimiters;
            try
            {
                this.connection.UseDelimiters = this.useDelimiters;

                this.connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);

                // The collection is cleared only after OpenSchema succeeds; if OpenSchema throws,
                // the catch block clears it instead.
                tables.Clear();

                for (int nIndex = 0; nIndex < this.connection.Tables.Count; ++nIndex)
                {
                    // The "as" cast gives null for entries that are not IDefTable, and
                    // CcdbTableCollection.Add ignores null.
                    CCDB.IDefTable table = this.connection.Tables[nIndex] as CCDB.IDefTable;
                    if (tables != null)
                    {
                        tables.Add(table);
                    }
                }

                // This returns the tables field itself, the same instance the Tables property
                // exposes, so the next call clears and refills what an earlier caller holds.
                return tables;
            }
            catch (Exception ex)
            {
                // Any failure is logged and produces an empty collection instead of an exception;
                // the finally block still restores the delimiter flag.
                Logger.Write(ex);

                tables.Clear();

                return tables;
            }
            finally
            {
                this.connection.UseDelimiters = useDelimiters;
            }
        }

        /// <summary>
        /// Fetches list of tables.
        /// </summary>
        /// <returns>List of tables</returns>
        /// <exception cref="System.InvalidOperationException">If connection is not opened</exception>
        public CcdbTableCollection GetTableList(string catalog, string schema)
        {
            // The connection is pointed at the given catalog and schema while the parameterless
            // overload runs. The finally block puts back the previous values, including when that
            // overload throws.
            string temporaryCatalog = this.connection.Catalog;
            string temporarySchema = this.connection.Schema;

            try
            {
                this.connection.Catalog = catalog;
                this.connection.Schema = schema;

                return this.GetTableList();
            }
            finally
            {
                this.connection.Catalog = temporaryCatalog;
                this.connection.Schema = temporarySchema;
            }
        }

        /// <summary>
        /// Fetches list of fields.
        /// </summary>
        /// <param name="catalogName">Catalog name for a table</param>
        /// <param name="schemaName">Schema name for a table</param>
        /// <param name="tableName">Table name</param>
        public CcdbColumnCollection GetFields(string catalogName, string schemaName, string tableName)
        {
            CcdbColumnCollectionImp columns = new CcdbColumnCollectionImp();

            // A closed connection or an empty table name throws; the columns object created above
            // is then discarded.
            if (!this.IsOpen)
            {
                throw new InvalidOperationException();
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new InvalidOperationException();
            }

            CCDB.IDefTable table;
            // GetTable only searches whatever connection.Tables currently holds and loads nothing
            // itself.
            table = this.GetTable(catalogName, schemaName, tableName);
            // The table's field list is loaded here, before the loop below reads it.
            table.OpenSchemaUnsort();

            for (int nFieldNumber = 0; nFieldNumber < table.Fields.Count; nFieldNumber++)
            {
                // Each column record takes the catalog, schema and name reported by the table, not
                // the arguments passed in.
                columns.Add(
                    table.Fields[nFieldNumber],
                    table.Catalog,
                    table.Schema,
                    table.Name);
            }

            return columns;
        }

        /// <summary>
        /// Gets foreign keys of a table.
        /// </summary>
        /// <param name="catalogName">Catalog name for a table</param>
        /// <param name="schemaName">Schema name for a table</param>
        /// <param name="tableName">Table name</param>
        /// <returns>List of foreign keys</returns>
        public List<CcdbForeignKeyRecord> GetForeignKeys(string catalogName, string schemaName, string tableName)
        {
            List<CcdbForeignKeyRecord> foreignKeys = new List<CcdbForeignKeyRecord>();

            if (!this.IsOpen)
            {
                throw new InvalidOperationException();
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new InvalidOperationException();
            }

            CCDB.IDefTable table;
            table = this.GetTable(catalogName, schemaName, tableName);
            // FetchForeignKeys fills table.ForeignKeys before the loop reads it.
            table.FetchForeignKeys();
            
            for (int nFKNumber = 0; nFKNumber < table.ForeignKeys.Count; nFKNumber++)
            {
                CCDB.IDefForeignKey foreignKey = table.ForeignKeys[nFKNumber];
                CcdbForeignKeyRecord record;
                // Each name has the connection's field delimiters removed by Undelimiter; with "["
                // and "]", "[Orders]" becomes "Orders". PkTableName is the name of the queried
                // table itself.
                record.FkCatalogName =
                    Undelimiter(foreignKey.FKCatalog, connection.FieldLeftDelimiter, connection.FieldRightDelimiter);
                record.FKSchemaName =
                    Undelimiter(foreignKey.FKSchema, connection.FieldLeftDelimiter, connection.FieldRightDelimiter);
                record.FkTableName =
                    Undelimiter(foreignKey.FKTable, connection.FieldLeftDelimiter, connection.FieldRightDelimiter);
                record.FkColumnName =
                    Undelimiter(foreignKey.FKColumnName, connection.FieldLeftDelimiter, connection.FieldRightDelimiter);
                record.PkColumnName =
                    Undelimiter(foreignKey.PKColumnName, connection.FieldLeftDelimiter, connection.FieldRightDelimiter);
                record.PkTableName =
                    Undelimiter(table.Name, connection.FieldLeftDelimiter, connection.FieldRightDelimiter);

                foreignKeys.Add(record);
            }

            return foreignKeys;
        }

        /// <summary>
        /// Gets last exception
        /// </summary>
        /// <returns>Last exception</returns>
        public Exception GetLastException()
        {
            // This is read-and-clear, so each stored exception is returned once; a second call
            // returns null until another failure is recorded.
            Exception ex = this.lastException;
            this.lastException = null;

            return ex;
        }

        /// <summary>
        /// Opens foreign keys scheme
        /// </summary>
        /// <param name="restrictions">Restrictions</param>
        public void OpenSchemaForeignKeys(string[] restrictions)
        {
            // Earlier results are cleared first, so every early return leaves ForeignKeys empty.
            foreinKeys.Clear();

            if (null == connection)
            {
                return;
            }

            // Records whether this call opened the connection, so the finally block closes only a
            // connection it opened and leaves an already-open one open.
            bool shouldClose = !this.IsOpen;
            if (shouldClose)
            {
                try
                {
                    // A failed open is swallowed and the method returns with no keys.
                    connection.Open();
                }
                catch
                {
                    return;
                }

                if (!this.IsOpen)
                {
                    return;
                }
            }

            // The current catalog and schema are saved before the restrictions overwrite them, and
            // restored in the finally block.
            string tmpCatalog = this.connection.Catalog;
            string tmpSchema = this.connection.Schema;

            // restrictions[0] is the catalog and restrictions[1] the schema; a missing entry sets
            // null. For example, {"db", "dbo"} sets catalog "db" and schema "dbo", while a null
            // array clears both.
            this.connection.Catalog = restrictions != null && restrictions.Length > 0 ? restrictions[0] : null;
            this.connection.Schema = restrictions != null && restrictions.Length > 1 ? restrictions[1] : null;

            try
            {
                connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);

                for (int nIndex = 0; nIndex < this.connection.Tables.Count; ++nIndex)
                {
                    CCDB.IDBObject dbObject = this.connection.Tables[nIndex];
                    if (dbObject is CCDB.IDefTable)
                    {
                        // A third restriction limits the scan to tables with exactly that name;
                        // for example, {"db", null, "Orders"} processes only "Orders". Without a
                        // third entry, every table is scanned.
                        bool isChild = restrictions != null && restrictions.Length > 2 && !string.Equals(restrictions[2], dbObject.Name);

                        if (!isChild)
                        {
                            ((CCDB.IDefTable)dbObject).OpenSchemaUnsort();
                            ((CCDB.IDefTable)dbObject).FetchForeignKeys();
                            for (int nFKNumber = 0; nFKNumber < ((CCDB.IDefTable)dbObject).ForeignKeys.Count; ++nFKNumber)
                            {
                                CCDB.IDefForeignKey foreignKey = ((CCDB.IDefTable)dbObject).ForeignKeys[nFKNumber];
                                ForeignKeyInfo foreignInfo = new ForeignKeyInfo();
                                // The left side of each ForeignKeyInfo is the scanned table and
                                // its FKColumnName; the right side is built from FKCatalog,
                                // FKSchema, FKTable and PKColumnName.
                                foreignInfo.LeftTableCatalog = ((CCDB.IDefTable)dbObject).Catalog;
                                foreignInfo.LeftTableSchema = ((CCDB.IDefTable)dbObject).Schema;
                                foreignInfo.LeftTableName = ((CCDB.IDefTable)dbObject).Name;

                                foreignInfo.LeftFieldName = foreignKey.FKColumnName;

                                foreignInfo.RightTableCatalog = foreignKey.FKCatalog;
                                foreignInfo.RightTableSchema = foreignKey.FKSchema;
                                foreignInfo.RightTableName = foreignKey.FKTable;

                                foreignInfo.RightFieldName = foreignKey.PKColumnName;

                                foreinKeys.Add(foreignInfo);
                            }
                        }
                    }
                }
            }
            catch
            {
                // A failure part way through ends the method silently and keeps the keys added
                // before it; the finally block still restores state.
                return;
            }
            finally
            {
                this.connection.Catalog = tmpCatalog;
                this.connection.Schema = tmpSchema;

                // The connection is closed only when this method opened it.
                if (shouldClose)
                {
                    this.connection.Close();
                }
            }
        }

        /// <summary>
        /// Opens catalogs scheme
        /// </summary>
        public void OpenCatalogs()
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException("Connection is not opened");
            }

            // This only loads the connection's catalog list and returns nothing; GetCatalogs reads
            // what it loaded. Load errors are logged, not thrown.
            try
            {
                this.connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaCatalogs);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Opens schemas scheme.
        /// </summary>
        public void OpenSchemas()
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException("Connection is not opened");
            }

            // This loads the connection's schema list for GetSchemas to read; errors are logged
            // and swallowed.
            try
            {
                connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaSchematas);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Opens tables scheme.
        /// </summary>
        public void OpenTables()
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException("Connection is not opened");
            }

            // This loads the connection's table list, which GetTables, GetTable and related
            // lookups then search; errors are logged and swallowed.
            try
            {
                this.connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// Opens columns scheme.
        /// </summary>
        /// <param name="catalog">catalog name</param>
        /// <param name="schema">schema name</param>
        /// <param name="table">table name</param>
        public void OpenColumns(string catalog, string schema, string table)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException("Connection is not opened");
            }

            // GetTable returns null when none of the loaded tables matches.
            CCDB.IDefTable tableDef = this.GetTable(catalog, schema, table);

            if (table != null)
            {
                try
                {
                    // Fields are loaded first and then foreign keys; a failure in either is
                    // logged.
                    tableDef.OpenSchemaUnsort();

                    tableDef.FetchForeignKeys();
                }
                catch (Exception ex)
                {
                    Logger.Write(ex);
                }
            }
        }

        /// <summary>
        /// This reads connection.Catalogs as last loaded, for example by OpenCatalogs or
        /// GetCatalogList, and returns only the names without querying.
        /// </summary>
        public List<string> GetCatalogs()
        {
            List<string> cs = new List<string>();

            for (int index = 0; index < this.connection.Catalogs.Count; ++index)
            {
                cs.Add(this.connection.Catalogs[index].Name);
            }

            return cs;
        }

        /// <summary>
        /// Only a null catalog acts as a wildcard; unlike GetSchemaList, an empty string is
        /// compared literally and matches only schemas whose Catalog is "".
        /// </summary>
        public List<string> GetSchemas(string catalog)
        {
            List<string> list = new List<string>();

            for (int index = 0; index < this.connection.Schemas.Count; ++index)
            {
                if (catalog == null || object.Equals(catalog, this.connection.Schemas[index].Catalog))
                {
                    list.Add(this.connection.Schemas[index].Name);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns names from the loaded table list that are IDefTable entries. A null catalog or
        /// schema acts as a wildcard, and the short-circuiting &amp;&amp; keeps the casts from
        /// running on entries of any other kind.
        /// </summary>
        public List<string> GetTables(string catalog, string schema)
        {
            List<string> list = new List<string>();

            for (int index = 0; index < this.connection.Tables.Count; ++index)
            {
                CCDB.IDBObject dbObject = this.connection.Tables[index];
                bool cond = dbObject is CCDB.IDefTable;
                cond = cond && (catalog == null || string.Equals(catalog, ((CCDB.IDefTable)dbObject).Catalog));
                cond = cond && (schema == null || string.Equals(schema, ((CCDB.IDefTable)dbObject).Schema));

                if (cond)
                {
                    list.Add(dbObject.Name);
                }
            }

            return list;
        }

        /// <summary>
        /// Gets table's fields list.
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="table">Table name</param>
        /// <returns>List of fields</returns>
        public List<string> GetColumns(string catalog, string schema, string table)
        {
            Logger.Log("DD.GUI.CcsOM.CcdbConnection.GetColumns");

            if (!this.IsOpen)
            {
                throw new InvalidOperationException();
            }

            // Null, empty and the "undefined" marker are all treated the same way: the connection
            // keeps its current catalog or schema. For example, catalog "undefined" leaves
            // connection.Catalog unchanged.
            catalog = string.IsNullOrEmpty(catalog) || Undefined.Equals(catalog) ? null : catalog;
            schema = string.IsNullOrEmpty(schema) || Undefined.Equals(schema) ? null : schema;

            string tmpCatalog = this.connection.Catalog;
            string tmpSchema = this.connection.Schema;
            // Catalog, schema and delimiter mode are all saved here and restored in the outer
            // finally block.
            bool tmpUseDelimiters = this.connection.UseDelimiters;

            List<string> names = new List<string>();

            try
            {
                this.connection.Catalog = catalog != null ? catalog : tmpCatalog;
                this.connection.Schema = schema != null ? schema : tmpSchema;
                this.connection.UseDelimiters = this.useDelimiters;

                this.connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);

                for (int nTableIndex = 0; nTableIndex < this.connection.Tables.Count; ++nTableIndex)
                {
                    CCDB.IDefTable dbTable = this.connection.Tables[nTableIndex] as CCDB.IDefTable;

                    if (dbTable == null)
                    {
                        continue;
                    }

                    // The table name must match exactly and case-sensitively. If several tables in
                    // scope share the name, each one adds its fields to the list.
                    if (!string.Equals(dbTable.Name, table))
                    {
                        continue;
                    }

                    // The table's own delimiter flag is also switched for its OpenSchema call and
                    // restored in the inner finally block.
                    bool tmpTableUseDelimiters = dbTable.UseDelimiters;

                    try
                    {
                        dbTable.UseDelimiters = this.useDelimiters;

                        dbTable.OpenSchema();

                        for (int nFieldIndex = 0; nFieldIndex < dbTable.Fields.Count; nFieldIndex++)
                        {
                            CCDB.IDefField dbField = dbTable.Fields[nFieldIndex];
                            names.Add(dbField.Name);
                        }
                    }
                    finally
                    {
                        dbTable.UseDelimiters = tmpTableUseDelimiters;
                    }
                }

                return names;
            }
            catch (Exception e)
            {
                // On failure, the names collected so far are returned after logging.
                Logger.Write(e);

                return names;
            }
            finally
            {
                this.connection.Catalog = tmpCatalog;
                this.connection.Schema = tmpSchema;
                this.connection.UseDelimiters = tmpUseDelimiters;
            }
        }

        public void Accept(DbObjectVisitor visitor)
        {
            // Loads the catalog tree if it has not been loaded yet.
            this.OpenSchema();

            // VisitStack holds the remaining path segments. The top segment is popped for this
            // level, matching catalogs are visited, and the segment is pushed back so the caller
            // sees an unchanged stack. A null segment matches every catalog; a top of "Sales"
            // visits only the catalog named "Sales".
            if (visitor.VisitStack.Count > 0)
            {
                string childName = visitor.VisitStack.Pop();
                foreach (DbObject dbObject in this.inernalCollection)
                {
                    if (childName == null || dbObject.Name.Equals(childName))
                    {
                        dbObject.Accept(visitor);
                    }
                }

                visitor.VisitStack.Push(childName);
            }
            else
            {
                // With an empty stack, every catalog is visited.
                foreach (DbObject dbObject in this.inernalCollection)
                {
                    dbObject.Accept(visitor);
                }
            }
        }

        /// <summary>
        /// Wrappes ICCDBConnection::Open method
        /// </summary>
        public void Open()
        {
            try
            {
                // Failures are logged rather than thrown, so callers have to check IsOpen
                // afterwards.
                this.connection.Open();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.ToString());
            }
        }

        /// <summary>
        /// Wrappes ICCDBConnection::Close method
        /// </summary>
        public void Close()
        {
            // Unlike Open, this is not wrapped, so exceptions reach the caller.
            this.connection.Close();
        }

        /// <summary>
        /// Opens schema of connection
        /// </summary>
        public void OpenSchema()
        {
            // The flag makes the tree load once; repeated calls add no duplicate catalogs until
            // Refresh resets it.
            if (this.schemaIsOpend)
            {
                return;
            }

            try
            {
                // A failed load is only logged. The loop still copies whatever Catalogs holds and
                // the flag is set, so a failed load is not retried until Refresh.
                connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaCatalogs);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.ToString());
            }

            for (int catalogIndex = 0; catalogIndex < this.connection.Catalogs.Count; ++catalogIndex)
            {
                CCDB.IDefCatalog defCatalog = this.connection.Catalogs[catalogIndex];
                // Each tree node receives the raw connection together with its catalog definition.
                this.inernalCollection.Add(new CcdbCatalog(this.connection, defCatalog));
            }

            this.schemaIsOpend = true;
        }

        public void Refresh()
        {
            // The flag and the tree are reset before the connection refresh, so the Accept below
            // runs OpenSchema again and rebuilds from fresh data before DbObjectRefreshVisitor
            // walks it. If the flag stayed set, Accept would visit the now-empty list.
            this.schemaIsOpend = false;
            this.inernalCollection.Clear();

            try
            {
                this.connection.Refresh();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.ToString());
            }

            this.Accept(new DbObjectRefreshVisitor());
        }

        public void UpdateColumnList(BaseEntryTable table, string catalog, string schema)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException();
            }

            // A null table is a no-op, but a closed connection throws first.
            if (table == null)
            {
                return;
            }

            try
            {
                // Columns come from GetTableMetadata, with table.AccessName as the table name.
                // That method records failures in lastException and returns empty metadata, and an
                // empty column list means every child is removed below.
                CCTableMetadata tableMetadata = this.GetTableMetadata(new string[] { catalog, schema, table.AccessName });

                // Removals are collected first and applied after the loop, so ChildItems is not
                // changed while foreach enumerates it.
                List<BaseEntry> forRemove = new List<BaseEntry>();

                foreach (BaseEntry childEntry in table.ChildItems)
                {
                    bool exist = false;
                    foreach (CCColumn column in tableMetadata.Columns)
                    {
                        // A child is kept when its AccessName matches a column name exactly and
                        // case-sensitively.
                        exist = string.Equals(column.Name, childEntry.AccessName);
                        if (exist)
                        {
                            break;
                        }
                    }
                    if (exist)
                    {
                        continue;
                    }
                    forRemove.Add(childEntry);
                }

                foreach (BaseEntry entry in forRemove)
                {
                    table.RemoveChild(entry);
                }

                // A BaseEntryColumn is added for each column that has no child yet, and existing
                // children are left untouched. For example, children {id, old} and columns {id,
                // name} end as {id, name}.
                foreach (CCColumn column in tableMetadata.Columns)
                {
                    bool exist = false;
                    foreach (BaseEntry childEntry in table.ChildItems)
                    {
                        exist = string.Equals(childEntry.AccessName, column.Name);
                        if (exist)
                        {
                            break;
                        }
                    }

                    if (!exist)
                    {
                        BaseEntryColumn entry = new BaseEntryColumn();
                        entry.AccessName = column.Name;
                        

                        table.AddChildren(entry);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and kept for GetLastException; any removals or additions made
                // before the failure remain.
                Logger.Write(ex);
                this.lastException = ex;
            }
        }

        public void UpdateColumnMetadata(BaseEntryColumn col, string catalog, string schema, string table)
        {
            // Returns silently for a null column or a closed connection, whereas
            // LoadColumnMetadata throws in those cases.
            if (col == null) return;
            if (!this.IsOpen) return;

            // When no loaded table matches, dbTable is null and nothing is changed.
            CCDB.IDefTable dbTable = this.GetTable(catalog, schema, table);

            if (dbTable != null)
            {
                CCDB.IDefField col1 = this.GetField(dbTable, col.AccessName);

                if (col1 != null)
                {
                    // Key flags come from the table's current PrimaryKeys and ForeignKeys lists,
                    // matched by field name; nothing here fetches those lists.
                    bool isPK = !(null == this.GetPkRecord(dbTable, col1.Name));
                    bool isFK = !(null == this.GetFkRecord(dbTable, col1.Name));

                    // The required flags are set only when missing, so existing values are kept.
                    // The value is "true" when IsNullAble is 0 and "false" otherwise, and each one
                    // is written both as a property and as an attribute.
                    if (!col.Properties.ContainsKey("ddisrequired"))
                    {
                        col.ChangeProperty(
                            "ddisrequired",
                            col1.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                        col.ChangeAttribute(
                            "ddisrequired",
                            col1.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                    }

                    if (!col.Properties.ContainsKey("input_required"))
                    {
                        col.ChangeProperty(
                            "input_required",
                            col1.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                        col.ChangeAttribute(
                            "input_required",
                            col1.IsNullAble == 0 ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                    }

                    int controlSize;

                    // The control size defaults to 50 and takes a type-specific length only when
                    // that length is at most 50. For example, integer precision 10 gives 10, float
                    // precision 12 with scale 4 gives 16, text length 255 stays 50, boolean gives
                    // 1, and other types keep 50.
                    if (!col.Properties.ContainsKey("ddcontrolsize"))
                    {
                        controlSize = 50;
                        switch (col1.SimpleType)
                        {
                            case CCDB.CCParameterTypes.CCInteger:
                                if (col1.NumericPrecision <= 50) controlSize = col1.NumericPrecision;
                                break;

                            case CCDB.CCParameterTypes.CCFloat:
                            case CCDB.CCParameterTypes.CCSingle:
                                if (col1.NumericPrecision + col1.NumericScale <= 50)
                                    controlSize = col1.NumericPrecision + col1.NumericScale;
                                break;

                            case CCDB.CCParameterTypes.CCText:
                            case CCDB.CCParameterTypes.CCMemo:
                                if (col1.MaxLength <= 50) controlSize = col1.MaxLength;
                                break;

                            case CCDB.CCParameterTypes.CCDate:
                            case CCDB.CCParameterTypes.CCTime:
                            case CCDB.CCParameterTypes.CCDateTime:
                                if (col1.DateTimePrecision <= 50) controlSize = col1.DateTimePrecision;
                                break;

                            case CCDB.CCParameterTypes.CCBoolean:
                                controlSize = 1;
                                break;
                        }

                        col.ChangeProperty("ddcontrolsize", controlSize.ToString());
                        col.ChangeAttribute("ddcontrolsize", controlSize.ToString());
                    }

                    // ddsize, ddtype and ddforeignkey are overwritten on every call, unlike the
                    // guarded properties above.
                    col.ChangeProperty("ddsize", col1.Size.ToString());
                    col.ChangeAttribute("ddsize", col1.Size.ToString());

                    col.ChangeProperty("ddtype", CcdbConnection.ParseType(col1.SimpleType));
                    col.ChangeAttribute("ddtype", CcdbConnection.ParseType(col1.SimpleType));

                    bool userDefinedPrimaryKey = false;
                    if (col.Properties.ContainsKey("dduserdefinedprimarykey"))
                    {
                        // bool.TryParse ignores case, so "True" or "true" keeps ddprimarykey as it
                        // is; a missing or unparsable value leaves false, and ddprimarykey is then
                        // recomputed from the table.
                        bool.TryParse(col.Properties["dduserdefinedprimarykey"].value.ToString(), out userDefinedPrimaryKey);
                    }

                    if (!userDefinedPrimaryKey)
                    {
                        col.ChangeProperty("ddprimarykey", isPK.ToString().ToLower());
                        col.ChangeAttribute("ddprimarykey", isPK.ToString().ToLower());
                    }

                    col.ChangeProperty("ddforeignkey", isFK.ToString().ToLower());
                    col.ChangeAttribute("ddforeignkey", isFK.ToString().ToLower());
                }
            }
        }

        public void LoadColumnMetadata(BaseEntryColumn col, string catalogName, string schemaName, string tableName, string columnName)
        {
            if (col == null)
            {
                throw new ArgumentNullException("columnRecord");
            }

            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
            {
                throw new InvalidOperationException();
            }

            if (!this.IsOpen)
            {
                throw new InvalidOperationException();
            }

            // Removing these four properties makes UpdateColumnMetadata recompute the values it
            // would otherwise keep.
            if (col.Properties.ContainsKey("ddisrequired"))
            {
                col.RemoveProperty("ddisrequired");
            }

            if (col.Properties.ContainsKey("input_required"))
            {
                col.RemoveProperty("input_required");
            }

            if (col.Properties.ContainsKey("ddcontrolsize"))
            {
                col.RemoveProperty("ddcontrolsize");
            }

            if (col.Properties.ContainsKey("dduserdefinedprimarykey"))
            {
                col.RemoveProperty("dduserdefinedprimarykey");
            }
            
            // The field is looked up by col.AccessName, and the table by the given catalog, schema
            // and table names.
            this.UpdateColumnMetadata(col, catalogName, schemaName, tableName);
        }

        public CCDB.IDefTable GetTable(string[] accessPath)
        {
            // The path is read as catalog, schema, table; a null path or one with fewer than three
            // entries returns null.
            if (accessPath == null || accessPath.Length < 3)
            {
                return null;
            }

            return this.GetTable(accessPath[0], accessPath[1], accessPath[2]);
        }

        private CCDB.IDefTable GetTable(string catalogName, string schemaName, string tableName)
        {
            CCDB.IDefTable dbTable = null;
            bool found = false;
            // The !found test in the loop condition stops the scan at the first matching table.
            for (int indexTable = 0; indexTable < this.connection.Tables.Count && !found; ++indexTable)
            {
                CCDB.IDBObject dbObject = this.connection.Tables[indexTable];
                if (dbObject is CCDB.IDefTable)
                {
                    CCDB.IDefTable table = dbObject as CCDB.IDefTable;

                    // Catalog and table names are compared after removing delimiters; the schema
                    // is compared as reported.
                    string tableCatalog = this.Undelimiter(table.Catalog, this.connection.FieldLeftDelimiter, this.connection.FieldRightDelimiter);
                    string tableSchema = table.Schema;
                    string tableTableName = this.Undelimiter(table.Name, this.connection.FieldLeftDelimiter, this.connection.FieldRightDelimiter);

                    // "undefined" as catalog or schema acts as a wildcard, and the table name must
                    // match exactly. With delimiters "[" and "]", ("undefined", "dbo", "Orders")
                    // matches a table in schema "dbo" named "[Orders]" in any catalog.
                    found =
                        (CcdbConnection.Undefined.Equals(catalogName) || string.Equals(catalogName, tableCatalog)) &&
                        (CcdbConnection.Undefined.Equals(schemaName) || string.Equals(schemaName, tableSchema)) &&
                        string.Equals(tableName, tableTableName);

                    if (found)
                    {
                        dbTable = table;
                    }
                }
            }

            return dbTable;
        }

        public CCTableMetadata GetTableMetadata(string[] path)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException();
            }

            CCTableMetadata tableMetadata = new CCTableMetadata();
            // A short or null path returns empty metadata without changing the connection.
            if (path == null || path.Length < 3)
            {
                return tableMetadata;
            }

            string catalog = this.connection.Catalog;
            string schema = this.connection.Schema;
            bool useDelimiters = this.connection.UseDelimiters;
            try
            {
                // Only the "undefined" marker becomes null; any other value, including null or
                // empty, is passed through unchanged, unlike GetColumns.
                this.connection.Catalog = string.Equals(CcdbConnection.Undefined, path[0]) ? null : path[0];
                this.connection.Schema = string.Equals(CcdbConnection.Undefined, path[1]) ? null : path[1];
                this.connection.UseDelimiters = this.useDelimiters;

                this.connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);

                CCDB.IDefTable dbTable = null;

                for (int nTableIndex = 0; nTableIndex < this.connection.Tables.Count; ++nTableIndex)
                {
                    // The first table with an exactly matching name is taken; if it is not an
                    // IDefTable, the metadata stays empty.
                    if (string.Equals(path[2], this.connection.Tables[nTableIndex].Name))
                    {
                        dbTable = this.connection.Tables[nTableIndex] as CCDB.IDefTable;
                        break;
                    }
                }

                if (dbTable != null)
                {
                    tableMetadata.Catalog = dbTable.Catalog;
                    tableMetadata.Schema = dbTable.Schema;
                    tableMetadata.Alias = dbTable.Alias;
                    tableMetadata.Name = dbTable.Name;

                    // The table's delimiter flag is switched for its OpenSchema call and restored
                    // in the inner finally block.
                    bool tableUseDelimiters = dbTable.UseDelimiters;
                    try
                    {
                        dbTable.UseDelimiters = this.useDelimiters;
                        dbTable.OpenSchema();

                        for (int nFieldIndex = 0; nFieldIndex < dbTable.Fields.Count; nFieldIndex++)
                        {
                            CCDB.IDefField dbField = dbTable.Fields[nFieldIndex];
                            CCColumn column;
                            column.Name = dbField.Name;
                            column.Type = CcdbConnection.ParseType(dbField.SimpleType);

                            tableMetadata.Columns.Add(column);
                        }

                        // Primary keys are recorded by PKColumnName only.
                        for (int nPKIndex = 0; nPKIndex < dbTable.PrimaryKeys.Count; nPKIndex++)
                        {
                            CCDB.IDefForeignKey dbPrimaryKey = dbTable.PrimaryKeys[nPKIndex];
                            tableMetadata.PrimaryKeys.Add(dbPrimaryKey.PKColumnName);
                        }

                        // Foreign keys are fetched before they are read.
                        dbTable.FetchForeignKeys();
                        for (int nFKIndex = 0; nFKIndex < dbTable.ForeignKeys.Count; nFKIndex++)
                        {
                            CCDB.IDefForeignKey dbForeignKey = dbTable.ForeignKeys[nFKIndex];
                            CCForeignKey foreignKey;
                            // Each CCForeignKey takes FKColumnName as its column and FKCatalog,
                            // FKSchema, FKTable and PKColumnName as the target it points to.
                            foreignKey.ForeingKeyColumn = dbForeignKey.FKColumnName;
                            foreignKey.PrimaryKeyCatalog = dbForeignKey.FKCatalog;
                            foreignKey.PrimaryKeySchema = dbForeignKey.FKSchema;
                            foreignKey.PrimaryKeyTable = dbForeignKey.FKTable;
                            foreignKey.PrimaryKeyColumn = dbForeignKey.PKColumnName;

                            tableMetadata.ForeingKeys.Add(foreignKey);
                        }
                    }
                    finally
                    {
                        dbTable.UseDelimiters = tableUseDelimiters;
                    }
                }

                return tableMetadata;
            }
            catch (Exception ex)
            {
                // Logs the failure, stores it for GetLastException, and returns whatever metadata
                // was filled before the error.
                Logger.Write(ex);

                this.lastException = ex;

                return tableMetadata;
            }
            finally
            {
                this.connection.Catalog = catalog;
                this.connection.Schema = schema;
                this.connection.UseDelimiters = useDelimiters;
            }
        }

        private CCDB.IDefField GetField(CCDB.IDefTable dbTable, string columnName)
        {
            CCDB.IDefField dbField = null;
            // A null table or a null field list yields null; otherwise the first field with an
            // exactly matching name is returned.
            if (dbTable != null && dbTable.Fields != null)
            {
                for (int fieldIndex = 0; fieldIndex < dbTable.Fields.Count; ++fieldIndex)
                {
                    if (string.Equals(dbTable.Fields[fieldIndex].Name, columnName))
                    {
                        dbField = dbTable.Fields[fieldIndex];
                        break;
                    }
                }
            }

            return dbField;
        }

        private CCDB.IDefForeignKey GetFkRecord(CCDB.IDefTable dbTable, string columnName)
        {
            CCDB.IDefForeignKey record = null;
            // Returns the first foreign key whose FKColumnName matches exactly, or null.
            if (dbTable != null && dbTable.ForeignKeys != null)
            {
                for (int indexFieldKey = 0; indexFieldKey < dbTable.ForeignKeys.Count; ++indexFieldKey)
                {
                    if (string.Equals(dbTable.ForeignKeys[indexFieldKey].FKColumnName, columnName))
                    {
                        record = dbTable.ForeignKeys[indexFieldKey];
                        break;
                    }
                }
            }

            return record;
        }

        private CCDB.IDefForeignKey GetPkRecord(CCDB.IDefTable dbTable, string columnName)
        {
            // Returns the first primary key entry whose PKColumnName matches exactly, or null.
            if (dbTable != null && dbTable.PrimaryKeys != null)
            {
                for (int indexPrimaryKey = 0; indexPrimaryKey < dbTable.PrimaryKeys.Count; ++indexPrimaryKey)
                {
                    if (string.Equals(dbTable.PrimaryKeys[indexPrimaryKey].PKColumnName, columnName))
                    {
                        return dbTable.PrimaryKeys[indexPrimaryKey];
                    }
                }
            }

            return null;
        }

        public static string ParseType(CCDB.CCParameterTypes ccType)
        {
            // Unlisted types fall back to "Text", and Date, DateTime and Time all map to "Date".
            string nType = "Text";
            switch (ccType)
            {
                case CCDB.CCParameterTypes.CCText:
                    nType = "Text";
                    break;

                case CCDB.CCParameterTypes.CCInteger:
                    nType = "Integer";
                    break;

                case CCDB.CCParameterTypes.CCFloat:
                    nType = "Float";
                    break;

                case CCDB.CCParameterTypes.CCSingle:
                    nType = "Single";
                    break;

                case CCDB.CCParameterTypes.CCDate:
                case CCDB.CCParameterTypes.CCDateTime:
                case CCDB.CCParameterTypes.CCTime:
                    nType = "Date";
                    break;

                case CCDB.CCParameterTypes.CCBoolean:
                    nType = "Boolean";
                    break;

                case CCDB.CCParameterTypes.CCMemo:
                    nType = "Memo";
                    break;
            }
            return nType;
        }

        /// <summary>
        /// Trims delimiters from associative database object
        /// </summary>
        /// <param name="keyword">Associative object name</param>
        /// <returns>trimmed object name</returns>
        public string Undelimiter(string keyword, string leftDelimiter, string rightDelimiter)
        {
            // A null or empty keyword is returned unchanged, as is any keyword when either
            // delimiter is null or empty.
            if (string.IsNullOrEmpty(keyword)) return keyword;
            if (string.IsNullOrEmpty(leftDelimiter) || string.IsNullOrEmpty(rightDelimiter)) return keyword;

            // Delimiters are stripped only when both ends are present. "[Orders]" with "[" and "]"
            // gives Substring(1, 8 - 1 - 1), which is "Orders"; "[Orders" is returned unchanged.
            if (keyword.StartsWith(leftDelimiter) && keyword.EndsWith(rightDelimiter))
            {
                return keyword.Substring(leftDelimiter.Length, keyword.Length - leftDelimiter.Length - rightDelimiter.Length);
            }
            return keyword;
        }

        public List<DbObject> GetObjects(string[] path)
        {
            // A null path returns null; otherwise DbObjectCollectionVisitor starts at this
            // connection with its children and returns what it collected.
            if (path == null) return null;
            DbObjectCollectionVisitor v = new DbObjectCollectionVisitor(path);
            v.Visit(this, this.children);
            return v.Collection;
        }

        /// <summary>
        /// Catalog and schema name records. The overloads build them from CCDB objects and skip
        /// nulls; this.Add(record) resolves to the inherited Add for CcdbRecord.
        /// </summary>
        public class CcdbRecordCollection : Collection<CcdbRecord>
        {
            public CcdbRecordCollection()
                : base()
            {
            }

            /// <summary>
            /// Adds catalog to collection
            /// </summary>
            /// <param name="catalog">catalog</param>
            public void Add(CCDB.IDefCatalog catalog)
            {
                if (catalog == null)
                {
                    return;
                }

                // A catalog record has a null SchemaName.
                CcdbRecord record;
                record.CatalogName = catalog.Name;
                record.SchemaName = null;

                this.Add(record);
            }

            /// <summary>
            /// Adds schema to collection
            /// </summary>
            /// <param name="schema">schema</param>
            public void Add(CCDB.IDefSchema schema)
            {
                if (schema == null)
                {
                    return;
                }

                CcdbRecord record;
                record.CatalogName = schema.Catalog;
                record.SchemaName = schema.Name;

                this.Add(record);
            }
        }

        public class CcdbTableCollection : Collection<CcdbTableRecord>
        {
            public CcdbTableCollection()
                : base()
            {
            }

            /// <summary>
            /// Records catalog, schema and table name as the table reports them; a null table is
            /// skipped.
            /// </summary>
            public void Add(CCDB.IDefTable table)
            {
                if (table == null)
                {
                    return;
                }

                CcdbTableRecord record;
                record.CatalogName = table.Catalog;
                record.SchemaName = table.Schema;
                record.TableName = table.Name;

                this.Add(record);
            }
        }

        /// <summary>
        /// A private subclass, so only this class can add columns built from CCDB fields.
        /// </summary>
        private class CcdbColumnCollectionImp : CcdbColumnCollection
        {
            public CcdbColumnCollectionImp()
                : base()
            {
            }

            /// <summary>
            /// Adds a CCDB.IDefField into a collection
            /// </summary>
            /// <param name="field">Field to be added</param>
            /// <param name="catalogName">Catalog name</param>
            /// <param name="schemaName">Schema name</param>
            /// <param name="tableName">Table name</param>
            public void Add(CCDB.IDefField field, string catalogName, string schemaName, string tableName)
            {
                if (field == null)
                {
                    return;
                }

                CcdbColumnRecord newRecord;
                newRecord.CatalogName = catalogName;
                newRecord.SchemaName = schemaName;
                newRecord.TableName = tableName;
                newRecord.ColumnName = field.Name;
                // DbType is a direct numeric cast from SimpleType, so it keeps the same number.
                // Any nonzero IsPrimaryKey counts as primary.
                newRecord.DbType = (CcdbDataTypes)field.SimpleType;
                newRecord.IsPrimary = (field.IsPrimaryKey == 0 ? false : true);

                this.Add(newRecord);
            }
        }
    }

    /// <summary>
    /// Collection of CcdbColumnRecord items
    /// </summary>
    [ComVisible(false)]
    public abstract class CcdbColumnCollection : Collection<CcdbColumnRecord>
    {
        /// <summary>
        /// The class is abstract and its constructor is protected, so only subclasses such as
        /// CcdbColumnCollectionImp can create instances.
        /// </summary>
        protected CcdbColumnCollection()
            : base()
        {
        }
    }
}
