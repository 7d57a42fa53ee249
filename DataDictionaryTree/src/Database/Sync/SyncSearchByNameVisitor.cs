/*
 * A path search over the cache whose internal visitor keeps the element that passes the
 * CompareTableByName test against Standard.
 */
using System;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    internal class SyncSearchByNameVisitor : SyncSearchVisitor
    {
        public SyncSearchByNameVisitor(String[] path)
            : base (path)
        {

        }
        public SyncSearchByNameVisitor(String[] path, BaseEntry standard)
            : base(path, standard)
        {

        }

        /// <summary>
        /// Builds the keeper and the condition wrapping it, and stores both in fields so Element
        /// and Standard can read them.
        /// </summary>
        protected override BaseCacheVisitor InstanceInternalVisitor()
        {
            this.compareStrategy = new CompareTableByName();
            this.elementKeeper = new BaseCacheVisitorElementKeeper();
            this.keeperCondition = new BaseCacheVisitorCondition(this.elementKeeper, this.compareStrategy);
            return keeperCondition;
        }
    }
}
