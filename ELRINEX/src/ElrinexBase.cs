/*
 * Declares the library's shared vocabulary: database engines and connection kinds, OLE DB type
 * codes, enums whose numbers line up with System.Data counterparts, Elrinex type and table
 * categories, and delegates for finished metadata fetches. IDbProvider is the contract for a
 * connection object. It covers opening and closing, identifier delimiters, synchronous and
 * asynchronous metadata queries with matching Completed events, and a metadata cache that can be
 * saved, restored, flushed, appended to or taken offline. IElrinexDataReader adds result-set
 * navigation and DataTableEx filling on top of IDataRecord.
 */
using System;
using System.Data;
using System.Data.Common;

using ELRINEX;
using ELRINEX.Common;
using ELRINEX.Cache;

namespace ELRINEX
{
	/// <summary>
	/// Members carry implicit values counting from 0 (ANSI_SQL_92 is 0, VFP_DBC is 16), so
	/// inserting or reordering a member changes the number of every later one.
	/// </summary>
	public enum DatabaseType
	{
		ANSI_SQL_92,
		DB2,
		HYPERSONC_SQL,
		INFORMIX,
		INTERBASE,
		FIREBIRD,
		MS_ACCESS,
		MSQL,
		MYSQL,
		NEXUSDB,
		ORACLE,
		POSTGRESQL,
		R_BASE,
		MSSQL,
		SQLITE,
		SYBASE,
		VFP_DBC
	}
	
	/// <summary>
	/// Implicit values 0 to 2; the trailing comma after MySqlNative is legal C# and adds no member.
	/// </summary>
	public enum ConnectionType
	{
		Odbc,
		OleDb,
		MySqlNative,
	}
	
	// The DBMS defined data types
	// http://msdn2.microsoft.com/en-us/library/ms374105(VS.80).aspx
    public enum DBTYPEENUM
    {
		/// <summary>
		/// Values mix decimal and hex literals and are not in numeric order: DBTYPE_I1 = 0x10 is 16
		/// yet follows DBTYPE_BYREF, and 0x81 and 0x83 (129 and 131) surround DBTYPE_WSTR = 130.
		/// </summary>
		DBTYPE_EMPTY = 0,
		DBTYPE_NULL = 1,
		DBTYPE_I2 = 2,
		DBTYPE_I4 = 3,
		DBTYPE_R4 = 4,
		DBTYPE_R8 = 5,
		DBTYPE_CY = 6,
		DBTYPE_DATE = 7,
		DBTYPE_BSTR = 8,
		DBTYPE_IDISPATCH = 9,
		DBTYPE_ERROR = 10,
		DBTYPE_BOOL = 11,
		DBTYPE_VARIANT = 12,
		DBTYPE_IUNKNOWN = 13,
		DBTYPE_DECIMAL = 14,
		DBTYPE_UI1 = 17,
		/// <summary>
		/// DBTYPE_VECTOR, DBTYPE_ARRAY and DBTYPE_BYREF are single bits (0x1000, 0x2000, 0x4000)
		/// above every base code, so they can be OR-ed onto a base type. The enum has no Flags
		/// attribute, so a combined value such as 0x2000 | 3 prints as 8195.
		/// </summary>
		DBTYPE_ARRAY = 0x2000,
		DBTYPE_BYREF = 0x4000,
		DBTYPE_I1 = 0x10,
		DBTYPE_UI2 = 0x12,
		DBTYPE_UI4 = 0x13,
		DBTYPE_I8 = 20,
		DBTYPE_UI8 = 0x15,
		DBTYPE_GUID = 0x48,
		DBTYPE_VECTOR = 0x1000,
		DBTYPE_FILETIME = 0x40,
		DBTYPE_RESERVED = 0x8000,
		DBTYPE_BYTES = 0x80,
		DBTYPE_STR = 0x81,
		DBTYPE_WSTR = 130,
		DBTYPE_NUMERIC = 0x83,
		DBTYPE_UDT = 132,
		DBTYPE_DBDATE = 133,
		DBTYPE_DBTIME = 134,
		DBTYPE_DBTIMESTAMP = 135,
		DBTYPE_HCHAPTER = 136,
		DBTYPE_PROPVARIANT = 0x8a,
		DBTYPE_VARNUMERIC = 139,
	}
	
