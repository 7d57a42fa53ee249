/*
 * A queued command that removes a table entry from the object model. ConnectionName, Table and a
 * Path of at least two names must be set before Execute, which otherwise throws
 * InvalidOperationException; the table entry is then detached from its parent entry.
 */
using System;
using System.Collections.Generic;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    internal class SyncCommandRemoveTable : ISyncCommand
    {
        #region Fields
        private string[] path;
        private string tableName;
        private string baseName;
        private COblectModelWrapper om;
        #endregion
        #region Constructor

        /// <summary>
        /// The object model is required and fixed for the command's life; the other inputs start
        /// null.
        /// </summary>
        public SyncCommandRemoveTable(COblectModelWrapper om)
        {
            if (om == null)
            {
                throw new ArgumentNullException("om");
            }
            this.om = om;
            this.path = null;
            this.tableName = null;
            this.baseName = null;
        }
        #endregion
        #region Properties

        public string ConnectionName
        {
            get { return baseName; }
            set { baseName = value; }
        }

        public string[] Path
        {
            get { return path; }
            set { path = value; }
        }
        public COblectModelWrapper ObjectModel
        {
            get { return om; }
        }
        public string Table
        {
            get { return tableName; }
            set { tableName = value; }
        }

        #endregion
        #region Methods

        public void Execute()
        {
            if (baseName == null)
            {
                throw new InvalidOperationException("ConnectionName not set");
            }
            if (tableName == null)
            {
                throw new InvalidOperationException("Table for move not set");
            }
            // Example: with Path ["A", "B"] and Table "T", the entry at ["A", "B", "T"] is removed
            // from the entry at ["A", "B"].
            if (path == null || path.Length < 2)
            {
                throw new InvalidOperationException("Invalid path");
            }
            List<string> annPath = new List<string>(path);

            // The parent is looked up by the full path, while the table to remove is looked up
            // under the full path plus Table. If either lookup fails, nothing is
            // removed and no error is raised.
            BaseEntry foundBase = om.GetEntry(baseName, annPath);

            if (foundBase != null)
            {
                List<string> oldAnnPath = new List<string>(path);
                oldAnnPath.Add(Table);
                BaseEntry oldTable = om.GetEntry(baseName, oldAnnPath);
                if (oldTable != null)
                {
                    foundBase.RemoveChild(oldTable);
                }
            }
        }

        #endregion
    }
}
