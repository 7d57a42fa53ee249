/*
 * Declares a command base with one Execute operation, and a subclass that pairs an entry with a
 * new parent while keeping the entry inside a wrapped rename command.
 */
using System;

namespace DD.GUI.DdCommands
{
    public abstract class DdEntryCommand
    {
        abstract public void Execute();
    }

    class AutoRenameDdEntryCommand : DdEntryCommand
    {
        private BaseEntry newParent;
        private RenameDdEntryCommand baseCommand;
        public AutoRenameDdEntryCommand(BaseEntry entry, BaseEntry newParent)
        {
            this.newParent = newParent;
            this.baseCommand = new RenameDdEntryCommand(entry);
        }

        /// <summary>
        /// Reads the entry back from the wrapped rename command, because this class does not store
        /// it separately.
        /// </summary>
        public BaseEntry BaseEntry 
        {
            get { return baseCommand.BaseEntry; }
        }
        
        public BaseEntry NewParent 
        {
            get { return newParent; }
        }

        public override void Execute()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
