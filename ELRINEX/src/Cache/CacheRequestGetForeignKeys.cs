/*
 * Collects cached foreign keys into a table created from the foreign-key template by walking the
 * cache tree: root, catalog, schema, table, foreign key. The caller fills Path with catalog,
 * schema, table and column name, where null means every item at that level. At each level the
 * visitor reads its entry to choose between visiting every child and visiting the one named child.
 * A level may answer for all children only when its AllForeignKeys flag says the cache holds them
 * all; otherwise Status becomes NoRecord. A key node not marked Full sets NoData.
 */
namespace ELRINEX.Cache
{
	/// <summary>
	/// Запрос сбора внешних ключей.
	/// </summary>
	internal class CacheRequestGetForeignKeys : CacheRequest
	{
		#region Private fields
		private ElrinexCache parent;
		private DataTableEx data;
		private RequestStatus status;
		/// <summary>
		/// Filled by the caller through Path; indexes 0 to 3 are catalog, schema, table and
		/// foreign-key column name, with null meaning every item at that level.
		/// </summary>
		private string[] requestPath = new string[4];
		#endregion

		#region Constructors
		public CacheRequestGetForeignKeys(ElrinexCache cache)
		{
			// Rows from every visited key accumulate in this table; setting Data to null makes
			// each visitor return at once.
			data = DataTablesTemplates.CreateForeignKeys();
			parent = cache;
		}
		#endregion

		#region CacheRequest overrides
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
			get { return data; }
			set { data = value; }
		}

		public override RequestStatus Status
		{
			get { return status; }
		}

		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			if (nodeCatalog == null)
				return;
			if (data == null)
				return;
			
			// Определяем режим поиска
			string schema = requestPath[1];
			// No schema named: answering with all schemas is valid only if the catalog holds all
			// its foreign keys.
			if (schema == null)
			{
				if (nodeCatalog.AllForeignKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				// Ищем все внешние ключи
				foreach (CacheNode child in nodeCatalog.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			// Ищем внешние ключи заданной схемы
			if (nodeCatalog.DictionarySchemes.ContainsKey(schema))
			{
				nodeCatalog.DictionarySchemes[schema].AcceptRequest(this, path);
				return;
			}

			// The named schema is absent; if the catalog holds all keys, the absence is a real
			// empty result and status is left as it was.
			if (nodeCatalog.AllForeignKeys == false)
				status = RequestStatus.NoRecord;
		}

		public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
		{
			if (nodeForeignKey == null)
				return;
			if (data == null)
				return;
			// A key node without full data is not turned into a row, so the request reports NoData
			// instead of adding a partial one.
			if (nodeForeignKey.Full == false)
			{
				status = RequestStatus.NoData;
				return;
			}
			// LoadRow fills the row from cached metadata, then the path overrides catalog, schema
			// and table, since the node does not store FK_TABLE_CATALOG; e.g. path
			// {"db","dbo","Orders","CustomerId"} sets those three columns to db, dbo and Orders.
			DataRowEx row = data.NewRow();
			nodeForeignKey.LoadRow(row);
			data.Rows.Add(row);

			// Устанавливаем внешние ключи от имен в путях

			if (path.Length > 0)
				row["FK_TABLE_CATALOG"] = path[0];
			if (path.Length > 1)
				row["FK_TABLE_SCHEMA"] = path[1];
			if (path.Length > 2)
				row["FK_TABLE_NAME"] = path[2]; 
		}

		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			if (nodeRoot == null)
				return;
			if (data == null)
				return;

			// Определяем режим поиска
			string catalog = requestPath[0];
			// No catalog named: walk every catalog, but only when the root holds all foreign keys.
			if (catalog == null)
			{
				if (nodeRoot.AllForeignKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				// Ищем внешние ключи всех схем всех каталогов
				foreach (CacheNode child in nodeRoot.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			// Ищем внешние ключи всех схем заданного каталога	
			if (nodeRoot.DictionaryCatalogs.ContainsKey(catalog))
			{
				nodeRoot.DictionaryCatalogs[catalog].AcceptRequest(this, path);
				return;
			}

			if (nodeRoot.AllForeignKeys == false)
				status = RequestStatus.NoRecord;
		}

		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if (nodeSchema == null)
				return;
			if (data == null)
				return;

			// Определяем режим поиска
			string table = requestPath[2];
			if (table == null)
			{
				if (nodeSchema.AllForeignKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				// Ищем внешние ключи всех таблиц заданной схемы
				foreach (CacheNode child in nodeSchema.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			// Ищем внешние ключи заданной таблицы
			bool checklist = false;
			// checklist is true when, for every object kind the parent cache shows (aliases,
			// synonyms, system tables, system views, tables, views), this schema holds the
			// complete list; then a missing table name means the table does not exist rather than
			// that it was not cached.
			if ((nodeSchema.AllAliases || parent.ShowAliases == false)
				&& (nodeSchema.AllSynonyms || parent.ShowSynonyms == false)
				&& (nodeSchema.AllSystemTables || parent.ShowSystemTables == false)
				&& (nodeSchema.AllSystemViews || parent.ShowSystemViews == false)
				&& (nodeSchema.AllTables || parent.ShowTables == false)
				&& (nodeSchema.AllViews || parent.ShowViews == false))
				checklist = true;

			if (nodeSchema.DictionaryTable.ContainsKey(table))
			{
				nodeSchema.DictionaryTable[table].AcceptRequest(this, path);
				return;
			}

			// NoRecord is set only if neither the schema's foreign-key list nor its object lists
			// are complete.
			if (nodeSchema.AllForeignKeys == false && checklist == false)
				status = RequestStatus.NoRecord;
		}

		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			if (nodeTable == null)
				return;
			if (data == null)
				return;

			// Определяем режим поиска
			string table = requestPath[3];
			// requestPath[3] is the column name, looked up as a key of DictionaryForeignKeys.
			if (table == null)
			{
				if (nodeTable.AllForeignKeys == false)
				{
					status = RequestStatus.NoRecord;
					return;
				}
				// Ищем все внешние ключи таблицы
				foreach (CacheNode child in nodeTable.Children)
				{
					child.AcceptRequest(this, path);
				}
				return;
			}

			// Ищем внешний ключ заданного столбца
			if (nodeTable.DictionaryForeignKeys.ContainsKey(table))
			{
				nodeTable.DictionaryForeignKeys[table].AcceptRequest(this, path);
				return;
			}

			// At table level a missing column key always yields NoRecord, whatever AllForeignKeys
			// says.
			status = RequestStatus.NoRecord;
		}
		#endregion

		#region CacheRequest irrelevant overrides
		/// <summary>
		/// Other node kinds hold no foreign keys and are ignored by this request.
		/// </summary>
		public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
		{ }

		public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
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
