/*
 * Supplies the shared behaviour of an ELRINEX connection provider. Metadata getters for catalogs,
 * schemas, tables, columns, keys, procedures and procedure parameters look in an ElrinexCache
 * first. When not offline and the cache status is not Ok, they call the subclass's abstract Fetch
 * method, save the result and read it back from the cache. Async variants run these getters on
 * thread-pool workers and post a GetMetadataCompletedEventArgs through an AsyncOperation to the
 * matching completion event. Catalog, schema and table requests share one asyncOp field, while the
 * other requests are keyed by a caller task id. Paths that take both SyncRoot and Cache.SyncRoot
 * take SyncRoot first.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;

using ELRINEX.Cache;
using ELRINEX.DataDictionary;
using ELRINEX.Exceptions;
using ELRINEX.Strategy;

namespace ELRINEX.Common
{
    /// <summary>
    /// Realization of common functional for connections of ELRINEX provider
    /// </summary>
    internal abstract class CommonElrinexProvider : ElrinexProvider
    {
        /// <summary>
        /// Constructed with SourceLevels.Off, so it passes no messages unless the application
        /// configuration supplies a switch for the ElrinexProviderTrace source. The logging done in
        /// this class goes through Logger instead.
        /// </summary>
        private readonly TraceSource traceSource = new TraceSource("ElrinexProviderTrace", SourceLevels.Off);

        /// <summary>
        /// Private lock object returned by SyncRoot. Getters hold it across the whole cache-check,
        /// fetch and save sequence. Command creation, adapter creation, offline and online
        /// switching and cache restore also take it, so on one provider these steps wait for each
        /// other, unless a subclass overrides SyncRoot.
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// Registry of running keyed async tasks, mapping a task id to the AsyncOperation created
        /// for it. The column, key, procedure and parameter Async methods add an id under this
        /// dictionary's SyncRoot, and the worker removes it just before posting completion. While
        /// an id is present, a second request with the same id throws
        /// TaskAlredyExecutingElrinexException. Once the id is removed, KeyedTaskCanceled reports
        /// that worker as cancelled.
        /// </summary>
        private readonly HybridDictionary userStateToLifetime = new HybridDictionary();

        #region private delegates

        /// <summary>
        /// Each worker delegate type matches the signature of one private worker method, so that
        /// BeginInvoke can run that worker on a thread-pool thread. Delegate BeginInvoke is
        /// supported on .NET Framework and throws PlatformNotSupportedException on .NET Core and
        /// later.
        /// </summary>
        private delegate void GetCatalogsWorkerEventHandler(AsyncOperation asyncOp);

        private delegate void GetColumnsWorkerEventHandler(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string table);

        private delegate void GetForeignKeysWorkerEventHandler(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string table);

        private delegate void GetPrimaryKeysWorkerEventHandler(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string table);

        private delegate void GetProcedureParametersWorkerEventHandler(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string procedure);

        private delegate void GetProceduresWorkerEventHandler(
            AsyncOperation asyncOp,
            string catalog,
            string schema);

        private delegate void GetSchemasWorkerEventHandler(AsyncOperation asyncOp);

        /// <summary>
        /// Unlike the other worker delegates, this one takes the AsyncOperation last, matching
        /// GetTablesWorker. The BeginInvoke call in GetTablesAsync passes catalog, schema and then
        /// the operation, in that order.
        /// </summary>
        private delegate void GetTablesWorkerEventHandler(
            string catalog,
            string schema,
            AsyncOperation asyncOp);

        #endregion

        #region async metadata methods

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread catalog metadata.
        /// </summary>
        /// <param name="e">Container with result and exception of asynchroniz metadata operation.</param>
        protected void OnGetCatalogsCompleted(GetMetadataCompletedEventArgs e)
        {
            // Copying the field to a local first means that a handler removed on another thread
            // between the null test and the call cannot turn the call into a null dereference.
            var handler = getCatalogsCompleted;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread schemes metadata.
        /// </summary>
        /// <param name="e">Container with result and exception of asynchroniz metadata operation.</param>
        private void OnGetSchemasCompleted(GetMetadataCompletedEventArgs e)
        {
            var handler = getSchemasCompleted;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread tables metadata.
        /// </summary>
        /// <param name="e">Container with result and exception of asynchroniz metadata operation.</param>
        private void OnGetTablesCompleted(GetMetadataCompletedEventArgs e)
        {
            var handler = getTablesCompleted;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread procedures metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is
        /// container with result and exception of asynchroniz metadata operation.</param>
        private void OnGetProceduresCompleted(object operationState)
        {
            // PostOperationCompleted calls this through onGetProceduresCompleteDelegate on the
            // context captured when the operation was created. The as cast yields null when the
            // state is not GetMetadataCompletedEventArgs, and subscribers then receive null.
            var e = operationState as GetMetadataCompletedEventArgs;
            if (getProceduresCompleted != null)
                getProceduresCompleted(this, e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread columns metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is
        /// container with result and exception of asynchroniz metadata operation.</param>
        private void OnGetColumnsCompleted(object operationState)
        {
            // Reached in one step from GetColumnsWorker's PostOperationCompleted, without the
            // extra wrapper that catalogs, schemas and tables pass through. All keyed workers use
            // this shorter route.
            var e = operationState as GetMetadataCompletedEventArgs;
            if (getColumnsCompleted != null)
                getColumnsCompleted(this, e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread procedure parameters metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is
        /// container with result and exception of asynchroniz metadata operation.</param>
        private void OnGetProcedureParametersCompleted(object operationState)
        {
            // Any exception thrown by GetProcedureParameters on the worker arrives inside the same
            // args object as the result. It is delivered to subscribers here instead of being
            // thrown.
            var e = operationState as GetMetadataCompletedEventArgs;
            if (getProcedureParametersCompleted != null)
                getProcedureParametersCompleted(this, e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread primary keys metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is
        /// container with result and exception of asynchroniz metadata operation.</param>
        private void OnGetPrimaryKeysCompleted(object operationState)
        {
            var e = operationState as GetMetadataCompletedEventArgs;
            if (getPrimaryKeysComleted != null)
                getPrimaryKeysComleted(this, e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread foreign keys metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is
        /// container with result and exception of asynchroniz metadata operation.</param>
        private void OnGetForeignKeysCompleted(object operationState)
        {
            var e = operationState as GetMetadataCompletedEventArgs;
            if (getForeignKeysComleted != null)
                getForeignKeysComleted(this, e);
        }
        
        #endregion

        #region async metadata callbacks

        /// <summary>
        /// Callbacks handed to AsyncOperation.PostOperationCompleted. InitializeDelegates builds
        /// them once and the constructor calls it, so they are set before any Async method can
        /// start. PostOperationCompleted runs them on the SynchronizationContext captured by
        /// AsyncOperationManager.CreateOperation, for example the UI thread of a Windows Forms
        /// caller.
        /// </summary>
        private SendOrPostCallback onGetCatalogsCompletedDelegate;
        private SendOrPostCallback onGetSchemasCompletedDelegate;
        private SendOrPostCallback onGetTablesCompleteDelegate;

        private SendOrPostCallback onGetProceduresCompleteDelegate;
        private SendOrPostCallback onGetColumnsCompletedDelegate;
        private SendOrPostCallback onGetProcedureParametersCompleteDelegate;
        private SendOrPostCallback onGetPrimaryKeysCompleteDelegate;
        private SendOrPostCallback onGetForeignKeysCompleteDelegate;

        /// <summary>
        /// Shared operation for the catalog, schema and table async calls. While it is non-null,
        /// IsBusy is true and a further call of these kinds throws InvalidOperationException.
        /// AsyncCompletion clears it when the work finishes uncancelled, and CancelAsync clears it
        /// at once. Its UserSuppliedState is a new Guid, which TaskCanceled uses to tell whether a
        /// worker's operation is still the current one.
        /// </summary>
        private AsyncOperation asyncOp;

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread catalog metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is
        /// container with result and exception of asynchroniz metadata operation.</param>
        private void GetCatalogsAsyncCompleted(object operationState)
        {
            // Reached through onGetCatalogsCompletedDelegate when AsyncCompletion posts. It
            // narrows the posted object and forwards it, so the event fires on the context
            // captured by GetCatalogsAsync.
            var e = operationState as GetMetadataCompletedEventArgs;
            OnGetCatalogsCompleted(e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread schemes metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is container
        /// with result and exception of asynchroniz metadata operation.</param>
        public void GetSchemasAsyncCompleted(object operationState)
        {
            // Public, unlike its catalog and table counterparts, so code outside this class can
            // also raise GetSchemasCompleted by passing a GetMetadataCompletedEventArgs.
            var e = operationState as GetMetadataCompletedEventArgs;
            OnGetSchemasCompleted(e);
        }

        /// <summary>
        /// This method is invoked after LLDb provider fetch in different thread tables metadata.
        /// </summary>
        /// <param name="operationState">Abstract property of object. In this case property is
        /// container with result and exception of asynchroniz metadata operation.</param>
        private void GetTablesAsyncCompleted(object operationState)
        {
            var e = operationState as GetMetadataCompletedEventArgs;
            OnGetTablesCompleted(e);
        }
        #endregion

        #region private delegates for metadata methods

        /// <summary>
        /// Backing delegates for the events below. The On...Completed methods read them directly,
        /// while subscription goes through the synchronized add and remove accessors.
        /// </summary>
        private GetCatalogsCompletedEventHandler getCatalogsCompleted;
        private GetSchemasCompletedEventHandler getSchemasCompleted;
        private GetTablesCompletedEventHandler getTablesCompleted;

        private GetProceduresCompletedEventHandler getProceduresCompleted;
        private GetColumnsCompletedEventHandler getColumnsCompleted;
        private GetProcedureParametersCompletedEventHandler getProcedureParametersCompleted;
        private GetPrimaryKeysCompletedEventHandler getPrimaryKeysComleted;
        private GetForeignKeysCompletedEventHandler getForeignKeysComleted;

        /// <summary>
        /// Raised by OnLoadMetadataCompleted after the background LoadMetadata run finishes,
        /// carrying that run's exception or null.
        /// </summary>
        private LoadMetadataCompletedEventHandler loadMetadataCompleted;

        #endregion

        #region events for metadata methods

        /// <summary>
        /// Event is invoked after async catalog metadata fetched.
        /// </summary>
        public override event GetCatalogsCompletedEventHandler GetCatalogsCompleted
        {
            // MethodImplOptions.Synchronized on an instance accessor locks the provider instance
            // itself, not syncRoot. Subscriptions therefore serialize with each other but not with
            // metadata calls that hold SyncRoot.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getCatalogsCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getCatalogsCompleted -= value; }
        }

        /// <summary>
        /// Event is invoked after async schemas metadata fetched.
        /// </summary>
        public override event GetSchemasCompletedEventHandler GetSchemasCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getSchemasCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getSchemasCompleted -= value; }
        }

        /// <summary>
        /// Event is invoked after async tables metadata fetched.
        /// </summary>
        public override event GetTablesCompletedEventHandler GetTablesCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getTablesCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getTablesCompleted -= value; }
        }

        /// <summary>
        /// Event is invoked after async procedures metadata fetched.
        /// </summary>
        public override event GetProceduresCompletedEventHandler GetProceduresCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getProceduresCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getProceduresCompleted -= value; }
        }

        /// <summary>
        /// Event is invoked after async columns metadata fetched.
        /// </summary>
        public override event GetColumnsCompletedEventHandler GetColumnsCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getColumnsCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getColumnsCompleted -= value; }
        }

        /// <summary>
        /// Event is invoked after async procedure parameters metadata fetched.
        /// </summary>
        public override event GetProcedureParametersCompletedEventHandler GetProcedureParametersCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getProcedureParametersCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getProcedureParametersCompleted -= value; }
        }

        /// <summary>
        /// Event is invoked after async primay key metadata fetched.
        /// </summary>
        public override event GetPrimaryKeysCompletedEventHandler GetPrimaryKeysComleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getPrimaryKeysComleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getPrimaryKeysComleted -= value; }
        }

        /// <summary>
        /// Event is invoked after async foreign keys metadata fetched.
        /// </summary>
        public override event GetForeignKeysCompletedEventHandler GetForeignKeysComleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { getForeignKeysComleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { getForeignKeysComleted -= value; }
        }

        /// <summary>
        /// Subscribers learn when the preload started by LoadMetadataAsync has finished. A non-null
        /// error in the args means LoadMetadata threw.
        /// </summary>
        public override event LoadMetadataCompletedEventHandler LoadMetadataCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { loadMetadataCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { loadMetadataCompleted -= value; }
        }

        #endregion

        #region private fields

        /// <summary>
        /// Volatile, so workers and callers on other threads read the latest value without a lock.
        /// It is tested bitwise against the Offline and Open flags. SwitchToOfflineMode and
        /// SwitchToOnlineMode write it directly under SyncRoot, and subclasses write it through the
        /// protected State setter.
        /// </summary>
        private volatile ConnectionState state;
        /// <summary>
        /// Sends swallowed metadata errors to the debug output when set.
        /// </summary>
        public bool Diagnostics { get; set; }

        /// <summary>
        /// Neither volatile nor guarded by a lock. CnBusy reads and writes it as it is, so callers
        /// on several threads must coordinate around it themselves.
        /// </summary>
        private bool cnBusy;

        /// <summary>
        /// Created once in InitProvider and kept for the provider's lifetime. Most cache reads and
        /// writes here lock its SyncRoot. GetColumnEvents, RestoreCacheFromFile, SaveCacheToFile
        /// and LoadMetadata rely on other locks or on none.
        /// </summary>
        private ElrinexCache _cache;
        private DataDictionaryProvider _dataDictionary;

        /// <summary>
        /// Volatile strings, so a worker sees the latest Catalog and Schema without a lock. Each
        /// read is still separate, so a catalog and schema pair read together is consistent only if
        /// no thread changes them between the two reads.
        /// </summary>
        private volatile string _currentCatalog;
        private volatile string _currentSchema;
        private volatile string _connectionName;
        /// <summary>
        /// Each Show flag is kept here for its getter, and its property setter also copies the
        /// value into the cache under Cache.SyncRoot.
        /// </summary>
        private volatile bool _showAliases;
        private volatile bool _showSynonym;
        private volatile bool _showSystemTables;
        private volatile bool _showSystemViews;
        private volatile bool _showTables;
        private volatile bool _showViews;
        /// <summary>
        /// Capability flags start false in InitProvider. Only the protected virtual Support
        /// properties read or change them, and nothing in this class sets them to true.
        /// </summary>
        private volatile bool _supportCatalog;
        private volatile bool _supportSchema;
        private volatile bool _supportPrimaryKeys;
        private volatile bool _supportForeignKeys;
        private volatile bool _supportProcedures;
        private volatile bool _supportProcedureParameters;

        /// <summary>
        /// Backs ResolveDataTypeStrategyObject. It is a separate field from the protected
        /// resolveDatatypeStrategyObject below, whose name differs only in letter case, and the
        /// constructor sets both to null.
        /// </summary>
        private ResolveDatatypeStrategy _resolveDataTypeStrategyObject;

        /// <summary>
        /// Strategy objects that subclasses read and assign directly. This class clears
        /// resolveDatatypeStrategyObject and prepareColumnsCollectionStrategyObject in the
        /// constructor and does not read any of the three.
        /// </summary>
        protected DelimitersStrategy delimitersStrategyObject;
        protected ResolveDatatypeStrategy resolveDatatypeStrategyObject;
        protected PrepareColumnsCollectionStrategy prepareColumnsCollectionStrategyObject;

        /// <summary>
        /// Set through SetGetSchemaStrategy and SetGetDataTypeStrategy. While they are null,
        /// GetSchema and GetDataTypes log a warning and return null.
        /// </summary>
        private IGetSchemaStrategy getSchemaStrategy;
        private IGetDataTypeStrategy getDataTypeStrategy;

        /// <summary>
        /// Created lazily by InitializeStrategyFactory on an open connection and kept after that.
        /// </summary>
        private IStrategyFactory strategyFactory;

        /// <summary>
        /// Describe the connected server. databaseType, databaseVersion and _dbVersion change
        /// through the protected property setters, and _dbVersion starts as 1.0 from InitProvider.
        /// </summary>
        private volatile DatabaseType databaseType;
        private volatile string databaseVersion;
        private volatile Version _dbVersion;
        private volatile string driverVersion;
        private volatile string connectionString;

        /// <summary>
        /// Defaults to true and is exposed unchanged through CacheOnOpen.
        /// </summary>
        private bool cacheOnOpen = true;

        #endregion

        #region common properties

        /// <summary>
        /// Real ADO.NET connection
        /// </summary>
        protected abstract DbConnection Connection { get; }

        /// <summary>
        /// Factory for creation of commands
        /// </summary>
        internal abstract ElrinexCommandFactory CommandFactory { get; }

        /// <summary>
        /// Returns the same instance as _cache. Code here locks Cache.SyncRoot rather than Cache,
        /// except in LoadMetadataAsyncDoWork.
        /// </summary>
        protected ElrinexCache Cache { get { return _cache; } }

        /// <summary>
        /// Gets or sets flag indicates to write schema in cache 
        /// immediately after connection opening
        /// </summary>
        public override bool CacheOnOpen
        {
            get { return cacheOnOpen; }
            set { cacheOnOpen = value; }
        }

        protected DataDictionaryProvider DataDictionary { get { return _dataDictionary; } }

        protected ResolveDatatypeStrategy ResolveDataTypeStrategyObject
        {
            get { return _resolveDataTypeStrategyObject; }
            set { _resolveDataTypeStrategyObject = value; }
        }

        /// <summary>
        /// Gets value indicates is catalog or database part of data source id supported by data source.
        /// </summary>
        protected virtual bool SupportCatalogs { get { return _supportCatalog; } set { _supportCatalog = value; } }

        /// <summary>
        /// Determines is schema part of data source id supported by data source.
        /// </summary>
        protected virtual bool SupportSchemes { get { return _supportSchema; } set { _supportSchema = value; } }

        /// <summary>
        /// Determines is primary keys can be detecteb stateless way.
        /// </summary>
        protected virtual bool SupportPrimaryKeys { get { return _supportPrimaryKeys; } set { _supportPrimaryKeys = value; } }

        /// <summary>
        /// Determines is foreign keys can be detecteb stateless way.
        /// </summary>
        protected virtual bool SupportForeignKeys { get { return _supportForeignKeys; } set { _supportForeignKeys = value; } }

        /// <summary>
        /// Determines is list of procedures can be detected stateless.
        /// </summary>
        protected virtual bool SupportProcedures { get { return _supportProcedures; } set { _supportProcedures = value; } }

        /// <summary>
        /// Determines is parameters of procedures can be detected stateless.
        /// </summary>
        protected virtual bool SupportProcedureParameters { get { return _supportProcedureParameters; } set { _supportProcedureParameters = value; } }


        /// <summary>
        /// Virtual, so a subclass override changes the outer lock for every getter, command
        /// creation and mode switch here. An override must keep returning one stable object, or
        /// these locks stop excluding each other.
        /// </summary>
        public virtual Object SyncRoot { get { return syncRoot; } }

        public bool CnBusy
        {
            get { return cnBusy; }
            set { cnBusy = value; }
        }

        #endregion

        #region abstract methods

        /// <summary>
        /// Called by InitializeStrategyFactory on an open connection. Returning null leaves
        /// StrategyFactory null and lets the next call try again.
        /// </summary>
        protected abstract IStrategyFactory InstanceStrategyFactory();

        /// <summary>
        /// Called under SyncRoot by CreateCommand, and only when the provider is not offline.
        /// </summary>
        protected abstract ElrinexCommand CreateCommandInternal();

        protected abstract ElrinexDataAdapter CreateDataAdapterInternal();

        #endregion

        #region abstract fetch network metadata methods

        /// <summary>
        /// Subclasses query the server here. The getters treat a null return as no data: they keep
        /// the earlier cache result and skip the save.
        /// </summary>
        protected abstract DataTableEx FetchCatalogs();

        protected abstract DataTableEx FetchColumns(string catalog, string schema, string table);

        protected abstract DataTableEx FetchForeignKeys(string catalog, string schema, string table);

        protected abstract DataTableEx FetchProcedures(string catalog, string schema);

        protected abstract DataTableEx FetchProcedureParameters(string catalog, string schema, string procedure);

        protected abstract DataTableEx FetchPrimaryKeys(string catalog, string schema, string table);

        protected abstract DataTableEx FetchSchemes();

        protected abstract DataTableEx FetchTables(string catalog, string schema);

        protected abstract DataTableEx FetchDataTypes();

        #endregion

        /// <summary>
        /// Null until InitializeStrategyFactory succeeds on an open connection.
        /// </summary>
        public virtual IStrategyFactory StrategyFactory { get { return strategyFactory; } }

        /// <summary>
        /// Gets data types for provider
        /// </summary>
        public virtual DataTableEx DataTypes { get; protected set; }

        /// <summary>
        /// True while the shared asyncOp is set, that is, while a catalog, schema or table async
        /// call is running and has not been cancelled. Keyed column, key and procedure tasks do not
        /// affect it.
        /// </summary>
        public override bool IsBusy
        {
            get { return !(null == asyncOp); }
        }

        /// <summary>
        /// InitProvider runs first so that the cache, data dictionary and default flags exist, and
        /// then InitializeDelegates builds the completion callbacks. Neither calls a virtual
        /// member, so no subclass code runs before the subclass constructor. The strategy fields
        /// are null, so GetSchema and GetDataTypes return null until a strategy is set.
        /// </summary>
        protected CommonElrinexProvider(string connectionName)
        {
            InitProvider();
            InitializeDelegates();
            
            _connectionName = connectionName;

            ResolveDataTypeStrategyObject = null;
            connectionString = null;

            resolveDatatypeStrategyObject = null;
            prepareColumnsCollectionStrategyObject = null;

            strategyFactory = null;
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Catalogs, schemas and tables go through the *AsyncCompleted wrappers. The keyed
        /// operations point straight at their On...Completed methods, which accept object. Both
        /// routes end at the same event field.
        /// </summary>
        private void InitializeDelegates()
        {
            onGetCatalogsCompletedDelegate = GetCatalogsAsyncCompleted;
            onGetSchemasCompletedDelegate = GetSchemasAsyncCompleted;
            onGetTablesCompleteDelegate = GetTablesAsyncCompleted;

            onGetProceduresCompleteDelegate = OnGetProceduresCompleted;
            onGetColumnsCompletedDelegate = OnGetColumnsCompleted;
            onGetProcedureParametersCompleteDelegate = OnGetProcedureParametersCompleted;
            onGetPrimaryKeysCompleteDelegate = OnGetPrimaryKeysCompleted;
            onGetForeignKeysCompleteDelegate = OnGetForeignKeysCompleted;
        }

        /// <summary>
        /// Returns without change while the connection is not open. The factory is created through
        /// InstanceStrategyFactory until that returns non-null. DataTypeDictionary is reassigned on
        /// every call, so calling again after DataTypes is loaded hands the factory the new table.
        /// </summary>
        private void InitializeStrategyFactory()
        {
            if (!ConnectionIsOpen())
                return;

            if (strategyFactory == null)
                strategyFactory = InstanceStrategyFactory();

            if (strategyFactory != null)
                strategyFactory.DataTypeDictionary = DataTypes;
        }

        /// <summary>
        /// Constructor initializes all countraversy fields of providers by default value.
        /// </summary>
        private void InitProvider()
        {
            // Resets to a disconnected default: a new empty cache and data dictionary, null
            // current catalog and schema, version 1.0, and every Show and Support flag false. With
            // Catalog and Schema null, the overloads that read them pass null into cache keys and
            // Fetch calls.
            _cache = new ElrinexCache();
            _dataDictionary = new DataDictionaryProvider();

            _currentCatalog = null;
            _currentSchema = null;

            _dbVersion = new Version(1, 0);

            _showAliases = false;
            _showSynonym = false;
            _showSystemTables = false;
            _showSystemViews = false;
            _showTables = false;
            _showViews = false;

            _supportCatalog = false;
            _supportSchema = false;

            _supportPrimaryKeys = false;
            _supportForeignKeys = false;

            _supportProcedures = false;
            _supportProcedureParameters = false;
        }

        /// <summary>
        /// Delegates to the data-type strategy and brackets the call with start and stop log
        /// entries. An exception from the strategy propagates before the stop entry is written.
        /// Returns null when no strategy is set.
        /// </summary>
        public DataTableEx GetDataTypes()
        {
            Logger.WriteStartOperation(0, "ElrinexProvider.GetDataTypes()");
            if (getDataTypeStrategy != null)
            {
                DataTableEx dt = getDataTypeStrategy.GetDataTypes();
                Logger.WriteStopOperation(0, "ElrinexProvider.GetDataTypes()");
                Logger.Flush();
                return dt;
            }

            Logger.WriteWarning(0, "getDataTypeStrategy == null");
            Logger.WriteStopOperation(0, "ElrinexProvider.GetDataTypes()");
            Logger.Flush();
            return null;
        }

        /// <summary>
        /// The GetSchema overloads share one pattern: forward to getSchemaStrategy with the same
        /// arguments, log and flush, or return null with a warning when no strategy is set. They do
        /// not go through GetSchemaNatural.
        /// </summary>
        public DataTable GetSchema()
        {
            Logger.WriteStartOperation(0, "ElrinexProvider.GetSchema()");
            if (getSchemaStrategy != null)
            {
                DataTable dt = getSchemaStrategy.GetSchema();
                Logger.WriteStopOperation(0, "ElrinexProvider.GetSchema()");
                Logger.Flush();
                return dt;
            }

            Logger.WriteWarning(0, "getSchemaStrategy == null");
            Logger.WriteStopOperation(0, "ElrinexProvider.GetSchema()");
            Logger.Flush();
            return null;
        }

        public DataTable GetSchema(string collection)
        {
            // The collection name appears only in the start entry; the stop entry has the same
            // text for every overload.
            Logger.WriteStartOperation(0, "ElrinexProvider.GetSchema({0})", collection);
            if (getSchemaStrategy != null)
            {
                DataTable dt = getSchemaStrategy.GetSchema(collection);
                Logger.WriteStopOperation(0, "ElrinexProvider.GetSchema()");
                Logger.Flush();
                return dt;
            }

            Logger.WriteWarning(0, "getSchemaStrategy == null");
            Logger.WriteStopOperation(0, "ElrinexProvider.GetSchema()");
            Logger.Flush();
            return null;
        }

        public DataTable GetSchema(string collection, string[] restrictions)
        {
            Logger.WriteStartOperation(0, "ElrinexProvider.GetSchema({0})", collection);
            if (getSchemaStrategy != null)
            {
                DataTable dt = getSchemaStrategy.GetSchema(collection, restrictions);
                Logger.WriteStopOperation(0, "ElrinexProvider.GetSchema()");
                Logger.Flush();
                return dt;
            }

            Logger.WriteWarning(0, "getSchemaStrategy == null");
            Logger.WriteStopOperation(0, "ElrinexProvider.GetSchema()");
            Logger.Flush();
            return null;
        }

        /// <summary>
        /// Gives the strategy the provider's current Connection and the provider itself before
        /// storing it. Connection is read at this moment, so the strategy keeps whatever object
        /// Connection returned then. Passing null removes the strategy.
        /// </summary>
        public void SetGetSchemaStrategy(IGetSchemaStrategy strategy)
        { 
            if (strategy != null)
            {
                strategy.Connection = Connection;
                strategy.Context = this;
            }
            this.getSchemaStrategy = strategy;
        }

        /// <summary>
        /// Unlike the schema strategy, this one receives only the provider as Context and no
        /// connection.
        /// </summary>
        public void SetGetDataTypeStrategy(IGetDataTypeStrategy strategy)
        {
            if (strategy != null)
            {
                strategy.Context = this;
            }
            this.getDataTypeStrategy = strategy;
        }

        /// <summary>
        /// Gets value indicates connection is open to server or not.
        /// </summary>
        /// <returns>Returns <b>True</b> if connection is open to server; otherwise returns <b>False</b>.</returns>
        protected bool ConnectionIsOpen()
        {
            // Returns false for a null Connection. The enum is qualified with System.Data because
            // the unqualified ConnectionState used elsewhere here is a different type that has an
            // Offline member.
            return Connection != null && (Connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open;
        }

        /// <summary>
        /// Converts integer ADO.NET parameter type into specific type 
        /// define in <see cref="ElrinexParameterDirection"/>
        /// </summary>
        /// <param name="parameterType"></param>
        /// <returns></returns>
        protected virtual ElrinexParameterDirection ConvertParameterDirection(
            int parameterType)
        {
            // Codes 1, 2, 3 and 6 line up with System.Data.ParameterDirection values Input,
            // Output, InputOutput and ReturnValue, and 4 and 5 also map to ReturnValue. Example: 6
            // gives ReturnValue, 3 gives InputOutput, and 0 or 7 gives Unknown. It is virtual, so
            // a subclass can map other codes.
            switch (parameterType)
            {
                case 1:
                    return ElrinexParameterDirection.Input;
                case 2:
                    return ElrinexParameterDirection.Output;
                case 3:
                    return ElrinexParameterDirection.InputOutput;
                case 4:
                case 5:
                case 6:
                    return ElrinexParameterDirection.ReturnValue;
                default:
                    return ElrinexParameterDirection.Unknown;
            }
        }

        /// <summary>
        /// Load all metadata: current catalog, current schema, list of catalog, list of schema, list of table
        /// </summary>
        private void LoadMetadata()
        {
            // Preloads catalogs, schemas and tables into the cache, in that order. Offline or on a
            // closed connection it throws InvalidOperationException, which LoadMetadataAsyncDoWork
            // hands to the completion event as its error.
            Logger.WriteStartOperation(0, "ElrinexProvider.LoadMetadata()");
            //Навигация на уровне метаданных
            if ((State & ConnectionState.Offline) == ConnectionState.Offline)
                throw new InvalidOperationException();

            if ((State & ConnectionState.Open) != ConnectionState.Open)
                throw new InvalidOperationException();

            // The current Catalog and Schema are saved and then cleared, so that the fetches below
            // run with null catalog and schema. The finally block restores them even when a fetch
            // throws.
            string catalog = Catalog;
            string schema = Schema;

            try
            {
                Catalog = null;
                Schema = null;

                DataTableEx dataTable = FetchCatalogs();
                Cache.SaveCatalog(dataTable);

                dataTable = FetchSchemes();
                Cache.SaveSchemes(dataTable);

                // Catalog and Schema are null at this point, so the table list is fetched and
                // cached under a null catalog and schema.
                dataTable = FetchTables(Catalog, Schema);
                Cache.SaveTables(dataTable, Catalog, Schema);
            }
            catch (Exception e)
            {
                // The error is logged and rethrown unchanged. The stop entry below is written only
                // on success.
                Logger.WriteError(0, e);
                throw;
            }
            finally
            {
                Catalog = catalog;
                Schema = schema;
            }
            Logger.WriteStopOperation(0, "ElrinexProvider.LoadMetadata()");
            Logger.Flush();
        }

        private void LoadMetadataAsync()
        {
            // BackgroundWorker runs DoWork on a thread-pool thread and raises RunWorkerCompleted
            // on the SynchronizationContext that was current when RunWorkerAsync was called. An
            // exception in DoWork is caught by the worker and delivered as
            // RunWorkerCompletedEventArgs.Error.
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += LoadMetadataAsyncDoWork;
            backgroundWorker.RunWorkerCompleted += LoadMetadataAsyncRunWorkerCompleted;
            backgroundWorker.RunWorkerAsync();
        }

        private void LoadMetadataAsyncDoWork(
            object sender, DoWorkEventArgs e)
        {
            // SyncRoot keeps the synchronous getters out during the preload, since each of them
            // takes it first. The inner lock is taken on the cache object itself rather than on
            // Cache.SyncRoot.
            lock (SyncRoot)
                lock (Cache)
                    LoadMetadata();
        }

        private void LoadMetadataAsyncRunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is null on success, so subscribers then get LoadMetadataCompletedEventArgs
            // with a null error.
            OnLoadMetadataCompleted(e.Error);
        }

        private void OnLoadMetadataCompleted(Exception error)
        {
            var e = new LoadMetadataCompletedEventArgs(error);
            var handler = loadMetadataCompleted;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Worker for GetProcedureAsync, run on a thread-pool thread. If KeyedTaskCanceled finds
        /// the id still mapped to this operation, the worker runs the synchronous GetProcedures and
        /// keeps any exception for the event, so nothing escapes the thread. In both branches the
        /// id is removed before completion is posted, so a handler can reuse it at once. The
        /// cancelled flag is true when the id was no longer mapped before the work began.
        /// </summary>
        private void GetProceduresWorker(
            AsyncOperation asyncOp,
            string catalog,
            string schema)
        {
            DataTableEx result = null;
            Exception exception = null;
            GetMetadataCompletedEventArgs e;

            if (!KeyedTaskCanceled(asyncOp))
            {
                try
                {
                    // GetProcedures takes SyncRoot and Cache.SyncRoot itself, so the worker holds
                    // no lock of its own while it waits for them.
                    result = GetProcedures(catalog, schema);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    false,
                    asyncOp.UserSuppliedState);
            }
            else
            {
                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    true,
                    asyncOp.UserSuppliedState);
            }

            // PostOperationCompleted ends the AsyncOperation, and nothing may be posted through it
            // after this call.
            asyncOp.PostOperationCompleted(
                onGetProceduresCompleteDelegate, e);
        }

        /// <summary>
        /// Same flow as GetProceduresWorker, running GetColumns. The result is the cached or
        /// freshly fetched column table, with no delimiters added to its rows.
        /// </summary>
        private void GetColumnsWorker(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string table)
        {
            DataTableEx result = null;
            Exception exception = null;
            GetMetadataCompletedEventArgs e;

            if (!KeyedTaskCanceled(asyncOp))
            {
                try
                {
                    result = GetColumns(catalog, schema, table);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    false,
                    asyncOp.UserSuppliedState);
            }
            else
            {
                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    true,
                    asyncOp.UserSuppliedState);
            }

            asyncOp.PostOperationCompleted(
                onGetColumnsCompletedDelegate, e);
        }

        /// <summary>
        /// Same flow, running GetProcedureParameters. The procedure name reaches the cache and the
        /// fetch without delimiter removal.
        /// </summary>
        private void GetProcedureParametersWorker(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string procedure)
        {
            DataTableEx result = null;
            Exception exception = null;
            GetMetadataCompletedEventArgs e;

            if (!KeyedTaskCanceled(asyncOp))
            {
                try
                {
                    result = GetProcedureParameters(catalog, schema, procedure);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    false,
                    asyncOp.UserSuppliedState);
            }
            else
            {
                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    true,
                    asyncOp.UserSuppliedState);
            }

            asyncOp.PostOperationCompleted(
                onGetProcedureParametersCompleteDelegate, e);
        }

        /// <summary>
        /// Same flow, running GetPrimaryKey, whose fetch path calls the abstract FetchPrimaryKeys.
        /// </summary>
        private void GetPrimaryKeysWorker(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string table)
        {
            DataTableEx result = null;
            Exception exception = null;
            GetMetadataCompletedEventArgs e;

            if (!KeyedTaskCanceled(asyncOp))
            {
                try
                {
                    result = GetPrimaryKey(catalog, schema, table);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    false,
                    asyncOp.UserSuppliedState);
            }
            else
            {
                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    true,
                    asyncOp.UserSuppliedState);
            }

            asyncOp.PostOperationCompleted(
                onGetPrimaryKeysCompleteDelegate, e);
        }

        /// <summary>
        /// Same flow, running GetForeignKeys with the table name passed in as tables.
        /// </summary>
        private void GetForeignKeysWorker(
            AsyncOperation asyncOp,
            string catalog,
            string schema,
            string tables)
        {
            DataTableEx result = null;
            Exception exception = null;
            GetMetadataCompletedEventArgs e;

            if (!KeyedTaskCanceled(asyncOp))
            {
                try
                {
                    result = GetForeignKeys(catalog, schema, tables);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    false,
                    asyncOp.UserSuppliedState);
            }
            else
            {
                lock (userStateToLifetime.SyncRoot)
                    userStateToLifetime.Remove(asyncOp.UserSuppliedState);

                e = new GetMetadataCompletedEventArgs(
                    result,
                    exception,
                    true,
                    asyncOp.UserSuppliedState);
            }

            asyncOp.PostOperationCompleted(
                onGetForeignKeysCompleteDelegate, e);
        }



        /// <summary>
        /// Returns id unchanged when either delimiter, the reserved word list or the special-symbol
        /// list is null. Otherwise it wraps id in LeftDelimiter and RightDelimiter only when
        /// IsDelimitersNeed says the name requires it.
        /// </summary>
        public override string Delimiters(string id)
        {
            if (LeftDelimiter == null || RightDelimiter == null)
                return id;

            if (ReservedWords == null)
                return id;

            if (SpecificSymbols == null)
                return id;

            if (ELRINEX.Delimiters.IsDelimitersNeed(
                id, LeftDelimiter, RightDelimiter, SpecificSymbols, ReservedWords))
                return ELRINEX.Delimiters.AddDelimiters(id, LeftDelimiter, RightDelimiter);

            return id;
        }

        /// <summary>
        /// Row form used on returned metadata. It returns early when a delimiter is missing, the
        /// row is null, the column is absent or the cell is DBNull, and otherwise rewrites the cell
        /// in place. The cell is cast to string, so a non-string value throws InvalidCastException.
        /// It passes ReservedWords and SpecificSymbols on without testing them for null.
        /// </summary>
        private void Delimiters(DataRowEx row, string columnName)
        {
            if (LeftDelimiter == null || RightDelimiter == null)
                return;

            if (row == null)
                return;

            if (String.IsNullOrEmpty(columnName) || !row.Table.Columns.Contains(columnName))
                return;

            if (DBNull.Value.Equals(row[columnName]))
                return;

            if (ELRINEX.Delimiters.IsDelimitersNeed(
                (string)row[columnName], LeftDelimiter, RightDelimiter, SpecificSymbols, ReservedWords))
                row[columnName] = ELRINEX.Delimiters.AddDelimiters((string)row[columnName], LeftDelimiter, RightDelimiter);
        }

        /// <summary>
        /// Checks only the two delimiters. When both are set, removal is left to RemoveDelimiters,
        /// including its handling of a null id.
        /// </summary>
        public override string UnDelimiters(string id)
        {
            if (LeftDelimiter == null || RightDelimiter == null)
                return id;

            return ELRINEX.Delimiters.RemoveDelimiters(id, LeftDelimiter, RightDelimiter);
        }

        /// <summary>
        /// Removes specific symbol define name of overload procedure.
        /// </summary>
        /// <param name="procedureName">Procedure name contains specific symbols.</param>
        /// <returns>Returns procedure name which free from specific symbols.</returns>
        protected virtual string CleanProcedureName(string procedureName)
        {
            // Cuts the name at its last semicolon. Example: "proc;1" becomes "proc", "a;b;2"
            // becomes "a;b", and a name without a semicolon is returned as given. A null name
            // throws NullReferenceException.
            int pos = procedureName.LastIndexOf(";");
            if (pos != -1)
                return procedureName.Substring(0, pos);

            return procedureName;
        }

        /// <summary>
        /// Gets schema of metadata
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="restrictions"></param>
        /// <returns></returns>
        protected virtual DataTable GetSchemaNatural(string collection, string[] restrictions)
        {
            // Reads schema through the live ADO.NET connection and returns null when offline. A
            // null collection calls the parameterless GetSchema, and a null or empty restrictions
            // array uses the collection-only overload. Each branch retries once after
            // TryToFixConnection, and the exception from the first attempt is discarded.
            DataTable dataTable = null;

            if ((State & ConnectionState.Offline) == ConnectionState.Offline)
                return dataTable;

            if (collection != null)
            {
                if (restrictions != null && restrictions.Length > 0)
                {
                    // The restrictions reach the driver in a new array, so the driver never
                    // receives the caller's own array.
                    var copiedRestrictions = new String[restrictions.Length];
                    for (int i = 0; i < restrictions.Length; i++)
                        copiedRestrictions[i] = restrictions[i];

                    try
                    {
                        dataTable = Connection.GetSchema(collection, copiedRestrictions);
                    }
                    catch
                    {
                        // Any failure of the first call leads to one reconnect attempt and a
                        // single retry. An ArgumentException from the retry propagates unchanged,
                        // and any other exception is wrapped in ElrinexException with the same
                        // message.
                        TryToFixConnection();

                        try
                        {
                            dataTable = Connection.GetSchema(collection, copiedRestrictions);
                        }
                        catch (ArgumentException)
                        {
                            throw;
                        }
                        catch (Exception e)
                        {
                            throw new ElrinexException(e.Message, e);
                        }
                    }
                }
                else
                {
                    try
                    {
                        dataTable = Connection.GetSchema(collection);
                    }
                    catch
                    {
                        // Same single retry for the collection-only call. An ArgumentException
                        // from the retry passes through unchanged, and other exceptions are
                        // wrapped.
                        TryToFixConnection();

                        try
                        {
                            dataTable = Connection.GetSchema(collection);
                        }
                        catch (ArgumentException)
                        {
                            throw;
                        }
                        catch (Exception e)
                        {
                            throw new ElrinexException(e.Message, e);
                        }
                    }
                }
            }
            else
            {
                try
                {
                    dataTable = Connection.GetSchema();
                }
                catch
                {
                    // This branch has no separate ArgumentException catch, so every exception from
                    // the second call, ArgumentException included, reaches the caller wrapped in
                    // ElrinexException.
                    TryToFixConnection();

                    try
                    {
                        dataTable = Connection.GetSchema();
                    }
                    catch (Exception e)
                    {
                        throw new ElrinexException(e.Message, e);
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Closes and reopens the connection, each step inside its own empty catch. The reopen is
        /// tried even when closing fails, and this method itself never throws. Callers learn
        /// whether the connection recovered only from their retried call.
        /// </summary>
        protected void TryToFixConnection()
        {
            try
            {
                Connection.Close();
            }
            catch
            {
            }

            try
            {
                Connection.Open();
            }
            catch
            {
            }
        }

        #region properties (without comment to write)

        /// <summary>
        /// Current catalog used by every overload that omits a catalog. Changing it neither clears
        /// nor reloads the cache.
        /// </summary>
        public override string Catalog
        {
            get { return _currentCatalog; }
            set { _currentCatalog = value; }
        }

        /// <summary>
        /// Stored only; assigning a new value does not reconnect.
        /// </summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public override string Database
        {
            get
            {
                // Locks the Connection object itself during the read. A lock on a null Connection
                // throws ArgumentNullException.
                lock (Connection)
                    return Connection.Database;
            }
        }

        public override string DataSource
        {
            get
            {
                lock (Connection)
                    return Connection.DataSource;
            }
        }

        public override DatabaseType DatabaseType
        {
            get { return databaseType; }
            protected set { databaseType = value; }
        }

        public override string DatabaseVersion
        {
            get { return databaseVersion; }
            protected set { databaseVersion = value; }
        }

        public override Version DbVersion
        {
            get { return _dbVersion; }
            protected set { _dbVersion = value; }
        }

        public override string Name
        {
            get { return _connectionName; }
            set { _connectionName = value; }
        }

        /// <summary>
        /// Derived from State rather than stored. It becomes true when SwitchToOfflineMode writes
        /// Offline and false when SwitchToOnlineMode writes Closed.
        /// </summary>
        public override bool OfflineMode
        {
            get { return (State & ConnectionState.Offline) == ConnectionState.Offline; }
        }

        public override string Schema
        {
            get { return _currentSchema; }
            set { _currentSchema = value; }
        }

        public override bool ShowAliases
        {
            get { return _showAliases; }
            set
            {
                // _cache and Cache are the same object. The field is written before the cache lock
                // is taken, so a reader of ShowAliases can see the new value slightly before the
                // cache does.
                _showAliases = value;
                lock (_cache.SyncRoot)
                    _cache.ShowAliases = value;
            }
        }

        public override bool ShowSynonym
        {
            get { return _showSynonym; }
            set
            {
                _showSynonym = value;
                lock (Cache.SyncRoot)
                    Cache.ShowSynonyms = value;
            }
        }

        public override bool ShowSystemTables
        {
            get { return _showSystemTables; }
            set
            {
                _showSystemTables = value;
                lock (Cache.SyncRoot)
                    Cache.ShowSystemTables = value;
            }
        }

        public override bool ShowSystemViews
        {
            get { return _showSystemViews; }
            set
            {
                _showSystemViews = value;
                lock (Cache.SyncRoot)
                    Cache.ShowSystemViews = value;
            }
        }

        public override bool ShowTables
        {
            get { return _showTables; }
            set
            {
                _showTables = value;
                lock (Cache.SyncRoot)
                    Cache.ShowTables = value;
            }
        }

        public override bool ShowViews
        {
            get { return _showViews; }
            set
            {
                _showViews = value;
                lock (Cache.SyncRoot)
                    Cache.ShowViews = value;
            }
        }

        /// <summary>
        /// The protected setter lets subclasses record Open or Closed. The mode switches also write
        /// the volatile field behind it directly.
        /// </summary>
        public override ConnectionState State
        {
            get { return state; }
            protected set { state = value; }
        }

        #endregion

        #region methods (without comment to write)

        /// <summary>
        /// Returns null instead of throwing when offline. It does not check that the connection is
        /// open and leaves that to CreateCommandInternal. SyncRoot keeps creation from overlapping
        /// with metadata fetches on the same connection.
        /// </summary>
        public override ElrinexCommand CreateCommand()
        {
            if ((State & ConnectionState.Offline) == ConnectionState.Offline)
                return null;

            lock (SyncRoot)
                return CreateCommandInternal();
        }

        /// <summary>
        /// Same offline rule and the same lock as CreateCommand.
        /// </summary>
        public override ElrinexDataAdapter CreateDataAdapter()
        {
            if ((State & ConnectionState.Offline) == ConnectionState.Offline)
                return null;

            lock (SyncRoot)
                return CreateDataAdapterInternal();
        }

        /// <summary>
        /// The flush methods take only Cache.SyncRoot. Getters hold that lock through their fetch
        /// and save, so a flush waits until a running fetch has finished.
        /// </summary>
        public override void FlushCache()
        {
            lock (Cache.SyncRoot)
                Cache.FlushAll();
        }

        public override void FlushEvents()
        {
            lock (Cache.SyncRoot)
            {
                // Both kinds of event are cleared inside one lock, so a reader that takes
                // Cache.SyncRoot never sees one cleared and the other still filled.
                Cache.FlushColumnEvents();
                Cache.FlushTableEvents();
            }
        }

        public override void FlushQueries()
        {
            lock (Cache.SyncRoot)
                Cache.FlushQueries();
        }

        /// <summary>
        /// Gets list of catalogs
        /// </summary>
        /// <returns></returns>
        public override DataTableEx GetCatalogs()
        {
            // Cache-first lookup shared by the getters that can fetch. It reads the cache, and if
            // online with a status other than Ok it fetches, saves and reads back, marking the
            // result FromCache false. A null fetch keeps the first cache result. Offline, the
            // cache result is returned whatever its status. Both locks are held through the
            // network fetch, so other getters wait for it.
            Logger.WriteStartOperation(0, "ElrinexProvider.GetCatalogs()");
            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetCatalog();
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchCatalogs();
                        if (dataTable != null)
                        {
                            Cache.SaveCatalog(dataTable);
                            result = Cache.GetCatalog();
                            result.Table.FromCache = false;
                        }
                    }

                    // Delimiters are added to CATALOG_NAME in the returned rows, while lookups
                    // expect undelimited names. A caller that passes a returned name back in
                    // relies on UnDelimiters to strip the delimiters again.
                    foreach (DataRowEx row in result.Table.Rows)
                        Delimiters(row, "CATALOG_NAME");

                    Logger.WriteStopOperation(0, "CommonElrinexProvider.GetCatalogs() return {0} records", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        //
        // Источник:
        //   http://www.rsdn.ru/article/baseserv/AsyncFeatures.xml - "ADO.NET 4.0: Асинхронные возможности"
        /// <summary>
        /// Gets list of catalogs asynchronous
        /// </summary>
        /// <returns></returns>
        public override void GetCatalogsAsync()
        {
            // Throws when a catalog, schema or table async call is already using the shared
            // asyncOp. The operation is created on the calling thread, so completion goes to that
            // thread's SynchronizationContext. BeginInvoke gets no callback and EndInvoke is never
            // called, so the worker catches its own exceptions to report them.
            if (IsBusy)
                throw new InvalidOperationException();

            asyncOp = AsyncOperationManager.CreateOperation(Guid.NewGuid());
            var workerDelegate = new GetCatalogsWorkerEventHandler(GetCatalogsWorker);
            workerDelegate.BeginInvoke(asyncOp, null, null);
        }

        private void GetCatalogsWorker(AsyncOperation asyncOp)
        {
            DataTableEx result = null;
            Exception exception = null;

            // Checked before any locking. If CancelAsync ran, or a newer operation replaced
            // asyncOp, before the worker started, a cancelled completion is posted at once without
            // touching the cache or the server.
            if (TaskCanceled(asyncOp.UserSuppliedState))
            {
                AsyncCompletion(result, exception, true, asyncOp, onGetCatalogsCompletedDelegate);
                return;
            }

            try
            {
                lock (SyncRoot)
                {
                    lock (Cache.SyncRoot)
                    {
                        CacheResult cacheResult = Cache.GetCatalog();
                        if (!OfflineMode && cacheResult.Status != RequestStatus.Ok)
                        {
                            DataTableEx dataTable = FetchCatalogs();
                            if (dataTable != null)
                            {
                                Cache.SaveCatalog(dataTable);
                                cacheResult = Cache.GetCatalog();
                                cacheResult.Table.FromCache = false;
                            }
                        }

                        foreach (DataRowEx row in cacheResult.Table.Rows)
                            Delimiters(row, "CATALOG_NAME");

                        result = cacheResult.Table;
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }

            // Cancellation is judged again after the work, so a cancel that arrives during the
            // fetch still yields a cancelled event that carries the result. In that case
            // AsyncCompletion leaves asyncOp unchanged.
            AsyncCompletion(result, exception,
                TaskCanceled(asyncOp.UserSuppliedState), asyncOp, onGetCatalogsCompletedDelegate);
        }

        public override DataTableEx GetColumns(string table)
        {
            // Catalog and Schema are read at the moment of the call; a later change does not
            // affect it.
            return GetColumns(Catalog, Schema, table);
        }

        public override DataTableEx GetColumns(string catalog, string schema, string table)
        {
            // Input names are undelimited before the lookup, but unlike GetCatalogs no delimiters
            // are added back to the returned rows.
            Logger.WriteStartOperation(0, "ElrinexProvider.GetColumns({0}, {1}, {2})", catalog, schema, table);
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);
            table = UnDelimiters(table);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetColumns(catalog, schema, table);
                    if(!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchColumns(catalog, schema, table);
                        if(dataTable != null)
                        {
                            Cache.SaveColumns(dataTable, catalog, schema, table);
                            result = Cache.GetColumns(catalog, schema, table);
                            result.Table.FromCache = false;
                        }
                    }

                    Logger.WriteStopOperation(0, "CommonElrinexProvider.GetColumns() return {0} records", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        /// <summary>
        /// Ассинхронное получение списка доступных полей таблицы.
        /// </summary>
        /// <param name="taskId">Идентификатор асинхронной задачи.</param>
        /// <param name="table">Имя таблицы источника.</param>
        /// <remarks>
        /// Существует возможность выполнить данный метод в теле метода 
        /// OnGetTablesCompleted используя использую значения параметров 
        /// Catalog и Schema для их вычисления.
        /// </remarks>
        public override void GetColumnsAsync(object taskId, string table)
        {
            // Catalog and Schema are read on the calling thread when this is called, not later in
            // the worker.
            GetColumnsAsync(taskId, Catalog, Schema, table);
        }

        /// <summary>
        /// Ассинхронное получение списка доступных полей таблицы.
        /// </summary>
        /// <param name="taskId">Идентификатор асинхронной задачи.</param>
        /// <param name="catalog">Имя группы таблиц.</param>
        /// <param name="schema">Имя схемы таблиц.</param>
        /// <param name="table">Имя таблицы источника.</param>
        public override void GetColumnsAsync(
            object taskId,
            string catalog,
            string schema,
            string table)
        {
            // The operation is created first with taskId as its UserSuppliedState. The id check
            // and insert then happen under one lock, so two concurrent calls with the same id
            // cannot both register. A null id throws ArgumentNullException from HybridDictionary,
            // and id equality follows the id's Equals.
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);

            lock (userStateToLifetime.SyncRoot)
            {
                if (userStateToLifetime.Contains(taskId))
                {
                    // Task is already Executing
                    throw new TaskAlredyExecutingElrinexException(taskId);
                }

                userStateToLifetime[taskId] = asyncOp;
            }

            var workerDelegate = new GetColumnsWorkerEventHandler(GetColumnsWorker);
            workerDelegate.BeginInvoke(asyncOp, catalog, schema, table, null, null);
        }

        /// <summary>
        /// Взять закешированный список действий
        /// </summary>
        /// <param name="table"></param>
        /// <param name="column"></param>
        /// <param name="eventGroup"></param>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public override DataTableEx GetColumnActions(string table, string column, string eventGroup, string eventName)
        {
            return GetColumnActions(Catalog, Schema, table, column, eventGroup, eventName);
        }

        /// <summary>
        /// Served from the cache alone, with no fetch, so it returns only what
        /// AppendCachedColumnActions or an imported cache file stored. Names are undelimited for
        /// the lookup and delimited again in the four name columns of the result.
        /// </summary>
        public override DataTableEx GetColumnActions(string catalog, string schema, string table, string column, string eventGroup, string eventName)
        {
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);
            table = UnDelimiters(table);
            column = UnDelimiters(column);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetColumnsAction(
                        catalog, schema, table, column, eventGroup, eventName);
                    foreach (DataRowEx row in result.Table.Rows)
                    {
                        Delimiters(row, "CATALOG_NAME");
                        Delimiters(row, "SCHEMA_NAME");
                        Delimiters(row, "TABLE_NAME");
                        Delimiters(row, "COLUMN_NAME");
                    }
                    return result.Table;
                }
            }
        }

        /// <summary>
        /// Взять закешированный список событий
        /// </summary>
        /// <param name="table"></param>
        /// <param name="column"></param>
        /// <param name="eventGroup"></param>
        /// <returns></returns>
        public override DataTableEx GetColumnEvents(string table, string column, string eventGroup)
        {
            return GetColumnEvents(Catalog, Schema, table, column, eventGroup);
        }

        public override DataTableEx GetColumnEvents(string catalog, string schema, string table, string column, string eventGroup)
        {
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);
            table = UnDelimiters(table);
            column = UnDelimiters(column);

            lock (SyncRoot)
            {
                // Also cache-only. It holds SyncRoot but not Cache.SyncRoot around the read, so it
                // waits for the getters but not for the Append and Flush methods, which take only
                // Cache.SyncRoot.
                CacheResult result = Cache.GetColumnsEvents(catalog, schema, table, column, eventGroup);
                foreach (DataRowEx row in result.Table.Rows)
                {
                    Delimiters(row, "CATALOG_NAME");
                    Delimiters(row, "SCHEMA_NAME");
                    Delimiters(row, "TABLE_NAME");
                    Delimiters(row, "COLUMN_NAME");
                }
                return result.Table;
            }
        }

        /// <summary>
        /// Gets foreign keys by specific table name
        /// </summary>
        /// <param name="table">Table name</param>
        /// <returns>List of foreign keys</returns>
        /// <remarks>
        /// This method take value of catalog and schema from current catalog and 
        /// shcema. Set these properties to receive foreign keys from specific 
        /// catalog and schema.
        /// </remarks>
        public override DataTableEx GetForeignKeys(string table)
        {
            return GetForeignKeys(Catalog, Schema, table);
        }

        /// <summary>
        /// Gets foreign keys by specific table name
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="table">Table name</param>
        /// <returns>List of foreign keys</returns>
        public override DataTableEx GetForeignKeys(string catalog, string schema, string table)
        {
            // Cache-first with FetchForeignKeys. The rows are returned without added delimiters.
            Logger.WriteStartOperation(0, "ElrinexProvider.GetForeignKeys({0}, {1}, {2})", catalog, schema, table);
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);
            table = UnDelimiters(table);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetForeignKeys(catalog, schema, table);
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchForeignKeys(catalog, schema, table);
                        if (dataTable != null)
                        {
                            Cache.SaveForeignKeys(dataTable, catalog, schema, table);
                            result = Cache.GetForeignKeys(catalog, schema, table);
                            result.Table.FromCache = false;
                        }
                    }

                    Logger.WriteStopOperation(0, "ElrinexProvider.GetForeignKeys() return {0} columns", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        /// <summary>
        /// Получить ассинхронно список внешних ключей указанной таблицы.
        /// </summary>
        /// <param name="taskId">Идентификатор задачи.</param>
        /// <param name="table">Имя таблицы источника.</param>
        /// <remarks>
        /// Существует возможность выполнить данный метод в теле метода 
        /// OnGetTablesCompleted используя использую значения параметров 
        /// Catalog и Schema для их вычисления.
        /// </remarks>
        public override void GetForeignKeysAsync(object taskId, string table)
        {
            GetForeignKeysAsync(taskId, Catalog, Schema, table);
        }

        /// <summary>
        /// Gets collection of foreign keys for certain table.
        /// </summary>
        /// <param name="taskId">Task id</param>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="table">Table name</param>
        public override void GetForeignKeysAsync(
            object taskId,
            string catalog,
            string schema,
            string table)
        {
            // Registers taskId exactly as GetColumnsAsync does. All keyed kinds share one
            // registry, so a column task and a foreign-key task cannot use the same id at the same
            // time.
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);

            lock (userStateToLifetime.SyncRoot)
            {
                if (userStateToLifetime.Contains(taskId))
                {
                    // Task is already Executing
                    throw new TaskAlredyExecutingElrinexException(taskId);
                }

                userStateToLifetime[taskId] = asyncOp;
            }

            var workerDelegate = new GetForeignKeysWorkerEventHandler(GetForeignKeysWorker);
            workerDelegate.BeginInvoke(asyncOp, catalog, schema, table, null, null);
        }

        public override DataTableEx GetPrimaryKey(string table)
        {
            return GetPrimaryKey(Catalog, Schema, table);
        }

        /// <summary>
        /// Gets primary keys for the table by catalog and schema
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="table">Table name</param>
        /// <returns>List of primary keys</returns>
        public override DataTableEx GetPrimaryKey(string catalog, string schema, string table)
        {
            // Cache-first with FetchPrimaryKeys. Names are undelimited for the lookup, and rows
            // are returned without added delimiters.
            Logger.WriteStartOperation(0, "ElrinexProvider.GetPrimaryKeys({0}, {1}, {2})", catalog, schema, table);
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);
            table = UnDelimiters(table);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetPrimaryKey(catalog, schema, table);
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchPrimaryKeys(catalog, schema, table);
                        if (dataTable != null)
                        {
                            // This thread already holds Cache.SyncRoot from the enclosing lock.
                            // Monitor locks are re-entrant, so this inner lock neither blocks nor
                            // adds exclusion.
                            lock (Cache.SyncRoot)
                            {
                                Cache.SavePrimaryKey(dataTable, catalog, schema, table);
                                result = Cache.GetPrimaryKey(catalog, schema, table);
                                result.Table.FromCache = false;
                            }
                        }
                    }

                    Logger.WriteStopOperation(0, "ElrinexProvider.GetPrimaryKey() return {0} records", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        /// <summary>
        /// Get list of primary keys for certain table.
        /// </summary>
        /// <param name="taskId">Id task</param>
        /// <param name="table">Table names</param>
        /// <remarks>
        /// Existen possible to call this method in OnGetTablesCompleted using 
        /// value of Catalog and Schema properties to compute parameter catalog 
        /// and schema.
        /// </remarks>
        public override void GetPrimaryKeyAsync(object taskId, string table)
        {
            GetPrimaryKeyAsync(taskId, Catalog, Schema, table);
        }

        /// <summary>
        /// Gets collection of primary key for certain table.
        /// </summary>
        /// <param name="taskId">Task id</param>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="table">Table name</param>
        public override void GetPrimaryKeyAsync(
            object taskId,
            string catalog,
            string schema,
            string table)
        {
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);

            lock (userStateToLifetime.SyncRoot)
            {
                if (userStateToLifetime.Contains(taskId))
                {
                    // Task is already Executing
                    throw new TaskAlredyExecutingElrinexException(taskId);
                }

                userStateToLifetime[taskId] = asyncOp;
            }

            var workerDelegate = new GetPrimaryKeysWorkerEventHandler(GetPrimaryKeysWorker);
            workerDelegate.BeginInvoke(asyncOp, catalog, schema, table, null, null);
        }

        public override DataTableEx GetProcedures()
        {
            return GetProcedures(Catalog, Schema);
        }

        /// <summary>
        /// Gets list of procedures
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <returns>List of procedures</returns>
        public override DataTableEx GetProcedures(string catalog, string schema)
        {
            Logger.WriteStartOperation(0, "ElrinexProvider.GetProcedures({0}, {1})", catalog, schema);
            // A null catalog or schema falls back to the current value, which is used as stored;
            // only names passed in explicitly go through UnDelimiters. Example:
            // GetProcedures(null, "S") uses Catalog as it is and UnDelimiters("S").
            string cat = catalog != null ? UnDelimiters(catalog) : Catalog;
            string sch = schema != null ? UnDelimiters(schema) : Schema;

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetProcedures(cat, sch);
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchProcedures(cat, sch);
                        if (dataTable != null)
                        {
                            Cache.SaveProcedures(dataTable, cat, sch);
                            result = Cache.GetProcedures(cat, sch);
                        }
                    }

                    // A second fetch runs when the first pass left a status other than Ok, for
                    // example because FetchProcedures returned null, so one call can reach the
                    // server twice. This getter does not set FromCache to false.
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchProcedures(cat, sch);

                        if (dataTable != null)
                        {
                            lock (Cache.SyncRoot)
                            {
                                Cache.SaveProcedures(dataTable, cat, sch);
                                result = Cache.GetProcedures(cat, sch);
                            }
                        }
                    }

                    // Only CATALOG_NAME and SCHEMA_NAME are delimited; procedure names are
                    // returned as stored.
                    foreach (DataRowEx row in result.Table.Rows)
                    {
                        Delimiters(row, "CATALOG_NAME");
                        Delimiters(row, "SCHEMA_NAME");
                    }

                    Logger.WriteStopOperation(0, "ElrinexProvider.GetProcedures() return {0} records", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        public override void GetProcedureAsync(object taskId)
        {
            GetProcedureAsync(taskId, Catalog, Schema);
        }

        public override void GetProcedureAsync(
            object taskId, 
            string catalog, 
            string schema)
        {
            // Registers taskId in the shared registry and runs GetProceduresWorker. A null catalog
            // or schema is resolved by GetProcedures against the current values at the time the
            // worker runs, not at the time of this call.
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);

            lock (userStateToLifetime.SyncRoot)
            {
                if (userStateToLifetime.Contains(taskId))
                {
                    // Task is already Executing
                    throw new TaskAlredyExecutingElrinexException(taskId);
                }

                userStateToLifetime[taskId] = asyncOp;
            }

            var workerDelegate = new GetProceduresWorkerEventHandler(GetProceduresWorker);
            workerDelegate.BeginInvoke(asyncOp, catalog, schema, null, null);
        }

        public override DataTableEx GetProcedureParameters(string procedure)
        {
            return GetProcedureParameters(Catalog, Schema, procedure);
        }

        /// <summary>
        /// Gets metadata about parameters in the some procedure.
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <param name="procedure">Procedure name</param>
        /// <returns></returns>
        public override DataTableEx GetProcedureParameters(string catalog, string schema, string procedure)
        {
            // Catalog and schema are undelimited but the procedure name is not. Unlike
            // GetProcedures, a null catalog or schema is not replaced by the current value.
            Logger.WriteStartOperation(0, "ElrinexProvider.GetProcedureParameters({0}, {1}, {2})", catalog, schema, procedure);
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetProcedureParameters(catalog, schema, procedure);
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchProcedureParameters(catalog, schema, procedure);
                        if (dataTable != null)
                        {
                            lock (Cache.SyncRoot)
                            {
                                Cache.SaveProcedureParameters(
                                    dataTable, catalog, schema, procedure);
                                result = Cache.GetProcedureParameters(
                                    catalog, schema, procedure);
                            }
                        }
                    }

                    foreach (DataRowEx row in result.Table.Rows)
                    {
                        Delimiters(row, "CATALOG_NAME");
                        Delimiters(row, "SCHEMA_NAME");
                    }

                    Logger.WriteStopOperation(0, "ElrinexProvider.GetProcedureParameters() return {0} records", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        public override void GetProcedureParametersAsync(object taskId, string procedure)
        {
            GetProcedureParametersAsync(taskId, Catalog, Schema, procedure);
        }

        /// <summary>
        /// Gets metadata asynchronous about parameters in the some procedure.
        /// </summary>
        /// <param name="taskId">Task id.</param>
        /// <param name="catalog"></param>
        /// <param name="schema"></param>
        /// <param name="procedure"></param>
        public override void GetProcedureParametersAsync(
            object taskId,
            string catalog,
            string schema,
            string procedure)
        {
            // Registered in the same dictionary as the other keyed tasks. The worker runs
            // GetProcedureParameters with these arguments as given.
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);

            lock (userStateToLifetime.SyncRoot)
            {
                if (userStateToLifetime.Contains(taskId))
                {
                    // Task is already Executing
                    throw new TaskAlredyExecutingElrinexException(taskId);
                }

                userStateToLifetime[taskId] = asyncOp;
            }

            var workerDelegate =
                new GetProcedureParametersWorkerEventHandler(GetProcedureParametersWorker);
            workerDelegate.BeginInvoke(
                asyncOp, catalog, schema, procedure, null, null);
        }

        /// <summary>
        /// Gets a list schemes.
        /// </summary>
        /// <returns>List of schemes.</returns>
        public override DataTableEx GetSchemes()
        {
            // Cache-first with FetchSchemes, and then CATALOG_NAME and SCHEMA_NAME are delimited
            // in the returned rows.
            Logger.WriteStartOperation(0, "ElrinexProvider.GetSchemes()");
            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetSchemes();
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchSchemes();
                        if (dataTable != null)
                        {
                            Cache.SaveSchemes(dataTable);
                            result = Cache.GetSchemes();
                            result.Table.FromCache = false;
                        }
                    }

                    foreach (DataRowEx row in result.Table.Rows)
                    {
                        Delimiters(row, "CATALOG_NAME");
                        Delimiters(row, "SCHEMA_NAME");
                    }

                    Logger.WriteStopOperation(0, "ElrinexProvider.GetSchemes() return {0} records", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        public override void GetSchemesAsync()
        {
            // Tests asyncOp directly, the same test that IsBusy makes, so any running catalog,
            // schema or table async call blocks this one.
            if (asyncOp != null)
                throw new InvalidOperationException();

            asyncOp = AsyncOperationManager.CreateOperation(Guid.NewGuid());
            var workerDelegate = new GetSchemasWorkerEventHandler(GetSchemasWorker);
            workerDelegate.BeginInvoke(asyncOp, null, null);
        }

        /// <summary>
        /// Same structure as GetCatalogsWorker, with schemes in place of catalogs.
        /// </summary>
        private void GetSchemasWorker(AsyncOperation asyncOp)
        {
            Exception exception = null;
            DataTableEx list = null;

            if (TaskCanceled(asyncOp.UserSuppliedState))
            {
                AsyncCompletion(list, exception, true, asyncOp, onGetSchemasCompletedDelegate);
                return;
            }

            try
            {
                lock (SyncRoot)
                {
                    lock (Cache.SyncRoot)
                    {
                        CacheResult cacheResult = Cache.GetSchemes();
                        if (!OfflineMode && cacheResult.Status != RequestStatus.Ok)
                        {
                            DataTableEx dataTable = FetchSchemes();
                            if (dataTable != null)
                            {
                                Cache.SaveSchemes(dataTable);
                                cacheResult = Cache.GetSchemes();
                                cacheResult.Table.FromCache = false;
                            }
                        }

                        foreach (DataRowEx row in cacheResult.Table.Rows)
                        {
                            Delimiters(row, "CATALOG_NAME");
                            Delimiters(row, "SCHEMA_NAME");
                        }

                        list = cacheResult.Table;
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }

            AsyncCompletion(list, exception, 
                TaskCanceled(asyncOp.UserSuppliedState), asyncOp, onGetSchemasCompletedDelegate);
        }

        public override DataTableEx GetTables()
        {
            return GetTables(Catalog, Schema);
        }

        /// <summary>
        /// Gets a list of tables by specify catalog and schema name.
        /// </summary>
        /// <param name="catalog">Catalog name</param>
        /// <param name="schema">Schema name</param>
        /// <returns>Schema information table wiht table names</returns>
        public override DataTableEx GetTables(string catalog, string schema)
        {
            Logger.WriteStartOperation(0, "ElrinexProvider.GetTables({0}, {1})", catalog, schema);
            // A null argument falls back to the current Catalog or Schema, and the result is
            // undelimited either way. Example: GetTables(null, null) with Catalog "C" and Schema
            // "S" looks up UnDelimiters("C") and UnDelimiters("S"). The returned rows are not
            // delimited.
            string cat = catalog ?? Catalog;
            string sch = schema ?? Schema;
            cat = UnDelimiters(cat);
            sch = UnDelimiters(sch);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetTables(cat, sch);
                    if (!OfflineMode && result.Status != RequestStatus.Ok)
                    {
                        DataTableEx dataTable = FetchTables(cat, sch);
                        if (dataTable != null)
                        {
                            Cache.SaveTables(dataTable, cat, sch);
                            result = Cache.GetTables(cat, sch);
                            result.Table.FromCache = false;
                        }
                    }

                    Logger.WriteStopOperation(0, "ElrinexProvider.GetTables() return {0} records", result.Table.Rows.Count);
                    return result.Table;
                }
            }
        }

        public override void GetTablesAsync()
        {
            GetTablesAsync(Catalog, Schema);
        }

        /// <summary>
        /// Catalog and schema go to the worker as given, possibly null. The worker resolves nulls
        /// against Catalog and Schema when it runs.
        /// </summary>
        public override void GetTablesAsync(string catalog, string schema)
        {
            if(IsBusy)
                throw new InvalidOperationException();

            asyncOp = AsyncOperationManager.CreateOperation(Guid.NewGuid());
            var workerDelegate = new GetTablesWorkerEventHandler(GetTablesWorker);
            workerDelegate.BeginInvoke(catalog, schema, asyncOp, null, null);
        }

        /// <summary>
        /// Undelimits first and only then falls back, so current values that stand in for null are
        /// used as stored, the reverse order of GetTables. There is no cancellation check before
        /// the work; cancellation is judged only at completion. Rows come back with catalog, schema
        /// and table names delimited.
        /// </summary>
        private void GetTablesWorker(string catalog, string schema, AsyncOperation asyncOp)
        {
            Exception exception = null;
            DataTableEx list = null;

            try
            {
                catalog = UnDelimiters(catalog);
                schema = UnDelimiters(schema);

                string cat = catalog ?? Catalog;
                string sch = schema ?? Schema;

                lock (SyncRoot)
                {
                    lock (Cache.SyncRoot)
                    {
                        CacheResult result = Cache.GetTables(cat, sch);
                        if (!OfflineMode && result.Status != RequestStatus.Ok)
                        {
                            DataTableEx dataTable = FetchTables(cat, sch);
                            if (dataTable != null)
                            {
                                Cache.SaveTables(dataTable, cat, sch);
                                result = Cache.GetTables(cat, sch);
                                result.Table.FromCache = false;
                            }
                        }

                        foreach (DataRowEx row in result.Table.Rows)
                        {
                            Delimiters(row, "CATALOG_NAME");
                            Delimiters(row, "SCHEMA_NAME");
                            Delimiters(row, "TABLE_NAME");
                        }

                        list = result.Table;
                    }
                }
            }
            catch(Exception ex)
            {
                exception = ex;
            }

            AsyncCompletion(list, exception,
                TaskCanceled(asyncOp.UserSuppliedState), asyncOp, onGetTablesCompleteDelegate);
        }

        /// <summary>
        /// Взять закешированныый список событий
        /// </summary>
        /// <param name="table"></param>
        /// <param name="eventGroup"></param>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public override DataTableEx GetTableActions(
            string table,
            string eventGroup,
            string eventName)
        {
            return GetTableActions(Catalog, Schema, table, eventGroup, eventName);
        }

        public override DataTableEx GetTableActions(
            string catalog,
            string schema,
            string table,
            string eventGroup,
            string eventName)
        {
            // Cache-only, like the column variants. Undelimited names are used for the lookup, and
            // the three name columns are delimited in the result.
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);
            table = UnDelimiters(table);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetTableActions(
                        catalog, schema, table, eventGroup, eventName);
                    foreach (DataRowEx row in result.Table.Rows)
                    {
                        Delimiters(row, "CATALOG_NAME");
                        Delimiters(row, "SCHEMA_NAME");
                        Delimiters(row, "TABLE_NAME");
                    }
                    return result.Table;
                }
            }
        }

        public override DataTableEx GetTableEvents(
            string table,
            string eventGroup)
        {
            return GetTableEvents(Catalog, Schema, table, eventGroup);
        }

        public override DataTableEx GetTableEvents(
            string catalog,
            string schema,
            string table,
            string eventGroup)
        {
            // Same cache-only pattern for table events, holding both locks, unlike
            // GetColumnEvents.
            catalog = UnDelimiters(catalog);
            schema = UnDelimiters(schema);
            table = UnDelimiters(table);

            lock (SyncRoot)
            {
                lock (Cache.SyncRoot)
                {
                    CacheResult result = Cache.GetTableEvents(
                        catalog, schema, table, eventGroup);
                    foreach (DataRowEx row in result.Table.Rows)
                    {
                        Delimiters(row, "CATALOG_NAME");
                        Delimiters(row, "SCHEMA_NAME");
                        Delimiters(row, "TABLE_NAME");
                    }
                    return result.Table;
                }
            }
        }

        /// <summary>
        /// Reset the information about deleted tables in Data Dictionary 
        /// of table changes log.
        /// </summary>
        /// <param name="tables">List of tables</param>
        public override void ResetTablesDataDictionary(DataTableEx tables)
        {
            // Accepts only a table named exactly TABLES, compared case-sensitively. Null or any
            // other name is ignored without error.
            if (tables == null)
                return;

            if (!"TABLES".Equals(tables.TableName))
                return;

            lock (_cache.SyncRoot)
                _cache.ResetTableDataDictionary(tables);
        }

        public override void RestoreCacheFromFile(string pathToFile)
        {
            // Only XmlException is caught below. I/O errors and other exceptions from Cache.Import
            // reach the caller. The lock taken is SyncRoot, not Cache.SyncRoot.
            try
            {
                XmlDocument doc;
                lock (SyncRoot)
                {
                    // A missing file leaves the cache as it is.
                    if (Fso.IsFileExist(pathToFile))
                    {
                        doc = new XmlDocument();
                        // With no resolver, external resources that the file references, such as
                        // an external DTD, are not fetched while it loads.
                        doc.XmlResolver = null;
                        doc.Load(pathToFile);
                        Cache.Import(doc);
                    }
                }
            }
            catch (XmlException e)
            {
                Logger.WriteError(0, e);
                Logger.Flush();
                // This exception suppressed because not great discrepency if cache 
                // doesn't restore.
            }
        }

        /// <summary>
        /// Switch LLDb provider to Offline mode.
        /// </summary>
        public override void SwitchToOfflineMode()
        {
            // The connection is closed first, and then state is overwritten with Offline,
            // replacing whatever state Close set. While offline, getters answer from the cache
            // alone, CreateCommand and CreateDataAdapter return null, and GetSchemaNatural returns
            // null.
            lock (SyncRoot)
            {
                // Connection must be closed before swith to offline mode
                if (ConnectionIsOpen())
                    Close();

                state = ConnectionState.Offline;
            }
        }

        /// <summary>
        /// Switch LLDb provider to Online mode.
        /// </summary>
        public override void SwitchToOnlineMode()
        {
            lock (SyncRoot)
            {
                // Clears the offline flag by writing Closed. It does not reopen the connection.
                state = ConnectionState.Closed;
            }
        }

        /// <summary>
        /// Save all cache on local file.
        /// </summary>
        /// <param name="pathToFile">Location to file</param>
        public override void SaveCacheToFile(string pathToFile)
        {
            Logger.WriteStartOperation(0, "ElrinexProvider.SaveCacheToFile({0})", pathToFile);
            try
            {
                // No lock is taken around Export. Only XmlException is swallowed, so I/O errors
                // from Save, such as a missing directory, reach the caller.
                XmlDocument doc = Cache.Export();
                doc.Save(pathToFile);
                Logger.WriteStopOperation(0, "ElrinexProvider.SaveCacheToFile");
                Logger.Flush();
            }
            catch (XmlException e)
            {
                Logger.WriteError(0, e);
                // This exception suppressed because not great discrepency if cache 
                // doesn't restore.
            }
        }
        
        /// <summary>
        /// Метод передаёт изменения в таблицах, выполненных пользователем
        /// на сервер.
        /// </summary>
        /// <param name="DataDictionaryXml">DataDictionary.Xml</param>
        public override void SetDataDictionaryChanges(string DataDictionaryXml)
        {
        }

        /// <summary>
        /// Вставить полученную таблицу в кеш ядра.
        /// </summary>
        /// <param name="tables">Список таблиц, полученных из добавляемой базы
        /// данных.</param>
        public override void AppendCachedTables(DataTableEx tables)
        {
            // Accepts only a table named TABLES. Name cells are undelimited in place, changing the
            // caller's table, so the cache holds names in the same undelimited form that lookups
            // use. Every row needs all three columns with string or DBNull values, or the indexer
            // or the cast throws before anything is saved.
            if (tables == null)
                return;

            if (!tables.TableName.Equals("TABLES"))
                return;

            foreach (DataRowEx row in tables.Rows)
            {
                if (!DBNull.Value.Equals(row["CATALOG_NAME"]))
                    row["CATALOG_NAME"] = UnDelimiters((String)row["CATALOG_NAME"]);
                if (!DBNull.Value.Equals(row["SCHEMA_NAME"]))
                    row["SCHEMA_NAME"] = UnDelimiters((String)row["SCHEMA_NAME"]);
                if (!DBNull.Value.Equals(row["TABLE_NAME"]))
                    row["TABLE_NAME"] = UnDelimiters((String)row["TABLE_NAME"]);
            }
            lock (Cache.SyncRoot)
                Cache.SaveTables(tables);
        }

        /// <summary>
        /// Same rules for columns, with COLUMN_NAME undelimited as well.
        /// </summary>
        public override void AppendCachedColums(DataTableEx columns)
        {
            if (columns == null)
                return;

            if (!columns.TableName.Equals("COLUMNS"))
                return;

            foreach (DataRowEx row in columns.Rows)
            {
                if (!DBNull.Value.Equals(row["CATALOG_NAME"]))
                    row["CATALOG_NAME"] = UnDelimiters((String)row["CATALOG_NAME"]);
                if (!DBNull.Value.Equals(row["SCHEMA_NAME"]))
                    row["SCHEMA_NAME"] = UnDelimiters((String)row["SCHEMA_NAME"]);
                if (!DBNull.Value.Equals(row["TABLE_NAME"]))
                    row["TABLE_NAME"] = UnDelimiters((String)row["TABLE_NAME"]);
                if (!DBNull.Value.Equals(row["COLUMN_NAME"]))
                    row["COLUMN_NAME"] = UnDelimiters((String)row["COLUMN_NAME"]);
            }

            lock (Cache.SyncRoot)
                Cache.SaveColumns(columns);
        }

        /// <summary>
        /// Procedures and their parameters are saved as given, without undelimiting any cell.
        /// </summary>
        public override void AppendCachedProcedures(DataTableEx procedures)
        {
            if (procedures == null)
                return;

            if (!procedures.TableName.Equals("PROCEDURES"))
                return;

            lock (Cache.SyncRoot)
                Cache.SaveProcedures(procedures);
        }

        public override void AppendCachedProcedureParameters(DataTableEx procedureParameters)
        {
            if (procedureParameters == null)
                return;

            if (!procedureParameters.TableName.Equals("PROCEDURE_PARAMETERS"))
                return;

            lock (Cache.SyncRoot)
                Cache.SaveProcedureParameters(procedureParameters);
        }

        /// <summary>
        /// Table events follow the TABLES pattern: three name columns are undelimited in place and
        /// the table is then saved.
        /// </summary>
        public override void AppendCachedTableEvents(DataTableEx tableEvents)
        {
            if (tableEvents == null)
                return;

            if (!tableEvents.TableName.Equals("TABLE_EVENTS"))
                return;

            foreach (DataRowEx row in tableEvents.Rows)
            {
                if (!DBNull.Value.Equals(row["CATALOG_NAME"]))
                    row["CATALOG_NAME"] = UnDelimiters((String)row["CATALOG_NAME"]);
                if (!DBNull.Value.Equals(row["SCHEMA_NAME"]))
                    row["SCHEMA_NAME"] = UnDelimiters((String)row["SCHEMA_NAME"]);
                if (!DBNull.Value.Equals(row["TABLE_NAME"]))
                    row["TABLE_NAME"] = UnDelimiters((String)row["TABLE_NAME"]);
            }

            lock (Cache.SyncRoot)
                Cache.SaveTableEvents(tableEvents);
        }

        public override void AppendCachedTableActions(DataTableEx tableActions)
        {
            if (tableActions == null)
                return;

            if (!tableActions.TableName.Equals("TABLE_ACTIONS"))
                return;

            foreach (DataRowEx row in tableActions.Rows)
            {
                if (!DBNull.Value.Equals(row["CATALOG_NAME"]))
                    row["CATALOG_NAME"] = UnDelimiters((String)row["CATALOG_NAME"]);
                if (!DBNull.Value.Equals(row["SCHEMA_NAME"]))
                    row["SCHEMA_NAME"] = UnDelimiters((String)row["SCHEMA_NAME"]);
                if (!DBNull.Value.Equals(row["TABLE_NAME"]))
                    row["TABLE_NAME"] = UnDelimiters((String)row["TABLE_NAME"]);
            }

            lock (Cache.SyncRoot)
                Cache.SaveTableAction(tableActions);
        }

        public override void AppendCachedColumnEvents(DataTableEx columnEvents)
        {
            if (columnEvents == null)
                return;

            if (!columnEvents.TableName.Equals("COLUMN_EVENTS"))
                return;

            foreach (DataRowEx row in columnEvents.Rows)
            {
                if (!DBNull.Value.Equals(row["CATALOG_NAME"]))
                    row["CATALOG_NAME"] = UnDelimiters((String)row["CATALOG_NAME"]);
                if (!DBNull.Value.Equals(row["SCHEMA_NAME"]))
                    row["SCHEMA_NAME"] = UnDelimiters((String)row["SCHEMA_NAME"]);
                if (!DBNull.Value.Equals(row["TABLE_NAME"]))
                    row["TABLE_NAME"] = UnDelimiters((String)row["TABLE_NAME"]);
                if (!DBNull.Value.Equals(row["COLUMN_NAME"]))
                    row["COLUMN_NAME"] = UnDelimiters((String)row["COLUMN_NAME"]);
            }

            lock (Cache.SyncRoot)
                Cache.SaveColumnsEvents(columnEvents);
        }

        /// <summary>
        /// Four name columns are undelimited, matching the four lookup names that GetColumnActions
        /// undelimits.
        /// </summary>
        public override void AppendCachedColumnActions(DataTableEx columnActions)
        {
            if (columnActions == null)
                return;

            if (!columnActions.TableName.Equals("COLUMN_ACTIONS"))
                return;

            foreach (DataRowEx row in columnActions.Rows)
            {
                if (!DBNull.Value.Equals(row["CATALOG_NAME"]))
                    row["CATALOG_NAME"] = UnDelimiters((String)row["CATALOG_NAME"]);
                if (!DBNull.Value.Equals(row["SCHEMA_NAME"]))
                    row["SCHEMA_NAME"] = UnDelimiters((String)row["SCHEMA_NAME"]);
                if (!DBNull.Value.Equals(row["TABLE_NAME"]))
                    row["TABLE_NAME"] = UnDelimiters((String)row["TABLE_NAME"]);
                if (!DBNull.Value.Equals(row["COLUMN_NAME"]))
                    row["COLUMN_NAME"] = UnDelimiters((String)row["COLUMN_NAME"]);
            }

            lock (Cache.SyncRoot)
                Cache.SaveColumnsAction(columnActions);
        }

        /// <summary>
        /// Only the FK_ name columns are undelimited; any other columns are stored as given.
        /// </summary>
        public override void AppendCachedForeignKeys(DataTableEx foreignKeys)
        {
            if (foreignKeys == null)
                return;

            if (!foreignKeys.TableName.Equals("FOREIGN_KEYS"))
                return;

            foreach (DataRowEx row in foreignKeys.Rows)
            {
                if (!DBNull.Value.Equals(row["FK_TABLE_CATALOG"]))
                    row["FK_TABLE_CATALOG"] = UnDelimiters((String)row["FK_TABLE_CATALOG"]);
                if (!DBNull.Value.Equals(row["FK_TABLE_SCHEMA"]))
                    row["FK_TABLE_SCHEMA"] = UnDelimiters((String)row["FK_TABLE_SCHEMA"]);
                if (!DBNull.Value.Equals(row["FK_TABLE_NAME"]))
                    row["FK_TABLE_NAME"] = UnDelimiters((String)row["FK_TABLE_NAME"]);
                if (!DBNull.Value.Equals(row["FK_COLUMN_NAME"]))
                    row["FK_COLUMN_NAME"] = UnDelimiters((String)row["FK_COLUMN_NAME"]);
            }

            lock (Cache.SyncRoot)
                Cache.SaveForeignKeys(foreignKeys);
        }

        /// <summary>
        /// The foreignKeys parameter carries a table named PRIMARY_KEYS. Its PK_ name columns are
        /// undelimited in place before SavePrimaryKey.
        /// </summary>
        public override void AppendCachedPrimaryKeys(DataTableEx foreignKeys)
        {
            if (foreignKeys == null)
                return;

            if (!foreignKeys.TableName.Equals("PRIMARY_KEYS"))
                return;

            foreach (DataRowEx row in foreignKeys.Rows)
            {
                if (!DBNull.Value.Equals(row["PK_TABLE_CATALOG"]))
                    row["PK_TABLE_CATALOG"] = UnDelimiters((String)row["PK_TABLE_CATALOG"]);
                if (!DBNull.Value.Equals(row["PK_TABLE_SCHEMA"]))
                    row["PK_TABLE_SCHEMA"] = UnDelimiters((String)row["PK_TABLE_SCHEMA"]);
                if (!DBNull.Value.Equals(row["PK_TABLE_NAME"]))
                    row["PK_TABLE_NAME"] = UnDelimiters((String)row["PK_TABLE_NAME"]);
                if (!DBNull.Value.Equals(row["PK_COLUMN_NAME"]))
                    row["PK_COLUMN_NAME"] = UnDelimiters((String)row["PK_COLUMN_NAME"]);
            }

            lock (Cache.SyncRoot)
                Cache.SavePrimaryKey(foreignKeys);
        }

        #endregion

        #region private undocumented methods

        /// <summary>
        /// Posts the result of a worker that uses the shared operation. asyncOp is cleared only
        /// when the work was not cancelled. When cancelled, the field is either already null from
        /// CancelAsync or holds a newer operation that must stay marked busy. The post goes through
        /// the worker's own operation and ends it.
        /// </summary>
        private void AsyncCompletion(
            DataTableEx result,
            Exception exception,
            bool canceled,
            AsyncOperation asyncOp,
            SendOrPostCallback onAsyncCompleteDelegate)
        {
            if (!canceled)
            {
                this.asyncOp = null;
            }
            var e = new GetMetadataCompletedEventArgs(
                result,
                exception,
                canceled,
                asyncOp.UserSuppliedState);
            asyncOp.PostOperationCompleted(onAsyncCompleteDelegate, e);
        }

        /// <summary>
        /// Clears only the shared operation. Running catalog, schema and table workers notice
        /// through TaskCanceled, and keyed tasks are unaffected. IsBusy turns false at once, so a
        /// new async call can start while the old worker is still running.
        /// </summary>
        public override void CancelAsync()
        {
            asyncOp = null;
        }

        /// <summary>
        /// Compares references. Each operation's UserSuppliedState is its own boxed Guid, so the
        /// worker's state matches only while asyncOp is still the same operation. Example: after
        /// CancelAsync asyncOp is null, and this returns true.
        /// </summary>
        private bool TaskCanceled(object taskId)
        {
            // Warning: THIS IS NOT THREADSAFE
            return (asyncOp == null) || (asyncOp.UserSuppliedState != taskId);
        }

        /// <summary>
        /// Reports a keyed task as cancelled when its id is no longer registered to this operation.
        /// </summary>
        private bool KeyedTaskCanceled(AsyncOperation operation)
        {
            // The HybridDictionary indexer returns null for a missing id. An id that was removed,
            // or that now belongs to another operation, therefore makes this return true. The
            // comparison is by reference.
            lock (userStateToLifetime.SyncRoot)
                return userStateToLifetime[operation.UserSuppliedState] != operation;
        }

        #endregion
    }
}