	/// <summary>
	/// Numbered from 1, so default(ElrinexSchemaType), which is 0, matches no member; the same
	/// holds for every enum here that starts at 1.
	/// </summary>
	public enum ElrinexSchemaType
	{
		Source = 1,
		Mapped = 2
	}

	/// <summary>
	/// Numbers match System.Data.LoadOption member for member, so an int cast between the two keeps
	/// the meaning.
	/// </summary>
	public enum ElrinexLoadOption
	{
		OverwriteChanges = 1,
		PreserveChanges = 2,
		Upsert = 3,
	}

	/// <summary>
	/// Numbers match System.Data.MissingMappingAction: Passthrough 1, Ignore 2, Error 3.
	/// </summary>
	public enum ElrinexMissingMappingAction
	{
		Passthrough = 1,
		Ignore = 2,
		Error = 3,
	}

	/// <summary>
	/// Numbers match System.Data.MissingSchemaAction, including AddWithKey = 4.
	/// </summary>
	public enum ElrinexMissingSchemaAction
	{
		Add = 1,
		Ignore = 2,
		Error = 3,
		AddWithKey = 4,
	}

	/// <summary>
	/// Same numbers as System.Data.DataRowVersion; Default is Current | Proposed, 512 | 1024 =
	/// 1536.
	/// </summary>
	public enum ElrinexDataRowVersion
	{
		Original = 256,
		Current = 512,
		Proposed = 1024,
		Default = Current | Proposed,
	}
	
	/// <summary>
	/// RecordSet = 2 is declared last but fills the gap between BigInt and Bit; the values 9, 15
	/// and 21 are unused.
	/// </summary>
	public enum ElrinexType
	{
		BigInt = 1,
		Bit = 3,
		Char = 4,
		DateTime = 5,
		Decimal = 6,
		Numeric = 7,
		Double = 8,
		Int = 10,
		NChar = 11,
		NText = 12,
		NVarChar = 13,
		Real = 14,
		SmallDateTime = 16,
		SmallInt = 17,
		Text = 18,
		Timestamp = 19,
		TinyInt = 20,
		VarChar = 22,
		Date = 23,
		Time = 24,

		RecordSet = 2,
	}

	/// <summary>
	/// Input, Output, InputOutput and ReturnValue carry the numbers of
	/// System.Data.ParameterDirection; Unknown = 0 has no counterpart there and is what
	/// default(ElrinexParameterDirection) yields.
	/// </summary>
	public enum ElrinexParameterDirection
	{
		Unknown = 0,
		Input = 1,
		Output = 2,
		InputOutput = 3,
		ReturnValue = 6,
	}
	
	/// <summary>
	/// Same values as ElrinexType, member for member; when one changes the other must match, or values
	/// passed between them no longer agree.
	/// </summary>
	public enum ElrinexProcParamTypes
	{
		BigInt = 1,
		Bit = 3,
		Char = 4,
		DateTime = 5,
		Decimal = 6,
		Numeric = 7,
		Double = 8,
		Int = 10,
		NChar = 11,
		NText = 12,
		NVarChar = 13,
		Real = 14,
		SmallDateTime = 16,
		SmallInt = 17,
		Text = 18,
		Timestamp = 19,
		TinyInt = 20,
		VarChar = 22,
		Date = 23,
		Time = 24,

		RecordSet = 2,
	}
	
	/// <summary>
	/// Starts at 1 like the other category enums, so 0 means no table type.
	/// </summary>
	public enum ElrinexTableTypes
	{
		Alias = 1,
		Synonym = 2,
		SystemTable = 3,
		SystemView = 4,
		Table = 5,
		View = 6,
		Query = 7,
	}
	
	/// <summary>
	/// Starts at 0, so an unassigned ElrinexSimpleTypes value reads as CCInteger.
	/// </summary>
	public enum ElrinexSimpleTypes
	{
		CCInteger = 0,
		CCFloat = 1,
		CCText = 2,
		CCDateTime = 3,
		CCMemo = 4,
		CCBoolean = 5,
		CCSingle = 6,
		CCDate = 7,
		CCTime = 8
	}

