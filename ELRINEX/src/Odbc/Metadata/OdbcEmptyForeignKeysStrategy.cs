using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata {
    /// <summary>
    /// Стратегия для работы с драйверами ODBC, не
    /// предоставляющими схему внешних ключей
    /// </summary>
    internal class OdbcEmptyForeignKeysStrategy : ForeignKeyStrategy {

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="connection">Подключение</param>
        public OdbcEmptyForeignKeysStrategy(OdbcConnection connection) : base(connection) {
        }

        /// <summary>
        /// Возвращает пустую таблицу внешних ключей
        /// </summary>
        /// <param name="catalog">Каталог</param>
        /// <param name="schema">Схема</param>
        /// <param name="table">Таблица</param>
        /// <returns>Пустая таблица внешних ключей</returns>
        public override DataTableEx GetForeignKeys(string catalog, string schema, string table) {
            // Always a new empty table with the standard foreign key columns, so callers get the
            // same shape as from drivers that support keys.
            return DataTablesTemplates.CreateForeignKeys();
        }
    }
}
