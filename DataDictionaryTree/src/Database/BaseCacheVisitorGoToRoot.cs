/*
 * Climbs from a database item toward the top of the cached tree by handing itself to each item's
 * Parent in turn; the climb stops at an item with no parent, and VisitBase ignores other item
 * kinds.
 */
namespace DataDictionaryTree.Database
{
    internal class BaseCacheVisitorGoToRoot : BaseCacheVisitor
    {
        #region Constructor
        public BaseCacheVisitorGoToRoot()
        {
        }
        #endregion

        protected override void VisitBase(BaseCacheItem item)
        {
        }

        /// <summary>
        /// Recursion goes through Accept, so the call depth equals the item's distance from the
        /// top.
        /// </summary>
        protected virtual void VisitDbObject(BaseCacheDbObject item)
        {
            if (item != null && item.Parent != null)
            {
                item.Parent.Accept(this);
            }
        }
        public override void Visit(BaseCacheCatalog catalog)
        {
            VisitDbObject(catalog);
        }

        public override void Visit(BaseCacheColumn column)
        {
            VisitDbObject(column);
        }

        public override void Visit(BaseCacheQuery query)
        {
            VisitDbObject(query);
        }

        public override void Visit(BaseCacheSchema schema)
        {
            VisitDbObject(schema);
        }

        public override void Visit(BaseCacheTable table)
        {
            VisitDbObject(table);
        }

    }
}
