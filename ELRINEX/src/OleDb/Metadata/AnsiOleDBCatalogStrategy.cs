using System;
using System.Data.OleDb;
using System.Data;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена как поведение по умолчанию для провайдеров OLEDB, 
    /// не обладающих выделенной стратегией
    /// 
    /// Поведение по умолчанию: 
    /// компонент использует данные о схеме, получаемые методом GetOleDbSchemaTable для
    /// OleDbSchemaGuid.Catalogs
    /// </summary>
    internal class AnsiOleDBCatalogStrategy : OleDbCatalogStrategy
    {
        #region Конструкторы и финалайзеры

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>
        public AnsiOleDBCatalogStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection)
        { }

        #endregion

        #region OleDbCatalogStrategy Members
        /// <summary>
        /// Получает данные о каталогах БД. 
        /// </summary>
        /// <returns>Данные о каталогах БД</returns>
        public override DataTableEx GetCatalogs()
        {
            //Если соединение не открыто, то генерируем исключение
            if (Connection.State != System.Data.ConnectionState.Open)
            {
                // Only an open connection is accepted; other states throw. Unlike
                // DbSupportCatalogs, this path takes no lock.
                throw new InvalidOperationException();
            }
            try
            {
                DataTable raw = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Catalogs, null);
                return PrepareCatalogs(raw);
            }
            //Перехватываем исключения ведущие к сбоям в приложении
            catch
            {
                // Any error yields an empty catalogs table.
                return DataTablesTemplates.CreateCatalogs();
            }
        }

        /// <summary>
        /// Производит обработку результатов запроса к метаданным (каталогам БД)
        /// </summary>
        /// <param name="raw">Датасет, сформированный запросом к метаданным (каталогам БД)</param>
        /// <returns>Датасет</returns>
        protected virtual DataTableEx PrepareCatalogs(DataTable raw)
        {
            DataTableEx dataTableEx = DataTablesTemplates.CreateCatalogs();
            if (raw == null)
            {
                return dataTableEx;
            }
            foreach (DataRow row in raw.Rows)
            {
                DataRowEx newRow = dataTableEx.NewRow();
                // A row without a catalog name is still added, with CATALOG_NAME left unset.
                if (raw.Columns.Contains(OleDbConst.CATALOG_NAME) && !row[OleDbConst.CATALOG_NAME].Equals(DBNull.Value))
                {
                    newRow["CATALOG_NAME"] = (string)row[OleDbConst.CATALOG_NAME];
                }
                dataTableEx.Rows.Add(newRow);
            }
            return dataTableEx;
        }

        /// <summary>
        /// Признак того, что провайдер поддерживает доступ к каталогам БД
        /// </summary>
        /// <returns>True - провайдер поддерживает доступ к каталогам БД, иначе false</returns>
        public override bool DbSupportCatalogs()
        {
            lock (Connection)
            {
                try
                {
                    DataTable raw = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Catalogs, null);
                    // Support means the provider returned at least one catalog row; an exception
                    // counts as no support.
                    return raw != null && raw.Rows.Count > 0;

                }
                //Перехватываем исключения ведущие к сбоям в приложении
                catch
                {
                    return false;
                }
            }
        }

        #endregion
    }
}
