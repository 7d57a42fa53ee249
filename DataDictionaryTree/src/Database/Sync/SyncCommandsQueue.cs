/*
 * A first-in, first-out queue of sync commands; Execute runs them in the order they were enqueued.
 */
using System;
using System.Collections.Generic;
using DD.GUI;


namespace DataDictionaryTree.Database.Sync
{
    internal class SyncCommandsQueue : Queue<ISyncCommand>
    {
        #region Constructors
        public SyncCommandsQueue()
            : base()
        {

        }
        public SyncCommandsQueue(IEnumerable<ISyncCommand> collection)
            : base (collection)
        {

        }
        public SyncCommandsQueue(Int32 capacity)
            : base(capacity)
        {

        }
        #endregion
        #region Methods
        /// <summary>
        /// Each command is dequeued before it runs, so if one throws, that command is gone and the
        /// rest stay queued.
        /// </summary>
        public void Execute()
        {
            while (0 < Count)
            {
                Dequeue().Execute();
            }
        }
        #endregion
    }
}
