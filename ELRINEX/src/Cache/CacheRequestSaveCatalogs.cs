/*
 * Stores a catalog list in the cache. The caller sets Data, then the root visit finds or creates a
 * catalog node for each row. It hands the row over through currentRow, which VisitNodeCatalog
 * reads, so the two visits share that field and must run in that order.
 */
using System;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Visitor that copies catalog rows from Data into the cache root, creating catalog nodes as
	/// needed, and marks the root as holding all catalogs (pattern of CacheRequestSaveSchemes).
	/// </summary>
	class CacheRequestSaveCatalogs : CacheRequest
	{
		ElrinexCache parent;
		DataTableEx data;
		/// <summary>
		/// Set by VisitNodeRoot just before each catalog visit and not cleared afterwards, so it
		/// keeps the last row.
		/// </summary>
		DataRowEx currentRow;
		string[] requestPath = new string[1];

		public CacheRequestSaveCatalogs(ElrinexCache cache) {
			parent = cache;
		}

		public override ElrinexCache Parent { get { return parent; } }
		public override string[] Path { get { return requestPath; } }
		public override DataTableEx Data { get { return data; } set { data = value; } }
		public override RequestStatus Status { get { return RequestStatus.Ok; } }

		/// <summary>
		/// Each row with a non-null CATALOG_NAME becomes (or updates) a full catalog node.
		/// </summary>
		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path) {
			// Without data or a CATALOG_NAME column the walk stops before AllCatalogs is set,
			// leaving the root not marked complete.
			if (nodeRoot == null || data == null || !data.Columns.Contains("CATALOG_NAME"))
				return;
			foreach (DataRowEx row in data.Rows) {
				// Rows without a catalog name are skipped; a non-string value makes the cast below
				// throw InvalidCastException.
				if (DBNull.Value.Equals(row["CATALOG_NAME"]))
					continue;
				currentRow = row;
				string name = (string) row["CATALOG_NAME"];
				// New names go through AddNodeCatalog, so the catalog inherits the root's flags
				// and is indexed; a name repeated in data updates the same node again.
				if (! nodeRoot.DictionaryCatalogs.ContainsKey(name))
					nodeRoot.AddNodeCatalog(name).AcceptRequest(this, path);
				else
					nodeRoot.DictionaryCatalogs[name].AcceptRequest(this, path);
			}
			// Set even when data has no rows, marking the root as holding no catalogs.
			nodeRoot.AllCatalogs = true;
		}

		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path) {
			if (nodeCatalog == null || currentRow == null)
				return;
			// SaveRow copies the row into the node, and Full records that its details are now
			// cached.
			nodeCatalog.SaveRow(currentRow);
			nodeCatalog.Full = true;
		}

		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path) {
		}
		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path) {
		}
		public override void VisitNodeColumn(CacheNodeColumn column, string[] path) {
		}
		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) {
		}
		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) {
		}
		public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path) {
		}
		public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path) {
		}
		public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path) {
		}
		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path) {
		}
		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path) {
		}
	}
}
