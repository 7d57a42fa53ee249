/*
 * Any item that reaches VisitBase makes this visitor throw an Exception.
 */
using System;

namespace DataDictionaryTree.Database
{
    internal class BaseCacheVisitorReloadTree : BaseCacheVisitor
    {
        #region Constructors
        public BaseCacheVisitorReloadTree()
        {
        }

        #endregion

        protected override void VisitBase(BaseCacheItem item)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
