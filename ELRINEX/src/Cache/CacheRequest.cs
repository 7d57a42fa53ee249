using System;
using System.Collections.Generic;

namespace ELRINEX.Cache
{
    /// <summary>
    /// This class allows for perform different actions on cached schemas, as possibly creating/removing nodes
    /// or modifying them. This class is intended to be overridden, and the overrides will return a value describing
    /// the result of the process. The most usual value, that indicates that the process was succesful is RequestStatus.Ok
    /// Possible return values are:
    /// <list type="bullet">
    /// <item><see cref="RequestStatus.Ok"/> - The process was succesful</item>
    /// <item><see cref="RequestStatus.ItemAlreadyExist"/> - The process aborted because the schema was previously stored</item>
    /// <item><see cref="RequestStatus.ItemNotExist"/> - The process aborted because the schema was not stored. This situation
    /// usually arise when someone tries to modify it</item>
    /// </list> </summary>
    internal abstract class CacheRequest
    {
        /// <summary>
        /// This property states the cache where this action was called
        /// </summary>
        public abstract ElrinexCache Parent { get; }

        /// <summary>
        /// This property gets the path to the element that is currently being processed
        /// </summary>
        public abstract string[] Path { get; }

        /// <summary>
        /// This property gets/sets the available data for the current schema. It can be null
        /// </summary>
        public abstract DataTableEx Data { get; set; }

        /// <summary>
        /// This property gets the status of the request. Once any stage returns an error, the entire process is
        /// aborted, all pending invocations are skipped and the error is reported to the caller function.
        /// </summary>
        public abstract RequestStatus Status { get; }

        /// <summary>
        /// Performs the request on a CacheNodeCatalog 
        /// </summary>
        /// <param name="nodeCatalog">Structure containing the schema</param>
        /// <param name="path">Path to the schema. It's null on CacheNodeCatalog, but it can be used in overrides</param>
        public abstract void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeColumn 
        /// </summary>
        /// <param name="nodeColumn">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 3 (catalog,schema,table,column)</param>
        public abstract void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeForeignKey 
        /// </summary>
        /// <param name="nodeForeignKey">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 4 (catalog,schema,table,foreign_key)</param>
        public abstract void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodePrimaryKey 
        /// </summary>
        /// <param name="nodePrimaryKey">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 4 (catalog,schema,table,primary_key)</param>
        public abstract void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeProcedure 
        /// </summary>
        /// <param name="nodeProcedure">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 3 (catalog,schema,procedure)</param>
        public abstract void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeProcedureParameter 
        /// </summary>
        /// <param name="nodeProcedureParameter">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 4 (catalog,schema,procedure,parameter)</param>
        public abstract void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeRoot 
        /// </summary>
        /// <param name="nodeRoot">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 0</param>
        public abstract void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeSchema 
        /// </summary>
        /// <param name="nodeSchema">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 2 (catalog,schema)</param>
        public abstract void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeTable 
        /// </summary>
        /// <param name="nodeTable">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 3 (catalog,schema,table)</param>
        public abstract void VisitNodeTable(CacheNodeTable nodeTable, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeTableAction 
        /// </summary>
        /// <param name="nodeTableAction">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 4 (catalog,schema,table,action)</param>
        public abstract void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeTableEvent 
        /// </summary>
        /// <param name="nodeTableEvent">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 4 (catalog,schema,table,event)</param>
        public abstract void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path);

