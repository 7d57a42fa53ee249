/*
 * Rebuilds the child nodes of one tree node from a cache item: Execute clears the node, then lets
 * a tree-showing visitor handle each child of Item, with tree drawing suspended meanwhile.
 */
using System.Windows.Forms;

namespace DataDictionaryTree.Database.Commands
{
    internal class FillChildBaseCacheCommand : BaseCacheCommand
    {
        #region Fields
        private TreeNode node;
        private TreeView tree;
        private ContextMenuStrip mnuColumnItem;
        #endregion

        #region Constructor
        public FillChildBaseCacheCommand(BaseCacheItem item, TreeView tree, TreeNode node)
            : base(item)
        {
            this.node = node;
            this.tree = tree;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Set before Execute; it is passed on to the tree-showing visitor.
        /// </summary>
        public ContextMenuStrip MnuColumnItem
        {
            get { return mnuColumnItem; }
            set { mnuColumnItem = value; }
        }

        public TreeNode Node
        {
            get { return node; }
        }

        public TreeView Tree
        {
            get { return tree; }
        }
        #endregion
        #region Methods
        public override void Execute()
        {
            // A missing node, tree or item makes Execute do nothing.
            if (node == null || tree == null || Item == null)
            {
                return;
            }
            tree.BeginUpdate();
            node.Nodes.Clear();

            BaseCacheVisitorShowTree vt = new BaseCacheVisitorShowTree(this.tree, this.node);
            vt.MnuColumnItem = this.mnuColumnItem;

            foreach (BaseCacheItem bc in Item.Children)
            {
                bc.Accept(vt);
            }
            // Redrawing resumes once the children are filled.
            tree.EndUpdate();
        }
        #endregion
    }
}
