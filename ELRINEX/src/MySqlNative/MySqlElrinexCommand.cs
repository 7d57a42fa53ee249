using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using ELRINEX.Common;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative {
    /// <summary>
    /// Класс реализует команду ADO.NET для использования в ELRINEX
    /// </summary>
    internal class MySqlElrinexCommand : ElrinexCommand {

        #region I – Поля и константы

        /// <summary>
        /// Ассоциированная команда
        /// </summary>
        private MySqlCommand command;
        /// <summary>
        /// Ассоциированное соединение
        /// </summary>
        private MySqlConnection connection;
        /// <summary>
        /// Собственный провайдер
        /// </summary>
        private CommonElrinexProvider provider;
        /// <summary>
        /// Словарь соответствия типов
        /// </summary>
        private DataTableEx typeDictionary;
        /// <summary>
        /// SQL-команда
        /// </summary>
        private string sql;
        /// <summary>
        /// Подготовлен ли запрос к выполнению
        /// </summary>
        private bool prepared;
        /// <summary>
        /// Доступна ли команда в режиме проектирования
        /// </summary>
        private bool designTimeVisible;

        #endregion

        #region II – Конструктор и методы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="provider">Провайдер</param>
        /// <param name="connection">Подключение, ассоциированное с командой</param>
        /// <param name="typeDictionary">Словарь соответствия типов</param>
        public MySqlElrinexCommand(CommonElrinexProvider provider, MySqlConnection connection, DataTableEx typeDictionary) {
            if (provider == null) {
                throw new ArgumentNullException();
            }
            if (connection == null) {
                throw new ArgumentNullException();
            }
            if (typeDictionary == null) {
                throw new ArgumentNullException("typeDictionary");
            }
            command = connection.CreateCommand();
            this.connection = connection;
            this.provider = provider;
            this.typeDictionary = typeDictionary;
        }

        public override ElrinexProvider Provider {
            get { return provider; }
            set {
                if(value is CommonElrinexProvider) {
                    provider = (CommonElrinexProvider)value;
                }
            }
        }

        /// <summary>
        /// Runs with the caller's behavior and does not call Prepare on the driver command, unlike
        /// the parameterless ExecuteReader.
        /// </summary>
        protected override ElrinexDataReader ExecuteElrinexDataReader(CommandBehavior behavior) {
            // CommandText is copied from the local field on every execution because the setter
            // stores only the field; for text commands PrepareParametersForSQL then overwrites it
            // with the rewritten text.
            command.CommandText = sql;
            PrepareParameters();
            MySqlDataReader reader = command.ExecuteReader(behavior);
            // The cast requires the provider to be a MySqlNativeElrinexProvider; any other
            // CommonElrinexProvider throws InvalidCastException here.
            return new MySqlElrinexDataReader(reader, (MySqlNativeElrinexProvider)provider, typeDictionary);
        }

        /// <summary>
        /// Выполняет запрос, возвращающий набора строк
        /// </summary>
        /// <returns>Набор строк, полученный по запросу</returns>
        public override ElrinexDataReader ExecuteReader() {
            command.CommandText = sql;
            PrepareParameters();
            // This overload always prepares on the server before reading, even if Prepare was
            // never called on this wrapper.
            command.Prepare();
            MySqlDataReader reader = command.ExecuteReader();
            return new MySqlElrinexDataReader(reader, (MySqlNativeElrinexProvider)provider, typeDictionary);
        }

        /// <summary>
        /// Выполняет запрос, возвращающий набора строк
        /// </summary>
        /// <param name="behavior">Параметры выполнения запроса</param>
        /// <returns>Набор строк, полученный по запросу</returns>
        public override ElrinexDataReader ExecuteReader(CommandBehavior behavior) {
            command.CommandText = sql;
            PrepareParameters();
            MySqlDataReader reader = command.ExecuteReader(behavior);
            return new MySqlElrinexDataReader(reader, (MySqlNativeElrinexProvider)provider, typeDictionary);
        }

        /// <summary>
        /// Отменяет выполнение запроса
        /// </summary>
        public override void Cancel() {
            command.Cancel();
        }

        /// <summary>
        /// Текст SQL запроса
        /// </summary>
        public override string CommandText {
            get { return sql; }
            set { sql = value; }
        }

        /// <summary>
        /// Время ожидания выполнения запроса в секундах
        /// </summary>
        public override int CommandTimeout {
            get { return command.CommandTimeout; }
            set { command.CommandTimeout = value; }
        }

        /// <summary>
        /// Тип команды
        /// </summary>
        public override CommandType CommandType {
            get { return command.CommandType; }
            set { command.CommandType = value; }
        }

        /// <summary>
        /// Подключение, через которое выполняется команда
        /// </summary>
        protected override DbConnection DbConnection {
            get { return connection; }
            set {
                // Values that are not MySqlConnection are ignored, so the wrapper and the driver
                // command keep pointing at the same connection.
                if (value is MySqlConnection) {
                    connection = (MySqlConnection)value;
                    command.Connection = (MySqlConnection)value;
                }
            }
        }

        /// <summary>
        /// Транзакция, в которой выполняется команда
        /// </summary>
        protected override DbTransaction DbTransaction {
            get { return command.Transaction; }
            set {
                // Non-MySQL transactions are silently ignored and the previous transaction stays
                // attached.
                if (value is MySqlTransaction) {
                    command.Transaction = (MySqlTransaction)value;
                }
            }
        }

        /// <summary>
        /// Доступна ли команда в режиме проектирования
        /// </summary>
        public override bool DesignTimeVisible {
            get { return designTimeVisible; }
            set {
                designTimeVisible = value;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) {
            // The generic DbCommand reader path is blocked; callers must use the ELRINEX reader
            // methods, which wrap the driver reader with the type dictionary.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Выполняет запрос, не возвращающий набора строк
        /// </summary>
        /// <returns>Количество обработанных строк</returns>
        public override int ExecuteNonQuery() {
            command.CommandText = sql;
            PrepareParameters();
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Выполняет запрос, возвращающий единственный результат
        /// </summary>
        /// <returns>Результат выполнения запроса</returns>
        public override object ExecuteScalar() {
            command.CommandText = sql;
            PrepareParameters();
            return command.ExecuteScalar();
        }

        /// <summary>
        /// Создает подготовленную (скомпилированную) версию запроса к источнику данных
        /// </summary>
        public override void Prepare() {
            PrepareParameters();
            command.Prepare();
            prepared = true;
        }

        /// <summary>
        /// Подготадливает параметры запроса
        /// </summary>
        private void PrepareParameters() {
            // After Prepare, parameters are already bound; adding them again would duplicate them
            // in the driver collection.
            if (prepared && CommandType != CommandType.Text) {
                return;
            }
            // For any CommandType other than these three, no parameters are bound.
            switch (CommandType) {
                case CommandType.StoredProcedure:
                case CommandType.TableDirect:
                    // Stored procedures and table-direct commands pass parameters through by name
                    // without touching the text; parameters already bound are not added again.
                    foreach (ElrinexParameter p in Parameters) {
                        if (!command.Parameters.Contains(p.WrappedParameter)) {
                            command.Parameters.Add(p.WrappedParameter);
                        }
                    }
                    break;
                case CommandType.Text:
                    PrepareParametersForSQL();
                    break;
            }
        }

        /// <summary>
        /// Подготавливает параметры запроса, задающегося текстом
        /// </summary>
        private void PrepareParametersForSQL() {
            // Keyed by first occurrence position; if two parameters map to the same position, only
            // the first one enumerated is kept.
            Dictionary<int, ElrinexParameter> parameters = new Dictionary<int, ElrinexParameter>();
            List<int> indexes = new List<int>();
            foreach (ElrinexParameter p in Parameters) {
                string search = "{" + p.ParameterName + "}";
                // IndexOf is culture-sensitive and finds only the first occurrence; Replace below
                // still rewrites every occurrence.
                int index = CommandText.IndexOf(search);
                // Parameters whose placeholder is absent from the text are skipped and never
                // bound.
                if (index > -1 && !parameters.ContainsKey(index)) {
                    parameters.Add(index, p);
                    indexes.Add(index);
                }
            }
            // Sorting binds parameters in the order of their first appearance in the text, e.g.
            // "{b} ... {a}" binds b then a.
            indexes.Sort();
            string text = CommandText;
            foreach(int k in indexes) {
                ElrinexParameter p = parameters[k];
                string search = "{" + p.ParameterName + "}";
                text = text.Replace(search, "?" + p.ParameterName);
                // Guards against binding the same wrapped parameter twice when the method runs
                // again before Prepare.
                if (!command.Parameters.Contains(p.WrappedParameter)) {
                    command.Parameters.Add(p.WrappedParameter);
                }
                // Set inside the loop, so when no placeholder matches, the command text stays as
                // copied by the caller.
                command.CommandText = text;
            }
        }

        /// <summary>
        /// Объект обновленной строки
        /// </summary>
        public override UpdateRowSource UpdatedRowSource {
            get { return command.UpdatedRowSource; }
            set { command.UpdatedRowSource = value; }
        }

        /// <summary>
        /// Освобождает управляемые ресурсы
        /// </summary>
        /// <param name="disposing">Освобождать управляемые ресурсы?</param>
        protected override void Dispose(bool disposing) {
            // The base is disposed first, then the wrapped driver command, which this wrapper
            // owns.
            base.Dispose(disposing);
            command.Dispose();
        }

        /// <summary>
        /// Возвращает завернутую команду
        /// </summary>
        /// <returns>Завернутая команда</returns>
        public override DbCommand Unwrap() {
            return command;
        }

        /// <summary>
        /// Создает объект параметра
        /// </summary>
        /// <returns>Новый объект параметра</returns>
        public override ElrinexParameter CreateParameter() {
            MySqlParameter p = command.CreateParameter();
            return new ElrinexParameter(p);
        }

        #endregion

    }
}
