/*
 * Finds the cache item at a given path: the internal visitor it supplies is an element keeper, and
 * Element returns what that keeper holds, or null before the keeper has been created.
 */
using System;

namespace DataDictionaryTree.Database
{
    internal class BaseCacheVisitorGetElement : BaseCacheVisitorByPath
    {
        #region Fields
        private BaseCacheVisitorElementKeeper elementKeeper;
        #endregion

        #region Constructor
        public BaseCacheVisitorGetElement()
            : base()
        {
        }
        public BaseCacheVisitorGetElement(String[] path)
            : base(path)
        {
        }
        #endregion
        #region Methods
        public BaseCacheItem Element
        {
            get { return elementKeeper == null ? null : elementKeeper.Element;}
        }
        protected override BaseCacheVisitor InstanceInternalVisitor()
        {
            return elementKeeper = new BaseCacheVisitorElementKeeper();
        }
        #endregion
    }
}
