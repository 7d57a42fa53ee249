/*
 * Saves schema rows from a result table into the cache tree. It works as a visitor over cache
 * nodes: AcceptRequest hands it to a node, and the matching Visit method does the work. A visit
 * that has no current row calls SaveData on that node, which loops over the rows and sends each
 * one with a non-null SCHEMA_NAME to the node. The root routes the current row to the catalog
 * named in CATALOG_NAME, creating that catalog if needed. The catalog then finds or adds the
 * schema, saves the row into it and marks it full, while visits to every other node kind do
 * nothing.
 */
using System;
using ELRINEX.DataDictionary;

namespace ELRINEX.Cache
{
	class CacheRequestSaveSchemes : CacheRequest
	{
		ElrinexCache parent;
		DataTableEx data;
		RequestStatus status;
		/// <summary>
		/// The row being routed; it is never cleared, so after SaveData finishes it still holds the
		/// last row, and a later root visit routes that row again instead of restarting the loop.
		/// </summary>
		DataRowEx currentRow;
		/// <summary>
		/// Path returns this two-element array; nothing in this class writes into it.
		/// </summary>
		string[] requestPath = new string[2];

		public CacheRequestSaveSchemes(ElrinexCache cache) {
			parent = cache;
		}

		public override ElrinexCache Parent {
			get { return parent; }
		}

		public override string[] Path {
			get { return requestPath; }
		}

		public override DataTableEx Data {
			get { return data; }
			set { data = value; }
		}

		public override RequestStatus Status {
			// Always reports Ok.
			get { return RequestStatus.Ok; }
		}

		public void SaveData(CacheNode target) {
			if (target == null)
				return;

			// Both columns are needed because the visits index each row by these names; a null
			// table or a missing column ends the call with nothing saved.
			bool hasColumns = (data != null) && data.Columns.Contains("CATALOG_NAME") && data.Columns.Contains("SCHEMA_NAME");
			if (! hasColumns)
				return;
			foreach (DataRowEx row in data.Rows) {
				// Rows with a null schema name are skipped, because the catalog visit casts that
				// value to string and uses it as a dictionary key.
				bool isOk = ! DBNull.Value.Equals(row["SCHEMA_NAME"]);
				// Set before AcceptRequest so that the visit reached through it sees this row
				// rather than the previous one.
				currentRow = row;
				if (isOk)
					target.AcceptRequest(this, null);
			} // foreach - data.Rows
		} // method SaveData


		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path) {
			if (nodeCatalog == null)
				return;
			// With no row yet, this visit is the entry point and starts the row loop on this
			// catalog.
			if (currentRow == null) {
				SaveData(nodeCatalog);
				return;
			}
			CacheNode t;
			// Find-or-add keeps one schema node per name. For example, two rows with catalog
			// "Sales" and schema "dbo" leave one "dbo" node that receives SaveRow twice.
			if (! nodeCatalog.DictionarySchemes.ContainsKey((string) currentRow["SCHEMA_NAME"]))
				t = nodeCatalog.AddNodeSchema((string) currentRow["SCHEMA_NAME"]);
			else
				t = nodeCatalog.DictionarySchemes[(string) currentRow["SCHEMA_NAME"]];
			t.SaveRow(currentRow);
			t.Full = true;
		} // method VisitNodeCatalog

		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path) {
			if (nodeRoot == null)
				return;

			if (currentRow == null) {
				SaveData(nodeRoot);
				return;
			}

			// A named catalog is looked up by name and created when absent, and the request then
			// goes on to it with the same path.
			if (! DBNull.Value.Equals(currentRow["CATALOG_NAME"])) {
				if (! nodeRoot.DictionaryCatalogs.ContainsKey((string) currentRow["CATALOG_NAME"])) {
					nodeRoot.AddNodeCatalog((string) currentRow["CATALOG_NAME"]).AcceptRequest(this, path);
				}
				else {
					nodeRoot.DictionaryCatalogs[(string) currentRow["CATALOG_NAME"]].AcceptRequest(this, path);
				}
			} // if - catalog name included in row
			else {
				// A row without a catalog name goes to the first child catalog whose Name is null;
				// one is created with AddNodeCatalog() only when no such child exists, so such
				// schemas share one unnamed catalog.
				CacheNode t = null;
				foreach (CacheNode ch in nodeRoot.Children) {
					if (ch.Name == null) {
						t = ch;
						break;
					}
				}
				if (t == null)
					nodeRoot.AddNodeCatalog().AcceptRequest(this, path);
				else
					t.AcceptRequest(this, path);
			} // if-catalog name is not included in row, schema virtual catalog
		} // method VisitNodeRoot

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
		
	} // class  CacheRequestSaveSchemes
}
