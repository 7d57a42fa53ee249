/*
 * Collects the catalog and schema names enclosing a cache object, recording names as catalog,
 * schema or queries nodes are visited on the way up. Read Catalog and Schema after
 * GetCatalogSchema returns; a name stays null when no matching node is visited.
 */
namespace DataDictionaryTree.Database
{
    /// <summary>
    /// ищем вверх по дереву до тех пор, пок не найдем элемент типа catalog или schema
    /// </summary>
    class BaseCacheVisitorGetCatalogSchema : BaseCacheVisitorGoToRoot
    {
        private string catalog;
        private string schema;

        public BaseCacheVisitorGetCatalogSchema()
        {
        }

        public string Schema
        {
            get
            {
                return
                    schema;
            }
        }

        public string Catalog
        {
            get
            {
                return
                    catalog;
            }
        }

        public void Clear()
        {
            catalog = null;
            schema = null;
        }

        /// <summary>
        /// Clears earlier results first so that one visitor instance can be reused for several
        /// objects.
        /// </summary>
        public void GetCatalogSchema(BaseCacheDbObject table)
        {
            Clear();
            table.Accept(this);
        }

        public override void Visit(BaseCacheSchema schema)
        {
            if(schema != null)
                this.schema = schema.Name;
            // Calling base continues the walk.
            base.Visit(schema);
        }

        public override void Visit(BaseCacheCatalog catalog)
        {
            if(catalog != null)
                this.catalog = catalog.Name;
            base.Visit(catalog);
        }

        public override void Visit(BaseCacheQueries queries)
        {
            if(queries != null)
            {
                // A queries group carries its own catalog and schema, so both are taken from it at
                // once, overwriting anything already recorded.
                catalog = queries.Catalog;
                schema = queries.Schema;
            }
            base.Visit(queries);
        }

    } // class BaseCacheVisitorGetCatalogSchema
} // namespace DataDictionaryTree.Database
