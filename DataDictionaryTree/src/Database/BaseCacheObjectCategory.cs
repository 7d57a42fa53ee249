/*
 * Defines the fixed group nodes placed under a parent cache item: tables, views, system views and
 * system tables. Each group starts out marked as loaded and takes its Name from CategoryName. It
 * passes connection and path requests on to its parent, which it also returns as Tag, and it holds
 * no connection of its own and opens no schema. Its reported visibility depends only on whether it
 * has children. The subclasses differ in their image and caption strings and in which connection
 * flag SetVisibleStatus reads.
 */
namespace DataDictionaryTree.Database
{
    using CCDB;

    internal abstract class BaseCacheObjectCategory : BaseCacheItem
    {
        private BaseCacheItem parent;

        public BaseCacheObjectCategory(BaseCacheItem parent)
        {
            this.parent = parent;
            // Marked as loaded from the start, since OpenSchema below loads nothing.
            ChildrenLoaded = true;
            // CategoryName is abstract, so this call from the base constructor runs the subclass
            // override before the subclass constructor body. This works because every override
            // here returns a constant string.
            Name = CategoryName;
        }

        public override BaseCacheConnection DDConnection
        {
            get
            {
                return parent.DDConnection;
            }
        }

        public override bool Editable
        {
            get
            {
                return false;
            }
        }

        public override bool IsQuery
        {
            get
            {
                return false;
            }
        }

        public override BaseCacheTable ParentTable
        {
            get
            {
                return null;
            }
        }

        public override object Tag
        {
            get
            {
                return this.parent;
            }
        }

        /// <summary>
        /// The getter reads only Children.Count: one or more children means visible.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return this.Children.Count > 0;
            }
            protected set
            {
            }
        }

        public abstract string CategoryImage
        {
            get;
        }

        protected abstract string CategoryName
        {
            get;
        }

        public override IConnection GetConnection()
        {
            return null;
        }

        public override void OpenSchema()
        {
        }

        public abstract void SetVisibleStatus(IConnection connection);

        /// <summary>
        /// Here `this` has the static type BaseCacheObjectCategory, so all four subclasses reach
        /// the same visitor overload.
        /// </summary>
        public override void Accept(BaseCacheVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// A group adds no path segment of its own, so the parent's path is returned with the level
        /// unchanged.
        /// </summary>
        public override string[] GetPath(bool useConnection, int level)
        {
            return parent.GetPath(useConnection, level);
        }
    }

    internal class BaseCacheTables : BaseCacheObjectCategory
    {
        public BaseCacheTables(BaseCacheItem parent)
            : base(parent)
        {
        }

        public override string CategoryImage
        {
            get
            {
                return "TABLE";
            }
        }

        protected override string CategoryName
        {
            get
            {
                return "GROUP_CAPTION_TABLE";
            }
        }

        public override void SetVisibleStatus(IConnection connection)
        {
            // Tables read no flag from the connection.
            this.Visible = true;
        }
    }

    internal class BaseCacheViews : BaseCacheObjectCategory
    {
        public BaseCacheViews(BaseCacheItem parent)
            : base(parent)
        {
        }

        public override string CategoryImage
        {
            get
            {
                return "VIEW";
            }
        }

        protected override string CategoryName
        {
            get
            {
                return "GROUP_CAPTION_VIEW";
            }
        }

        public override void SetVisibleStatus(IConnection connection)
        {
            if (connection != null)
            {
                // The flag is numeric, so any nonzero IsVeiw counts as true. A null connection
                // skips the assignment.
                this.Visible = (connection.IsVeiw != 0);
            }
        }
    }

    internal class BaseCacheSystemViews : BaseCacheObjectCategory
    {
        public BaseCacheSystemViews(BaseCacheItem parent)
            : base(parent)
        {
        }

        public override string CategoryImage
        {
            get
            {
                return "SYSTEM VIEW";
            }
        }

        protected override string CategoryName
        {
            get
            {
                return "GROUP_CAPTION_SYSTEM_VIEW";
            }
        }

        public override void SetVisibleStatus(IConnection connection)
        {
            if (connection != null)
            {
                this.Visible = (connection.IsSystemView != 0);
            }
        }
    }

    internal class BaseCacheSystemTables : BaseCacheObjectCategory
    {
        public BaseCacheSystemTables(BaseCacheItem parent)
            : base(parent)
        {
        }

        public override string CategoryImage
        {
            get
            {
                return "SYSTEM";
            }
        }

        protected override string CategoryName
        {
            get
            {
                return "GROUP_CAPTION_SYSTEM";
            }
        }

        public override void SetVisibleStatus(IConnection connection)
        {
            if (connection != null)
            {
                this.Visible = (connection.IsSystem != 0);
            }
        }
    }
}
