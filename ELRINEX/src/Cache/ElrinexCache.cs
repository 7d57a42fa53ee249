/*
 * Keeps a tree of database metadata under one root node and is the single entry point to it. Each
 * public operation builds a request object for one kind of data, fills its Path slots in catalog,
 * schema, object and sub-object order, and hands it to rootRecord.AcceptRequest. Reads then copy
 * the request's Status and Data into a CacheResult. Save overloads that take a path first store
 * the table and then send a matching Mark request for that same path. Import replaces the whole
 * tree from XML, and Export writes it back out.
 */
using System;
using System.Diagnostics;
using System.Xml;
using ELRINEX.Common;

namespace ELRINEX.Cache
{
	/// <summary>
	/// The debugger shows how many top-level nodes the root currently holds.
	/// </summary>
	[DebuggerDisplay("Count = {rootRecord.Children.Count}")]
	internal class ElrinexCache
	{
		/// <summary>
		/// Display switches. No method in this class reads them, but every request is constructed
		/// with this cache instance.
		/// </summary>
		private bool _showAliases;
		private bool _showSynonym;
		private bool _showSystemTables;
		private bool _showSystemViews;
		private bool _showTables;
		private bool _showViews;
		private bool _showQuery;

		/// <summary>
		/// Root of the metadata tree. It is created once in the constructor and never replaced, so
		/// FlushAll and Import empty it in place.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
		private CacheNodeRoot rootRecord;

		public ElrinexCache()
		{
			rootRecord = new CacheNodeRoot();
		}

		public bool ShowAliases { get { return _showAliases; } set { _showAliases = value; } }

		public bool ShowSynonyms { get { return _showSynonym; } set { _showSynonym = value; } }

		public bool ShowSystemTables { get { return _showSystemTables; } set { _showSystemTables = value; } }

		public bool ShowSystemViews { get { return _showSystemViews; } set { _showSystemViews = value; } }

		public bool ShowTables { get { return _showTables; } set { _showTables = value; } }

		public bool ShowViews { get { return _showViews; } set { _showViews = value; } }

		public bool ShowQueries { get { return _showQuery; } set { _showQuery = value; } }

		/// <summary>
		/// Returns the cache itself, so code that locks on SyncRoot and code that locks on the
		/// cache instance share one lock. No member of this class takes that lock.
		/// </summary>
		public object SyncRoot
		{
			get { return this; }
		}

		/// <summary>
		/// True only while the root has no children. This holds after construction, after FlushAll,
		/// and after Import of a document with no first child.
		/// </summary>
		public bool IsEmpty
		{
			get { return rootRecord.Children.Count == 0; }
		}

		/// <summary>
		/// Sets every one of the root's All flags to false and then clears its children and catalog
		/// dictionary, so none of those flags stays set over the emptied tree.
		/// </summary>
		public void FlushAll()
		{
			rootRecord.AllAliases = false;
			rootRecord.AllCatalogs = false;
			rootRecord.AllColumns = false;
			rootRecord.AllForeignKeys = false;
			rootRecord.AllPrimaryKeys = false;
			rootRecord.AllProcedureParameters = false;
			rootRecord.AllProcedures = false;
			rootRecord.AllSchemes = false;
			rootRecord.AllSynonyms = false;
			rootRecord.AllSystemTables = false;
			rootRecord.AllSystemViews = false;
			rootRecord.AllTables = false;
			rootRecord.AllViews = false;
			rootRecord.Children.Clear();
			rootRecord.DictionaryCatalogs.Clear();
		}

		/// <summary>
		/// Sends a single request with both the column flag and the table flag set, so one
		/// AcceptRequest call handles both kinds. FlushColumnEvents and FlushTableEvents each set
		/// only one flag.
		/// </summary>
		public void FlushEvents()
		{
			CacheRequestFlushEvents request = new CacheRequestFlushEvents(this);
			request.FlushColumnEvents = true;
			request.FlushTableEvents = true;
			rootRecord.AcceptRequest(request, null);
		}

