/*
 * Loads a table of procedure metadata into the cache tree, creating catalog, schema and procedure
 * nodes as needed. A caller sets Data and dispatches the request to a root, catalog or schema
 * node. No row is current yet, so that node's visit calls SaveData, which checks the required
 * columns and replays the request from the same node once for each row that has a procedure name.
 * On each replay the visits route by the current row: root by CATALOG_NAME, catalog by
 * SCHEMA_NAME, and schema stores the row in the procedure node named by PROCEDURE_NAME. Other node
 * kinds ignore the request.
 */
using System;
using System.Linq;

namespace ELRINEX.Cache
{
    /// <summary>
    /// Загружает в кеш перечнь процедур из указанного источника.
    /// </summary>
    internal class CacheRequestSaveProcedures : CacheRequest
    {
        ElrinexCache parent;
        /// <summary>
        /// Source rows set by the caller before dispatch; the expected columns are CATALOG_NAME,
        /// SCHEMA_NAME and PROCEDURE_NAME.
        /// </summary>
        DataTableEx data;
        /// <summary>
        /// Row being routed during a replay from SaveData; while it is null, a visit treats its
        /// node as the entry point and starts SaveData on it.
        /// </summary>
        DataRowEx currentRow;

        /// <summary>
        /// Returned by Path; the visits here neither read nor write it.
        /// </summary>
        string[] requestPath = new string[3];

        public CacheRequestSaveProcedures(ElrinexCache cache)
        {
            parent = cache;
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
            get
            {
                return requestPath;
            }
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
            get
            {
                return RequestStatus.Ok;
            }
        }

        /// <summary>
        /// Сохраняет результат выполнения запроса.
        /// </summary>
        /// <param name="target">Узел дерева, на котором был запущен запрос</param>
        public void SaveData(CacheNode target)
        {
            if (target == null)
            {
                return;
            }

            // A missing table or any missing one of the three columns ends the call with nothing
            // stored, instead of raising an error.
            bool isCorrectData = (data != null)
                && data.Columns.Contains("CATALOG_NAME")
                && data.Columns.Contains("SCHEMA_NAME")
                && data.Columns.Contains("PROCEDURE_NAME");

            if (!isCorrectData)
            {
                return;
            }

            foreach (DataRowEx row in data.Rows)
            {
                // Rows whose procedure name is DBNull are skipped. The replay starts at target, so
                // starting from a schema node ignores the row's catalog and schema names. Example:
                // rows (C1, S1, P1) and (C1, S1, P2) sent to the root yield catalog C1, schema S1
                // and two procedure nodes.
                bool emtyProcedureName = DBNull.Value.Equals(row["PROCEDURE_NAME"]);
                currentRow = row;

                if (!emtyProcedureName)
                {
                    // Path is null on replay; the visits only pass it along.
                    target.AcceptRequest(this, null);
                }
            }
        }

        #region Чтение значений узлов

        public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
        {
            if (nodeCatalog == null)
            {
                return;
            }

            // Entry point: no row is being routed yet, so this catalog becomes the target of
            // SaveData.
            if (currentRow == null)
            {
                SaveData(nodeCatalog);
                return;
            }

            // An existing schema is reused by name, otherwise AddNodeSchema creates it, and the
            // request continues into it for the same row.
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
            else // если имя схемы не указано в таблице базы данных
            {
                // DBNull schema names all go to the one unnamed schema node returned by
                // GetNoNameSchema.
                CacheNode noNameScheme = nodeCatalog.GetNoNameSchema();
                noNameScheme.AcceptRequest(this, path);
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

            // Same lookup-or-create step as for schemas, keyed by CATALOG_NAME; DBNull catalog
            // names go to the unnamed catalog.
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
            else // если имя каталога не указано в таблице базы данных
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

            // Entry point at schema level: catalog and schema names of the rows will not be
            // consulted.
            if (currentRow == null)
            {
                SaveData(nodeSchema);
                return;
            }

            CacheNode node;

            // Deepest step: find or add the procedure node, copy the row into it with SaveRow and
            // mark it Full; a procedure name seen twice in one schema reaches the same node, and
            // SaveRow runs on it twice.
            if (nodeSchema.DictionaryProcedures.ContainsKey((string)currentRow["PROCEDURE_NAME"]))
            {
                node = nodeSchema.DictionaryProcedures[(string)currentRow["PROCEDURE_NAME"]];
            }
            else
            {
                node = nodeSchema.AddNodeProcedures((string)currentRow["PROCEDURE_NAME"]);
            }

            node.SaveRow(currentRow);
            node.Full = true;
        }

        #endregion

        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }

        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
            // логически обрабатывать нечего, все содержимое обработано на уровне VisitNodeSchema
        }
    }
}
