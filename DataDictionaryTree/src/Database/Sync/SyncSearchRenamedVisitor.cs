/*
 * SyncSearchVisitor is a path visitor whose internal visitor is a condition wrapping an element
 * keeper. The condition applies a compare strategy against Standard, and Element reads what the
 * keeper holds. SyncSearchRenamedVisitor supplies CompareTablesByFieldStrategy as that comparison.
 */
using System;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    internal abstract class SyncSearchVisitor : BaseCacheVisitorByPath
    {
        #region Fields
        protected BaseCacheVisitorElementKeeper elementKeeper;
        protected ICompareStrategy compareStrategy;
        protected BaseCacheVisitorCondition keeperCondition;
        #endregion

        public SyncSearchVisitor(String[] path)
            : base(path)
        {
        }
        public SyncSearchVisitor(String[] path, DD.GUI.BaseEntry standard)
            : base(path)
        {
            Standard = standard;
        }
        #region Properties
        /// <summary>
        /// Element and Standard need InstanceInternalVisitor to have run first, since they read the
        /// fields it sets.
        /// </summary>
        public BaseCacheItem Element
        {
            get { return elementKeeper.Element; }
        }
        public BaseEntry Standard
        {
            get { return keeperCondition.Standard; }
            set {keeperCondition.Standard = value; }
        }
        #endregion
    }
    internal class SyncSearchRenamedVisitor : SyncSearchVisitor
    {
        public SyncSearchRenamedVisitor(String[] path)
            : base (path)
        {
            
        }
        public SyncSearchRenamedVisitor(String[] path, BaseEntry standard)
            : base (path, standard)
        {

        }
        /// <summary>
        /// Storing these in fields lets the shared Element and Standard properties reach this
        /// keeper and condition.
        /// </summary>
        protected override BaseCacheVisitor InstanceInternalVisitor()
        {
            this.compareStrategy = new CompareTablesByFieldStrategy();
            this.elementKeeper = new BaseCacheVisitorElementKeeper();
            this.keeperCondition = new BaseCacheVisitorCondition(this.elementKeeper, this.compareStrategy);
            return keeperCondition;
        }
    }
}
