/*
 * Converts a data reader schema table, with one source row per result column, into a
 * column-metadata table built from the DataTablesTemplates.CreateColumns layout. DoConvert creates
 * the empty result and hands each source row to ConvertRow, which appends exactly one result row
 * per source row. Mapping the provider type code and size to an ElrinexSimpleTypes value is
 * delegated to the strategy passed to the constructor, which rejects null.
 */
using System;
using System.Data;
using ELRINEX.Strategy;

namespace ELRINEX.OleDb.Strategy
{
    class OleDbConvertDataReaderSchemaStategy: IConvertMetadataStrategy
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards, so ConvertRow calls it without a
        /// check.
        /// </summary>
        private IConvertDataTypeStrategy convertDataTypeStrategy;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="convertDataTypeStrategy">IConvertDataTypeStrategy</param>
        public OleDbConvertDataReaderSchemaStategy(IConvertDataTypeStrategy convertDataTypeStrategy)
        {
            if (convertDataTypeStrategy == null)
            {
                throw new ArgumentNullException();
            }
            this.convertDataTypeStrategy = convertDataTypeStrategy;
        }

        /// <summary>
        /// Convert schema table
        /// </summary>
        /// <param name="sourceTable">System.Data.DataTable</param>
        public DataTableEx DoConvert(DataTable sourceTable)
        {
            if (sourceTable == null)
            {
                // A null source yields null rather than an empty table, so callers must check the
                // result.
                return null;
            }
            DataTableEx resultTable = DataTablesTemplates.CreateColumns();
            foreach (DataRow rowSchema in sourceTable.Rows)
            {
                this.ConvertRow(resultTable, rowSchema);
            }
            return resultTable;
        }

        /// <summary>
        /// Convert a row
        /// </summary>
        /// <param name="resultDataTable">DataTableEx</param>
        /// <param name="sourceRow">DataRow</param>
        private void ConvertRow(DataTableEx resultDataTable, DataRow sourceRow)
        {
            DataRowEx row = resultDataTable.NewRow();
            // The row is attached before its fields are set, so a source row whose values are all
            // DBNull still produces a row with only its name and ordinal filled.
            resultDataTable.Rows.Add(row);

            row["COLUMN_NAME"] = sourceRow["ColumnName"];
            row["ORDINAL_POSITION"] = sourceRow["ColumnOrdinal"];
            // DATA_TYPE, NATIVE_TYPE, CCS_TYPE and MAX_LENGTH are filled only when ProviderType is
            // present; otherwise they keep the new row's defaults.
            if (!DBNull.Value.Equals(sourceRow["ProviderType"]))
            {
                //Convert Data type
                int dataType = (int) sourceRow["ProviderType"];
                row["DATA_TYPE"] = dataType;

                if (!DBNull.Value.Equals(sourceRow["DataType"]))
                {
                    row["NATIVE_TYPE"] = sourceRow["DataType"];
                }

                if (!DBNull.Value.Equals(sourceRow["ColumnSize"]))
                {
                    // CCS_TYPE and MAX_LENGTH both depend on ColumnSize: with ProviderType present
                    // but ColumnSize DBNull, neither the simple type nor the length is set.
                    int columnSize = (int) sourceRow["ColumnSize"];
                    ElrinexSimpleTypes lldConvertType = convertDataTypeStrategy.ToSimpleType(dataType, columnSize);

                    row["CCS_TYPE"] = lldConvertType;
                    row["MAX_LENGTH"] = columnSize;
                }
            }
            // Copied as is, so DBNull in the source stays DBNull in the result.
            row["NUMERIC_PRECISION"] = sourceRow["NumericPrecision"];
            row["NUMERIC_SCALE"] = sourceRow["NumericScale"];
            // A missing AllowDbNull is treated as not nullable, so IS_NULLABLE is never left
            // DBNull.
            if (!DBNull.Value.Equals(sourceRow["AllowDbNull"]))
            {
                row["IS_NULLABLE"] = sourceRow["AllowDbNull"];
            }
            else
            {
                row["IS_NULLABLE"] = false;
            }
        
        }
    }
}
