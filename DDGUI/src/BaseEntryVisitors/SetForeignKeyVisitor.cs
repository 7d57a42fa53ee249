/*
 * Marks table columns as foreign keys or not by walking a connection's entry tree with a visitor.
 * Path picks one catalog, schema and table by positions 0, 1 and 2. Fields lists the column names
 * to change, and IsForeignKey is the value written. Each Visit method checks its own path level
 * and, on a match, passes the visitor to its children, so VisitColumn is only reached under the
 * chosen table.
 */
namespace DD.GUI.BaseEntryVisitors
{
    using System;
    using System.Collections.Generic;

    class SetForeignKeyVisitor : IBaseEntryVisitor
    {
        /// <summary>
        /// Path[0] matches the catalog, Path[1] the schema and Path[2] the table; a table is
        /// entered only when the array has at least three elements.
        /// </summary>
        private string[] path;
        private List<string> fields = new List<string>();
        private bool isForeignKey;

        public string[] Path
        {
            get { return path; }
            set { path = value; }
        }

        public List<String> Fields
        {
            get { return fields; }
        }

        public bool IsForeignKey
        {
            get { return isForeignKey; }
            set { isForeignKey = value; }
        }

        #region IBaseEntryVisitor Members

        public void VisitCatalog(BaseEntryCatalog catalog, List<BaseEntry> children)
        {
            if (catalog == null || children == null)
                return;

            if (path == null || path.Length < 1)
                return;

            // A null or "undefined" first element works as a wildcard, so every catalog is
            // descended into.
            if (!(path[0] == null || path[0].Equals("undefined") || path[0].Equals(catalog.AccessName)))
                return;

            foreach (BaseEntry child in children)
                child.AcceptVisitor(this);
        }

        public void VisitColumn(BaseEntryColumn column, List<BaseEntry> children)
        {
            if (column == null)
                return;

            if (fields == null)
                return;

            foreach (String field in fields)
                if (field.Equals(column.AccessName))
                {
                    // An existing property item is reused when present, so only its value is
                    // replaced.
                    PropertyCollectionItem pci = column.Properties.ContainsKey("ddforeignkey") ? column.Properties["ddforeignkey"] : new PropertyCollectionItem();
                    // bool.ToString() gives "True" or "False"; lowering it stores "true" or
                    // "false".
                    pci.value = isForeignKey.ToString().ToLower();
                    column.Properties["ddforeignkey"] = pci;
                    // The same text goes into the Properties entry and through ChangeAttribute, so
                    // both hold the same value.
                    column.ChangeAttribute("ddforeignkey", isForeignKey.ToString().ToLower());
                }
        }

        public void VisitConnection(BaseEntryConnection connection, List<BaseEntry> children)
        {
            // Connections are not matched against Path; every child is visited.
            if (children == null)
                return;

            foreach (BaseEntry child in children)
                child.AcceptVisitor(this);
        }

        public void VisitSchema(BaseEntrySchema schema, List<BaseEntry> children)
        {
            if (schema == null || children == null)
                return;

            if (path == null || path.Length < 2)
                return; 
            
            if (!(path[1] == null || path[1].Equals("undefined") || path[1].Equals(schema.AccessName)))
                return;

            foreach (BaseEntry child in children)
                child.AcceptVisitor(this);
        }

        public void VisitTable(BaseEntryTable table, List<BaseEntry> children)
        {
            if (table == null || children == null)
                return;

            if (path == null || path.Length < 3)
                return; 
            
            // Here only null or the exact table name lets the walk continue; "undefined" is not
            // accepted at this level as it is for catalogs and schemas.
            if (!(path[2] == null || path[2].Equals(table.AccessName)))
                return;

            foreach (BaseEntry child in children)
                child.AcceptVisitor(this);
        }

        #endregion
    }
}
