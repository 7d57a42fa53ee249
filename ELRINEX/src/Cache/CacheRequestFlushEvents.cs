/*
 * Removes cached event groups from a tree of cache nodes by visiting it from the top down. A
 * caller sets FlushTableEvents and/or FlushColumnEvents, then hands the request to a node; root,
 * catalog and schema visits pass it on to all their children. Table and column visits delete their
 * CacheNodeEventGroup children and clear their event-group lookup. With both flags false the walk
 * stops at the first root, catalog or schema it reaches. The request carries no data or path, and
 * visits to all other node kinds do nothing.
 */
using System.Collections.Generic;

namespace ELRINEX.Cache
{
    internal class CacheRequestFlushEvents : CacheRequest
    {
        /// <summary>
        /// When true, tables forward the request to their column children and each column drops its
        /// own event groups.
        /// </summary>
        private bool flushColumnEvents;
        /// <summary>
        /// When true, each visited table drops the event groups attached directly to it.
        /// </summary>
        private bool flushTableEvents;
        private ElrinexCache cache;

        public bool FlushTableEvents
        {
            get { return flushTableEvents; }
            set { flushTableEvents = value; }
        }

        public bool FlushColumnEvents
        {
            get { return flushColumnEvents; }
            set { flushColumnEvents = value; }
        }

        public CacheRequestFlushEvents(ElrinexCache cache)
        {
            this.cache = cache;
        }

        public override ElrinexCache Parent
        {
            get { return cache; }
        }

        /// <summary>
        /// The request is not aimed at one path; each visit passes the path argument it got on to
        /// children unchanged.
        /// </summary>
        public override string[] Path
        {
            get { return null; }
        }

        /// <summary>
        /// This request carries no table, so the getter returns null and the setter discards the
        /// value.
        /// </summary>
        public override DataTableEx Data
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override RequestStatus Status
        {
            get { return RequestStatus.Ok; }
        }

        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
            {
                return;
            }
            // With both flags off there is nothing to remove anywhere below, so the walk is cut
            // short here.
            if (!flushColumnEvents && !flushTableEvents)
            {
                return;
            }
            foreach (CacheNode child in nodeCatalog.Children)
            {
                child.AcceptRequest(this, path);
            }

        }

        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        {
            if (nodeColumn == null)
            {
                return;
            }
            // A column holds only column-level event groups, so only the column flag matters here.
            if (!flushColumnEvents)
            {
                return;
            }

            // Event groups are gathered first and removed after the loop so that Children is not
            // changed while it is being enumerated.
            List<CacheNode> eventsToDelete = new List<CacheNode>();
            foreach (CacheNode child in nodeColumn.Children)
            {
                if (child is CacheNodeEventGroup)
                {
                    eventsToDelete.Add(child);
                }
            }
            foreach (CacheNode node in eventsToDelete)
            {
                nodeColumn.Children.Remove(node);
            }
            // Clearing the lookup keeps it in step with Children, which by now holds no event
            // groups.
            nodeColumn.DictionaryEventGroups.Clear();
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
            {
                return;
            }
            if (!flushColumnEvents && !flushTableEvents)
            {
                return;
            }

            foreach (CacheNode child in nodeRoot.Children)
            {
                child.AcceptRequest(this, path);
            }

        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
            {
                return;
            }
            if (!flushColumnEvents && !flushTableEvents)
            {
                return;
            }

            foreach (CacheNode child in nodeSchema.Children)
            {
                child.AcceptRequest(this, path);
            }
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null)
            {
                return;
            }
            // Table-level groups are removed before columns are visited; the two flags work
            // independently, so either part can run alone.
            if (flushTableEvents)
            {

                List<CacheNode> eventsToDelete = new List<CacheNode>();
                foreach (CacheNode child in nodeTable.Children)
                {
                    if (child is CacheNodeEventGroup)
                    {
                        eventsToDelete.Add(child);
                    }
                }

                foreach (CacheNode node in eventsToDelete)
                {
                    nodeTable.Children.Remove(node);
                }
                nodeTable.DictionaryEventGroups.Clear();
            }

            if (flushColumnEvents)
            {
                // Only column children get the request; other children of the table are not
                // visited.
                foreach (CacheNode child in nodeTable.Children)
                {
                    if (child is CacheNodeColumn)
                    {
                        child.AcceptRequest(this, path);
                    }
                }
            }
        }

        /// <summary>
        /// This node kind holds no event groups that this request removes, so the visit is empty;
        /// the same holds for the empty visits below.
        /// </summary>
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

        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }

        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
        }

        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
        }
    }

}
