/*
 * Steps with a cursor through the child nodes of a WinForms tree, either the root level or the
 * children of one node. TreeViewIterator holds the tree and the current node and hands that node
 * to a TreeNodeVisitor. TreeViewChildrenIterator keeps an index and reads nodes only through Count
 * and GetNode, which the two concrete classes answer from the tree's Nodes or from a parent node's
 * Nodes. Count is read on every step, so nodes added or removed between steps are seen.
 */
namespace DataDictionaryTree.DDTreeControl
{
    using System;
    using System.Windows.Forms;

    public abstract class TreeViewIterator
    {
        private TreeView treeView;
        private TreeNode treeViewNode;

        public TreeViewIterator(TreeView treeView)
        {
            if (treeView == null)
            {
                throw new ArgumentNullException();
            }
            this.treeView = treeView;
        }

        public TreeView TreeViewControl
        {
            get
            {
                return treeView;
            }
        }

        public TreeNode CurrentNode
        {
            get
            {
                return treeViewNode;
            }
            protected set
            {
                this.treeViewNode = value;
            }
        }

        public abstract bool Next();
        public abstract bool Prev();
        public abstract void Reset();

        public void Accept(TreeNodeVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.Visit(CurrentNode);
            }
        }
    }

    public abstract class TreeViewChildrenIterator : TreeViewIterator
    {
        private int currentNumber;
        public TreeViewChildrenIterator(TreeView treeView)
            : base(treeView)
        {
            currentNumber = 0;
        }

        protected abstract int Count
        {
            get;
        }

        protected abstract TreeNode GetNode(int index);

        /// <summary>
        /// The cursor sits one past CurrentNode. With three nodes, successive calls return nodes 0,
        /// 1 and 2 (cursor 1, 2, 3), and the fourth call returns false with CurrentNode left on
        /// node 2. A cursor beyond a shrunken Count is first pulled back to Count.
        /// </summary>
        public override bool Next()
        {
            if(Count < currentNumber)
            {
                currentNumber = Count;
            }

            if (currentNumber != Count)
            {
                CurrentNode = GetNode(currentNumber);
                currentNumber++;
            }
            else
            {
                // At the end, returns false so the loop stops.
                return false;
            }

            return (null == CurrentNode) ? false : true;
        }

        /// <summary>
        /// Decrements before reading, so right after Next it yields the node Next just gave: cursor
        /// 3 becomes 2 and node 2 comes back again. At cursor 0 it returns false.
        /// </summary>
        public override bool Prev()
        {
            if(Count < currentNumber)
            {
                currentNumber = Count;
            }

            if (currentNumber != 0)
            {
                currentNumber--;
                CurrentNode = GetNode(currentNumber);
            }
            else
            {
                return false;
            }

            return (null == CurrentNode) ? false : true;
        }

        /// <summary>
        /// Puts the cursor before the first node; CurrentNode stays null until the next call to
        /// Next.
        /// </summary>
        public override void Reset()
        {
            CurrentNode = null;
            currentNumber = 0;
        }

        /// <summary>
        /// Sets the cursor to Count, so the next Prev returns the last node again and Next returns
        /// false. Count must be at least 1 for GetNode to receive a valid index.
        /// </summary>
        public void GoLast()
        {
            currentNumber = Count;
            CurrentNode = GetNode(currentNumber - 1);
        }
    }

    public class TreeViewRootChildrenIterate : TreeViewChildrenIterator
    {
        public TreeViewRootChildrenIterate(TreeView treeView)
            : base(treeView)
        {
        }

        protected override int Count
        {
            get
            {
                return TreeViewControl.Nodes.Count;
            }
        }

        protected override TreeNode GetNode(int index)
        {
            return TreeViewControl.Nodes[index];
        }
    }

    public class TreeViewNodeChildrenIterate : TreeViewChildrenIterator
    {
        private TreeNode parentNode;

        public TreeViewNodeChildrenIterate(TreeView treeView, TreeNode node)
            : base(treeView)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            parentNode = node;
        }

        protected override int Count
        {
            get
            {
                return parentNode.Nodes.Count;
            }
        }

        protected override TreeNode GetNode(int index)
        {
            return parentNode.Nodes[index];
        }
    }
}
