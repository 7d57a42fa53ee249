using System;
using ELRINEX.Common;
using System.IO;

namespace ELRINEX.Cache
{
    /// <summary>
    /// Request to save column events into cached schema.
    /// </summary>
    internal class CacheRequestSaveColumnEvents : CacheRequest
    {
        private ElrinexCache parent;
        private DataTableEx data;
        private DataRowEx currentRow;
        private string[] requestPath = new string[4];

        /// <summary>
        /// Request initialization.
        /// </summary>
        /// <param name="cache">Cache object.</param>
        public CacheRequestSaveColumnEvents(ElrinexCache cache) { parent = cache; }
        /// <summary>
        /// Get parent of cached ELRINEX schema.
        /// </summary>
        public override ElrinexCache Parent { get { return parent; } }
        /// <summary>
        /// Get request path.
        /// </summary>
        public override string[] Path { get { return requestPath; } }

        /// <summary>
        /// Get or set request result data.
        /// </summary>
        public override DataTableEx Data { get { return data; } set { data = value; } }
        /// <summary>
        /// Get status for this request.
        /// </summary>
        public override RequestStatus Status { get { return RequestStatus.Ok; } }

        /// <summary>
        /// Save data.
        /// </summary>
        /// <param name="target">Target cache node.</param>
        public void SaveData(CacheNode target)
        {
            // This is the entry point. Each valid row is routed down from the target node, and
            // each Visit method descends one level using the current row.
            if (target == null)
                return;
            // CATALOG_NAME and SCHEMA_NAME must exist as columns but may hold DBNull in a row.
            // Such rows are filed under the unnamed catalog or schema instead.
            bool isCorrectDataTable = data != null && 
                data.Columns.Contains("CATALOG_NAME") && 
                data.Columns.Contains("SCHEMA_NAME") && 
                data.Columns.Contains("TABLE_NAME") &&
                data.Columns.Contains("COLUMN_NAME") &&
                data.Columns.Contains("EVENT_GROUP") &&
                data.Columns.Contains("EVENT_NAME");
            if (!isCorrectDataTable)
                return;
            foreach (DataRowEx row in data.Rows)
            {
                bool isCorrectDataRow = !DBNull.Value.Equals(row["TABLE_NAME"]) &&
                    !DBNull.Value.Equals(row["COLUMN_NAME"]) &&
                    !DBNull.Value.Equals(row["EVENT_GROUP"]) &&
                    !DBNull.Value.Equals(row["EVENT_NAME"]);
                // currentRow is set even for skipped rows and is never cleared after the loop. A
                // later Visit call on this instance therefore routes that last row instead of
                // starting a new SaveData.
                currentRow = row;
                if (isCorrectDataRow)
                {
                    // The path is null because routing is driven by currentRow alone, and the path
                    // array is not consulted.
                    target.AcceptRequest(this, null);
                }
            }
        }

        #region Visit

        /// <summary>
        /// Visit catalogs.
        /// </summary>
        /// <param name="nodeCatalog">Visited catalog.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null) return;
            // A null currentRow means that no row is being routed yet, so this call begins the
            // save from this node.
            if (currentRow == null) // Simple program flow
            {
                SaveData(nodeCatalog);
                return;
            }

