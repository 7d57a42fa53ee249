/*
 * Walks a WinForms tree depth first and, for each node whose Tag holds a BaseCacheItem, lets that
 * item call back into this visitor through Accept. Just before the callback the node is stored as
 * CurrentTreeNode, so a subclass's Visit overloads can find the tree node that shows the item they
 * receive. Children are visited before their parent, and after the walk CurrentTreeNode still
 * holds the last node used.
 */
namespace DataDictionaryTree.DDTreeControl
{
    using System.Windows.Forms;
    using DataDictionaryTree.Database;
    using CCDB;
    using DD.GUI;

    internal abstract class TreeViewBaseCacheVisitor : BaseCacheVisitor
    {
        private TreeNode currentTreeNode;

        public TreeViewBaseCacheVisitor()
        {
            this.currentTreeNode = null;
        }

        protected TreeNode CurrentTreeNode
        {
            get
            {
                return this.currentTreeNode;
            }
        }

        public void Visit(TreeView treeView)
        {
            if (treeView == null)
            {
                return;
            }

            foreach (TreeNode childNode in treeView.Nodes)
			{
                Visit(childNode);
            }
        }

        public void Visit(TreeNode treeNode)
        {
            if (treeNode == null)
            {
                return;
            }

            foreach (TreeNode childNode in treeNode.Nodes)
            {
                Visit(childNode);
            }

            if (treeNode.Tag != null && treeNode.Tag is BaseCacheItem)
            {
                UseTreeNode(treeNode);
                BaseCacheItem bci = treeNode.Tag as BaseCacheItem;
                bci.Accept(this);
            }
        }

        private void UseTreeNode(TreeNode node)
        {
            this.currentTreeNode = node;
        }
    }
}
