/*
 * Maps the provider's "ProcedureParameters" schema collection, filtered by catalog, schema and
 * procedure, into the common procedure-parameter template. Rows without a procedure or parameter
 * name are dropped, and optional source columns are copied only when not DBNull, leaving the
 * template's default otherwise. Data type columns are filled by the separate data type strategy
 * when one is present.
 */
using System;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Класс-стратегия компонента чтения данных схемы.
    /// Предназначена для провайдеров, поддерживающих интерфейс доступа к БД ODBC
    /// 
    /// Поведение по умолчанию: 
    /// компонент использует методы SQLProcedureColumns и SQLProcedures из набора Core API ODBC
    /// </summary>
    internal class OdbcPostgresProcedureParametersStrategy : OdbcProcedureParametersStrategy
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        /// <param name="provider">Объект, предоставляющий доступ к схеме БД</param>
        public OdbcPostgresProcedureParametersStrategy(OdbcElrinexProvider provider) 
            : base(provider)
        { }

        /// <summary>
        /// Adds the data type strategy used to fill type details for each parameter.
        /// </summary>
        public OdbcPostgresProcedureParametersStrategy(OdbcElrinexProvider provider, OdbcDataTypeStrategy dataTypeStrategy)
            : base(provider, dataTypeStrategy)
        { }

        /// <summary>
        /// Получает описание параметров хранимых процедур
        /// </summary>
        /// <param name="catalog">Имя каталога</param>
        /// <param name="schema">Имя схемы</param>
        /// <param name="procedure">Имя хранимой процедуры</param>
        /// <returns>Описание параметров хранимых процедур</returns>
        public override DataTableEx GetProcedureParameters(string catalog, string schema, string procedure)
        {
            // The three restriction values are passed in this order; a null entry leaves that
            // level unfiltered as far as the provider allows.
            DataTable metatable = Provider.GetSchema("ProcedureParameters", new string[] { catalog, schema, procedure });
            DataTableEx pparams = DataTablesTemplates.CreateProcedureParameters();

            foreach (DataRow row in metatable.Rows)
            {
                // Both names are required because they become the identity of a parameter row.
                if (!DBNull.Value.Equals(row["PROCEDURE_NAME"]) && !DBNull.Value.Equals(row["COLUMN_NAME"]))
                {
                    DataRowEx pparameter = pparams.NewRow();
                    if (!DBNull.Value.Equals(row["PROCEDURE_CAT"]))
                    {
                        pparameter["CATALOG_NAME"] = row["PROCEDURE_CAT"];
                    }
                    if (!DBNull.Value.Equals(row["PROCEDURE_SCHEM"]))
                    {
                        pparameter["SCHEMA_NAME"] = row["PROCEDURE_SCHEM"];
                    }
                    pparameter["PROCEDURE_NAME"] = row["PROCEDURE_NAME"];
                    pparameter["PROC_PARAMETER_NAME"] = row["COLUMN_NAME"];
                    if (!DBNull.Value.Equals(row["ORDINAL_POSITION"]))
                    {
                        // Convert.ToUInt64 throws OverflowException for a negative position, and
                        // nothing here catches it.
                        pparameter["ORDINAL_POSITION"] = Convert.ToUInt64(row["ORDINAL_POSITION"]);
                    }
                    if (!DBNull.Value.Equals(row["NULLABLE"]))
                    {
                        // Only 0 maps to false; 1, 2 or any other value maps to true.
                        pparameter["IS_NULLABLE"] = 0 == (Int16)row["NULLABLE"] ? false : true;
                    }
                    if (!DBNull.Value.Equals(row["COLUMN_DEF"]))
                    {
                        pparameter["DEFAULT_VALUE"] = row["COLUMN_DEF"];
                        // The default flag follows only from COLUMN_DEF being non-null, so an
                        // empty default text still counts as having a default.
                        pparameter["PROC_PARAMETER_HAS_DEFAULT"] = true;
                    }
                    else
                    {
                        pparameter["PROC_PARAMETER_HAS_DEFAULT"] = false;
                    }
                    if (!DBNull.Value.Equals(row["REMARKS"]))
                    {
                        pparameter["DESCRIPTION"] = row["REMARKS"];
                    }

                    // Direction is not read from the source row, so every parameter is reported as
                    // Unknown.
                    pparameter["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Unknown;

                    //Заполняем информацию о типе данных
                    if (DataTypeStrategy != null)
                    {
                        // Without a strategy the type columns stay at the template's defaults.
                        DataTypeStrategy.FillDataType(row, pparameter);
                    }

                    pparams.Rows.Add(pparameter);
                }
            }
            // An empty source collection yields an empty template table rather than null.
            return pparams;
        }
    }
}
