using System.Linq;

namespace DataDictionaryTree.Database.Sync.Strategy
{
    /// <summary>
    /// Strategy to sincronize remove table commands.
    /// </summary>
    class SyncRemoveTableStrategy : SyncTableStrategy
    {
        #region Fields

        ISyncCommandsFactory commandsFactory;

        #endregion

        #region Ctor

        /// <summary>
        /// Parameterized ctor.
        /// </summary>
        /// <param name="commandsFactory">Factory that creates the commands.</param>
        public SyncRemoveTableStrategy(ISyncCommandsFactory commandsFactory)
        {
            this.commandsFactory = commandsFactory;
        }

        #endregion

        #region SyncTableStrategy Members

        /// <summary>
        /// Creates the commands to remove a table.
        /// </summary>
        public override void Sync()
        {
            // The flag is reset on every run. Nothing in this method sets it back to true.
            LastOperationSuccess = false;
            if (Element == null)
            {
                return;
            }

            if (ElementPath == null)
            {
                return;
            }

            if (CommandQueue == null)
            {
                return;
            }

            if (Connection == null)
            {
                return;
            }

            ISyncCommand command;

            // Commands are only queued here, not run.
            command = InstanceRemoveCommand(ElementPath);
            if (command != null)
            {
                CommandQueue.Enqueue(command);
            }
        }

        /// <summary>
        /// Instances a <see cref="ISyncCommand"/> that represents a 
        /// command to remove a table or view from the database.
        /// </summary>
        /// <param name="elementPath">Catalog, schema and table name of the element.</param>
        /// <returns>The <see cref="ISyncCommand"/> instance.</returns>
        protected ISyncCommand InstanceRemoveCommand(string[] elementPath)
        {
            if (elementPath == null)
            {
                return null;
            }

            // Needs at least catalog, schema and table. Any extra entries are ignored.
            if (elementPath.Length < 3)
            {
                return null;
            }

            if (commandsFactory == null)
            {
                return null;
            }

            string[] path;
            string tableName;

            // Splits the path into the container (catalog and schema) and the table name that the
            // factory expects.
            path = new string[] { elementPath[0], elementPath[1] };
            tableName = elementPath[2];
            return commandsFactory.CreateRemoveTable(tableName, path);
        }

        #endregion
    }
}
