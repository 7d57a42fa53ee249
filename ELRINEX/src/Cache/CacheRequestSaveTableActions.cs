/*
 * Writes the rows of a table-actions DataTableEx into the cache tree, finding or creating the
 * chain catalog, schema, table, event group, event and action for each row. SaveData checks that
 * the six name columns exist. It then stores each row in currentRow and hands this request to the
 * starting node through AcceptRequest. Each Visit method reads currentRow, finds the child named
 * by the matching column or adds it, and passes the request down. VisitNodeEvent ends the chain by
 * saving the row on the action node, and a Visit call made while currentRow is still null starts
 * the whole load from that node.
 */
using System;
using System.IO;
	
namespace ELRINEX.Cache
{
	class CacheRequestSaveTableActions: CacheRequest
	{
		/// <summary>
		/// Cache that owns this request; it is only handed back through Parent.
		/// </summary>
		ElrinexCache parent;
		DataTableEx data;
		/// <summary>
		/// Row being placed in the tree; the Visit methods read it from here rather than from a
		/// parameter, so one row's descent must finish before SaveData moves it to the next row.
		/// </summary>
		DataRowEx currentRow;
		
		/// <summary>
		/// Six slots returned by Path; no method of this class fills them, and the visits forward
		/// their own path argument instead.
		/// </summary>
		string[] requestPath = new string[6];

		public CacheRequestSaveTableActions(ElrinexCache cache)
		{
			parent = cache;
		}
		
		public override ElrinexCache Parent               { get{return parent;}}
		public override string[] Path                  { get{return requestPath;}}
		public override DataTableEx Data               { get{ return data;} set{ data = value;} }
		/// <summary>
		/// Reports Ok unconditionally; SaveData returns silently on unusable input instead of
		/// signalling it.
		/// </summary>
		public override RequestStatus Status           { get{ return RequestStatus.Ok; } }
		
		public void SaveData( CacheNode target)
		{
			if(target == null)
				return;
			
			// All six name columns must exist or nothing is saved; a null Data also ends the call
			// here.
			bool isValidData =  
				data != null &&
				data.Columns.Contains("CATALOG_NAME") &&
				data.Columns.Contains("SCHEMA_NAME") &&
				data.Columns.Contains("TABLE_NAME") &&
				data.Columns.Contains("EVENT_GROUP") &&
				data.Columns.Contains("EVENT_NAME") &&
				data.Columns.Contains("ACTION_NAME");
			if(!isValidData)
				return;
			
			bool condition;
			foreach(DataRowEx row in data.Rows)
			{
				// Table, event group, event and action must be non-null because every level below
				// the schema casts them to string as a dictionary key; catalog and schema may be
				// DBNull and fall back to no-name nodes. Example: CATALOG_NAME DBNull, SCHEMA_NAME
				// 'dbo', TABLE_NAME 'T1', EVENT_GROUP 'G', EVENT_NAME 'E', ACTION_NAME 'A' passes
				// and is stored under the no-name catalog.
				condition = !DBNull.Value.Equals(row["TABLE_NAME"]) &&
					!DBNull.Value.Equals(row["EVENT_GROUP"]) &&
					!DBNull.Value.Equals(row["EVENT_NAME"]) &&
					!DBNull.Value.Equals(row["ACTION_NAME"]);
				
				// Must be set before AcceptRequest, since the visit methods take the row from this
				// field.
				currentRow = row;
				// The path starts as null; the visits below forward whatever path they receive.
				if(condition) target.AcceptRequest(this, null);
			}
		}
		
		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			if(nodeCatalog == null)
				return;
			// A null currentRow means no row is being placed yet, so this visit starts a full load
			// from this catalog node.
			if (currentRow == null)
			{
				SaveData(nodeCatalog);
				return;
			}
			
