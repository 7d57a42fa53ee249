/*
 * Runs a stored command on the object reached at the end of the inherited route: each visit moves
 * one route step down through the base class, and the object visited when no steps remain gets the
 * command.
 */
using DD.GUI.CcsOM.Commands;

namespace DD.GUI.CcsOM.Visitors
{
    /// <summary>
    /// A visitor that applies a command to a target object in the visiting tree.
    /// </summary>
    public class DbObjectCommandRouteVisitor : DbObjectRouteVisitor
    {
        DbObjectCommand command;

        public DbObjectCommandRouteVisitor()
        {
            command = null;
        }

        public DbObjectCommandRouteVisitor(DbObjectCommand command)
        {
            this.command = command;
        }

        public DbObjectCommand Command
        {
            get { return command; }
            set { command = value; }
        }

        protected override void Visit(DbObject o, DbObjectCollection children)
        {
            if (o == null) return;
            if (command == null) return;
            DbObjectRouteVisitor.Route route = VisitRoute;
            // An empty route means this object is the destination; base.Visit then does nothing
            // further.
            if (route.Count == 0)
            {
                command.Execute(o);
            }
            base.Visit(o, children);
        }
    }
}
