/*
 * Holds an entry together with the parent it is to be placed under. Both are fixed at construction
 * and exposed read-only.
 */
using System;

namespace DD.GUI.DdCommands
{
    internal class MoveDdEntryCommand : DdEntryCommand
    {
        #region Fields

        private BaseEntry       baseEntry;
        private BaseEntry       newParent;

        #endregion

        #region Constructor

        /// <summary>
        /// Neither argument is checked for null here.
        /// </summary>
        public MoveDdEntryCommand(BaseEntry baseEntry, BaseEntry newParent)
        {
            this.baseEntry = baseEntry;
            this.newParent = newParent;
        } 
        #endregion

        #region Properties

        public BaseEntry BaseEntry
        {
            get { return baseEntry; }
        }

        /// <summary>
        /// This is the destination parent only; the entry's current parent is not stored.
        /// </summary>
        public BaseEntry NewParent
        {
            get { return newParent; }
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
