/*
 * Walks a cache tree toward the node named by a path of up to four names (catalog, schema, table
 * or query, column) and hands the node where the path ends to an internal visitor supplied by the
 * subclass. Each Visit overload works the same way: it records whether its node's name matches the
 * path at that level and pushes the name on visitStack. It then either forwards to the internal
 * visitor, when the path ends at that level, or descends through the base class. Flags and stack
 * are restored on the way out so siblings are judged fresh. The queries branch is walked only when
 * VisitQuery is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataDictionaryTree;
using DataDictionaryTree.Database;

namespace DataDictionaryTree.Database
{
    abstract class BaseCacheVisitorByPath : BaseCacheVisitor
    {
        #region Constants
        /// <summary>
        /// Indexes into path. Table and Query share index 2 because a query sits at the table
        /// level.
        /// </summary>
        const int Catalog = 0;
        const int Schema = 1;
        const int Table = 2;
        const int Query = 2;
        const int Column = 3;

        /// <summary>
        /// Path lengths that end at each level, used by EndPoint to decide where to stop. For
        /// example, a path of length 3 stops at a table or query.
        /// </summary>
        const int PathToCatalog = Catalog + 1;
        const int PathToSchema = Schema + 1;
        const int PathToTable = Table + 1;
        const int PathToColumn = Column + 1;

        private const string Undefined = "undefined";
        #endregion

        #region Variables
        /// <summary>
        /// Cloned on assignment, so later changes to the caller's array don't affect a walk.
        /// </summary>
        string[] path;
        /// <summary>
        /// True only while inside a catalog or schema node. This lets an "undefined" entry pass on
        /// routes without such a node.
        /// </summary>
        bool visitedCatalog;
        bool visitedSchema;

        /// <summary>
        /// Whether the node being visited at each level carries the path's name. Each is reset
        /// after its node so siblings are judged independently.
        /// </summary>
        bool vRightCatalog;
        bool vRightSchema;
        bool vRightTable;
        bool vRightColumn;

        bool visitQuery;

        private Stack<string> visitStack;

        BaseCacheVisitor internalVisitor;
        #endregion

        #region Methods

        protected abstract BaseCacheVisitor InstanceInternalVisitor();

        public BaseCacheVisitorByPath()
        {
            Initialize();            
        }

        public BaseCacheVisitorByPath(string[] path)
        {
            Initialize();
            // path must be non-null because Clone is called on it.
            this.path = path.Clone() as string[];
            this.internalVisitor = InstanceInternalVisitor();
        }

        /// <summary>
        /// Sets path to null, so a visitor built with the parameterless constructor matches nothing
        /// until Path is set. It also replaces any visitor previously assigned through Visitor.
        /// </summary>
        public void Initialize()
        {
            path = null;
            vRightCatalog = false;
            vRightSchema = false;
            vRightTable = false;
            vRightColumn = false;
            visitStack = new Stack<string>();
            internalVisitor = InstanceInternalVisitor();
        }

        public string[] Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value.Clone() as string[];
            }
        }

        public BaseCacheVisitor Visitor
        {
            get { return internalVisitor; }
            set { internalVisitor = value; }
        }

        public bool VisitQuery
        {
            get { return visitQuery; }
            set { visitQuery = value; }
        }

        /// <summary>
        /// Stack.ToArray lists the innermost name first. For example, inside catalog "C" and schema
        /// "S" it returns ["S","C"].
        /// </summary>
        protected string[] VisitStack 
        { 
            get { return visitStack.ToArray(); } 
        }

        /// <summary>
        /// Passes when the current catalog has the path's name, when the entry is null, or when it
        /// is "undefined" while no catalog node is on the route. For example, with
        /// ["undefined","dbo","T"], a schema directly under the connection passes, but a catalog
        /// named "Main" fails.
        /// </summary>
        protected bool RightCatalog()
        {
            return path != null && path.Length >= Catalog 
                && (
                vRightCatalog
                || path[Catalog] == null
                || Undefined.Equals(path[Catalog]) && (vRightCatalog || !visitedCatalog)
                );
        }

        protected bool RightSchema()
        {
            return RightCatalog() && path != null && path.Length >= Schema
                && ( 
                vRightSchema || path[Schema] == null 
                || Undefined.Equals(path[Schema]) && (vRightSchema || !visitedSchema)
                );
        }

        /// <summary>
        /// Unlike catalog and schema, a table entry matches only by exact name or null. vRightTable
        /// is set by both table and query visits.
        /// </summary>
        protected bool RightTable()
        {
            return RightSchema() && path != null && path.Length >= Table
                && (path[Table] == null || vRightTable);
        }

        protected bool RightColumn()
        {
            return RightTable() && path != null && path.Length >= Column
                && (path[Column] == null || vRightColumn);
        }

        /// <summary>
        /// A null path counts as an endpoint at every level.
        /// </summary>
        protected bool EndPoint(int pathLength)
        {
            return path == null || path.Length == pathLength;
        }

        #endregion

        #region BaseCacheVisitor Members

        protected override void VisitBase(BaseCacheItem item)
        {
            if (item == null)
            {
                return;
            }

            if (item.Children == null)
            {
                return;
            }

            // Children are loaded on demand before being visited. Since only matching nodes
            // descend, schema is opened only along branches that fit the path. Nodes whose
            // Children is null are skipped.
            if (!item.ChildrenLoaded)
            {
                item.OpenSchema();
            }

            foreach (BaseCacheItem child in item.Children)
            {
                child.Accept(this);
            }
   
        }

        public override void Visit(BaseCacheCatalog catalog)
        {
            if (catalog == null)
            {
                return;
            }

            if (path == null)
            {
                return;
            }

            if (path.Length < PathToCatalog)
            {
                return;
            }

            visitedCatalog = true;
            // Exact, case-sensitive comparison. The flags are set before RightCatalog reads them.
            vRightCatalog = string.Equals(catalog.Name, path[Catalog]);
            visitStack.Push(catalog.Name);
            if (RightCatalog())
            {
                if (EndPoint(PathToCatalog))
                {
                    VisitByInternalVisitor(catalog);
                }
                else
                {
                    base.Visit(catalog);
                }
            }

            // Restores state after the subtree so the next sibling catalog starts clean.
            visitStack.Pop();
            vRightCatalog = false;
            visitedCatalog = false;

        }

        public override void Visit(BaseCacheColumn column)
        {
            if (column == null)
            {
                return;
            }

            if (path == null)
            {
                return;
            }

            if (path.Length < PathToCatalog)
            {
                return;
            }

            vRightColumn = string.Equals(column.Name, path[Column]);
            visitStack.Push(column.Name);
            // A column never descends further. The internal visitor runs only for a matching
            // column when the path has exactly four entries.
            if (RightColumn() && EndPoint(PathToColumn))
            {
                VisitByInternalVisitor(column);
            }

            visitStack.Pop();
            vRightColumn = false;
        }

        public override void Visit(BaseCacheConnection connection)
        {
            if (connection == null)
            {
                return;
            }

            if (path == null)
            {
                return;
            }
            
            // An empty path selects the connection itself.
            if (path.Length == 0)
            {
                VisitByInternalVisitor(connection);
                return;
            }

            base.Visit(connection);
        }

        public override void Visit(BaseCacheQueries queries)
        {
            if (queries == null)
            {
                return;
            }

            // Unless VisitQuery is set, queries are skipped, so a path does not match a query with
            // that name.
            if (VisitQuery)
            {
                base.Visit(queries);
            }
        }

        public override void Visit(BaseCacheQuery query)
        {
            if (query == null)
            {
                return;
            }

            if (path == null)
            {
                return;
            }

            if (path.Length < PathToTable)
            {
                return;
            }

            // Queries reuse vRightTable and the table rules, so path index 2 names either a table
            // or a query.
            vRightTable = string.Equals(query.Name, path[Query]);
            visitStack.Push(query.Name);
            if (RightTable())
            {
                if (EndPoint(PathToTable))
                {
                    VisitByInternalVisitor(query);
                }
                else 
                { 
                    base.Visit(query);
                }
            }

            visitStack.Pop();
            vRightTable = false;

        }

        public override void Visit(BaseCacheSchema schema)
        {
            if (schema == null)
            {
                return;
            }

            if (path == null)
            {
                return;
            }

            if (path.Length < PathToSchema)
            {
                return;
            }

            visitedSchema = true;
            vRightSchema = string.Equals(schema.Name, path[Schema]);

            visitStack.Push(schema.Name);
            if (RightSchema())
            {
                if (EndPoint(PathToSchema))
                {
                    VisitByInternalVisitor(schema);
                }
                else 
                { 
                    base.Visit(schema);
                }
            }

            visitStack.Pop();
            vRightSchema = false;
            visitedSchema = false;

        }

        public override void Visit(BaseCacheTable table)
        {
            if (table == null)
            {
                return;
            }

            if (path == null)
            {
                return;
            }

            if (path.Length < PathToTable)
            {
                return;
            }

            vRightTable = string.Equals(table.Name, path[Table]);
            visitStack.Push(table.Name);
            if (RightTable())
            {
                if (EndPoint(PathToTable))
                {
                    VisitByInternalVisitor(table);
                }
                else 
                { 
                    base.Visit(table);
                }
            }

            visitStack.Pop();
            vRightTable = false;
        }

        public void VisitByInternalVisitor(BaseCacheItem item)
        {
            // Does nothing when no internal visitor is present.
            if (item != null && internalVisitor != null)
            {
                item.Accept(internalVisitor);
            }
        }

        #endregion
    }
}
