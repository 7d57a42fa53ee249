/*
 * Event data that names a database object by the segments of its access path and by its base name.
 * Both values can be changed after construction, and the array is stored as given, not copied.
 */
namespace DD.GUI
{
    using System;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DbObjectEventArgs : EventArgs
    {
        private string[] accessPath;
        private string baseName;

        public string[] AccessPath
        {
            get
            {
                return accessPath;
            }
            set
            {
                accessPath = value;
            }
        }

        public string BaseName
        {
            get
            {
                return baseName;
            }
            set
            {
                baseName = value;
            }
        }

        public DbObjectEventArgs(string baseName, string[] path)
        {
            accessPath = path;
            this.baseName = baseName;
        }
    }
}
