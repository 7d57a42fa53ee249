using System;
using System.Data;
using MySql.Data.MySqlClient;
using ELRINEX.Common;
using ELRINEX.Common.Metadata;

namespace ELRINEX.MySqlNative
{
    /// <summary>
    /// MySql parse data reader type strategy - fills the destination row with data type information taken from a reader schema table row.
    /// </summary>
    class MySqlParseDataReaderTypeStrategy :  MySqlParseDataTypeStrategy
    {
        #region init
        public MySqlParseDataReaderTypeStrategy()
        {}
        
        public MySqlParseDataReaderTypeStrategy(DataTable types)
            : base(types)
        {}
        #endregion

        #region implementation
        /// <summary>
        /// Implements the <see cref="DataTypesStrategy"/>.
        /// Fills the destination row with data type information taking from source schema table row.
        /// </summary>
        /// <param name="sourceRow">Row with data type information.</param>
        /// <param name="destRow">Row being prepared.</param>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // Either row missing leaves the call a no-op; callers get no error and the destination
            // row keeps its prior values.
            if (sourceRow == null || destRow == null) return;

            #region provider section
            // Every type-specific field depends on ProviderType, so without it only NATIVE_TYPE
            // and IS_NULLABLE below can be filled.
            if (sourceRow.Table.Columns.Contains("ProviderType") && !DBNull.Value.Equals(sourceRow["ProviderType"]))
            {
                // DATA_TYPE is stored as a plain int and cast back to MySqlDbType below, so the
                // integer values must match that enum.
                destRow["DATA_TYPE"] = Convert.ToInt32(sourceRow["ProviderType"]);
                
                // sql data type detection
                if (sourceRow.Table.Columns.Contains("IsLong") && !DBNull.Value.Equals(sourceRow["IsLong"]))
                {
                    // A direct cast, so a non-boolean IsLong value in the reader schema throws
                    // InvalidCastException instead of being skipped.
                    bool isLongColumn = (bool)sourceRow["IsLong"];

                    // Without IsLong no simple type is set at all, even though ProviderType alone
                    // would settle most non-text types.
                    ElrinexSimpleTypes ccsType = ToSimpleType((MySqlDbType)destRow["DATA_TYPE"], isLongColumn);
                    destRow["CCS_TYPE"] = ccsType;

                    // Only the fields that fit the simple type are set; the rest stay as the
                    // destination row's defaults.
                    switch (ccsType)
                    {
                        case ElrinexSimpleTypes.CCText:
                        case ElrinexSimpleTypes.CCMemo:
                            // ColumnSize is widened to long because MAX_LENGTH holds long values,
                            // e.g. 65535 for a text column.
                            if (sourceRow.Table.Columns.Contains("ColumnSize") && !DBNull.Value.Equals(sourceRow["ColumnSize"]))
                                destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow["ColumnSize"]);
                            break;

                        case ElrinexSimpleTypes.CCInteger:
                        case ElrinexSimpleTypes.CCBoolean:
                            // MySql.Data gives integer and bit columns a NumericPrecision of 0, so
                            // the column size is taken.
                            if (sourceRow.Table.Columns.Contains("ColumnSize") && !DBNull.Value.Equals(sourceRow["ColumnSize"]))
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow["ColumnSize"]);
                            break;

                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle:
                            // MySql.Data fills NumericPrecision for decimals only; float and double
                            // give 0 there and keep the column size.
                            if (sourceRow.Table.Columns.Contains("NumericPrecision") && !DBNull.Value.Equals(sourceRow["NumericPrecision"]) && Convert.ToInt32(sourceRow["NumericPrecision"]) > 0)
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow["NumericPrecision"]);
                            else if (sourceRow.Table.Columns.Contains("ColumnSize") && !DBNull.Value.Equals(sourceRow["ColumnSize"]))
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow["ColumnSize"]);

                            if (sourceRow.Table.Columns.Contains("NumericScale") && !DBNull.Value.Equals(sourceRow["NumericScale"]))
                                destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow["NumericScale"]);
                            break;

                        // The reader's ColumnSize is taken as the date and time precision here,
                        // not as a character length.
                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            if (sourceRow.Table.Columns.Contains("ColumnSize") && !DBNull.Value.Equals(sourceRow["ColumnSize"]))
                                destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow["ColumnSize"]);
                            break;
                    }
                }
            }
            #endregion
			
            // Lookup ignores case and returns null instead of throwing when the type name cannot
            // be resolved, so NATIVE_TYPE may end up null.
            if (sourceRow.Table.Columns.Contains("DataType") && !DBNull.Value.Equals(sourceRow["DataType"]))
                destRow["NATIVE_TYPE"] = Type.GetType(sourceRow["DataType"].ToString(), false, true);


            // The AllowDBNull value is copied as is, without conversion.
            if (sourceRow.Table.Columns.Contains("AllowDBNull") && !DBNull.Value.Equals(sourceRow["AllowDBNull"]))
                destRow["IS_NULLABLE"] = sourceRow["AllowDBNull"];
        }
        #endregion
    }
}
