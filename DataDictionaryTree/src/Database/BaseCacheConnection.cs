/*
 * Represents one database connection node in the cache tree, holding its settings, the
 * data-dictionary file wrapper and the project used to open it. GetConnection opens the
 * IConnection through the project's connections collection on first use, caches it, and subscribes
 * to its refresh and rename events; Dispose removes those subscriptions. GetQuery,
 * SetDataDictionaryChanges and GetFieldsList all reach the database through GetConnection, so
 * Project must be set first or they return null or do nothing. A refresh from a connection with
 * the same name clears this node's children and raises ConnectionRefreshed. A rename raises
 * ConnectionNameChanged and pushes the stored template content back to the connection.
 */
using System;
using System.Collections.Generic;
using CCPROJECTLib;
using CCDB;
using DD.GUI;

namespace DataDictionaryTree.Database
{
    class BaseCacheConnection : BaseCacheItem
    {
        #region Variables
        private CCProject project;
        private CcsFileWrapper ddFile;
        /// <summary>
        /// Created once in the constructor so the same delegate is added in GetConnection and
        /// removed in Dispose.
        /// </summary>
        private EventHandler connectionRefreshedHandler;
        private bool createInBuildreFlag;
        private string connectionString;
        private string login;
        private string password;
        private bool ddFileLoaded;
        private string xmlPath;
        private IConnection connection;

        #endregion

        #region Ctor

        public BaseCacheConnection()
        {
            project = null;
            ddFile = null;
            connectionRefreshedHandler = new EventHandler(connection_ConnectionRefreshed);
            Initialize();
        }

        #endregion //Ctor

        #region Events

        public event EventHandler ConnectionRefreshed;
        public event EventHandler ConnectionNameChanged;

        #endregion //Events

        #region Properties

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public bool CreateInBuilder
        {
            get { return createInBuildreFlag; }
            set { createInBuildreFlag = value; }
        }

