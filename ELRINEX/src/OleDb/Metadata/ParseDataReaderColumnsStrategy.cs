/*
 * Turns a data reader's schema table into rows of the common columns table, one row per source
 * row. Column names are made unique by appending a counter, and the ordinal and .NET type are
 * copied. The remaining type fields are filled by the DataTypeParser given to the constructor.
 */
using System;
using System.Data;
using System.Collections.Generic;

using ELRINEX.Common;
using ELRINEX.Common.Metadata;

namespace ELRINEX.OleDb.Metadata
{
    class ParseDataReaderColumnsStrategy : ParseColumnsStrategy
    {
        private const string COLUMN_NAME = "ColumnName";
        private const string COLUMN_ORDINAL = "ColumnOrdinal";
        private const string COLUMN_SIZE = "ColumnSize";

        private const string NUMERIC_PRECISION = "NumericPrecision";
        private const string NUMERIC_SCALE = "NumericScale";

        private const string DATA_TYPE = "DataType";
        private const string PROVIDER_TYPE = "ProviderType";
        private const string IS_LONG = "IsLong";
        private const string ALLOW_DBNULL = "AllowDBNull";

        private const string IS_READ_ONLY = "IsReadOnly";

        public ParseDataReaderColumnsStrategy(DataTypesStrategy dataTypeParser)
        {
            this.DataTypeParser = dataTypeParser;
        }

        public override void ParseColumns(DataTableEx dest, DataTable source)
        {
            // Names already used in this call; each new name is checked against this list.
            System.Collections.Generic.List<string> columnNames = new List<string>();


            foreach (DataRow row in source.Rows)
            {
                DataRowEx newRow = dest.NewRow();

                // A source row without a name still adds a row to dest, with only its defaults
                // set.
                if (source.Columns.Contains(COLUMN_NAME) && !DBNull.Value.Equals(row[COLUMN_NAME]))
                {
                    //Unique column name
                    string sColumnName = (string)row[COLUMN_NAME];
                    // A repeated name gets the smallest free numeric suffix starting at 1: A, A, A
                    // gives A, A1, A2, and A, A, A1 gives A, A1, A11.
                    if (columnNames.Contains(sColumnName))
                    {
                        uint n = 1;
                        while (columnNames.Contains(sColumnName + n.ToString()))
                        {
                            if (n == uint.MaxValue) break;
                            n++;
                        }
                        sColumnName += n.ToString();
                    }
                    // The name can stay taken only if the counter reached uint.MaxValue; such a
                    // row is skipped and not added to dest.
                    if (columnNames.Contains(sColumnName)) continue;

                    newRow["COLUMN_NAME"] = sColumnName;
                    columnNames.Add(sColumnName);

                    if (source.Columns.Contains(COLUMN_ORDINAL) && !DBNull.Value.Equals(row[COLUMN_ORDINAL]))
                    {
                        newRow["ORDINAL_POSITION"] = Convert.ToUInt64(row[COLUMN_ORDINAL]);
                    }
                              
                    if (source.Columns.Contains(DATA_TYPE) && !DBNull.Value.Equals(row[DATA_TYPE]))
                    {
                        // The one-argument Type.GetType stores null when the name cannot be
                        // resolved.
                        newRow["NATIVE_TYPE"] = Type.GetType(row[DATA_TYPE].ToString());
                    }
                    
                    ParseDataTypes(row, newRow);
                }
                dest.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Creates an empty table from the columns template and fills it through the other
        /// overload.
        /// </summary>
        public override DataTableEx ParseColumns(DataTable source)
        {
            DataTableEx dest = DataTablesTemplates.CreateColumns();

            ParseColumns(dest, source);

            return dest;
        }

        private void ParseDataTypes(DataRow source, DataRowEx dest)
        {
            // Without a DataTypeParser, rows keep only the name, ordinal and .NET type.
            if (this.DataTypeParser != null)
            {
                this.DataTypeParser.FillDataType(source, dest);
            }
        }
    }
}
