namespace ELRINEX.Cache
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Visitor (GoF) sample for collecting the schemes information in the cache.
    /// </summary>
    /// <remarks>
    /// All nodes visit methods must be implemented while building cache tree.
    /// </remarks>
    class CacheRequestGetSchemes : CacheRequest
    {
        #region Fields

        private ElrinexCache parent;
        private DataTableEx data;
        private RequestStatus status;
        /// <summary>
        /// Slot 0 is the catalog name and slot 1 the schema name; null means all.
        /// </summary>
        private string[] requestPath = new string[2];
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the CacheRequestGetSchemes class.
        /// </summary>
        /// <param name="cache">The cache instance to be associated with request.</param>
        public CacheRequestGetSchemes(ElrinexCache cache)
        {
            this.parent = cache;
            this.data = DataTablesTemplates.CreateSchemes();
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
        /// Gets the path to schema.
        /// </summary>
        public override string[] Path { get { return this.requestPath; } }

        /// <summary>
        /// Gets or sets the destination data table for result.
        /// </summary>
        /// <remarks>
        /// Initialized by constructor.
        /// </remarks>
        public override DataTableEx Data
        {
            set { this.data = value; }
            get { return this.data; }
        }

        /// <summary>
        /// Gets the request status.
        /// </summary>
        public override RequestStatus Status { get { return this.status; } }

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

            // A named schema is looked up directly whether or not the catalog holds all its
            // schemes.
            if (this.requestPath[1] != null)
            {
                if (nodeCatalog.DictionarySchemes.ContainsKey(this.requestPath[1]))
                {
                    nodeCatalog.DictionarySchemes[this.requestPath[1]].AcceptRequest(this, path);
                }
                else
                {
                    this.status = RequestStatus.NoRecord;
                }
                return;
            }

            // Listing every schema is trusted only when the catalog marks its scheme list as
            // complete; otherwise the caller gets NoRecord.
            if (nodeCatalog.AllSchemes)
            {
                foreach (CacheNode node in nodeCatalog.Children)
                    node.AcceptRequest(this, path);
            }
            else
            {
                this.status = RequestStatus.NoRecord;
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

            string catalog = this.requestPath[0];

            if (catalog == null)
            {
                // Without a catalog name the root must also hold the full scheme list before its
                // children are walked.
                if (nodeRoot.AllSchemes)
                {
                foreach (CacheNode node in nodeRoot.Children)
                    node.AcceptRequest(this, path);
            }
                else
                {
                    this.status = RequestStatus.NoRecord;
                    return;
                }
            }
            else
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(catalog))
                {
                    nodeRoot.DictionaryCatalogs[catalog].AcceptRequest(this, path);
                }
                else
                {
                    this.status = RequestStatus.NoRecord;                    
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

            // Unnamed schema nodes produce no row.
            if (nodeSchema.Name == null)
                return;

            // A schema that is not fully loaded marks the whole request NoData and adds no row.
            if (!nodeSchema.Full)
            {
                this.status = RequestStatus.NoData;
                return;
            }

            DataRowEx newRow = this.data.NewRow();
            nodeSchema.LoadRow(newRow);
            this.data.Rows.Add(newRow);
            // Only the catalog name is taken from the path; LoadRow provides the schema columns.
            if (path.Length > 0)
                newRow["CATALOG_NAME"] = path[0];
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
        /// Executes request at the specified cache table column node.
        /// </summary>
        /// <param name="column">The cache table column node.</param>
        /// <param name="path">The path to cache table column node.</param>
        public override void VisitNodeColumn(CacheNodeColumn column, string[] path)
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
        /// Executes request at the specified cache foreign key node.
        /// </summary>
        /// <param name="nodeForeignKey">The cache foreign key node.</param>
        /// <param name="path">The path to cache foreign key node.</param>
        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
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

        /// <summary>
        /// Executes request at the specified action node.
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
