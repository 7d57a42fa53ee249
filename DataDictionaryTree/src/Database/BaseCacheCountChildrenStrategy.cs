/*
 * Counts children as if category folders were flattened: each BaseCacheObjectCategory child is
 * replaced by the number of its own children.
 */
namespace DataDictionaryTree.Database
{
    class BaseCacheCountChildrenStrategy : BaseCacheItem.CountChildrenStrategy
    {
        public BaseCacheCountChildrenStrategy(BaseCacheItem.BaseCacheItemCollection children)
            :
                base(children)
        {
        }

        public override int Count()
        {
            int count = Children.Count;
            foreach (BaseCacheItem child in Children)
            {
                if (child is BaseCacheObjectCategory)
                    count += child.Children.Count - 1;
            }
            return
                count;

        }
    } // class BaseCacheCountChildrenStrategy
} // namespace DataDictionaryTree.Database