	/// <summary>
	/// All eight metadata delegates share one signature and GetMetadataCompletedEventArgs; they are
	/// separate types so each IDbProvider event names its own operation.
	/// </summary>
	public delegate void GetCatalogsCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	public delegate void GetSchemasCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	public delegate void GetTablesCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	public delegate void GetProceduresCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	public delegate void GetColumnsCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	public delegate void GetProcedureParametersCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	public delegate void GetPrimaryKeysCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	public delegate void GetForeignKeysCompletedEventHandler(object sender, GetMetadataCompletedEventArgs e);
	
	public interface IDbProvider
	{
		/// <summary>
		/// Get the default catalog for the connection. Set the default catalog for the connection. 
		/// You must select appropriate DataDictionary for new catalog. Throws exception if catalog does not exist.
		/// </summary>
		string Catalog { get; set; }
		
		event GetCatalogsCompletedEventHandler GetCatalogsCompleted;
		event GetSchemasCompletedEventHandler GetSchemasCompleted;
		event GetTablesCompletedEventHandler GetTablesCompleted;
		event GetProceduresCompletedEventHandler GetProceduresCompleted;
		event GetColumnsCompletedEventHandler GetColumnsCompleted;
		event GetProcedureParametersCompletedEventHandler GetProcedureParametersCompleted;
		event GetPrimaryKeysCompletedEventHandler GetPrimaryKeysComleted;
		event GetForeignKeysCompletedEventHandler GetForeignKeysComleted;
		event LoadMetadataCompletedEventHandler LoadMetadataCompleted;
		
		/// <summary>
		/// Asynchronous command cancel.
		/// </summary>
		void CancelAsync();
		
		ElrinexCommand CreateCommand();
		
		ElrinexDataAdapter CreateDataAdapter();
		
		void Close();
		
		void Dispose();
		
		bool CacheOnOpen { get; set; }
		
		string ConnectionString { get; set; }
		
		string Database { get; }
				
		string DataSource { get; }
		
		DatabaseType DatabaseType { get; }
		
		string DatabaseVersion { get; }
		
		Version DbVersion { get; }
		
		/// <summary>
		/// A boolean value to check if the connection object is still busy.
		/// </summary>
		bool IsBusy { get; }
		
		string[] ReservedWords { get; set; }
		
		char[] SpecificSymbols { get; set; }
		
		string LeftDelimiter { get; set; }
		
		string RightDelimiter { get; set; }
		
		string DateLeftDelimiter { get; set; }

		string DateRightDelimiter { get; set; }
		
		string QueryDelimiter { get; set; }
		
		string ProcedureLeftDelimeter { get; set; }
		
		string ProcedureRightDelimiter { get; set; }
		
		string Delimiters(string id);
		
		string UnDelimiters(string id);
		
		/// <summary>
		/// Clears the cache and obtains information from source
		/// </summary>
		void FlushCache();

		/// <summary>
		/// If possible, break out of current metadata fetch
		/// </summary>
		void FlushEvents();
		
		/// <summary>
		/// If possible, break out of all query executions
		/// </summary>
		void FlushQueries();
		
		DataTableEx GetCatalogs();
		
		void GetCatalogsAsync();
		
		/// <summary>
		/// Metadata queries come as a short overload with only the object name and a long one that
		/// adds catalog and schema. The Async forms return void, so no result is handed back to the
		/// caller from the call itself.
		/// </summary>
		DataTableEx GetColumns(string table);
		
		DataTableEx GetColumns(string catalog, string schema, string table);

		void GetColumnsAsync(string table);

		void GetColumnsAsync(string catalog, string schema, string table);

		void GetColumnsAsync(object taskId, string table);

		void GetColumnsAsync(object taskId, string catalog, string schema, string table);

		DataTableEx GetColumnActions(string table, string column, string eventGroup, string eventName);

		DataTableEx GetColumnActions(string catalog, string schema, string table, string column, string eventGroup, string eventName);

		DataTableEx GetColumnEvents(string table, string column, string eventGroup);

		DataTableEx GetColumnEvents(string catalog, string schema, string table, string column, string eventGroup);

		DataTableEx GetForeignKeys(string table);

		DataTableEx GetForeignKeys(string catalog, string schema, string table);

		void GetForeignKeysAsync(string table);

		void GetForeignKeysAsync(string catalog, string schema, string table);

		void GetForeignKeysAsync(object taskId, string table);

		void GetForeignKeysAsync(object taskId, string catalog, string schema, string table);

		DataTableEx GetPrimaryKey(string table);

