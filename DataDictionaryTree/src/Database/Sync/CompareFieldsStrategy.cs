/*
 * Comparison strategy that treats a cache column as equal to the entry when the column's name
 * matches the entry's AccessName; any other item counts as equal only when both the item and the
 * entry are null.
 */
using System;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    class CompareFieldsStrategy : CompareStrategy
    {
        public CompareFieldsStrategy()
            :
                base()
        {
        }

        protected override void VisitBase(BaseCacheItem item)
        {
            Equal = item == null && null == Entry;
        }

        public override void Visit(BaseCacheColumn column)
        {
            base.Visit(column);
            if (column == null || Entry == null) return;
            // string.Equals is ordinal and case-sensitive, so "ID" does not match "Id". When the
            // column or Entry is null, Equal keeps whatever the base call left.
            Equal = string.Equals(column.Name, Entry.AccessName);
        }
    } // class CompareFieldsStrategy
} // namespace DataDictionaryTree.Database.Sync
