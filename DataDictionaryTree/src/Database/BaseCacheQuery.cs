/*
 * Cache node for a query that is always editable, reports itself as a query and serves as its own
 * parent table. The parameterless OpenSchema does nothing; its columns are loaded through the
 * overload that reads fields from a supplied table definition.
 */
using CCDB;

namespace DataDictionaryTree.Database
{
    /// <summary>
    /// Ячейка кеша для хранения запроса из redefined
    /// </summary>
    class BaseCacheQuery : BaseCacheTable
    {
        public BaseCacheQuery(IDefTable table, BaseCacheItem parent, string catalog, string schema)
            : base(table, parent, catalog, schema)
        {
        }

        public override bool Editable
        {
            get
            {
                return
                    true;
            }
        }

        public override BaseCacheTable ParentTable
        {
            get
            {
                // Returning itself makes the query the owning table of its columns.
                return this;
            }
        }

        public override void Accept(BaseCacheVisitor visitor)
        {
            // A null visitor is ignored instead of being dispatched.
            if (visitor == null)
                return;
            visitor.Visit(this);
        }

        public override bool IsQuery
        {
            get
            {
                return
                    true;
            }
        }

        public override void OpenSchema()
        {
        }

        /// <summary>
        /// Sets ChildrenLoaded before opening the definition, then appends one BaseCacheColumn per
        /// field in field order, without clearing existing children first. The connection is only
        /// checked for null. If either argument is null, nothing changes and ChildrenLoaded keeps
        /// its value.
        /// </summary>
        public void OpenSchema(IConnection connection, IDefTable table)
        {
            if (connection == null || table == null)
                return;
            ChildrenLoaded = true;
            table.OpenSchema();
            for (int fieldIndex = 0; fieldIndex < (table).Fields.Count; fieldIndex++)
                Children.Add(new BaseCacheColumn(table.Fields[fieldIndex], this, false));
        }

    } // class BaseCacheQuery
} // namespace DataDictionaryTree.Database
