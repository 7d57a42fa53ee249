/*
 * Fills a table of actions by walking the cache tree as a visitor. Each Visit method reads one
 * slot of requestPath as a filter for the next level down: null visits every child, and a name
 * visits only the matching child. When an action is reached, a row is loaded from it and stamped
 * with catalog, schema and table names taken from the path. Column, key and procedure nodes are
 * ignored.
 */
using System.Collections.Generic;

namespace ELRINEX.Cache
{
	internal class CacheRequestGetTableActions : CacheRequest
	{

		private ElrinexCache parent;

		private DataTableEx data;

		/// <summary>
		/// Holds one filter per level. Slot 0 selects the root's catalog, 1 a schema, 2 a table, 3
		/// an event group, 4 an event and 5 an action. Every slot starts null, which means no
		/// filter; callers fill it through Path, which returns this same array.
		/// </summary>
		private string[] requestPath = new string[6];

		public CacheRequestGetTableActions(ElrinexCache cache)
		{
			// If Data is later set to null, every Visit method returns early and nothing is
			// collected.
			data = DataTablesTemplates.CreateTableAction();
			parent = cache;
		}

		public override ElrinexCache Parent
		{
			get
			{
				return parent;
			}
		}

		public override string[] Path
		{
			get
			{
				return requestPath;
			}
		}

		public override DataTableEx Data
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}

		public override RequestStatus Status
		{
			get
			{
				// Always reports Ok, whatever the walk found.
				return RequestStatus.Ok;
			}
		}

		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{

			if (nodeCatalog == null) { return; }
			if (data == null) { return; }

			// For example, with requestPath[1] = "dbo" only DictionarySchemes["dbo"] is visited. A
			// name that is not present visits nothing.
			string catalogName = requestPath[1];

			if (catalogName == null)
			{
				// посетить всех детей
				foreach (CacheNode node in nodeCatalog.Children)
				{
					node.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeCatalog.DictionarySchemes.ContainsKey(catalogName))
				{
					nodeCatalog.DictionarySchemes[catalogName].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			if (nodeRoot == null) { return; }
			if (data == null) { return; }
			string rootName = requestPath[0];
			if (rootName == null)
			{

				// посетить всех детей
				foreach (CacheNode node in nodeRoot.Children)
				{
					node.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeRoot.DictionaryCatalogs.ContainsKey(rootName))
				{
					nodeRoot.DictionaryCatalogs[rootName].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if (nodeSchema == null) { return; }
			if (data == null) { return; }
			string schemaName = requestPath[2];
			if (schemaName == null)
			{

				// посетить всех детей
				foreach (CacheNode node in nodeSchema.Children)
				{
					node.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeSchema.DictionaryTable.ContainsKey(schemaName))
				{
					nodeSchema.DictionaryTable[schemaName].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			if (nodeTable == null) { return; }
			if (data == null) { return; }
			string tableName = requestPath[3];
			if (tableName == null)
			{
				// посетить всех детей
				foreach (KeyValuePair<string, CacheNode> valuePair in nodeTable.DictionaryEventGroups)
				{
					valuePair.Value.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeTable.DictionaryEventGroups.ContainsKey(tableName))
				{
					nodeTable.DictionaryEventGroups[tableName].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
		{
			if (nodeTableEvent == null) { return; }
			if (data == null) { return; }
			// Slot 5 selects a single action by name within the event.
			string keyName = requestPath[5];
			if (keyName == null)
			{

				// посетить всех детей
				foreach (CacheNode node in nodeTableEvent.Children)
				{
					node.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeTableEvent.DictionaryActions.ContainsKey(keyName))
				{
					nodeTableEvent.DictionaryActions[keyName].AcceptRequest(this, path);
				}
			}
		}

		public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
		{
			if (nodeTableAction == null) { return; }
			if (data == null) { return; }
			// LoadRow fills the row from the action's saved values before the location columns are
			// set, so the path values are written last.
			DataRowEx row = data.NewRow();
			nodeTableAction.LoadRow(row);
			data.Rows.Add(row);
			// For example, a path {"c","s","t","g"} sets CATALOG_NAME "c", SCHEMA_NAME "s" and
			// TABLE_NAME "t". A shorter path leaves the later columns as LoadRow left them.
			if (path.Length > 0)
			{
				row["CATALOG_NAME"] = path[0];
			}
			if (path.Length > 1)
			{
				row["SCHEMA_NAME"] = path[1];
			}
			if (path.Length > 2)
			{
				row["TABLE_NAME"] = path[2];
			}
		}

		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
		{
			if (nodeTableEventGroup == null) { return; }
			if (data == null) { return; }
			// Slot 4 selects a single event by name within the group.
			string indexName = requestPath[4];
			if (indexName == null)
			{

				// посетить всех детей
				foreach (CacheNode node in nodeTableEventGroup.Children)
				{
					node.AcceptRequest(this, path);
				}
			}
			else
			{
				if (nodeTableEventGroup.DictionaryEvents.ContainsKey(indexName))
				{
					nodeTableEventGroup.DictionaryEvents[indexName].AcceptRequest(this, path);
				}
			}
		}

		/// <summary>
		/// These node kinds contribute nothing to an action listing, so their visits do nothing.
		/// </summary>
		public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
		{
		}

		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
		{
		}

		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
		{
		}

		public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
		{
		}

		public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
		{
		}
	}
}