        /// <summary>
        /// Performs the request on a CacheNodeTableEventGroup 
        /// </summary>
        /// <param name="nodeTableEventGroup">Structure containing the schema</param>
        /// <param name="path">Path to the schema, starting with catalog name if provided. 
        /// Path depth should be 4 (catalog,schema,table,event_group)</param>
        public abstract void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path);
    }

    /// <summary>
    /// This request will deactivate all database entries, so the next time they are requested, all will be 
    /// downloaded again
    /// </summary>
    internal class CacheRequestMarkSchemes : CacheRequest
    {
        #region Private data

        /// <summary>
        /// Marks catalogs, or the whole root, for a full reload by setting their AllSchemes flag.
        /// </summary>
        private ElrinexCache parent;

        /// <summary>
        /// Index 0 selects a catalog and index 1 a schema. Null at a position means every entry at
        /// that level.
        /// </summary>
        private String[] requestPath = new String[2];

        #endregion Private data

        #region Constructors

        public CacheRequestMarkSchemes(ElrinexCache cache)
        {
            parent = cache;
        }

        #endregion Constructors

        #region Public properties

        public override ElrinexCache Parent
        {
            get { return parent; }
        }

        public override string[] Path
        {
            get { return requestPath; }
        }

        public override DataTableEx Data
        {
            get
            {
                return null;
            }
            set { }
        }

        public override RequestStatus Status
        {
            get { return RequestStatus.Ok; }
        }

        #endregion Public properties

        #region Public methods

        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
                return;

            // The flag is only ever set here, never cleared, so a later narrower request cannot
            // undo an earlier full mark.
            nodeCatalog.AllSchemes |= requestPath[1] == null;
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
                return;

            // The root is marked only when no catalog was named. Otherwise the request is passed
            // only to that catalog, and a catalog name that is not cached does nothing.
            nodeRoot.AllSchemes |= requestPath[0] == null;

            if (requestPath[0] != null)
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(requestPath[0]))
                    nodeRoot.DictionaryCatalogs[requestPath[0]].AcceptRequest(this, path);
            }
            else
            {
                // With no catalog given, every catalog is visited and, because requestPath[1] is
                // still null, each one is marked.
                foreach (CacheNode node in nodeRoot.Children)
                {
                    node.AcceptRequest(this, path);
                }
            }
        }

        /// <summary>
        /// The walk stops at catalog level, so lower nodes are never visited by this request.
        /// </summary>
        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
        }

        public override void VisitNodeColumn(CacheNodeColumn column, string[] path)
        {
        }

        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        {
        }

        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        {
        }

        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
        }

        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
        {
        }

        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }

        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
        }

        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
        }

        #endregion Public methods
    }

    /// <summary>
    /// This request removes all cached query tables from the schemas
    /// </summary>
    internal class CacheRequestFlushQueries : CacheRequest
    {
        #region Private data

        private ElrinexCache cache;

        #endregion Private data

        #region Constructors

        public CacheRequestFlushQueries(ElrinexCache cache)
        {
            this.cache = cache;
        }

        #endregion Constructors

        #region Public properties

        public override ElrinexCache Parent
        {
            get { return cache; }
        }

        public override string[] Path
        {
            get { return null; }
        }

        public override DataTableEx Data
        {
            get
            {
                return null;
            }
            set { }
        }

        public override RequestStatus Status
        {
            get { return RequestStatus.Ok; }
        }

        #endregion Public properties

        #region Public methods

        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
                return;

            foreach (CacheNode node in nodeCatalog.Children)
            {
                node.AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Visits every catalog, and each catalog visits its children, so every schema is reached.
        /// </summary>
        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
                return;

            foreach (CacheNode nodeCatalog in nodeRoot.Children)
            {
                nodeCatalog.AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Query tables are collected first and removed afterwards, because removing from Children
        /// inside its foreach would make the enumerator throw.
        /// </summary>
        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
                return;

            CacheNodeTable nodeTable;
            var forDeletion = new List<CacheNode>();
            foreach (CacheNode node in nodeSchema.Children)
            {
                if (node is CacheNodeTable)
                {
                    nodeTable = node as CacheNodeTable;
                    if (nodeTable.TableType == ElrinexTableTypes.Query)
                        forDeletion.Add(node);
                }
            }

            foreach (CacheNode node in forDeletion)
            {
                // A table must be removed from both Children and DictionaryTable, or lookups by
                // name would still find it after it is flushed.
                nodeSchema.Children.Remove(node);
                if (nodeSchema.DictionaryTable.ContainsKey(node.Name))
                    nodeSchema.DictionaryTable.Remove(node.Name);
            }
        }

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

        /// <summary>
        /// Tables are removed at schema level rather than visited, so their children are never
        /// reached.
        /// </summary>
        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
        }

        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }

        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
        }

        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
        }

        #endregion Public methods
    }
}
