/*
 * Builds a WinForms TreeView from the database cache. A connection visit clears the tree and
 * creates the root node; every other item is added under the node on top of treeNodeStack.
 * VisitBase pushes the new node while the item's children are visited and pops it afterwards, so
 * the top of the stack is always the current parent. A table whose columns are not loaded yet gets
 * a "Loading..." placeholder and a FillChildBaseCacheCommand queued on a BaseCacheTableEx wrapper,
 * leaving the column load until the wrapper is opened. Context menus and the object model are set
 * through properties before visiting. Without the object model the query group is not shown and
 * category names are not translated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CCDB;
using System.Windows.Forms;
using DataDictionaryTree.Database.Commands;
using DD.GUI;

namespace DataDictionaryTree.Database
{
    class BaseCacheVisitorShowTree : BaseCacheVisitorRecursive
    {
        private TreeView treeView;
        /// <summary>
        /// Parent nodes of the items being visited. New nodes are added under the top node, and
        /// with an empty stack any visit other than a connection adds nothing.
        /// </summary>
        private Stack<TreeNode> treeNodeStack;
        /// <summary>
        /// Set to the node of the last query group shown, so callers can reach it through
        /// QueriesNode.
        /// </summary>
        private TreeNode queriesNode;
        private COblectModelWrapper omw;
        private ContextMenuStrip mnuTableItem;
        private ContextMenuStrip mnuColumnItem;
        private ContextMenuStrip mnuQueryItem;
        private ContextMenuStrip mnuQueryGroup;

        public BaseCacheVisitorShowTree()
        {
            Initialize();
            TreeView = null;
            treeNodeStack = new Stack<TreeNode>();
            queriesNode = null;
        }

        public BaseCacheVisitorShowTree(TreeView treeView)
        {
            Initialize();
            TreeView = treeView;
            treeNodeStack = new Stack<TreeNode>();
        }

        /// <summary>
        /// Lets a visit start at an existing node instead of at a connection.
        /// </summary>
        public BaseCacheVisitorShowTree(TreeView treeView, TreeNode startFrom)
        {
            Initialize();
            TreeView = treeView;
            treeNodeStack = new Stack<TreeNode>();
            StartFrom(startFrom);
        }

        public ContextMenuStrip MnuQueryItem
        {
            get { return mnuQueryItem; }
            set { mnuQueryItem = value; }
        }

        public ContextMenuStrip MnuQueryGroup
        {
            get
            {
                return mnuQueryGroup;
            }
            set
            {
                mnuQueryGroup = value;
            }
        }

        public ContextMenuStrip MnuColumnItem
        {
            get { return mnuColumnItem; }
            set { mnuColumnItem = value; }
        }


        public ContextMenuStrip MnuTableItem
        {
            get
            {
                return
                    mnuTableItem;
            }
            set
            {
                mnuTableItem = value;
            }
        }

        public COblectModelWrapper ObjectModel
        {
            get
            {
                return omw;
            }
            set
            {
                omw = value;
            }
        }

        public TreeNode QueriesNode
        {
            get { return queriesNode; }
        }

        public TreeView TreeView
        {
            get
            {
                return
                    treeView;
            }
            set
            {
                treeView = value;
            }
        }

        private void Initialize()
        {
            mnuTableItem = null;
            mnuQueryItem = null;
            mnuColumnItem = null;
            omw = null;
        }

        /// <summary>
        /// Resets the stack to this single node. This is needed before visiting any item other than
        /// a connection, because those items look for their parent on the stack.
        /// </summary>
        public void StartFrom(TreeNode node)
        {
            treeNodeStack.Clear();
            treeNodeStack.Push(node);
        }

        /// <summary>
        /// The push and pop around the recursion make all siblings land under the same parent.
        /// </summary>
        protected void VisitBase(BaseCacheItem item, TreeNode currentNode)
        {
            treeNodeStack.Push(currentNode);
            base.VisitBase(item);
            treeNodeStack.Pop();
        }

        public override void Visit(BaseCacheCatalog catalog)
        {
            // Each public overload shows an item only when it is Visible, then takes its parent
            // from the top of the stack.
            if(catalog.Visible)
                Visit(catalog, treeNodeStack.Count != 0 ? treeNodeStack.Peek() : null);
        }

        protected void Visit(BaseCacheCatalog catalog, TreeNode parent)
        {
            if (parent == null || catalog == null)
                return;
            // A catalog named "undefined" gets no node of its own; its children are attached
            // directly to the parent. Schemas follow the same rule below.
            if (!"undefined".Equals(catalog.Name))
            {
                TreeNode treeNode = parent.Nodes.Add(catalog.Name, catalog.Name, "CATALOG", "CATALOG");
                treeNode.Tag = catalog.Tag;
                VisitBase(catalog, treeNode);
            }
            else
                VisitBase(catalog, parent);
        }

        public override void Visit(BaseCacheConnection connection)
        {
            if(connection.Visible)
                Visit(connection, treeView);
        }

        protected void Visit(BaseCacheConnection connection, TreeView treeView)
        {
            if (treeView == null || connection == null)
                return;
            if (treeView.IsDisposed)
                return;
            // BeginUpdate and EndUpdate stop redrawing while the whole tree is rebuilt; EndUpdate
            // is in finally so the view redraws even when building fails.
            treeView.BeginUpdate();
            // Clearing makes each connection visit replace the whole tree instead of adding a
            // second root.
            treeView.Nodes.Clear();
            TreeNode treeNode = treeView.Nodes.Add(connection.Name, connection.Name, "base", "base");
            treeNode.Tag = connection.Tag;
            try
            {
                VisitBase(connection, treeNode);
                treeNode.Expand();
            }
            catch
            {
                // A failure during the build is only logged. The partly built tree stays shown,
                // and the root stays collapsed because Expand is skipped.
                Logger.Log("can't update tree");
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        public override void Visit(BaseCacheSchema schema)
        {
            if(schema.Visible)
                Visit(schema, treeNodeStack.Count != 0 ? treeNodeStack.Peek() : null);
        }

        protected void Visit(BaseCacheSchema schema, TreeNode parent)
        {
            if (schema == null || parent == null)
                return;
            if (!"undefined".Equals(schema.Name))
            {
                // The node key is the schema's Name, while the displayed text is VisibleName.
                TreeNode treeNode = parent.Nodes.Add(schema.Name, schema.VisibleName, "SCHEMA", "SCHEMA");
                treeNode.Tag = schema.Tag;
                VisitBase(schema, treeNode);
            }
            else
                VisitBase(schema, parent);
        }

        public override void Visit(BaseCacheTable table)
        {
            if (table.Visible)
                Visit(table, treeNodeStack.Count != 0 ? treeNodeStack.Peek() : null);
        }

        protected void Visit(BaseCacheTable table, TreeNode parent)
        {
            if (table == null || parent == null)
                return;
            TreeNode treeNode = parent.Nodes.Add(table.Name, table.Name, "TABLE", "TABLE");
            treeNode.ContextMenuStrip = MnuTableItem;
            // Wraps the table so that column loading can be deferred; the node's Tag comes from
            // the wrapper, not from the table.
            BaseCacheTableEx tableEx = new BaseCacheTableEx(table);
            treeNode.Tag = tableEx.Tag;
            // A table whose columns are already loaded gets its column nodes right away.
            if (table.ChildrenLoaded)
                VisitBase(table, treeNode);
            else
            {
                // Otherwise the column fill is queued on the wrapper and runs when the wrapper's
                // OpenSchema is called. The placeholder child makes the node show an expand marker
                // until then.
                FillChildBaseCacheCommand fillChildCommand = new FillChildBaseCacheCommand(table, TreeView, treeNode);
                fillChildCommand.MnuColumnItem = MnuColumnItem;
                tableEx.Commands.Enqueue(fillChildCommand);
                treeNode.Nodes.Add("Loading...");
            }
        }

        public override void Visit(BaseCacheObjectCategory tables)
        {
            if(tables.Visible)
                Visit(tables, treeNodeStack.Count != 0 ? treeNodeStack.Peek() : null);
        }

        protected void Visit(BaseCacheObjectCategory tables, TreeNode parent)
        {
            if (tables == null || parent == null)
                return;
            string tablesName = tables.Name;
            // Category captions are looked up in the object model's translations when those exist;
            // the translated string serves as both key and text.
            if (ObjectModel != null && ObjectModel.Translations != null)
            {
                tablesName = (string)omw.Translations.GetString(tables.Name);
            }
            TreeNode treeNode = parent.Nodes.Add(tablesName, tablesName, tables.CategoryImage, tables.CategoryImage);
            treeNode.Tag = tables.Tag;
            VisitBase(tables, treeNode);
        }

        public override void Visit(BaseCacheQueries queries)
        {
            if(queries.Visible)
            Visit(queries, treeNodeStack.Count != 0 ? treeNodeStack.Peek() : null);
        }

        public void Visit(BaseCacheQueries queries, TreeNode parent)
        {
            // Without an object model the query group is skipped, along with all of its queries.
            if (queries == null || parent == null || ObjectModel == null)
                return;
            string queriesName = queries.Name;
            if (ObjectModel.Translations != null)
            {
                queriesName = (string)omw.Translations.GetString(queries.Name);
            }
            TreeNode treeNode = parent.Nodes.Add(queriesName, queriesName, "Query", "Query");
            treeNode.Tag = queries.Tag;
            treeNode.ContextMenuStrip = MnuQueryGroup;
            queriesNode = treeNode;
            // Query definitions are loaded from the object model before recursing, so the group's
            // children exist when they are visited.
            queries.OpenSchema(ObjectModel);
            VisitBase(queries, treeNode);
        }

        public override void Visit(BaseCacheQuery query)
        {
            if(query.Visible)
                Visit(query, treeNodeStack.Count != 0 ? treeNodeStack.Peek() : null);
        }

        public void Visit(BaseCacheQuery query, TreeNode parent)
        {
            if (query == null || parent == null)
                return;
            TreeNode treeNode = null; 
            // A node with the same key is reused and its children are cleared, so visiting a query
            // again refreshes its columns instead of adding a duplicate node.
            if (parent.Nodes.ContainsKey(query.Name))
                treeNode = parent.Nodes[query.Name];
            else
                treeNode = parent.Nodes.Add(query.Name, query.Name, "Query", "Query");
            treeNode.Tag = query.Tag;
            // The menu is replaced only when one is set, so a reused node keeps the menu it
            // already has.
            if (MnuQueryItem != null)
                treeNode.ContextMenuStrip = MnuQueryItem;
            treeNode.Nodes.Clear();
            VisitBase(query, treeNode);
        }

        public override void Visit(BaseCacheColumn column)
        {
            if (column.Visible)
                Visit(column, treeNodeStack.Count != 0 ? treeNodeStack.Peek() : null);
        }

        protected void Visit(BaseCacheColumn column, TreeNode parent)
        {
            if (column == null || parent == null)
                return;
            TreeNode treeNode = null;
            // Uses the same icon priority as UpdateTreeViewVisitor: foreign key first, then
            // primary key, then plain field.
            if (column.ForeignKey)
                treeNode = parent.Nodes.Add(column.Name, column.Name, "foreignkey", "foreignkey");
            else if (column.PrimaryKey)
                treeNode = parent.Nodes.Add(column.Name, column.Name, "primarykey", "primarykey");
            else
                treeNode = parent.Nodes.Add(column.Name, column.Name, "field", "field");
            treeNode.Tag = column.Tag;
            treeNode.ContextMenuStrip = MnuColumnItem;
            VisitBase(column, treeNode);
        }

    } // class BaseCacheVisitorShowTree
} // namespace DataDictionaryTree.Database
