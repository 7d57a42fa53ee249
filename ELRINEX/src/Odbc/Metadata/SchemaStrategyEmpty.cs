using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдера MSDASQL
    /// 
    /// Поведение по умолчанию: работа со схемами баз данных не поддерживается.
    /// </summary>
    internal class SchemaStrategyEmpty : OdbcSchemaStrategy
    {
        #region Конструкторы и финалайзеры

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>
        public SchemaStrategyEmpty(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(provider, connection)
        { }

        #endregion

        #region ISchemaStrategy Members

        /// <summary>
        /// Получает описание схем БД. Возращает пустой элемент
        /// </summary>
        /// <returns>Описание схем БД</returns>
        public override DataTableEx GetSchemes()
        {
            //При обращении к провайдерам ODBC (MSDASQL) - всегда возвращаем пустой результат
            return DataTablesTemplates.CreateSchemes();
        }

        #endregion
    }
}
