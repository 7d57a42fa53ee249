/*
 * Walks the cache tree as a visitor and removes user-added extended properties from tables and
 * their columns. A request enters at the root, which fans out to catalogs, then schemas, then
 * tables. At each of these three levels one entry of the path array names the single child to
 * follow, and a null entry means every child at that level. At a table, each column's ExtProps are
 * cleared first, then the table's own, and a flush-events request is sent to that same table.
 * Keys, procedures, actions and events are left untouched.
 */
using ELRINEX.DataDictionary;

namespace ELRINEX.Cache
{
    /// <summary>
    /// Удаляет добавленные пользователем свойства таблиц и колонок.
    /// </summary>
    internal class CacheRequestResetTableDataDictionary : CacheRequest
    {
        /// <summary>
        /// Cache handed to the flush-events request created in VisitNodeTable, so both requests
        /// report the same parent.
        /// </summary>
        ElrinexCache cache;

        /// <summary>
        /// Filter indexed as catalog, schema, table name; the class writes no entries itself, so
        /// unless a caller fills the array through Path the reset covers the whole tree.
        /// </summary>
        string[] path = new string[3];

        public CacheRequestResetTableDataDictionary(ElrinexCache cache)
        {
            this.cache = cache;
        }

        public override ElrinexCache Parent
        {
            get
            {
                return cache;
            }
        }

        public override string[] Path
        {
            get
            {
                return path;
            }
        }

        /// <summary>
        /// No result table: the getter yields null and the setter discards its value, because this
        /// request only changes nodes and produces no data.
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

        /// <summary>
        /// Reports Ok regardless of what the visits did.
        /// </summary>
        public override RequestStatus Status
        {
            get
            {
                return RequestStatus.Ok;
            }
        }

        #region Чтение значений узлов

        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
            {
                return;
            }

            // path[1] picks one schema by name; a name absent from DictionarySchemes makes the
            // visit a no-op rather than an error.
            if (this.path[1] == null)
            {
                foreach (CacheNode cacheNode in nodeCatalog.Children)
                {
                    cacheNode.AcceptRequest(this, path);
                }
            }
            else if (nodeCatalog.DictionarySchemes.ContainsKey(this.path[1]))
            {
                nodeCatalog.DictionarySchemes[this.path[1]].AcceptRequest(this, path);
            }
        }

        /// <summary>
        /// Clears only the column's extended properties; nothing else cached for the column is
        /// touched.
        /// </summary>
        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        {
            if (nodeColumn != null)
            {
                nodeColumn.ExtProps.Clear();
            }
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
            {
                return;
            }

            // Root level: path[0] chooses one catalog by name, while a null entry sends the
            // request to every child of the root.
            if (this.path[0] == null)
            {
                foreach (CacheNode cacheNode in nodeRoot.Children)
                {
                    cacheNode.AcceptRequest(this, path);
                }
            }
            else if (nodeRoot.DictionaryCatalogs.ContainsKey(this.path[0]))
            {
                nodeRoot.DictionaryCatalogs[this.path[0]].AcceptRequest(this, path);
            }
        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
            {
                return;
            }

            if (this.path[2] == null)
            {
                foreach (CacheNode cacheNode in nodeSchema.Children)
                {
                    // Only table children are descended into, so procedures and other nodes kept
                    // under a schema are not visited by this reset.
                    if (cacheNode is CacheNodeTable)
                    {
                        cacheNode.AcceptRequest(this, path);
                    }
                }
            }
            else if (nodeSchema.DictionaryTable.ContainsKey(this.path[2]))
            {
                nodeSchema.DictionaryTable[this.path[2]].AcceptRequest(this, path);
            }
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null)
            {
                return;
            }

            // сбрасываем пользовательские настройки на уровне колонок
            foreach (CacheNode cacheNode in nodeTable.Children)
            {
                if (cacheNode is CacheNodeColumn)
                {
                    cacheNode.AcceptRequest(this, path);
                }
            }

            // сбрасываем пользовательские настройки на уровне таблицы
            nodeTable.ExtProps.Clear();

            // Issued after both ExtProps clears; with both flags set, the flush request is asked
            // to handle this table's column events and table events in one pass.
            CacheRequestFlushEvents flushEvents = new CacheRequestFlushEvents(this.Parent);
            flushEvents.FlushColumnEvents = true;
            flushEvents.FlushTableEvents = true;
            nodeTable.AcceptRequest(flushEvents, path);
        }

        // Не интересует данные источников данных в данном запросе.
        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        {
        }

        // Не интересует данные источников данных в данном запросе.
        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        {
        }

        // Не интересует данные источников данных в данном запросе.
        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
        }

        // Не интересует данные источников данных в данном запросе.
        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
        {
        }

        // Не интересует данные источников данных в данном запросе.
        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }

        // Не интересует данные источников данных в данном запросе.
        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
        }

        // Не интересует данные источников данных в данном запросе.
        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
        }

        #endregion
    }
}
