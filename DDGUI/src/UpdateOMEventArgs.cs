/*
 * Carries a base name and an optional access path for an object model update event; AccessPath is
 * null when the one-argument constructor is used.
 */
using System;

namespace DD.GUI
{
    public class UpdateOMEventArgs : EventArgs
    {
        public UpdateOMEventArgs(string baseName)
        {
            this.baseName = baseName;
            this.accessPath = null;
        }

        public UpdateOMEventArgs(string baseName, string[] accessPath)
        {
            this.baseName = baseName;
            this.accessPath = accessPath;
        }

        private string[] accessPath;

        /// <summary>
        /// Returns the caller's array itself, not a copy.
        /// </summary>
        public string[] AccessPath
        {
            get { return accessPath; }
        }

        private string baseName;

        public string BaseName
        {
            get { return baseName; }
            set { baseName = value; }
        }
    }

}
