/*
 * Keeps an in-memory list of Connection objects, matched by exact name, and fills it from entries
 * of the project's "connections" collection. Open reads a connection name from a project object
 * and finds the matching collection entry. It then reuses the cached Connection, resets it when
 * the string, type or schema flag changed, or adds a new one, applies the display flags and opens
 * it. Setting Project subscribes OnCCObjectChanged, which renames or removes cached entries and
 * their "<lowercased name>_cache.xml" files in the project folder. That handler needs a
 * BeforeChangeName or Insert event before the Name or Delete event, because only those events
 * record the old name. Test builds a separate connection outside the list and reports failure by
 * throwing.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CCDB
{
    /// <summary>
    /// Класс реализует контейнер для хранения коллекции соединений.
    /// </summary>
    [Guid("7EC7D44A-6184-449C-8D57-99A227FB5415")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CCDB5.Connections")]
    public class Connections : IConnections
    {
        #region  Constants
        private const string DNS_PREFIX = "DSN=";
        /// <summary>
        /// CONNECTION_NAME is the property on a page or site object that names its connection,
        /// while CONNECTION_COLLECTION_NAME is the name property of each entry in the project's
        /// connection collection.
        /// </summary>
        private const string CONNECTION_NAME = "connection";
        private const string CONNECTION_SOURCE_TYPE = "connection";
        private const string CONNECTION_DATA_SOURCE = "sourceType";
        private const string CONNECTION_FIELDS_LIST = "dataSource";
        private const string CONNECTION_WHERE = "where";
        private const string CONNECTION_COLLECTION_NAME = "name";
        /// <summary>
        /// Passed to get_Collection in Open to get the project's list of connection definitions.
        /// </summary>
        private const string CONNECTION_COLLECTION = "connections";   
        private const string CONNECTION_STRING = "connectionString";
        private const string CONNECTION_LOGIN = "login";
        private const string CONNECTION_PASSWORD = "password";
        private const string CONNECTION_TYPE = "connectionType";
        private const string CONNECTION_TYPE_ODBC = "ODBC";
        /// <summary>
        /// Test uses this name only until Open succeeds, then replaces it with the native data
        /// source.
        /// </summary>
        private const string CONNECTION_TEST_NAME = "TestConnection";                  
        private const string CONNECTION_SHOW_VIEWS = "showViews";
        private const string CONNECTION_SHOW_SYNONYMS = "showSynonyms";
        /// <summary>
        /// The show and discovery flags are stored as text; Open treats only the exact string
        /// "True" as set.
        /// </summary>
        private const string CONNECTION_SHOW_SYSTABLE = "showSysTable";
        private const string CONNECTION_SHOW_SYSVIEWS = "showSysView";
        private const string CONNECTION_SHOW_ALIASES = "showAliases";
        private const string CONNECTION_RELATIONSHIP_DISCOVERY = "relationshipDiscovery";
        private const string CONNECTION_ADD_SCHEMA_NAME = "addSchemaName";
        private const string CONNECTION_PROPERTY_CATALOG = "catalog";
        private const string CONNECTION_PROPERTY_SCHEMA = "schema";
        #endregion

        /// <summary>
        /// Database manager.
        /// </summary>
        private ELRINEX.DatabaseManagerEx _dbm;
        /// <summary>
        /// Collection of connections.
        /// </summary>
        private Collection<Connection> _connections;
        /// <summary>
        /// Last connection built by Test, kept after it is closed so Provider can still report on
        /// it; null until Test runs.
        /// </summary>
        private Connection _pTestConnection;
        private SQLCREATORLib.ISQLCreator               m_pSQLCreator;
        private TranslationWrapper                        translation;
        /// <summary>
        /// Name recorded on a BeforeChangeName or Insert event and used by the next Name or Delete
        /// event to find the cached Connection; after a rename it holds the new name.
        /// </summary>
        private string _connectionOldName;
        /// <summary>
        /// Name of the connection last created by Open or last copied (PageCopied), used when an
        /// Insert event carries an object with an empty name.
        /// </summary>
        private string lastAddedConnection;
        private CCPROJECTLib.CCProject _project;
        /// <summary>
        /// Folder of the project file, set in the Project setter and used as the base for every
        /// cache file path; null while no project is set.
        /// </summary>
        private string _projectPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="Connections"/> class.
        /// </summary>
        public Connections()
        {
            // Shared by every Connection created through Add; the connection built by Test does
            // not receive it.
            _dbm = new ELRINEX.DatabaseManagerEx();
            _connections = new Collection<Connection>();
            _pTestConnection = null;                       
            m_pSQLCreator = new SQLCREATORLib.SQLCreatorClass();
            _project = null;
            _connectionOldName = null;
            lastAddedConnection = null;
            translation = new TranslationWrapper();
        }

        #region  Properties

        /// <summary>
        /// Get count of connections in collection.
        /// </summary>
        public int Count
        {
            get
            {
                return (_connections.Count);
            }
        }

        /// <summary>
        /// Get DBBrowser form.
        /// </summary>
        public IDBBrowser DBNavigate
        {
            get
            {
                // Each read creates a new DBBrowser, so no state carries over between calls.
                return new DBBrowser();
            }
        }

        /// <summary>
        /// Get test connection provider.
        /// </summary>
        public string Provider
        {
            get
            {
                string sRet = "";

                // Empty string until Test has run at least once.
                if (_pTestConnection != null)
                {
                    return _pTestConnection.Provider;
                }

                return sRet;
            }
        }

        public object SQLCreator { get => m_pSQLCreator; }

        /// <summary>
        /// A string key looks the connection up by exact name, and an int or short key looks it up
        /// by zero-based position. Null and any other key type give null. With three entries,
        /// this[2] is the third and this[3] is null.
        /// </summary>
        public IConnection this[object key] => key != null ? key is string ? Find((string)key) : key is int || key is short ? Find(Convert.ToInt32(key)) : null : null;

        /// <summary>
        /// Get project to which this connection belongs.
        /// </summary>
        public CCPROJECTLib.CCProject Project
        {
            get
            {
                return _project;
            }
            set
            {
                // Cache files live in the project's folder, and connection changes in the project
                // (rename, delete) reach OnCCObjectChanged.
                if (value == _project) return;
                // Detaching from the previous project first stops its events from renaming or
                // deleting entries in this list.
                if (_project != null) _project.CCObjectChanged -= OnCCObjectChanged;
                _project = value;
                // The path holds only the folder part of the project file, for example a project
                // file at D:\work\demo.prj gives D:\work.
                _projectPath = _project != null ? Path.GetDirectoryName(_project.Path) : null;
                if (_project != null) _project.CCObjectChanged += OnCCObjectChanged;
            }
        }

        #endregion

        #region  Methods
        /// <summary>
        /// Add connection.
        /// </summary>
        /// <param name="Name">Connect ion name.</param>
        /// <param name="ConnectionString">Connection string.</param>
        /// <param name="UserID">User.</param>
        /// <param name="Password">Password.</param>
        /// <param name="Type">Type of connection.</param>
        /// <returns>Connection.</returns>
        public IConnection Add(string Name, string ConnectionString, string UserID,
            string Password, DBConnectionType Type)
        {
            // The name match is exact and case-sensitive, and an existing entry is overwritten in
            // place, so names stay unique. The entry is not reopened here; the caller must call
            // Open.
            Connection connection = (Connection)Find(Name) ;

            if (connection != null)
            {
                // Closed before its settings change, so a live session is not left on the old
                // connection string.
                connection.Close();
                connection.ConnectionString = ConnectionString;
                connection.Name = Name;
                connection.UserID = UserID;
                connection.Password = Password;
                connection.ConnectionType = Type;
            }
            else
            {
                connection = new Connection(_dbm, ConnectionString, Name,
                    UserID, Password, Type);
                _connections.Add(connection);
            }

            return connection;
        }


        /// <summary>
        /// Read connection.
        /// </summary>
        /// <param name="pObjectModel">Project object.</param>
        /// <returns>Connection.</returns>
        public IConnection Open(object pObjectModel)
        {
            Logger.WriteStartOperation(0, "Connections.Open");
            CCPROJECTLib.ICCBase obj;
            IConnection connection = null;
            string strConnectionName;
            string strConnectionName2;
            string dataSource;
            string strFields;
            string strWhere;
            CCPROJECTLib.ICCBase cc;
            CCPROJECTLib.CCProject project;
            CCPROJECTLib.CCCollection colConns;
            int j;
            CCPROJECTLib.ICCBase conn;
            string strConnectionString;
            string strLogin;
            string strPassword;
            string strConnectionType;
            bool asSchema;
            DBConnectionType llcConnectionType;
            bool bReopen;

            // A null object model returns null before Project is touched.
            if (pObjectModel == null)
            {
                return (null);
            }

            obj = (CCPROJECTLib.ICCBase)pObjectModel;
            // Project is set first so that _projectPath is ready for the cache paths built below
            // and rename and delete events start arriving.
            Project = obj.project;

            strConnectionName = obj.getProperty(CONNECTION_NAME);
            strConnectionName2 = obj.getProperty(CONNECTION_NAME);
            dataSource = obj.getProperty(CONNECTION_DATA_SOURCE);
            strFields = obj.getProperty(CONNECTION_FIELDS_LIST);
            strWhere = obj.getProperty(CONNECTION_WHERE);
            Logger.WriteMessage("Connection '{0}'", strConnectionName);

            // An empty connection name leaves connection null, so null is returned.
            if (!string.IsNullOrEmpty(strConnectionName))
            {
                cc = null;
                project = ((CCPROJECTLib.ICCBase)pObjectModel).project;
                colConns = project.get_Collection(CONNECTION_COLLECTION);

                // The COM collection is one-based, so the loop runs from 1 to Count inclusive; the
                // first entry whose name matches exactly wins.
                for (j = 1; j <= colConns.Count; j++)
                {
                    conn = (CCPROJECTLib.ICCBase)colConns[j];
                    string strNameConnection = conn.getProperty(CONNECTION_COLLECTION_NAME);
                    if (strNameConnection.Equals(strConnectionName))
                    {
                        cc = conn;
                        break;
                    }
                }
                // When no project entry has this name, null is returned and any cached Connection
                // is left unchanged.
                if (cc != null)
                {
                    strConnectionString = cc.getProperty(CONNECTION_STRING);
                    strLogin = cc.getProperty(CONNECTION_LOGIN);
                    strPassword = cc.getProperty(CONNECTION_PASSWORD);
                    strConnectionType = cc.getProperty(CONNECTION_TYPE);
                    // TryParse leaves asSchema false when the property is missing or is not "true"
                    // or "false" in any letter case.
                    bool.TryParse(cc.getProperty(CONNECTION_ADD_SCHEMA_NAME), out asSchema);

                    // The type text maps "ODBC" to ctODBC and "mysql_native" to ctMySQL. "String"
                    // and any other text map to ctConnectionString, and the comparisons are
                    // case-sensitive.
                    llcConnectionType = strConnectionType.Equals(CONNECTION_TYPE_ODBC) ?
                        DBConnectionType.ctODBC :
                            strConnectionType.Equals("String") ?
                            DBConnectionType.ctConnectionString :
                                (strConnectionType.Equals("mysql_native")) ?
                                DBConnectionType.ctMySQL :
                                DBConnectionType.ctConnectionString;

                    foreach (CCDB.Connection iterConnection in _connections)
                    {
                        if (iterConnection.Name.Equals(strConnectionName))
                        {
                            connection = iterConnection;
                            break;
                        }
                    }

                    // A reset is needed only for a cached connection whose string, type or schema
                    // flag differs from the project entry; changed credentials alone do not
                    // trigger it, because they are copied on every call further down.
                    bReopen = connection != null
                        && connection is Connection
                        && ((((Connection)connection).ConnectionString != strConnectionString) || (connection.ConnectionType != llcConnectionType) || (((Connection)connection).SqlUseSchema != asSchema));
                    // The old cache file was built for the previous settings, so it is deleted,
                    // and catalog and schema are cleared before being reloaded from the entry.
                    if (bReopen)
                    {
                        if (connection.State == ConnectionStates.Open)
                            connection.Close();

                        // For a connection named "Sales" this deletes sales_cache.xml in the
                        // project folder.
                        ELRINEX.Common.Fso.DeleteCacheFile(string.Format("{0}_cache.xml", Path.Combine(_projectPath, strConnectionName.ToLower())));
                        ((Connection)connection).ConnectionString = strConnectionString;
                        ((Connection)connection).Name = strConnectionName;
                        ((Connection)connection).UserID = strLogin;
                        ((Connection)connection).Password = strPassword;
                        ((Connection)connection).ConnectionType = llcConnectionType;
                        ((Connection)connection).SqlUseSchema = asSchema;
                        connection.Catalog = String.Empty;
                        connection.Schema = String.Empty;
                    }

                    // A new connection is added to the list and its name is remembered, so an
                    // Insert event for an unnamed object can still find it.
                    if (connection == null)
                    {
                        connection = Add(strConnectionName, strConnectionString,
                            strLogin, strPassword, llcConnectionType);
                        lastAddedConnection = strConnectionName;
                    }
                    else
                    {
                        connection.UserID = strLogin;
                        connection.Password = strPassword;
                    }

                    // Runs for both new and reused connections, so every call reapplies catalog,
                    // schema and the display flags from the project entry.
                    connection.ObjectModel = cc;
                    connection.Catalog = cc.getProperty("catalog");
                    connection.Schema = cc.getProperty("schema");
                    // Each flag becomes -1 only for the exact text "True" and 0 otherwise, so
                    // "true" in lower case counts as unset; -1 is the COM convention for true.
                    connection.IsVeiw = cc.getProperty(CONNECTION_SHOW_VIEWS).Equals(bool.TrueString) ? -1 : 0;
                    connection.IsSynonym = cc.getProperty(CONNECTION_SHOW_SYNONYMS).Equals(bool.TrueString) ? -1 : 0;
                    connection.IsSystem = cc.getProperty(CONNECTION_SHOW_SYSTABLE).Equals(bool.TrueString) ? -1 : 0;
                    connection.IsSystemView = cc.getProperty(CONNECTION_SHOW_SYSVIEWS).Equals(bool.TrueString) ? -1 : 0;
                    connection.IsAlias = cc.getProperty(CONNECTION_SHOW_ALIASES).Equals(bool.TrueString) ? -1 : 0;
                    connection.RelationshipDiscovery = cc.getProperty(CONNECTION_RELATIONSHIP_DISCOVERY).Equals(bool.TrueString) ? -1 : 0;
                    
                    // Only a "Site" object gets a cache path. The name is lowercased here, as in
                    // the delete and rename paths.
                    if (string.Equals(obj.Type, "Site"))
                        connection.PathToCacheXml = Path.Combine(_projectPath, connection.Name.ToLower() + "_cache.xml");

                    // Open is called on every call, including for a connection that is already
                    // open.
                    connection.Open();
                }
                else
                    return null;
            }
            else
                connection = null;

            Logger.WriteStopOperation(0, "Connections.Open");
            return (connection);
        }

        private string SelectNewConnection(string oldConnectionName)
        {
            // Answering Yes returns the name chosen in the selection dialog for the current
            // project; answering No returns null.
            DialogResult result = MessageBox.Show(translation.GetResourceString("VQB_ConnectionNameNoExist", oldConnectionName),
                                          translation.GetResourceString("CCDialog_MB_TitleWarning"),
                                          MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
               return CCSDialog.SelectConnectionShow(this._project);
            }

            return null;
        }

        /// <summary>
        /// Remove connection from container.
        /// </summary>
        /// <param name="Key">Connection.</param>
        public void Remove(object Key)
        {
            IConnection conn;

            // A null key is ignored.
            if (Key != null)
            {
                // A Connection passed directly is disposed whether or not it was in the list.
                if (Key is IConnection)
                {
                    _connections.Remove((Connection)Key);
                    ((Connection)Key).Dispose();
                }
                else
                {
                    conn = null;

                    // A string key is matched by name and an int or short key by zero-based
                    // position; a key that matches nothing leaves the list unchanged.
                    if (Key is string)
                        conn = Find((string)Key);
                    else
                        if (Key is short || Key is int)
                            conn = Find(Convert.ToInt32(Key));


                    if (conn != null)
                    {
                        _connections.Remove((Connection)conn);
                        ((Connection)conn).Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Refresh connection.
        /// </summary>
        /// <param name="pObjectModel">Project object.</param>
        /// <returns>Connection.</returns>
        public IConnection Refresh(object pObjectModel)
        {
            IConnection connection = null;
            CCPROJECTLib.ICCBase obj;
            string strConnectionName;
            string strConnectionName2;
            string dataSource;
            string strFields;
            string strWhere;

            // A non-project object returns null without changing Project.
            if (!(pObjectModel is CCPROJECTLib.ICCBase))
                return connection;

            obj = (CCPROJECTLib.ICCBase)pObjectModel;
            Project = obj.project;

            strConnectionName = obj.getProperty("connection");
            strConnectionName2 = obj.getProperty("connection");
            dataSource = obj.getProperty(CONNECTION_DATA_SOURCE);
            strFields = obj.getProperty(CONNECTION_FIELDS_LIST);
            strWhere = obj.getProperty(CONNECTION_WHERE);

            // The loop does not stop at the first match, so every entry with this name is cycled
            // and the last one found is returned.
            foreach (Connection iterConnection in _connections)
            {
                if (iterConnection.Name == strConnectionName)
                {
                    // The connection is closed and reopened so that Refresh runs on a live
                    // connection.
                    iterConnection.Close();
                    iterConnection.Open();
                    iterConnection.Refresh();
                    connection = iterConnection;
                }
            }

            return (Connection)connection;
        }

        /// <summary>
        /// Test connection.
        /// </summary>
        /// <param name="pObjectModel">Project object.</param>
        /// <param name="ConnectionString">Connection string.</param>
        /// <param name="UserID">User.</param>
        /// <param name="Password">Password.</param>
        public void Test(object pObjectModel, string ConnectionString, string UserID,
            string Password, DBConnectionType Type)
        {      
            Logger.WriteStartOperation(0, "Connections.Test({0})", ConnectionString);
            // Each call replaces the previous test connection, and the new one is never added to
            // the list.
            _pTestConnection = new Connection(ConnectionString, CONNECTION_TEST_NAME,
                UserID, Password, Type);

            // With a project object, the test connection gets that object and the application's
            // translations when they implement ICCTranslations.
            if (pObjectModel != null && pObjectModel is CCPROJECTLib.ICCBase)
            {
                CCPROJECTLib.ICCBase cc = (CCPROJECTLib.ICCBase)pObjectModel;
                _pTestConnection.ObjectModel = cc;

                CCPROJECTLib.IApplication application = cc.Application;
                if (application.Translations != null && application.Translations is CCLANGLib.ICCTranslations)
                {
                    CCLANGLib.ICCTranslations m_pTranslation = (CCLANGLib.ICCTranslations)application.Translations;
                    _pTestConnection.Translations = m_pTranslation;
                }
            }
            
            _pTestConnection.Open();
            // Open reports failure through LastException instead of throwing, so the error is
            // rethrown here with the original as inner exception and the stop log entry is
            // skipped.
            if (_pTestConnection.LastException != null) throw new Exception(_pTestConnection.LastException.Message, _pTestConnection.LastException);

            // After a successful open the connection takes its native data source as its name,
            // which stays after Close.
            _pTestConnection.Name = _pTestConnection.Native.DataSource;
            _pTestConnection.Close();
            Logger.WriteStopOperation(0, "Connections.Test");
        }

        /// <summary>
        /// Close all connections.
        /// </summary>
        public void CloseAll()
        {
            // The shared object pool is released before each connection in the list is closed;
            // null entries are skipped.
            ELRINEX.DatabaseManagerEx.ReleaseObjectPool();
            foreach (Connection iterConnection in _connections)
            {
                if (iterConnection != null) iterConnection.Close();
            }
        }

        private IConnection Find(int key)
        {
            // Positions are zero-based: with two entries, Find(1) is the second and Find(2) is
            // null.
            return key < _connections.Count ? (IConnection) _connections[key] : null;
        }

        private IConnection Find(string key)
        {
            // The match is exact and case-sensitive, and the first match is returned.
            foreach (Connection connection in _connections)
            {
                if (key.Equals(connection.Name))
                {
                    return connection;
                }
            }
            
            return null;
        }

        private void OnCCObjectChanged(object pObject, object pParent, CCPROJECTLib.ObjectChangeType type)
        {
            // Only events about objects of type "Connection" are handled.
            if (!(pObject is CCPROJECTLib.ICCBase) || ((CCPROJECTLib.ICCBase)pObject).Type != "Connection") return;
            Connection oldValueConnection = null;
            // The lookup uses the name recorded by an earlier event, before this event changes it.
            foreach (Connection connection in _connections)
            {
                if (connection.Name == _connectionOldName)
                {
                    oldValueConnection = connection;
                    break;
                }
            }

            // These two events only record the name that later Name and Delete events will need.
            if (type == CCPROJECTLib.ObjectChangeType.ccObjectChangeType_BeforeChangeName || type == CCPROJECTLib.ObjectChangeType.ccObjectChangeType_Insert)
            {
                _connectionOldName = ((CCPROJECTLib.ICCBase)pObject).Name;
                if (string.IsNullOrEmpty(_connectionOldName) && !string.IsNullOrEmpty(lastAddedConnection)) _connectionOldName = lastAddedConnection;
            }
            else
            {
                // The copied name is kept so that a following Insert for an unnamed object can
                // fall back to it.
                if (type == CCPROJECTLib.ObjectChangeType.ccObjectChangeType_PageCopied)
                {
                    //copy action
                    lastAddedConnection = ((CCPROJECTLib.ICCBase)pObject).Name;
                }
                // With a cached match, the connection is closed, other entries already using the
                // new name are removed, the match is renamed and its old cache file is deleted.
                // Without a match, only the cache file is renamed, for example orders_cache.xml to
                // sales_cache.xml when "Orders" becomes "Sales".
                if (type == CCPROJECTLib.ObjectChangeType.ccObjectChangeType_Name)
                {
                    if (null != oldValueConnection)
                    {
                        string newName = ((CCPROJECTLib.ICCBase)pObject).Name;
                        string oldNameConnection = oldValueConnection.Name;

                        Collection<IConnection> connectionstoDelete = new Collection<IConnection>();

                        //close connection
                        oldValueConnection.Close();

                        //find others connection to delete
                        foreach (Connection connection2 in _connections)
                        {
                            // The reference comparison keeps the renamed connection itself from
                            // being removed.
                            if (connection2.Name.Equals(newName) && connection2 != oldValueConnection)
                                connectionstoDelete.Add(connection2);
                        }

                        //delete other connections
                        foreach (IConnection connection2 in connectionstoDelete)
                        {
                            // Removal happens in a separate pass, because removing inside the
                            // foreach over _connections would break its enumeration.
                            this.Remove(connection2);
                        }
                        
                        //rename current connection
                        oldValueConnection.Name = newName;
                        // Keeps the recorded name in step, so a later Delete event finds the
                        // renamed connection.
                        _connectionOldName = oldValueConnection.Name;

                        //delete cache
                        ELRINEX.Common.Fso.DeleteCacheFile(string.Format("{0}_cache.xml", Path.Combine(_projectPath, oldNameConnection.ToLower())));                        
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_connectionOldName))
                        {
                            string cacheOldFileName = string.Format("{0}_cache.xml", Path.Combine(_projectPath, _connectionOldName.ToLower()));
                            string cacheNewFileName = string.Format("{0}_cache.xml", Path.Combine(_projectPath, ((CCPROJECTLib.ICCBase)pObject).Name.ToLower()));
                            ELRINEX.Common.Fso.RenameCacheFile(cacheOldFileName, cacheNewFileName);
                        }

                    }

                }
                // A Delete event acts only when an earlier event recorded a name. The cache file
                // is deleted in both branches; when a cached connection matches, it is also closed
                // and removed, and Remove disposes it.
                if (type == CCPROJECTLib.ObjectChangeType.ccObjectChangeType_Delete)
                {
                    if (!string.IsNullOrEmpty(_connectionOldName))
                    {
                        if (null != oldValueConnection)
                        {
                            // Raised before Close and Remove, while the connection is still in the
                            // list and not yet disposed; the null argument stands for the missing
                            // new name.
                            oldValueConnection.RaiseConnectionChangedEvent(_connectionOldName, null);
                            oldValueConnection.Close();
                            this.Remove(oldValueConnection);
                            ELRINEX.Common.Fso.DeleteCacheFile(string.Format("{0}_cache.xml", Path.Combine(_projectPath, _connectionOldName.ToLower())));
                        }
                        else
                        {
                            ELRINEX.Common.Fso.DeleteCacheFile(string.Format("{0}_cache.xml", Path.Combine(_projectPath, _connectionOldName.ToLower())));
                        }
                    }
                }
            }
        }
        #endregion


    }
}
