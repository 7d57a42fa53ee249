/*
 * Collects cached stored procedures into a procedure table by walking the cache tree as a visitor.
 * The three request path slots narrow the walk: the catalog at the root, the schema at the catalog
 * and the procedure name at the schema. A null slot means every child of that node, but only when
 * the node is marked as holding all its procedures; otherwise nothing below it is visited and the
 * status becomes NoRecord. Fully loaded procedure nodes become rows, and incomplete ones set
 * NoData. The path argument is handed down unchanged and supplies the catalog and schema names
 * written into each row.
 */
namespace ELRINEX.Cache
{
    internal class CacheRequestGetProcedures : CacheRequest
    {
        // Логическое количество звеньев запроса
        private const int REQUEST_LOGIC_LENGHT = 3;
        // Родительское дерево, в котором сформирован запрос
        private ElrinexCache parent;
        // Таблица, в которую будут загружены данные 
        private DataTableEx data;
        // Статус запроса
        private RequestStatus status;
        // Перечень звеньев запроса
        private string[] requestPath = new string[REQUEST_LOGIC_LENGHT];

        public CacheRequestGetProcedures(ElrinexCache cache)
        {
            this.parent = cache;
            this.data = DataTablesTemplates.CreateProcedures();
        }

        #region CacheRequest Members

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
                return data;
            }
            set
            {
                // Any table is accepted, including null. With null, every visit returns at once
                // and no rows are produced.
                this.data = value;
            }
        }

        public override RequestStatus Status
        {
            get { return status; }
        }
        // Навигация по дереву
        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            // Slot 1 holds the schema name; slot 0 has already been used by the root visit to pick
            // this catalog.
            string reqVal = this.requestPath[1];

            // Unlike the catalog request, a null slot on an incomplete node visits no children:
            // the status becomes NoRecord and the whole branch is skipped.
            if (reqVal == null)
            {
                if (nodeCatalog.AllProcedures)
                {
                    foreach (CacheNode childNode in nodeCatalog.Children)
                    {
                        childNode.AcceptRequest(this, path);
                    }
                }
                else
                {
                    status = RequestStatus.NoRecord;
                }
            }
            else
            {
                // An absent schema name counts as NoRecord only when the catalog is not marked as
                // holding all procedures; on a complete catalog it just yields no rows.
                if (nodeCatalog.DictionarySchemes.ContainsKey(reqVal))
                {
                    nodeCatalog.DictionarySchemes[reqVal].AcceptRequest(this, path);
                }
                else if (!nodeCatalog.AllProcedures)
                {
                    status = RequestStatus.NoRecord;
                }
            }
        }

        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
            if (nodeProcedure == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            if (nodeProcedure.Full)
            {
                DataRowEx dRow = data.NewRow();
                nodeProcedure.LoadRow(dRow);
                // The row is added before the names are set. Writes through the DataRowEx indexer
                // go to the same native row, so the table sees them.
                data.Rows.Add(dRow);
                // When the path argument is long enough, it overwrites the catalog and schema
                // columns that LoadRow filled. Example: path {"db", "main"} sets CATALOG_NAME to
                // db and SCHEMA_NAME to main; a one-entry path sets only the catalog.
                if (path.Length > 0)
                {
                    dRow["CATALOG_NAME"] = path[0];
                }
                if (path.Length > 1)
                {
                    dRow["SCHEMA_NAME"] = path[1];
                }
            }
            else
            {
                status = RequestStatus.NoData;
            }
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            // Slot 0 picks the catalog. Example: a request path of {null, null, null}, with every
            // node marked complete, visits the whole tree and returns every fully loaded
            // procedure.
            string reqVal = this.requestPath[0];

            if (reqVal == null)
            {
                if (nodeRoot.AllProcedures)
                {
                    foreach (CacheNode childNode in nodeRoot.Children)
                    {
                        childNode.AcceptRequest(this, path);
                    }
                }
                else
                {
                    status = RequestStatus.NoRecord;
                }
            }
            else
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(reqVal))
                {
                    nodeRoot.DictionaryCatalogs[reqVal].AcceptRequest(this, path);
                }
                else if (!nodeRoot.AllProcedures)
                {
                    status = RequestStatus.NoRecord;
                }
            }
        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            // Slot 2 holds the procedure name, which is looked up in the schema's procedure
            // dictionary.
            string reqVal = this.requestPath[2];

            if (reqVal == null)
            {
                if (nodeSchema.AllProcedures)
                {
                    foreach (CacheNode childNode in nodeSchema.Children)
                    {
                        childNode.AcceptRequest(this, path);
                    }
                }
                else
                {
                    status = RequestStatus.NoRecord;
                }
            }
            else
            {
                if (nodeSchema.DictionaryProcedures.ContainsKey(reqVal))
                {
                    nodeSchema.DictionaryProcedures[reqVal].AcceptRequest(this, path);
                }
                else if (!nodeSchema.AllProcedures)
                {
                    status = RequestStatus.NoRecord;
                }
            }
        }
        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        { }

        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        { }

        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        { }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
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
