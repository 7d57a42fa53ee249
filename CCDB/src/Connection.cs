/*
 * Wraps one database provider from a DatabaseManagerEx behind the COM-visible IConnection contract
 * and caches its metadata as catalog, schema, table and procedure collections. Changing the
 * connection string, user, password or connection type only marks the provider stale. Open then
 * rebuilds it through ReInit, restores an optional XML metadata cache, opens it, names the
 * database type and loads per-database settings from the object model. Metadata is fetched on
 * demand by OpenSchema, lazily by the Tables, Catalogs and Schemas getters, or in the background
 * by OpenSchemaAsync and RefreshAsync, which share one AsyncOperation field that also serves as
 * the busy and cancel flag. Catalog and schema names pass to the provider through NormalizeNameIn
 * and come back through NormalizeNameOut, so the placeholder "undefined" and null stand for each
 * other. Close writes the metadata cache back to the XML file, asking the project's source-control
 * adapter for a checkout first when needed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;
using System.Xml;

using BraraDor;

using ELRINEX;
using ELRINEX.Common;
using ELRINEX.Xml;

namespace CCDB
{
    /// <summary>
    /// COM-creatable under the ProgId above. ClassInterfaceType.None means COM clients see only the
    /// members of IConnection, with no generated class interface. An instance holds at most one
    /// provider at a time in _provider, and ReInit replaces it wholesale.
    /// </summary>
    [ProgId ( "CCDB5.Connection" )]
    [ClassInterface ( ClassInterfaceType.None )]
    [GuidAttribute ( "46519fd9-5ce0-4a5c-90bb-c36860dc2dbd" )]
    public class Connection : IConnection
    {
        /// <summary>
        /// Prepended to the host text for ctMySQL connections in ReInit and PrepareProvider. For
        /// example, "dbhost" becomes "Data Source=dbhost" before user and password are added by the
        /// builder.
        /// </summary>
        private const string DatasourcePrefix = "Data Source=";
        /// <summary>
        /// Placeholder for a missing catalog or schema name. Table records get it when the row
        /// holds DBNull, NormalizeNameOut produces it from a null provider value, and
        /// NormalizeNameIn turns it back into null before a name reaches the provider.
        /// </summary>
        private const String Undefined        = "undefined";
        
        #region Constructors
        /// <summary>
        /// Creates a connection with its own DatabaseManagerEx and no provider. Nothing is built or
        /// opened until Open runs, and Open builds first because _needReinitProvider starts true.
        /// </summary>
        public Connection ()
        {
            _databaseManager = new DatabaseManagerEx();

            _catalogsDt = null;
            _schemesDt = null;
            _tablesDt = null;
            _proceduresDt = null;
            _pathToCacheXml = null;

            _connectionName = String.Empty;
            _password = String.Empty;
            _userid = String.Empty;
            _connectionString = String.Empty;
            _connectionType = DBConnectionType.ctConnectionString;
            _isView = false;
            _isSynonym = false;
            _isSystem = false;
            _isSystemView = false;
            _isAlias = false;
            _useCustom = false;

            _pBase = null;
            _translation = null;
            _dbTypeName = null;

            _catalogs = new DefCatalogs();
            _schemes = new DefSchemas();
            // _provider is still null here, since its field initializer runs before this body, so
            // the table collection starts without a provider. The Tables getter attaches the
            // current provider through UseConnection on every read.
            _tables = new DefTables(_provider);
            _procedures = new DefProcedures(this);

            // Makes the first Open build a provider through ReInit, whichever constructor ran.
            _needReinitProvider = true; 
            _offlineMode = false;

            this.needLoadCacheFromDisk = false;
            _relationshipDescovery = false;

            // Registry settings read through this key decide whether table lists are sorted by
            // TABLE_NAME and whether table records sort their fields.
            this.registryKey = new CCSRegistryKey();

            LastException = null;
            
            // Binds the completion callbacks once. The async workers later hand them to
            // AsyncOperation.PostOperationCompleted.
            InitializeDelegates ();
            
        }

        /// <summary>
        /// Creates the SendOrPostCallback delegates used to marshal async completions back to the
        /// context that started the operation. Every constructor calls it, so neither field is null
        /// when a worker finishes.
        /// </summary>
        private void InitializeDelegates ()
        {
            this.onOpenSchemaAsyncCompletedDelegate = new SendOrPostCallback(OpenSchemaAsyncCompleted);
            this.onRefreshAsyncCompletedDelegate = new SendOrPostCallback(RefreshAsyncCompleted);
        }

        /// <summary>
        /// Shares the caller's DatabaseManagerEx. The provider that ReInit later adds is registered
        /// with, and removed from, that shared manager.
        /// </summary>
        internal Connection ( DatabaseManagerEx dbm, IDbProvider provider )
        {
            _databaseManager = dbm;

            _catalogsDt = null;
            _schemesDt = null;
            _tablesDt = null;
            _proceduresDt = null;
            _pathToCacheXml = null;

            _connectionName = String.Empty;
            _password = String.Empty;
            _userid = String.Empty;
            _connectionString = String.Empty;
            _connectionType = DBConnectionType.ctConnectionString;
            _isView = false;
            _isSynonym = false;
            _isSystem = false;
            _isSystemView = false;
            _isAlias = false;
            _useCustom = false;

            _pBase = null;
            _translation = null;
            _dbTypeName = null;

            _catalogs = new DefCatalogs();
            _schemes = new DefSchemas();
            _tables = new DefTables(_provider);
            _procedures = new DefProcedures(this);

            _needReinitProvider = true; 
            _offlineMode = false;

            this.needLoadCacheFromDisk = false;
            _relationshipDescovery = false;

            this.registryKey = new CCSRegistryKey();

            InitializeDelegates ();
        }

        /// <summary>
        /// Shares the manager and pre-fills the connection settings. The provider is still built
        /// lazily by the first Open, which passes these same values to ReInit.
        /// </summary>
        internal Connection ( DatabaseManagerEx dbm, string connectionString, String name,
            String user, String password, 
            DBConnectionType type )
        {
            _databaseManager = dbm;

            _catalogsDt = null;
            _schemesDt = null;
            _tablesDt = null;
            _proceduresDt = null;
            _pathToCacheXml = null;

            _connectionName = name;
            _password = password;
            _userid = user;
            _connectionString = connectionString;
            _connectionType = type;
            _isView = false;
            _isSynonym = false;
            _isSystem = false;
            _isSystemView = false;
            _isAlias = false;
            _useCustom = false;

            _pBase = null;
            _translation = null;
            _dbTypeName = null;

            _catalogs = new DefCatalogs();
            _schemes = new DefSchemas();
            _tables = new DefTables(_provider);
            _procedures = new DefProcedures(this);

            _needReinitProvider = true; 
            _offlineMode = false;

            this.needLoadCacheFromDisk = false;
            _relationshipDescovery = false;

            this.registryKey = new CCSRegistryKey();

            InitializeDelegates ();
        }

        /// <summary>
        /// Takes the same settings as the previous constructor, but creates a private
        /// DatabaseManagerEx instead of sharing one.
        /// </summary>
        internal Connection ( string connectionString, String name,
            String user, String password, 
            DBConnectionType type )
        {
            _databaseManager = new DatabaseManagerEx();

            _catalogsDt = null;
            _schemesDt = null;
            _tablesDt = null;
            _proceduresDt = null;
            _pathToCacheXml = null;

            _connectionName = name;
            _password = password;
            _userid = user;
            _connectionString = connectionString;
            _connectionType = type;
            _isView = false;
            _isSynonym = false;
            _isSystem = false;
            _isSystemView = false;
            _isAlias = false;
            _useCustom = false;

            _pBase = null;
            _translation = null;
            _dbTypeName = null;

            _catalogs = new DefCatalogs();
            _schemes = new DefSchemas();
            _tables = new DefTables(_provider);
            _procedures = new DefProcedures(this);

            _needReinitProvider = true; 
            _offlineMode = false;

            this.needLoadCacheFromDisk = false;
            _relationshipDescovery = false;

            this.registryKey = new CCSRegistryKey();

            InitializeDelegates ();
        }
        #endregion

        /// <summary>
        /// Unregisters the provider from the manager without closing it. Close is the method that
        /// writes the metadata cache; Dispose does not.
        /// </summary>
        public void Dispose ()
        {
            if ( ( _databaseManager != null ) && ( _provider != null ) )
                _databaseManager.Remove ( _provider );
        }

        #region Properties
        /// <summary>
        /// Setting the name also renames a live provider and always raises ConnectionNameChanged,
        /// even when the value is unchanged. ReInit copies this name onto any provider it creates
        /// later.
        /// </summary>
        public string Name
        {
            get
            {
                return _connectionName;
            }
            set
            {
                _connectionName = value;
                if(_provider!=null)
                    _provider.Name = value;
                OnConnectionNameChanged();
            }
        }

        /// <summary>
        /// A changed string only marks the provider stale, and the next Open rebuilds the provider
        /// with it. Assigning the current value again leaves the flag untouched.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                if ( !_connectionString.Equals ( value ) )
                    _needReinitProvider = true;
                _connectionString = value;
            }
        }

        /// <summary>
        /// Follows the same stale-marking rule as ConnectionString, so a changed password takes
        /// effect at the next Open.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (!_password.Equals (value))
                    _needReinitProvider = true;
                _password = value;
            }
        }

        /// <summary>
        /// Follows the same stale-marking rule as ConnectionString, so a changed user takes effect
        /// at the next Open.
        /// </summary>
        public string UserID
        {
            get
            {
                return _userid;
            }
            set
            {
                if ( !_userid.Equals ( value ) )
                    _needReinitProvider = true;
                _userid = value;
            }
        }

        /// <summary>
        /// The getter returns the value as stored, which after Open may be "undefined". The
        /// provider receives the normalized form, so "undefined" or "" reach it as null.
        /// </summary>
        public string Schema
        {
            get
            {
                return this.schema;
            }
            set
            {
                this.schema = value;
                if ( !( null == _provider ) )
                    _provider.Schema = NormalizeNameIn(value);
            }
        }

        /// <summary>
        /// Stored as given and pushed to a live provider in normalized form, with the same mapping
        /// as Schema.
        /// </summary>
        public string Catalog
        {
            get
            {
                return this.catalog;
            }
            set
            {
                this.catalog = value;
                if ( !( null == _provider ) )
                    _provider.Catalog = NormalizeNameIn(value);
            }
        }

        /// <summary>
        /// True while an async OpenSchema or Refresh owns asyncOp. CancelAsync clears the field, so
        /// IsBusy turns false at once even though the worker thread may still be running.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return ( null != this.asyncOp );
            }
        }

        /// <summary>
        /// Compares the provider state with ConnectionState.Open by equality. Returns false while
        /// no provider has been built.
        /// </summary>
        public bool IsInOpenState
        {
            get
            {
                return ( _provider != null ) ? ( _provider.State == ConnectionState.Open ) : false;
            }
        }

        /// <summary>
        /// Follows the COM VARIANT_BOOL convention: reads give -1 or 0, and any nonzero write
        /// counts as true, so writing 1 reads back as -1. The flag is pushed to a live provider
        /// now, and ReInit applies it again to every new provider.
        /// </summary>
        public int IsVeiw
        {
            get
            {
                return ( _isView ) ? VariantTrue : VariantFalse;
            }
            set
            {
                _isView = ( VariantFalse != value );
                if ( _provider != null )
                    _provider.ShowViews = _isView;
            }
        }

        /// <summary>
        /// Same VARIANT_BOOL handling as IsVeiw; it sets the provider's ShowSynonym flag now and on
        /// every ReInit.
        /// </summary>
        public int IsSynonym
        {
            get
            {
                return ( _isSynonym ) ? VariantTrue : VariantFalse;
            }
            set
            {
                _isSynonym = ( value != VariantFalse );
                if ( _provider != null )
                    _provider.ShowSynonym = _isSynonym;
            }
        }

        /// <summary>
        /// Same VARIANT_BOOL handling as IsVeiw; it sets the provider's ShowSystemTables flag now
        /// and on every ReInit.
        /// </summary>
        public int IsSystem
        {
            get
            {
                return ( _isSystem ) ? VariantTrue : VariantFalse;
            }
            set
            {
                _isSystem = ( value != VariantFalse );
                if ( _provider != null )
                    _provider.ShowSystemTables = _isSystem;
            }
        }

        /// <summary>
        /// Same VARIANT_BOOL handling as IsVeiw; it sets the provider's ShowSystemViews flag now
        /// and on every ReInit.
        /// </summary>
        public int IsSystemView
        {
            get
            {
                return ( _isSystemView ) ? VariantTrue : VariantFalse;
            }
            set
            {
                _isSystemView = ( value != VariantFalse );
                if ( _provider != null )
                    _provider.ShowSystemViews = _isSystemView;
            }
        }

        /// <summary>
        /// Same VARIANT_BOOL handling as IsVeiw; it sets the provider's ShowAliases flag now and on
        /// every ReInit.
        /// </summary>
        public int IsAlias
        {
            get
            {
                return ( _isAlias ) ? VariantTrue : VariantFalse;
            }
            set
            {
                _isAlias = ( value != VariantFalse );
                if ( _provider != null )
                    _provider.ShowAliases = _isAlias;
            }
        }

        /// <summary>
        /// The type decides how ReInit and PrepareProvider read the connection text: as an OLE DB
        /// string, an ODBC DSN or a MySQL host. A changed type therefore marks the provider stale.
        /// </summary>
        public DBConnectionType ConnectionType
        {
            get
            {
                return _connectionType;
            }
            set
            {
                if ( _connectionType != value )
                    _needReinitProvider = true;
                _connectionType = value;
            }
        }

        /// <summary>
        /// The provider's ConnectionState cast to int, or 0 while no provider exists.
        /// </summary>
        public int State
        {
            get
            {
                int result = 0;
                if ( _provider != null )
                    result = (int) ( _provider.State );
                return result;
            }
        }

        public object DBObjects
        {
            get
            {
                return null; 
            }
        }

        /// <summary>
        /// Holds the latest error caught by Open, schema loading, ReInit, data-dictionary parsing
        /// or GetQuery. Only Open resets it to null on entry; the other methods just overwrite it,
        /// so the value may come from an earlier call.
        /// </summary>
        public Exception LastException
        {
            get
            {
                return _lastException;
            }
            protected set
            {
                _lastException = value;
            }
        }

        /// <summary>
        /// Switches a live provider at once. Without a provider the value is only stored, and
        /// ReInit applies it to the next provider it creates.
        /// </summary>
        public bool OfflineMode
        {
            get
            {
                return _offlineMode;
            }
            set
            {
                _offlineMode = value;
                if ( !( null == _provider ) )
                    if ( value )
                        _provider.SwitchToOfflineMode ();
                    else
                        _provider.SwitchToOnlineMode ();
            }
        }

        /// <summary>
        /// Only values implementing ICCBase are kept; any other value, null included, is ignored
        /// and the previous object model stays. Open uses it to load database settings, and Close
        /// uses its project to place the cache file.
        /// </summary>
        public object ObjectModel
        {
            get
            {
                return _pBase;
            }
            set
            {
                if ( value is CCPROJECTLib.ICCBase )
                {
                    _pBase = (CCPROJECTLib.ICCBase) value;
                }
            }
        }

        public int UseCustom
        {
            get
            {
                return ( _useCustom ) ? VariantTrue : VariantFalse;
            }
            set
            {
                _useCustom = ( value != VariantFalse );
            }
        }

        /// <summary>
        /// Read by LoadTable: when true, catalog, schema and table names are passed through the
        /// provider's Delimiters before being stored on table records.
        /// </summary>
        public bool UseDelimiters
        {
            get
            {
                return this.useDelimiters;
            }
            set
            {
                this.useDelimiters = value;
            }
        }

        public object Translations
        {
            set
            {}
        }

        /// <summary>
        /// Each read creates a new COM SQLCreatorClass instance.
        /// </summary>
        public object SQLCreator
        {
            get
            {
                return new SQLCREATORLib.SQLCreatorClass(); 
            }
        }

        public ISQLParser SQLParser
        {
            get
            {
                return new SQLParser();
            }
        }  

        /// <summary>
        /// Display name of the database type. ReInit sets it from the new provider and Open
        /// replaces it once the connection opens; it stays null until the first ReInit.
        /// </summary>
        public string Provider
        {
            get
            {
                return _dbTypeName;
            }
        }

        public int RelationshipDiscovery
        {
            get
            {
                return ( _relationshipDescovery ) ? VariantTrue : VariantFalse;
            }
            set
            {
                _relationshipDescovery = ( value != VariantFalse );
            }
        }

        /// <summary>
        /// Builds a fresh DefSQL around the current provider and object model on each read, so it
        /// always reflects a provider that ReInit may have replaced.
        /// </summary>
        public IDefSQL SQL
        {
            get
            {
                return new DefSQL(_provider, _pBase);
            }
        }

        /// <summary>
        /// Loads tables on the first read through OpenSchema. Without a provider OpenSchema does
        /// nothing and tablesLoaded stays false, so the next read tries again. Errors inside
        /// LoadTables are stored in LastException rather than thrown, so null is returned only when
        /// OpenSchema itself throws.
        /// </summary>
        public IDefTables Tables
        {
            get
            {
                if ( !this.tablesLoaded )
                {
                    try
                    {
                        this.OpenSchema ( OpenSchemaType.DBSchemaTables );
                    }
                    catch ( Exception )
                    {
                        return null;
                    }                    
                }

                // Re-attached on every read because ReInit may have replaced the provider since
                // the collection was built.
                _tables.UseConnection(_provider);

                return _tables;
            }
        }

        public IDefProcedures Procedures
        {
            get
            {
                return _procedures;
            }
        }

        /// <summary>
        /// Loads lazily while no catalog data table is held. A failed fetch leaves _catalogsDt
        /// null, so every later read retries and returns the collection as it stands, possibly
        /// empty.
        /// </summary>
        public IDefCatalogs Catalogs
        {
            get
            {
                if ( null == _catalogsDt )
                    OpenSchema ( OpenSchemaType.DBSchemaCatalogs );
                return _catalogs;
            }
        }

        /// <summary>
        /// Uses the same lazy rule as Catalogs, keyed on _schemesDt, so a failed schema fetch is
        /// retried on the next read.
        /// </summary>
        public IDefSchemas Schemas
        {
            get
            {
                if ( _schemesDt == null )
                    OpenSchema ( OpenSchemaType.DBSchemaSchematas );
                return _schemes;
            }
        }

        [ComVisible ( false )]
        public IDbProvider Native
        {
            get
            {
                return _provider;
            }
        }

        public IDataDictionary ExtProps
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// When set, Open restores provider metadata from this file right after rebuilding the
        /// provider, and Close saves it back to the same path.
        /// </summary>
        public string PathToCacheXml
        {
            get
            {
                return _pathToCacheXml;
            }
            set
            {
                _pathToCacheXml = value;
            }
        }

        /// <summary>
        /// Name of the database entry that LoadConfiguration matched; it stays empty when no entry
        /// matched.
        /// </summary>
        public string ServerType
        {
            get
            {
                return this.serverType;
            }
        }

        /// <summary>
        /// Left delimiter copied from the matched database entry by LoadConfiguration; it starts
        /// empty.
        /// </summary>
        public string FieldLeftDelimiter
        {
            get
            {
                return this.fieldLeftDelimiter;
            }
        }

        public string FieldRightDelimiter
        {
            get
            {
                return this.fieldRightDelimiter;
            }
        }

        /// <summary>
        /// Stored flag with a default of true, hidden from COM.
        /// </summary>
        [ComVisible ( false )]
        public bool SqlUseSchema
		{
			get 
            {
                return this.sqlUseSchema;
            }
			set 
            {
                this.sqlUseSchema = value;
            }
		}

        #endregion
        
        /// <summary>
        /// Saving the cache needs both a path and an object model with a project. The file is added
        /// to the project's list so its source-control state can be queried, checked out when the
        /// adapter reports it added but not checked out, and then removed from the list. The
        /// provider is closed whenever it exists, and any error from Close is discarded. The
        /// provider object is kept, so Open can reopen it without a rebuild.
        /// </summary>
        public void Close()
        {
            if ( _provider != null )
            {
                if ( !String.IsNullOrEmpty ( _pathToCacheXml ) && ( null != _pBase ) )
                {
                    string cachePath = _pathToCacheXml;
                    CCPROJECTLib.ICCProject pProject = _pBase.project;

                    if ( null != pProject )
                    {
                        CCPROJECTLib.ICCObjectFiles files = pProject.Files;
                        if ( null != files )
                        {
                            CCPROJECTLib.ICCSFile cacheFile = files.AddFile ( cachePath );
                            if ( null != cacheFile )
                            {
                                CCPROJECTLib.ISCAdapter pAdapter = pProject.SCAdapter;
                                if ( null != pAdapter )
                                {
                                    bool added = false, @checked = false;
                                    // The adapter fills both flags through the ref parameters.
                                    pAdapter.GetObjectState ( cacheFile, ref added, ref @checked );
                                    if ( added && !@checked )
                                    {
                                        // Both values are boxed into object locals because
                                        // ExecCommand takes them by reference as objects.
                                        Object opts = false, obj = cacheFile;
                                        pAdapter.ExecCommand ( "checkout", ref obj, ref opts );
                                    }
                                }
                            }
                            // The project file entry is removed again whether or not a checkout
                            // ran.
                            files.RemoveFile ( cacheFile );
                        }
                    
                        // The cache is written only inside the project check, so an object model
                        // without a project skips saving entirely.
                        _provider.SaveCacheToFile ( cachePath );
                    }
                }
                try
                {
                    _provider.Close ();
                }
                catch
                {}
            }
        }

        /// <summary>
        /// Cancels by dropping asyncOp. The running worker sees TaskCancelled return true at its
        /// next check and stops, and its completion is still posted with Cancelled set. A new async
        /// call can start immediately, since IsBusy is already false.
        /// </summary>
        public void CancelAsync ()
        {
            this.asyncOp = null;
        }

        #region IConnection Methods
        /// <summary>
        /// Rebuilds the table collection synchronously. It pushes the stored catalog and schema to
        /// the provider, fetches the table list, sorts it by TABLE_NAME if the registry says so,
        /// and fills one DefTable per row with names, type, extended properties and events. An
        /// exception stops the loop and goes into LastException; tables added before it remain in
        /// the collection.
        /// </summary>
        private void LoadTables ()
        {
            try
            {
                _tables.Clear ();
                SetConnectionProperties ();
                DataTableEx dt = _provider.GetTables ();

                if ( this.registryKey.TablesSort )
                    dt.Rows.Sort ( "TABLE_NAME" ); 

                foreach ( DataRowEx dr in dt.Rows )
                {
                    // Field sorting is set from the registry on each record before it is filled.
                    DefTable table = new DefTable ( _provider );
                    table.SortFields = this.registryKey.FieldSort;
                    LoadTable ( table, dr );
                    LoadTableEvents ( table, dr );
                    _tables.Add ( table );
                }
            }
            catch ( Exception e )
            {         
                LastException = e;
            }
        }

        /// <summary>
        /// Copies one metadata row into a table record. With useDelimiters the catalog, schema and
        /// table names go through the provider's Delimiters, so the stored name can differ from the
        /// raw value that LoadTableEvents uses. A DBNull catalog or schema becomes "undefined",
        /// while a DBNull name or description leaves that record value as it was.
        /// </summary>
        private void LoadTable ( DefTable tableRecord, DataRowEx tableRow )
        {
            // CatalogName
            if ( !DBNull.Value.Equals ( tableRow[ "CATALOG_NAME" ] ) )
            {
                if ( useDelimiters )
                    tableRecord.Catalog = _provider.Delimiters ( (string) tableRow[ "CATALOG_NAME" ] );
                else
                    tableRecord.Catalog = (string) tableRow[ "CATALOG_NAME" ];

            }
            else
                tableRecord.Catalog = Undefined;

            // SchemaName
            if ( !DBNull.Value.Equals ( tableRow[ "SCHEMA_NAME" ] ) )
            {
                if ( useDelimiters )
                    tableRecord.Schema = _provider.Delimiters ( (string) tableRow[ "SCHEMA_NAME" ] );
                else
                    tableRecord.Schema = (string) tableRow[ "SCHEMA_NAME" ];
            }
            else
                tableRecord.Schema = Undefined;

            // Name
            if ( !DBNull.Value.Equals ( tableRow[ "TABLE_NAME" ] ) )
            {
                if ( useDelimiters )
                    tableRecord.Name = _provider.Delimiters ( (string) tableRow[ "TABLE_NAME" ] );
                else
                    tableRecord.Name = (string) tableRow[ "TABLE_NAME" ];
            }

            // Description
            if ( !DBNull.Value.Equals ( tableRow[ "DESCRIPTION" ] ) )
                tableRecord.Description = (string) tableRow[ "DESCRIPTION" ];

            // Type
            if ( !DBNull.Value.Equals ( tableRow[ "TABLE_TYPE" ] ) )
            {
                // Any TABLE_TYPE outside the known ElrinexTableTypes values, or a DBNull one, is
                // reported as "TABLE".
                switch ( (ElrinexTableTypes) tableRow[ "TABLE_TYPE" ] )
                {
                case ElrinexTableTypes.Alias:
                    tableRecord.Type = "ALIAS";
                    break;
                case ElrinexTableTypes.Synonym:
                    tableRecord.Type = "SYNONYM";
                    break;
                case ElrinexTableTypes.SystemTable:
                    tableRecord.Type = "SYSTEM TABLE";
                    break;
                case ElrinexTableTypes.SystemView:
                    tableRecord.Type = "SYSTEM VIEW";
                    break;
                case ElrinexTableTypes.Table:
                    tableRecord.Type = "TABLE";
                    break;
                case ElrinexTableTypes.View:
                    tableRecord.Type = "VIEW";
                    break;
                case ElrinexTableTypes.Query:
                    tableRecord.Type = "QUERY";
                    break;
                default:
                    tableRecord.Type = "TABLE";
                    break;
                }
            }
            else
            {
                tableRecord.Type = "TABLE";
            }
            
            // Cleared before copying, so the record ends up with exactly the row's extended
            // properties, in row order.
            tableRecord.ExtProps.Clear ();
            for ( int i = 0; i < tableRow.ExtProps.Count; i++ )
            {
                ExtendedProperty extProperty = tableRow.ExtProps[ i ];
                tableRecord.ExtProps.AppendElement ( extProperty.PropertyName, extProperty.PropertyValue );                
            }
        }

        /// <summary>
        /// Loads the table's events and attaches each event's actions. The raw row names, with
        /// DBNull turned into null, are passed to the provider rather than the delimited names
        /// LoadTable may store. Events lacking EVENT_NAME or EVENT_GROUP are skipped. Every event
        /// scans all action rows, so the work grows with events times actions. Errors are only
        /// logged, not stored in LastException, and events completed before a failure stay on the
        /// table.
        /// </summary>
        private void LoadTableEvents ( DefTable tableRecord, DataRowEx tableRow )
        {
            string catalog = ( DBNull.Value.Equals ( tableRow[ "CATALOG_NAME" ] ) ) ? null : (string) tableRow[ "CATALOG_NAME" ];
            string schema = ( DBNull.Value.Equals ( tableRow[ "SCHEMA_NAME" ] ) ) ? null : (string) tableRow[ "SCHEMA_NAME" ];
            string table = ( DBNull.Value.Equals ( tableRow[ "TABLE_NAME" ] ) ) ? null : (string) tableRow[ "TABLE_NAME" ];

            try
            {
                ( (DefEventsEx) tableRecord.Events ).Clear ();
                SetConnectionProperties ();

                DataTableEx dtEvents = _provider.GetTableEvents ( catalog, schema, table, null );
                DataTableEx dtActions = _provider.GetTableActions ( catalog, schema, table, null, null );

                // Create Event Collections
                foreach ( DataRowEx drEvent in dtEvents.Rows )
                {
                    if ( DBNull.Value.Equals ( drEvent[ "EVENT_NAME" ] ) || DBNull.Value.Equals ( drEvent[ "EVENT_GROUP" ] ) )
                        continue;

                    DefEventEx defEventEx = new DefEventEx ();
                    defEventEx.Name = (string) drEvent[ "EVENT_NAME" ];
                    defEventEx.EventGroup = (string) drEvent[ "EVENT_GROUP" ];

                    if ( null != drEvent.ExtProps )
                    {
                        for ( int i = 0; i < drEvent.ExtProps.Count; i++ )
                        {
                            ExtendedProperty extProperty = drEvent.ExtProps[ i ];
                            defEventEx.SetAttribute ( extProperty.PropertyName, extProperty.PropertyValue );
                        }
                    }

                    // Add Actions matching Event to EventCollection
                    foreach ( DataRowEx drAction in dtActions.Rows )
                    {
                        // An action belongs to the event only when catalog, schema, table, event
                        // group and event name all agree, with DBNull on both sides counting as
                        // agreement. For example, an action with EVENT_GROUP "G" and EVENT_NAME
                        // "E" attaches to event G/E of the same table, but not to G/F.
                        if( ( (     DBNull.Value.Equals ( drEvent[ "CATALOG_NAME" ] ) && 
                                    DBNull.Value.Equals ( drAction[ "CATALOG_NAME" ] ) 
                            ) || 
                                object.Equals ( drEvent[ "CATALOG_NAME" ], drAction[ "CATALOG_NAME" ] )
                            ) && 
                            (   (     DBNull.Value.Equals ( drEvent[ "SCHEMA_NAME" ] ) && 
                                        DBNull.Value.Equals ( drAction[ "SCHEMA_NAME" ] ) 
                                    ) ||
                                    object.Equals ( drEvent[ "SCHEMA_NAME" ], drAction[ "SCHEMA_NAME" ] )
                                ) &&
                            (  (     DBNull.Value.Equals ( drEvent[ "TABLE_NAME" ] ) && 
                                        DBNull.Value.Equals ( drAction[ "TABLE_NAME" ] ) 
                                    ) ||
                                    object.Equals ( drEvent[ "TABLE_NAME" ], drAction[ "TABLE_NAME" ] )
                                ) &&
                            (  (     DBNull.Value.Equals ( drEvent[ "EVENT_GROUP" ] ) && 
                                        DBNull.Value.Equals ( drAction[ "EVENT_GROUP" ] ) 
                                    ) ||
                                    object.Equals ( drEvent[ "EVENT_GROUP" ], drAction[ "EVENT_GROUP" ] )
                                ) &&
                            (  (     DBNull.Value.Equals ( drEvent[ "EVENT_NAME" ] ) && 
                                        DBNull.Value.Equals ( drAction[ "EVENT_NAME" ] ) 
                                    ) ||
                                    object.Equals ( drEvent[ "EVENT_NAME" ], drAction[ "EVENT_NAME" ] )
                                )
                            )
                        {
                            // Action Name must NOT be NULL
                            if ( DBNull.Value.Equals ( drAction[ "ACTION_NAME" ] ) )
                                continue;

                            // Each action's extended properties become its attributes, in row
                            // order.
                            DefActionEx defActionEx = new DefActionEx();
                            defActionEx.Name = (string) drAction[ "ACTION_NAME" ];

                            if ( null != drAction.ExtProps )
                            {
                                for ( int i = 0; i < drAction.ExtProps.Count; i++ )
                                {     
                                    ExtendedProperty extProperty = drAction.ExtProps[ i ];
                                    DefAttributeEx defAttributeEx = new DefAttributeEx ( extProperty.PropertyName, extProperty.PropertyValue );
                                    ( (DefAttributesEx) defActionEx.Attributes ).Add ( defAttributeEx );
                                }
                            }

                            ( (DefActionsEx) defEventEx.Actions ).Add ( defActionEx );
                        }               
                    }
                    ( (DefEventsEx) tableRecord.Events ).Add ( defEventEx );
                }        

            }
            catch ( Exception e )
            {
                Logger.WriteError ( 0, e );
            }
        }

        /// <summary>
        /// Runs in two phases. If settings changed, ReInit replaces the provider and the XML cache
        /// is restored into it; the stale flag clears only when a provider was created, so a failed
        /// build is retried next time. Then, if the provider is not open, its connection string is
        /// rebuilt and it is opened, with failures logged into LastException rather than thrown.
        /// Afterwards catalog and schema are read back, the type name is set and, with an object
        /// model, database settings are loaded.
        /// </summary>
        public void Open ()
        {
            Logger.WriteStartOperation ( 0, "Connection.Open" );
            this.LastException = null;
            
            if ( _needReinitProvider )
            {
                // reinitializing
                this.ReInit ( _connectionString, _connectionName, _userid, _password, _connectionType );
                if ( _provider != null )
                {
                    if ( !string.IsNullOrEmpty ( this._pathToCacheXml ) )
                    {
                        string pathToXml = this._pathToCacheXml; 
                        // The cache is restored right after the rebuild and before the provider is
                        // opened.
                        _provider.RestoreCacheFromFile ( pathToXml );
                    }
                    _needReinitProvider = false;
                }
            }

            if ( _provider != null )
            {
                if ( _provider.State != ConnectionState.Open )
                {
                    try
                    {
                        // Only ArgumentException is caught here, because PrepareProvider already
                        // logs and swallows everything else. Opening is attempted even after a
                        // failure at this step.
                        PrepareProvider ( _connectionType, _connectionString, _userid, _password );
                    }
                    catch ( ArgumentException arEx )
                    {
                        Logger.WriteError ( 0, arEx );
                        this.LastException = arEx;
                    }
                    try
                    {
                        _provider.Open ();
                    }
                    catch ( Exception e )
                    {
                        Logger.WriteError ( 0, e );
                        this.LastException = e;
                    }
                    // Runs even when opening failed, so the stored catalog and schema take
                    // whatever the provider holds, with null turned into "undefined".
                    GetConnectionProperties ();
                    // Bitwise test, so the Open bit counts even when other state bits are set as
                    // well.
                    if ( ( _provider.State & ConnectionState.Open ) == ConnectionState.Open )
                    {
                        // Overwrites the name ReInit chose. This switch also maps FIREBIRD, and
                        // any unlisted type falls back to "ANSI SQL-92".
                        switch ( _provider.DatabaseType )
                        {
                        case DatabaseType.ANSI_SQL_92:
                            _dbTypeName = "ANSI SQL-92";
                            break;
                        case DatabaseType.DB2:
                            _dbTypeName = "DB2";
                            break;
                        case DatabaseType.HYPERSONC_SQL: 
                            _dbTypeName = "HSQLDB";
                            break;
                        case DatabaseType.INFORMIX:
                            _dbTypeName = "Informix";
                            break;
                        case DatabaseType.INTERBASE:
                            _dbTypeName = "InterBase";
                            break;
                        case DatabaseType.MS_ACCESS:
                            _dbTypeName = "ACCESS";
                            break;
                        case DatabaseType.MSQL:
                             _dbTypeName = "mSQL";
                             break;
                        case DatabaseType.MSSQL:
                             _dbTypeName = "Microsoft SQL Server";
                             break;
                        case DatabaseType.MYSQL:
                             _dbTypeName = "MySQL";
                             break;
                        case DatabaseType.NEXUSDB:
                             _dbTypeName = "NexusDB";
                             break;
                        case DatabaseType.ORACLE:
                             _dbTypeName = "Oracle";
                             break;
                        case DatabaseType.POSTGRESQL:
                             _dbTypeName = "PostgreSQL";
                             break;
                        case DatabaseType.R_BASE:
                             _dbTypeName = "R:BASE";
                             break;
                        case DatabaseType.SQLITE:
                             _dbTypeName = "SQLite";
                             break;
                        case DatabaseType.SYBASE:
                             _dbTypeName = "Sybase";
                             break;
                        case DatabaseType.VFP_DBC:
                             _dbTypeName = "FoxPro";
                             break;
                        case DatabaseType.FIREBIRD:
                             _dbTypeName = "Firebird";
                             break;
                        default:
                             _dbTypeName = "ANSI SQL-92";
                             break;
                        }

                        // Database settings come from the object model's application, so without
                        // one the provider keeps its current reserved words and delimiters.
                        if ( null != _pBase )
                        {
                            LoadConfiguration();
                        }
                    }
                }
            }
            Logger.WriteStopOperation ( 0, "Connection.Open" );
        }

        /// <summary>
        /// Loads one kind of metadata synchronously and does nothing without a provider. Catalogs
        /// and schemas are always refetched and their collections rebuilt. Procedures load only
        /// while their collection is empty. Tables go through LoadTables and set tablesLoaded. A
        /// fetch error is logged, flushed and kept in LastException, leaving that data table null
        /// and its collection empty.
        /// </summary>
        public void OpenSchema ( OpenSchemaType Type )
        {
            Logger.WriteStartOperation ( 0, "Connection.OpenSchema({0})", Type.ToString() );
            if ( null != _provider )
            {
                switch ( Type )
                {
                case ( OpenSchemaType.DBSchemaCatalogs ):
                    Logger.WriteMessage ( OpenSchemaType.DBSchemaCatalogs.ToString () );
                    try
                    {
                        _catalogsDt = _provider.GetCatalogs ();                        
                    }
                    catch ( Exception e )
                    {
                        Logger.WriteError ( 0, e );
                        Logger.Flush();
                        LastException = e;
                        _catalogsDt = null;
                    }
                    // Cleared after the fetch, so a failed fetch leaves the collection empty
                    // rather than stale.
                    _catalogs.Clear ();
                    if ( null != _catalogsDt )
                    {
                        foreach ( DataRowEx dr in _catalogsDt.Rows )
                        {	
                            _catalogs.Add ( new DefCatalog ( _provider, _catalogsDt, dr ) );
                        }
                    }
                    break;
                case ( OpenSchemaType.DBSchemaProcedures ):
                    Logger.WriteMessage ( OpenSchemaType.DBSchemaProcedures.ToString () );
                    // A non-empty collection is kept as it is, so repeated calls do not query the
                    // database; clearing it, as ReOpenSchema and ReInit do, forces a reload.
                    if ( 0 == _procedures.Count () )
                    {
                        try
                        {   
                            _proceduresDt = _provider.GetProcedures ();                        
                        }
                        catch ( Exception e )
                        {
                            Logger.WriteError ( 0, e );
                            Logger.Flush();
                            LastException = e;
                            _proceduresDt = null;
                        }
                        if ( null != _proceduresDt )
                        {
                            foreach ( DataRowEx dr in _proceduresDt.Rows )
                            {
                                _procedures.Add ( new DefProcedure ( _provider, _proceduresDt, dr ) );
                            }
                        }
                    }
                    break;
                
                case ( OpenSchemaType.DBSchemaSchematas ):
                    Logger.WriteMessage ( OpenSchemaType.DBSchemaSchematas.ToString () );
                
                    try
                    {   
                        _schemesDt = _provider.GetSchemes ();                        
                    }
                    catch ( Exception e )
                    {
                        Logger.WriteError ( 0, e );
                        Logger.Flush();
                        LastException = e;
                        _schemesDt = null;
                    }
                    _schemes.Clear ();
                    if ( null == _catalogs )
                        OpenSchema ( OpenSchemaType.DBSchemaCatalogs );

                    // The schema collection is linked to the catalog collection before schema rows
                    // are added.
                    _schemes.Catalogs = _catalogs;

                    if ( null != _schemesDt )
                    {
                        foreach ( DataRowEx dr in _schemesDt.Rows )
                        {	
                            _schemes.Add ( new DefSchema ( _provider, _schemesDt, dr ) );
                        }
                    }
                    break;
                case ( OpenSchemaType.DBSchemaTables ):
                    Logger.WriteMessage ( OpenSchemaType.DBSchemaTables.ToString () );
                    LoadTables();
                    // Set even when LoadTables failed, so the Tables getter will not retry;
                    // Refresh or ReOpenSchema load tables again.
                    this.tablesLoaded = true;
                    break;
                }
            }
            Logger.WriteStopOperation ( 0, "Connection.OpenSchema" );
        }

        /// <summary>
        /// Starts OpenSchemaWorker on a thread-pool thread through delegate BeginInvoke and returns
        /// at once. A call made while another async operation runs is ignored silently, whereas
        /// RefreshAsync throws. The new AsyncOperation captures the caller's synchronization
        /// context, so OpenSchemaCompleted is raised there.
        /// </summary>
        public void OpenSchemaAsync ( OpenSchemaType Type )
        {
            if ( IsBusy ) 
                return;
        
            // A fresh Guid becomes the operation's state. TaskCancelled compares it by reference
            // to tell this run apart from any later one.
            this.asyncOp = AsyncOperationManager.CreateOperation ( Guid.NewGuid () );
            OpenSchemaWorkerEventHandler worker = new OpenSchemaWorkerEventHandler ( this.OpenSchemaWorker );
            worker.BeginInvoke ( Type, this.asyncOp, null, null );
        }

        /// <summary>
        /// Background body of OpenSchemaAsync. Each case fetches under lock(this) and checks for
        /// cancellation after the fetch but before touching the collection, so a cancelled run
        /// leaves the previous collection intact. Unlike OpenSchema, it always refetches
        /// procedures, lets exceptions reach the finally block, builds DefTable records straight
        /// from rows without LoadTable or LoadTableEvents, and does not set tablesLoaded. The
        /// finally block posts a completion every time, including after an early return.
        /// </summary>
        public void OpenSchemaWorker ( OpenSchemaType Type, AsyncOperation asyncOp )
        {
            Exception e = null;
            try
            {
                // Returning here still runs the finally block, so a completion with no error is
                // posted.
                if ( null == _provider )
                    return;

                switch ( Type )
                {
                case ( OpenSchemaType.DBSchemaCatalogs ):
                    lock ( this )
                    {
                        _catalogsDt = _provider.GetCatalogs ();
                        // Checked before Clear so that a cancelled run keeps the old catalogs.
                        if ( TaskCancelled ( asyncOp.UserSuppliedState ) )
                            return;

                        _catalogs.Clear ();
                        if ( null != _catalogsDt )
                        {
                            foreach ( DataRowEx dr in _catalogsDt.Rows )
                            {	
                                _catalogs.Add ( new DefCatalog ( _provider, _catalogsDt, dr ) );
                            }
                        }
                    }
                    break;

                case ( OpenSchemaType.DBSchemaProcedures ):
                    lock ( this )
                    {
                        _proceduresDt = _provider.GetProcedures ();
                        if ( TaskCancelled ( asyncOp.UserSuppliedState ) )
                            return;

                        _procedures.Clear ();
                        if ( null != _proceduresDt )
                        {
                            foreach ( DataRowEx dr in _proceduresDt.Rows )
                            {
                                _procedures.Add ( new DefProcedure ( _provider, _proceduresDt, dr ) );
                            }
                        }
                    }
                    break;

                case ( OpenSchemaType.DBSchemaSchematas ):
                    lock ( this )
                    {
                        _schemesDt = _provider.GetSchemes ();
                        if ( TaskCancelled ( asyncOp.UserSuppliedState ) )
                            return;
                        
                        _schemes.Clear ();
                    }
                    if ( null == _catalogs )
                        OpenSchemaWorker ( OpenSchemaType.DBSchemaCatalogs, asyncOp );
                    
                    _schemes.Catalogs = _catalogs;
                    if ( TaskCancelled ( asyncOp.UserSuppliedState ) )
                        return;

                    lock ( this )
                    {
                        if ( null != _schemesDt )
                        {
                            foreach ( DataRowEx dr in _schemesDt.Rows )
                            {	
                                _schemes.Add ( new DefSchema ( _provider, _schemesDt, dr ) );
                            }
                        }
                    }
                    break;

                case ( OpenSchemaType.DBSchemaTables ):
                    lock ( this )
                    {
                        // Kept in _tablesDt, whereas LoadTables keeps its data table in a local.
                        _tablesDt   = _provider.GetTables ();
                        if ( TaskCancelled ( asyncOp.UserSuppliedState ) )
                            return;

                        _tables.Clear ();
                        // Applies the same registry-controlled sort as LoadTables.
                        if ( this.registryKey.TablesSort)
                            _tablesDt.Rows.Sort ( "TABLE_NAME" ); 

                        foreach ( DataRowEx dr in _tablesDt.Rows )
                        {
                            _tables.Add ( new DefTable ( _provider, _tablesDt, dr ) );
                        }
                    }
                    break;
                }
            }
            catch ( Exception ex )
            {                
                e = ex;
            }
            finally
            {
                // Cancellation is evaluated again here, so a run cancelled after its last check
                // still reports Cancelled.
                OpenSchemaAsyncCompletion( e, TaskCancelled ( asyncOp.UserSuppliedState ), asyncOp, onOpenSchemaAsyncCompletedDelegate );
            }
        }

        /// <summary>
        /// Frees the busy flag only when this run is still current. A cancelled run must not clear
        /// asyncOp, because it is then either already null or owned by a newer operation.
        /// PostOperationCompleted marshals the callback to the starting context and ends the
        /// operation.
        /// </summary>
        private void OpenSchemaAsyncCompletion ( Exception error, bool cancelled, AsyncOperation asyncOp, 
            SendOrPostCallback onOpenSchemaAsyncCompletedDelegate )
        {
            if ( !cancelled )
                this.asyncOp = null;
            AsyncCompletedEventArgs e = new AsyncCompletedEventArgs ( error, cancelled, asyncOp.UserSuppliedState );
            asyncOp.PostOperationCompleted ( onOpenSchemaAsyncCompletedDelegate, e );
        }

        /// <summary>
        /// Runs on the starting context, unwraps the posted arguments and raises
        /// OpenSchemaCompleted.
        /// </summary>
        private void OpenSchemaAsyncCompleted ( object operationState )
        {
            AsyncCompletedEventArgs e = operationState as AsyncCompletedEventArgs;
            this.OnOpenSchemaAsyncCompleted ( e );
        }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        private void OnOpenSchemaAsyncCompleted ( AsyncCompletedEventArgs e )
        {
            EventHandler onOpenSchemaCompleted = this.OpenSchemaCompleted;
            if ( null != onOpenSchemaCompleted )
                onOpenSchemaCompleted ( this, e );
        }
        #endregion

        #region IConnectionEx Members
        /// <summary>
        /// Carries old and new names and is raised only through RaiseConnectionChangedEvent.
        /// </summary>
        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;
        public event EventHandler ConnectionRefreshed;
        public event EventHandler OpenSchemaCompleted;
        
        /// <summary>
        /// Raises the event with null EventArgs, so handlers must not read the arguments.
        /// </summary>
        private void OnConnectionRefreshed()
        {
            if ( this.ConnectionRefreshed != null )
                this.ConnectionRefreshed ( this, null );
        }

        public event EventHandler ConnectionNameChanged;

        /// <summary>
        /// Also raised with null EventArgs, from every Name assignment.
        /// </summary>
        private void OnConnectionNameChanged()
        {
            if ( this.ConnectionNameChanged != null )
                this.ConnectionNameChanged ( this, null );
        }

        /// <summary>
        /// Flushes the provider's metadata cache and reloads catalogs, schemas and tables in that
        /// order, then raises ConnectionRefreshed. Procedures are cleared but not reloaded; a later
        /// OpenSchema for procedures fetches them because the collection is then empty. Load
        /// failures end up in LastException, and the event is raised anyway.
        /// </summary>
        public void Refresh ()
        {
            Logger.WriteStartOperation ( 0, "Connection.Refresh" );
            if ( null != _provider )
                _provider.FlushCache ();
            
            this._procedures.Clear ();
            this._schemes.Clear ();
            this._catalogs.Clear ();
            this._tables.Clear ();
            
            this.OpenSchema(OpenSchemaType.DBSchemaCatalogs);
            this.OpenSchema(OpenSchemaType.DBSchemaSchematas);
            this.OpenSchema(OpenSchemaType.DBSchemaTables);
            Logger.WriteStopOperation ( 0, "Connection.Refresh" );
            Logger.WriteStartOperation ( 0, "Connection.OnConnectionRefreshed" );
            this.OnConnectionRefreshed ();
            Logger.WriteStopOperation ( 0, "Connection.OnConnectionRefreshed" );
        }

        /// <summary>
        /// Throws InvalidOperationException while any async operation is running. Otherwise it runs
        /// RefreshWorker on a thread-pool thread.
        /// </summary>
        public void RefreshAsync ()
        {
            if ( null != this.asyncOp )
                throw new InvalidOperationException ();

            this.asyncOp = AsyncOperationManager.CreateOperation ( Guid.NewGuid () );
            RefreshWorkerEventHandler worker = new RefreshWorkerEventHandler ( this.RefreshWorker );
            worker.BeginInvoke ( this.asyncOp, null, null );
        }

        /// <summary>
        /// Performs the same steps as Refresh in the background. The synchronous OpenSchema calls
        /// never check for cancellation, so a cancelled refresh still completes its reload and only
        /// reports Cancelled at the end.
        /// </summary>
        private void RefreshWorker ( AsyncOperation asyncOp )
        {
            Exception e = null;
            try
            {
                // The lock spans the whole reload, so OpenSchemaWorker cases wait until it ends.
                lock ( this )
                {
                    if ( null != _provider )
                        _provider.FlushCache ();

                    this._procedures.Clear ();
                    this._schemes.Clear ();
                    this._catalogs.Clear ();
                    this._tables.Clear ();

                    this.OpenSchema(OpenSchemaType.DBSchemaCatalogs);
                    this.OpenSchema(OpenSchemaType.DBSchemaSchematas);
                    this.OpenSchema(OpenSchemaType.DBSchemaTables);
                }
            }
            catch ( Exception ex )
            {
                e = ex;
            }
            finally
            {
                this.RefreshAsyncCompletion( e, TaskCancelled ( asyncOp.UserSuppliedState ), asyncOp, onRefreshAsyncCompletedDelegate );
            }
        }

        /// <summary>
        /// Follows the same ownership rule as OpenSchemaAsyncCompletion: asyncOp is cleared only by
        /// a run that was not cancelled.
        /// </summary>
        private void RefreshAsyncCompletion ( Exception error, bool cancelled, AsyncOperation asyncOp,
            SendOrPostCallback onRefreshAsyncCompletedDelegate )
        {
            if ( !cancelled )
                this.asyncOp = null;
            AsyncCompletedEventArgs e = new AsyncCompletedEventArgs ( error, cancelled, asyncOp.UserSuppliedState );
            asyncOp.PostOperationCompleted ( onRefreshAsyncCompletedDelegate, e );
        }

        /// <summary>
        /// Raises ConnectionRefreshed whatever the posted error or cancellation flag, and handlers
        /// cannot see either through the null arguments.
        /// </summary>
        private void RefreshAsyncCompleted ( object operationState )
        {
            this.OnConnectionRefreshed ();
        }

        /// <summary>
        /// Clears all four collections and reloads them, including procedures. Unlike Refresh it
        /// does not flush the provider cache, so anything the provider has cached is kept.
        /// </summary>
        public void ReOpenSchema()
        {
            this._procedures.Clear ();
            this._schemes.Clear ();
            this._catalogs.Clear ();
            this._tables.Clear ();
            
            this.OpenSchema(OpenSchemaType.DBSchemaCatalogs);
            this.OpenSchema(OpenSchemaType.DBSchemaSchematas);
            this.OpenSchema(OpenSchemaType.DBSchemaTables);
            this.OpenSchema ( OpenSchemaType.DBSchemaProcedures );
        }

        /// <summary>
        /// Close writes the cache and closes the provider. Open reuses that provider unless
        /// settings changed, and the schema reload then refills every collection.
        /// </summary>
        public void ReOpen()
        {
            this.Close ();
            this.Open ();
            this.ReOpenSchema ();
        }

        /// <summary>
        /// A null or empty string does nothing. Clearing the resolver stops loading from fetching
        /// external DTDs or entities. A document that fails to parse is passed on empty, and the
        /// parse error itself is not recorded.
        /// </summary>
        public void SetDataDictionaryChanges ( string xDoc )
        {
            if ( string.IsNullOrEmpty ( xDoc ) )
                return;
            
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml ( xDoc );
            }
            catch
            {}
            this.SetDataDictionaryChanges ( doc );
        }

        /// <summary>
        /// Applies a data-dictionary document to the provider's metadata cache, but only while a
        /// provider is open. The whole document is read before anything changes.
        /// </summary>
        public void SetDataDictionaryChanges ( XmlDocument xDoc )
        {
            // Returns silently, and no LastException is set for a closed or absent provider.
            if( _provider == null || _provider.State != ConnectionState.Open )
            {
                return;
            }

            DataDictionaryXmlParser parser = new DataDictionaryXmlParser( _provider );
            parser.DataDictionaryXml = xDoc;
            
            try
            {
                // Read fills the parser's connection name and its table, field, key, event and
                // action lists that are appended below.
                parser.Read();
            }
            catch ( Exception e)
            {
                // A document that fails partway is not applied; the error is kept in LastException.
                LastException = e;
                return;
            }

            // Changes are applied only when the document names this connection.
            if ( Name.Equals ( parser.ConnectionName ) )
            {
                // *** REMOVE ALL EVENTS FROM STORAGE ***
                _provider.FlushEvents();

                // *** REMOVE ALL QUERIES FROM STORAGE ***
                _provider.FlushQueries ();

                // *** APPEND TABLES ***
                _provider.AppendCachedTables( parser.Tables );
            
                // *** APPEND COLUMS ***
                _provider.AppendCachedColums( parser.Fields );

                // *** APPEND PRIMARY KEYS ***
                _provider.AppendCachedPrimaryKeys( parser.PrimaryKeys );

                // *** APPEND TABLE EVENTS ***
                _provider.AppendCachedTableEvents( parser.TableEvents );

                // *** APPEND TABLE ACTIONS ***
                _provider.AppendCachedTableActions( parser.TableActions );

                // *** APPEND FIELD EVENTS ***
                _provider.AppendCachedColumnEvents( parser.ColumnEvents );

                // *** APPEND FIELD ACTIONS ***
                _provider.AppendCachedColumnActions( parser.ColumnActions );

                // *** APPEND FOREIGN KEYS ***
                _provider.AppendCachedForeignKeys( parser.ForeignKeys );

                // *** Reset DataDictionary for tables
                _provider.ResetTablesDataDictionary(parser.TableRemoveDataDictionary);
            }
        }
        #endregion

        /// <summary>
        /// A run counts as cancelled when no operation is current or when the current one is not
        /// the run's own. The state is a boxed Guid compared with == on object, so only the very
        /// same box matches, and an operation started later never matches an older run.
        /// </summary>
        private bool TaskCancelled ( object taskId )
        {
            return ( this.asyncOp == null || !( this.asyncOp.UserSuppliedState == taskId ) );
        }

        #region Methods
        /// <summary>
        /// Only notifies listeners; Name itself is not changed here.
        /// </summary>
        public void RaiseConnectionChangedEvent ( string oldName, string newName )
        {
            if ( this.ConnectionChanged != null )
                this.ConnectionChanged ( this, new ConnectionChangedEventArgs ( oldName, newName ) );
        }

        /// <summary>
        /// Builds a query-based table from the given document on the current provider and loads its
        /// schema. A failure is kept in LastException, and the query object is still returned.
        /// </summary>
        public IDefTable GetQuery( string catalog, string schema, object xDoc )
        {
            DefQuery query = new DefQuery ( this, _provider, xDoc, catalog, schema );
            try
            {
                query.OpenSchema ();
            }
            catch ( Exception ex )
            {
                this.LastException = ex;
            }
            return query;
        }
        #endregion

        #region HelperMethods

        /// <summary>
        /// Maps the placeholder forms to null for the provider: "undefined" and "" become null,
        /// null stays null, and anything else passes through unchanged.
        /// </summary>
        private string NormalizeNameIn(string name)
        {
            if(Undefined.Equals(name) 
                || String.Empty.Equals(name))
            {
                return null;
            }
            return name;
        }

        /// <summary>
        /// Reverse mapping: a null from the provider becomes "undefined". As a round trip, a
        /// Catalog of "" reaches the provider as null and reads back after Open as "undefined", not
        /// "".
        /// </summary>
        private string NormalizeNameOut(string name)
        {
            if(null == name)
            {
                return Undefined;
            }
            return name;
        }

        #region Helper Members
        // Metadata loading complete event support
        private void OnMetadataLoadCompleted ( ConnectionLoadMetadataCompletedEventArgs e )
        {
            // The handler is copied to a local before the null test, as in
            // OnOpenSchemaAsyncCompleted.
            ConnectionLoadMetadataCompletedEventHandler handler = this.MetadataLoadCompleted;
            if ( null != handler )
                handler ( this, e );
        }

        /// <summary>
        /// Pushes the stored catalog and schema, normalized, to the provider so that the next
        /// metadata queries use the connection's current selection.
        /// </summary>
        private void SetConnectionProperties ()
        {
            if ( null == _provider )
                return;
            _provider.Catalog = NormalizeNameIn(this.catalog);
            _provider.Schema = NormalizeNameIn(this.schema);
        }

        /// <summary>
        /// Pulls catalog and schema back after Open, so values the provider settled on while
        /// connecting become visible through Catalog and Schema.
        /// </summary>
        private void GetConnectionProperties ()
        {
            if ( null == _provider )
                return;
            this.catalog = NormalizeNameOut(_provider.Catalog);
            this.schema = NormalizeNameOut(_provider.Schema);
        }

        /// <summary>
        /// Replaces the provider. It stores the settings, drops all cached metadata and resets
        /// tablesLoaded, then builds the connection string for the type. It closes and unregisters
        /// the old provider, adds a new one to the manager and copies the display flags, mode and
        /// type name onto it. Any exception is logged and kept in _lastException. _provider may
        /// then be null, and the rest of the class treats that as not connected.
        /// </summary>
        private void ReInit ( string connectionString, String name,
            String user, String password,
            DBConnectionType type )
        {
            try
            {
                this._connectionString = connectionString;
                this._connectionName = name;
                this._userid = user;
                this._password = password;
                this._connectionType = type;

                _catalogs.Clear();
                _schemes.Clear();
                _tables.Clear();
                _procedures.Clear();
                _catalogsDt = null;
                _schemesDt = null;
                _tablesDt = null;
                _proceduresDt = null;
                this.tablesLoaded = false;

                string connectStr = string.Empty;
                ELRINEXConnectionStringBuilder builder;
                // ctConnectionString uses the text as an OLE DB string, and ctODBC treats it as a
                // DSN. ctMySQL treats it as a host for the native MySQL driver with a connection
                // timeout of 5. User and password are set on the builder only when non-empty. Any
                // other type leaves connectStr empty and creates no provider.
                switch ( type )
                {
                case DBConnectionType.ctConnectionString:
                    builder = DatabaseManagerEx.CreateConnectionStringBuilder ( ELRINEX.ConnectionType.OleDb );
                    builder.ConnectionString = connectionString;
                    if ( !string.IsNullOrEmpty ( user ) )
                        builder.UserID = user;
                    if ( !string.IsNullOrEmpty ( password ) )
                        builder.Password = password;
                    connectStr = builder.ConnectionString;
                    break;
                case DBConnectionType.ctODBC:
                    builder = DatabaseManagerEx.CreateConnectionStringBuilder ( ELRINEX.ConnectionType.Odbc );
                    builder.OdbcDsn = connectionString; 
                    if ( !string.IsNullOrEmpty ( user ) )
                        builder.UserID = user;
                    if ( !string.IsNullOrEmpty ( password ) )
                        builder.Password = password;
                    connectStr = builder.ConnectionString;
                    break;
                case DBConnectionType.ctMySQL:
                    builder = DatabaseManagerEx.CreateConnectionStringBuilder ( ELRINEX.ConnectionType.MySqlNative );
                    builder.ConnectionString = DatasourcePrefix + connectionString; 
                    builder.ConnectionTimeOut = 5;
                    if ( !string.IsNullOrEmpty ( user ) )
                        builder.UserID = user;
                    if ( !string.IsNullOrEmpty ( password ) )
                        builder.Password = password;
                    connectStr = builder.ConnectionString;
                    break;
                }

                // The old provider is closed and unregistered before the new one is added, so the
                // two are never registered at the same time.
                IDbProvider oldProvider = _provider;
                IDbProvider newProvider = null;

                try
                {
                    if ( null != oldProvider )
                    {
                        oldProvider.Close ();
                        _databaseManager.Remove ( oldProvider );
                    }

                    switch ( type )
                    {
                    case DBConnectionType.ctConnectionString:
                        newProvider = _databaseManager.Add ( ELRINEX.ConnectionType.OleDb, name, connectStr );
                        break;
                    case DBConnectionType.ctODBC:
                        newProvider = _databaseManager.Add ( ELRINEX.ConnectionType.Odbc, name, connectStr );
                        break;
                    case DBConnectionType.ctMySQL:
                        newProvider = _databaseManager.Add ( ELRINEX.ConnectionType.MySqlNative, name, connectStr );
                        break;
                    }

                    // The settings below are copied only when the manager returned a provider.
                    if ( null != newProvider )
                    {
                        newProvider.Name = _connectionName;

                        // Carries the old provider's catalog and schema over. SetElrinexProvider
                        // in the finally block then overwrites both with this connection's own
                        // normalized values.
                        newProvider.Catalog = ( null != oldProvider ) ? oldProvider.Catalog : null;
                        newProvider.Schema = ( null != oldProvider ) ? oldProvider.Schema : null;

                        // set connection properties
                        newProvider.ShowAliases = _isAlias;
                        newProvider.ShowSynonym = _isSynonym;
                        newProvider.ShowSystemTables = _isSystem;
                        newProvider.ShowSystemViews = _isSystemView;
                        // Tables are always listed; only views, synonyms, system objects and
                        // aliases follow the connection's flags.
                        newProvider.ShowTables = true;
                        newProvider.ShowViews = _isView;

                        // set connection type and mode
                        if ( _offlineMode )
                            newProvider.SwitchToOfflineMode ();
                        else
                            newProvider.SwitchToOnlineMode ();

                        // The provider's own cache path is cleared; Open and Close handle the XML
                        // file explicitly through RestoreCacheFromFile and SaveCacheToFile.
                        newProvider.CacheXmlPath = null;
                        
                        // Preliminary type name read from the unopened provider; Open replaces it
                        // after connecting.
                        switch ( newProvider.DatabaseType )
                        {
                        case DatabaseType.DB2:
                            _dbTypeName = "DB2";
                            break;
                        case DatabaseType.HYPERSONC_SQL:
                            _dbTypeName = "HSQLDB";
                            break;
                        case DatabaseType.INFORMIX:
                            _dbTypeName = "Informix";
                            break;
                        case DatabaseType.INTERBASE:
                            _dbTypeName = "InterBase";
                            break;
                        case DatabaseType.MS_ACCESS:
                            _dbTypeName = "ACCESS";
                            break;
                        case DatabaseType.MSQL:
                            _dbTypeName = "mSQL";
                            break;
                        case DatabaseType.MYSQL:
                            _dbTypeName = "MySQL";
                            break;
                        case DatabaseType.NEXUSDB:
                            _dbTypeName = "NexusDB";
                            break;
                        case DatabaseType.ORACLE:
                            _dbTypeName = "Oracle";
                            break;
                        case DatabaseType.POSTGRESQL:
                            _dbTypeName = "PostgreSQL";
                            break;
                        case DatabaseType.R_BASE:
                            _dbTypeName = "R:BASE";
                            break;
                        case DatabaseType.MSSQL:
                            _dbTypeName = "Microsoft SQL Server";
                            break;
                        case DatabaseType.SQLITE:
                            _dbTypeName = "SQLite";
                            break;
                        case DatabaseType.SYBASE:
                            _dbTypeName = "Sybase";
                            break;
                        case DatabaseType.VFP_DBC:
                             _dbTypeName = "FoxPro";
                             break;
                        default:
                            _dbTypeName = "ANSI SQL-92";
                            break;
                        }
                    }
                }
                finally
                {
                    // switch ElrinexProvider
                    SetElrinexProvider ( newProvider );

                    // Disposed only after the switch, so _provider never refers to a disposed
                    // object, even when building the new provider failed and _provider became
                    // null.
                    if ( null != oldProvider )
                        oldProvider.Dispose ();
                }
            }
            catch ( Exception ex )
            {            
                Logger.WriteError ( 0, ex );
                
                Logger.Flush();
                Logger.WriteError ( 0, ex );  
      
                _lastException = ex;
            }
        }

        /// <summary>
        /// Moves the metadata-load subscription from the old provider to the new one, so later
        /// events from a replaced provider no longer raise MetadataLoadCompleted. It then pushes
        /// the stored catalog and schema. Removal works with a new delegate instance because
        /// delegates with the same target and method compare equal.
        /// </summary>
        private void SetElrinexProvider ( IDbProvider provider )
        {
            if ( null != _provider )
            {
                _provider.LoadMetadataCompleted -= new LoadMetadataCompletedEventHandler ( _provider_LoadMetadataCompleted );
            }

            _provider = provider;

            if ( null != _provider )
            {
                _provider.LoadMetadataCompleted += new LoadMetadataCompletedEventHandler ( _provider_LoadMetadataCompleted );

                _provider.Catalog = NormalizeNameIn(catalog);
                _provider.Schema = NormalizeNameIn(schema);
            }
        }
        /// <summary>
        /// Rebuilds the existing provider's connection string from the current settings before each
        /// Open, using the same per-type rules as ReInit. It does nothing without a provider or
        /// with an empty connection string, which leaves the provider's previous string in place.
        /// Builder errors are logged and swallowed.
        /// </summary>
        private void PrepareProvider ( DBConnectionType type, string connectionString,
            string user, string password )
        {
            if ( null == _provider )
                return;

            if ( string.IsNullOrEmpty ( connectionString ) )
            {
                return;
            }

            try
            {
                ELRINEXConnectionStringBuilder builder;
                switch ( type )
                {
                case DBConnectionType.ctConnectionString:
                    builder = DatabaseManagerEx.CreateConnectionStringBuilder ( ELRINEX.ConnectionType.OleDb );
                    builder.ConnectionString = connectionString;
                    if ( !string.IsNullOrEmpty ( _userid ) )
                        builder.UserID = _userid;
                    if ( !string.IsNullOrEmpty ( _password ) )
                        builder.Password = Password;
                    _provider.ConnectionString = builder.ConnectionString;
                    break;
                case DBConnectionType.ctODBC:
                    builder = DatabaseManagerEx.CreateConnectionStringBuilder ( ELRINEX.ConnectionType.Odbc );
                    builder.OdbcDsn = connectionString; 
                    if ( !string.IsNullOrEmpty ( _userid ) )
                        builder.UserID = _userid;
                    if ( !string.IsNullOrEmpty ( _password ) )
                        builder.Password = Password;
                    _provider.ConnectionString = builder.ConnectionString;
                    break;
                case DBConnectionType.ctMySQL:
                    builder = DatabaseManagerEx.CreateConnectionStringBuilder ( ELRINEX.ConnectionType.MySqlNative );
                    builder.ConnectionString = DatasourcePrefix + connectionString; 
                    builder.ConnectionTimeOut = 5;
                    if ( !string.IsNullOrEmpty ( _userid ) )
                        builder.UserID = _userid;
                    if ( !string.IsNullOrEmpty ( _password ) )
                        builder.Password = Password;
                    _provider.ConnectionString = builder.ConnectionString;
                    break;
                }
            }
            catch ( Exception e )
            {
                Logger.WriteError( 0, e );
            }
        }

        private void Init ()
        {
        }
        #endregion

        #region LoadConfiguration and Other Service Methods
        /// <summary>
        /// Finds the application database entry whose name matches the configuration name for the
        /// provider's database type. It copies that entry's reserved words and field delimiters to
        /// the provider and to this connection. Types without a case, FIREBIRD among them, use the
        /// ANSI entry. When no entry matches, the provider and fields keep their current values.
        /// </summary>
        private void LoadConfiguration()
        {
            if ((_pBase == null) || (_pBase.Application == null) || (null == _pBase.Application.databases)) 
            {
                return;
            }

            if ( ( null == _provider ) || ( null == _provider ) )
                return;

            string dbName;
            switch( _provider.DatabaseType )
            {
            case DatabaseType.ANSI_SQL_92:
                dbName = DbConfigRes.DB_CONFIG_ANSI;
                break;
            case DatabaseType.DB2:
                dbName = DbConfigRes.DB_CONFIG_DB2;
                break;
            case DatabaseType.HYPERSONC_SQL:
                dbName = DbConfigRes.DB_CONFIG_HYPERSONIC;
                break;
            case DatabaseType.INFORMIX:
                dbName = DbConfigRes.DB_CONFIG_INFORMIX;
                break;
            case DatabaseType.INTERBASE:
                dbName = DbConfigRes.DB_CONFIG_INTERBASE;
                break;
            case DatabaseType.MS_ACCESS:
                dbName = DbConfigRes.DB_CONFIG_ACCESS;
                break;
            case DatabaseType.MSQL:
                dbName = DbConfigRes.DB_CONFIG_MSQL;
                break;
            case DatabaseType.MYSQL:
                dbName = DbConfigRes.DB_CONFIG_MYSQL;
                break;
            case DatabaseType.NEXUSDB:
                dbName = DbConfigRes.DB_CONFIG_NEXUS;
                break;
            case DatabaseType.ORACLE:
                dbName = DbConfigRes.DB_CONFIG_ORACLE;
                break;
            case DatabaseType.POSTGRESQL:
                dbName = DbConfigRes.DB_CONFIG_POSTGRES;
                break;
            case DatabaseType.R_BASE:
                dbName = DbConfigRes.DB_CONFIG_RBASE;
                break;
            case DatabaseType.MSSQL:
                dbName = DbConfigRes.DB_CONFIG_MSSQL;
                break;
            case DatabaseType.SQLITE:
                dbName = DbConfigRes.DB_CONFIG_SQLITE;
                break;
            case DatabaseType.SYBASE:
                dbName = DbConfigRes.DB_CONFIG_SYBASE;
                break;
            case DatabaseType.VFP_DBC:
                dbName = DbConfigRes.DB_CONFIG_FOXPRO;
                break;
            default:
                dbName = DbConfigRes.DB_CONFIG_ANSI;
                break;
            }
            
            BraraDor.IDatabase foundDatabase = null;
            // The databases collection is indexed from 1 to Count, COM style, and the first exact,
            // case-sensitive name match wins.
            for ( int i = 1; i <= _pBase.Application.databases.Count; i++ )
            {
                BraraDor.IDatabase database = (BraraDor.IDatabase) _pBase.Application.databases[ i ];
                if ( dbName.Equals ( database.Name ) )
                {
                    foundDatabase = database;
                    break;
                }
            }

            if ( null != foundDatabase )
            {
                string keywords = foundDatabase.getProperty(DbConfigRes.KEYWORDS);
                if( null != keywords )
                {
                    // Splits on commas only, without trimming: "SELECT,FROM" gives two words, but
                    // "SELECT, FROM" keeps a leading space in " FROM".
                    _provider.ReservedWords = keywords.Split (',');
                }
                // The delimiters are assigned even when the property returns null; only the
                // keywords have a null guard.
                _provider.LeftDelimiter = foundDatabase.getProperty ( DbConfigRes.FIELD_LEFT_DELIM );
                _provider.RightDelimiter = foundDatabase.getProperty ( DbConfigRes.FIELD_RIGHT_DELIM );
                // ServerType reports the name of the matched entry.
                this.serverType = foundDatabase.Name;
                this.fieldLeftDelimiter = foundDatabase.getProperty ( DbConfigRes.FIELD_LEFT_DELIM );
                this.fieldRightDelimiter = foundDatabase.getProperty ( DbConfigRes.FIELD_RIGHT_DELIM );
            }
        }
        #endregion

        #region Events Support Methods
        /// <summary>
        /// Handles an asynchronous catalog metadata result. On error the data table is dropped but
        /// the collection is kept. On cancel nothing changes. Otherwise the collection is rebuilt
        /// from the result. OpenSchemaCompleted is raised in every case, directly on the calling
        /// thread rather than through an AsyncOperation.
        /// </summary>
        private void GetCatalogsAsyncComplete ( object sender, GetMetadataCompletedEventArgs args )
        {
            bool cancelled = false;
            Exception error = null;
            if ( args.Error != null )
            {
                _catalogsDt = null;
                error = args.Error;
            }
            else
            {
                if ( args.Cancelled )
                {
                    cancelled = true;
                }
                else
                {
                    _catalogsDt = args.Result;
                    _catalogs.Clear ();
                    foreach ( DataRowEx dr in _catalogsDt.Rows )
                    {	
                        _catalogs.Add ( new DefCatalog ( _provider, _catalogsDt, dr ) );
                    }
                }
            }
            AsyncCompletedEventArgs e = new AsyncCompletedEventArgs(error, cancelled, args.UserState);
            this.OnOpenSchemaAsyncCompleted ( e );
        }

        /// <summary>
        /// Same handling as GetCatalogsAsyncComplete, applied to the schema data table and
        /// collection.
        /// </summary>
        private void GetSchemasAsyncCompleted ( object sender, GetMetadataCompletedEventArgs args )
        {
            bool cancelled = false;
            Exception error = null;
            if ( args.Error != null )
            {
                _schemesDt = null;
                error = args.Error;
            }
            else
            {
                if ( args.Cancelled )
                {
                    cancelled = true;
                }
                else
                {
                    _schemesDt = args.Result;
                    _schemes.Clear ();
                    foreach ( DataRowEx dr in _schemesDt.Rows )
                    {	
                        _schemes.Add ( new DefSchema ( _provider, _schemesDt, dr ) );
                    }
                }
            }
            AsyncCompletedEventArgs e = new AsyncCompletedEventArgs( error, cancelled, args.UserState );
            this.OnOpenSchemaAsyncCompleted ( e );
        }

        /// <summary>
        /// Same handling as GetCatalogsAsyncComplete, applied to tables; records are built from
        /// rows without LoadTable or events.
        /// </summary>
        private void GetTablesAsyncCompleted ( object sender, GetMetadataCompletedEventArgs args )
        {
            bool cancelled = false;
            Exception error = null;
            if ( args.Error != null )
            {
                _tablesDt = null;
                error = args.Error;
            }
            else
            {
                if ( args.Cancelled )
                {
                    cancelled = true;
                }
                else
                {
                    _tablesDt = args.Result;
                    _tables.Clear ();
                    foreach ( DataRowEx dr in _tablesDt.Rows )
                    {	
                        _tables.Add ( new DefTable ( _provider, _tablesDt, dr ) );
                    }
                }
            }
            AsyncCompletedEventArgs eArgs = new AsyncCompletedEventArgs(error, cancelled, args.UserState);
            this.OnOpenSchemaAsyncCompleted ( eArgs );
        }
        #endregion

        #endregion

        #region Handling Events raised by IDbProvider instance
        /// <summary>
        /// Forwards the provider's metadata-load notification with only its exception, on whatever
        /// thread the provider raised it.
        /// </summary>
        private void _provider_LoadMetadataCompleted ( object sender, ELRINEX.Common.LoadMetadataCompletedEventArgs e )
        {
            ConnectionLoadMetadataCompletedEventArgs eArgs = new ConnectionLoadMetadataCompletedEventArgs ( e.Exception );
            this.OnMetadataLoadCompleted ( eArgs );
        }
        #endregion


        #region Private Delegates
        /// <summary>
        /// These delegate types let the workers be started with BeginInvoke.
        /// </summary>
        private delegate void OpenSchemaWorkerEventHandler ( OpenSchemaType Type, AsyncOperation asyncOp );
        private delegate void RefreshWorkerEventHandler ( AsyncOperation asyncOp );
        #endregion

        #region Class Vaiables and Properties
        /// <summary>
        /// Object model set through ObjectModel; while it is null, Open skips configuration loading
        /// and Close skips cache saving.
        /// </summary>
        private CCPROJECTLib.ICCBase _pBase;
        private CCLANGLib.ICCTranslations _translation;
        private string _dbTypeName;

        private string _pathToCacheXml;

        /// <summary>
        /// Manager that registers providers; it is shared with other connections when passed to a
        /// constructor.
        /// </summary>
        private DatabaseManagerEx _databaseManager;

        /// <summary>
        /// Current provider; null until the first successful ReInit, and null again after a ReInit
        /// that created none.
        /// </summary>
        private IDbProvider _provider = null;
        /// <summary>
        /// Data tables behind the collections. A null value means not loaded, which the Catalogs
        /// and Schemas getters use to trigger a load.
        /// </summary>
        private DataTableEx _catalogsDt;
        private DataTableEx _schemesDt;
        private DataTableEx _tablesDt;
        private DataTableEx _proceduresDt;

        private bool needLoadCacheFromDisk;
        private bool _relationshipDescovery;

        private bool sqlUseSchema = true;
        private string serverType = string.Empty;
        private string fieldLeftDelimiter = string.Empty; 
        private string fieldRightDelimiter = string.Empty;
        private bool useDelimiters = true;

        /// <summary>
        /// VARIANT_BOOL values for COM callers: true is -1 with all bits set, and false is 0.
        /// </summary>
        private const int VariantTrue = -1;
        private const int VariantFalse = 0;

        private string _connectionName;
        private string _password;
        private string _userid;
        private string _connectionString;

        private DBConnectionType _connectionType;

        private bool _isView;
        private bool _isSynonym;
        private bool _isSystem;
        private bool _isSystemView;
        private bool _isAlias;
        private bool _useCustom;

        /// <summary>
        /// Catalog and schema as callers see them, possibly "undefined"; the provider always
        /// receives the normalized forms.
        /// </summary>
        private string catalog;
        private string schema;

        /// <summary>
        /// The collections are created once in the constructors and then cleared and refilled in
        /// place, so references handed out by the getters stay valid across reloads.
        /// </summary>
        private DefCatalogs _catalogs;
        private DefSchemas _schemes;
        private DefTables _tables;
        private DefProcedures _procedures;

        private bool _needReinitProvider; // when true - reinitialize provider;

        // flag to determine mode of connection
        private bool _offlineMode;

        // flag to determine whether INTENSE tables loading was executed (used for lazy loading)
        private bool tablesLoaded = false;

        // Asynchronous callback worker delegates
        private SendOrPostCallback onOpenSchemaAsyncCompletedDelegate;
        private SendOrPostCallback onRefreshAsyncCompletedDelegate;
        /// <summary>
        /// Current async operation; a non-null value means busy. OpenSchemaAsync and RefreshAsync
        /// share it, so only one of them runs at a time.
        /// </summary>
        private AsyncOperation asyncOp;

        [ComVisible ( false )]
        private Exception _lastException;

        // Registry helper member for using registry params 
        private CCSRegistryKey registryKey;
        #endregion


        #region
        // Metadata loading complete event support
        public event ConnectionLoadMetadataCompletedEventHandler MetadataLoadCompleted;
        #endregion
    }
}
