/*
 * Writes the rows of a table of table events into the cache tree as a visitor. SaveData checks
 * that the five required columns exist. It then stores each row whose table, event group and event
 * name are set in currentRow and hands the request to the target node. Each Visit method reads
 * currentRow to pick or create the child at its level, going from root to catalog, schema, table
 * and event group, where the event node is reused or created and given the row through SaveRow. A
 * visit made while currentRow is null starts such a pass from that node instead.
 */
using System;
using ELRINEX.Common;
using ELRINEX.Structure;

namespace ELRINEX.Cache
{
    /// <summary>
    /// Сохраняет события таблиц в кэш.
    /// </summary>
    internal class CacheRequestSaveTableEvents : CacheRequest
    {
        ElrinexCache parent;

        DataTableEx data;
        /// <summary>
        /// Row being routed down the tree, shared by SaveData and every Visit method. It is null
        /// until the first SaveData pass and afterwards keeps the last row of data, valid or not,
        /// so later visits route that row rather than starting a new pass.
        /// </summary>
        DataRowEx currentRow;

        string[] requestPath = new string[] { null, null, null, null };

        public CacheRequestSaveTableEvents(ElrinexCache cache)
        {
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

        /// <summary>
        /// Always reports Ok; this request records no failure.
        /// </summary>
        public override RequestStatus Status
        {
            get { return RequestStatus.Ok; }
        }

        /// <summary>
        /// A null target, or data lacking any of CATALOG_NAME, SCHEMA_NAME, TABLE_NAME, EVENT_GROUP
        /// or EVENT_NAME, leaves the cache untouched; extra columns are allowed.
        /// </summary>
        public void SaveData(CacheNode target)
        {
            if (target == null)
            {
                return;
            }

            Boolean accepted = data != null && data.Columns.Contains("CATALOG_NAME") && data.Columns.Contains("SCHEMA_NAME") && data.Columns.Contains("TABLE_NAME") && data.Columns.Contains("EVENT_GROUP") && data.Columns.Contains("EVENT_NAME");
            if (!accepted)
            {
                return;
            }

            Boolean rowValid;
            foreach (DataRowEx row in data.Rows)
            {
                // Catalog and schema may be DBNull and fall back to no-name nodes, but the three
                // lower names are cast to string as dictionary keys at their levels. Example: a
                // row with a null EVENT_NAME is skipped.
                rowValid = !DBNull.Value.Equals(row["TABLE_NAME"]) && !DBNull.Value.Equals(row["EVENT_GROUP"]) && !DBNull.Value.Equals(row["EVENT_NAME"]);
                
                // Set before the validity check, so a skipped row still replaces the previous one.
                this.currentRow = row;
                if (rowValid)
                {
                    // The null path is forwarded unchanged by every Visit method and read by none
                    // of them.
                    target.AcceptRequest(this, null);
                }
            }
        }

        #region CacheRequest Members

        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
            {
                return;
            }

            if (currentRow == null)
            {
                SaveData(nodeCatalog);
                return;
            }

            // A DBNull schema sends the row to the catalog's no-name schema; otherwise an existing
            // schema with that name is reused or a new one is added, so rows sharing a schema land
            // under one node.
            if (!DBNull.Value.Equals(currentRow["SCHEMA_NAME"]))
            {
                if (nodeCatalog.DictionarySchemes.ContainsKey((string)currentRow["SCHEMA_NAME"]))
                {
                    nodeCatalog.DictionarySchemes[(string)currentRow["SCHEMA_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeCatalog.AddNodeSchema((string)currentRow["SCHEMA_NAME"]).AcceptRequest(this, path);
                }
            }
            else
            {
                CacheNode noNameSchema = nodeCatalog.GetNoNameSchema();
                noNameSchema.AcceptRequest(this, path);
            }
        }

        public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
        {
            if (nodeRoot == null)
            {
                return;
            }

            if (currentRow == null)
            {
                SaveData(nodeRoot);
                return;
            }

            // Same rule one level up: a DBNull catalog goes to the no-name catalog, a known name
            // reuses its node and an unknown one is added.
            if (!DBNull.Value.Equals(currentRow["CATALOG_NAME"]))
            {
                if (nodeRoot.DictionaryCatalogs.ContainsKey((string)currentRow["CATALOG_NAME"]))
                {
                    nodeRoot.DictionaryCatalogs[(string)currentRow["CATALOG_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeRoot.AddNodeCatalog((string)currentRow["CATALOG_NAME"]).AcceptRequest(this, path);
                }
            }
            else
            {
                CacheNode noNameCatalog = nodeRoot.GetNoNameCatalog();
                noNameCatalog.AcceptRequest(this, path);
            }
        }

        public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
        {
            if (nodeSchema == null)
            {
                return;
            }

            if (currentRow == null)
            {
                SaveData(nodeSchema);
                return;
            }

            // TABLE_NAME is not DBNull here because SaveData skipped such rows; the table node is
            // reused or added.
            if (nodeSchema.DictionaryTable.ContainsKey((string)currentRow["TABLE_NAME"]))
            {
                nodeSchema.DictionaryTable[(string)currentRow["TABLE_NAME"]].AcceptRequest(this, path);
            }
            else
            {
                nodeSchema.AddNodeTable((string)currentRow["TABLE_NAME"]).AcceptRequest(this, path);
            }
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            if (nodeTable == null)
            {
                return;
            }

            if (currentRow == null)
            {
                SaveData(nodeTable);
                return;
            }

            // Same reuse-or-add step, keyed by EVENT_GROUP.
            if (nodeTable.DictionaryEventGroups.ContainsKey((string)currentRow["EVENT_GROUP"]))
            {
                nodeTable.DictionaryEventGroups[(string)currentRow["EVENT_GROUP"]].AcceptRequest(this, path);
            }
            else
            {
                nodeTable.AddNodeEventGroup((string)currentRow["EVENT_GROUP"]).AcceptRequest(this, path);
            }
        }

        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
            if (nodeTableEventGroup == null)
            {
                return;
            }

            if (currentRow == null)
            {
                SaveData(nodeTableEventGroup);
                return;
            }

            CacheNode eventNode;
            if (nodeTableEventGroup.DictionaryEvents.ContainsKey((string)currentRow["EVENT_NAME"]))
            {
                eventNode = nodeTableEventGroup.DictionaryEvents[(string)currentRow["EVENT_NAME"]];
            }
            else
            {
                eventNode = nodeTableEventGroup.AddNodeEvent((string)currentRow["EVENT_NAME"]);
            }

            // The walk ends here: the event node receives the whole row through SaveRow, with no
            // Visit call at event level on this path. A later row with the same event name reaches
            // the same node and calls SaveRow again.
            eventNode.SaveRow(currentRow);
        }

        /// <summary>
        /// Columns, keys, procedures, actions and events are not on the events path, so these
        /// visits do nothing.
        /// </summary>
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

        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }

        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
        }

        #endregion
    }
}
