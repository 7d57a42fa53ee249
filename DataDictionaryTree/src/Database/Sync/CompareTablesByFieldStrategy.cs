using System;
using System.Linq;

namespace DataDictionaryTree.Database.Sync
{
    /// <summary>
    /// Compares an entry with a cached table
    /// </summary>
    class CompareTablesByFieldStrategy : CompareStrategy
    {
        /// <summary>
        /// The baseversion compare field strategy
        /// </summary>
        /// <remarks>
        /// Used for private access to the base version method.
        /// </remarks>
        private ICompareStrategy compareFieldStrategy;
        /// <summary>
        /// Initializes a new instance of the <see cref="CompareTablesByFieldStrategy" /> class.
        /// </summary>
        public CompareTablesByFieldStrategy()
        {
            // A virtual call from the constructor: an override runs before the derived class's own
            // constructor body has run.
            this.compareFieldStrategy = this.InstanceCompareFieldStrategy();
        }

        /// <summary>
        /// Instances the compare field strategy.
        /// </summary>
        /// <returns>
        /// New instance of <see cref="CompareFieldsStrategy" />
        /// </returns>
        /// <remarks>
        /// Used for unit testing.
        /// </remarks>
        protected virtual ICompareStrategy InstanceCompareFieldStrategy()
        {
            return new CompareFieldsStrategy();
        }

        /// <inheritdoc />
        protected override void VisitBase(BaseCacheItem item)
        {
            // When the item is not a table, it counts as equal only if both the entry and the item
            // are null.
            this.Equal = (null == this.Entry) && (null == item);
        }

        /// <inheritdoc />
        public override void Visit(BaseCacheTable table)
        {
            // The base call sets Equal first, so a null table or entry returns with that result.
            base.Visit(table);
            if ((null == table) || (this.Entry == null))
            {
                return;
            }

            // Field children may not be loaded yet. Without this, the count check below would
            // compare against an empty collection.
            if (!table.ChildrenLoaded)
            {
                table.OpenSchema();
            }

            bool childEqual;

            // check if number of fields is equal
            if (this.Equal = (table.Children.Count == this.Entry.ChildItems.Count))
            {
                // Each entry field must match at least one column. Columns are not consumed, so
                // duplicate entry fields can match the same column.
                foreach (DD.GUI.BaseEntry childEntry in this.Entry.ChildItems)
                {
                    childEqual = false;
                    foreach (BaseCacheItem child in table.Children)
                    {
                        childEqual = this.compareFieldStrategy.AreEqual(child, childEntry);
                        if (childEqual)
                        {
                            break;
                        }
                    }

                    this.Equal = this.Equal ? childEqual : false;

                    if (!childEqual)
                    {
                        // Stops at the first entry field that has no matching column.
                        break;
                    }
                }
            }
        }
    }
}
