namespace DD.GUI.CcsOM.Visitors
{
    /// <summary>
    /// Defines overloaded methods. 
    /// Subclasses override them to define custom visits for each type of DbObject. 
    /// </summary>
    /// <remarks>
    /// The pattern was inspired by http://en.wikipedia.org/wiki/Visitor_pattern.
    /// </remarks>
    public abstract class DbObjectCustomVisitor
    {
        /// <summary>
        /// Each typed overload falls back to the DbObject overload, so subclasses can route all
        /// node types through one method and override only the types that need special handling.
        /// </summary>
        public virtual void Visit(CcdbCatalog catalog, DbObjectCollection children)
        {
            Visit((DbObject)catalog, children);
        }

        public virtual void Visit(CcdbField field, DbObjectCollection children)
        {
            Visit((DbObject)field, children);
        }

        public virtual void Visit(CcdbSchema schema, DbObjectCollection children)
        {
            Visit((DbObject)schema, children);
        }

        public virtual void Visit(CcdbTable table, DbObjectCollection children)
        {
            Visit((DbObject)table, children);
        }

        /// <summary>
        /// Receives every node type that has no typed override of its own.
        /// </summary>
        protected abstract void Visit(DbObject o, DbObjectCollection children);
    }
}
