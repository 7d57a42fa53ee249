
/*
 * Gathers table metadata from the cache tree into one DataTableEx by visiting nodes from the root
 * down. The root, catalog and schema visitors pass the request to every child. When the matching
 * slot of the shared requestPath array holds a name, they pass it only to the child found under
 * that name. Each of those levels sets status to NoRecord when its All flags do not cover every
 * kind of object the parent ElrinexCache is set to show. VisitNodeTable adds one row for each
 * visible, fully loaded table and stamps it with catalog and schema names from its path argument.
 * The remaining visitors are empty, so no rows come from below the table level.
 */
namespace ELRINEX.Cache
{
    class CacheRequestGetTables : CacheRequest
    {

        private ElrinexCache parent;
        private DataTableEx data;
        private RequestStatus status;
        /// <summary>
        /// These are name filters. Slot 0 is looked up among the root's catalogs, slot 1 among a
        /// catalog's schemes and slot 2 among a schema's tables; a null slot means every child.
        /// Path hands out this same array, so elements written through it change later visits.
        /// </summary>
        private string[] requestPath = new string[3];

        public CacheRequestGetTables(ElrinexCache cache)
        {
            parent = cache;
            // Data starts as the table from DataTablesTemplates.CreateTables. VisitNodeTable
            // writes its CATALOG_NAME and SCHEMA_NAME columns by name.
            data = DataTablesTemplates.CreateTables();
        }

        public override ElrinexCache Parent
        {
            get
            {
                return parent;
            }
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
            // Setting Data to null makes every visitor a no-op, because each one returns early
            // when data is null.
            set
            {
                data = value;
            }
        }

        public override RequestStatus Status
        {
            // Status starts at the enum's default value, and the visitors only ever overwrite it
            // with NoRecord or NoData. Nothing here resets it, so a flag set at one node stays for
            // the rest of the walk.
            get
            {
                return status;
            }
        }

        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
                return;
            if (data == null)
                return;

            string catalogName = requestPath[1];

            // allowNo is true when, for each of the six object kinds, this catalog either has its
            // All flag set or the parent hides that kind. Example: with ShowTables and ShowViews
            // on, AllTables true and AllViews false, allowNo is false.
            bool allowNo =
                    (nodeCatalog.AllAliases || !parent.ShowAliases) &&
                    (nodeCatalog.AllSynonyms || !parent.ShowSynonyms) &&
                    (nodeCatalog.AllSystemTables || !parent.ShowSystemTables) &&
                    (nodeCatalog.AllSystemViews || !parent.ShowSystemViews) &&
                    (nodeCatalog.AllTables || !parent.ShowTables) &&
                    (nodeCatalog.AllViews || !parent.ShowViews);

            // With no name in the slot, a false allowNo stops the walk here with NoRecord;
            // otherwise every child receives the request.
            if (catalogName == null)
            {
                if (allowNo == false)
                {
                    status = RequestStatus.NoRecord;
                    return;
                }
                foreach (CacheNode node in nodeCatalog.Children)
                {
                    node.AcceptRequest(this, path);
                }
            }
            else
            {
                // Slot 1 is matched against this node's DictionarySchemes. A hit forwards the
                // request only to that entry and returns before the NoRecord check.
                if (nodeCatalog.DictionarySchemes.ContainsKey(catalogName))
                {
                    nodeCatalog.DictionarySchemes[catalogName].AcceptRequest(this, path);
                    return;
                }

                // An unknown name adds no rows, and it flags NoRecord only when allowNo is false.
                if (!allowNo)
                {
                    status = RequestStatus.NoRecord;
                }
            }
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
                return;
            if (data == null)
                return;

            // Follows the same steps as the catalog level, driven by slot 0 and
            // DictionaryCatalogs.
            string catalogName = requestPath[0];

