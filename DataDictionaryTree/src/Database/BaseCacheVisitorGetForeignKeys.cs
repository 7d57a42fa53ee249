/*
 * Collects foreign-key descriptions for the tables it visits. For each table whose connection is
 * open, it loads the table list, fetches foreign keys from the matching definition and turns each
 * key into a ForeignKeyInfo. The left side is the visited table, with catalog and schema found by
 * a separate visitor; the right side comes from the key's own catalog, schema and table fields.
 * Results accumulate in ForeignKeys across visits, and other item kinds add nothing.
 */
using System.Collections.Generic;
using CCDB;
using DD.GUI;
using DataDictionaryTree.Database.Commands;

namespace DataDictionaryTree.Database
{
    internal class BaseCacheVisitorGetForeignKeys : BaseCacheVisitor
    {
        #region Fields
        private const int AdStateOpen = 1;
        private List<ForeignKeyInfo> foreignKeys;
        #endregion
        #region Ctor

        public BaseCacheVisitorGetForeignKeys()
        {
            Initialize();
        }
        #endregion
        #region Properties
        public List<ForeignKeyInfo> ForeignKeys
        {
            get { return foreignKeys; }
            set { foreignKeys = value; }
        }

        #endregion

        #region Methods
        private void Initialize()
        {
            this.foreignKeys = new List<ForeignKeyInfo>();
        }
        protected override void VisitBase(BaseCacheItem item)
        {
        }
        public override void Visit(BaseCacheTable table)
        {
            if (table == null)
            {
                return;
            }
            IConnection con = table.GetConnection();
            if (con != null && con.State == AdStateOpen) {
                con.OpenSchema(OpenSchemaType.DBSchemaTables);
                // The table is looked up by its cache name; a missing entry or one that is not an
                // IDefTable yields no keys.
                IDBObject objTable = con.Tables[table.Name];
                if (objTable != null && objTable is IDefTable) {
                    IDefTable objCCTable = objTable as IDefTable;
                    objCCTable.FetchForeignKeys();
                    for (int i = 0; i < objCCTable.ForeignKeys.Count; i++) {
                        IDefForeignKey fk = objCCTable.ForeignKeys[i];
                        ForeignKeyInfo fKey = new ForeignKeyInfo();


                        BaseCacheVisitorGetCatalogSchema bcv = new BaseCacheVisitorGetCatalogSchema();
                        table.Accept(bcv);

                        fKey.LeftFieldName = fk.FKColumnName;
                        fKey.LeftTableCatalog = bcv.Catalog;
                        fKey.LeftTableName = table.Name;
                        fKey.LeftTableSchema = bcv.Schema;

                        fKey.RightFieldName = fk.PKColumnName;
                        fKey.RightTableCatalog = fk.FKCatalog;
                        fKey.RightTableName = fk.FKTable;
                        fKey.RightTableSchema = fk.FKSchema;

                        foreignKeys.Add(fKey);
                    }
                }
            }
            // Runs whether or not keys were found, so the base class's table handling still
            // happens.
            base.Visit(table);
        }
        #endregion
    }
}
