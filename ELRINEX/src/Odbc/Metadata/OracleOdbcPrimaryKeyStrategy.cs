using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдеров, поддерживающих интерфейс доступа к БД ODBC
    /// и специализированных для работы с Oracle
    /// </summary>
    internal class OracleOdbcPrimaryKeyStrategy : PrimaryKeyStrategy
    {
        #region Свойства

        private OdbcElrinexProvider provider;
        public OdbcElrinexProvider Provider
        {
            get
            {
                return provider;
            }
            set
            {
                provider = value;
            }
        }

        #endregion

        #region Конструкторы и финалайзеры

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>

        public OracleOdbcPrimaryKeyStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(connection)
        {
            // The provider is required because GetPrimaryKeys reads its State and Diagnostics.
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            this.provider = provider;
        }

        #endregion

        #region EmptyPrimaryKeyStrategy Members

        /// <summary>
        /// Получает данные о первичных ключах заданной таблицы
        /// </summary>
        /// <param name="catalog">Каталог</param>
        /// <param name="schema">Схема</param>
        /// <param name="table">Таьлица</param>
        /// <returns>Описание первичных ключей таблицы</returns>
        public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
        {
            //Если соединение не открыто, то генерируем исключение
            if (provider.State != ConnectionState.Open)
            {
                // The state is checked on the provider, while the query below runs on the base
                // Connection.
                throw new InvalidOperationException("Connection state is " + provider.State);
            }
            
            DataTableEx dataTableEx = DataTablesTemplates.CreatePrimaryKeys();
            try
            {
                // Restrictions are positional: catalog, schema, table.
                DataTable table1 = Connection.GetSchema(OdbcColumnsNames.ORACLE_INDEX_COLLECTION, new string[] { catalog, schema, table });
                ParsePrimaryKeys(table1, dataTableEx);
                return dataTableEx;
            }
            //Перехватываем исключения ведущие к сбоям в приложении
            catch (Exception e)
            {
                //Если включен режим диагностики, то информации об ошибке попадает в Trace
                Debug.WriteLineIf(Provider.Diagnostics, e);
                // Any failure is swallowed and the possibly partial result is returned; details go
                // to Debug output only when Diagnostics is on.
                return dataTableEx;
            }
        }

        /// <summary>
        /// Получает описание первичных ключей из данных о схеме БД
        /// </summary>
        /// <param name="sourceTable">Данные о схеме БД</param>
        /// <param name="destTable">Таблица с описанием первичных ключей</param>
        private void ParsePrimaryKeys(DataTable sourceTable, DataTableEx destTable)
        {
            //Если таблицы-источники имеют значение null, то нечего делать
            if (sourceTable == null || destTable == null)
            {
                return;
            }
            //Перебираем строки исходной таблицы в поисках данных о первичных ключах
            foreach (DataRow row in sourceTable.Rows)
            {
                // Both the table name and the column name must be present; these columns are read
                // without a Contains check, so a missing column throws and is caught in
                // GetPrimaryKeys.
                bool cond1 = !row[OdbcColumnsNames.ORACLE_INDEX_TABLE_NAME].Equals(DBNull.Value) &&
                    !(row[OdbcColumnsNames.ORACLE_INDEX_COLUMN_NAME].Equals(DBNull.Value));
                // An index counts as a primary key only by its name prefix; any other index, and
                // any index named differently, is ignored.
                bool cond2 = !row[OdbcColumnsNames.ORACLE_INDEX_NAME].Equals(DBNull.Value) &&
                    ((string)row[OdbcColumnsNames.ORACLE_INDEX_NAME]).StartsWith(OdbcColumnsNames.ORACLE_INDEX_PK_PREFIX);
                
                //Если имена таблицы и колонки были получены
                if (cond1)
                {
                    //И имя индекса совпало с общепринятым шаблоном имени первичного ключа
                    if (cond2)
                    {
                        //Создаём пустую строку итоговой таблицы первичных ключей
                        DataRowEx newRow = destTable.NewRow();

                        //Заполняем строку даннымим из пришедших результатов
                        if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_INDEX_OWNER) &&
                            !row[OdbcColumnsNames.ORACLE_INDEX_OWNER].Equals(DBNull.Value))
                        {
                            // Owner takes precedence; the schema name column is used only when
                            // owner is missing or DBNull.
                            newRow["PK_TABLE_SCHEMA"] = row[OdbcColumnsNames.ORACLE_INDEX_OWNER];
                        }
                        else if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_INDEX_SCHEMA_NAME) &&
                            !row[OdbcColumnsNames.ORACLE_INDEX_SCHEMA_NAME].Equals(DBNull.Value))
                        {
                            newRow["PK_TABLE_SCHEMA"] = row[OdbcColumnsNames.ORACLE_INDEX_SCHEMA_NAME];
                        }
                        newRow["PK_TABLE_NAME"] = row[OdbcColumnsNames.ORACLE_INDEX_TABLE_NAME];
                        newRow["PK_COLUMN_NAME"] = row[OdbcColumnsNames.ORACLE_INDEX_COLUMN_NAME];
                        // Matching index rows are always reported as enabled, because the index
                        // data carries no status here.
                        newRow["ENABLED"] = true;
                        newRow["KEY_NAME"] = row[OdbcColumnsNames.ORACLE_INDEX_NAME];
                        //Наконец, строка обработана, добавлем её в результирующий набор
                        destTable.Rows.Add(newRow);
                    }
                }
            }
        }

        #endregion
    }
}
