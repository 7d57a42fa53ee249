/*
 * Cache node for a database schema; it is read-only, has no parent table, and its OpenSchema loads
 * nothing. Its visibility also depends on how many children it reports, so a schema with no
 * children is hidden.
 */
using System;
using System.Linq;
using CCDB;

namespace DataDictionaryTree.Database
{
    /// <summary>
    /// Ячейка кеша для хранения схемы
    /// </summary>
    class BaseCacheSchema : BaseCacheDbObject
    {
        private BaseCacheCountChildrenStrategy countChildrenStrategy;

        public BaseCacheSchema(IDefSchema schema, BaseCacheItem parent)
            :
                base(schema.Name, parent)
        {
        }

        public override bool Editable
        {
            get
            {
                return
                    false;
            }
        }

        public override BaseCacheTable ParentTable
        {
            get
            {
                return null;
            }
        }

        public override bool Visible
        {
            get
            {
                // Hidden when the base says so or when ChildrenCount returns zero.
                return
                    base.Visible && !(0 == ChildrenCount());
            }
            protected set
            {
                base.Visible = value;
            }
        }

        public override void Accept(BaseCacheVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override int ChildrenCount()
        {
            // With a strategy set, category folders are counted by their contents (see
            // BaseCacheCountChildrenStrategy); otherwise the base count is used.
            if (countChildrenStrategy != null)
                return
                    countChildrenStrategy.Count();
            else
                return
                    base.ChildrenCount();
        }

        public override void OpenSchema()
        {
        }

    } // class BaseCacheSchema
} // namespace DataDictionaryTree.Database
