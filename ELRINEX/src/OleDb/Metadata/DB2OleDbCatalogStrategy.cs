using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдера IBMDA400 и реализации к ним
    /// 
    /// Использует данные о текущей БД
    /// </summary>
    internal class DB2OleDbCatalogStrategy : OleDbCatalogStrategy
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provier">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>
        public DB2OleDbCatalogStrategy(CommonOleDbElrinexProvider provier, OleDbConnection connection)
            : base(provier, connection)
        { }

        #region OleDbCatalogStrategy Members

        /// <summary>
        /// Получает описание каталогов БД
        /// </summary>
        /// <returns>Описание каталогов БД</returns>
        public override DataTableEx GetCatalogs()
        {
            // The catalog is not queried; exactly one row is built from the current database name.
            DataTableEx dataTableEx = DataTablesTemplates.CreateCatalogs();
            DataRowEx newRow = dataTableEx.NewRow();
            newRow["CATALOG_NAME"] = Provider.Database;
            dataTableEx.Rows.Add(newRow);
            return dataTableEx;
        }

        /// <summary>
        /// Признак того, что провайдер поддерживает доступ к каталогам БД
        /// </summary>
        /// <returns>True - провайдер поддерживает доступ к каталогам БД, иначе false</returns>
        public override bool DbSupportCatalogs()
        {
            // Catalog support is always reported, to match the single-row GetCatalogs above.
            return true;
        }

        #endregion
    }
}
