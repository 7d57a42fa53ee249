/*
 * Looks up a catalog entry under a connection in the object model. When the lookup yields null, it
 * runs SyncCommandCreateCatalog and keeps the entry that command produces. Callers run Execute and
 * then read CatalogEntry.
 */
using System.Collections.Generic;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
    /// <summary>
    /// Gets a catalog entry; if it doesn't exist, the catalog entry is created.
    /// </summary>
    class SyncCommandGetCatalog : ISyncCommand
    {
        string baseName;
        string catalogName;
        DD.GUI.COblectModelWrapper om;
        /// <summary>
        /// Stays null until Execute runs, and also afterwards if any input is null or creating the
        /// catalog yields no entry.
        /// </summary>
        DD.GUI.BaseEntry catalogEntry;
        public SyncCommandGetCatalog(string catalogName, string connectionName, DD.GUI.COblectModelWrapper om)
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
                return this.catalogEntry;
            }
        }
        /// <summary>
        /// Gets the catalog entry.
        /// </summary>
        public void Execute()
        {
            // If the connection name, wrapper or catalog name is null, Execute returns before any
            // lookup, leaving CatalogEntry null.
            if ((null == this.baseName) || (null == this.om))
            {
                return;
            }

            if (null == this.catalogName)
            {
                return;
            }
            // The path has a single element, just the catalog name, resolved under the connection
            // name.
            this.catalogEntry = this.om.GetEntry(this.baseName, new List<string>(new string[] { catalogName }));
            if (null == this.catalogEntry)
            {
                SyncCommandCreateCatalog createNewCatalogCmd = new SyncCommandCreateCatalog(this.catalogName, this.baseName, this.om);
                createNewCatalogCmd.Execute();
                // This can still be null if the create command produced no entry; callers must
                // check before use.
                this.catalogEntry = createNewCatalogCmd.CatalogEntry;
            }
            
        }
    }
}
