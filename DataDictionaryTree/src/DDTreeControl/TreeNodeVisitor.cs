using System.Windows.Forms;

namespace DataDictionaryTree.DDTreeControl
{
    /// <summary>
    /// TreeNodeVisitor.cs
    /// 
    /// Abstract class related to each behaviour we want to add.
    /// A derived class in this file is called "Vistor".
    /// 
    /// To understand Visitor design pattern, go to:
    /// http://en.wikipedia.org/wiki/Visitor_pattern
    /// </summary>
    public abstract class TreeNodeVisitor
    {
        public abstract void Visit(TreeNode node);

        /// <summary>
        /// Consumes the iterator from its current position. A second call visits nothing unless the
        /// iterator is reset first.
        /// </summary>
        public virtual void Visit(TreeViewIterator i)
        {
            if (i != null)
            {
                while (i.Next())
                {
                    i.Accept(this);
                }
            }
        }
    }
}
