/*
 * Fills the cache tree with column metadata from a result table whose rows name a catalog, schema,
 * table and column. A caller sets Data and then hands the request to a node. Because currentRow is
 * still null, that first visit calls SaveData with the node as the target. SaveData then sends the
 * request back to the target once per usable row. Each visit picks or creates the child named by
 * the current row, walking root, catalog, schema and table. The table visit stores the row on a
 * column node and marks that column full.
 */
using System;

namespace ELRINEX.Cache
{
    internal class CacheRequestSaveColumns : CacheRequest
    {
        private ElrinexCache parent;
        private DataTableEx data;
        /// <summary>
        /// Row being placed during the walk; stays null until SaveData assigns it, and a visit that
        /// sees null starts SaveData instead of descending.
        /// </summary>
        private DataRowEx currentRow;
        private string[] requestPath = new string[4];

        public CacheRequestSaveColumns(ElrinexCache cache)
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

        public override RequestStatus Status
        {
            get { return RequestStatus.Ok; }
        }

        /// <summary>
        /// Does nothing unless Data has all four name columns. For example, if the target is a
        /// schema, the catalog and schema fields are ignored and each row lands in a table of that
        /// schema.
        /// </summary>
        public void SaveData(CacheNode target)
        {
            if (target == null)
            {
                return;
            }
            bool correctTable;
            correctTable = (data != null) && data.Columns.Contains("CATALOG_NAME") && data.Columns.Contains("SCHEMA_NAME") &&
                data.Columns.Contains("COLUMN_NAME") && data.Columns.Contains("TABLE_NAME");
            if (!correctTable)
            {
                return;
            }

            bool correctRow;
            foreach (DataRowEx row in data.Rows)
            {

                // Rows with no table or column name cannot name a node to create, so they are not
                // sent down the tree.
                correctRow = (!System.DBNull.Value.Equals(row["TABLE_NAME"]) &&
                            !System.DBNull.Value.Equals(row["COLUMN_NAME"]));
                currentRow = row;
                if (correctRow)
                {
                    // The path argument is null; the descent is driven entirely by currentRow.
                    target.AcceptRequest(this, null);
                }
            }

        }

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

            // A row with a null schema goes to the catalog's unnamed schema, so its columns are
            // still stored.
            if (!System.DBNull.Value.Equals(currentRow["SCHEMA_NAME"]))
            {
                if (nodeCatalog.DictionarySchemes.ContainsKey((string)currentRow["SCHEMA_NAME"]))
                {
                    // An existing schema is reused; a new one is created only on the first row
                    // that names it.
                    nodeCatalog.DictionarySchemes[(string)currentRow["SCHEMA_NAME"]].AcceptRequest(this, path);
                }
                else
                {
                    nodeCatalog.AddNodeSchema((string)currentRow["SCHEMA_NAME"]).AcceptRequest(this, path);
                }
            }
            else
            {
                nodeCatalog.GetNoNameSchema().AcceptRequest(this, path);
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

            // A null catalog name sends the row to the root's unnamed catalog, which mirrors the
            // schema handling.
            if (!System.DBNull.Value.Equals(currentRow["CATALOG_NAME"]))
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
                nodeRoot.GetNoNameCatalog().AcceptRequest(this, path);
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

            // TABLE_NAME is not checked for DBNull here because SaveData sends on only rows where
            // it is set.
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

            CacheNode column;

            // If several rows name the same column, each one's SaveRow goes to the same column
            // node.
            if (nodeTable.DictionaryColumns.ContainsKey((string)currentRow["COLUMN_NAME"]))
            {
                column =
                    nodeTable.DictionaryColumns[(string)currentRow["COLUMN_NAME"]];
            }
            else
            {
                column =
                    nodeTable.AddNodeColumn((string)currentRow["COLUMN_NAME"]);


            }
            column.SaveRow(currentRow);
            // Full marks the column as loaded from a row, whether the column node was found or
            // newly added.
            column.Full = true;
        }

        /// <summary>
        /// Columns are the end of this walk: the table visit updates them directly, so this visit
        /// and the ones below do nothing.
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
