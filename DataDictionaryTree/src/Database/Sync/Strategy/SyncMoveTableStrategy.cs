/*
 * Turns a request to move a table into a queued move command. Sync requires the element, a
 * three-part path, the command queue and the connection, then finds a destination node in the
 * connection tree and reads its catalog and schema through a visitor. It enqueues a table move
 * from the path's first two parts to that catalog and schema. LastOperationSuccess is true only
 * when a command was enqueued.
 */
using DD.GUI;

namespace DataDictionaryTree.Database.Sync.Strategy
{
    internal class SyncMoveTableStrategy: SyncTableStrategy
    {
        private ISyncCommandsFactory syncCommandsFactory = null;
        public SyncMoveTableStrategy(ISyncCommandsFactory commandsFactory)
        {
            this.syncCommandsFactory = commandsFactory;
        }

        public override void Sync()
        {
            this.LastOperationSuccess = false;
            if (this.Element == null)
            {
                return;
            }

            if (this.ElementPath == null)
            {
                return;
            }

            if (this.CommandQueue == null)
            {
                return;
            }

            if (this.Connection == null)
            {
                return;
            }

            if (this.ElementPath.Length == 3)
            {                
                // Only the first two parts of the path drive the search and form the source path;
                // the third part is not read here.
                BaseCacheItem dbDestEntry = SearchElementRecursive(ElementPath[0], ElementPath[1], this.Element);
                if (dbDestEntry != null)
                {                    
                    BaseCacheVisitorGetCatalogSchema dbSchemaVisitor = new BaseCacheVisitorGetCatalogSchema();
                    dbDestEntry.Accept(dbSchemaVisitor);

                    string[] tableDestPath = new string[2] { dbSchemaVisitor.Catalog, dbSchemaVisitor.Schema};
                    string[] tableSourcePath = new string[2] { this.ElementPath[0] ,this.ElementPath[1]};
                

                    ISyncCommand tableMoveCommand = this.syncCommandsFactory.CreateTableMove(this.Element.AccessName, tableSourcePath, tableDestPath);
                    this.CommandQueue.Enqueue(tableMoveCommand);
                    this.LastOperationSuccess = true;
                }
            }    
        }

        /// <summary>
        /// Widens the search step by step until the name-search visitor finds the element: catalog
        /// "A" and schema "S" are tried as A/S, then A/null, then null/null, and a null schema goes
        /// straight to null/null. Returns null when even the widest search finds nothing.
        /// </summary>
        private BaseCacheItem SearchElementRecursive(string catalog, string schema, BaseEntry element)
        {
            string[] path = new string[3]{catalog, schema, null};
            SyncSearchByNameVisitor nameSearchVisitor = new SyncSearchByNameVisitor(path, element);
            this.Connection.Accept(nameSearchVisitor);

            if (nameSearchVisitor.Element != null)
            {
                return nameSearchVisitor.Element;
            }

            if (schema != null)
            {
                return SearchElementRecursive(catalog, null, element);
            }

            if (catalog != null)
            {
                return SearchElementRecursive(null, null, element);
            }

            return null;
        }
    }   
}
