/*
 * Represents one group of queries under a given catalog and schema in the cached tree. The group
 * gets its connection and DDConnection from its parent and writes its catalog and schema into the
 * path the parent builds. On OpenSchema it rebuilds its children from the connection's table list.
 */
namespace DataDictionaryTree.Database
{
    using System;
    using CCDB;
    using DD.GUI;

    /// <summary>
    /// Group of queries under a catalog and schema; it starts marked not loaded and empty until
    /// OpenSchema runs.
    /// </summary>
    internal class BaseCacheQueries : BaseCacheItem
    {
        private const string ElementName = "GROUP_CAPTION_QUERY";
        private string catalog;
        private string schema;
        private BaseCacheItem parent;

        public BaseCacheQueries(BaseCacheItem parent, string catalog, string schema)
        {
            this.parent = parent;
            ChildrenLoaded = false;
            Name = ElementName;
            this.catalog = catalog;
            this.schema = schema;
        }

        public string Catalog
        {
            get
            {
                return catalog;
            }
        }

        public override BaseCacheConnection DDConnection
        {
            get
            {
                return parent.DDConnection;
            }
        }

        public override bool Editable
        {
            get
            {
                return false;
            }
        }

        public override bool IsQuery
        {
            get
            {
                return false;
            }
        }

        public override BaseCacheTable ParentTable
        {
            get
            {
                return null;
            }
        }

        public string Schema
        {
            get
            {
                return schema;
            }
        }

        public override void Accept(BaseCacheVisitor visitor)
        {
            if (visitor != null)
            {
                visitor.Visit(this);
            }
        }

        public override IConnection GetConnection()
        {
            return parent.GetConnection();
        }

        public override string[] GetPath(bool useConnection, int level)
        {
            // The parent is asked for a path two slots longer than this level needs, so catalog
            // and schema land just before the slots left for callers below. With no parent and
            // level 0, the array has length 2 and becomes [catalog, schema]. With level 1 and a
            // parent path of length 4, catalog goes to index 1, schema to index 2, and index 3
            // stays free for the caller.
            string[] path = (parent != null) ? parent.GetPath(useConnection,level+2) : new string[level + 2];
            if (path != null)
            {
                int catalogIx = path.Length - level - 2;
                int schemaIx = path.Length - level - 1;
                path[catalogIx] = catalog;
                path[schemaIx] = schema;
            }
            return path;
        }

        public override void OpenSchema()
        {
            // A null connection leaves the existing children and the loaded flag unchanged.
            IConnection connection = GetConnection();
            if (connection != null)
            {
                Children.Clear();
                // The children are replaced and the group is marked loaded before the connection
                // is queried.
                ChildrenLoaded = true;
                connection.OpenSchema(OpenSchemaType.DBSchemaTables);
                for (int tableIx = 0; tableIx < connection.Tables.Count; tableIx++)
                {
                    CCDB.IDBObject dbObj = connection.Tables[tableIx];
                    if (dbObj is IDefTable)
                    {
                        IDefTable table = dbObj as IDefTable;
                        // Only objects whose Type is exactly "QUERY" (case-sensitive) become
                        // children. Each one is opened against the same connection and receives
                        // this group's catalog and schema.
                        if (table.Type == "QUERY")
                        {
                            BaseCacheQuery query = new BaseCacheQuery(table, this, catalog, schema);
                            query.OpenSchema(connection, table);
                            Children.Add(query);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The object model argument is not used; this runs the same reload as OpenSchema().
        /// </summary>
        public void OpenSchema(DD.GUI.COblectModelWrapper ObjectModel)
        {
           this.OpenSchema();
        }
    }
}
