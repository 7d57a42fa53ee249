namespace ELRINEX.Cache
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Visitor (GoF) sample for collecting the column's actions information in the cache.
    /// </summary>
    /// <remarks>
    /// All nodes visit methods must be implemented while building cache tree.
    /// </remarks>
    class CacheRequestGetColumnActions: CacheRequest
    {
        #region Fields

        private ElrinexCache parent;
        private DataTableEx data;
        /// <summary>
        /// Slots 0 to 6 hold catalog, schema, table, column, event group, event and action names; a
        /// null slot means every child at that level.
        /// </summary>
        private string[] requestPath = new string[7];
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the CacheRequestGetColumnActions class.
        /// </summary>
        public CacheRequestGetColumnActions(ElrinexCache cache)
        {
                // Constructing the data table here lets each visit method assume it exists until
                // Data is set to null.
                this.data = DataTablesTemplates.CreateColumnAction();
                this.parent = cache;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets associated cache.
        /// </summary>
        /// <remarks>
        /// Cached by constructor.
        /// </remarks>
        public override ElrinexCache Parent { get { return this.parent; } }

        /// <summary>
        /// Gets the path to table column action.
        /// </summary>
        public override string[] Path { get { return this.requestPath; } }

        /// <summary>
        /// Gets or sets  the destination data table for result.
        /// </summary>
        /// <remarks>
        /// Initialized by constructor.
        /// </remarks>
        public override DataTableEx Data
        {
            // Setting null makes every visit method return at once without collecting anything.
            set { this.data = value; }
            get { return this.data; }
        }

        /// <summary>
        /// Gets the request status.
        /// </summary>
        public override RequestStatus Status { get { return RequestStatus.Ok; } }

        #endregion

        #region Visitor implementation

        /// <summary>
        /// Executes request at the specified cache catalog node.
        /// </summary>
        /// <param name="nodeCatalog">The cache catalog node.</param>
        /// <param name="path">The path to cache catalog node.</param>
        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
                return;

            if (this.data == null)
                return;

            if (this.requestPath[1] == null)
            {
                // With no schema name all child nodes are visited, not only schemes, so other
                // child kinds are reached through their own visit methods.
                foreach (CacheNode node in nodeCatalog.Children)
                    node.AcceptRequest(this, path);
            }
            else
            {
                // An unknown name stops the walk quietly instead of reporting NoRecord.
                if (nodeCatalog.DictionarySchemes.ContainsKey(this.requestPath[1]))
                {
                    nodeCatalog.DictionarySchemes[this.requestPath[1]].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache root node.
        /// </summary>
        /// <param name="nodeRoot">The cache root node.</param>
        /// <param name="path">The path to cache root node.</param>
        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
                return;

            if (this.data == null)
                return;

            String catalog = this.requestPath[0];

            if (catalog == null)
            {
                foreach (CacheNode node in nodeRoot.Children)
                    node.AcceptRequest(this, path);
            }
            else
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(catalog))
                {
                    nodeRoot.DictionaryCatalogs[catalog].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache schema node.
        /// </summary>
        /// <param name="nodeSchema">The cache schema node.</param>
        /// <param name="path">The path to cache schema node.</param>
        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
                return;

            if (this.data == null)
                return;

            if (this.requestPath[2] == null)
            {
                foreach (CacheNode node in nodeSchema.Children)
                    node.AcceptRequest(this, path);
            }
            else
            {
               if (nodeSchema.DictionaryTable.ContainsKey(this.requestPath[2]))
                {
                    nodeSchema.DictionaryTable[this.requestPath[2]].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache table node.
        /// </summary>
        /// <param name="nodeTable">The cache table node.</param>
        /// <param name="path">The path to cache table node.</param>
        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null)
                return;

            if (this.data == null)
                return;

            if (this.requestPath[3] == null)
            {
                // Table level walks only columns, so actions are reached only through column event
                // groups.
                foreach (KeyValuePair<string, CacheNode> node in nodeTable.DictionaryColumns)
                    node.Value.AcceptRequest(this, path);
            }
            else
            {
                if (nodeTable.DictionaryColumns.ContainsKey(this.requestPath[3]))
                {
                    nodeTable.DictionaryColumns[this.requestPath[3]].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache table event node.
        /// </summary>
        /// <param name="nodeTableEvent">The cache table event node.</param>
        /// <param name="path">The path to cache table event node.</param>
        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
            if (nodeTableEvent == null)
                return;

            if (this.data == null)
                return;

            if (this.requestPath[6] == null)
            {
                foreach (CacheNode node in nodeTableEvent.Children)
                        node.AcceptRequest(this, path);
            }
            else
            {
                if (nodeTableEvent.DictionaryActions.ContainsKey(this.requestPath[6]))
                {
                    nodeTableEvent.DictionaryActions[this.requestPath[6]].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache table action node.
        /// </summary>
        /// <param name="nodeTableAction">The cache table action node.</param>
        /// <param name="path">The path to cache table action node.</param>
        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
            if (nodeTableAction == null)
                return;

            if (this.data == null)
                return;

            // The node fills the row before it is added, and the path columns are written
            // afterwards, so they override whatever LoadRow set for them.
            DataRowEx newRow = this.data.NewRow();
            nodeTableAction.LoadRow(newRow);
            this.data.Rows.Add(newRow);

            // Each path level is written only when present, so a shorter path leaves the deeper
            // name columns at the values from LoadRow.
            if (path.Length > 0)
                newRow["CATALOG_NAME"] = path[0];
            if (path.Length > 1)
                newRow["SCHEMA_NAME"] = path[1];
            if (path.Length > 2)
                newRow["TABLE_NAME"] = path[2];
            if (path.Length > 3)
                newRow["COLUMN_NAME"] = path[3];
        }

        /// <summary>
        /// Executes request at the specified cache table event group node.
        /// </summary>
        /// <param name="nodeTableEventGroup">The cache table event group node.</param>
        /// <param name="path">The path to cache table event group node.</param>
        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
            if (nodeTableEventGroup == null)
                return;

            if (this.data == null)
                return;

            if (this.requestPath[5] == null)
            {
                foreach (CacheNode node in nodeTableEventGroup.Children)
                        node.AcceptRequest(this, path);
            }
            else
            {
                if (nodeTableEventGroup.DictionaryEvents.ContainsKey(this.requestPath[5]))
                {
                        nodeTableEventGroup.DictionaryEvents[this.requestPath[5]].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache table column node.
        /// </summary>
        /// <param name="nodeColumn">The cache table column node.</param>
        /// <param name="path">The path to cache table column node.</param>
        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        {
            if (nodeColumn == null)
                return;

            if (this.data == null)
                return;

            if (this.requestPath[4] == null)
            {
                foreach (KeyValuePair<string, CacheNode> node in nodeColumn.DictionaryEventGroups)
                    node.Value.AcceptRequest(this, path);
            }
            else
            {
                if (nodeColumn.DictionaryEventGroups.ContainsKey(this.requestPath[4]))
                {
                    nodeColumn.DictionaryEventGroups[this.requestPath[4]].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache foreign key node.
        /// </summary>
        /// <param name="nodeForeignKey">The cache foreign key node.</param>
        /// <param name="path">The path to cache foreign key node.</param>
        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        {
        }

        /// <summary>
        /// Executes request at the specified cache primary key node.
        /// </summary>
        /// <param name="nodePrimaryKey">The cache primary key node.</param>
        /// <param name="path">The path to cache primary key node.</param>
        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        {
        }

        /// <summary>
        /// Executes request at the specified cache procedure node.
        /// </summary>
        /// <param name="nodeProcedure">The cache procedure node.</param>
        /// <param name="path">The path to cache procedure node.</param>
        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
        }

        /// <summary>
        /// Executes request at the specified cache procedure parameter node.
        /// </summary>
        /// <param name="nodeProcedureParameter">The cache procedure parameter node.</param>
        /// <param name="path">The path to cache procedure parameter node.</param>
        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
        {
        }

        #endregion
    }
}
