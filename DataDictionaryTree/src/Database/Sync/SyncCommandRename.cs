/*
 * Sync command that renames an entry: Execute sets its access name and records the same name as
 * the ddoriginname property, doing nothing if the entry or the name is null.
 */
using System.Windows.Forms;

using CCDB;
using DD.GUI;
using DD;

namespace DataDictionaryTree.Database.Sync
{
	internal class SyncCommandRename : ISyncCommand
	{
        string name;
        BaseEntry entry;

        public SyncCommandRename(BaseEntry entry, string name)
        {
            this.entry = entry;
            this.name = name;
        }

        public void Execute()
        {
            if(entry == null)
                return;
                
            if (name == null)
                return;

            entry.AccessName = name;
            entry.ChangeProperty("ddoriginname", name);
        }
    }
}