		DataTableEx GetPrimaryKey(string catalog, string schema, string table);

		void GetPrimaryKeyAsync(string table);

		void GetPrimaryKeyAsync(string catalog, string schema, string table);

		void GetPrimaryKeyAsync(object taskId, string table);

		void GetPrimaryKeyAsync(object taskId, string catalog, string schema, string table);

		DataTableEx GetProcedures();
		
		DataTableEx GetProcedures(string catalog, string schema);
		
		void GetProceduresAsync();
		
		void GetProceduresAsync(string catalog, string schema);
		
		void GetProcedureAsync(object taskId);
		
		void GetProcedureAsync(object taskId, string catalog, string schema);

		DataTableEx GetProcedureParameters(string procedure);
		
		DataTableEx GetProcedureParameters(string catalog, string schema, string procedure);
		
		void GetProcedureParametersAsync(string procedure);
		
		void GetProcedureParametersAsync(string catalog, string schema, string procedure);

		void GetProcedureParametersAsync(object taskId, string procedure);
		
		void GetProcedureParametersAsync(object taskId, string catalog, string schema, string procedure);

		DataTableEx GetSchemes();

		void GetSchemesAsync();
		
		DataTableEx GetTables();
		
		DataTableEx GetTables(string catalog, string schema);
		
		void GetTablesAsync();
		
		void GetTablesAsync(string catalog, string schema);
		
		DataTableEx GetTableActions(string table, string eventGroup, string eventName);
		
		DataTableEx GetTableActions(string catalog, string schema, string table, 
									string eventGroup, string eventName);

		DataTableEx GetTableEvents(string table, string eventGroup);

		DataTableEx GetTableEvents(string catalog, string schema, string table, string eventGroup);

		void Open();

		void ResetTablesDataDictionary(DataTableEx tables);

		void RestoreCacheFromFile(string pathToFile);
		
		void SwitchToOfflineMode();
		
		void SwitchToOnlineMode();

		void SaveCacheToFile(string pathToFile);

		void SetDataDictionaryChanges(string DataDictionaryXml);
		
		string CacheXmlPath { get; set; }
		
		string Name { get; set; }
		
		bool OfflineMode { get; }
		
		string Schema { get; set; }
		
		bool ShowAliases { get; set; }
		
		bool ShowSynonym { get; set; }
		
		bool ShowSystemTables { get; set; }
		
		bool ShowSystemViews { get; set; }
		
		bool ShowTables { get; set; }
		
		bool ShowViews { get; set; }
		
		ConnectionState State { get; }

		/// <summary>
		/// One AppendCached method per kind of metadata query above, each taking that query's
		/// DataTableEx shape.
		/// </summary>
		void AppendCachedTables(DataTableEx tables);

		void AppendCachedColums(DataTableEx columns);

		void AppendCachedProcedures(DataTableEx procedures);

		void AppendCachedProcedureParameters(DataTableEx procedureParameters);

		void AppendCachedTableEvents(DataTableEx tableEvents);

		void AppendCachedTableActions(DataTableEx tableActions);

		void AppendCachedColumnEvents(DataTableEx columnEvents);

		void AppendCachedColumnActions(DataTableEx columnActions);

		void AppendCachedForeignKeys(DataTableEx foreignKeys);

		void AppendCachedPrimaryKeys(DataTableEx primaryKeys);
	}
	
	/// <summary>
	/// Extends IDataRecord rather than IDataReader, so it declares Close, Read, Depth, IsClosed and
	/// RecordsAffected itself, with NextResultset in place of NextResult.
	/// </summary>
	public interface IElrinexDataReader : IDisposable, IDataRecord
	{
		void Close();

		bool NextResultset();

		bool Read();

		/// <summary>
		/// FillTableSchema and the Fill overloads write into a DataTableEx supplied by the caller
		/// instead of returning a new table.
		/// </summary>
		void FillTableSchema(DataTableEx table);

		void FillTableData(DataTableEx table);

		void FillTableData(DataTableEx table, int rows);

		void FillTableDataReduced(DataTableEx table, int maxSize);

		void FillTableDataReduced(DataTableEx table, int maxSize, int rows);
		
		int Depth { get; }

		bool IsClosed { get; }

		int RecordsAffected { get; }

		bool HasRows { get; }
	}
}
