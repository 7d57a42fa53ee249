namespace CCDB
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Defines additional arguments (on top of those specified by
    /// the <see cref="System.EventArgs"/> base class) that are provided
    /// to event handlers when loading of metadata has completed.
    /// </summary>
    [Guid("A7D80DFC-8ED1-4c07-BABC-E55DC2802FDD"), ProgId("CCDB5.ConnectionLoadMetadataCompletedEventArgs")]
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ConnectionLoadMetadataCompletedEventArgs : EventArgs
    {

        private Exception error;

        /// <summary>
        /// A null error means loading completed without failure.
        /// </summary>
        public ConnectionLoadMetadataCompletedEventArgs(Exception error)
        {
            this.error = error;
        }

        public Exception Error
        {
            get { return error; }
            set { this.error = value; }
        }
    }
}
