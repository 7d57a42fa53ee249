/*
 * Marks cache nodes as holding complete column lists, for the scope given in Path (catalog,
 * schema, table, column, with null meaning all). Starting at the root, each level sets its
 * AllColumns flag when its own path entry is null. It then walks either every child or the one
 * named child, and the walk stops at table nodes. The request produces no data, and Status always
 * reports Ok.
 */
namespace ELRINEX.Cache
{
	/// <summary>
	/// CacheRequestMarkColumns.
	/// Перемечает записи словаря. 
	/// </summary>
	internal class CacheRequestMarkColumns : CacheRequest
	{
		#region Private Fields
		private ElrinexCache parent;
		/// <summary>
		/// Filled by the caller before the walk; this request only reads the entries and never
		/// writes them.
		/// </summary>
		private string[] requestPath = new string[4];
		#endregion

		#region Constructors
		public CacheRequestMarkColumns(ElrinexCache cache)
		{ parent = cache; }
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
			get { return null; }
			set { ;}
		}

		public override RequestStatus Status
		{
			get { return RequestStatus.Ok; }
		}

		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			if (nodeCatalog == null)
				return;
			// Using |= means a narrower request never clears a flag set earlier; with Path {"db",
			// null, null, null}, catalog db and each of its schemas and tables are marked.
			nodeCatalog.AllColumns |= (null == requestPath[1]);
			if (requestPath[1] == null)
			{
				foreach (CacheNode child in nodeCatalog.Children)
				{
					child.AcceptRequest(this, path);
				}
			}
			else
			{
				// A named schema that is not in the dictionary ends the walk, and nothing below it
				// is marked.
				if (nodeCatalog.DictionarySchemes.ContainsKey(requestPath[1]))
				{
					nodeCatalog.DictionarySchemes[requestPath[1]].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			if (nodeRoot == null)
				return;
			nodeRoot.AllColumns |= (null == requestPath[0]);
			if (requestPath[0] == null)
			{
				foreach (CacheNode child in nodeRoot.Children)
				{
					child.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeRoot.DictionaryCatalogs.ContainsKey(requestPath[0]))
				{
					nodeRoot.DictionaryCatalogs[requestPath[0]].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if (nodeSchema == null)
				return;
			nodeSchema.AllColumns |= (null == requestPath[2]);
			if (requestPath[2] == null)
			{
				foreach (CacheNode child in nodeSchema.Children)
				{
					child.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeSchema.DictionaryTable.ContainsKey(requestPath[2]))
				{
					nodeSchema.DictionaryTable[requestPath[2]].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			if (nodeTable == null)
				return;
			// A table is marked only when no single column was named, and its children are not
			// visited.
			nodeTable.AllColumns |= (null == requestPath[3]);
		}
		#endregion

		#region CacheRequest irrelevant overrides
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
		#endregion
	}
}
