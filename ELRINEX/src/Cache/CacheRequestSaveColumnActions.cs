using System;

namespace ELRINEX.Cache
{
    /// <summary>
    /// Implements the save column event strategy as traverse toward the
    /// tree-like structure associated to current database connection.
    /// </summary>
    internal class CacheRequestSaveColumnActions : CacheRequest
    {
        private ElrinexCache parent;
        private DataTableEx data;
        private DataRowEx currentRow;
        /// <summary>
        /// Seven path slots, one for each level walked here: root, catalog, schema, table, column,
        /// event group, event.
        /// </summary>
        private string[] requestPath = new string[ 7];

        /// <summary>
        /// Construct a new column action save request handler
        /// object.
        /// </summary>
        /// <param name="cache">Actual cache where data will be saved</param>
        public CacheRequestSaveColumnActions(ElrinexCache cache)
        {
            this.parent = cache;
        }

        /// <summary>
        /// Parent cache object this request operatic with.
        /// </summary>
        /// <seealso cref="ElrinexCache"/>
        public override ElrinexCache Parent
        {
            get { return this.parent; }
        }

        /// <summary>
        /// Current operation path. Every node from tree-like structure visit
        /// will modify the path at current level position.
        /// </summary>
        public override string[] Path
        {
            get { return this.requestPath; }
        }

        /// <summary>
        /// Save column event's data.
        /// </summary>
        public override DataTableEx Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        /// <summary>
        /// Operation request success or fail.
        /// </summary>
        public override RequestStatus Status
        {
            // Always reports Ok; skipped rows and failed saves are not reflected in the status.
            get { return RequestStatus.Ok; }
        }

