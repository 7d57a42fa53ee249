/*
 * Moves a table node in the object model from a source catalog and schema to a destination one.
 * Callers set ConnectionName, Table, SorucePath and DestPath before calling Execute. Execute
 * validates these values, looks up the source node and the table under it, obtains the destination
 * schema through a SyncCommandGetSchema, and re-parents the table node there. A missing source
 * node, table node or destination schema leaves the model unchanged.
 */
using System;
using System.Collections.Generic;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    internal class SyncCommandMoveTable : ISyncCommand
    {    
        private string[] sourcePath = null;
        private string[] destPath = null;
        private string tableName = null;
        private string baseName = null;
        private COblectModelWrapper om = null;

        /// <summary>
        /// The object model is required; both lookups and the schema command run against it.
        /// </summary>
        public SyncCommandMoveTable(COblectModelWrapper om)
        {
            if (om == null)
            {
                throw new ArgumentNullException("om");
            }
            this.om = om;
        }

        /// <summary>
        /// Имя источника данных
        /// </summary>
        public string ConnectionName
        {
            set
            {
                this.baseName = value;
            }

            get
            {
                return this.baseName;
            }
        }

        /// <summary>
        /// Исходный каталог
        /// </summary>
        public string[] SorucePath
        {
            set
            {
                this.sourcePath = value;
            }

            get
            {
                return this.sourcePath;
            }
        }

        /// <summary>
        /// Конечный каталог для соответствующей команды
        /// </summary>
        public string[] DestPath
        {
            set
            {
                this.destPath = value;
            }

            get
            {
                return this.destPath;
            }
        }

        /// <summary>
        /// Объектная модель
        /// </summary>
        public COblectModelWrapper ObjectModel
        {
            get
            {
                return this.om;
            }
        }

        /// <summary>
        /// Имя таблицы, которую необходимо переместить
        /// </summary>
        public string Table
        {  
            set
            {
                this.tableName = value;
            }

            get
            {
                return this.tableName;
            }
        }


        /// <summary>
        /// Командное создание схемы таблицы для того что бы 
        /// нормально разделить команды SetSchema и Move Table
        /// </summary>
        private SyncCommandGetSchema InstanceCreateSchemaCommand()
        {
            // Uses the destination parts in the order the move strategy fills them, catalog then
            // schema; a shorter path yields null, though Execute has already required exactly two
            // parts before calling this.
            if (destPath.Length < 2)
            {
                return null;
            }
            return new SyncCommandGetSchema(destPath[0], destPath[1], this.baseName, om);
        }

        /// <summary>
        /// Each value set through the properties is checked first, and a missing one throws
        /// InvalidOperationException; both paths must hold exactly two parts.
        /// </summary>
        public void Execute()
        {
            //Source Validation
            if (this.baseName == null)
            {
                throw new InvalidOperationException("ConnectionName not set");
            }

            if (this.tableName == null)
            {
                throw new InvalidOperationException("Table for move not set");
            }

            if (this.sourcePath == null || this.sourcePath.Length != 2)
            {
                throw new InvalidOperationException("Invalid soruce path");
            }

            if (this.destPath == null || this.destPath.Length != 2)
            {
                throw new InvalidOperationException("Invalid destenation path");
            }
            //Source Validation

            List<string> sourceEntryPath = new List<string>(this.SorucePath);
            DD.GUI.BaseEntry sourceRootEntry = om.GetEntry(this.baseName, sourceEntryPath);

            if (sourceRootEntry != null)
            {
                // The table is looked up by the source path with its name appended, e.g. {cat,
                // sch} plus "T" gives {cat, sch, T}.
                List<string> tableParentPath = new List<string>(this.sourcePath);
                tableParentPath.Add(this.tableName);

                DD.GUI.BaseEntry tableParentEntry = om.GetEntry(this.baseName, tableParentPath);
                if (tableParentEntry != null)
                {
                    //0.создание схемы
                    SyncCommandGetSchema getSchemaCommand = InstanceCreateSchemaCommand();
                    // The destination schema is obtained before the table is detached, so if no
                    // schema entry comes back the table stays where it was.
                    getSchemaCommand.Execute();

                    if (getSchemaCommand.SchemaEntry != null)
                    {
                        // The node is detached from the source entry before it is added to the
                        // schema's ChildItems.
                        sourceRootEntry.RemoveChild(tableParentEntry);
                        getSchemaCommand.SchemaEntry.ChildItems.Add(tableParentEntry);
                    }
                }
            }
        }
    }
}
