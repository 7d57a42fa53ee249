/*
 * Groups sync strategies into an ordered list and runs them as one strategy. Sync copies the
 * shared inputs (command queue, connection, element and path) into each member, then runs the
 * members in list order until one reports success. LastOperationSuccess is true only when some
 * member succeeded, and an empty list leaves it false. The collection members pass through to the
 * inner list, so list order is the priority order.
 */
using System;
using System.Collections.Generic;
using DataDictionaryTree.Database.Sync;

namespace DataDictionaryTree.Database.Sync.Strategy
{
    internal class PrioretyGroupSyncStrategy : ISyncStrategy, ICollection<ISyncStrategy>, IEnumerable<ISyncStrategy>, System.Collections.IEnumerable
    {
        #region Fields

        /// <summary>
        /// Members in priority order; index 0 is tried first.
        /// </summary>
        private List<ISyncStrategy> internalSyncList;
        //Sync Input vars
        private DD.GUI.BaseEntry element;
        private string[] elementPath;
        private BaseCacheConnection connection;
        private SyncCommandsQueue commandQueue;

        /// <summary>
        /// Result of the last Sync; stays false until a member succeeds.
        /// </summary>
        private Boolean lastOperationSuccess;

        #endregion

        #region Constructor

        public PrioretyGroupSyncStrategy()
            : base()
        {
            this.internalSyncList = new List<ISyncStrategy>();
            this.lastOperationSuccess = false;
        }
        public PrioretyGroupSyncStrategy(Int32 capacity)
            : base()
        {
            this.internalSyncList = new List<ISyncStrategy>(capacity);
            this.lastOperationSuccess = false;
        }
        #endregion

        #region Properties

        public DD.GUI.BaseEntry Element
        {
            get { return element; }
            set { element = value; }
        }
        public string[] ElementPath
        {
            get { return elementPath; }
            set { elementPath = value; }
        }
        public BaseCacheConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }
        public SyncCommandsQueue CommandQueue
        {
            get { return commandQueue; }
            set { commandQueue = value; }
        }
        public bool LastOperationSuccess
        {
            get { return lastOperationSuccess; }
        }
        #endregion

        #region Methods
        public void Sync()
        {
            // Reset before any check, so a call that runs no member reports failure.
            lastOperationSuccess = false;
            if (internalSyncList == null)
            {
                return;
            }

            foreach (ISyncStrategy syncStrategyItem in this.internalSyncList)
            {
                // Inputs are copied just before each member runs, so properties set on the group
                // after the members were added still reach them.
                syncStrategyItem.CommandQueue = this.CommandQueue;
                syncStrategyItem.Connection = this.Connection;
                syncStrategyItem.Element = this.Element;
                syncStrategyItem.ElementPath = this.ElementPath;

                syncStrategyItem.Sync();
                //stop at the first successful strategy
                if (lastOperationSuccess = lastOperationSuccess | syncStrategyItem.LastOperationSuccess)
                {
                    break;
                }

            }
        }
        #endregion

        #region ICollection<ISyncStrategy> Members

        /// <summary>
        /// Appends, giving the new member the lowest priority so far.
        /// </summary>
        public void Add(ISyncStrategy item)
        {
            this.internalSyncList.Add(item);
        }
        /// <summary>
        /// Replaces the member at index priorety rather than inserting it; the index must already
        /// exist, because setting a list index at or beyond Count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Add(ISyncStrategy item, Int32 priorety)
        {
            this.internalSyncList[priorety] = item;
        }
        public void Clear()
        {
            this.internalSyncList.Clear();
        }

        public bool Contains(ISyncStrategy item)
        {
            return this.internalSyncList.Contains(item);
        }

        public void CopyTo(ISyncStrategy[] array, int arrayIndex)
        {
            this.internalSyncList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.internalSyncList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ISyncStrategy item)
        {
            return this.internalSyncList.Remove(item);
        }

        #endregion

        #region IEnumerable<ISyncStrategy> Members

        public IEnumerator<ISyncStrategy> GetEnumerator()
        {
            return this.internalSyncList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.internalSyncList.GetEnumerator();
        }

        #endregion
    }
}
