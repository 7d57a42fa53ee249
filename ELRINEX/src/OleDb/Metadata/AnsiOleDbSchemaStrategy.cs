using System;
using System.Data.OleDb;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена как поведение по умолчанию для провайдеров OLEDB, 
    /// не обладающих выделенной стратегией
    /// 
    /// Поведение по умолчанию: 
    /// компонент использует данные о схеме, получаемые методом GetOleDbSchemaTable для
    /// OleDbSchemaGuid.Schemata
    /// </summary>
    internal class AnsiOleDbSchemaStrategy : OleDbSchemaStrategy
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        /// <param name="connection">Соединение с БД</param>
        public AnsiOleDbSchemaStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection)
        { }


        #region OleDbSchemaStrategy Members
        /// <summary>
        /// Получает данные о схемах БД. 
        /// </summary>
        /// <returns>Данные о схемах БД</returns>
        public override DataTableEx GetSchemes()
        {
            // Only an open connection is accepted; other states throw before the lock is taken.
            if (Connection.State != System.Data.ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }
            lock (Connection)
            {
                try
                {
                    // Passing null as the restriction returns all schemata.
                    DataTable raw = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Schemata, null);
                    return PrepareSchemes(raw);
                }
                //Перехватываем исключения ведущие к сбоям в приложении
                catch
                {
                    //В случае любой ошибки возвращаем пустую реализацию
                    return DataTablesTemplates.CreateSchemes();
                }
            }
        }

        /// <summary>
        /// Производит обработку результатов запроса к метаданным (схеме БД)
        /// </summary>
        /// <param name="raw">Датасет, сформированный запросом к метаданным (схеме БД)</param>
        /// <returns>Датасет</returns>
        protected virtual DataTableEx PrepareSchemes(DataTable raw)
        {
            DataTableEx dataTableEx = DataTablesTemplates.CreateSchemes();
            if (raw == null)
            {
                // A null input yields an empty table.
                return DataTablesTemplates.CreateSchemes();
            }
            foreach (DataRow row in raw.Rows)
            {
                DataRowEx newRow = dataTableEx.NewRow();
                if (raw.Columns.Contains(OleDbConst.SCHEMA_CATALOG_NAME) &&
                    !row[OleDbConst.SCHEMA_CATALOG_NAME].Equals(DBNull.Value))
                {
                    newRow["CATALOG_NAME"] = row[OleDbConst.SCHEMA_CATALOG_NAME];
                }
                if (raw.Columns.Contains(OleDbConst.SCHEMA_NAME) &&
                    !row[OleDbConst.SCHEMA_NAME].Equals(DBNull.Value))
                {
                    newRow["SCHEMA_NAME"] = row[OleDbConst.SCHEMA_NAME];
                }
                if (raw.Columns.Contains(OleDbConst.SCHEMA_OWNER) &&
                    !row[OleDbConst.SCHEMA_OWNER].Equals(DBNull.Value) &&
                    (!raw.Columns.Contains(OleDbConst.SCHEMA_NAME) ||
                     row[OleDbConst.SCHEMA_NAME].Equals(DBNull.Value)))
                {
                    // The owner is used as SCHEMA_NAME only when the schema name is missing.
                    newRow["SCHEMA_NAME"] = (string)row[OleDbConst.SCHEMA_OWNER];
                }
                dataTableEx.Rows.Add(newRow);
            }
            return dataTableEx;
        }

        /// <summary>
        /// Признак того, что провайдер поддерживает доступ к схемам БД
        /// </summary>
        /// <returns>True - провайдер поддерживает доступ к схемам БД, иначе false</returns>
        public override bool DbSupportSchemes()
        {
            // Support is probed by running the same query; an empty result or an error means
            // schemes are not supported.
            lock (Connection)
            {
                try
                {
                    DataTable raw = Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Schemata, null);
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
