/*
 * Decorates another visitor with a filter. Each Visit overload asks the comparison strategy
 * whether the item matches the Standard entry and passes the item on through the base decorator
 * only when it does. Items that do not match are not passed on at all. Standard starts null and
 * should be set before traversal; the strategy decides what a null standard matches.
 */
using System;
using DataDictionaryTree.Database.Sync;
using DD.GUI;

namespace DataDictionaryTree.Database
{
    class BaseCacheVisitorCondition : BaseCacheVisitorDecorator
    {
        private ICompareStrategy compareStrategy;
        private BaseEntry standard;

        public BaseCacheVisitorCondition(BaseCacheVisitor baseVisitor, ICompareStrategy compareStrategy)
            : base(baseVisitor)
        {
            // Every overload calls the strategy without checking it, so it is required here.
            if (compareStrategy == null)
                throw new ArgumentNullException("compareStrategy");
            this.compareStrategy =
                compareStrategy;
        }

        public BaseEntry Standard
        {
            get
            {
                return
                    standard;
            }
            set
            {
                standard = value;
            }
        }

        /// <summary>
        /// Empty override: the decorator adds no generic handling of its own.
        /// </summary>
        protected override void VisitBase(BaseCacheItem item)
        {
        }

        public override void Visit(BaseCacheCatalog catalog)
        {
            // Every overload follows this pattern: compare first, pass on only when the item
            // matches.
            if(compareStrategy.AreEqual(catalog, standard))
                    base.Visit(catalog);
        }

        public override void Visit(BaseCacheColumn column)
        {
            if(compareStrategy.AreEqual(column, standard))
                base.Visit(column);
        }

        public override void Visit(BaseCacheConnection connection)
        {
            if(compareStrategy.AreEqual(connection, standard))
                base.Visit(connection);
        }

        public override void Visit(BaseCacheQueries queries)
        {
            if(compareStrategy.AreEqual(queries, standard))
                base.Visit(queries);
        }

        public override void Visit(BaseCacheQuery query)
        {
            if(compareStrategy.AreEqual(query, standard))
                base.Visit(query);
        }

        public override void Visit(BaseCacheSchema schema)
        {
            if(compareStrategy.AreEqual(schema, standard))
                base.Visit(schema);
        }

        public override void Visit(BaseCacheTable table)
        {
            if(compareStrategy.AreEqual(table, standard))
                base.Visit(table);
        }

        public override void Visit(BaseCacheObjectCategory tables)
        {
            if(compareStrategy.AreEqual(tables, standard))
                base.Visit(tables);
        }
    } // class BaseCacheVisitorCondition
} // namespace DataDictionaryTree.Database
