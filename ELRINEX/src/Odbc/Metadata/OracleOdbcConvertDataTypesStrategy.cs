/*
 * Two strategies map one row of ODBC column metadata from an Oracle source onto an Elrinex schema
 * row; they differ in which source columns they read and how they convert them. Each sets the
 * nullable flag, then filters the dataTypes table by the column's type name and reads the first
 * match. From it, the provider type code is turned by ToOleDbTypes and ToSimpleType into
 * DC_DATA_TYPE and CCS_TYPE, and the .NET type name is resolved by Type.GetType into NATIVE_TYPE.
 * The simple type then decides whether precision, scale, length or date-time precision is copied.
 * The row filter set on the dataTypes view is not cleared after a call.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Convert column information to scheme for Odbc Oracle 8.0/8.1/9.0 without tricks under Primary Key.
    /// </summary>
    /// <see cref="OdbcConvertDataTypesStrategy"/>
    /// <see cref="AnsiOdbcConvertDataTypesStrategy"/>
    internal class OracleOdbcConvertDataTypesStrategy2 : AnsiOdbcConvertDataTypesStrategy
    {
        #region protected methods
        /// <summary>
        /// <see cref="OdbcConvertDataTypesStrategy.FillDataType"/>
        /// </summary>
        public override void FillDataType(DataTableEx dataTypes, System.Data.DataRow sourceRow, DataRowEx destRow)
        {
            // Missing rows make the call a no-op. A null dataTypes still lets the nullable flag be
            // written.
            if (sourceRow == null || destRow == null)
            {
                return;
            }
            // This strategy unboxes the nullable value as int, so the source column must hold
            // Int32; any nonzero value means nullable.
            if (!System.DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NULLABLE]))
            {
                destRow[DT_IS_NULLABLE] = 0 != (int)sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NULLABLE];
            }

            // Without a type name or a type table, no type fields are written. With no matching
            // type row, the destination keeps only the nullable flag.
            if ((dataTypes != null)
                && !System.DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TYPE_NAME]))
            {
                dataTypes.UnWrap().DefaultView.RowFilter = String.Format(
                    OdbcColumnsNames.ORACLE_DATA_TYPE_ROW_FILTER,
                    sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TYPE_NAME]);
                if (dataTypes.UnWrap().DefaultView.Count > 0)
                {
                    System.Data.DataRow dataTypeInfoRow = dataTypes.UnWrap().DefaultView[0].Row;
                    int providerType = (int)dataTypeInfoRow[OdbcColumnsNames.ORACLE_DATA_TYPE_PROVIDER_TYPE];

                    destRow[DC_DATA_TYPE] = ToOleDbTypes(providerType);
                    // Type.GetType returns null for a name it cannot resolve, rather than
                    // throwing.
                    destRow["NATIVE_TYPE"] = Type.GetType(
                        (string)dataTypeInfoRow[OdbcColumnsNames.ORACLE_DATA_TYPE_NET_TYPE]);

                    destRow["CCS_TYPE"] = ToSimpleType(providerType,
                        (bool)dataTypeInfoRow[OdbcColumnsNames.ORACLE_DATA_TYPE_IS_LONG]);
                    switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                    {
                        case ElrinexSimpleTypes.CCInteger:
                            // Precision is copied as stored, DBNull included, without conversion.
                            destRow["NUMERIC_PRECISION"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION2];
                            break;
                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle:
                            destRow["NUMERIC_PRECISION"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION2];
                            // Only the scale is converted, and only when it is present.
                            if (!System.DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCALE2]))
                            {
                                destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCALE2]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCText:
                        case ElrinexSimpleTypes.CCMemo:
                            // MAX_LENGTH and OCTET_LENGTH come from two separate source columns
                            // and are copied as stored.
                            destRow["MAX_LENGTH"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_MAX_LENGTH2];
                            destRow["OCTET_LENGTH"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_OCTET_LENGTH];
                            break;
                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            // Date-time precision is copied as stored, even when it is DBNull.
                            destRow["DATE_TIME_PRECISION"] =
                                sourceRow[OdbcColumnsNames.ORACLE_COLUMN_DATE_TIME_PRECISION];
                            break;
                        case ElrinexSimpleTypes.CCBoolean:
                            // Booleans get a fixed precision of 1; other simple types get no size
                            // fields.
                            destRow["NUMERIC_PRECISION"] = 1;
                            break;
                    }
                }
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Convert column information to scheme for Odbc Oracle 8.0/8.1/9.0
    /// </summary>
    /// <see cref="OdbcConvertDataTypesStrategy"/>
    /// <see cref="AnsiOdbcConvertDataTypesStrategy"/>
    internal class OracleOdbcConvertDataTypesStrategy : AnsiOdbcConvertDataTypesStrategy
    {
        #region protected methods
        /// <summary>
        /// <see cref="OdbcConvertDataTypesStrategy.FillDataType"/>
        /// </summary>
        public override void FillDataType(DataTableEx dataTypes, System.Data.DataRow sourceRow, DataRowEx destRow)
        {
            if (sourceRow == null || destRow == null)
            {
                return;
            }
            if (!System.DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NULLABLE]))
            {
                // Here the nullable value is unboxed as short; any nonzero value means nullable.
                destRow[DT_IS_NULLABLE] = 0 != (short)sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NULLABLE];
            }

            if ((dataTypes != null)
                && !System.DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TYPE_NAME]))
            {
                dataTypes.UnWrap().DefaultView.RowFilter = String.Format(
                    OdbcColumnsNames.ORACLE_DATA_TYPE_ROW_FILTER,
                    sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TYPE_NAME]);
                if (dataTypes.UnWrap().DefaultView.Count > 0)
                {
                    System.Data.DataRow dataTypeInfoRow = dataTypes.UnWrap().DefaultView[0].Row;
                    int providerType = (int)dataTypeInfoRow[OdbcColumnsNames.ORACLE_DATA_TYPE_PROVIDER_TYPE];

                    destRow[DC_DATA_TYPE] = ToOleDbTypes(providerType);
                    destRow["NATIVE_TYPE"] = Type.GetType(
                        (string)dataTypeInfoRow[OdbcColumnsNames.ORACLE_DATA_TYPE_NET_TYPE]);

                    destRow["CCS_TYPE"] = ToSimpleType(providerType,
                        (bool)dataTypeInfoRow[OdbcColumnsNames.ORACLE_DATA_TYPE_IS_LONG]);
                    switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                    {
                        case ElrinexSimpleTypes.CCInteger:
                            // Integer precision is copied as stored, without conversion.
                            destRow["NUMERIC_PRECISION"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION];
                            break;
                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle:
                            destRow["NUMERIC_PRECISION"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION];
                            if (!System.DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCALE]))
                            {
                                destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCALE]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCText:
                        case ElrinexSimpleTypes.CCMemo:
                            // One length column feeds both MAX_LENGTH and OCTET_LENGTH, each
                            // converted to Int64.
                            destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_LENGTH]);
                            destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_LENGTH]);
                            break;
                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            // Date-time precision reuses the precision column and is written only
                            // when that column is not DBNull.
                            if (!System.DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION]))
                            {
                                destRow["DATE_TIME_PRECISION"] =
                                    Convert.ToInt64(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCBoolean:
                            // Booleans get a fixed precision of 1; other simple types get no size
                            // fields.
                            destRow["NUMERIC_PRECISION"] = 1;
                            break;
                    }
                }
            }
        }
        #endregion
    }
}
