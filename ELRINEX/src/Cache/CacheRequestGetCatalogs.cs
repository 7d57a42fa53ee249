/*
 * Answers a catalog-list request by walking the cache tree as a visitor. The root visit picks
 * either every child catalog or the one named in the path, and each catalog visit copies a fully
 * loaded catalog into the result table. Only the root and catalog visits do any work, so the walk
 * stops at catalog level. Gaps in the cache move the status to NoRecord or NoData, and nothing
 * here moves it back.
 */
using System;

namespace ELRINEX.Cache
{
    internal class CacheRequestGetCatalogs : CacheRequest
    {
        // Логическое количество звеньев запроса
        private const int REQUEST_LOGIC_LENGHT = 1;
        // Дерево, в котором запрашивается данные
        private ElrinexCache parent;
        // Таблица, в которую будут загружены данные 
        private DataTableEx data;
        // Статус полученного запроса
        private RequestStatus status;
        // Перечень звеньев запроса
        private string[] path = new string[REQUEST_LOGIC_LENGHT];

        public CacheRequestGetCatalogs(ElrinexCache parent)
        {
            this.parent = parent;
            data = DataTablesTemplates.CreateCatalogs();
        }

        public override ElrinexCache Parent
        {
            get { return parent; }
        }

        public override string[] Path
        {
            get { return path; }
        }

        public override RequestStatus Status
        {
            get { return status; }
        }

        public override DataTableEx Data
        {
            get { return data; }
            set
            {
                // A table without a CATALOG_NAME column is ignored, and the current table is kept.
                if (value.Columns.Contains("CATALOG_NAME"))
                {
                    data = value;
                }
            }
        }

        #region CacheRequest Members
        // Навигация по дереву.
        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (this.data == null)
            {
                return;
            }

            if (nodeCatalog == null)
            {
                return;
            }

            if (nodeCatalog.Name == null)
            {
                return;
            }

            // Only a complete catalog yields a row. An incomplete one sets NoData, but rows
            // already added from other catalogs stay in the table.
            if (nodeCatalog.Full)
            {
                DataRowEx dRow = this.data.NewRow();
                nodeCatalog.LoadRow(dRow);
                data.Rows.Add(dRow);
            }
            else
            {
                status = RequestStatus.NoData;
            }
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (data == null)
            {
                return;
            }

            if (nodeRoot == null)
            {
                return;
            }

            // A null slot means all catalogs. If the root is not marked as holding every catalog,
            // the status becomes NoRecord, yet its cached children are still visited, so a partial
            // list comes back with that status.
            if (this.path[0] == null)
            {
                if (!nodeRoot.AllCatalogs)
                {
                    status = RequestStatus.NoRecord;
                }

                foreach (CacheNode childNode in nodeRoot.Children)
                {
                    // Path names each child while it is being visited and is reset to null
                    // afterwards, so the request again asks for all catalogs. Example: children A
                    // and B give Path A, then B, then null, and up to two rows.
                    this.path[0] = childNode.Name;
                    childNode.AcceptRequest(this, null);
                }
                this.path[0] = null;
            }
            else
            {
                // A named catalog that is missing from the cache counts as NoRecord only when the
                // root is not marked complete; otherwise the result is simply empty.
                if (nodeRoot.DictionaryCatalogs.ContainsKey(this.path[0]))
                {
                    nodeRoot.DictionaryCatalogs[this.path[0]].AcceptRequest(this, null);
                }
                else if (!nodeRoot.AllCatalogs)
                {
                    status = RequestStatus.NoRecord;
                }
            }
        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        { }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        { }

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
