/*
 * Groups data dictionary commands in a list that callers fill through Commands. The list is
 * created empty in the constructor and the property has no setter, so the same list instance lasts
 * for the command's lifetime.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI.DdCommands
{
    internal class MacroDdEntryCommand : DdEntryCommand
    {
        #region Fields

        private List<DdEntryCommand> commands;

        #endregion
        #region Constructor

        public MacroDdEntryCommand()
        {
            commands = new List<DdEntryCommand>();
        }

        #endregion
        #region Properties

        public List<DdEntryCommand> Commands
        {
            get { return commands; }
        }

        #endregion
        #region DdEntryCommand Members

        public override void Execute()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
