/*
 * Reads the OLE DB Primary_Keys rowset for an Oracle connection and maps its column names, taken
 * from OleDbConst, onto the DAL.NET primary-keys table. The provider must be set and open. Errors
 * while reading or mapping are logged, and whatever rows were already mapped are returned.
 */
using System;
using System.Data.OleDb;
using System.Data;
using ELRINEX.Common;

namespace ELRINEX.OleDb.Metadata
{
    internal class
        OleDbGetPrimaryKeysOracle2 :
        OleDbGetMetadataStrategy
    {
        #region Служебные методы и свойства

        public OleDbGetPrimaryKeysOracle2()
            : base()
        {
        }

        public OleDbGetPrimaryKeysOracle2(CommonOleDbElrinexProvider provider)
            : base(provider)
        {
        }
        #endregion

        #region Перекрытые методы

        /// <summary>
        /// Метод, осуществляющий извлечение информации из источника данных.
        /// </summary>
        /// <param name="restrictions">Ограничения выборки.</param>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if (OleDbProvider == null)
                throw new InvalidOperationException();
            if (OleDbProvider.State != ConnectionState.Open)
                throw new InvalidOperationException();

            DataTableEx destTable = DataTablesTemplates.CreatePrimaryKeys();

            try
            {
                // The restrictions are passed unchanged to the provider's schema call.
                System.Data.DataTable sourceTable = OleDbProvider.GetOleDbSchema(OleDbSchemaGuid.Primary_Keys, restrictions);
                ParseSchema(sourceTable, destTable);
                return destTable;
            }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                return destTable;
            }
        }
        #endregion

        #region Открытые методы

        private void ParseSchema(System.Data.DataTable sourceTable, DataTableEx destTable)
        {
            // Null inputs leave the destination table empty.
            if (sourceTable == null || destTable == null)
                return;

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Rows lacking a schema or table name are skipped; the column name may still be
                // DBNull.
                if (!System.DBNull.Value.Equals(sourceRow[OleDbConst.ORACLE_NATIVE_PK_TABLE_SCHEMA]) &&
                    !System.DBNull.Value.Equals(sourceRow[OleDbConst.ORACLE_NATIVE_PK_TABLE_NAME]))
                {
                    DataRowEx destRow = destTable.NewRow();
                    destRow["PK_TABLE_SCHEMA"] = sourceRow[OleDbConst.ORACLE_NATIVE_PK_TABLE_SCHEMA];
                    destRow["PK_TABLE_NAME"] = sourceRow[OleDbConst.ORACLE_NATIVE_PK_TABLE_NAME];
                    destRow["PK_COLUMN_NAME"] = sourceRow[OleDbConst.ORACLE_NATIVE_PK_COLUMN_NAME];
                    // The constraint name is the key name, so all key columns of one table share it.
                    destRow["KEY_NAME"] = sourceRow["PK_NAME"];
                    // Every mapped key is marked enabled; the source rowset is not consulted for
                    // this.
                    destRow["ENABLED"] = true;

                    // Each source row gives one destination row, so a key over three columns
                    // yields three rows.
                    destTable.Rows.Add(destRow);
                }
            }
        }
        #endregion
    }
}
