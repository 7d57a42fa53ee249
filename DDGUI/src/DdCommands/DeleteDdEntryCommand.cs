/*
 * Removes an entry from its parent in the data dictionary tree after clearing that entry and every
 * descendant. Entry and Parent can be passed to the constructor or set later. Execute does nothing
 * unless both are set.
 */
namespace DD.GUI.DdCommands
{
    internal class DeleteDdEntryCommand : DdEntryCommand
    {
        #region Fields
        private BaseEntry entry;
        private BaseEntry parent;

        #endregion
        #region Constructor
       
        public DeleteDdEntryCommand()
        {
            entry = null;
            parent = null;
        }

        public DeleteDdEntryCommand(BaseEntry deleteMe, BaseEntry deleteForm)
        {
            entry = deleteMe;
            parent = deleteForm;
        }

        #endregion
        #region Properties

        public BaseEntry Entry
        {
            get { return entry; }
            set { entry = value; }
        }

        public BaseEntry Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Works post-order: each descendant's Clear and ClearEvents run before those of its own
        /// parent, and the starting entry is cleared last.
        /// </summary>
        private void CleanChildren(BaseEntry entry)
        {
            if (entry.ChildItems != null)
            {
                foreach (BaseEntry item in entry.ChildItems)
                {
                    CleanChildren(item);
                }
            }
            entry.Clear();
            entry.ClearEvents();
        }

        #endregion

        #region DdEntryCommand Members

        public override void Execute()
        {
            // A missing entry or parent is silently ignored. CleanChildren runs before
            // RemoveChild, so the subtree is already cleared when it is detached.
            if (parent != null && entry != null)
            {
                this.CleanChildren(this.entry);
                parent.RemoveChild(entry);
            }
        }

        #endregion
    }
}
