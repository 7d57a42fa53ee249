/*
 * Provides a visitor that descends into every child of each item passed to VisitBase, and a
 * subclass that uses that descent to gather foreign keys. BaseCacheVisitorGetLoadedForeignKeys
 * hands each table to an inner foreign-key visitor instead of descending into it. It skips query
 * groups and queries entirely, and it exposes the inner visitor's ForeignKeys list as its own.
 */
namespace DataDictionaryTree.Database
{
    using System.Collections.Generic;
    using CCDB;
    using DD.GUI;

    internal class BaseCacheVisitorRecursive: BaseCacheVisitor
    {
        public BaseCacheVisitorRecursive()
        { 
        }

        protected override void VisitBase(BaseCacheItem item)
        {
            if (item != null && item.Children != null)
            {
                foreach (BaseCacheItem childItem in item.Children)
                {
                    childItem.Accept(this);
                }
            }
        }
    }

    internal class BaseCacheVisitorGetLoadedForeignKeys : BaseCacheVisitorRecursive
    {
        private BaseCacheVisitorGetForeignKeys getForeignKeysVisitor;

        public BaseCacheVisitorGetLoadedForeignKeys()
        {
            // This is a virtual call from the constructor: an override runs before a subclass's
            // own constructor body, so it must not rely on fields that body sets.
            getForeignKeysVisitor = CreateGetForeignKeysVisitor();
        }

        public List<ForeignKeyInfo> ForeignKeys
        {
            get
            {
                return getForeignKeysVisitor.ForeignKeys;
            }
            set
            {
                getForeignKeysVisitor.ForeignKeys = value;
            }
        }

        protected virtual BaseCacheVisitorGetForeignKeys CreateGetForeignKeysVisitor() {
            return new BaseCacheVisitorGetForeignKeys();
        }

        public override void Visit(BaseCacheTable table)
        {
            if (table != null)
            {
                table.Accept(getForeignKeysVisitor);
            }
        }

        public override void Visit(Database.BaseCacheQuery query)
        {
        }

        public override void Visit(BaseCacheQueries queries)
        {
        }
    }
}
