using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдера MSDASQL и Microsoft Access
    /// 
    /// Поведение по умолчанию: 
    /// компонент читает данные о связях из системной таблицы MSysRelationships
    /// </summary>
    internal class ForeignKeyStrategyAccess : ForeignKeyStrategy
    {
        #region Управляющие константы
        /// <summary>
        /// Управляюащая константа. Значение по умолчанию в том случае если не удалось 
        /// получить конкретных данных о схеме БД из коллекции таблиц MetaDataCollections
        /// </summary>
        private const string Undefined = "undefined";
        #endregion

        #region Конструкторы и финалайзеры

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="connection">Соединение с БД</param>
        public ForeignKeyStrategyAccess(OdbcConnection connection)
            : base(connection)
        { }

        #endregion

        #region ForeignKeyStrategy Members

        /// <summary>
        /// Получение данных о внешних ключах заданной таблицы
        /// </summary>
        /// <param name="catalog">Каталог</param>
        /// <param name="schema">Схема</param>
        /// <param name="table">Таблица или коллекция таблиц</param>
        /// <returns>Описание внешних ключей</returns>
        public override DataTableEx GetForeignKeys(string catalog, string schema, string table)
        {
            // A null or non-open connection throws before any query is sent.
            if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }
            DataTableEx fkInfo = DataTablesTemplates.CreateForeignKeys();
            string objectName = table;
            // The table name is bound as a parameter rather than concatenated into the SQL.
            string query = "select * from MSysRelationships where szObject = ?";
            DataTable metaTable = new DataTable();
            using (OdbcCommand command = base.Connection.CreateCommand())
            {
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                // A null table becomes an empty string, so the query matches only rows whose
                // szObject equals the empty string instead of listing every relationship.
                command.Parameters.AddWithValue("@szObject", objectName ?? String.Empty);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    // The reader is fully loaded and closed before rows are processed, which frees
                    // the connection for other commands.
                    metaTable.Load(reader);
                }
            }

            if (metaTable != null)
            {
                foreach (DataRow row in metaTable.Rows)
                {
                    DataRowEx newRow = fkInfo.NewRow();
                    // Only rows with a foreign key table name are kept; the other fields are
                    // copied as they are, DBNull included.
                    if (!DBNull.Value.Equals(row["szObject"]))
                    {
                        newRow["FK_TABLE_NAME"] = row["szObject"];
                        newRow["FK_COLUMN_NAME"] = row["szColumn"];
                        newRow["KEY_NAME"] = row["szRelationship"];
                        newRow["PK_TABLE_NAME"] = row["szReferencedObject"];
                        newRow["PK_COLUMN_NAME"] = row["szReferencedColumn"];

                        fkInfo.Rows.Add(newRow);
                    }
                }
                metaTable.Dispose();
            }
            return fkInfo;
        }

        #endregion
    }
}
