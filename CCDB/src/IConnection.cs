/*
 * Declares the contract for a database connection that COM clients can call through both the
 * vtable and dispatch. Its members cover the connection string, credentials and type; opening,
 * closing and refreshing; and loading schema metadata synchronously or asynchronously. Callers
 * then read tables, procedures, catalogs and schemas through the interface. It also exposes SQL
 * helper objects, a data dictionary whose changes arrive as XML, an offline mode and field
 * delimiters, and raises events for refresh, name change and asynchronous completion.
 */
namespace CCDB
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;

    /// <summary>
    /// The DispId values are the dispatch numbers late-bound COM clients bind to, so changing one
    /// breaks those clients even when the member name stays the same.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("f4db9967-20b6-44f1-8661-74648432ba99")]
    public interface IConnection
    {
        // properties
        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        string ConnectionString { get; set; }

        [DispId(3)]
        string Password { get; set; }

        [DispId(4)]
        string UserID { get; set; }

        [DispId(5)]
        void Open();

        [DispId(6)]
        void OpenSchema([In] OpenSchemaType Type);

        [DispId(7)]
        IDefTables Tables { get; }

        /// <summary>
        /// Clears all fields of this object and releases its resourceses.
        /// </summary>
        [DispId(8)]
        void Close();

        [DispId(9)]
        DBConnectionType ConnectionType { get; set; }

        [DispId(10)]
        IDefProcedures Procedures { [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Returns the connection state
        /// 1 - the connection is closed
        /// 2 - the connection is open
        /// </summary>
        [DispId(11)]
        int State { get; }

        /// <summary>
        /// Typed as object and marshalled as IDispatch, so callers reach its members only by late
        /// binding.
        /// </summary>
        [DispId(13)]
        object DBObjects
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(114)]
        void Refresh();

        [DispId(115)]
        string Schema { get; set; }

        [DispId(116)]
        string Catalog { get; set; }

        [DispId(117)]
        int IsVeiw { get; set; }

        [DispId(118)]
        int IsSynonym { get; set; }

        [DispId(119)]
        int IsSystem { get; set; }

        [DispId(120)]
        int IsSystemView { get; set; }

        [DispId(121)]
        int IsAlias { get; set; }

        [DispId(122)]
        IDefCatalogs Catalogs
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(123)]
        IDefSchemas Schemas
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Both readable and writable, unlike Translations below, which can only be set.
        /// </summary>
        [DispId(124)]
        object ObjectModel
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            set;
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(125)]
        int UseCustom { get; set; }

        /// <summary>
        /// Set-only: callers can assign a translations object but cannot read it back through this
        /// interface.
        /// </summary>
        [DispId(126)]
        object Translations
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(127)]
        object SQLCreator
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(128)]
        ISQLParser SQLParser
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(129)]
        string Provider { get; }

        [DispId(130)]
        int RelationshipDiscovery { get; set; }

        [DispId(131)]
        void ReOpenSchema();

        [DispId(132)]
        void ReOpen();
 
        [DispId(15)]
        IDefSQL SQL
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Members without a DispId, such as this one, get dispatch numbers assigned during COM
        /// export rather than fixed ones.
        /// </summary>
        IDataDictionary ExtProps
        {
            get;
        }

        // pathToCashXml length for use with ADO must be < 258 characters
        void SetDataDictionaryChanges(XmlDocument xDoc);
        string PathToCacheXml { set; get; }
        event EventHandler ConnectionRefreshed;

        [DispId(300)]
        bool OfflineMode { get; set; }

        #region Query Methods

        /// <summary>
        /// xDoc is typed object, so COM callers pass it as a VARIANT.
        /// </summary>
        [DispId(301)]
        IDefTable GetQuery(string catalog, string schema, object xDoc);

        #endregion

        #region BackgroundWorkerEx

        /// <summary>
        /// Declared together with CancelAsync and the OpenSchemaCompleted event; IsBusy and
        /// IsInOpenState sit beside them as read-only status flags.
        /// </summary>
        [DispId(400)]
        void OpenSchemaAsync(OpenSchemaType Type);

        [DispId(401)]
        void CancelAsync();

        [DispId(402)]
        event EventHandler OpenSchemaCompleted;

        #endregion

        [DispId(403)]
        bool IsBusy { get; }

        /// <summary>
        /// String overload of SetDataDictionaryChanges. COM export gives overloads decorated names,
        /// so script callers see this one under a suffixed name.
        /// </summary>
        void SetDataDictionaryChanges(string xDoc);

        [DispId(404)]
        bool IsInOpenState { get; }

        [DispId(405)]
        void RefreshAsync();

        [DispId(450)]
        string ServerType { get; }

        /// <summary>
        /// The delimiter strings are read-only here; UseDelimiters is the only writable member in
        /// this group.
        /// </summary>
        [DispId(451)]
        string FieldLeftDelimiter { get; }

        [DispId(452)]
        string FieldRightDelimiter { get; }

        [DispId(453)]
        bool UseDelimiters { get; set; }

        event EventHandler ConnectionNameChanged;
    }
}
