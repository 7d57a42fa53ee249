using System;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata {
    /// <summary>
    /// Стратегия получения коллекции таблиц
    /// </summary>
    internal abstract class OleDbTableStrategy {

        #region Fields and properties

        private CommonOleDbElrinexProvider provider;
        private OleDbConnection connection;

        /// <summary>
        /// Провайдер
        /// </summary>
        public CommonOleDbElrinexProvider Provider {
            get { return provider; }
        }

        /// <summary>
        /// Подключение
        /// </summary>
        public OleDbConnection Connection {
            get { return connection; }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="provider">Провайдер</param>
        /// <param name="connection">Подключение</param>
        public OleDbTableStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection) {
            if (provider == null) {
                throw new ArgumentNullException("provider");
            }
            if (connection == null) {
                throw new ArgumentNullException("connection");
            }
            this.provider = provider;
            this.connection = connection;
        }
        #endregion

        /// <summary>
        /// Возвращает коллекцию таблиц
        /// </summary>
        /// <param name="catalog">Каталог</param>
        /// <param name="schema">Схема</param>
        /// <returns>Коллекция таблиц</returns>
        public abstract DataTableEx GetTables(string catalog, string schema);

    }
}
