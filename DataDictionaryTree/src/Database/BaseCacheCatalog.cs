using System;
using System.Linq;
using System.Windows.Forms;

namespace DataDictionaryTree.Database
{
    /// <summary>
    /// BaseCacheCatalog contains a Name and Children properties
    /// </summary>
    internal class BaseCacheCatalog : BaseCacheDbObject
    {
        /// <summary>
        /// This field is never assigned, so it is always null. Use the Parent value passed to the
        /// base constructor instead.
        /// </summary>
        private BaseCacheItem parent;
        private BaseCacheCountChildrenStrategy countChildrenStrategy;

        /// <summary>
        /// Instanciate a new instance of BaseCacheCatalog.
        /// </summary>
        /// <param name="catalog"> catalog to show in the treeviewtree</param>
        /// <param name="parent"></param>
        public BaseCacheCatalog(CCDB.IDefCatalog catalog, BaseCacheItem parent)
            : base(catalog.Name, parent)
        {
            // The strategy holds the Children collection as it is at construction, so
            // ChildrenCount depends on that collection object staying the same one.
            this.countChildrenStrategy = new BaseCacheCountChildrenStrategy(this.Children);
        }

        /// <inheritdoc />
        public override bool Editable
        {
            get
            {
                return false;
            }
        }

        /// <inheritdoc />
        public override BaseCacheTable ParentTable
        {
            get
            {
                return null;
            }
        }

        public override bool Visible
        {
            // A catalog with no countable children is hidden even when its base Visible flag is
            // true.
            get { return base.Visible && (ChildrenCount() > 0); }
            protected set
            {
                base.Visible = value;
            }
        }

        /// <inheritdoc />
        public override void Accept(BaseCacheVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Gives the number of children in this catalog,
        /// based on the <see cref="BaseCacheCountChildrenStrategy"/>.
        /// </summary>
        /// <returns></returns>
        public override int ChildrenCount()
        {
            // This check is always true after construction. The base count is reached only if the
            // field is cleared later.
            if (null != this.countChildrenStrategy)
            {
                return this.countChildrenStrategy.Count();
            }

            return base.ChildrenCount();
        }

        public override void OpenSchema()
        {
            // This function is empty because there is no schema to be opened
            // for BaseCacheCatalog
        }
    }
}
