namespace ELRINEX.Cache
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Visitor (GoF) sample for marking the cache nodes whose procedure parameters are all loaded.
    /// </summary>
    /// <remarks>
    /// All nodes visit methods must be implemented while building cache tree.
    /// </remarks>
    class CacheRequestMarkProcedureParameters : CacheRequest
    {
        #region Fields

        private ElrinexCache parent;
        /// <summary>
        /// Slot 0 is the catalog, 1 the schema, 2 the procedure and 3 the parameter name; null
        /// means all.
        /// </summary>
        private string[] requestPath = new string[4];
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the CacheRequestMarkProcedureParameters class.
        /// </summary>
        public CacheRequestMarkProcedureParameters(ElrinexCache cache)
        {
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
        /// Gets the requests path.
        /// </summary>
        public override string[] Path { get { return this.requestPath; } }

        /// <summary>
        /// Gets or sets the destination data table for result.
        /// </summary>
        /// <remarks>
        /// Always null.
        /// </remarks>
        public override DataTableEx Data
        {
            // Ignored, since this request only sets flags and collects no rows.
            set { return; }
            get { return null; }
        }

        /// <summary>
        /// Gets the status.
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

            // The flag is set only when the whole level was requested and is never cleared here,
            // because OR keeps an earlier true.
            nodeCatalog.AllProcedureParameters |= (null == this.requestPath[1]);

            if (this.requestPath[1] == null)
            {
                foreach (CacheNode node in nodeCatalog.Children)
                    node.AcceptRequest(this, path);
            }
            else
            {
                if (nodeCatalog.DictionarySchemes.ContainsKey(this.requestPath[1]))
                {
                        nodeCatalog.DictionarySchemes[this.requestPath[1]].AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// Executes request at the specified cache procedure node.
        /// </summary>
        /// <param name="nodeProcedure">The cache procedure node.</param>
        /// <param name="path">The path to cache procedure node.</param>
        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
            if (nodeProcedure == null)
                return;

            // A procedure is marked complete only when no single parameter name was requested.
            nodeProcedure.AllProcedureParameters |= (null == this.requestPath[3]);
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

            // A root is marked only for a request over every catalog.
            nodeRoot.AllProcedureParameters |= (null == this.requestPath[0]);

            if (this.requestPath[0] == null)
            {
                foreach (CacheNode node in nodeRoot.Children)
                    node.AcceptRequest(this, path);
            }
            else
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(this.requestPath[0]))
                {
                    nodeRoot.DictionaryCatalogs[this.requestPath[0]].AcceptRequest(this, path);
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

            nodeSchema.AllProcedureParameters |= (null == this.requestPath[2]);

            if (this.requestPath[2] == null)
            {
                foreach (CacheNode node in nodeSchema.Children)
                    node.AcceptRequest(this, path);
            }
            else
            {
                // A named entry is looked up among procedures only, so tables and other schema
                // children are not visited.
                if (nodeSchema.DictionaryProcedures.ContainsKey(this.requestPath[2]))
                {
                    nodeSchema.DictionaryProcedures[this.requestPath[2]].AcceptRequest(this, path);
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
        /// Executes request at the specified cache procedure parameter node.
        /// </summary>
        /// <param name="nodeProcedureParameter">The cache procedure parameter node.</param>
        /// <param name="path">The path to cache procedure parameter node.</param>
        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
        {
        }

        /// <summary>
        /// Executes request at the specified cache table node.
        /// </summary>
        /// <param name="nodeTable">The cache table node.</param>
        /// <param name="path">The path to cache table node.</param>
        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
        }

        /// <summary>
        /// Executes request at the specified cache action node.
        /// </summary>
        /// <param name="nodeTableAction">The cache action node.</param>
        /// <param name="path">The path to cache action node.</param>
        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }

        /// <summary>
        /// Executes request at the specified cache event node.
        /// </summary>
        /// <param name="nodeTableEvent">The cache event node.</param>
        /// <param name="path">The path to cache event node.</param>
        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
        }

        /// <summary>
        /// Executes request at the specified cache event group node.
        /// </summary>
        /// <param name="nodeTableEventGroup">The cache event group node.</param>
        /// <param name="path">The path to cache event group node.</param>
        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
        }

        #endregion
    }
}
