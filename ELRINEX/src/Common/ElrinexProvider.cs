/*
 * Defines an abstract base for database providers that implements IDbProvider. It stores
 * identifier-quoting settings, reserved words and a cache file path as plain settable properties,
 * and leaves connection handling, metadata queries, caching and events to subclasses. The only
 * code it runs itself is a set of convenience overloads for the asynchronous metadata calls. Each
 * one forwards to the matching abstract overload with a fixed string as the task identifier.
 * Subclasses therefore supply every behaviour, including when the completion events are raised.
 */
using System;
using System.Data;

namespace ELRINEX.Common
{
    public abstract class ElrinexProvider : IDbProvider
    {
        /// <summary>
        /// Starts with a fixed default set of fifteen characters. The setter replaces the whole
        /// array, so a subclass or caller can substitute its own set, or null, with no check.
        /// </summary>
        private char[] specificSymbols = new char[]{ ' ', '~', '!', '%', '^', '&', '(', ')', '-',
                                                      '{', '}', '\'', '.', '\\', '`'};

        /// <summary>
        /// The getter returns the stored array itself, not a copy, so changing an element through
        /// it also changes this provider's set.
        /// </summary>
        public char[] SpecificSymbols
        {
            get { return specificSymbols; }
            set { specificSymbols = value; }
        }
        /// <summary>
        /// Has no default and stays null until something assigns it; nothing in this class does.
        /// </summary>
        private string[] reservedWords;

        public string[] ReservedWords
        {
            get { return reservedWords; }
            set { reservedWords = value; }
        }

        /// <summary>
        /// Like every delimiter field below, starts as null and is only stored and returned here;
        /// how the values are applied is left to the subclass's Delimiters and UnDelimiters.
        /// </summary>
        private string leftDelim;

        public string LeftDelimiter
        {
            get { return leftDelim; }
            set { leftDelim = value; }
        }

        private string rightDelim;

        public string RightDelimiter
        {
            get { return rightDelim; }
            set { rightDelim = value; }
        }

        /// <summary>
        /// Kept separate from the identifier delimiters, so date literals can be wrapped
        /// differently from names.
        /// </summary>
        private string dateLeftDelim;

        public string DateLeftDelimiter
        {
            get { return dateLeftDelim; }
            set { dateLeftDelim = value; }
        }

        private string dateRightDelim;

        public string DateRightDelimiter
        {
            get { return dateRightDelim; }
            set { dateRightDelim = value; }
        }

        private string queryDelim;

        public string QueryDelimiter
        {
            get { return queryDelim; }
            set { queryDelim = value; }
        }

        /// <summary>
        /// The property exposing this field is spelled ProcedureLeftDelimeter, so callers must use
        /// that exact name.
        /// </summary>
        private string procLeftDelim;

        public string ProcedureLeftDelimeter
        {
            get { return procLeftDelim; }
            set { procLeftDelim = value; }
        }

        private string procRightDelim;

        public string ProcedureRightDelimiter
        {
            get { return procRightDelim; }
            set { procRightDelim = value; }
        }
        /// <summary>
        /// Only stored here. SaveCacheToFile and RestoreCacheFromFile take their own path argument,
        /// and nothing in this class ties them to this value.
        /// </summary>
        private string cacheXmlPath;

        public string CacheXmlPath
        {
            get { return cacheXmlPath; }
            set { cacheXmlPath = value; }
        }

        #region Abstract Members


        /// <summary>
        /// From here to the end of the class, every member is abstract except the forwarding async
        /// overloads, so a concrete provider must implement all of them.
        /// </summary>
        public abstract string Catalog
        {
            get;
            set;
        }

        public abstract bool CacheOnOpen
        {
            get;
            set;
        }
        public abstract string ConnectionString
        {
            get;
            set;
        }
        public abstract string Database
        {
            get;
        }

        public abstract string DataSource
        {
            get;
        }

        /// <summary>
        /// DatabaseType, DatabaseVersion, DbVersion and State have protected setters, so only the
        /// provider hierarchy can change them while outside callers can only read them.
        /// </summary>
        public abstract DatabaseType DatabaseType
        {
            get;
            protected set;
        }

        public abstract string DatabaseVersion
        {
            get;
            protected set; 
        }

        public abstract Version DbVersion
        {
            get;
            protected set;
        }

        public abstract bool IsBusy
        {
            get;
        }

        public abstract string Name
        {
            get;
            set;
        }

        public abstract bool OfflineMode
        {
            get;
        }

        public abstract string Schema
        {
            get;
            set;
        }

        public abstract bool ShowAliases
        {
            get;
            set;
        }

