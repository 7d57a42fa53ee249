/*
 * Renames a data dictionary entry by assigning NewBaseName to its AccessName when executed. The
 * one-argument constructor starts from the entry's current name, so unless NewBaseName is changed,
 * Execute assigns the same name again.
 */
using System;

namespace DD.GUI.DdCommands
{
    internal class RenameDdEntryCommand : DdEntryCommand
    {
        #region Fields

        private BaseEntry baseEntry;
        private string newBaseName;
        #endregion

        #region Constructor

        public RenameDdEntryCommand(BaseEntry entry)
        {
            baseEntry = entry;
            // entry is dereferenced here, so a null entry throws in this constructor, unlike the
            // two-argument one.
            NewBaseName = entry.AccessName;
        }

        public RenameDdEntryCommand(BaseEntry entry, string newName)
        {
            baseEntry = entry;
            NewBaseName = newName;
        }

        #endregion

        #region Properties

        public string NewBaseName
        {
            get { return newBaseName; }
            set { newBaseName = value; }
        }

        public BaseEntry BaseEntry
        {
            get { return baseEntry; }
        }

        #endregion

        #region DdEntryCommand Members

        public override void Execute()
        {
            // Validation waits until Execute because the two-argument constructor and the
            // NewBaseName setter both accept null. Either null value raises
            // InvalidOperationException.
            if (baseEntry == null)
                throw new InvalidOperationException();

            if (newBaseName == null)
                throw new InvalidOperationException();
            baseEntry.AccessName = NewBaseName;
        }

        #endregion
    }
}
