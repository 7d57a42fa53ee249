/*
 * Walks the data dictionary tree against a live database connection and queues commands to bring
 * the tree in line with it. A connection entry whose name differs is renamed, and a catalog entry
 * the connection cannot find is deleted. Do sets the connection, starts the walk at root.Base and
 * runs the queued commands only after the walk ends. Entries are dispatched by Level from 0 to 4;
 * the schema, table and column handlers only pass on to the base Visit.
 */
using System;
using System.Collections.Generic;
using DD.GUI.CcsOM;
using DD.GUI.DdCommands;

namespace DD.GUI.DdVisitors
{
    public class SynchronizeBaseEntryVisitor : RecursiveBaseEntryVisitor
    {
        #region Fields

        private CcdbConnection connection;
        private CommandQueue syncCommands;

        #endregion
        #region Constructor

        public SynchronizeBaseEntryVisitor()
            : base()
        {
            connection = null;
            syncCommands = new CommandQueue();

        }

        #endregion
        #region Properties

        public CcdbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        public CommandQueue SyncCommands
        {
            get { return syncCommands; }
        }

        #endregion

        public void Do(DictionaryDataBase root, CcdbConnection connection)
        {
            // A null root or connection returns before anything is queued or executed.
            if (root == null) 
                return;
            if (connection == null)
                return;
            this.connection = connection;
            root.Base.AcceptVisitor(this);
            // Running commands only after the walk means renames and deletions do not alter
            // entries while they are still being visited.
            syncCommands.Execute();
        }

        #region RecursiveBaseEntryVisitor Members

        /// <summary>
        /// Levels other than 0 to 4 go straight to the base Visit, which every case here also
        /// reaches in the end.
        /// </summary>
        protected override void Visit(BaseEntry o, List<BaseEntry> children)
        {
            if (o == null)
                return;
            // Обработка элемента ведется в соответствии с его уровнем
            switch (o.Level)
            {
                case 0: // Подключение
                    {
                        VisitConnection(o, children);
                        break;
                    }
                case 1: // Каталог
                    {
                        VisitCatalog(o, children);
                        break;
                    }
                case 2: // Схема
                    {
                        VisitSchema(o, children);
                        break;
                    }
                case 3: //Таблица
                    {
                        VisitTable(o, children);
                        break;
                    }

                case 4: //Столбец
                    {
                        VisitColumn(o, children);
                        break;
                    }
                default:
                    {
                        base.Visit(o, children);
                        break;
                    }
            }
        }

        private void VisitConnection(BaseEntry o, List<BaseEntry> children)
        {
            // For example, a connection named "Main" over an entry named "Old" queues
            // RenameDdEntryCommand(o, "Main"), which is applied later in Do.
            if (connection != null && !connection.Name.Equals(o.AccessName))
                syncCommands.Enqueue(new RenameDdEntryCommand(o, connection.Name));
            base.Visit(o, children);
        }

        private void VisitCatalog(BaseEntry o, List<BaseEntry> children)
        {
            // Children are visited before the lookup, so commands for descendants are queued ahead
            // of this catalog's deletion.
            base.Visit(o, children);
            // The catalog is looked up by its AccessName alone; an empty result means the catalog
            // is queued for deletion.
            List<DbObject> found = connection.GetObjects(new string[] { o.AccessName });
            if (found.Count == 0)
            {
                DeleteDdEntryCommand cmd = new DeleteDdEntryCommand();
                cmd.Entry = o;
                // Peek reads the top of VisitStack without popping it, and that entry becomes the
                // one the catalog is removed from.
                cmd.Parent = VisitStack.Peek();
                syncCommands.Enqueue(cmd);
            }
        }

        private void VisitSchema(BaseEntry o, List<BaseEntry> children)
        {
            // Визит схемы
            base.Visit(o, children);
        }

        private void VisitTable(BaseEntry o, List<BaseEntry> children)
        {
            // Визит таблицы
            base.Visit(o, children);
        }

        private void VisitColumn(BaseEntry o, List<BaseEntry> children)
        {
            // Визит колонок
            base.Visit(o, children);
        }

        private void VisitQuery(BaseEntry o, List<BaseEntry> children)
        {
            // Визит запроса
            base.Visit(o, children);
        }

        #endregion
    }
}