        public abstract bool ShowSynonym
        {
            get;
            set;
        }

        public abstract bool ShowSystemTables
        {
            get;
            set;
        }

        public abstract bool ShowSystemViews
        {
            get;
            set;
        }

        public abstract bool ShowTables
        {
            get;
            set;
        }

        public abstract bool ShowViews
        {
            get;
            set;
        }

        public abstract ConnectionState State
        {
            get;
            protected set;
        }

        /// <summary>
        /// Completion events for the metadata calls. Because they are abstract, each subclass
        /// supplies their storage and decides when they fire.
        /// </summary>
        public abstract event GetCatalogsCompletedEventHandler GetCatalogsCompleted;

        public abstract event GetSchemasCompletedEventHandler GetSchemasCompleted;

        public abstract event GetTablesCompletedEventHandler GetTablesCompleted;

        public abstract event GetProceduresCompletedEventHandler GetProceduresCompleted;

        public abstract event GetColumnsCompletedEventHandler GetColumnsCompleted;

        public abstract event GetProcedureParametersCompletedEventHandler GetProcedureParametersCompleted;

        public abstract event GetPrimaryKeysCompletedEventHandler GetPrimaryKeysComleted;

        public abstract event GetForeignKeysCompletedEventHandler GetForeignKeysComleted;

        public abstract event LoadMetadataCompletedEventHandler LoadMetadataCompleted;

        public abstract void CancelAsync();

        public abstract ElrinexCommand CreateCommand();

        public abstract ElrinexDataAdapter CreateDataAdapter();

        public abstract void Close();

        public abstract string Delimiters(string id);

        public abstract string UnDelimiters(string id);

        public abstract void Dispose();

        public abstract void FlushCache();

        public abstract void FlushEvents();

        public abstract void FlushQueries();

        public abstract DataTableEx GetCatalogs();

        public abstract void GetCatalogsAsync();

        public abstract DataTableEx GetColumns(string table);

        public abstract DataTableEx GetColumns(string catalog, string schema, string table);

        /// <summary>
        /// The taskId is an arbitrary object handed to the subclass along with the lookup
        /// arguments. The non-abstract overloads below fill it in for callers who pass none.
        /// </summary>
        public abstract void GetColumnsAsync(object taskId, string table);

        public abstract void GetColumnsAsync(object taskId, string catalog, string schema, string table);

        /// <summary>
        /// Forwards with the literal "GetColumnsAsync" as the task identifier. Every call made
        /// through this overload and the next therefore carries the same id, so that id cannot
        /// distinguish them.
        /// </summary>
        public void GetColumnsAsync(string table)
        {
            GetColumnsAsync("GetColumnsAsync", table);
        }

        /// <summary>
        /// Uses the same literal id as the single-table overload above, only adding catalog and
        /// schema.
        /// </summary>
        public void GetColumnsAsync(string catalog, string schema, string table)
        {
            GetColumnsAsync("GetColumnsAsync", catalog, schema, table);
        }

        public abstract DataTableEx GetColumnActions(string table, string column, string eventGroup, string eventName);
        public abstract DataTableEx GetColumnActions(string catalog, string schema, string table, string column, string eventGroup, string eventName);

        public abstract DataTableEx GetColumnEvents(string table, string column, string eventGroup);
        public abstract DataTableEx GetColumnEvents(string catalog, string schema, string table, string column, string eventGroup);

        public abstract DataTableEx GetForeignKeys(string table);

        public abstract DataTableEx GetForeignKeys(string catalog, string schema, string table);

        public abstract void GetForeignKeysAsync(object taskId, string table);

        public abstract void GetForeignKeysAsync(object taskId, string catalog, string schema, string table);

        /// <summary>
        /// Forwards with the literal "GetForeignKeysAsync" as the task identifier, shared with the
        /// three-argument overload below.
        /// </summary>
        public void GetForeignKeysAsync(string table)
        {
            GetForeignKeysAsync("GetForeignKeysAsync", table);
        }

        public void GetForeignKeysAsync(string catalog, string schema, string table)
        {
            GetForeignKeysAsync("GetForeignKeysAsync", catalog, schema, table);
        }

        public abstract DataTableEx GetPrimaryKey(string table);
        public abstract DataTableEx GetPrimaryKey(string catalog, string schema, string table);

        public abstract void GetPrimaryKeyAsync(object taskId, string table);

        public abstract void GetPrimaryKeyAsync(object taskId, string catalog, string schema, string table);

