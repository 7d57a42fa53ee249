/*
 * Abstract base for the nodes of a database object tree. Each node owns a private list of
 * children, which subclasses fill in OpenSchema and empty in Refresh, and it exposes that list
 * through the Children collection built in the constructor. Accept walks the tree depth first: it
 * visits the node, opens its schema so the children exist, and then recurses into either all
 * children or only those named on the visitor's VisitStack.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI.CcsOM
{
    public abstract class DbObject
    {
        public abstract string Name { get; }
        
        public abstract void OpenSchema();

        public abstract void Refresh();

        public DbObject()
            : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            internalChildrenList = new List<DbObject>();
            // Both the list and its collection wrapper are created once per node, so subclasses
            // only change the list's contents and never replace it.
            children = new DbObjectCollection(internalChildrenList);
        }

        public DbObjectCollection Children
        {
            get
            {
                return children;
            }
        }

        protected List<DbObject> InternalChildrenList
        {
            get
            {
                return internalChildrenList;
            }
        }

        /// <summary>
        /// The node is visited before OpenSchema runs, and the children are opened only as the walk
        /// reaches them. When VisitStack has a name on top, it is popped, only children with that
        /// exact Name are visited (all of them if the name is null), and the name is pushed back so
        /// the caller finds the stack unchanged. For example, with "dbo" on top only the child
        /// named dbo is visited, and its own children see the next name on the stack.
        /// </summary>
        public virtual void Accept(DbObjectVisitor visitor)
        {
            AcceptThis(visitor);
            this.OpenSchema();
            if (visitor.VisitStack.Count > 0)
            {                
                string elementName = visitor.VisitStack.Pop();
                foreach (DbObject obj in this.InternalChildrenList)
                {
                    if (elementName == null)
                    {
                        obj.Accept(visitor);
                    }
                    else
                    {
                        if (obj.Name.Equals(elementName))
                        {
                            obj.Accept(visitor);
                        }
                    }

                }
                visitor.VisitStack.Push(elementName);
            }
            else
            {
                foreach (DbObject obj in this.InternalChildrenList)
                {
                    obj.Accept(visitor);
                }
            }
        }
        protected abstract void AcceptThis(DbObjectVisitor visitor);

        public abstract void Accept(DD.GUI.CcsOM.Visitors.DbObjectCustomVisitor visitor);
        private List<DbObject> internalChildrenList;
        private DbObjectCollection children;
    }
}
