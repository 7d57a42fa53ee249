namespace ELRINEX.Cache {
	/// <summary>
	/// Represents a cache request that sets flag to signal that all foreign keys have already been loaded.
	/// </summary>
	internal class CacheRequestMarkForeignKeys : CacheRequest {
		/// <summary>
		/// The parent cache instance the request belongs to.
		/// </summary>
		private ElrinexCache parent;
		/// <summary>
		/// The request path.
		/// </summary>
		private string[] requestPath = new string[4];

		/// <summary>
		/// Initializes a new instance of the CacheRequestMarkForeignKeys class.
		/// </summary>
		/// <param name="cache">The parent cache instance the request belongs to.</param>
		public CacheRequestMarkForeignKeys(ElrinexCache cache) {
			// Path entries are never written in this class, so all four start null and every level
			// below is marked and visited.
			parent = cache;
		}
		/// <summary>
		/// Gets the parent cache instance the request belongs to.
		/// </summary>
		public override ElrinexCache Parent {
			get { return parent; }
		}
		/// <summary>
		/// Gets the request path.
		/// </summary>
		public override string[] Path {
			get { return requestPath; }
		}
		/// <summary>
		/// Gets or sets the data table instance to be returned in response to the requests.
		/// </summary>
		public override DataTableEx Data {
			get { return null; }
			set { }
		}
		/// <summary>
		/// Gets the request operation status.
		/// </summary>
		public override RequestStatus Status {
			get { return RequestStatus.Ok; }
		}
		/// <summary>
		/// Visits a catalog node during a request processing.
		/// </summary>
		/// <param name="nodeCatalog">The visited catalog node instance.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path) {
			if (nodeCatalog == null) {
				return;
			}
			// The flag is only ever raised, never cleared; it is set when no schema is named,
			// meaning the whole catalog was covered.
			nodeCatalog.AllForeignKeys |= requestPath[1] == null;
			// A null schema name means every schema; a named one is visited only if it is already
			// cached, otherwise nothing happens.
			if (requestPath[1] == null) {
				foreach (CacheNode childNode in nodeCatalog.Children) {
					childNode.AcceptRequest(this, path);
				}
			} else {
				if (nodeCatalog.DictionarySchemes.ContainsKey(requestPath[1])) {
					nodeCatalog.DictionarySchemes[requestPath[1]].AcceptRequest(this, path);
				}
			}
		}
		/// <summary>
		/// Visits a root node during a request processing.
		/// </summary>
		/// <param name="nodeRoot">The visited root node instance.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path) {
			if (nodeRoot == null) {
				return;
			}
			// A null catalog name marks the root as fully loaded and descends into every catalog.
			nodeRoot.AllForeignKeys |= requestPath[0] == null;
			if (requestPath[0] == null) {
				foreach (CacheNode childNode in nodeRoot.Children) {
					childNode.AcceptRequest(this, path);
				}
			} else {
				// An unknown catalog name is skipped silently rather than created.
				if (nodeRoot.DictionaryCatalogs.ContainsKey(requestPath[0])) {
					nodeRoot.DictionaryCatalogs[requestPath[0]].AcceptRequest(this, path);
				}
			}
		}
		/// <summary>
		/// Visits a schema node during a request processing.
		/// </summary>
		/// <param name="nodeSchema">The visited schema node instance.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path) {
			if (nodeSchema == null) {
				return;
			}
			// A null table name means the schema as a whole has all its foreign keys loaded.
			nodeSchema.AllForeignKeys |= requestPath[2] == null;
			if (requestPath[2] == null) {
				foreach (CacheNode childNode in nodeSchema.Children) {
					childNode.AcceptRequest(this, path);
				}
			} else {
				if (nodeSchema.DictionaryTable.ContainsKey(requestPath[2])) {
					nodeSchema.DictionaryTable[requestPath[2]].AcceptRequest(this, path);
				}
			}
		}
		/// <summary>
		/// Visits a table node during a request processing.
		/// </summary>
		/// <param name="nodeTable">The table node to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path) {
			if (nodeTable == null) {
				return;
			}
			// Tables are the last level handled; the request stops here and does not descend to
			// key nodes.
			nodeTable.AllForeignKeys |= requestPath[3] == null;
		}
		/// <summary>
		/// Visits a column node during a request processing.
		/// </summary>
		/// <param name="column">The column node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeColumn(CacheNodeColumn column, string[] path) { }
		/// <summary>
		/// Visits a primary key node during a request processing.
		/// </summary>
		/// <param name="nodePrimaryKey">The primary key node to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) { }
		/// <summary>
		/// Visits a foreign key node during a request processing.
		/// </summary>
		/// <param name="nodeForeignKey">The foreign key node to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) { }
		/// <summary>
		/// Visits a stored procedure node during a request processing.
		/// </summary>
		/// <param name="nodeProcedure">The stored procedure node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path) { }
		/// <summary>
		/// Visits a stored procedure parameter node during a request processing.
		/// </summary>
		/// <param name="nodeProcedureParameter">The stored procedure parameter node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path) { }
		/// <summary>
		/// Visits a custom action node during a request processing.
		/// </summary>
		/// <param name="nodeTableAction">The custom action node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path) { }
		/// <summary>
		/// Visits an event node during a request processing.
		/// </summary>
		/// <param name="nodeTableEvent">The event node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path) { }
		/// <summary>
		/// Visits a group of events node during a request processing.
		/// </summary>
		/// <param name="nodeTableEventGroup">The group of events node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path) { }
	}
}
