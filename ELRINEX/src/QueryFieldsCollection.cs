/*
 * Keeps the fields of one query as an ordered Collection<QueryField>, plus a marked subset that
 * can be removed in one step. The overridden ClearItems, RemoveItem and SetItem keep the marked
 * list a subset of the items whenever entries leave. ResolveName builds a display name for a
 * field, adding table, schema and catalog only as far as other fields with the same column name
 * require. Any qualified name it builds is recorded in RenamedFieldsDictionary under a path made
 * from Catalog, Schema and QueryName.
 */
namespace ELRINEX
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;

    internal class QueryFieldsCollection : Collection<QueryField>
	{
        private const string SEPARATOR = ".";

        /// <summary>
        /// Marked fields, compared by value; MarkField adds only entries present in the collection
        /// and not yet marked, so it holds no duplicates.
        /// </summary>
        private Collection<QueryField> _marked;
        /// <summary>
        /// Maps a path built by DBPathParser.GenQueryFieldPath to the qualified name ResolveName
        /// chose; the setter replaces the whole dictionary.
        /// </summary>
        private Dictionary<string, string> _renamedFields;

        private string _queryCatalog = string.Empty;
        private string _querySchema = string.Empty;
        private string _queryName = string.Empty;

		public QueryFieldsCollection()
		{
            _marked = new Collection<QueryField>();
            _renamedFields = new Dictionary<string, string>();
        }

        public string Catalog
        {
            get { return this._queryCatalog; }
            set { this._queryCatalog = value; }
        }

        public string Schema
        {
            get { return this._querySchema; }
            set { this._querySchema = value; }
        }

        public string QueryName
        {
            get { return this._queryName; }
            set { this._queryName = value; }
        }

        public Dictionary<string, string> RenamedFieldsDictionary
        {
            get { return this._renamedFields; }
            set { this._renamedFields = value; }
        }

		public void Add(DataTableEx dtable)
		{
			this.Add(dtable, null);
		}

		public void Add(DataTableEx dtable, string tableAlias)
		{
			foreach (DataRowEx row in dtable.Rows)
			{
                this.Add(row, tableAlias);
			}
		}

        public DataTableEx GenerateDataTable()
        {
            return null;
        }

        public void MarkField(QueryField field)
        {
            if (!_marked.Contains(field) && Contains(field))
                _marked.Add(field);
        }

        public void RemoveMarked()
        {
            // Each Remove calls RemoveItem, which edits _marked; enumerating _marked while that
            // happens would throw InvalidOperationException, so the loop runs over a copy.
            Collection<QueryField> localCopy = new Collection<QueryField>();
            foreach (QueryField field in _marked)
            {
                localCopy.Add(field);
            }
            foreach (QueryField field in localCopy)
            {
                Remove(field);
            }
            // Leaves the marked list empty even if some marked value was no longer among the
            // items.
            _marked.Clear();
        }

        public void UnMarkField(QueryField field)
        {
            if (_marked.Contains(field) && Contains(field))
                _marked.Remove(field);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _marked.Clear();
        }

        protected override void RemoveItem(int index)
        {
            // Read before the base call drops it, so the matching marked entry can be removed too.
            QueryField field = base[index];
            if (_marked.Contains(field))
                _marked.Remove(field);
            base.RemoveItem(index);
        }

        protected string ResolveName(QueryField p)
        {
            // Find any colisions
            Collection<QueryField> colisions = new Collection<QueryField>();
            foreach (QueryField field in this)
            {
                if (Object.Equals(p.ColumnName, field.ColumnName))
                    colisions.Add(field);
            }
            // Removes one copy of p itself so only other fields count as collisions; because
            // equality is by value, an identical duplicate of p still counts.
            colisions.Remove(p);

            // With no other field of the same column name, the bare ColumnName is returned and
            // nothing is recorded.
            if (colisions.Count == 0)
                return (string)p.ColumnName;

            {
                bool needSchema = false;
                bool needTable = false;

                // needTable is set when a colliding field shares p's TableName, and needSchema
                // when it shares TableName and SchemaName. Example: p is C.S.T.ID; a field U.ID
                // sets neither and gives 'T.ID'; a field S2.T.ID sets needTable and gives
                // 'S.T.ID'; a field S.T.ID from another catalog sets both and gives 'C.S.T.ID'.
                foreach (QueryField field in colisions)
                {
                    if (Object.Equals(field.TableName, p.TableName))
                    {
                        needTable = true;
                        if (Object.Equals(field.SchemaName, p.SchemaName))
                            needSchema = true;
                    }
                }
                {
                    string result = string.Empty;
                    // needSchema prefixes the catalog and needTable the schema, each followed by
                    // SEPARATOR.
                    if (needSchema) result += Convert.ToString(p.CatalogName) + SEPARATOR;
                    if (needTable) result += Convert.ToString(p.SchemaName) + SEPARATOR;
                    result += (string)p.TableName + SEPARATOR + (string)p.ColumnName;
                    {
                        string fullPath = DBPathParser.GenQueryFieldPath(Schema, Catalog, QueryName, (string)p.TableName, (string)p.OriginalName);
                        // Only the first name resolved for a path is stored; later calls still
                        // return their freshly built result.
                        if (!_renamedFields.ContainsKey(fullPath))
                            _renamedFields.Add(fullPath, result);
                        return result;
                    }
                }
            }
        }

        protected override void SetItem(int index, QueryField item)
        {
            // The entry being replaced loses its mark; the new item starts unmarked.
            QueryField field = base[index];
            if (_marked.Contains(field))
                _marked.Remove(field);
            base.SetItem(index, item);
        }

        private void Add(DataRowEx row, string tableAlias)
        {
        }
	}
}
