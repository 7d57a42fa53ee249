/*
 * Compares a cached table with an object model entry by name, for use through
 * CompareStrategy.AreEqual.
 */
namespace DataDictionaryTree.Database.Sync
{
    using System;
    using DD.GUI;
    internal class CompareTableByName: CompareStrategy
    {
        public CompareTableByName()           
        {
        }

        protected override void VisitBase(BaseCacheItem item)
        {
            Equal = (Entry == null) && (null == item);
        }
        
        public override void Visit(BaseCacheTable table)
        {
            base.Visit(table);
            if (table == null || Entry == null)
            {
                return;
            }

            // Ordinal, case-sensitive comparison of AccessName with the table Name.
            Equal = string.Equals(Entry.AccessName, table.Name);
        }

    }
}
