/*
 * Records, after a table list was stored, that the catalog/schema scope now holds every table kind
 * the cache is set to show. Flags are only ORed in, so a kind not shown leaves its flag unchanged
 * and no flag is ever cleared. A null requestPath entry marks that level and every node below it
 * down to schemas. A named entry visits just that node and marks nothing if the name is not
 * cached. VisitNodeTable is empty, so the walk ends at schemas.
 */
namespace ELRINEX.Cache
{
	/// <summary>
	/// Marks the catalog/schema path as holding every table kind the cache shows, after the
	/// tables were saved (pattern of CacheRequestMarkColumns).
	/// </summary>
	internal class CacheRequestMarkTables : CacheRequest
	{
		private ElrinexCache parent;
		/// <summary>
		/// Index 0 is the catalog name and index 1 the schema name; the caller fills the returned
		/// array before starting at the root.
		/// </summary>
		private string[] requestPath = new string[2];

		public CacheRequestMarkTables(ElrinexCache cache)
		{ parent = cache; }

		public override ElrinexCache Parent { get { return parent; } }
		public override string[] Path { get { return requestPath; } }
		public override DataTableEx Data { get { return null; } set { ; } }
		public override RequestStatus Status { get { return RequestStatus.Ok; } }

		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			if (nodeRoot == null)
				return;
			// For example, with ShowTables true and ShowViews false, AllTables becomes true and
			// AllViews keeps its value.
			if (requestPath[0] == null)
			{
				nodeRoot.AllAliases |= parent.ShowAliases;
				nodeRoot.AllSynonyms |= parent.ShowSynonyms;
				nodeRoot.AllSystemTables |= parent.ShowSystemTables;
				nodeRoot.AllSystemViews |= parent.ShowSystemViews;
				nodeRoot.AllTables |= parent.ShowTables;
				nodeRoot.AllViews |= parent.ShowViews;
				foreach (CacheNode child in nodeRoot.Children)
					child.AcceptRequest(this, path);
			}
			else if (nodeRoot.DictionaryCatalogs.ContainsKey(requestPath[0]))
				nodeRoot.DictionaryCatalogs[requestPath[0]].AcceptRequest(this, path);
		}

		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			if (nodeCatalog == null)
				return;
			// With a schema named, the catalog's own flags stay as they are, since only that
			// schema's tables were stored.
			if (requestPath[1] == null)
			{
				nodeCatalog.AllAliases |= parent.ShowAliases;
				nodeCatalog.AllSynonyms |= parent.ShowSynonyms;
				nodeCatalog.AllSystemTables |= parent.ShowSystemTables;
				nodeCatalog.AllSystemViews |= parent.ShowSystemViews;
				nodeCatalog.AllTables |= parent.ShowTables;
				nodeCatalog.AllViews |= parent.ShowViews;
				foreach (CacheNode child in nodeCatalog.Children)
					child.AcceptRequest(this, path);
			}
			else if (nodeCatalog.DictionarySchemes.ContainsKey(requestPath[1]))
				nodeCatalog.DictionarySchemes[requestPath[1]].AcceptRequest(this, path);
		}

		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if (nodeSchema == null)
				return;
			// A schema reached here is always in scope, whether it was named or reached through a
			// null filter above.
			nodeSchema.AllAliases |= parent.ShowAliases;
			nodeSchema.AllSynonyms |= parent.ShowSynonyms;
			nodeSchema.AllSystemTables |= parent.ShowSystemTables;
			nodeSchema.AllSystemViews |= parent.ShowSystemViews;
			nodeSchema.AllTables |= parent.ShowTables;
			nodeSchema.AllViews |= parent.ShowViews;
		}

		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{ }
		public override void VisitNodeColumn(CacheNodeColumn column, string[] path)
		{ }
		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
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
	}
}
