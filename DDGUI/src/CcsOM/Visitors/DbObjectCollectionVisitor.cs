/*
 * Collects the database objects that are visited while VisitRoute is empty, and leaves the rest of
 * the walk to the base visitor. The path constructor preloads the route from the given names.
 * Clear empties both the route and the collected list, so the visitor can be reused.
 */
using System.Collections.Generic;

namespace DD.GUI.CcsOM.Visitors
{
    public class DbObjectCollectionVisitor : DbObjectRouteVisitor
    {
        private List<DbObject> collection;        

        public DbObjectCollectionVisitor()
            : base()
        {
            collection = new List<DbObject>();            
        }

        public DbObjectCollectionVisitor(string[] path)
            :base()
        {
            collection = new List<DbObject>();
            if (path != null)
            {
                VisitRoute.LoadBack(path);
            }
        }

        public List<DbObject> Collection
        {
            get { return collection; }
        }

        public void Clear()
        {
            VisitRoute.Clear();
            collection.Clear();
        }

        protected override void Visit(DbObject o, DbObjectCollection children)
        {
            // The check runs before base.Visit, so it sees the route as it stands when the object
            // is reached.
            if ((o != null) && (VisitRoute.Count == 0))
            {
                collection.Add(o);
            }

            base.Visit(o, children);
        }

    }    
}
