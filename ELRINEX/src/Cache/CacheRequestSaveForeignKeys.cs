using System;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Request para guardar todas las foreignkeys devueltas en un datatable.
	/// </summary>
	internal class CacheRequestSaveForeignKeys : CacheRequest
	{
		/// <summary>
		/// El padre.
		/// </summary>
		private ElrinexCache parent;
		/// <summary>
		/// Contenedor de datos a guardar.
		/// </summary>
		private DataTableEx data;

		/// <summary>
		/// Fila actual.
		/// </summary>
		private DataRowEx currentRow;

		/// <summary>
		/// Path asignado en la request
		/// </summary>
		private string[] requestPath = new string[4];

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="cache">The cache.</param>
		public CacheRequestSaveForeignKeys(ElrinexCache cache)
		{
			// The cache is the only state set here; the data table comes later through Data, and
			// the request path array stays as four nulls because nothing here writes to it.
			this.parent = cache;
		}

		#region padres e hijos
		/// <summary>
		/// Obtiene la cache asociada.
		/// </summary>
		/// <value>The parent.</value>
		public override ElrinexCache Parent
		{
			get { return parent; }
		}

		/// <summary>
		/// Obtiene los datos del request
		/// </summary>
		/// <value>The data.</value>
		public override string[] Path
		{
			get { return requestPath; }
		}
		/// <summary>
		/// Obtiene la data.
		/// </summary>
		/// <value>The data.</value>
		public override DataTableEx Data
		{
			get { return data; }
			set { data = value; }
		}
		/// <summary>
		/// Obtiene el estado.
		/// </summary>
		/// <value>The status.</value>
		public override RequestStatus Status
		{
			get { return RequestStatus.Ok; }
		}
		#endregion

		/// <summary>
		/// Guarda la data en el nodo proporcionado
		/// </summary>
		/// <param name="target"></param>
		public void SaveData(CacheNode target)
		{
			// A null target ends the save silently, as does a null or incomplete data table a few
			// lines below.
			if (target == null)
				return;

			// Busca la especificacion de la fila
			bool isTableDefinition = data != null
				&& data.Columns.Contains(DataTablesTemplates.FK_TABLE_CATALOG)
				&& data.Columns.Contains(DataTablesTemplates.FK_TABLE_SCHEMA)
				&& data.Columns.Contains(DataTablesTemplates.FK_TABLE_NAME)
				&& data.Columns.Contains(DataTablesTemplates.FK_COLUMN_NAME);
			// All four foreign-key columns must be present; a table missing any one of them saves
			// nothing at all.
			if (!isTableDefinition)
				return;

			// Si tiene tabla y column, acepta el request
			bool accept;
			// Each row is routed separately from the top of the tree, so one data table can fill
			// many catalogs, schemas and tables in a single call.
			foreach (DataRowEx row in data.Rows)
			{
				// Rows with a null table or column name are skipped, because both names become
				// dictionary keys further down the tree.
				accept = row[DataTablesTemplates.FK_TABLE_NAME] != DBNull.Value && row[DataTablesTemplates.FK_COLUMN_NAME] != DBNull.Value;
				// currentRow is set before the descent because every Visit method reads it; after
				// the loop it keeps the last row, so later visits take the per-row branch rather
				// than the bulk one.
				currentRow = row;
				if (accept)
					target.AcceptRequest(this, null);
			}
		}

		/// <summary>
		/// Visita un nodo cat?logo
		/// </summary>
		/// <param name="nodeCatalog">The node catalog.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			// Si no se encuentra el cat?logo o la data no est?, sale.
			if (nodeCatalog == null)
				return;

			// Si es bulk, actualiza el nodo directamente
			if (currentRow == null)
			{
				// currentRow is null only before SaveData has run, so starting the request on a
				// node with no row routes the whole data table from that node downward.
				SaveData(nodeCatalog);
				return;
			}

			// Busca el nodo
			if (currentRow[DataTablesTemplates.FK_TABLE_SCHEMA] != DBNull.Value)
			{
				// Si el cat?logo existe, carga la informaci?n en ese
				if (nodeCatalog.DictionarySchemes.ContainsKey((string)currentRow[DataTablesTemplates.FK_TABLE_SCHEMA]))
					nodeCatalog.DictionarySchemes[(string)currentRow[DataTablesTemplates.FK_TABLE_SCHEMA]].AcceptRequest(this, path);
					// Si no lo encuentra, lo crea
				else
					nodeCatalog.AddNodeSchema((string)currentRow[DataTablesTemplates.FK_TABLE_SCHEMA]).AcceptRequest(this, path);
			}
			else
				nodeCatalog.GetNoNameSchema().AcceptRequest(this, path);
		}

		/// <summary>
		/// Visita un nodo ra?z.
		/// </summary>
		/// <param name="nodeRoot">The node root.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			// Si no se encuentra el cat?logo o la data no est?, sale.
			if (nodeRoot == null)
				return;

			// Si es bulk, actualiza el nodo directamente
			if (currentRow == null)
			{
				// Same bulk entry as the catalog visit, starting at the root instead.
				SaveData(nodeRoot);
				return;
			}

			// Busca si la fila tiene nombre de catalogo
			if (currentRow[DataTablesTemplates.FK_TABLE_CATALOG] != DBNull.Value)
			{
				// Si el cat?logo existe, carga la informaci?n en ese
				if (nodeRoot.DictionaryCatalogs.ContainsKey((string)currentRow[DataTablesTemplates.FK_TABLE_CATALOG]))
					nodeRoot.DictionaryCatalogs[(string)currentRow[DataTablesTemplates.FK_TABLE_CATALOG]].AcceptRequest(this, path);
				// Si no lo encuentra, lo crea
				else
					nodeRoot.AddNodeCatalog((string)currentRow[DataTablesTemplates.FK_TABLE_CATALOG]).AcceptRequest(this, path);
			}
			else
				nodeRoot.GetNoNameCatalog().AcceptRequest(this, path);
		}

		/// <summary>
		/// Visita un nodo schema.
		/// </summary>
		/// <param name="nodeSchema">The node schema.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			// Si no se encuentra la tabla o la data no est?, sale.
			if (nodeSchema == null)
				return;

			// Si es bulk, actualiza el nodo directamente
			if (currentRow == null)
			{
				// Same bulk entry, starting at a schema. Below this, the table name is cast to
				// string without a DBNull check, which holds only because SaveData skips rows with
				// a null table name.
				SaveData(nodeSchema);
				return;
			}

			// Busca el nodo
			if (nodeSchema.DictionaryTable.ContainsKey((string)currentRow[DataTablesTemplates.FK_TABLE_NAME]))
				nodeSchema.DictionaryTable[(string)currentRow[DataTablesTemplates.FK_TABLE_NAME]].AcceptRequest(this, path);
			else
				nodeSchema.AddNodeTable((string)currentRow[DataTablesTemplates.FK_TABLE_NAME]).AcceptRequest(this, path);
		}

		/// <summary>
		/// Visita un nodo tabla.
		/// </summary>
		/// <param name="nodeTable">The node table.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			// Si no se encuentra la tabla o la data no est?, sale.
			if (nodeTable == null)
				return;

			// Si es bulk, actualiza el nodo directamente
			if (currentRow == null)
			{
				// Same bulk entry, starting at a table.
				SaveData(nodeTable);
				return;
			}

			// Busca el nodo
			CacheNode foreignKeysNode;
			// Foreign keys are keyed by the referencing column name, so a second row for the same
			// column overwrites the first in place instead of adding a node.
			if (nodeTable.DictionaryForeignKeys.ContainsKey((string) currentRow[DataTablesTemplates.FK_COLUMN_NAME]))
				foreignKeysNode = nodeTable.DictionaryForeignKeys[(string)currentRow[DataTablesTemplates.FK_COLUMN_NAME]];
			else
				foreignKeysNode = nodeTable.AddNodeForeignKey((string)currentRow[DataTablesTemplates.FK_COLUMN_NAME]);

			// SaveRow clears and refills the node's metadata, so the latest row for a column
			// replaces everything stored before it.
			foreignKeysNode.SaveRow(currentRow);
			// Marking the node full records that it now holds database data, and the flag is
			// written out with the node when it is saved to XML.
			foreignKeysNode.Full = true;
		}

		//
		// M?todos no implementados de nodos que no les guardamos foreign keys
		//

		/// <summary>
		/// Visita un nodo columna.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeColumn(CacheNodeColumn column, string[] path)
		{
		}

		/// <summary>
		/// Visita un nodo PrimaryKey.
		/// </summary>
		/// <param name="nodePrimaryKey">The node primary key.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
		{
		}

		/// <summary>
		/// Visita un nodo FK.
		/// </summary>
		/// <param name="nodeForeignKey">The node foreign key.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
		{
		}

		/// <summary>
		/// Visits the node procedure.
		/// </summary>
		/// <param name="nodeProcedure">The node procedure.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
		{
		}

		/// <summary>
		/// Visits the node procedure parameter.
		/// </summary>
		/// <param name="nodeProcedureParameter">The node procedure parameter.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
		{
		}

		/// <summary>
		/// Visita un nodo TA.
		/// </summary>
		/// <param name="nodeTableAction">The node table action.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
		{
		}

		/// <summary>
		/// Visita un nodo evento.
		/// </summary>
		/// <param name="nodeTableEvent">The node table event.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
		{
		}
		/// <summary>
		/// Visita un nodo grupo de eventos.
		/// </summary>
		/// <param name="nodeTableEventGroup">The node table event group.</param>
		/// <param name="path">The path.</param>
		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
		{
		}

	}
}
