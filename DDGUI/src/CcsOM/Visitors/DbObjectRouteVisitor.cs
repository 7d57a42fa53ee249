/*
 * Walks the object tree along a stack of names, going down one level per step by matching the
 * popped name against each child's Name and re-dispatching through that child's Accept. Each step
 * is popped before going down and pushed back afterwards, so once a visit returns the stack is as
 * it was. DbObjectCommandRouteVisitor acts at the destination by checking for an empty route.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI.CcsOM.Visitors
{
    /// <summary>
    /// A visitor that has knowledge about destination path of the visiting object in the tree.
    /// </summary>
    public class DbObjectRouteVisitor : DbObjectCustomVisitor
    {
        /// <summary>
        /// Holds a path to a destination object for traversing the tree. 
        /// </summary>
        public class Route : Stack<string>
        {
            /// <summary>
            /// Pushes in array order, so the last element ends on top and is matched first; a null
            /// array leaves the route unchanged.
            /// </summary>
            public void Load(string[] path)
            {
                if (path == null) return;
                for (int count = 0; count < path.Length; ++count)
                    Push(path[count]);
            }

            /// <summary>
            /// Pushes in reverse, so path[0] is popped first: LoadBack(new[] {"a", "b"}) matches
            /// "a" at the first level and "b" below it.
            /// </summary>
            public void LoadBack(string[] path)
            {
                if (path == null) return;
                for (int i = path.Length - 1; i >= 0; i--)
                    Push(path[i]);
            }
        }

        Route route;

        public DbObjectRouteVisitor()
        {
            route = new DbObjectRouteVisitor.Route();
        }

        public DbObjectRouteVisitor.Route VisitRoute
        {
            get { return route; }
        }

        /// <summary>
        /// This method travels a visiting tree according to visitor's route.
        /// </summary>
        protected override void Visit(DbObject o, DbObjectCollection children)
        {
            if (route.Count > 0)
            {
                string top = route.Pop();
                // A null object or child collection still pops and restores the step, but nothing
                // below is visited.
                if (o != null && children != null)
                {
                    o.OpenSchema();
                    foreach (DbObject child in children)
                    {
                        // Equals is an exact, case-sensitive match, and every child with that name
                        // is visited, not just the first.
                        if (child.Name.Equals(top))
                        {
                            child.Accept(this);
                        }
                    }
                }
                // Restores the popped name so the route is intact for the caller once the
                // recursion unwinds.
                route.Push(top);
            }
        }

        /// <summary>
        /// Same walk as the DbObject overload, starting from a connection.
        /// </summary>
        public void Visit(CcdbConnection connection, DbObjectCollection children)
        {
            if (route.Count > 0)
            {
                string top = route.Pop();
                if (connection != null && children != null)
                {
                    connection.OpenSchema();
                    foreach (DbObject child in children)
                    {
                        if (child.Name.Equals(top))
                        {
                            child.Accept(this);
                        }
                    }
                }
                route.Push(top);
            }
        }
    }
}
