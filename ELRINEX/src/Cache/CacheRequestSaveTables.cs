using System;

namespace ELRINEX.Cache
{
    /// <summary>
    /// Implements the save tables strategy as traverse toward the
    /// tree-like structure associated to current database connection.
    /// </summary>
    internal class CacheRequestSaveTables : CacheRequest
    {
        private ElrinexCache parent;
        private DataTableEx data;
        private DataRowEx currentRow;
        /// <summary>
        /// Two path slots are enough here, because this walk stops at the schema level.
        /// </summary>
        private string[] requestPath = new string[ 2];

        /// <summary>
        /// Construct a new save tables request handler
        /// object.
        /// </summary>
        /// <param name="cache">Actual cache where data will be saved</param>
        public CacheRequestSaveTables(ElrinexCache cache)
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
        /// Save tables event's data.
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
            get { return RequestStatus.Ok; }
        }

        /// <summary>
        /// Save information from save tables event table.
        /// </summary>
        /// <param name="target">Cache node that receives the request</param>
        /// <seealso cref="DataTableEx"/>
        public void SaveData(CacheNode target)
        {
            if (target == null)
            {
                return;
            }

            // Only the three name columns are required; the other fields go to the node through
            // SaveRow.
            bool b0 =
                this.data != null &&
                this.data.Columns.Contains("CATALOG_NAME") &&
                this.data.Columns.Contains("SCHEMA_NAME") &&
                this.data.Columns.Contains("TABLE_NAME");
            if (!b0)
            {
                return;
            }
            
            bool b1;
            foreach (DataRowEx row in this.data.Rows)
            {
                // Only the table name must be non-null. A null catalog or schema goes to the
                // no-name nodes.
                b1 = !DBNull.Value.Equals(row["TABLE_NAME"]);
                this.currentRow = row;
                if (b1)
                {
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
                    nodeCatalog.DictionarySchemes[(string)this.currentRow["SCHEMA_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeCatalog.AddNodeSchema(
                        (string)this.currentRow["SCHEMA_NAME"]).AcceptRequest(this, path);
                }
                return;
            }
            CacheNode noNameSchema = nodeCatalog.GetNoNameSchema();
            noNameSchema.AcceptRequest(this, path);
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

            // The walk ends at the schema: the table node is found or created here, and
            // VisitNodeTable is never reached.
            CacheNode table;
            if (nodeSchema.DictionaryTable.ContainsKey(
                (string)this.currentRow["TABLE_NAME"]))
            {
                table = nodeSchema.DictionaryTable[(string)this.currentRow["TABLE_NAME"]];
            }
            else
            {
                table = nodeSchema.AddNodeTable(
                    (string)this.currentRow["TABLE_NAME"]);
            }
            // The row is stored, and the table is marked Full after it, for each table saved this
            // way.
            table.SaveRow(this.currentRow);
            table.Full = true;
        }

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeTable"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTable">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {}

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeColumn"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="column">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeColumn(CacheNodeColumn column, string[] path)
        {}
        
        /// <summary>
        /// Visit an object from class <see cref="CacheNodePrimaryKey"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodePrimaryKey">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        {}

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeForeignKey"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeForeignKey">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        {}

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeProcedure"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeProcedure">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {}

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeProcedureParameter"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeProcedureParameter">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeProcedureParameter(
            CacheNodeProcedureParameter nodeProcedureParameter,
            string[] path)
        {}
        
        /// <summary>
        /// Visit an object from class <see cref="CacheNodeAction"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTableAction">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {}

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeEvent"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTableEvent">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {}

        /// <summary>
        /// Visit an object from class <see cref="CacheNodeEventGroup"/>
        /// in order to update it's information.
        /// </summary>
        /// <param name="nodeTableEventGroup">Cache node response extension</param>
        /// <param name="path">Current requests path</param>
        public override void VisitNodeEventGroup(
            CacheNodeEventGroup nodeTableEventGroup,
            string[] path)
        {}
    }
}
