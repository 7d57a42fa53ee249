/*
 * Walks a cache by path as its base class does, but supplies no internal visitor of its own; the
 * third constructor attaches the caller's visitor through Visitor instead.
 */
namespace DataDictionaryTree.Database
{
    internal class BaseCacheVisitorByPathCustom : BaseCacheVisitorByPath
    {
        #region Constructors
        public BaseCacheVisitorByPathCustom()
            : base()
        {
        }

        public BaseCacheVisitorByPathCustom(string[] path)
            : base(path)
        {
        }
        public BaseCacheVisitorByPathCustom(string[] path, BaseCacheVisitor visitor)
            : base(path)
        {
            this.Visitor = visitor;
        }
        #endregion

        protected override BaseCacheVisitor InstanceInternalVisitor()
        {
            return null;
        }
    }
}
