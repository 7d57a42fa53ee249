/*
 * Wraps another cache item so that loading can be deferred. Almost every member forwards to the
 * wrapped item, but the wrapper keeps its own loaded flag and a queue of commands. Commands are
 * added from outside (the tree-building visitor queues a child-filling command) and run only when
 * OpenSchema is called, after the wrapped item has loaded its own children. Children returns the
 * wrapped item's collection, so commands and visitors work on the same data.
 */
using System;
using System.Collections.Generic;
using CCDB;
using DataDictionaryTree.Database.Commands;

namespace DataDictionaryTree.Database
{
    class BaseCacheTableEx : BaseCacheItem
    {
        private BaseCacheItem baseItem;
        private Queue<BaseCacheCommand> commands;
        private bool isOpened;

        public BaseCacheTableEx(BaseCacheItem baseItem)
        {
            // Every forwarded member dereferences the wrapped item, so null is refused when the
            // wrapper is built.
            if(baseItem == null)
                throw new ArgumentNullException();
            commands = new Queue<BaseCacheCommand>();
            this.baseItem = baseItem;
            isOpened = false;
        }

        public BaseCacheItem BaseItem
        {
            get { return baseItem; }
        }

        public Queue<BaseCacheCommand> Commands
        {
            get { return commands; }
        }

        public override BaseCacheItemCollection Children
        {
            get
            {

                return
                    baseItem.Children;
            }
        }

        /// <summary>
        /// Tracks whether this wrapper has been opened, separately from the wrapped item's own
        /// flag.
        /// </summary>
        public override bool ChildrenLoaded
        {
            get
            {
                return
                    isOpened;
            }
            set
            {
                isOpened = value;
            }
        }

        public override BaseCacheConnection DDConnection
        {
            get
            {
                return
                    baseItem.DDConnection;
            }
        }

        public override bool Editable
        {
            get
            {
                return
                    baseItem.Editable;
            }
        }

        public override bool IsQuery
        {
            get
            {
                return
                    baseItem.IsQuery;
            }
        }

        public override BaseCacheTable ParentTable
        {
            get
            {
                return
                    baseItem.ParentTable;
            }
        }

        public override void Accept(BaseCacheVisitor visitor)
        {
            // Visitors are dispatched to the wrapped item, so they see its concrete type and not
            // the wrapper.
            baseItem.Accept(visitor);
        }

        public override IConnection GetConnection()
        {
            return
                baseItem.GetConnection();
        }

        public override string[] GetPath(bool useConnection, int level)
        {
            return
                baseItem.GetPath(useConnection, level);
        }

        /// <summary>
        /// Sets its own flag first and loads the wrapped item only if it has not loaded yet. It
        /// then runs the queued commands in FIFO order and empties the queue, so a second call does
        /// not run them again.
        /// </summary>
        public override void OpenSchema()
        {
            ChildrenLoaded = true;
            if (!baseItem.ChildrenLoaded)
                baseItem.OpenSchema();
            if (commands != null)
            {
                while (commands.Count > 0)
                    commands.Dequeue().Execute();
            }
        }

    } // class BaseCacheTableEx
} // namespace DataDictionaryTree.Database
