/*
 * Builds the catalog list for an Informix OLE DB connection from the provider's Schemata schema
 * rowset, keeping each distinct CATALOG_NAME once. The provider must be set and open. The schema
 * call is serialized on the provider's SyncRoot, and any later failure is logged and the table
 * built so far is returned.
 */
using System;
using System.Data.OleDb;
using System.Data;
using ELRINEX.Common;


namespace ELRINEX.OleDb.Metadata
{
    internal class
        OleDbGetCatalogsInformix:
        OleDbGetMetadataStrategy
    {

        #region Служебные методы и свойства
        
        public OleDbGetCatalogsInformix()
        {
        }

        public OleDbGetCatalogsInformix(CommonOleDbElrinexProvider provider)
        {
            OleDbProvider = provider;
        }
        #endregion
        #region Перекрытые методы

        /// <summary>
        /// Метод, осуществляющий извлечение информации из источника данных.
        /// </summary>
        /// <param name="restrictions">Ограничения выборки.</param>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            // These checks sit outside the try block, so a missing or closed provider throws to
            // the caller instead of being logged.
            if (OleDbProvider == null)
                throw new InvalidOperationException();
            if (OleDbProvider.State != ConnectionState.Open)
                throw new InvalidOperationException();

            DataTableEx dataTable = DataTablesTemplates.CreateCatalogs();
            try
            {
                System.Data.DataTable schema = null;
                // Only the schema call itself runs under the lock; the resulting table is read
                // without it.
                lock (OleDbProvider.SyncRoot)
                {
                    schema = OleDbProvider.GetOleDbSchema(OleDbSchemaGuid.Schemata, null);
                }
                // The rowset is used only if it has a string CATALOG_NAME column; otherwise an
                // empty catalogs table is returned.
                if (ValidateST(schema))
                {
                    foreach (System.Data.DataRow sourceRow in schema.Rows)
                    {
                        if (ValidateSR(sourceRow))
                        {
                            bool isExistCatalog = false;

                            // A linear scan over the rows added so far. For example, schemata rows
                            // for catalogs A, A, B give two result rows, A and B.
                            foreach (DataRowEx catalog in dataTable.Rows)
                            {
                                isExistCatalog = object.Equals(catalog[CATALOG_NAME], sourceRow[CATALOG_NAME]);
                                if (isExistCatalog)
                                    break;
                            }

                            //Catalog признан уникальным
                            if (!isExistCatalog)
                            {
                                DataRowEx row = dataTable.NewRow();
                                // The row joins the table before its value is set; the duplicate
                                // scan above reads catalog values from the table's rows.
                                dataTable.Rows.Add(row);
                                row[CATALOG_NAME] = (string)sourceRow[CATALOG_NAME];
                            }
                        }
                    }
                }
                return dataTable;
            }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                return dataTable;
            }
        }
        #endregion

        #region Вспомогательные методы

        /// <summary>
        /// Rows whose CATALOG_NAME is DBNull are skipped.
        /// </summary>
        private bool ValidateSR(DataRow sourceRow)
        {
            return
                sourceRow != null &&
                !DBNull.Value.Equals(sourceRow[CATALOG_NAME]);
        }

        private bool ValidateST(System.Data.DataTable sourceTable)
        {
            return
                sourceTable != null &&
                sourceTable.Columns.Contains(CATALOG_NAME) &&
                sourceTable.Columns[CATALOG_NAME].DataType.Equals(typeof(System.String));
        }

        #endregion
        
        #region Константы

        private const string CATALOG_NAME = "CATALOG_NAME";

        #endregion
    }

}
