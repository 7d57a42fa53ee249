/*
 * Answers a primary-key lookup from the cache by walking root, catalog, schema and table down to
 * key nodes. At each level the matching entry of requestPath narrows the walk, and a null entry
 * means every item. Each Full key node reached adds one row to data, with its catalog, schema and
 * table columns taken from the visit path. Status starts as Ok and is overwritten with NoRecord
 * when a level cannot prove its list complete, or with NoData when a key lacks details. The last
 * such assignment is what the caller sees.
 */
namespace ELRINEX.Cache
{
	/// <summary>
	/// Collects cached primary key rows, as CacheRequestGetForeignKeys does for foreign keys.
	/// </summary>
	internal class CacheRequestGetPrimaryKeys : CacheRequest
	{
		#region Private fields
		private ElrinexCache parent;
		private DataTableEx data;
		private RequestStatus status;
		/// <summary>
		/// Filter values by index: 0 catalog, 1 schema, 2 table, 3 key name; Path returns this
		/// array itself, so the caller fills it before the walk starts at the root.
		/// </summary>
		private string[] requestPath = new string[4];
		#endregion

		#region Constructors
		public CacheRequestGetPrimaryKeys(ElrinexCache cache)
		{
			// Starts as an empty table shaped by the primary-key template; rows accumulate across
			// every visited key.
			data = DataTablesTemplates.CreatePrimaryKeys();
			parent = cache;
		}
		#endregion

		#region CacheRequest overrides
		public override ElrinexCache Parent
		{
			get { return parent; }
		}

		public override string[] Path
		{
			get { return requestPath; }
		}

		public override DataTableEx Data
		{
			get { return data; }
			set { data = value; }
		}

		public override RequestStatus Status
		{
			get { return status; }
		}

		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			if (nodeCatalog == null)
				return;
			if (data == null)
				return;
			
			// A null schema means every schema, which can only be answered when the catalog holds
			// all its keys; otherwise the result would be partial, so NoRecord ends the walk.
			string schema = requestPath[1];
			if (schema == null)
			{
				if (nodeCatalog.AllPrimaryKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				foreach (CacheNode child in nodeCatalog.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			if (nodeCatalog.DictionarySchemes.ContainsKey(schema))
			{
				nodeCatalog.DictionarySchemes[schema].AcceptRequest(this, path);
				return;
			}

			// The named schema is not cached: with AllPrimaryKeys true that means it has no keys
			// and the empty result stays Ok, otherwise the cache cannot tell and reports NoRecord.
			if (nodeCatalog.AllPrimaryKeys == false)
				status = RequestStatus.NoRecord;
		}

		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
		{
			if (nodePrimaryKey == null)
				return;
			if (data == null)
				return;
			// A known but incomplete key gives NoData and no row, yet keys visited later still add
			// theirs.
			if (nodePrimaryKey.Full == false)
			{
				status = RequestStatus.NoData;
				return;
			}
			DataRowEx row = data.NewRow();
			nodePrimaryKey.LoadRow(row);
			data.Rows.Add(row);

			// The visit path overrides what LoadRow put in these columns; a shorter path leaves
			// the later columns as loaded.
			if (path.Length > 0)
				row["PK_TABLE_CATALOG"] = path[0];
			if (path.Length > 1)
				row["PK_TABLE_SCHEMA"] = path[1];
			if (path.Length > 2)
				row["PK_TABLE_NAME"] = path[2]; 
		}

		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			if (nodeRoot == null)
				return;
			if (data == null)
				return;

			string catalog = requestPath[0];
			if (catalog == null)
			{
				if (nodeRoot.AllPrimaryKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				foreach (CacheNode child in nodeRoot.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			if (nodeRoot.DictionaryCatalogs.ContainsKey(catalog))
			{
				nodeRoot.DictionaryCatalogs[catalog].AcceptRequest(this, path);
				return;
			}

			if (nodeRoot.AllPrimaryKeys == false)
				status = RequestStatus.NoRecord;
		}

		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if (nodeSchema == null)
				return;
			if (data == null)
				return;

			string table = requestPath[2];
			if (table == null)
			{
				if (nodeSchema.AllPrimaryKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				foreach (CacheNode child in nodeSchema.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			bool checklist = false;
			// True when, for each table kind the cache is set to show, this schema holds every
			// table of that kind; unshown kinds do not count. With only ShowTables and ShowViews
			// on, AllTables true and AllViews false give false.
			if ((nodeSchema.AllAliases || parent.ShowAliases == false)
				&& (nodeSchema.AllSynonyms || parent.ShowSynonyms == false)
				&& (nodeSchema.AllSystemTables || parent.ShowSystemTables == false)
				&& (nodeSchema.AllSystemViews || parent.ShowSystemViews == false)
				&& (nodeSchema.AllTables || parent.ShowTables == false)
				&& (nodeSchema.AllViews || parent.ShowViews == false))
				checklist = true;

			if (nodeSchema.DictionaryTable.ContainsKey(table))
			{
				nodeSchema.DictionaryTable[table].AcceptRequest(this, path);
				return;
			}

			// A missing table counts as NoRecord only if neither the key flag nor the table lists
			// prove that the table does not exist.
			if (nodeSchema.AllPrimaryKeys == false && checklist == false)
				status = RequestStatus.NoRecord;
		}

		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			if (nodeTable == null)
				return;
			if (data == null)
				return;

			// requestPath[3] filters by key name, looked up in DictionaryPrimaryKeys.
			string table = requestPath[3];
			if (table == null)
			{
				if (nodeTable.AllPrimaryKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				foreach (CacheNode child in nodeTable.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			if (nodeTable.DictionaryPrimaryKeys.ContainsKey(table))
			{
				nodeTable.DictionaryPrimaryKeys[table].AcceptRequest(this, path);
				return;
			}

			// Unlike the upper levels, a missing key name gives NoRecord even when the table's
			// AllPrimaryKeys is true.
			status = RequestStatus.NoRecord;
		}
		#endregion

		#region CacheRequest irrelevant overrides
		public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
		{ }

		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
		{ }

		public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
		{ }

		public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
		{ }

		public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
		{ }

		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
		{ }

		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
		{ }
		#endregion
	}
}