		public void FlushColumnEvents()
		{
			CacheRequestFlushEvents request = new CacheRequestFlushEvents(this);
			request.FlushColumnEvents = true;
			rootRecord.AcceptRequest(request, null);
		}

		public void FlushTableEvents()
		{
			CacheRequestFlushEvents request = new CacheRequestFlushEvents(this);
			request.FlushTableEvents = true;
			rootRecord.AcceptRequest(request, null);
		}

		/// <summary>
		/// The queries flush has no flags to set; the request type alone selects the work.
		/// </summary>
		public void FlushQueries()
		{
			CacheRequestFlushQueries request = new CacheRequestFlushQueries(this);
			rootRecord.AcceptRequest(request, null);
		}

		/// <summary>
		/// Sends one reset request per row, addressed by that row's catalog, schema and table name.
		/// Returns without doing anything when tables is null or lacks any of the three path
		/// columns.
		/// </summary>
		public void ResetTableDataDictionary(DataTableEx tables)
		{
			bool hasPathColumns = tables != null
				&& tables.Columns.Contains("CATALOG_NAME")
				&& tables.Columns.Contains("SCHEMA_NAME")
				&& tables.Columns.Contains("TABLE_NAME");
			if (!hasPathColumns) return;

			// One request object is reused for every row. Path slots 0 to 2 are overwritten before
			// each send, so no value from an earlier row carries over.
			CacheRequestResetTableDataDictionary request = new CacheRequestResetTableDataDictionary(this);
			foreach (DataRowEx row in tables.Rows)
			{
				// Each path level is taken from the row; DBNull catalog or schema values become null.
				request.Path[0] = !DBNull.Value.Equals(row["CATALOG_NAME"]) ? (string)row["CATALOG_NAME"] : null;
				request.Path[1] = !DBNull.Value.Equals(row["SCHEMA_NAME"]) ? (string)row["SCHEMA_NAME"] : null;
				// TABLE_NAME is cast without a DBNull check, so a row with a DBNull table name
				// throws InvalidCastException here.
				request.Path[2] = (string)row["TABLE_NAME"];
				rootRecord.AcceptRequest(request, null);
			}
		}

		/// <summary>
		/// Stores the catalog list. Only Path[0] is set, and it is set to null.
		/// </summary>
		public void SaveCatalog(DataTableEx dataTable)
		{
			CacheRequestSaveCatalogs request = new CacheRequestSaveCatalogs(this);
			request.Data = dataTable;
			request.Path[0] = null;
			rootRecord.AcceptRequest(request, null);
		}

		/// <summary>
		/// Stores schemes and then sends a mark request with the same two null path slots. The
		/// order is always save first, then mark.
		/// </summary>
		public void SaveSchemes(DataTableEx dataTable)
		{
			CacheRequestSaveSchemes saveRequest = new CacheRequestSaveSchemes(this);
			saveRequest.Data = dataTable;
			saveRequest.Path[0] = null;
			saveRequest.Path[1] = null;
			rootRecord.AcceptRequest(saveRequest, null);

			CacheRequestMarkSchemes markRequest = new CacheRequestMarkSchemes(this);
			markRequest.Path[0] = null;
			markRequest.Path[1] = null;
			rootRecord.AcceptRequest(markRequest, null);
		}

