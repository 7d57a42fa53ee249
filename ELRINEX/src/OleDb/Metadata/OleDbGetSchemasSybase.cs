/*
 * Derives the Sybase schema list from the provider's table list rather than a schema rowset. Each
 * table row contributes its catalog and schema pair, and each pair appears once. Names are
 * compared after passing through the provider's UnDelimiters, but destination rows keep the values
 * as they came from the table list. The provider must be set and open, and there is no try block,
 * so errors from GetTables reach the caller.
 */
using System;
using System.Data.OleDb;
using System.Data;
using ELRINEX.Common;
using System.Data.SqlClient;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// стратегия извлечения метаданных для OLE/TABLES у Sybase
    /// </summary>
    internal class 
        OleDbGetSchemasSybase : 
        OleDbGetMetadataStrategy
    {
        #region Служебные методы и свойства
        
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public OleDbGetSchemasSybase()
            : base()
        {
        }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="provider">Провайдер из которого будет необходимо выполнить
        /// извлечение данных.</param>
        public OleDbGetSchemasSybase(CommonOleDbElrinexProvider provider)
        {
            OleDbProvider = provider;
        }

        /// <summary>
        /// Метод, осуществляющий извлечение информации из источника данных.
        /// </summary>
        /// <param name="restrictions">Ограничения выборки.</param>
        /// <returns>Таблица, содержащая метаданные извлеченные из источника данных.</returns>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if (OleDbProvider == null)
                throw new InvalidOperationException();
            if (OleDbProvider.State != ConnectionState.Open)
                throw new InvalidOperationException();

            DataTableEx dataTable = DataTablesTemplates.CreateSchemes();

            //Извлечь и обработать список таблиц
            DataTableEx sourceTable = OleDbProvider.GetTables();
            foreach (DataRowEx sourceRow in sourceTable.Rows)
            {
                // DBNull is kept as is; only string values go through UnDelimiters.
                object catalog = System.DBNull.Value.Equals(sourceRow["CATALOG_NAME"]) ?
                    sourceRow["CATALOG_NAME"] :
                    OleDbProvider.UnDelimiters((string)sourceRow["CATALOG_NAME"]);

                object schema = System.DBNull.Value.Equals(sourceRow["SCHEMA_NAME"]) ?
                    sourceRow["SCHEMA_NAME"] :
                    OleDbProvider.UnDelimiters((string)sourceRow["SCHEMA_NAME"]);

                // Tables without a schema contribute nothing; a DBNull catalog is allowed and
                // compared as its own value.
                if (!DBNull.Value.Equals(schema) && !Exist(dataTable, catalog, schema))
                {
                    DataRowEx destRow = dataTable.NewRow();
                    dataTable.Rows.Add(destRow);
                    // Stores the raw names, not the stripped ones used for comparison.
                    destRow["CATALOG_NAME"] = sourceRow["CATALOG_NAME"];
                    destRow["SCHEMA_NAME"] = sourceRow["SCHEMA_NAME"];

                }

            }
            return dataTable;
        }

        /// <summary>
        /// Метод определяющий существование записи.
        /// </summary>
        /// <param name="destTable">Таблица, содержащая данные.</param>
        /// <param name="catalogName">Тестируемый каталог.</param>
        /// <param name="schemaName">Тестируемая схема.</param>
        /// <returns>Признак существования записи.</returns>
        private bool Exist(DataTableEx destTable, object catalogName, object schemaName)
        {
            bool isExisted = false;
            // The loop breaks on the first match, so isExisted is false at the start of each row's
            // test. Per row, the result is catalog match AND schema match.
            foreach (DataRowEx destRow in destTable.Rows)
            {
                // Catalogs match when both are non-null and equal after UnDelimiters is applied to
                // the stored one, or when both are DBNull.
                if (!System.DBNull.Value.Equals(destRow["CATALOG_NAME"]) &&
                    !System.DBNull.Value.Equals(catalogName))
                {
                    isExisted |= object.Equals(
                        OleDbProvider.UnDelimiters((string)destRow["CATALOG_NAME"]), catalogName);
                }
                else
                {
                    isExisted |=
                        System.DBNull.Value.Equals(destRow["CATALOG_NAME"]) &&
                        System.DBNull.Value.Equals(catalogName);
                }

                // The schema must also match. For example, a candidate (db, dbo) matches a stored
                // (db, dbo) row, but not (db, guest) or (DBNull, dbo).
                isExisted &= !System.DBNull.Value.Equals(destRow["SCHEMA_NAME"]) &&
                    object.Equals(OleDbProvider.UnDelimiters((string)destRow["SCHEMA_NAME"]), schemaName);


                if (isExisted)
                    break;
            }
            return isExisted;
        }
        #endregion
    }
}
