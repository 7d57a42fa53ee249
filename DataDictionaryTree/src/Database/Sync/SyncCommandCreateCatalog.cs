/*
 * Adds a catalog entry for a named connection to the object model and keeps the entry it gets
 * back. Execute returns without doing anything when the connection name, the object model or the
 * catalog name is null, so CatalogEntry stays null until a call made with all three set. The name
 * list passed to AddNewEntry is empty.
 */
namespace DataDictionaryTree.Database.Sync
{
    using System.Collections.Generic;
    using DataDictionaryTree.Database;
    using CCDB;

    internal class SyncCommandCreateCatalog : ISyncCommand
    {
        private string baseName;
        private string catalogName;
        private DD.GUI.COblectModelWrapper om;
        private DD.GUI.BaseEntry catalogEntry;

        public SyncCommandCreateCatalog(string catalogName, string connectionName, DD.GUI.COblectModelWrapper om)
        {
            this.baseName = connectionName;
            this.catalogName = catalogName;
            this.om = om;
            this.catalogEntry = null;
        }

        public DD.GUI.BaseEntry CatalogEntry
        {
            get
            {
                return catalogEntry;
            }
        }

        public void Execute()
        {
            if (baseName == null || om == null)
            {
                return;
            }

            if (catalogName == null)
            {
                return;
            }

            List<string> names = new List<string>();
            catalogEntry = om.AddNewEntry(names, catalogName, baseName, false);
        }
    }
}
