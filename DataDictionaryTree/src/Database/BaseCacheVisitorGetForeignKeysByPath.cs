/*
 * Path-driven visitor whose work on the item found is done by a BaseCacheVisitorGetForeignKeys
 * supplied through InstanceInternalVisitor.
 */
namespace DataDictionaryTree.Database
{
    class BaseCacheVisitorGetForeignKeysByPath : BaseCacheVisitorByPath
    {
        public BaseCacheVisitorGetForeignKeysByPath()
            :
                base()
        {
        }

        public BaseCacheVisitorGetForeignKeysByPath(string[] path)
            :
                base(path)
        {
        }

        /// <summary>
        /// Returns a new BaseCacheVisitorGetForeignKeys on every call.
        /// </summary>
        protected override BaseCacheVisitor InstanceInternalVisitor()
        {
            return
                new BaseCacheVisitorGetForeignKeys();
        }
    } // class BaseCacheVisitorGetForeignKeysByPath
} // namespace DataDictionaryTree.Database
