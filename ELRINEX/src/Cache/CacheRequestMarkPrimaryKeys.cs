/*
 * Marks cache nodes as holding all their primary keys, walking the tree as a visitor but setting
 * flags instead of filling a table. The first three path slots select the catalog, schema and
 * table; the fourth is checked only at table level. At each visited node, a null slot ORs true
 * into that node's AllPrimaryKeys flag and sends the walk to every child, while a name descends
 * only into the matching child. This request never clears a flag, returns no data and always
 * reports Ok.
 */
namespace ELRINEX.Cache
{
    internal class CacheRequestMarkPrimaryKeys : CacheRequest
    {
        // Логическое количество звеньев запроса
        private const int REQUEST_LOGIC_LENGHT = 4;
        // Дерево, в котором запрашивается данные
        private ElrinexCache parent;
        // Перечень звеньев запроса
        private string[] requestPath = new string[REQUEST_LOGIC_LENGHT];

        public CacheRequestMarkPrimaryKeys(ElrinexCache cache)
        {
            this.parent = cache;
        }

        #region  CacheRequest Members

        public override ElrinexCache Parent
        {
            get { return this.parent; }
        }

        public override string[] Path
        {
            get { return this.requestPath; }
        }

        public override DataTableEx Data
        {
            // The request produces no table: Data is always null, and any assignment is discarded.
            get { return null; }
            set { }
        }

        public override RequestStatus Status
        {
            get { return RequestStatus.Ok; }
        }

        // Навигация по дереву.
        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
            {
                return;
            }
            // The compound OR keeps a flag already set by an earlier request. The flag is raised
            // only when the schema slot is null, that is, when every schema under this catalog is
            // walked.
            nodeCatalog.AllPrimaryKeys |= this.requestPath[1] == null;

            if (this.requestPath[1] == null)
            {
                foreach (CacheNode childNode in nodeCatalog.Children)
                {
                    childNode.AcceptRequest(this, path);
                }
            }
            else
            {
                // A schema name that is not in the cache is skipped silently: nothing is marked
                // and the status does not change.
                if (nodeCatalog.DictionarySchemes.ContainsKey(this.requestPath[1]))
                {
                    nodeCatalog.DictionarySchemes[this.requestPath[1]].AcceptRequest(this, path);
                }
            }
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
            {
                return;
            }

            // Example: path {"db", "main", null, null} leaves the root and catalog db unflagged,
            // flags schema main, and then flags every table under it, because slot 3 is null at
            // each table.
            nodeRoot.AllPrimaryKeys |= (this.requestPath[0] == null);

            if (this.requestPath[0] == null)
            {
                foreach (CacheNode childNode in nodeRoot.Children)
                {
                    childNode.AcceptRequest(this, path);
                }
            }
            else
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(this.requestPath[0]))
                {
                    nodeRoot.DictionaryCatalogs[this.requestPath[0]].AcceptRequest(this, path);
                }
            }
        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
            {
                return;
            }
            nodeSchema.AllPrimaryKeys |= (null == this.requestPath[2]);

            if (this.requestPath[2] == null)
            {
                foreach (CacheNode childNode in nodeSchema.Children)
                {
                    childNode.AcceptRequest(this, path);
                }
            }
            else
            {
                // A named table that is absent from the schema is skipped, as at the higher
                // levels.
                if (nodeSchema.DictionaryTable.ContainsKey(this.requestPath[2]))
                {
                    nodeSchema.DictionaryTable[this.requestPath[2]].AcceptRequest(this, path);
                }
            }
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null)
            {
                return;
            }

            // The walk ends here: none of the table's children are visited, and only the table's
            // own flag is set.
            nodeTable.AllPrimaryKeys |= this.requestPath[3] == null;
        }

        public override void VisitNodeColumn(CacheNodeColumn column, string[] path)
        { }

        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        { }

        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        { }

        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        { }

        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
        { }

        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        { }

        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        { }

        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        { }

        #endregion
    }
}
