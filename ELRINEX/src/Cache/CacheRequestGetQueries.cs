/*
 * Walks the whole tree with no path filter: the root, every catalog, and every schema, of whose
 * children only table nodes are visited. Only the table level writes, reading catalog and schema
 * from the visit path it is given. Status is fixed at Ok, so a cache without queries is not
 * reported as missing data.
 */
using System;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Appends every cached query table to a given table of tables, skipping rows it already
	/// holds; GetTables uses it so queries show up under any narrowed catalog/schema path.
	/// </summary>
	internal class CacheRequestGetQueries : CacheRequest
	{
		private ElrinexCache parent;
		private DataTableEx data;

		public CacheRequestGetQueries(ElrinexCache cache, DataTableEx data)
		{
			parent = cache;
			this.data = data;
		}

		public override ElrinexCache Parent { get { return parent; } }
		/// <summary>
		/// Null, so there is no filter to fill before the walk.
		/// </summary>
		public override string[] Path { get { return null; } }
		public override DataTableEx Data { get { return data; } set { data = value; } }
		public override RequestStatus Status { get { return RequestStatus.Ok; } }

		public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
		{
			// A null data stops the walk here, and the lower visits do not check it again.
			if (nodeRoot == null || data == null)
				return;
			foreach (CacheNode child in nodeRoot.Children)
				child.AcceptRequest(this, path);
		}

		public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
		{
			if (nodeCatalog == null)
				return;
			foreach (CacheNode child in nodeCatalog.Children)
				child.AcceptRequest(this, path);
		}

		public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
		{
			if (nodeSchema == null)
				return;
			foreach (CacheNode child in nodeSchema.Children)
				if (child is CacheNodeTable)
					child.AcceptRequest(this, path);
		}

		public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path)
		{
			// Only query tables with full details are copied; other table types and incomplete
			// queries are skipped.
			if (nodeTable == null || nodeTable.TableType != ElrinexTableTypes.Query || !nodeTable.Full)
				return;
			// A row with the same table, catalog and schema names means the query is already
			// listed; the as casts turn DBNull into null, so a DBNull column matches a null path
			// entry.
			foreach (DataRowEx row in data.Rows)
				if (string.Equals(row["TABLE_NAME"] as string, nodeTable.Name)
					&& string.Equals(row["CATALOG_NAME"] as string, path[0])
					&& string.Equals(row["SCHEMA_NAME"] as string, path[1]))
					return;
			DataRowEx newRow = data.NewRow();
			nodeTable.LoadRow(newRow);
			data.Rows.Add(newRow);
			// Catalog and schema come from the visit path and override LoadRow; null entries are
			// stored as DBNull.Value.
			newRow["CATALOG_NAME"] = (object)path[0] ?? DBNull.Value;
			newRow["SCHEMA_NAME"] = (object)path[1] ?? DBNull.Value;
		}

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
	}
}
