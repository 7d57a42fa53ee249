/*
 * Returns the object model entry for a catalog and schema, creating it when absent. Execute looks
 * the entry up by the two-element path [catalog, schema] on the named connection; on a miss it
 * hands the work to SyncCommandCreateSchema, which also gets the catalog. Afterwards SchemaEntry
 * holds the found or created entry, or null when an input is missing or creation fails.
 */
using System.Collections.Generic;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    class SyncCommandGetSchema : ISyncCommand
    {

        private string baseName;
        private string catalogName;
        private string schemaName;
        private COblectModelWrapper om;
        private BaseEntry schemaEntry;

        public SyncCommandGetSchema(string catalogName, string schemaName, string connectionName,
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
            string[] path = new string[2] { catalogName, schemaName };
            List<string> pathWay = new List<string>(path);
            schemaEntry = om.GetEntry(baseName, pathWay);
            // Creation happens only on a miss, so running Execute again for an existing schema
            // adds nothing.
            if (schemaEntry == null)
            {
                SyncCommandCreateSchema syncCommand = new SyncCommandCreateSchema(catalogName, schemaName, baseName,
                                                                                    om);
                syncCommand.Execute();
                // SchemaEntry can still be null here when no catalog entry could be obtained.
                schemaEntry = syncCommand.SchemaEntry;
            }
        }
    } // class SyncCommandGetSchema
} // namespace DataDictionaryTree.Database.Sync
