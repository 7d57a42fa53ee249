/*
 * Walks a BaseEntry tree recursively, compares it with the cached connection and queues sync
 * commands for what differs. The depth of the visit stack picks the entry kind: 0 connection, 1
 * catalog, 2 schema, 3 table or query, 4 field. If the connection's access name differs from the
 * cached name, a rename command is queued. A table whose stack path has no matching cache element
 * goes to a strategy group that tries rename, move and remove in that order, each of which may
 * enqueue into SyncCommands. Catalog, schema, query and field entries trigger nothing.
 */
using System;
using System.Collections.Generic;
using DD.GUI;
using DD.GUI.DdVisitors;
using DataDictionaryTree.Database.Sync.Strategy;
using CCDB;

namespace DataDictionaryTree.Database.Sync
{
    internal class SyncBaseCacheVisitor : RecursiveBaseEntryVisitor
    {
        #region Fields
        private SyncCommandsQueue syncCommands;
        private BaseCacheConnection connectionCache;
        private ISyncCommandsFactory syncCommandsFactory;

        private COblectModelWrapper om;
        #endregion
        #region Constructor
        /// <summary>
        /// The factory is required; a null connectionCache is accepted, and connection visits then
        /// do nothing.
        /// </summary>
        public SyncBaseCacheVisitor(BaseCacheConnection connectionCache, ISyncCommandsFactory commandsFactory)
            : base()
        {
            if (commandsFactory == null)
            {
                throw new ArgumentNullException("commandsFactory");
            }

            syncCommands = new SyncCommandsQueue();
            this.connectionCache = connectionCache;
            this.syncCommandsFactory = commandsFactory;
        }
        #endregion
        #region Properties
        public SyncCommandsQueue SyncCommands
        {
            get { return syncCommands; }
        }
        public BaseCacheConnection ConnectionCache
        {
            get { return connectionCache; }
            set { connectionCache = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Builds a path of VisitStack.Count names with the entry's own name last, filled backwards
        /// in the stack's enumeration order. With a stack of three, path[2] is the entry's name,
        /// the first two stack entries fill path[1] and path[0], and any further ones are skipped.
        /// A null entry, a null stack or an empty stack gives null.
        /// </summary>
        public string[] GetVisitStackPath(BaseEntry entry)
        {
            if (entry == null)
            {
                return null;
            }
            if (VisitStack == null)
            {
                return null;
            }
            if (VisitStack.Count == 0)
            {
                return null;
            }
            string[] path = new string[VisitStack.Count];
            int stackIdx = path.Length - 1;
            path[stackIdx--] = entry.AccessName;
            foreach (BaseEntry value in VisitStack)
            {
                path[stackIdx--] = value.AccessName;
                if (stackIdx < 0)
                {
                    break;
                }
            }
            return path;
        }

        /// <summary>
        /// The order of the Add calls sets priority: rename is tried first, then move, then remove,
        /// and the group stops at the first that succeeds.
        /// </summary>
        public ISyncStrategy InstanceSyncTableStrategy()
        {
            PrioretyGroupSyncStrategy res = new PrioretyGroupSyncStrategy();
            res.Add(new SyncRenameTableStrategy(syncCommandsFactory));
            res.Add(new SyncMoveTableStrategy(syncCommandsFactory));
            res.Add(new SyncRemoveTableStrategy(syncCommandsFactory));

            return res;
        }

        #endregion

        protected override void Visit(BaseEntry o, List<BaseEntry> children)
        {
            if (o == null)
            {
                return;
            }

            // The base visit runs first, and the stack count read after it decides the entry kind.
            base.Visit(o, children);

            EntryType et = this.GetEntryType(o, this.VisitStack.Count);
            switch (et)
            {
                case EntryType.Connection:
                    this.VisitConnection(o);
                    break;
                case EntryType.Catalog:
                    this.VisitCatalog(o);
                    break;
                case EntryType.Schema:
                    this.VisitSchema(o);
                    break;
                case EntryType.Table:
                    this.VisitTable(o);
                    break;
                case EntryType.Query:
                    this.VisitQuery(o);
                    break;
                case EntryType.Filed:
                    this.VisitField(o);
                    break;
                default: //just skip
                    break;
            }

        }
        private void VisitConnection(BaseEntry o)
        {
            if (o == null)
            {
                return;
            }

            if (ConnectionCache == null)
            {
                return;
            }
            // Ordinal, case-sensitive comparison; the queued command receives the entry and the
            // cached connection name.
            if (!String.Equals(ConnectionCache.Name, o.AccessName))
            {
                SyncCommands.Enqueue(syncCommandsFactory.RenameConnection(o, connectionCache.Name));
            } 
        }
        private void VisitCatalog(BaseEntry o)
        {
        }
        private void VisitSchema(BaseEntry o)
        {
        }
        private void VisitTable(BaseEntry o)
        {
            // A table still found in the cache at the same path needs no commands; only a missing
            // one runs the strategies, which write into this visitor's queue.
            string[] elementPath = this.GetVisitStackPath(o);
            BaseCacheVisitorGetElement bcv = new BaseCacheVisitorGetElement(elementPath);

            this.ConnectionCache.Accept(bcv);
            if (bcv.Element == null)
            {
                ISyncStrategy strategy = this.InstanceSyncTableStrategy();
                strategy.CommandQueue = this.syncCommands;
                strategy.Connection = this.ConnectionCache;
                strategy.Element = o;
                strategy.ElementPath = elementPath;

                strategy.Sync();
            }
        }
        private void VisitQuery(BaseEntry o)
        {
        }
        private void VisitField(BaseEntry o)
        {
        }

        /// <summary>
        /// At depth 3 an entry counts as a query only when its "ddtabletype" property, lower-cased,
        /// equals "query"; any depth above 4 is Other, and the entry argument is read only at depth
        /// 3.
        /// </summary>
        private EntryType GetEntryType(BaseEntry entry, int levelInTree)
        {
            switch (levelInTree)
            {
                case 0:
                    return EntryType.Connection;
                case 1:
                    return EntryType.Catalog;
                case 2:
                    return EntryType.Schema;
                case 3:
                    if (entry.Properties.ContainsKey("ddtabletype") && String.Equals("query", entry.Properties["ddtabletype"].value.ToString().ToLower()))
                    {
                        return EntryType.Query;
                    }
                    return EntryType.Table;
                case 4:
                    return EntryType.Filed;
            }
            return EntryType.Other;
        }
    }
}
