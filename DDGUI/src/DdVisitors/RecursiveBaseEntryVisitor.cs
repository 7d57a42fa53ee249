/*
 * Base class for visitors that walk an entry tree depth-first and need to know the ancestors of
 * the entry being visited.
 */
using System.Collections.Generic;

namespace DD.GUI.DdVisitors
{
    public class RecursiveBaseEntryVisitor : BaseEntryVisitor
    {

        private Stack<BaseEntry> stack;

        public RecursiveBaseEntryVisitor()
        {
            stack = new Stack<BaseEntry>();
        }

        protected Stack<BaseEntry> VisitStack
        {
            get { return stack; }
        }

        protected override void Visit(BaseEntry o, List<BaseEntry> children)
        {
            if (children != null)
            {
                foreach (BaseEntry item in children)
                {
                    // The parent is pushed before each child and popped after it, so during every
                    // child visit VisitStack holds the chain of ancestors with the parent on top.
                    stack.Push(o);
                    item.AcceptVisitor(this);
                    stack.Pop();
                }
            }
        }

    }
}
