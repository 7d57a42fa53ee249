using System;

namespace ELRINEX.Common
{
    /// <summary>
    /// Provides data about the completion of metadata loading.
    /// </summary>
    public class LoadMetadataCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// May be null when metadata loading completed without an error.
        /// </summary>
        private Exception exception;

        public LoadMetadataCompletedEventArgs(Exception e)
        {
            this.exception = e;
        }

        /// <summary>
        /// Exception that occurs inside ELRINEX while accessing metadata.
        /// </summary>
        public Exception Exception
        {
            get { return exception; }
            set { exception = value; }
        }
    }
}

namespace ELRINEX.Common
{
    /// <summary>
    /// Handles the completion of metadata loading.
    /// </summary>
    public delegate void LoadMetadataCompletedEventHandler(object sender, LoadMetadataCompletedEventArgs e);
}
