/*
 * Limits a visitor's descent to one path: at each level only children whose access name equals the
 * next route entry are visited.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DD.GUI.DdVisitors
{
    ///<Summary>
    /// base class for visitors, that have to iterate just some nodes
    /// it gets a route to go to as separated nodes and visits only those
    ///</Summary> 
    [ComVisible(false)]
    abstract public class RouteBaseEntryVisitor : BaseEntryVisitor
    {
        private RouteStack routeStack;

        public RouteStack Route => routeStack;

        public class RouteStack : Stack<string>
        {
            public RouteStack() : base()
            {
                    
            }

            /// <summary>
            /// Pushes in reverse so the first route entry sits on top; for route c1, s1, c1 is
            /// popped first. A null route gives an empty stack, so no children are visited.
            /// </summary>
            public RouteStack(string[] route) : this()
            {
                if (route != null)
                {
                    for (int i = route.Length-1; i >= 0; i--)
                    {
                        this.Push(route[i]);
                    }
                }
            }
        }
        
        public RouteBaseEntryVisitor() : base()
        {
            routeStack = new RouteStack();
        }
        public RouteBaseEntryVisitor(string[] route) : base()
        {
            routeStack = new RouteStack(route);            
        }

        protected virtual void Iterate(List<BaseEntry> children)
        {
           // With the route used up, descent stops here. When more than one child has the matching
           // name, each of them is visited.
           if (routeStack.Count > 0)
            {
                string name = routeStack.Pop();
                foreach (BaseEntry be in children)
                {
                    if (be.AccessName.Equals(name))
                    {
                        be.AcceptVisitor(this);
                    }
                }
                routeStack.Push(name);
            } 
        }     
   }
}
