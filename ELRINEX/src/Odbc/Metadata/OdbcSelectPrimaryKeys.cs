using System;
using System.Data.Odbc;
using System.Data;
using System.Diagnostics;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдера MSDASQL
    /// </summary>
    /// <remarks>
    /// Использует данные таблиц GetSchema и последующие запросы к каждой найденной таблице
    /// провайдеру для получения данных о первичных ключах.
    /// </remarks>
    internal class OdbcSelectPrimaryKeys : PrimaryKeyStrategy
    {
        #region Свойства

        /// <summary>
        /// The provider is needed for identifier quoting and the diagnostics flag.
        /// </summary>
        private OdbcElrinexProvider provider;

        #endregion

        #region Конструкторы и финалайзеры

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>
        public OdbcSelectPrimaryKeys(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(connection)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            this.provider = provider;
        }

        #endregion

        #region PrimaryKeyStrategy Members

        /// <summary>
        /// Получает данные о первичных ключах заданной таблицы
        /// </summary>
        /// <param name="catalog">Каталог</param>
        /// <param name="schema">Схема</param>
        /// <param name="table">Таблица</param>
        /// <returns>Описание первичных ключей</returns>
        public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
        {
            DataTableEx pkinfo = DataTablesTemplates.CreatePrimaryKeys();
            // Unlike the other strategies, a closed or null connection yields an empty result
            // rather than an exception.
            if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
            {
                //Если соединение закрыто или равно null, то возвращаем пустой результат
                return pkinfo;
            }

            //Получаем таблицу, содержащую информацию о таблицах БД
            DataTable schemaInfo = Connection.GetSchema(OdbcColumnsNames.TABLES_COLLECTION,
                new string[] { catalog, schema, table });

            // One query is issued per matching table, so cost grows with the number of tables
            // matched by the restrictions.
            foreach (DataRow row in schemaInfo.Rows)
            {
                //Запрос на выборку всех записей всех колонок таблицы
                OdbcCommand command = Connection.CreateCommand();
                try
                {
                    command.CommandType = CommandType.Text;
                    // A non-null schema yields a qualified name such as "schema"."table", with
                    // each part quoted separately by DelimetersForSQL.
                    if (!DBNull.Value.Equals(row[OdbcColumnsNames.TABLE_SCHEMA_NAME]))
                    {
                        //Если получено имя схемы, то добавляем его к имени таблицы
                        command.CommandText = String.Format(OdbcColumnsNames.SELECT_ALL_QUERY,
                            provider.DelimetersForSQL((string)row[OdbcColumnsNames.TABLE_SCHEMA_NAME]) + "." +
                            provider.DelimetersForSQL((string)row[OdbcColumnsNames.TABLE_NAME]));
                    }
                    else
                    {
                        command.CommandText = String.Format(OdbcColumnsNames.SELECT_ALL_QUERY,
                            provider.DelimetersForSQL((string)row[OdbcColumnsNames.TABLE_NAME]));
                    }
                    try
                    {
                        // KeyInfo asks the driver to mark key columns in the schema table, which
                        // ParsePrimaryKeyInfo relies on.
                        OdbcDataReader metaReader = command.ExecuteReader(CommandBehavior.KeyInfo);
                        try
                        {
                            DataTable metaTable = metaReader.GetSchemaTable();
                            //Разбираем полученный результат, извлекая из него данные о первичных ключах
                            ParsePrimaryKeyInfo(row, metaTable, pkinfo);
                        }
                        finally
                        {
                            if (metaReader != null)
                            {
                                metaReader.Dispose();
                            }
                        }
                    }
                    //Перехватываем исключения ведущие к сбоям в приложении
                    catch (Exception e)
                    {
                        //Если включен режим диагностики, то информации об ошибке попадает в Trace
                        Debug.WriteLineIf(provider.Diagnostics, e);
                        // A failure on one table, such as permissions or a bad name, skips only
                        // that table, and the loop goes on.
                        continue;
                    }
                }
                finally
                {
                    // The command is disposed on every path, including the continue.
                    if (command != null)
                    {
                        command.Dispose();
                    }
                }
            }
            return pkinfo;
        }

        /// <summary>
        /// Получает описание первичных ключей
        /// </summary>
        /// <param name="tableInfo">Описание таблицы-источника</param>
        /// <param name="sourceTable">Данные схемы таблицы, полученные из источника</param>
        /// <param name="destTable">Описание первичных ключей</param>
        private void ParsePrimaryKeyInfo(DataRow tableInfo, DataTable sourceTable, DataTableEx destTable)
        {
            // Any null argument means nothing to add.
            if (tableInfo == null || sourceTable == null || destTable == null)
            {
                return;
            }
            //Признак того, что источник обладает требуемой колонкой KeyColumn
            bool inputHasKeyColumn = sourceTable.Columns.Contains(OdbcColumnsNames.DATAREADER_COLUMN_NAME) &&
                sourceTable.Columns.Contains(OdbcColumnsNames.DATAREADER_KEY_FLAG) &&
                (sourceTable.Columns[OdbcColumnsNames.DATAREADER_KEY_FLAG].DataType == typeof(Boolean));
            // Without a column name column and a Boolean key flag, the table is skipped silently.
            if (!inputHasKeyColumn)
            {
                return;
            }
            //Перебираем все строки исходной таблицы в поисках колонок, которые входят в первичный ключ
            foreach (DataRow row in sourceTable.Rows)
            {
                // A DBNull key flag is treated as not part of the key.
                bool isKey = !row[OdbcColumnsNames.DATAREADER_KEY_FLAG].Equals(DBNull.Value) &&
                    (bool)row[OdbcColumnsNames.DATAREADER_KEY_FLAG];
                //Если колонка входит в первичный ключ, то сохраняем данные о ней
                if (isKey)
                {
                    //Создаём пустую строку в итоговой таблице
                    DataRowEx newRow = destTable.NewRow();
                    //Заполняем её данными
                    if (!DBNull.Value.Equals(tableInfo[OdbcColumnsNames.TABLE_SCHEMA_NAME]))
                    {
                        newRow["PK_TABLE_SCHEMA"] = tableInfo[OdbcColumnsNames.TABLE_SCHEMA_NAME];
                    }
                    newRow["PK_TABLE_NAME"] = (string)tableInfo[OdbcColumnsNames.TABLE_NAME];
                    newRow["PK_COLUMN_NAME"] = row[OdbcColumnsNames.DATAREADER_COLUMN_NAME];
                    // No constraint name is available, so the column name is also used as
                    // KEY_NAME.
                    newRow["KEY_NAME"] = row[OdbcColumnsNames.DATAREADER_COLUMN_NAME];
                    newRow["ENABLED"] = true;
                    //Добавлем строку в таблицу с данными о первичных ключах
                    destTable.Rows.Add(newRow);
                }
            }
        }

        #endregion
    }
}
