using System;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync.Strategy
{
    /// <summary>
    /// Base class for the strategies of sinchronization of a table.
    /// </summary>
    abstract class SyncTableStrategy : ISyncStrategy
    {
        #region Fields

        /// <summary>
        /// Shared inputs that the caller fills before Sync runs. A derived strategy gives up when
        /// any required input is null.
        /// </summary>
        BaseEntry element;
        string[] elementPath;
        BaseCacheConnection connection;
        SyncCommandsQueue commandQueue;
        bool lastOperationSuccess;

        #endregion

        #region Ctor

        /// <summary>
        /// Default ctor.
        /// </summary>
        public SyncTableStrategy()
        {
            lastOperationSuccess = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Common <see cref="DD.GUI.BaseEntry"/> entry.
        /// </summary>
        public BaseEntry Element
        {
            get { return element; }
            set { element = value; }
        }

        /// <summary>
        /// Common <see cref="String"/>[] path of the element.
        /// </summary>
        public String[] ElementPath
        {
            get { return elementPath; }
            set { elementPath = value; }
        }

        /// <summary>
        /// Common <see cref="BaseCacheConnection"/> connection.
        /// </summary>
        public BaseCacheConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// Common <see cref="SyncCommandsQueue"/> commands.
        /// </summary>
        public SyncCommandsQueue CommandQueue
        {
            get { return commandQueue; }
            set { commandQueue = value; }
        }

        /// <summary>
        /// Flag value indicating the success of the last operation.
        /// </summary>
        public bool LastOperationSuccess
        {
            get { return lastOperationSuccess; }
            protected set { lastOperationSuccess = value; }
        }

        #endregion

        #region Methods Signature

        /// <summary>
        /// Runs the logical sequence of the synchronization strategies.
        /// </summary>
        public abstract void Sync();

        #endregion
    }
}
