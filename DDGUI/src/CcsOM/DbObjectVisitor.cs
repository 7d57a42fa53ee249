/*
 * Defines a visitor over database object wrappers in which each typed visit (field, table, schema,
 * catalog) falls through to one abstract Visit. A refresh visitor implements that Visit by calling
 * Refresh on each non-null object. Every visitor also owns a stack of strings exposed as
 * VisitStack.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI.CcsOM
{
    [System.Runtime.InteropServices.ComVisible(false)]   
    public abstract class DbObjectVisitor
    {
        Stack<string> visitStack;

        public DbObjectVisitor()
        {
            // The stack is created once here. Its setter is private, so callers can push and pop
            // but never replace it.
            VisitStack = new Stack<string>();
        }

        public Stack<string> VisitStack
        {
            get { return visitStack; }
            private set { visitStack = value; }
        }

        /// <summary>
        /// Each typed overload only forwards to Visit, so a subclass that overrides Visit alone
        /// handles all four kinds the same way.
        /// </summary>
        public virtual void VisitField(CcdbField o)
        {
            Visit(o);
        }

        public virtual void VisitTable(CcdbTable o)
        {
            Visit(o);
        }
        
        public virtual void VisitSchema(CcdbSchema o)
        {
            Visit(o);
        }
        
        public virtual void VisitCatalog(CcdbCatalog o)
        {
            Visit(o);
        }

        public abstract void Visit(DbObject o);
    }
}


namespace DD.GUI.CcsOM
{
    class DbObjectRefreshVisitor: DbObjectVisitor
    {
        #region Constructor

        public DbObjectRefreshVisitor()
            : base()
        {

        }

        #endregion
        #region DbObjectVisitor Members

        public override void Visit(DbObject o)
        {
            // Null objects are skipped instead of causing an exception.
            if (o != null)
                o.Refresh();
        }

        #endregion
    }
}