        /// <summary>
        /// Save information from save column event table.
        /// </summary>
        /// <param name="target">Cache node that receives the request</param>
        /// <seealso cref="DataTableEx"/>
        public void SaveData(CacheNode target)
        {
            if (target == null)
            {
                return;
            }

            // All six columns must be present, or nothing is saved. ACTION_NAME is not part of
            // this check, but VisitNodeEvent reads it.
            bool b0 =
                this.data != null &&
                this.data.Columns.Contains("CATALOG_NAME") &&
                this.data.Columns.Contains("SCHEMA_NAME") &&
                this.data.Columns.Contains("TABLE_NAME") &&
                this.data.Columns.Contains("COLUMN_NAME") &&
                this.data.Columns.Contains("EVENT_GROUP") &&
                this.data.Columns.Contains("EVENT_NAME");
            if (!b0)
            {
                return;
            }

            bool b1;
            foreach (DataRowEx row in this.data.Rows)
            {
                // Catalog and schema may be null, and such rows go to the no-name nodes. A null
                // table, column, event group or event name skips the row.
                b1 =
                    !DBNull.Value.Equals(row["TABLE_NAME"]) &&
                    !DBNull.Value.Equals(row["COLUMN_NAME"]) &&
                    !DBNull.Value.Equals(row["EVENT_GROUP"]) &&
                    !DBNull.Value.Equals(row["EVENT_NAME"]);
                // currentRow is set before the null check, so after the loop it keeps the last row
                // even when that row was skipped. The visit methods take their key values from
                // this field.
                this.currentRow = row;
                if (b1)
                {
                    // Each row starts a new walk from the target node with a null path, going down
                    // one level per visit.
                    target.AcceptRequest(this, null);
                }
            }
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeCatalog"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeCatalog">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
            {
                return;
            }
            // A null currentRow means no save has started yet, so the visit begins the loop over
            // all rows from this node.
            if (this.currentRow == null)
            {
                SaveData(nodeCatalog);
                return;
            }
            if (!DBNull.Value.Equals(this.currentRow["SCHEMA_NAME"]))
            {
                if (nodeCatalog.DictionarySchemes.ContainsKey(
                    (string)this.currentRow["SCHEMA_NAME"]))
                {
                    // Existing child nodes are reused and missing ones are created, so repeated
                    // rows end up in the same branch.
                    nodeCatalog.DictionarySchemes[(string)this.currentRow["SCHEMA_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeCatalog.AddNodeSchema(
                        (string)this.currentRow["SCHEMA_NAME"]).AcceptRequest(this, path);
                }
                return;
            }
            // A null schema name sends the row to the catalog's no-name schema instead of skipping
            // it.
            CacheNode noNameSchema = nodeCatalog.GetNoNameSchema();
            noNameSchema.AcceptRequest(this, path);
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeColumn"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeColumn">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        {
            if (nodeColumn == null)
            {
                return;
            }
            if (this.currentRow == null)
            {
                SaveData(nodeColumn);
                return;
            }
            // The cast to string assumes a string column; a different column type throws
            // InvalidCastException here.
            if (nodeColumn.DictionaryEventGroups.ContainsKey(
                (string)this.currentRow["EVENT_GROUP"]))
            {
                nodeColumn.DictionaryEventGroups[(string)this.currentRow["EVENT_GROUP"]].AcceptRequest(this, path);
            }
            else
            {
                nodeColumn.AddNodeEventGroup(
                    (string)this.currentRow["EVENT_GROUP"]).AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeRoot"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeRoot">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
            {
                return;
            }
            if (this.currentRow == null)
            {
                SaveData(nodeRoot);
                return;
            }
            if (!DBNull.Value.Equals(this.currentRow["CATALOG_NAME"]))
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(
                    (string)this.currentRow["CATALOG_NAME"]))
                {
                    nodeRoot.DictionaryCatalogs[(string)this.currentRow["CATALOG_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeRoot.AddNodeCatalog(
                        (string)this.currentRow["CATALOG_NAME"]).AcceptRequest(this, path);
                }
                return;
            }
            // A null catalog name sends the row to the root's no-name catalog.
            CacheNode noNameCatalog = nodeRoot.GetNoNameCatalog();
            noNameCatalog.AcceptRequest(this, path);
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeSchema"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeSchema">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
            {
                return;
            }
            if (this.currentRow == null)
            {
                SaveData(nodeSchema);
                return;
            }
            if (nodeSchema.DictionaryTable.ContainsKey(
                (string)this.currentRow["TABLE_NAME"]))
            {
                nodeSchema.DictionaryTable[(string)this.currentRow["TABLE_NAME"]].AcceptRequest(this, path);
            }
            else
            {
                nodeSchema.AddNodeTable(
                    (string)this.currentRow["TABLE_NAME"]).AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeTable"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTable">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null)
            {
                return;
            }
            if (this.currentRow == null)
            {
                SaveData(nodeTable);
                return;
            }
            if (nodeTable.DictionaryColumns.ContainsKey(
                (string)this.currentRow["COLUMN_NAME"]))
            {
                nodeTable.DictionaryColumns[(string)this.currentRow["COLUMN_NAME"]].AcceptRequest(this, path);
            }
            else
            {
                nodeTable.AddNodeColumn(
                    (string)this.currentRow["COLUMN_NAME"]).AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeEventGroup"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTableEventGroup">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
            if (nodeTableEventGroup == null)
            {
                return;
            }
            if (this.currentRow == null)
            {
                SaveData(nodeTableEventGroup);
                return;
            }
            if (nodeTableEventGroup.DictionaryEvents.ContainsKey(
                (string)this.currentRow["EVENT_NAME"]))
            {
                nodeTableEventGroup.DictionaryEvents[(string)this.currentRow["EVENT_NAME"]].AcceptRequest(this, path);
            }
            else
            {
                nodeTableEventGroup.AddNodeEvent(
                    (string)this.currentRow["EVENT_NAME"]).AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeEvent"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTableEvent">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
            if (nodeTableEvent == null)
            {
                return;
            }
            if (this.currentRow == null)
            {
                SaveData(nodeTableEvent);
                return;
            }
            CacheNode action;
            // A row is skipped when the ACTION_NAME column is missing or its value is null.
            if (!this.data.Columns.Contains("ACTION_NAME") ||
                DBNull.Value.Equals(this.currentRow["ACTION_NAME"]))
            {
                return;
            }
            if (nodeTableEvent.DictionaryActions.ContainsKey(
                (string)this.currentRow["ACTION_NAME"]))
            {
                action = nodeTableEvent.DictionaryActions[(string)this.currentRow["ACTION_NAME"]];
            }
            else
            {
                action = nodeTableEvent.AddNodeAction(
                    (string)this.currentRow["ACTION_NAME"]);
            }
            // The whole source row is stored on the action node; repeated rows with the same path
            // all save to the same action.
            action.SaveRow(this.currentRow);
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeForeignKey"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeForeignKey">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        {
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodePrimaryKey"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodePrimaryKey">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        {
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeProcedure"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeProcedure">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeProcedureParameter"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeProcedureParameter">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeProcedureParameter(
            CacheNodeProcedureParameter nodeProcedureParameter,
            string[] path)
        {
        }
        
        /// <summary>
        /// Visit an object from class <see cref="CacheNodeAction"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTableAction">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }
    }
}
