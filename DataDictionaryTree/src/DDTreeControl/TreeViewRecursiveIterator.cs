/*
 * Flattens a TreeView's nodes into a list, in depth-first pre-order, when the iterator is
 * constructed. It then walks that list with a cursor through Next, Prev and Reset. The list is a
 * snapshot, so nodes added or removed later are not seen until Reset rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataDictionaryTree.DDTreeControl
{
    /// <summary>
    /// TreeViewRecursiveIterator.cs
    /// 
    /// Utility class for iterate between TreeView nodes
    /// (performs a strictly recursive pattern)
    /// 
    /// Principle:
    /// 
    /// Build a FIFO queue (where the elements are the TreeNode of the TreeView)
    /// and just iterate over it.
    /// </summary>
    public class TreeViewRecursiveIterator : TreeViewIterator
    {
        /// <summary>
        /// Holds the nodes in pre-order, with each parent before its descendants; for roots A and
        /// B, where A has children A1 and A2 and A1 has child A1a, the order is A, A1, A1a, A2, B.
        /// </summary>
        private List<TreeNode> elements;
        /// <summary>
        /// Index of the node the next call to Next returns; it stays within 0 to elements.Count.
        /// </summary>
        private int cursor;

        public TreeViewRecursiveIterator(TreeView treeView)
            : base(treeView)
        {
            // Must be created before Initialize runs, because BuildQueue appends to it.
            this.elements = new List<TreeNode>();

            this.Initialize();
        }

        private void Initialize()
        {
            this.cursor = 0;

            // With no TreeView the list stays empty, so the first call to Next returns false.
            if (TreeViewControl != null)
            {
                BuildQueue(TreeViewControl.Nodes);
            }
        }

        private void BuildQueue(TreeNodeCollection treeNodeCollection)
        {
            if (treeNodeCollection == null)
            {
                return;
            }

            foreach (TreeNode n in treeNodeCollection)
            {
                this.elements.Add(n);

                // Recursing into the children before moving to the next sibling is what produces
                // the pre-order.
                BuildQueue(n.Nodes);
            }
        }

        public override bool Next()
        {
            // Once past the last node, Next sets CurrentNode to null and leaves the cursor where
            // it is, so every further call also returns false.
            if (cursor < elements.Count)
            {
                this.CurrentNode = elements[cursor];
                this.cursor += 1;
            }
            else
            {
                CurrentNode = null;
            }

            return (null != this.CurrentNode);
        }

        public override bool Prev()
        {
            // Prev decrements before reading, so if Next has just returned elements[k] (cursor
            // k+1), Prev returns that same elements[k] again, not elements[k-1].
            if (this.cursor > 0)
            {
                this.cursor -= 1;
                this.CurrentNode = elements[cursor];
            }
            else
            {
                this.CurrentNode = null;
            }

            return (null != this.CurrentNode);
        }

        public override void Reset()
        {
            this.cursor = 0;
            // The list must be cleared before it is rebuilt, or BuildQueue would append a second
            // copy of every node.
            this.elements.Clear();

            if (null != this.TreeViewControl)
            {
                this.BuildQueue(this.TreeViewControl.Nodes);
            }
        }
    }
}