        public string UserID
        {
            get { return login; }
            set { login = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Assigning a wrapper stamps it with this node's current Name as its ConnectionName.
        /// </summary>
        public CcsFileWrapper DDFile
        {
            get { return ddFile; }
            set 
            { 
                ddFile = value;
                if (ddFile != null)
                {
                    ddFile.ConnectionName = Name;
                }
            }
        }

        #region BaseCacheItem Members

        public override BaseCacheConnection DDConnection
        {
            get { return this; }
        }

        public bool DdFileLoaded
        {
            get { return ddFileLoaded; }
            set { ddFileLoaded = value; }
        }

        /// <summary>
        /// Connection nodes report fixed answers (not editable, not a query, no parent table) that
        /// set them apart from table and query nodes.
        /// </summary>
        public override bool Editable
        {
            get { return false; }
        }

        private void Initialize()
        {
            connectionString = string.Empty;
            login = string.Empty;
            password = string.Empty;
            ddFileLoaded = false;
            createInBuildreFlag = false;
        }

        public override bool IsQuery
        {
            get { return false; }
        }

        public override BaseCacheTable ParentTable
        {
            get { return null; }
        }

        public CCProject Project
        {
            get { return project; }
            set { project = value; }
        }

        public string XmlPath
        {
            get { return xmlPath; }
            set { xmlPath = value; }
        }

        #endregion

        #endregion //Properties

        #region BaseCacheItem Members

        /// <summary>
        /// Double dispatch: the compiler picks the visitor's BaseCacheConnection overload here.
        /// </summary>
        public override void Accept(BaseCacheVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Passes "undefined" for both names, the same marker BaseCacheVisitorByPath treats
        /// specially at the catalog and schema levels. GetQueriesNode later finds this child by its
        /// type.
        /// </summary>
        protected virtual void CreateQuerisNode()
        {
            this.Children.Add
            ( 
                new BaseCacheQueries
                (
                    this, 
                    "undefined", 
                    "undefined"
                )
            );
        }

        /// <summary>
        /// Base cleanup runs first. The handlers added in GetConnection are then detached so the
        /// connection stops calling back into this node. Nothing is detached if no connection was
        /// ever obtained.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (connection != null)
            {
                connection.ConnectionRefreshed -= connectionRefreshedHandler;
                connection.ConnectionNameChanged -= new EventHandler(connection_ConnectionNameChanged);
            }   
        }

        public override IConnection GetConnection()
        {
            Logger.Log("DataDictionaryTree.Database.BaseCacheConnection.GetConnection()");
            // Once a connection is cached, it is returned as is, even if Project changes later.
            if (connection != null)
            {
                return connection;
            }

            if ((project == null) || (project.connections == null))
            {
                return null;
            }

            try
            {
                // The project's "connection" property is set to this node's Name before Open
                // receives the project.
                project.putProperty("connection", Name);
                connection = (project.connections as IConnections).Open(project);

                if (connection != null)
                {
                    connection.ConnectionRefreshed += connectionRefreshedHandler;
                    connection.ConnectionNameChanged += new EventHandler(connection_ConnectionNameChanged);
                }

                return connection;
            }
            catch (Exception e)
            {
                // The error is logged and the field is returned, which is null unless Open had
                // already assigned it before the failure.
                Logger.Write(e);
                return connection;
            }
        }

        /// <summary>
        /// Builds an array of length level, or level + 1 when useConnection is true, and fills only
        /// index 0 with Name. After the increment, path.Length - level is always 0. For example,
        /// useConnection with level 2 gives [Name, null, null]. Without the connection, every slot
        /// stays null.
        /// </summary>
        public override string[] GetPath(bool useConnection, int level)
        {
            String[] path = null;

            if (useConnection)
            {
                level++;
                path = new String[level];
                path[path.Length -  level] = Name;
            }
            else
            {
                path = new String[level];
            }

            return path;
        }
        /// <summary>
        /// Returns the IDefTable with the specified query
        /// info. This is used when a query is stored in the CCS
        /// </summary>
        /// <param name="queryXml">The serialized SELECT statement</param>
        /// <param name="catalog">Query's catalog.</param>
        /// <param name="schema">Query's schema.</param>
        /// <returns>The query table</returns>
        public virtual IDefTable GetQuery(String catalog, String schema, String queryXml)
        {
            if (queryXml == null)
            {
                return null;
            }

            IConnection connection = this.GetConnection();

            IDefTable table = null;

            // The query is requested only when the connection's State equals 1; otherwise null is
            // returned and the connection is not opened.
            if (connection != null && connection.State == 1)
            {
                table = connection.GetQuery(catalog, schema, queryXml);
            }

            return table;
        }

        public override void OpenSchema()
        {
            BaseCacheFactory factory = new BaseCacheFactory();
            // Uses a new BaseCacheFactory to load this node's children on each call.
            factory.LoadSchema(this);
        }

        #endregion //BaseCacheItem Members

        #region Event Handlers

        private void connection_ConnectionRefreshed(object sender, EventArgs e)
        {
            // Refreshes from connections with a different name are ignored. Clear runs before the
            // event is raised, so subscribers see the emptied node.
            if (sender != null && sender is IConnection)
            {
                IConnection connection = sender as IConnection;
                if (connection.Name.Equals(this.Name))
                {
                    this.Clear();
                    OnConnectionRefreshed();
                }
            }
        }

        private void connection_ConnectionNameChanged(object sender, EventArgs e)
        {
            if (!sender.Equals(sender))
            {
                return;
            }

            // Subscribers are told of the rename first; then the stored template content is
            // reapplied through the connection.
            OnConnectionNameChanged();
            this.SetDataDictionaryChanges();
        }

        #endregion //EventHandlers

        #region Methods

        protected void OnConnectionRefreshed()
        {
            if (ConnectionRefreshed != null)
            {
                ConnectionRefreshed(this, null);
            }
        }

        private void OnConnectionNameChanged()
        {
            if (ConnectionNameChanged != null)
            {
                ConnectionNameChanged(this, null);
            }
        }

        public void Save(string templateContent)
        {
            // Does nothing without a DDFile or with null content; otherwise stores the content and
            // marks the file as loaded.
            if (DDFile == null || templateContent == null)
            {
                return;
            }

            DDFile.TemplateContent = templateContent;
            this.DdFileLoaded = true;
        }

        public void SetDataDictionaryChanges()
        {
            if (ddFile != null && ddFile.TemplateContent != null)
            {
                SetDataDictionaryChanges(ddFile.TemplateContent);
            }
        }

        public void SetDataDictionaryChanges(String templateContent)
        {
            IConnection connection;

            // This may open the connection through GetConnection. When no connection can be
            // obtained, nothing happens.
            connection = this.GetConnection();
            if (connection != null)
            {
                connection.SetDataDictionaryChanges(templateContent);
            }
        }

        public void TestConnection()
        {
        }

        /// <summary>
        /// Gets all the fields of the table defined by <paramref name="tablePath"/>.
        /// </summary>
        /// <param name="tablePath">Holds the catalog, schema and table name
        /// that identify the table.</param>
        /// <returns>A <see cref="String"/>[] containig all fields.</returns>
        public String[] GetFieldsList(String[] tablePath)
        {
            // Needs at least catalog, schema and table entries, and the table name must be
            // non-empty. An empty catalog or schema keeps the connection's current one.
            if (tablePath == null || tablePath.Length < 3)
            {
                return null;
            }

            if (string.IsNullOrEmpty(tablePath[2]))
            {
                return null;
            }

            IConnection connection = GetConnection();
            if (connection == null)
            {
                return null;
            }

            // Records whether this call opened the connection, so the finally block closes only
            // what this call opened and leaves a caller's open connection open.
            bool needsOpen = (connection.State != 1);

            try
            {
                if (needsOpen)
                {
                    connection.Open();
                }

                // The current catalog and schema are saved so the finally block can restore them
                // after they are switched to the requested path.
                string catalog = connection.Catalog;
                string schema = connection.Schema;

                List<String> fieldList;
                fieldList = new List<string>();
                try
                {
                    if (!String.IsNullOrEmpty(tablePath[0]))
                    {
                        connection.Catalog = tablePath[0];
                    }

                    if (!String.IsNullOrEmpty(tablePath[1]))
                    {
                        connection.Schema = tablePath[1];
                    }

                    connection.OpenSchema(OpenSchemaType.DBSchemaTables);
                    for (int i = 0; i < connection.Tables.Count; i++)
                    {
                        // Table and field names pass through Undelimiter with the connection's
                        // field delimiters before the exact, case-sensitive comparison.
                        string tableName = Undelimiter(connection.Tables[i].Name, connection.FieldLeftDelimiter,
                                                       connection.FieldRightDelimiter);
                        if (tablePath[2].Equals(tableName))
                        {
                            // An error while loading one table's fields is swallowed and keeps the
                            // fields already collected. The scan continues, so further tables with
                            // the same name add their fields too.
                            try
                            {
                                connection.Tables[i].OpenSchema();
                                for (int j = 0; j < connection.Tables[i].Fields.Count; j++)
                                {
                                    string fieldName = Undelimiter(connection.Tables[i].Fields[j].Name,
                                                                    connection.FieldLeftDelimiter,
                                                                    connection.FieldRightDelimiter);
                                    fieldList.Add(fieldName);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Returns an empty array, not null, when no table matches.
                    return fieldList.ToArray();
                }
                finally
                {
                    if (needsOpen)
                    {
                        connection.Close();
                    }
                    connection.Catalog = catalog;
                    connection.Schema = schema;
                }
            }
            catch
            {
                // Any other exception, including from Open or the table-level OpenSchema, makes
                // the result null.
                return null;
            }
        }

        /// <summary>
        /// Retrieves the querie <see cref="BaseCacheQueries"/> instance that 
        /// is child of the connection.
        /// </summary>
        /// <returns>The <see cref="BaseCacheQueries"/> child node of the connection.</returns>
        public BaseCacheQueries GetQueriesNode()
        {
            // Returns the first BaseCacheQueries child, or null when there are no children or none
            // of that type.
            if (this.Children == null)
            {
                return null;
            }

            foreach (BaseCacheItem item in this.Children)
            {
                if (item is BaseCacheQueries)
                {
                    return item as BaseCacheQueries;
                }
            }

            return null;
        }

        #endregion //Methods
    }
}
