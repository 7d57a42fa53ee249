/*
 * Wraps a project COM object and exposes its connections and directory path. One CcdbConnections
 * wrapper is created per Project. Each read of Connections rewraps it from the COM project's
 * current connections when a project is set; otherwise the wrapper is returned unchanged.
 */
using System.Runtime.InteropServices;

namespace DD.GUI.CcsOM
{
    [System.Runtime.InteropServices.ComVisible(false)]   
    public class Project : IProject
    {
        #region Constructor

        public Project()
        {
            project = null;
            connections = null;
            connections = new CcdbConnections();
        }

        public Project(CCPROJECTLib.ICCProject project)
        {
            this.project = project;
            this.connections = null;
            this.connections = new CcdbConnections();
        }
        #endregion

        private CCPROJECTLib.ICCProject project;
        private CcdbConnections connections;

        #region IProject Members

        public CcdbConnections Connections
        {
            get
            {
                // Rewrapping happens on every get, and the same CcdbConnections instance is
                // returned each time.
                if (CCProject != null && CCProject.connections != null)
                    connections.WrapConnections((CCDB.IConnections)CCProject.connections);
                return connections;
            }
        }

        public CCPROJECTLib.ICCProject CCProject
        {
            get { return project; }
        }

        public void WrapProject(CCPROJECTLib.ICCProject project)
        {
            // A null argument leaves the current project in place, so this method cannot clear the
            // project.
            if (project != null)
                this.project = project;
        }
        public string Path
        {
            get
            {
                // Each link in the chain is checked, so a project without a directory yields an
                // empty string instead of throwing.
                if (project != null && project.directory != null &&  project.directory.Path != null)
                    return project.directory.Path;
                return string.Empty;
            }
        }

        #endregion
    }
}
