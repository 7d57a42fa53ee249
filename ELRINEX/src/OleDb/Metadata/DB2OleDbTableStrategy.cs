/*
 * Reads the DB2 tables collection through the OLE DB provider and converts it into the ELRINEX
 * tables template, translating DB2 table types into ElrinexTableTypes. GetTables requires an open
 * provider and hands the raw collection to ParseTable.
 */
using System;
using System.Data.OleDb;
using System.Data;
using ELRINEX.OleDb;

namespace ELRINEX.OleDb.Metadata {
    /// <summary>
    /// Стратегия для работы с DB2 через OleDb
    /// </summary>
    internal class DB2OleDbTableStrategy : OleDbTableStrategy {

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="provider">Провайдер</param>
        /// <param name="connection">Подключение</param>
        public DB2OleDbTableStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection) {
        }

        public override DataTableEx GetTables(string catalog, string schema) {
            // A closed provider throws, while any failure in reading or parsing returns the result
            // as filled so far, which may be empty or partial.
            if (Provider.State != ConnectionState.Open) {
                throw new InvalidOperationException();
            }
            DataTableEx result = DataTablesTemplates.CreateTables();
            try {
                DataTable buffer = Provider.GetSchema(OleDbConst.DB2_TABLES_COLLECTION,
                    new string[] { catalog, schema });
                ParseTable(buffer, result);
                return result;
            } catch (Exception) {
                return result;
            }            
        }

        /// <summary>
        /// Парсинг схемы таблиц
        /// </summary>
        /// <param name="sourceTable">Исходная таблица</param>
        /// <param name="destTable">Схема для заполнения</param>
        private void ParseTable(DataTable sourceTable, DataTableEx destTable) {
            if (sourceTable == null || destTable == null) {
                return;
            }
            foreach (DataRow r in sourceTable.Rows) {
                // The name column is indexed without a column check, so a collection lacking it
                // throws and GetTables returns the empty result. Rows with a null name are
                // skipped.
                if (!DBNull.Value.Equals(r[OleDbConst.DB2_TABLE_NAME])) {
                    DataRowEx newRow = destTable.NewRow();
                    // Every row gets the provider's current database as its catalog, not a value
                    // from the source row.
                    newRow["CATALOG_NAME"] = Provider.Database;
                    if (!DBNull.Value.Equals(r[OleDbConst.DB2_TABLE_SCHEMA_NAME])) {
                        newRow["SCHEMA_NAME"] = r[OleDbConst.DB2_TABLE_SCHEMA_NAME];

                    }
                    newRow["TABLE_NAME"] = r[OleDbConst.DB2_TABLE_NAME];
                    // A null type leaves TABLE_TYPE unset; any type other than system table,
                    // system view or view becomes Table.
                    if (!DBNull.Value.Equals(r[OleDbConst.DB2_TABLE_TYPE])) {
                        if (Object.Equals(OleDbConst.DB2_TABLE_TYPE_SYSTEM_TABLE, r[OleDbConst.DB2_TABLE_TYPE])) {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.SystemTable;
                        } else if (Object.Equals(OleDbConst.DB2_TABLE_TYPE_SYSTEM_VIEW, r[OleDbConst.DB2_TABLE_TYPE])) {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.SystemView;
                        } else if (Object.Equals(OleDbConst.DB2_TABLE_TYPE_VIEW, r[OleDbConst.DB2_TABLE_TYPE])) {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.View;
                        } else {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
                        }
                    }
                    destTable.Rows.Add(newRow);
                }
            }
        }
    }
}
