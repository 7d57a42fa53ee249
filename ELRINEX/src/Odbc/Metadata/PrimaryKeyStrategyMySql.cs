/*
 * Lists the primary key columns of a MySQL table reached over ODBC by reading the driver's index
 * collection and keeping only entries of the primary index. GetPrimaryKeys fetches the collection,
 * fills in a schema name through DetectSchema when none is given, and passes both to
 * PreparePrimaryKeys, which writes one row per key column into the primary keys template. A failed
 * fetch gives an empty result instead of an exception.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Data.Odbc;
using System.Data;
using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Предоставлет функциональность по получению информации 
    /// о первичных ключах
    /// </summary>
    internal class PrimaryKeyStrategyMySql : PrimaryKeyStrategy
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="connection">
        /// Подключение к базе данных
        /// </param>
        public PrimaryKeyStrategyMySql(OdbcConnection connection)
            : base(connection)
        { }

        /// <summary>
        /// Получить первичный ключ
        /// </summary>
        /// <param name="catalog"> каталог</param>
        /// <param name="schema">схема</param>
        /// <param name="table">Таблица</param>
        /// <returns>Первичные ключи</returns>
        public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table) {
            // A missing connection throws; failures of the schema fetches below end in an empty
            // result instead.
            if (this.Connection == null) {
                throw new InvalidOperationException();
            }
            DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();
            DataTable buffer;
            try {                
                // Any exception from the index fetch, argument error or otherwise, leaves buffer
                // null, and the empty template is returned.
                buffer = this.Connection.GetSchema(
                    PrimaryKeyCollection,
                    new string[] { catalog, schema, table }
                );
            } catch (ArgumentException) {
                buffer = null;
            } catch (Exception) {
                buffer = null;
            }            
            string finalSchema = schema;
            // Schema detection runs before the buffer check, so the extra tables query happens
            // even when no index data came back.
            if (String.IsNullOrEmpty(finalSchema)) {
                finalSchema = this.DetectSchema(table);
            }
            if (buffer != null) {
                this.PreparePrimaryKeys(result, buffer, finalSchema);
            }
            return result;
        }

        /// <summary>
        /// Queries the tables collection restricted by table name only and takes the catalog of the
        /// first row; that catalog name is what ends up in PK_TABLE_SCHEMA. With the same table
        /// name in several catalogs the first row wins, and any failure or a null catalog gives
        /// null.
        /// </summary>
        private string DetectSchema(string table) {
            DataTable tablesCollections = null;
            try {             
                tablesCollections = this.Connection.GetSchema(TablesCollection, new string[] { null, null, table });
            } catch {
                return null;
            }
            bool correctSchemaDetected = (tablesCollections != null
                && tablesCollections.Rows.Count > 0
                && tablesCollections.Columns.Contains(TableCatalogColumn)
                && !DBNull.Value.Equals(tablesCollections.Rows[0][TableCatalogColumn]));
            if (correctSchemaDetected) {
                return (string)tablesCollections.Rows[0][TableCatalogColumn];
            } else {
                return null;
            }
        }


        private void PreparePrimaryKeys(DataTableEx dtPrimaryKeys, DataTable buffer, string schema) {
            if (dtPrimaryKeys == null || buffer == null) {
                return;
            }
            // Оставляем только записи с полями, несущими информацию о первичных ключах
            bool correctFormatDetected = (buffer.Columns.Contains(PkTableName)
                                        && buffer.Columns.Contains(PkColumnName)
                                        && buffer.Columns.Contains(PkName));
            if (!correctFormatDetected) {
                return;
            }
            foreach (DataRow row in buffer.Rows) {
                // Rows missing the table, column or index name are skipped.
                if (!(DBNull.Value.Equals(row[PkTableName]) ||
                    DBNull.Value.Equals(row[PkColumnName]) ||
                    DBNull.Value.Equals(row[PkName]))) {
                    string keyName = ((string)row[PkName]);
                    // Case-sensitive substring match: an index named PRIMARY is kept, one named
                    // idx_name is dropped. A composite key yields one row per column, each marked
                    // enabled.
                    if (keyName.Contains(PkFlag)) {
                        DataRowEx processedRow = dtPrimaryKeys.NewRow();
                        string tableName = ((string)row[PkTableName]);
                        string columnName = ((string)row[PkColumnName]);
                        processedRow["PK_TABLE_NAME"] = tableName;
                        processedRow["PK_COLUMN_NAME"] = columnName;
                        processedRow["ENABLED"] = true;
                        processedRow["KEY_NAME"] = keyName;
                        processedRow["PK_TABLE_SCHEMA"] = schema;
                        dtPrimaryKeys.Rows.Add(processedRow);
                    }
                }
            }
        }

        // Данные типы не используются программно, но могут быть использованы в 
        // будущих подключениях
        private const string Undefined = "undefined";


        // Название столбца Каталог таблицы
        private const string PkTableCatalog = "TABLE_CAT";

        // Название столбца Схема таблицы
        private const string PkTableSchema = "TABLE_SCHEM";

        // Название столбца Имя таблицы
        private const string PkTableName = "TABLE_NAME";

        // Название столбца Имя колонки 
        private const string PkColumnName = "COLUMN_NAME";

        // Название столбца Имя поля первичного ключа
        // "Имя ключа" в терминологии generic ELRINEX
        private const string PkName = "INDEX_NAME";


        /// <summary>
        /// Marker searched for inside the index name.
        /// </summary>
        private const string PkFlag = "PRIMARY";

        /// <summary>
        /// Schema collection read for index entries.
        /// </summary>
        private const string PrimaryKeyCollection = "Indexes";

        /// <summary>
        /// Schema collection read by DetectSchema.
        /// </summary>
        private const string TablesCollection = "Tables";

        /// <summary>
        /// Column of the tables collection read by DetectSchema; same text as PkTableCatalog.
        /// </summary>
        private const string TableCatalogColumn = "TABLE_CAT";

    }
}
