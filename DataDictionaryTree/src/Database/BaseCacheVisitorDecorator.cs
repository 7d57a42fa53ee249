/*
 * Wraps another visitor so each node is handled first by this class's inherited behaviour and then
 * passed to the wrapped visitor. Every Visit overload keeps that order: base.Visit, then
 * baseVisitor.Visit. BaseVisitor can be replaced at any time and must be non-null when a node is
 * visited.
 */
using DD.GUI.Database;

namespace DataDictionaryTree.Database
{
    /// <summary>
    /// Abstract for the visitors' decorations.
    /// </summary>
    abstract class BaseCacheVisitorDecorator : BaseCacheVisitor
    {
        #region Fields

        BaseCacheVisitor baseVisitor;

        #endregion

        #region Ctor

        /// <summary>
        /// Parameterized ctor
        /// </summary>
        /// <param name="baseVisitor">Visitor to be decorated.</param>
        public BaseCacheVisitorDecorator(BaseCacheVisitor baseVisitor)
        {
            this.baseVisitor = baseVisitor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Base visitor to be decorated.
        /// </summary>
        public BaseCacheVisitor BaseVisitor
        {
            get { return baseVisitor; }
            set { baseVisitor = value; }
        }

        #endregion

        #region BaseCacheVisitor Members

        public override void Visit(BaseCacheCatalog catalog)
        {
            // Whatever the base class does with the node completes before the wrapped visitor sees
            // it, and the same holds for each overload below.
            base.Visit(catalog);
            baseVisitor.Visit(catalog);
        }

        public override void Visit(BaseCacheColumn column)
        {
            base.Visit(column);
            baseVisitor.Visit(column);
        }

        public override void Visit(BaseCacheConnection connection)
        {
            base.Visit(connection);
            baseVisitor.Visit(connection);
        }

        public override void Visit(BaseCacheSchema schema)
        {
            base.Visit(schema);
            baseVisitor.Visit(schema);
        }

        public override void Visit(BaseCacheTable table)
        {
            base.Visit(table);
            baseVisitor.Visit(table);
        }

        public override void Visit(BaseCacheObjectCategory tables)
        {
            base.Visit(tables);
            baseVisitor.Visit(tables);
        }

        public override void Visit(BaseCacheQueries queries)
        {
            base.Visit(queries);
            baseVisitor.Visit(queries);
        }

        public override void Visit(BaseCacheQuery query)
        {
            base.Visit(query);
            baseVisitor.Visit(query);
        }

        #endregion
    }
}
