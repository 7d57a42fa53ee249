/*
 * Turns a data-reader schema table, with one row per result column, into the DAL.NET columns
 * table. Names are made unique, ordinal and CLR type are copied, and type details are handed to
 * the DataTypeParser given to the constructor.
 */
using System.Data;
using ELRINEX.Common;
using ELRINEX.Common.Metadata;

namespace ELRINEX.MySqlNative.Metadata
{
    class
        ParseDataReaderColumnsStrategy :
        ParseColumnsStrategy
    {
        public
            ParseDataReaderColumnsStrategy(DataTypesStrategy dataTypeParser)
            : base()
        {
            DataTypeParser = dataTypeParser;
        }

        public override void ParseColumns(DataTableEx dest, DataTable source)
        {
            // Names already emitted in this call; used to give repeated column names a numeric
            // suffix.
            System.Collections.Generic.List<string> currentColumns = 
                new System.Collections.Generic.List<string>();

            foreach (DataRow sourceColRow in source.Rows)
            {
                DataRowEx destColRow = dest.NewRow();

                // A source row without a usable ColumnName still adds an empty destination row at
                // the end of the loop.
                if (source.Columns.Contains("ColumnName") && 
                    !System.DBNull.Value.Equals(sourceColRow["ColumnName"]))
                {
                    string colName = (string)sourceColRow["ColumnName"];

                    //Исключить дублирование имен колонок
                    if (currentColumns.Contains(colName))
                    {
                        // Finds the smallest free suffix starting from 1. For names ID, ID, ID,
                        // the second becomes ID1 because ID1 is not yet used. The third tries ID1,
                        // finds it taken, and becomes ID2.
                        uint j;
                        for (j = 1; (currentColumns.Contains(colName + j.ToString())) && j < uint.MaxValue; j++) ;
                        colName += j.ToString();
                    }
                    // True only if the search ran up to uint.MaxValue without finding a free name;
                    // the row is then skipped and not added.
                    if (currentColumns.Contains(colName))
                        continue;

                    destColRow["COLUMN_NAME"] = colName;
                    currentColumns.Add(colName);

                    //Номер колонки
                    if (source.Columns.Contains("ColumnOrdinal") &&
                        !System.DBNull.Value.Equals(sourceColRow["ColumnOrdinal"]))
                    {
                        destColRow["ORDINAL_POSITION"] = System.Convert.ToUInt64(sourceColRow["ColumnOrdinal"]);
                    }

                    //Тип колонки(для схема OleDb)
                    if (source.Columns.Contains("DataType") &&
                        !System.DBNull.Value.Equals(sourceColRow["DataType"]))
                    {
                        // The DataType column holds a System.Type. Its text form is resolved back
                        // with Type.GetType, which yields null for a name it cannot resolve.
                        destColRow["NATIVE_TYPE"] = System.Type.GetType(sourceColRow["DataType"].ToString());
                    }

                    ParseDataTypes(sourceColRow, destColRow);
                }

                dest.Rows.Add(destColRow);
            }
        }

        /// <summary>
        /// Метод осуществляет преобразование схемы.
        /// </summary>
        /// <param name="source">Схема данных, в формате .Net поставщика.</param>
        /// <returns>Таблица в формате DAL.NET.</returns>
        public override DataTableEx ParseColumns(DataTable source)
        {
            // Creates the empty template table and fills it through the two-argument overload.
            DataTableEx dataTable = DataTablesTemplates.CreateColumns();

            ParseColumns(dataTable, source);
            return dataTable;
        }

        private void ParseDataTypes(DataRow source, DataRowEx dest)
        {
            // When no DataTypeParser is set, the type columns stay unfilled.
            if(DataTypeParser != null)
                DataTypeParser.FillDataType(source, dest);
        }
    }
}
