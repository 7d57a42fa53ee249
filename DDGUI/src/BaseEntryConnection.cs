/*
 * A level-0 tree entry for a connection that may hold a project reference and passes itself and
 * its child entries to a visitor.
 */
namespace DD.GUI
{
    using System.Runtime.InteropServices;

    using DD.GUI;
    using DD.GUI.BaseEntryVisitors;

    [ComVisible(false)]
    public class BaseEntryConnection : BaseEntry
    {
        private const int DefaultLevel = 0;
        private DD.GUI.CcsOM.IProject project = null;

        public BaseEntryConnection()
            : base(DefaultLevel)
        {
        }

        public BaseEntryConnection(DD.GUI.CcsOM.IProject project)
            : base(DefaultLevel)
        {
            this.project = project;
        }

        public DD.GUI.CcsOM.IProject Project
        {
            get { return this.project; }
            set { this.project = value; }
        }

        /// <summary>
        /// A null visitor does nothing; otherwise this calls VisitConnection with the entry and its
        /// child items, so the visitor decides how to walk further down.
        /// </summary>
        public override void AcceptVisitor(IBaseEntryVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.VisitConnection(this, this.ChildItems);
            }
        }
    }
}
