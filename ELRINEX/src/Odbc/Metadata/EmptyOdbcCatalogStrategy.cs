using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдера MSDASQL
    /// 
    /// Поведение по умолчанию: Провайдер АРМ "Инспектор БД" не поддерживает работу с каталогами
    /// </summary>
    internal class EmptyOdbcCatalogStrategy : CatalogsStrategy
    {
        #region Конструкторы и финалайзеры

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        /// <param name="connection">Соединение с БД</param>
        public EmptyOdbcCatalogStrategy(OdbcConnection connection)
            : base(connection)
        {
        }

        #endregion

        #region ICatalogStrategy Members

        /// <summary>
        /// Получает описание каталогов БД
        /// </summary>
        /// <returns>Описание каталогов БД</returns>
        public override DataTableEx GetCatalogs()
        {
            // Always returns an empty catalogs table without touching the connection.
            return DataTablesTemplates.CreateCatalogs();
        }

        #endregion
    }
}
