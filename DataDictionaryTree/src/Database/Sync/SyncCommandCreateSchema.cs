/*
 * Adds a schema entry to the object model under a catalog, first getting the catalog through
 * SyncCommandGetCatalog. After Execute, SchemaEntry holds the new entry, or stays null when an
 * input is missing or no catalog entry is obtained.
 */
using System.Collections.Generic;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    class SyncCommandCreateSchema : ISyncCommand
    {
        private string baseName;
        private string catalogName;
        private string schemaName;
        private COblectModelWrapper om;
        private BaseEntry schemaEntry;

        public SyncCommandCreateSchema(string catalogName, string schemaName, string connectionName,
            COblectModelWrapper om)
        {
            baseName = connectionName;
            this.catalogName = catalogName;
            this.schemaName = schemaName;
            this.om = om;
            schemaEntry = null;
        }

        public BaseEntry SchemaEntry
        {
            get
            {
                return
                    schemaEntry;
            }
        }

        public void Execute()
        {
            if (baseName == null || om == null)
                return;
            if (catalogName == null)
                return;
            if (schemaName == null)
                return;
            SyncCommandGetCatalog syncCommand = new SyncCommandGetCatalog(catalogName, baseName, om);
            syncCommand.Execute();
            // The schema is added only when a catalog entry was returned.
            if (syncCommand.CatalogEntry != null)
            {
                // The schema goes under a one-element path holding the catalog name. Example:
                // catalog "main" and schema "dbo" give an entry "dbo" under ["main"].
                string[] path = new string[] {catalogName};
                List<string> pathWay = new List<string>(path);
                schemaEntry = om.AddNewEntry(pathWay, schemaName, baseName, false);
            }
        }

    } // class SyncCommandCreateSchema
} // namespace DataDictionaryTree.Database.Sync
