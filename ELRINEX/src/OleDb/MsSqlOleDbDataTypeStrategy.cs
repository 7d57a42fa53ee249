using System;
using System.Data.OleDb;
using System.Data;

namespace ELRINEX.OleDb
{
    /// <summary>
    /// класс для преобразования типов MS_SQL в системные типы
    /// </summary>
    internal class 
        MsSqlOleDbDataTypeStrategy: 
        ELRINEX.OleDb.Metadata.AnsiOleDbDataTypeStrategy
    {
        #region	Конструкторы, служебные методы и свойства

        /// <summary>
        /// Конструктор класса 
        /// </summary>
        /// <param name="connection">Сведения о соединении с СУБД.</param>
        public MsSqlOleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection)
        { 
        }

        /// <summary>
        /// Конструктор класса 
        /// </summary>
        /// <param name="connection">Сведения о соединении с СУБД.</param>
        /// <param name="dbtypes"></param>
        public MsSqlOleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection, System.Data.DataTable dbtypes)
            : base(provider, connection, dbtypes)
        { 
        }

        #endregion

        #region Методы

        /// <summary>
        /// Метод определяет типы данных для настоящего провайдера БД.
        /// </summary>
        /// <param name="sourceRow">Исходная запись набора данных, содержащий данные о типах данных,
        /// возвращаемые схемой данных поставщика.</param>
        /// <param name="destRow">Принимающая запись DAL.NET, содержащая описание данных.</param>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // Null rows are ignored silently rather than rejected, so callers get no signal when
            // nothing was filled.
            if (sourceRow == null || destRow == null)
                return;

            // The base mapping runs first; the adjustment below only rewrites DATE_TIME_PRECISION
            // after the base has set CCS_TYPE and the precision.
            base.FillDataType(sourceRow, destRow);

            // Both columns must exist and hold values, otherwise the casts below would fail on
            // DBNull or a missing column.
            bool testForDateTypes = destRow.Table.Columns.Contains("CCS_TYPE") && !System.DBNull.Value.Equals(destRow["CCS_TYPE"])
                && destRow.Table.Columns.Contains("DATE_TIME_PRECISION") && !System.DBNull.Value.Equals(destRow["DATE_TIME_PRECISION"]);

            if (testForDateTypes)
            {
                ElrinexSimpleTypes resType = (ElrinexSimpleTypes)destRow["CCS_TYPE"];
                bool isDataTypeDAL =
                    resType == ElrinexSimpleTypes.CCDate ||
                    resType == ElrinexSimpleTypes.CCDateTime ||
                    resType == ElrinexSimpleTypes.CCTime;

                if (isDataTypeDAL)
                {
                    // Precision 0 becomes 16 and the method returns at once, so the 3 check below
                    // never sees the rewritten value.
                    if (0L == (long)destRow["DATE_TIME_PRECISION"])
                    {
                        destRow["DATE_TIME_PRECISION"] = 16; //DAL.NET to SQL
                        return;
                    }

                    // Precision 3 is rewritten to 23; any other precision is left as the base set
                    // it.
                    if (3L == (long)destRow["DATE_TIME_PRECISION"])
                    {
                        destRow["DATE_TIME_PRECISION"] = 23; //DAL.NET to SQL
                    }
                }
            }
        }

        #endregion
    }
}