        /// <summary>
        /// Forwards with the literal "GetPrimaryKeysAsync" (plural) as the task identifier, shared
        /// with the next overload.
        /// </summary>
        public void GetPrimaryKeyAsync(string table)
        {
            GetPrimaryKeyAsync("GetPrimaryKeysAsync", table);
        }

        public void GetPrimaryKeyAsync(string catalog, string schema, string table)
        {
            GetPrimaryKeyAsync("GetPrimaryKeysAsync", catalog, schema, table);
        }

        public abstract DataTableEx GetProcedures();

        public abstract DataTableEx GetProcedures(string catalog, string schema);

        public abstract void GetProcedureAsync(object taskId);

        public abstract void GetProcedureAsync(object taskId, string catalog, string schema);

        /// <summary>
        /// Forwards with the literal "GetProcedureParametersAsync" as the task identifier. This is
        /// the same string the procedure-parameter overloads below pass, so a task id alone does
        /// not show which kind of request it came from.
        /// </summary>
        public void GetProceduresAsync()
        {
            GetProcedureAsync("GetProcedureParametersAsync");
        }

        public void GetProceduresAsync(string catalog, string schema)
        {
            GetProcedureAsync("GetProcedureParametersAsync", catalog, schema);
        }

        public abstract DataTableEx GetProcedureParameters(string procedure);

        public abstract DataTableEx GetProcedureParameters(string catalog, string schema, string procedure);

        public abstract void GetProcedureParametersAsync(object taskId, string procedure);

        public abstract void GetProcedureParametersAsync(object taskId, string catalog, string schema, string procedure);

        /// <summary>
        /// Forwards with the literal "GetProcedureParametersAsync", the same id used by both
        /// procedure-list overloads above.
        /// </summary>
        public void GetProcedureParametersAsync(string procedure)
        {
            GetProcedureParametersAsync("GetProcedureParametersAsync", procedure);
        }

        public void GetProcedureParametersAsync(string catalog, string schema, string procedure)
        {
            GetProcedureParametersAsync("GetProcedureParametersAsync", catalog, schema, procedure);
        }

        /// <summary>
        /// Schemas and tables have async variants without a taskId parameter, and therefore no
        /// forwarding overloads here.
        /// </summary>
        public abstract DataTableEx GetSchemes();

        public abstract void GetSchemesAsync();

        public abstract DataTableEx GetTables();

        public abstract DataTableEx GetTables(string catalog, string schema);

        public abstract void GetTablesAsync();

        public abstract void GetTablesAsync(string catalog, string schema);

        public abstract DataTableEx GetTableActions(string table, string eventGroup, string eventName);
        public abstract DataTableEx GetTableActions(string catalog, string schema, string table, string eventGroup, string eventName);

        public abstract DataTableEx GetTableEvents(string table, string eventGroup);
        public abstract DataTableEx GetTableEvents(string catalog, string schema, string table, string eventGroup);

        public abstract void Open();

        /// <summary>
        /// Takes a tables DataTableEx; what is reset and how is left to the subclass.
        /// </summary>
        public abstract void ResetTablesDataDictionary(DataTableEx tables);

        /// <summary>
        /// Cache persistence and the offline and online switches are abstract. The OfflineMode
        /// property is read-only here, so a subclass can only change it through its own state.
        /// </summary>
        public abstract void RestoreCacheFromFile(string pathToFile);
        
        public abstract void SwitchToOfflineMode();
        
        public abstract void SwitchToOnlineMode();

        public abstract void SaveCacheToFile(string pathToFile);
        
        /// <summary>
        /// Receives data dictionary changes as an XML string; parsing and applying it is up to the
        /// subclass.
        /// </summary>
        public abstract void SetDataDictionaryChanges(string DataDictionaryXml);


        /// <summary>
        /// Each of these methods takes one kind of metadata table to add to the provider's cache.
        /// How duplicates or conflicting rows are merged is decided by the subclass.
        /// </summary>
        public abstract void AppendCachedTables(DataTableEx tables);
        public abstract void AppendCachedColums(DataTableEx columns);
        public abstract void AppendCachedProcedures(DataTableEx procedures);
        public abstract void AppendCachedProcedureParameters(DataTableEx procedureParameters);
        public abstract void AppendCachedTableEvents(DataTableEx tableEvents);
        public abstract void AppendCachedTableActions(DataTableEx tableActions);
        public abstract void AppendCachedColumnEvents(DataTableEx columnEvents);
        public abstract void AppendCachedColumnActions(DataTableEx columnActions);
        public abstract void AppendCachedForeignKeys(DataTableEx foreignKeys);
        public abstract void AppendCachedPrimaryKeys(DataTableEx primaryKeys);

        #endregion
    }
}
