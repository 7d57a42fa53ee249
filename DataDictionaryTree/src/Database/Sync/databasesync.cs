/*
 * Holds the comparison base and the command factory used when syncing the cached tree with the
 * object model. CompareStrategy compares a cache item with an entry by double dispatch: AreEqual
 * stores the entry, lets the item call back the matching Visit overload, and then reads Equal,
 * which subclasses set. SyncCommandsFactory builds rename, move and remove commands against one
 * object model and gives move and remove commands its current ConnectionName.
 */
namespace DataDictionaryTree.Database.Sync
{
    using System;
    using DataDictionaryTree.Database;
    using CCDB;
    using DD.GUI;
    
    internal abstract class CompareStrategy : BaseCacheVisitor, ICompareStrategy
    {
        private BaseEntry entry;
        private bool equal;

        public CompareStrategy()
        {
            entry = null;
            equal = false;
        }
        public BaseEntry Entry
        {
            get
            {
                return entry;
            }
            set
            {
                entry = value;
            }
        }

        public bool Equal
        {
            get
            {
                return equal;
            }
            protected set
            {
                equal = value;
            }
        }

        /// <summary>
        /// Two nulls compare equal and a single null compares unequal, without any visit. Equal is
        /// not cleared before Accept, so a subclass must assign it on every Visit path it reaches.
        /// </summary>
        public bool AreEqual(BaseCacheItem itemA, BaseEntry itemB)
        {
            if (itemA == null && itemB == null)
            {
                return true;
            }

            if (itemA == null || itemB == null)
            {
                return false;
            }

            entry = itemB;
            itemA.Accept(this);

            return Equal;
        }
    }

    internal class SyncCommandsFactory : ISyncCommandsFactory
    {
        private COblectModelWrapper om;
        private string connectionName;

        /// <summary>
        /// The object model is required; the connection name may stay null and be set later through
        /// ConnectionName.
        /// </summary>
        public SyncCommandsFactory(COblectModelWrapper om) {
            if (om == null) {
                throw new ArgumentNullException("om");
            }
            this.om = om;
            this.ConnectionName = null;
        }

        public SyncCommandsFactory(COblectModelWrapper om, string connectionName)
        {
            if (om == null)
            {
                throw new ArgumentNullException("om");
            }
            this.om = om;
            this.ConnectionName = connectionName;
        }

        public string ConnectionName
        {
            get
            {
                return connectionName;
            }
            set
            {
                connectionName = value;
            }
        }

        /// <summary>
        /// Rename commands receive neither the object model nor the connection name from the
        /// factory.
        /// </summary>
        public ISyncCommand CreateTableRename(BaseEntry entryToRename, string newName) {
            return new SyncCommandRename(entryToRename, newName);
        }

        /// <summary>
        /// The command receives the factory's ConnectionName as it stands at the time of this call.
        /// </summary>
        public ISyncCommand CreateTableMove(string tableName, string[] sourcePath, string[] destPath) 
        {
            SyncCommandMoveTable move = new SyncCommandMoveTable(om);
            move.ConnectionName = connectionName;
            move.DestPath = destPath;
            move.SorucePath = sourcePath;
            move.Table = tableName;
            return move;
        }

        public ISyncCommand CreateRemoveTable(string tableName, string[] path)
        {
            SyncCommandRemoveTable remtable = new SyncCommandRemoveTable(om);
            remtable.ConnectionName = this.connectionName;
            remtable.Path = path;
            remtable.Table = tableName;
            return remtable;
        }

        public ISyncCommand RenameConnection(BaseEntry connectionEntry, string newName)
        {
            return new SyncCommandRenameConnection(om, connectionEntry, newName);
        }
    }
}
