/*
 * Fills column metadata for DB2 over OLE DB from a column row and a DB2 data-type collection
 * fetched from the open provider. FillDataType derives nullability and flags from the column
 * flags. It then finds the matching data-type row by type code, narrowing by the fixed-length and
 * long flags when the code alone is ambiguous, and from that row sets the .NET type, DATA_TYPE and
 * CCS_TYPE. The CCS_TYPE decides which precision, scale or length fields are copied. The provider
 * must be open for both the dictionary fetch and FillDataType.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;

using ELRINEX.Common;

namespace ELRINEX.OleDb.Metadata
{
    class DB2OleDbDataTypeStrategy : OleDbDataTypeStrategy
    {
        public DB2OleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection) { }
        public DB2OleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection, DataTable dataTypeDictionary) : base(provider, connection, dataTypeDictionary) { }

        protected override DataTable GetDataTypeDictionary()
        {
            // A closed provider is an error here, not an empty result.
            if (Provider.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            // Fetch failures are logged and reported as a null dictionary.
            try
            {
                DataTable result = Provider.GetSchema(OleDbConst.DB2_DATA_TYPE_COLLECTION, (string[])null);
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteError(0, ex);
                return (null);
            }
        }

        public override void FillDataType(System.Data.DataRow sourceRow, DataRowEx destRow)
        {
            if (Provider.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            // Without both a type code and flags the row is left untouched; both columns must
            // exist in the source table.
            if (!DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_DATA_TYPE])
                && !DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_FLAGS]))
            {
                // COLUMN_FLAGS is written only when the flags fit in an int; larger values leave
                // it unset, while IS_NULLABLE below still uses the full long.
                if (int.MaxValue >= (long)sourceRow[OleDbConst.DB2_COLUMN_FLAGS])
                {
                    destRow["COLUMN_FLAGS"] = Convert.ToInt32((long)sourceRow[OleDbConst.DB2_COLUMN_FLAGS]);
                }

                destRow["IS_NULLABLE"] = DbColumnFlags.IsNullable((long)sourceRow[OleDbConst.DB2_COLUMN_FLAGS]);
                // The type code is unboxed as int and the flags as long, so the source columns
                // must hold those boxed types.
                DataRow dtRow = Db2GetDataTypeRecord((int)sourceRow[OleDbConst.DB2_COLUMN_DATA_TYPE], (long)sourceRow[OleDbConst.DB2_COLUMN_FLAGS]);


                if (dtRow != null)
                {
                    //net native data type
                    if (!DBNull.Value.Equals(dtRow[OleDbConst.DB2_DATA_TYPE_NET_TYPE]))
                    {
                        // The one-argument Type.GetType stores null for a type name it cannot
                        // resolve.
                        destRow["NATIVE_TYPE"] = Type.GetType((string)dtRow[OleDbConst.DB2_DATA_TYPE_NET_TYPE]);
                    }
                    if (!DBNull.Value.Equals(dtRow[OleDbConst.DB2_DATA_TYPE_PROVIDER_TYPE]))
                    {
                        int nativeType = (int)dtRow[OleDbConst.DB2_DATA_TYPE_PROVIDER_TYPE];
                        // DATA_TYPE holds the converted OleDbType code. CCS_TYPE is chosen from
                        // the same provider type plus the long flag from the column flags.
                        destRow["DATA_TYPE"] = (int)ToCCSOleDbType((OleDbType)nativeType);
                        destRow["CCS_TYPE"] = ToSimpleType((OleDbType)nativeType, DbColumnFlags.IsLong((long)sourceRow[OleDbConst.DB2_COLUMN_FLAGS]));
                        // CCS_TYPE is read back here to choose which size fields to copy.
                        switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                        {
                            case ElrinexSimpleTypes.CCInteger:
                                {
                                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_NUMERIC_PRECISION]))
                                    {
                                        destRow["NUMERIC_PRECISION"] = (int)sourceRow[OleDbConst.DB2_COLUMN_NUMERIC_PRECISION];
                                    }
                                }
                                break;
                            case ElrinexSimpleTypes.CCFloat:
                            case ElrinexSimpleTypes.CCSingle:
                                {
                                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_NUMERIC_PRECISION]))
                                    {
                                        destRow["NUMERIC_PRECISION"] = (int)sourceRow[OleDbConst.DB2_COLUMN_NUMERIC_PRECISION];
                                    }

                                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_NUMERIC_SCALE]))
                                    {
                                        destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[OleDbConst.DB2_COLUMN_NUMERIC_SCALE]);
                                    }
                                }
                                break;
                            case ElrinexSimpleTypes.CCText:
                            case ElrinexSimpleTypes.CCMemo:
                                {
                                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_CHARACTER_MAX_LEN]))
                                    {
                                        destRow["MAX_LENGTH"] = (long)sourceRow[OleDbConst.DB2_COLUMN_CHARACTER_MAX_LEN];
                                    }
                                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_CHARACTER_OCTET_LEN]))
                                    {
                                        destRow["OCTET_LENGTH"] = (long)sourceRow[OleDbConst.DB2_COLUMN_CHARACTER_OCTET_LEN];
                                    }
                                }
                                break;
                            case ElrinexSimpleTypes.CCDateTime:
                            case ElrinexSimpleTypes.CCDate:
                            case ElrinexSimpleTypes.CCTime:
                                {
                                    // A positive column precision wins; a null, zero or negative
                                    // one falls back to the type's size from the data-type row,
                                    // e.g. precision 0 with a type size of 10 stores 10.
                                    if (!DBNull.Value.Equals(sourceRow[OleDbConst.DB2_COLUMN_DATETIME_PRECISION]) &&
                                        ((long)sourceRow[OleDbConst.DB2_COLUMN_DATETIME_PRECISION]) > 0)
                                        destRow["DATE_TIME_PRECISION"] = (long)sourceRow[OleDbConst.DB2_COLUMN_DATETIME_PRECISION];
                                    else
                                        destRow["DATE_TIME_PRECISION"] = (long)dtRow[OleDbConst.DB2_DATA_TYPE_SIZE];
                                }
                                break;                            
                            case ElrinexSimpleTypes.CCBoolean:
                                // Booleans always get precision 1.
                                destRow["NUMERIC_PRECISION"] = 1;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Type code 131 is looked up as 14; every other code is looked up as given. The one-entry
        /// map is rebuilt on each call.
        /// </summary>
        private DataRow Db2GetDataTypeRecord(int sqlType, long flags)
        {
            Dictionary<int, int> typesByFlags = new Dictionary<int, int>();
            typesByFlags.Add(131, 14);
            if (typesByFlags.ContainsKey(sqlType))
            {
                return GetDataTypeRecord(typesByFlags[sqlType], flags);
            }
            else
            {
                return GetDataTypeRecord(sqlType, flags);
            }
        }

        /// <summary>
        /// Looks up a type code in DataTypes through its DefaultView, and codes above
        /// short.MaxValue give null. If the first filter matches more than one row, a second filter
        /// adds the fixed-length and long flags as True/False text. The first remaining row is
        /// returned, or null when none remains or filtering throws.
        /// </summary>
        private DataRow GetDataTypeRecord(int sqlType, long flags)
        {
            if (short.MaxValue < sqlType) return null;
            
            DataRow dtRow = null;

            try
            {
                // Setting RowFilter changes shared state on DataTypes.DefaultView, and the last
                // filter stays in place after the method returns.
                DataTypes.DefaultView.RowFilter = string.Format(OleDbConst.DB2_COLUMN_TYPE_FILTER1, sqlType.ToString());

                if (DataTypes.DefaultView.Count > 1)
                {
                    string[] filterParams = new string[] { sqlType.ToString(),
                                                    DbColumnFlags.IsFixedLength(flags).ToString(),
                                                    DbColumnFlags.IsLong(flags).ToString()};

                    DataTypes.DefaultView.RowFilter = string.Format(OleDbConst.DB2_COLUMN_TYPE_FILTER2, filterParams);
                }

                if (DataTypes.DefaultView.Count > 0)
                {
                    dtRow = DataTypes.DefaultView[0].Row;
                }
            }
            catch
            {
                dtRow = null;
            }

            return dtRow;
        }        
    }
}