            bool allowNo =
                    (nodeRoot.AllAliases || !parent.ShowAliases) &&
                    (nodeRoot.AllSynonyms || !parent.ShowSynonyms) &&
                    (nodeRoot.AllSystemTables || !parent.ShowSystemTables) &&
                    (nodeRoot.AllSystemViews || !parent.ShowSystemViews) &&
                    (nodeRoot.AllTables || !parent.ShowTables) &&
                    (nodeRoot.AllViews || !parent.ShowViews);

            if (catalogName == null)
            {
                if (allowNo == false)
                {
                    status = RequestStatus.NoRecord;
                    return;
                }
                foreach (CacheNode node in nodeRoot.Children)
                {
                    node.AcceptRequest(this, path);
                }

            }
            else
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(catalogName))
                {
                    nodeRoot.DictionaryCatalogs[catalogName].AcceptRequest(this, path);
                    return;
                }

                if (!allowNo)
                {
                    status = RequestStatus.NoRecord;
                }
            }
        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
                return;
            if (data == null)
                return;

            // Slot 2 selects one entry of DictionaryTable; the remaining steps match the catalog
            // level.
            string tableName = requestPath[2];

            bool allowNo =
                    (nodeSchema.AllAliases || !parent.ShowAliases) &&
                    (nodeSchema.AllSynonyms || !parent.ShowSynonyms) &&
                    (nodeSchema.AllSystemTables || !parent.ShowSystemTables) &&
                    (nodeSchema.AllSystemViews || !parent.ShowSystemViews) &&
                    (nodeSchema.AllTables || !parent.ShowTables) &&
                    (nodeSchema.AllViews || !parent.ShowViews);

            if (tableName == null)
            {
                if (allowNo == false)
                {
                    status = RequestStatus.NoRecord;
                    return;
                }
                foreach (CacheNode node in nodeSchema.Children)
                {
                    node.AcceptRequest(this, path);
                }

            }
            else
            {
                if (nodeSchema.DictionaryTable.ContainsKey(tableName))
                {
                    nodeSchema.DictionaryTable[tableName].AcceptRequest(this, path);
                    return;
                }

                if (!allowNo)
                {
                    status = RequestStatus.NoRecord;
                }
            }
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null)
                return;

            if (data == null)
                return;

            // A Query passes whatever the settings; every other listed type needs its matching
            // Show flag on. A type not listed here is skipped without touching status.
            bool allowed = (nodeTable.TableType == ElrinexTableTypes.Alias && Parent.ShowAliases) ||
                (nodeTable.TableType == ElrinexTableTypes.Synonym && Parent.ShowSynonyms) ||
                (nodeTable.TableType == ElrinexTableTypes.SystemTable && Parent.ShowSystemTables) ||
                (nodeTable.TableType == ElrinexTableTypes.SystemView && Parent.ShowSystemViews) ||
                (nodeTable.TableType == ElrinexTableTypes.View && Parent.ShowViews) ||
                (nodeTable.TableType == ElrinexTableTypes.Table && Parent.ShowTables) ||
                (nodeTable.TableType == ElrinexTableTypes.Query);

            if (!allowed)
                return;

            // A table whose Full flag is false gives no row and sets NoData. Only this visit ends;
            // sibling nodes are still visited.
            if (!nodeTable.Full)
            {
                status = RequestStatus.NoData;
                return;
            }

            // LoadRow fills the new row before it is added. The name columns are written
            // afterwards, so they replace whatever LoadRow put there.
            DataRowEx newRow = data.NewRow();
            nodeTable.LoadRow(newRow);
            data.Rows.Add(newRow);

            // These values come from the path argument, not from requestPath: path[0] goes to
            // CATALOG_NAME and path[1] to SCHEMA_NAME. A shorter path leaves those columns as
            // LoadRow set them.
            if (path.Length > 0)
                newRow["CATALOG_NAME"] = path[0];
            if (path.Length > 1)
                newRow["SCHEMA_NAME"] = path[1];
        }


        /// <summary>
        /// This visitor and the ones below neither add rows nor forward the request, so nodes of
        /// these kinds contribute nothing.
        /// </summary>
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
    }
}
