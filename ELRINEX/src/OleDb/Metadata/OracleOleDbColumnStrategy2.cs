using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдера MSDAORA
    /// 
    /// Использует данные коллекции Columns GetSchema() объекта OleDbConnection.
    /// В отличие от стандартной реализации OracleOleDbColumnStrategy для MSDAORA
    /// не поддерживает литералы TABLE_CATALOG и TABLE_SCHEMA, поэтому 
    /// компонент переопределяет стандартный метод OleDbColumnStrategy.GetColumns
    /// </summary>
    internal class OracleOleDbColumnStrategy2: OleDbColumnStrategy
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>
        public OracleOleDbColumnStrategy2(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection)
        { }

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>
        /// <param name="dataTypeStrategy">Стратегия класса, предоставляющего метаданные
        /// об используемых БД типах данных</param>
        public OracleOleDbColumnStrategy2(CommonOleDbElrinexProvider provider, OleDbConnection connection,
            OleDbDataTypeStrategy dataTypeStrategy) : base(provider, connection, dataTypeStrategy)
        { }

        #region OleDbColumnStrategy Members

        /// <summary>
        /// Получает описание таблицы или коллекции таблиц
        /// </summary>
        /// <param name="catalog">Каталог</param>
        /// <param name="schema">Схема</param>
        /// <param name="table">Таблица</param>
        /// <returns>Описание таблицы или коллекции таблиц</returns>
        public override DataTableEx GetColumns(string catalog, string schema, string table)
        {
            //Если соединение не открыто, то генерируем исключение
            if (Provider.State != ConnectionState.Open)
            {
                // Only an open connection is accepted; any other state fails fast before the
                // result table is built, so callers see the exception rather than an empty result.
                throw new InvalidOperationException("Connection state is " + Provider.State);
            }

            // The result table is created before the try block so the catch path can still return
            // it, possibly with rows already added before the failure.
            DataTableEx dataTableEx = DataTablesTemplates.CreateColumns();
            try
            {
                // The restriction array is positional: catalog, schema, table. A null entry leaves
                // that level unrestricted, so a null table returns columns of every matching
                // table.
                DataTable table1 = Provider.GetSchema
                    (OleDbMetaDataCollectionNames.Columns, new string[] { catalog, schema, table });
                // Rows are read through DefaultView in ParseColumns, so this sort fixes the output
                // order by ordinal position rather than the provider's row order.
                table1.DefaultView.Sort = OleDbConst.ANSI_COLUMN_ORDINAL_POSITION;
                ParseColumns(table1, dataTableEx);
                return dataTableEx;
            }
            //Перехватываем исключения ведущие к сбоям в приложении
            catch (Exception e)
            {
                //Если включен режим диагностики, то информации об ошибке попадает в Trace
                Debug.WriteLineIf(Provider.Diagnostics, e);
                // Any failure, including a missing sort column, is swallowed and the partially
                // filled table is returned, so an empty result does not prove the table has no
                // columns.
                return dataTableEx;
            }
        }

        /// <summary>
        /// Получает описание колонок
        /// </summary>
        /// <param name="sourceTable">Данные о схеме БД, полученные из коллекции 
        /// Columns GetSchema()</param>
        /// <param name="destTable">Таблица, в которую будут помещены данные о схеме</param>
        protected virtual void ParseColumns(DataTable sourceTable, DataTableEx destTable)
        {
            // A null source or destination is treated as nothing to do rather than an error.
            if (sourceTable == null || destTable == null)
            {
                return;
            }
            // Counter for generated names, advanced only when a row lacks a column name, so
            // generated names run 0, 1, 2 within one call.
            int index = 0;
            foreach (DataRowView row in sourceTable.DefaultView)
            {
                DataRowEx newRow = destTable.NewRow();
                // Catalog is copied only when the provider reports catalog support, the column
                // exists and the value is not DBNull; otherwise CATALOG_NAME stays unset.
                if (Provider.ProviderSupportCatalogs &&
                    sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_CATALOG) &&
                    !row[OleDbConst.ANSI_COLUMN_TABLE_CATALOG].Equals(DBNull.Value))
                {
                    newRow["CATALOG_NAME"] = (string)row[OleDbConst.ANSI_COLUMN_TABLE_CATALOG];
                }
                // Same rule as the catalog: the schema is filled only for providers that report
                // schema support.
                if (Provider.ProviderSupportSchemes &&
                    sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_SCHEMA) &&
                    !row[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA].Equals(DBNull.Value))
                {
                    newRow["SCHEMA_NAME"] = row[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA];
                }
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_NAME) &&
                    !row[OleDbConst.ANSI_COLUMN_TABLE_NAME].Equals(DBNull.Value))
                {
                    newRow["TABLE_NAME"] = row[OleDbConst.ANSI_COLUMN_TABLE_NAME];
                }
                else
                {
                    // A missing table name is replaced by a placeholder so TABLE_NAME is never
                    // left empty in the output.
                    newRow["TABLE_NAME"] = OleDbConst.ANSI_UNDEFINED_TABLE_NAME;
                }
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_NAME) &&
                    !row[OleDbConst.ANSI_COLUMN_NAME].Equals(DBNull.Value))
                {
                    newRow["COLUMN_NAME"] = row[OleDbConst.ANSI_COLUMN_NAME];

                }
                else
                {
                    // A missing column name becomes the placeholder plus the counter, for example
                    // placeholder0 then placeholder1, so generated names stay distinct.
                    newRow["COLUMN_NAME"] = OleDbConst.ANSI_UNDEFINED_COLUMN_NAME + index.ToString();
                    index++;
                }
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_ORDINAL_POSITION) &&
                    !row[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION].Equals(DBNull.Value))
                {
                    // Convert.ToInt64 accepts whatever integer type the provider returns, so it
                    // does not depend on the exact boxed type.
                    newRow["ORDINAL_POSITION"] = Convert.ToInt64(row[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION]);
                }
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT) &&
                    !row[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT].Equals(DBNull.Value))
                {
                    newRow["DEFAULT_VALUE"] = row[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT];
                }
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_HAS_DEFAULT) &&
                    !row[OleDbConst.ANSI_COLUMN_HAS_DEFAULT].Equals(DBNull.Value))
                {
                    newRow["COLUMN_HAS_DEFAULT"] = row[OleDbConst.ANSI_COLUMN_HAS_DEFAULT];
                }
                if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_DESCRIPTION) &&
                    !row[OleDbConst.ANSI_COLUMN_DESCRIPTION].Equals(DBNull.Value))
                {
                    newRow["DESCRIPTION"] = row[OleDbConst.ANSI_COLUMN_DESCRIPTION];
                }
                if (DataTypeStrategy != null)
                {
                    // The data type columns are filled from the underlying DataRow, not the view,
                    // and only when a type strategy was supplied.
                    DataTypeStrategy.FillDataType(row.Row, newRow);
                }
                destTable.Rows.Add(newRow);
            }
        }

        #endregion
    }
}