		public void SaveTables(DataTableEx dataTable)
		{
			CacheRequestSaveTables request = new CacheRequestSaveTables(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		/// <summary>
		/// Saves the tables the same way as the one-argument overload, then sends a mark request
		/// addressed to the given catalog and schema. Null catalog or schema values are passed
		/// through as given.
		/// </summary>
		public void SaveTables(DataTableEx dataTable, string catalog, string schema)
		{
			SaveTables(dataTable);
			CacheRequestMarkTables request = new CacheRequestMarkTables(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveColumns(DataTableEx dataTable)
		{
			CacheRequestSaveColumns request = new CacheRequestSaveColumns(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		/// <summary>
		/// Follows the same save-then-mark pattern one level deeper. The mark request is addressed
		/// to catalog, schema and table, with Path[3] set to null. The primary key, foreign key and
		/// procedure parameter overloads below do the same.
		/// </summary>
		public void SaveColumns(DataTableEx dataTable, string catalog, string schema, string table)
		{
			SaveColumns(dataTable);
			CacheRequestMarkColumns request = new CacheRequestMarkColumns(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = table;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);
		}

		public void SavePrimaryKey(DataTableEx dataTable)
		{
			CacheRequestSavePrimaryKeys request = new CacheRequestSavePrimaryKeys(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		public void SavePrimaryKey(DataTableEx dataTable, string catalog, string schema, string table)
		{
			SavePrimaryKey(dataTable);
			CacheRequestMarkPrimaryKeys request = new CacheRequestMarkPrimaryKeys(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = table;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveForeignKeys(DataTableEx dataTable)
		{
			CacheRequestSaveForeignKeys request = new CacheRequestSaveForeignKeys(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveForeignKeys(DataTableEx dataTable, string catalog, string schema, string table)
		{
			SaveForeignKeys(dataTable);
			CacheRequestMarkForeignKeys request = new CacheRequestMarkForeignKeys(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = table;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveTableEvents(DataTableEx dataTable)
		{
			CacheRequestSaveTableEvents request = new CacheRequestSaveTableEvents(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveTableAction(DataTableEx dataTable)
		{
			CacheRequestSaveTableActions request = new CacheRequestSaveTableActions(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveColumnsEvents(DataTableEx dataTable)
		{
			CacheRequestSaveColumnEvents request = new CacheRequestSaveColumnEvents(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveColumnsAction(DataTableEx dataTable)
		{
			CacheRequestSaveColumnActions request = new CacheRequestSaveColumnActions(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveProcedures(DataTableEx dataTable)
		{
			CacheRequestSaveProcedures request = new CacheRequestSaveProcedures(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		/// <summary>
		/// Procedures sit at the same depth as tables, so the mark request carries catalog and
		/// schema, with Path[2] set to null.
		/// </summary>
		public void SaveProcedures(DataTableEx dataTable, string catalog, string schema)
		{
			SaveProcedures(dataTable);
			CacheRequestMarkProcedures request = new CacheRequestMarkProcedures(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = null;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveProcedureParameters(DataTableEx dataTable)
		{
			CacheRequestSaveProcedureParameters request = new CacheRequestSaveProcedureParameters(this);
			request.Data = dataTable;
			rootRecord.AcceptRequest(request, null);
		}

		public void SaveProcedureParameters(DataTableEx dataTable, string catalog, string schema, string procedure)
		{
			SaveProcedureParameters(dataTable);
			CacheRequestMarkProcedureParameters request = new CacheRequestMarkProcedureParameters(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = procedure;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);
		}

		/// <summary>
		/// Status and Table are read from the request after AcceptRequest returns, so the result
		/// holds whatever the tree filled in during that call.
		/// </summary>
		public CacheResult GetCatalog()
		{
			CacheRequestGetCatalogs request = new CacheRequestGetCatalogs(this);
			request.Path[0] = null;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Status = request.Status;
			result.Table = request.Data;
			return result;
		}

		public CacheResult GetSchemes()
		{
			CacheRequestGetSchemes request = new CacheRequestGetSchemes(this);
			request.Path[0] = null;
			request.Path[1] = null;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Status = request.Status;
			result.Table = request.Data;
			return result;
		}

		/// <summary>
		/// When catalog or schema is non-null, a queries request is sent with the tables table just
		/// fetched, before the result is copied out. When both are null, only the tables request
		/// runs.
		/// </summary>
		public CacheResult GetTables(string catalog, string schema)
		{
			CacheRequestGetTables request = new CacheRequestGetTables(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			rootRecord.AcceptRequest(request, null);

			if (catalog != null || schema != null)
			{
				CacheRequestGetQueries queriesRequest = new CacheRequestGetQueries(this, request.Data);
				rootRecord.AcceptRequest(queriesRequest, null);
			}

			CacheResult result;
			result.Status = request.Status;
			result.Table = request.Data;
			return result;
		}

		public CacheResult GetColumns(string catalog, string schema, string tableName)
		{
			CacheRequestGetColumns request = new CacheRequestGetColumns(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = tableName;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Status = request.Status;
			result.Table = request.Data;
			return result;
		}

		public CacheResult GetPrimaryKey(string catalog, string schema, string tableName)
		{
			CacheRequestGetPrimaryKeys request = new CacheRequestGetPrimaryKeys(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = tableName;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = request.Status;
			return result;
		}

		public CacheResult GetForeignKeys(string catalog, string schema, string tableName)
		{
			CacheRequestGetForeignKeys request = new CacheRequestGetForeignKeys(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = tableName;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = request.Status;
			return result;
		}

		/// <summary>
		/// Status is always set to RequestStatus.Ok, whatever the request reports; only Table comes
		/// from the request. GetTableActions, GetColumnsEvents and GetColumnsAction do the same.
		/// </summary>
		public CacheResult GetTableEvents(string catalog, string schema, string table, string eventGroup)
		{
			CacheRequestGetTableEvents request = new CacheRequestGetTableEvents(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = table;
			request.Path[3] = eventGroup;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = RequestStatus.Ok;
			return result;
		}

		/// <summary>
		/// Uses five path slots: catalog, schema, table, event group and event name.
		/// </summary>
		public CacheResult GetTableActions(string catalog, string schema, string table, string eventGroup, string eventName)
		{
			CacheRequestGetTableActions request = new CacheRequestGetTableActions(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = table;
			request.Path[3] = eventGroup;
			request.Path[4] = eventName;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = RequestStatus.Ok;
			return result;
		}

		/// <summary>
		/// Column events are addressed one level below the table: Path[3] is the column and Path[4]
		/// is the event group.
		/// </summary>
		public CacheResult GetColumnsEvents(string catalog, string schema, string tableName, string column, string eventGroup)
		{
			CacheRequestGetColumnEvents request = new CacheRequestGetColumnEvents(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = tableName;
			request.Path[3] = column;
			request.Path[4] = eventGroup;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = RequestStatus.Ok;
			return result;
		}

		/// <summary>
		/// Uses six path slots: catalog, schema, table, column, event group and event name.
		/// </summary>
		public CacheResult GetColumnsAction(string catalog, string schema, string tableName, string column, string eventGroup, string eventName)
		{
			CacheRequestGetColumnActions request = new CacheRequestGetColumnActions(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = tableName;
			request.Path[3] = column;
			request.Path[4] = eventGroup;
			request.Path[5] = eventName;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = RequestStatus.Ok;
			return result;
		}

		/// <summary>
		/// Unlike the event and action reads, procedures and their parameters pass the request's
		/// own Status through.
		/// </summary>
		public CacheResult GetProcedures(string catalog, string schema)
		{
			CacheRequestGetProcedures request = new CacheRequestGetProcedures(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = null;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = request.Status;
			return result;
		}

		public CacheResult GetProcedureParameters(string catalog, string schema, string procedure)
		{
			CacheRequestGetProcedureParameters request = new CacheRequestGetProcedureParameters(this);
			request.Path[0] = catalog;
			request.Path[1] = schema;
			request.Path[2] = procedure;
			request.Path[3] = null;
			rootRecord.AcceptRequest(request, null);

			CacheResult result;
			result.Table = request.Data;
			result.Status = request.Status;
			return result;
		}

		/// <summary>
		/// Always flushes first. Importing a null document, or one with no first child, therefore
		/// leaves an empty cache; otherwise the tree is loaded from the document's first child
		/// node.
		/// </summary>
		public void Import(XmlDocument cacheFile)
		{
			FlushAll();
			if (cacheFile != null && cacheFile.FirstChild != null)
			{
				rootRecord.LoadFromXML(cacheFile.FirstChild);
			}
		}

		/// <summary>
		/// Writes the tree into a new XmlDocument, passing null as the first argument, and returns
		/// that document to the caller.
		/// </summary>
		public XmlDocument Export()
		{
			XmlDocument document = new XmlDocument();
			rootRecord.SaveToXML(null, document);
			return document;
		}
	}
}
