using System;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Класс содержит запрос на сохранение первичных ключей.
	/// </summary>
	class CacheRequestSavePrimaryKeys: CacheRequest
	{
		#region Данные
		
		/// <summary>
		/// Ссылка на родителя.
		/// </summary>
		private ElrinexCache parent;
		
		/// <summary>
		/// Данные.
		/// </summary>
		private DataTableEx data;
		
		/// <summary>
		/// Инкапсулирует текущый обрабатываемый ряд данных.
		/// </summary>
		private DataRowEx currentRow;
		
		/// <summary>
		/// Маршрут для сохранения данных.
		/// </summary>
		private string[] requestPath = new string[4];

		#endregion

		#region Методы
		
		/// <summary>
		/// Save request for primary keys; it walks the cache graph root to catalog to schema to
		/// table, once per data row.
		/// </summary>
		public CacheRequestSavePrimaryKeys(ElrinexCache cache)
		{
			parent = cache;
		}
		
		#region CacheRequest
		
		/// <summary>
		/// Внутренний метод, выполняющий роль 
		/// доступа к внутреннему объекту parent.
		/// </summary>
		public override ElrinexCache Parent 
		{
			get { return parent; }
		}
		
		/// <summary>
		/// Маршрут продвижения запроса рекадиющий сохранить
		/// данные.
		/// </summary>
		public override string[] Path 
		{
			get { return requestPath; }
		}

		/// <summary>
		/// Полезные данные, сохраняемые графом.
		/// </summary>
		public override DataTableEx Data 
		{
			get { return data; }
			set { data = value; }
		}
		
		/// <summary>
		/// Для запроса на сохранение состояние сразу завершено.
		/// </summary>
		public override RequestStatus Status 
		{
			// A save request completes at once, so it always reports Ok.
			get { return RequestStatus.Ok; }
		}
		
		/// <summary>
		/// Сохраняет в граф кеша запросом полученные данные.
		/// </summary>
		/// <param name="target"></param>
		public void SaveData(CacheNode target)
		{
			if (target == null)
			    return;
			// The four key columns must exist; rows without a table or column name are skipped.
			if (data == null || ! data.Columns.Contains("PK_TABLE_CATALOG")
			    || !data.Columns.Contains("PK_TABLE_SCHEMA") || !data.Columns.Contains("PK_TABLE_NAME")
			    || !data.Columns.Contains("PK_COLUMN_NAME"))
			    return;

			bool tableNameFound = false;
			bool columnNameFound = false;
			foreach (DataRowEx row in data.Rows)
			{
				tableNameFound = !DBNull.Value.Equals(row["PK_TABLE_NAME"]);
				columnNameFound = !DBNull.Value.Equals(row["PK_COLUMN_NAME"]);
				// currentRow stays set to the last row after the loop, so later visits route that
				// row instead of restarting SaveData.
				currentRow = row;
				if (tableNameFound && columnNameFound)
				    target.AcceptRequest(this, null);
			}
		}
		
		/// <summary>
		/// Выполняет посещение узла-каталога.
		/// </summary>
		/// <param name="nodeCatalog">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			if (nodeCatalog == null)
				return;
			
			// With no current row the visit starts the whole save from this node; with one it
			// passes the row one level down.
			if (currentRow == null)
			{
				SaveData(nodeCatalog);
				return;
			}

			if (!DBNull.Value.Equals(currentRow["PK_TABLE_SCHEMA"]))
			{
				// A null schema routes to the unnamed schema, and a missing named schema is
				// created on the way.
				if (nodeCatalog.DictionarySchemes.ContainsKey((string)currentRow["PK_TABLE_SCHEMA"]))
				    nodeCatalog.DictionarySchemes[(string)currentRow["PK_TABLE_SCHEMA"]].AcceptRequest(this, path);
				else
					nodeCatalog.AddNodeSchema((string)currentRow["PK_TABLE_SCHEMA"]).AcceptRequest(this, path);
			}
			else
				nodeCatalog.GetNoNameSchema().AcceptRequest(this, path);
		}
		
		/// <summary>
		/// Выполняет посещение узла-корня.
		/// </summary>
		/// <param name="nodeRoot">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			if (nodeRoot == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeRoot);
				return;
			}

			if (!DBNull.Value.Equals(currentRow["PK_TABLE_CATALOG"]))
			{
				// A null catalog routes to the unnamed catalog, and a missing named catalog is
				// created on the way.
				if (nodeRoot.DictionaryCatalogs.ContainsKey((string)currentRow["PK_TABLE_CATALOG"]))
				    nodeRoot.DictionaryCatalogs[(string)currentRow["PK_TABLE_CATALOG"]].AcceptRequest(this, path);
				else
					nodeRoot.AddNodeCatalog((string)currentRow["PK_TABLE_CATALOG"]).AcceptRequest(this, path);
			}
			else
				nodeRoot.GetNoNameCatalog().AcceptRequest(this, path);	
		}
		
		/// <summary>
		/// Выполняет посещение узла-схемы.
		/// </summary>
		/// <param name="nodeSchema">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if (nodeSchema == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeSchema);
				return;
			}

			// The table name is non-null here because SaveData sends only rows that have one.
			if (nodeSchema.DictionaryTable.ContainsKey((string)currentRow["PK_TABLE_NAME"]))
				nodeSchema.DictionaryTable[(string)currentRow["PK_TABLE_NAME"]].AcceptRequest(this, path);
			else
				nodeSchema.AddNodeTable((string)currentRow["PK_TABLE_NAME"]).AcceptRequest(this, path);
		}
		
		/// <summary>
		/// Выполняет посещение узла-таблицы.
		/// </summary>
		/// <param name="nodeTable">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			if (nodeTable == null)
				return;
			
			if (currentRow == null)
			{
				SaveData(nodeTable);
				return;
			}

			CacheNode currentColumn;
			
			// Repeated rows for the same key column overwrite the stored row of the existing node
			// instead of adding another.
			if (nodeTable.DictionaryPrimaryKeys.ContainsKey((string)currentRow["PK_COLUMN_NAME"]))
			    currentColumn = nodeTable.DictionaryPrimaryKeys[(string)currentRow["PK_COLUMN_NAME"]];
			else
				currentColumn = nodeTable.AddNodePrimaryKey((string)currentRow["PK_COLUMN_NAME"]);
			
			currentColumn.SaveRow(currentRow);
			currentColumn.Full = true;
		}
		
		/// <summary>
		/// Выполняет посещение узла-стобца.
		/// </summary>
		/// <param name="column">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeColumn(CacheNodeColumn column, string[] path)
		{

		}
		
		/// <summary>
		/// Выполняет посещение узла-первичного ключа.
		/// </summary>
		/// <param name="nodePrimaryKey">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
		{

		}
		
		/// <summary>
		/// Выполняет посещение узла-внешнего ключа.
		/// </summary>
		/// <param name="nodeForeignKey">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
		{

		}
		
		/// <summary>
		/// Выполняет посещение узла-процедуры.
		/// </summary>
		/// <param name="nodeProcedure">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
		{

		}
		
		/// <summary>
		/// Выполняет посещение узла-параметра процедуры.
		/// </summary>
		/// <param name="nodeProcedureParameter">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeProcedureParameter(
			CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
		{
			
		}
		
		/// <summary>
		/// Выполняет посещение узла-действия.
		/// </summary>
		/// <param name="nodeTableAction">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
		{

		}
		
		/// <summary>
		/// Выполняет посещение узла-события.
		/// </summary>
		/// <param name="nodeTableEvent">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
		{

		}
		
		/// <summary>
		/// Выполняет посещение узла-группы событий.
		/// </summary>
		/// <param name="nodeTableEventGroup">Ссылка на посещаемый узел.</param>
		/// <param name="path">Маршрут обработки запроса.</param>
		public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
		{
			
		}
		#endregion
		#endregion
	}
}
