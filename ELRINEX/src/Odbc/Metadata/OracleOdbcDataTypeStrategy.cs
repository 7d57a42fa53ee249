/*
 * Completes a destination column-description row from an Oracle ODBC column row by looking up the
 * column's type name in the DataTypes dictionary held by the base strategy. The matched dictionary
 * row gives the provider type. From it come the OleDb type and the simple ELRINEX type, and the
 * row's stored name gives the .NET type. The simple type then decides which size fields are
 * copied: precision, scale, length or date-time precision. The provider must be supplied at
 * construction, while the connection and the optional dictionary go to the base class.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    class OracleOdbcDataTypeStrategy : OdbcDataTypeStrategy
    {
        private OdbcElrinexProvider provider = null;
        public OdbcElrinexProvider Provider
        {
            set
            {
                provider = value;
            }
            get
            {
                return provider;
            }
        }

        /// <summary>
        /// Both constructors reject a null provider with ArgumentNullException, and they do so
        /// after the base constructor has already received the connection.
        /// </summary>
        public OracleOdbcDataTypeStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(connection)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
        }

        public OracleOdbcDataTypeStrategy(OdbcElrinexProvider provider, OdbcConnection connection, DataTable typesDictionary)
            : base(connection, typesDictionary)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
        }

        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // A null source or destination row is ignored without error, and the destination stays
            // unchanged.
            if (sourceRow == null ||
                destRow == null)
            {
                return;
            }

            // The nullable flag is unboxed as a short: 0 gives false and any other value, such as
            // 1, gives true. A null value leaves IS_NULLABLE untouched.
            if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NULLABLE]))
            {
                destRow[DT_IS_NULLABLE] = !(0 == (short)sourceRow[OdbcColumnsNames.ORACLE_COLUMN_NULLABLE]);
            }

            if (DataTypes != null && 
                !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TYPE_NAME]))
            {
                // The filter is set on the dictionary's default view. It replaces any earlier
                // filter and stays in place after the call, and only the first matching row is
                // used.
                DataTypes.DefaultView.RowFilter = string.Format(OdbcColumnsNames.ORACLE_DATA_TYPE_ROW_FILTER,
                        sourceRow[OdbcColumnsNames.ORACLE_COLUMN_TYPE_NAME]);

                if (DataTypes.DefaultView.Count > 0)
                {
                    DataRow typeRow = DataTypes.DefaultView[0].Row;

                    int providerType = (int)typeRow[OdbcColumnsNames.ORACLE_DATA_TYPE_PROVIDER_TYPE];

                    destRow[DC_DATA_TYPE] = ToOleDbTypes(providerType);
                    // Type.GetType returns null when the stored type name cannot be resolved, so
                    // NATIVE_TYPE can end up holding null.
                    destRow["NATIVE_TYPE"] = Type.GetType((string)typeRow[OdbcColumnsNames.ORACLE_DATA_TYPE_NET_TYPE]);
                    destRow["CCS_TYPE"] = ToSimpleType(providerType, (bool)typeRow[OdbcColumnsNames.ORACLE_DATA_TYPE_IS_LONG]);

                    // Simple types with no case below get only the three type columns set above.
                    switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                    {
                        case ElrinexSimpleTypes.CCInteger:
                            destRow["NUMERIC_PRECISION"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION];

                            break;

                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle:
                            destRow["NUMERIC_PRECISION"] = sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION];

                            if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCALE]))
                            {
                                destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_SCALE]);
                            }

                            break;

                        case ElrinexSimpleTypes.CCMemo:
                        case ElrinexSimpleTypes.CCText:
                            // Text types copy the same length into both MAX_LENGTH and
                            // OCTET_LENGTH, so a length of 40 gives 40 in each.
                            destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_LENGTH]);
                            destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_LENGTH]);

                            break;

                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.ORACLE_COLUMN_PRECISION]);

                            break;

                        case ElrinexSimpleTypes.CCBoolean:
                            destRow["NUMERIC_PRECISION"] = 1;

                            break;
                    }
                }

            }
        }
    }
}