			// Schema named in the row: reuse the existing child or add one, then continue down
			// with the same request.
			if(!DBNull.Value.Equals(currentRow["SCHEMA_NAME"]))
			{
				if( nodeCatalog.DictionarySchemes.ContainsKey((string)currentRow["SCHEMA_NAME"]) )
					nodeCatalog.DictionarySchemes[(string)currentRow["SCHEMA_NAME"]].AcceptRequest(this, path);
				else
					nodeCatalog.AddNodeSchema((string)currentRow["SCHEMA_NAME"]).AcceptRequest(this, path);
			}
			else
			{
				// Rows without a schema are gathered under the catalog's no-name schema node.
				CacheNode noNameSchema = nodeCatalog.GetNoNameSchema();
				noNameSchema.AcceptRequest(this, path);
			}
					
		}
		
		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			if(nodeRoot == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeRoot);
				return;
			}
			
			// Same pattern one level up: a named catalog is reused or added, and a DBNull catalog
			// goes to the no-name catalog.
			if(!DBNull.Value.Equals(currentRow["CATALOG_NAME"]))
			{
				if(nodeRoot.DictionaryCatalogs.ContainsKey((string)currentRow["CATALOG_NAME"])) 
					nodeRoot.DictionaryCatalogs[(string)currentRow["CATALOG_NAME"]].AcceptRequest(this, path);
				else
					nodeRoot.AddNodeCatalog((string)currentRow["CATALOG_NAME"]).AcceptRequest(this, path);
			}
			else
			{
				CacheNode noNameCatalog = nodeRoot.GetNoNameCatalog();
				noNameCatalog.AcceptRequest(this, path);
			}
		}
		
		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if(nodeSchema == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeSchema);
				return;
			}
			
			// TABLE_NAME is non-null here because SaveData only forwards rows that passed its
			// DBNull checks; the cast needs a string value.
			if(nodeSchema.DictionaryTable.ContainsKey((string)currentRow["TABLE_NAME"]))
				nodeSchema.DictionaryTable[(string)currentRow["TABLE_NAME"]].AcceptRequest(this, path);
			else
				nodeSchema.AddNodeTable((string)currentRow["TABLE_NAME"]).AcceptRequest(this, path);
		}
		
		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			if(nodeTable == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeTable);
				return;
			}
			
			// EVENT_GROUP selects or creates the event-group child, keyed by exact string match in
			// DictionaryEventGroups.
			if(nodeTable.DictionaryEventGroups.ContainsKey((string)currentRow["EVENT_GROUP"]))
				nodeTable.DictionaryEventGroups[(string)currentRow["EVENT_GROUP"]].AcceptRequest(this, path);
			else
				nodeTable.AddNodeEventGroup((string)currentRow["EVENT_GROUP"]).AcceptRequest(this, path);
		}
		
		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
		{
			if(nodeTableEventGroup == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeTableEventGroup);
				return;
			}
			
			if(nodeTableEventGroup.DictionaryEvents.ContainsKey((string)currentRow["EVENT_NAME"]))
				nodeTableEventGroup.DictionaryEvents[(string)currentRow["EVENT_NAME"]].AcceptRequest(this, path);
			else
				nodeTableEventGroup.AddNodeEvent((string)currentRow["EVENT_NAME"]).AcceptRequest(this, path);
		}
		
		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
		{
			if(nodeTableEvent == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeTableEvent);
				return;
			}
			
			// The action node is the leaf: the row is stored on it with SaveRow instead of being
			// passed further down, so this path never reaches VisitNodeAction.
			CacheNode eventNode;
			if(nodeTableEvent.DictionaryActions.ContainsKey((string)currentRow["ACTION_NAME"]))
				eventNode = nodeTableEvent.DictionaryActions[(string)currentRow["ACTION_NAME"]];
			else
				eventNode = nodeTableEvent.AddNodeAction((string)currentRow["ACTION_NAME"]);
			
			eventNode.SaveRow(currentRow);
		}
		
		/// <summary>
		/// Node kinds outside the catalog-to-action chain are ignored by this request.
		/// </summary>
		public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path){}
		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) { }
		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) { }
		public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path) { }
		public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path) { }
		public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path){}
	}
}
