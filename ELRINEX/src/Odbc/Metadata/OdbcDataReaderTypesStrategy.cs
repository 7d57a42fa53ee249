/*
 * Fills a common column-metadata row from one row of an ODBC data reader's schema table, such as
 * GetSchemaTable returns. FillDataType copies ProviderType into DATA_TYPE. When IsLong is present,
 * it classifies the column with ToSimpleType and copies only the size fields that suit that
 * category. The .NET type name and the AllowDBNull flag are copied independently of the type
 * branch. Every source column is optional; missing or DBNull values leave the destination field as
 * it was.
 */
using System;
using System.Data;

using ELRINEX.Common;
using ELRINEX.Common.Metadata;

namespace ELRINEX.Odbc.Metadata
{
    class OdbcDataReaderTypesStrategy : DataTypesStrategy
    {
        /// <summary>
        /// Column names of the reader schema table that FillDataType reads.
        /// </summary>
        protected const string PROVIDER_TYPE = "ProviderType";
        protected const string IS_LONG = "IsLong";
        protected const string DATA_TYPE = "DataType";
        protected const string COLUMN_SIZE = "ColumnSize";
        protected const string NUMERIC_PRECISION = "NumericPrecision";
        protected const string NUMERIC_SCALE = "NumericScale";
        protected const string ALLOW_DBNULL = "AllowDBNull";
        /// <summary>
        /// A NumericScale equal to this is treated as no scale and is not copied.
        /// </summary>
        private const short NUMERIC_SCALE_EMPTY_VALUE = 0;

        public OdbcDataReaderTypesStrategy(DataTable dataTypes)
        {
            DataTypes = dataTypes;
        }

        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // Null rows are ignored silently rather than raising an error.
            if (sourceRow == null || destRow == null) return;
               
            if (sourceRow.Table.Columns.Contains(OdbcDataReaderTypesStrategy.PROVIDER_TYPE)
                && !DBNull.Value.Equals(sourceRow[PROVIDER_TYPE]))
            {
                destRow["DATA_TYPE"] = Convert.ToInt32(sourceRow[PROVIDER_TYPE]);
                // Without an IsLong value no simple type is computed, so CCS_TYPE and the size
                // fields stay unset even though DATA_TYPE was written.
                if (sourceRow.Table.Columns.Contains(OdbcDataReaderTypesStrategy.IS_LONG)
                    && !DBNull.Value.Equals(sourceRow[IS_LONG]))
                {
                    bool isLong = (bool)sourceRow[IS_LONG];
                    // The provider type is read back from destRow, so DATA_TYPE must hold an int
                    // after the assignment above.
                    ElrinexSimpleTypes simpleType = ToSimpleType((int)destRow["DATA_TYPE"], isLong);
                    destRow["CCS_TYPE"] = simpleType;
                    switch (simpleType)
                    {
                        case ElrinexSimpleTypes.CCBoolean:
                            // Booleans always get precision 1, whatever the source says.
                            destRow["NUMERIC_PRECISION"] = 1;
                            break;
                        case ElrinexSimpleTypes.CCInteger:
                            if (sourceRow.Table.Columns.Contains(NUMERIC_PRECISION) && !DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION]))
                            {
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[NUMERIC_PRECISION]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle:
                            if (sourceRow.Table.Columns.Contains(NUMERIC_PRECISION) && !DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION]))
                            {
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[NUMERIC_PRECISION]);
                            }
                            // The scale is unboxed as a short, so the schema table must hold it as
                            // Int16. A scale of 0 is skipped, so a column with precision 10 and
                            // scale 0 gets NUMERIC_PRECISION 10 and no NUMERIC_SCALE.
                            if (sourceRow.Table.Columns.Contains(NUMERIC_SCALE) && !DBNull.Value.Equals(sourceRow[NUMERIC_SCALE])
                                && (short)sourceRow[NUMERIC_SCALE] != NUMERIC_SCALE_EMPTY_VALUE)
                            {
                                destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[NUMERIC_SCALE]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCText:
                        case ElrinexSimpleTypes.CCMemo:
                            if (sourceRow.Table.Columns.Contains(COLUMN_SIZE) && !DBNull.Value.Equals(sourceRow[COLUMN_SIZE]))
                            {
                                // Text and memo columns take their length from ColumnSize.
                                destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[COLUMN_SIZE]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            if (sourceRow.Table.Columns.Contains(NUMERIC_PRECISION) && !DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION]))
                            {
                                // Date and time columns take DATE_TIME_PRECISION from the
                                // NumericPrecision column, stored as a long.
                                destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[NUMERIC_PRECISION]);
                            }
                            break;                        
                        default:
                            break;
                    }
                }
            }

            if (sourceRow.Table.Columns.Contains(DATA_TYPE)
                    && !DBNull.Value.Equals(sourceRow[DATA_TYPE]))
            {
                // The type name is resolved without throwing and ignoring case; a name that cannot
                // be resolved stores null.
                destRow["NATIVE_TYPE"] = Type.GetType(sourceRow[DATA_TYPE].ToString(), false, true);
            }

            if (sourceRow.Table.Columns.Contains(ALLOW_DBNULL)
                && !DBNull.Value.Equals(sourceRow[ALLOW_DBNULL]))
            {
                destRow["IS_NULLABLE"] = sourceRow[ALLOW_DBNULL];
            }                          
        }

        /// <summary>
        /// Maps an OdbcType value, given as its int, to ElrinexSimpleTypes. A long column is always
        /// CCMemo before the code is examined, so a long VarChar (22) gives CCMemo while a short
        /// one gives CCText. Codes not listed also give CCMemo.
        /// </summary>
        protected virtual ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong)
        {
            if (isLong) return ElrinexSimpleTypes.CCMemo;

            switch (providerType)
            {
                case 1: //OdbcType.BigInt
                case 10: //OdbcType.Int
                case 17: //OdbcType.SmallInt
                case 20: //OdbcType.TinyInt
                    return (ElrinexSimpleTypes.CCInteger);
                    
                case 2: //OdbcType.Binary
                case 9: //OdbcType.Image
                case 21: //OdbcType.VarBinary
                    return (ElrinexSimpleTypes.CCMemo);

                case 3: //OdbcType.Bit
                    return (ElrinexSimpleTypes.CCBoolean);

                case 4: //OdbcType.Char
                case 11: //OdbcType.NChar
                case 12: //OdbcType.NText
                case 13: //OdbcType.NVarChar
                // UniqueIdentifier is treated as text here.
                case 15: //OdbcType.UniqueIdentifier
                case 18: //OdbcType.Text
                case 22: //OdbcType.VarChar
                    return (ElrinexSimpleTypes.CCText);
                               
                case 23: //OdbcType.Date
                    return (ElrinexSimpleTypes.CCDate);
                               
                case 5: //OdbcType.DateTime
                case 16: //OdbcType.SmallDateTime
                    return (ElrinexSimpleTypes.CCDateTime);


                case 6: //OdbcType.Decimal
                case 7: //OdbcType.Numeric
                case 8: //OdbcType.Double
                case 14: //OdbcType.Real
                    return (ElrinexSimpleTypes.CCFloat);
                               
                // Timestamp maps to CCTime here, not to CCDateTime.
                case 19: //OdbcType.Timestamp
                case 24: //OdbcType.Time
                    return (ElrinexSimpleTypes.CCTime);
                                
                default:
                    return (ElrinexSimpleTypes.CCMemo);
            }
        }
    }
}
