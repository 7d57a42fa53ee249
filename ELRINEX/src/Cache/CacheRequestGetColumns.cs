/*
 * Gathers column metadata rows by visiting the cache tree from the root down. Each container visit
 * reads its own entry of requestPath: catalog at 0, schema at 1, table at 2 and column at 3. A
 * null entry walks every child when the node holds all its columns, a set entry descends into the
 * matching child, and where the cache cannot answer, status becomes NoRecord. Column visits append
 * a row to data, filled from the column node and the catalog, schema and table path, or set NoData
 * when the column is not fully cached; other node kinds add nothing.
 */
using System.Diagnostics.CodeAnalysis;

namespace ELRINEX.Cache 
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This could be done as well in subclasses !")]
    internal class CacheRequestGetColumns : CacheRequest 
    {
        /// <summary>
        /// Exposed through Path and only read in this class, so callers fill its four entries
        /// before the walk; a null entry means every item at that level.
        /// </summary>
        private ElrinexCache parent;
        private DataTableEx data;
        /// <summary>
        /// Only ever set and never reset in this class, so one NoData or NoRecord stays even after
        /// other visits add rows.
        /// </summary>
        private RequestStatus status;
        private string[] requestPath = new string[4];

        /// <summary>
        /// Data starts as the columns template table; replacing it through Data with null makes
        /// every visit return at once.
        /// </summary>
        public CacheRequestGetColumns(ElrinexCache cache)
        {
            data = DataTablesTemplates.CreateColumns();
            parent = cache;
        }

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
                data = value;
            }
        }

        public override RequestStatus Status
        {
            get { return status; }
        }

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

            string nodeKey = requestPath[1];

            // When no schema is named, a catalog whose columns are not all cached cannot give a
            // complete answer, so NoRecord is set and no child is walked.
            if(nodeKey == null)
            {
                if (nodeCatalog.AllColumns)
                {
                    foreach (CacheNode child in nodeCatalog.Children)
                    {
                        child.AcceptRequest(this, path);
                    } 
                }
                else
                {
                    status = RequestStatus.NoRecord;
                    return;
                }
            }
            else
            {
                // An unknown schema under a catalog with AllColumns set is treated as having no
                // columns: no rows are added and the status does not change.
                if (nodeCatalog.DictionarySchemes.ContainsKey(nodeKey))
                {
                    nodeCatalog.DictionarySchemes[nodeKey].AcceptRequest(this, path);
                }
                else if (!nodeCatalog.AllColumns)
                {
                    status = RequestStatus.NoRecord;
                }
            }
            
            return;
        }

        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path) 
        {
            if (nodeColumn == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            // A column without full data cannot fill a row, so NoData is set and nothing is added.
            if (!nodeColumn.Full)
            {
                status = RequestStatus.NoData;
                return;
            }

            // The row is added before the path columns are set, and the path values replace
            // whatever LoadRow copied; path {"db","dbo","Orders"} gives those catalog, schema and
            // table names.
            DataRowEx row = data.NewRow();
            nodeColumn.LoadRow(row);
            data.Rows.Add(row);

            if (path.Length > 0)
            {
                row["CATALOG_NAME"] = path[0];
            }

            if (path.Length > 1)
            {
                row["SCHEMA_NAME"] = path[1];
            }

            if (path.Length > 2)
            {
                row["TABLE_NAME"] = path[2];
            }

            return;
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path) 
        {
            if(nodeRoot == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            // The root picks the catalog by requestPath[0] and follows the same rules as the
            // catalog visit.
            string nodeKey = requestPath[0];

            if (nodeKey == null)
            {
                if (nodeRoot.AllColumns)
                {
                    foreach (CacheNode child in nodeRoot.Children)
                    {
                        child.AcceptRequest(this, path);
                    }
                }
                else
                {
                    status = RequestStatus.NoRecord;
                    return;
                }
            }
            else
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey(nodeKey))
                {
                    nodeRoot.DictionaryCatalogs[nodeKey].AcceptRequest(this, path);
                }
                else if (!nodeRoot.AllColumns)
                {
                    status = RequestStatus.NoRecord;
                }
            }

            return;
        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path) 
        {
            if(nodeSchema == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            string nodeKey = requestPath[2];

            if(nodeKey == null)
            {
                if (nodeSchema.AllColumns)
                {
                    foreach (CacheNode child in nodeSchema.Children)
                    {
                        child.AcceptRequest(this, path);
                    }
                }
                else
                {
                    status = RequestStatus.NoRecord;
                    return;
                }
            }
            else
            {
                // This is true when each table type is either fully cached in this schema or
                // hidden by the cache settings; for example, ShowViews on with AllViews off makes
                // it false. Only when it is true, or when AllColumns is set, does a missing table
                // add no rows without setting NoRecord.
                bool tableTypeIgnored =
                       (nodeSchema.AllAliases || !this.parent.ShowAliases)
                    && (nodeSchema.AllSynonyms || !this.parent.ShowSynonyms)
                    && (nodeSchema.AllSystemTables || !this.parent.ShowSystemTables)
                    && (nodeSchema.AllSystemViews || !this.parent.ShowSystemViews)
                    && (nodeSchema.AllTables || !this.parent.ShowTables)
                    && (nodeSchema.AllViews || !this.parent.ShowViews);
                if(nodeSchema.DictionaryTable.ContainsKey(nodeKey))
                {
                    nodeSchema.DictionaryTable[nodeKey].AcceptRequest(this, path);
                }
                else if(!nodeSchema.AllColumns && !tableTypeIgnored)
                {
                    status = RequestStatus.NoRecord;
                }
            }

            return;
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path) 
        {
            if (nodeTable == null)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            // requestPath[3] names a single column; null asks for the whole table, which walks
            // every child and not only columns.
            string nodeKey = requestPath[3];

            if (nodeKey == null)
            {
                if (nodeTable.AllColumns)
                {
                    foreach (CacheNode child in nodeTable.Children)
                    {
                        child.AcceptRequest(this, path);
                    }
                }
                else
                {
                    status = RequestStatus.NoRecord;
                    return;
                }
            }
            else
            {
                if (nodeTable.DictionaryColumns.ContainsKey(nodeKey))
                {
                    nodeTable.DictionaryColumns[nodeKey].AcceptRequest(this, path);
                }
                else if (!nodeTable.AllColumns)
                {
                    status = RequestStatus.NoRecord;
                }
            }

            return;
        }

        /// <summary>
        /// Key, procedure, action and event nodes add no rows, so walking a table's children
        /// reaches them without effect.
        /// </summary>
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
