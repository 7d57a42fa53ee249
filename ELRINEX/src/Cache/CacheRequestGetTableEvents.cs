namespace ELRINEX.Cache {
	/// <summary>
	/// Class instances responsible for returning all events for the given table.
	/// </summary>
	internal class CacheRequestGetTableEvents : CacheRequest {
		/// <summary>
		/// The parent cache instance the request belongs to.
		/// </summary>
		private ElrinexCache parent;
		/// <summary>
		/// The data table instance returned in response to the request.
		/// </summary>
		private DataTableEx data;
		/// <summary>
		/// The request path.
		/// </summary>
		private string[] requestPath = new string[5];

		/// <summary>
		/// Initializes a new instance of the CacheRequestGetTableEvents class.
		/// </summary>
		/// <param name="cache">The parent cache instance the request belongs to.</param>
		public CacheRequestGetTableEvents(ElrinexCache cache) {
			// The result table is created with the events template up front so that VisitNodeEvent
			// can add rows in that schema.
			data = DataTablesTemplates.CreateTableEvents();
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
			get { return data; }
			set { data = value; }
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
			// Setting Data to null turns every visit into a no-op.
			if (data == null) {
				return;
			}
			// Path slots are catalog, schema, table, event group and event; a null slot means all
			// children at that level.
			string schemaName = requestPath[1];
			if (schemaName == null) {
				foreach (CacheNode childNode in nodeCatalog.Children) {
					childNode.AcceptRequest(this, path);
				}
			} else {
				if (nodeCatalog.DictionarySchemes.ContainsKey(schemaName)) {
					nodeCatalog.DictionarySchemes[schemaName].AcceptRequest(this, path);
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
			if (data == null) {
				return;
			}
			string catalogName = requestPath[0];
			if (catalogName == null) {
				foreach (CacheNode childNode in nodeRoot.Children) {
					childNode.AcceptRequest(this, path);
				}
			} else {
				if (nodeRoot.DictionaryCatalogs.ContainsKey(catalogName)) {
					nodeRoot.DictionaryCatalogs[catalogName].AcceptRequest(this, path);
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
			if (data == null) {
				return;
			}
			string tableName = requestPath[2];
			if (tableName == null) {
				foreach (CacheNode childNode in nodeSchema.Children) {
					childNode.AcceptRequest(this, path);
				}
			} else {
				if (nodeSchema.DictionaryTable.ContainsKey(tableName)) {
					nodeSchema.DictionaryTable[tableName].AcceptRequest(this, path);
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
			if (data == null) {
				return;
			}
			string groupName = requestPath[3];
			if (groupName == null) {
				// Event groups are reached through the table's group dictionary, not through
				// Children.
				foreach (System.Collections.Generic.KeyValuePair<string, CacheNode> groupNode in nodeTable.DictionaryEventGroups) {
					groupNode.Value.AcceptRequest(this, path);
				}
			} else {
				if (nodeTable.DictionaryEventGroups.ContainsKey(groupName)) {
					nodeTable.DictionaryEventGroups[groupName].AcceptRequest(this, path);
				}
			}
		}
		/// <summary>
		/// Visits an event node during a request processing.
		/// </summary>
		/// <param name="nodeTableEvent">The event node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path) {
			if (nodeTableEvent == null) {
				return;
			}
			if (data == null) {
				return;
			}
			DataRowEx newRow = data.NewRow();
			// LoadRow fills the event fields first, then the location columns below override or
			// add catalog, schema and table from the traversal path.
			nodeTableEvent.LoadRow(newRow);
			data.Rows.Add(newRow);
			// A shorter path leaves the missing location columns unset; for example a two-entry
			// path sets only CATALOG_NAME and SCHEMA_NAME.
			if (path.Length > 0) {
				newRow["CATALOG_NAME"] = path[0];
			}
			if (path.Length > 1) {
				newRow["SCHEMA_NAME"] = path[1];
			}
			if (path.Length > 2) {
				newRow["TABLE_NAME"] = path[2];
			}
		}
		/// <summary>
		/// Visits a group of events node during a request processing.
		/// </summary>
		/// <param name="nodeTableEventGroup">The group of events node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path) {
			if (nodeTableEventGroup == null) {
				return;
			}
			if (data == null) {
				return;
			}
			// The fifth path slot selects one event; an unknown name yields no row.
			string eventName = requestPath[4];
			if (eventName == null) {
				foreach (CacheNode childNode in nodeTableEventGroup.Children) {
					childNode.AcceptRequest(this, path);
				}
			} else {
				if (nodeTableEventGroup.DictionaryEvents.ContainsKey(eventName)) {
					nodeTableEventGroup.DictionaryEvents[eventName].AcceptRequest(this, path);
				}
			}
		}
		/// <summary>
		/// Visits a column node during a request processing.
		/// </summary>
		/// <param name="nodeColumn">The column node instance to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path) { }
		/// <summary>
		/// Visits a foreign key node during a request processing.
		/// </summary>
		/// <param name="nodeForeignKey">The foreign key node to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) { }
		/// <summary>
		/// Visits a primary key node during a request processing.
		/// </summary>
		/// <param name="nodePrimaryKey">The primary key node to visit.</param>
		/// <param name="path">The path to the visited node.</param>
		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) { }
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
	}
}