            // Else data row save
            if (!DBNull.Value.Equals(currentRow["SCHEMA_NAME"]))
            {
                if (nodeCatalog.DictionarySchemes.ContainsKey((String)currentRow["SCHEMA_NAME"]))
                {
                    nodeCatalog.DictionarySchemes[(String)currentRow["SCHEMA_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeCatalog.AddNodeSchema((String)currentRow["SCHEMA_NAME"]).AcceptRequest(this, path);
                }
            }
            else
            {
                // A row with no schema name is filed under the catalog's unnamed schema, so such
                // rows are kept rather than dropped.
                CacheNode node = nodeCatalog.GetNoNameSchema();
                node.AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit columns.
        /// </summary>
        /// <param name="nodeColumn">Visited column.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        {
            if (nodeColumn == null) return;
            if (currentRow == null) // Simple program flow
            {
                SaveData(nodeColumn);
                return;
            }

            // Else data row save
            if (nodeColumn.DictionaryEventGroups.ContainsKey((String)currentRow["EVENT_GROUP"]))
            {
                nodeColumn.DictionaryEventGroups[(String)currentRow["EVENT_GROUP"]].AcceptRequest(this, path);
            }
            else
            {
                nodeColumn.AddNodeEventGroup((String)currentRow["EVENT_GROUP"]).AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit root.
        /// </summary>
        /// <param name="nodeRoot">Visited root.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null) return;
            if (currentRow == null) // Simple program flow
            {
                SaveData(nodeRoot);
                return;
            }

            // Else data row save
            if (!DBNull.Value.Equals(currentRow["CATALOG_NAME"]))
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey((String)currentRow["CATALOG_NAME"]))
                {
                    nodeRoot.DictionaryCatalogs[(String)currentRow["CATALOG_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeRoot.AddNodeCatalog((String)currentRow["CATALOG_NAME"]).AcceptRequest(this, path);
                }
            }
            else
            {
                // A row with no catalog name is filed under the root's unnamed catalog.
                CacheNode node = nodeRoot.GetNoNameCatalog();
                node.AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit schemas.
        /// </summary>
        /// <param name="nodeSchema">Visited schema.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null) return;
            if (currentRow == null) // Simple program flow
            {
                SaveData(nodeSchema);
                return;
            }

            // Else data row save
            if (nodeSchema.DictionaryTable.ContainsKey((String)currentRow["TABLE_NAME"]))
            {
                nodeSchema.DictionaryTable[(String)currentRow["TABLE_NAME"]].AcceptRequest(this, path);
            }
            else
            {
                nodeSchema.AddNodeTable((String)currentRow["TABLE_NAME"]).AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit tables.
        /// </summary>
        /// <param name="nodeTable">Visited table.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null) return;
            if (currentRow == null) // Simple program flow
            {
                SaveData(nodeTable);
                return;
            }

            // Else data row save
            if (nodeTable.DictionaryColumns.ContainsKey((String)currentRow["COLUMN_NAME"]))
            {
                nodeTable.DictionaryColumns[(String)currentRow["COLUMN_NAME"]].AcceptRequest(this, path);
            }
            else
            {
                nodeTable.AddNodeColumn((String)currentRow["COLUMN_NAME"]).AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit event groups.
        /// </summary>
        /// <param name="nodeTableEventGroup">Visited event group.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
            if (nodeTableEventGroup == null) return;
            if (currentRow == null) // Simple program flow
            {
                SaveData(nodeTableEventGroup);
                return;
            }

            // Else data row save
            CacheNode node;
            // An event name that repeats within the same group reuses the existing node. Its
            // SaveRow runs again with the later row.
            if (nodeTableEventGroup.DictionaryEvents.ContainsKey((String)currentRow["EVENT_NAME"]))
            {
                node = nodeTableEventGroup.DictionaryEvents[(String)currentRow["EVENT_NAME"]];
            }
            else
            {
                node = nodeTableEventGroup.AddNodeEvent((String)currentRow["EVENT_NAME"]);
            }
            // This is the last level of the routing. The row is stored on the event node and not
            // visited any further.
            node.SaveRow(currentRow);
        }

        /// <summary>
        /// Visit foreign keys.
        /// </summary>
        /// <param name="nodeForeignKey">Visited foreign key.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) { ; }

        /// <summary>
        /// Visit primary keys.
        /// </summary>
        /// <param name="nodePrimaryKey">Visited primary key.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) { ; }

        /// <summary>
        /// Visit procedures.
        /// </summary>
        /// <param name="nodeProcedure">Visited procedure.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path) { ; }

        /// <summary>
        /// Visit procedure parameters.
        /// </summary>
        /// <param name="nodeProcedureParameter">Visited procedure parameter.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path) { ; }

        /// <summary>
        /// Visit table events.
        /// </summary>
        /// <param name="nodeTableAction">Visited table event.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path) { ; }
        /// <summary>
        /// Visit event group events.
        /// </summary>
        /// <param name="nodeTableEvent">Visited event group event.</param>
        /// <param name="path">Request path.</param>
        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path) { ; }

        #endregion
    }
}
