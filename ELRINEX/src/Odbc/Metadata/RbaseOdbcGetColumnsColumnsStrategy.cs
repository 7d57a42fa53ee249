/*
 * Reads column metadata for one catalog, schema and table through the ODBC provider's schema
 * collections and converts it to the shared column table layout. GetColumns fetches the raw column
 * rows and the data type table, and ParseColumns joins them by type name. Each column's ODBC
 * provider type then decides its OLE DB type, its simple type, and which size and precision fields
 * are copied. Rows lacking a table or column name are skipped, a row whose type cannot be resolved
 * keeps only its names and position, and a row that fails to convert is logged and left out. The
 * provider context must be open, otherwise no table is returned at all.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    // http://msdn2.microsoft.com/en-us/library/ms711683.aspx
    internal class RbaseOdbcGetColumnsColumnsStrategy :
        IOdbcGetColumnsStrategy
    {
        private OdbcConnection connection;
        private OdbcElrinexProvider context;
        private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;

        #region IOdbcGetColumnsStrategy Members

        public OdbcConnection Connection
        {
            set { this.connection = value; }
            get { return this.connection; }
        }

        public OdbcElrinexProvider Context
        {
            set { this.context = value; }
            get { return this.context; }
        }

        public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
        {
            set { this.convertDataTypesStrategy = value; }
            get { return this.convertDataTypesStrategy; }
        }
        #endregion


        public DataTableEx GetColumns(string catalog, string schema, string table)
        {
            if (context == null)
            {
                return null;
            }
            // Without an open context the result is null rather than an empty table, so callers
            // must check for null.
            if (context.State != ConnectionState.Open)
            {
                return null;
            }

            // The restrictions are given in the order catalog, schema, table, and a null entry
            // leaves that part unrestricted.
            DataTable src = context.GetSchema(OdbcColumnsNames.RB_COLUMNS_COLLECTION, new string[] { catalog, schema, table });
            DataTableEx dest = DataTablesTemplates.CreateColumns();
            // The data type table is loaded once per call and then scanned for every column by
            // GetDataTypeRecord.
            DataTableEx dataTypes = context.GetDataTypes();

            ParseColumns(dataTypes, src, dest);

            return dest;
        }

        private void ParseColumns(DataTableEx dataTypes, DataTable sourceTable, DataTableEx destTable)
        {
            if (sourceTable == null)
            {
                return;
            }
            if (destTable == null)
            {
                return;
            }

            // All ten source columns must exist. If any one is missing, the result stays empty
            // rather than being partly filled.
            bool loadRecord =
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_TABLE_NAME) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NAME) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_ORDINAL_POSITION) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_CHAR_MAX_LENGTH) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NUM_PRECISION) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NUM_SCALE) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_CHAR_OCTET_LEN) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_IS_NULLABLE) &&
                    sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NUM_PREC_RADIX);

            if (!loadRecord)
            {
                return;
            }

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Rows without a table or column name are skipped without logging.
                bool correctRow =
                    !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_TABLE_NAME]) &&
                    !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_NAME]);
                if (correctRow)
                {
                    // Any exception while converting a row, such as a value of an unexpected type
                    // in a cast, drops only that row and is logged; later rows still load.
                    try
                    {
                        DataRowEx destrow = destTable.NewRow();

                        destrow["TABLE_NAME"] = sourceRow[OdbcColumnsNames.RB_COLUMN_TABLE_NAME];
                        destrow["COLUMN_NAME"] = sourceRow[OdbcColumnsNames.RB_COLUMN_NAME];
                        // Each optional source value is copied only when it is not DBNull, so a
                        // missing value leaves the destination cell at its default.
                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_ORDINAL_POSITION]))
                        {
                            destrow["ORDINAL_POSITION"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.RB_COLUMN_ORDINAL_POSITION]);
                        }

                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME]))
                        {
                            DataRowEx dataTypeRow = GetDataTypeRecord(dataTypes, (string)sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME]);
                            // When the type name is missing, or not found in the data type table,
                            // the row is still added, with only its names and ordinal position.
                            if (dataTypeRow != null)
                            {
                                int odbcProviderDbType;
                                // The provider type from the type record takes precedence; the
                                // name-based fallback below applies only when the record has none.
                                if (!DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.RB_DBTYPE_PROVIDER_DB_TYPE]))
                                {
                                    odbcProviderDbType = Convert.ToInt32(dataTypeRow[OdbcColumnsNames.RB_DBTYPE_PROVIDER_DB_TYPE]);
                                }
                                else
                                {
                                    if (object.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME], "CURRENCY"))
                                    {
                                        odbcProviderDbType = (int)OdbcType.Decimal;
                                    }
                                    else if (object.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME], "DATE"))
                                    {
                                        odbcProviderDbType = (int)OdbcType.Date;
                                    }
                                    else if (object.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME], "TIME"))
                                    {
                                        odbcProviderDbType = (int)OdbcType.Time;
                                    }
                                    else
                                    {
                                        // Any other type name without a provider type is treated
                                        // as binary, which later maps to DBTYPE_BYTES and the
                                        // CCMemo simple type.
                                        odbcProviderDbType = (int)OdbcType.Binary;
                                    }
                                }

                                // Example: a CURRENCY column whose type record has no provider
                                // type gets Decimal. That gives DATA_TYPE DBTYPE_DECIMAL and
                                // CCS_TYPE CCFloat, after which its precision and scale are copied
                                // below.
                                destrow["DATA_TYPE"] = ToOleDbTypes(odbcProviderDbType);
                                // IS_LONG counts only when it is present and true. It then forces
                                // CCMemo whatever the provider type, while DATA_TYPE still follows
                                // the provider type; for example, a long VarChar type gets
                                // DBTYPE_STR but CCMemo.
                                destrow["CCS_TYPE"] = (ElrinexSimpleTypes)this.ToSimpleType(
                                                                        odbcProviderDbType,
                                                                        !DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.RB_DBTYPE_IS_LONG]) && ((bool)dataTypeRow[OdbcColumnsNames.RB_DBTYPE_IS_LONG]));

                                if (!DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.RB_DBTYPE_NATIVE_TYPE]))
                                {
                                    // The type record holds the native type as a type name, which
                                    // Type.GetType resolves; a name that does not resolve gives
                                    // null. The name-based defaults below apply only when the
                                    // record has no name.
                                    destrow["NATIVE_TYPE"] = Type.GetType((string)dataTypeRow[OdbcColumnsNames.RB_DBTYPE_NATIVE_TYPE]);
                                }
                                else
                                {
                                    if (object.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME], "CURRENCY"))
                                    {
                                        destrow["NATIVE_TYPE"] = typeof(decimal);
                                    }
                                    else if (object.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME], "DATE"))
                                    {
                                        destrow["NATIVE_TYPE"] = typeof(DateTime);
                                    }
                                    else if (object.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME], "TIME"))
                                    {
                                        destrow["NATIVE_TYPE"] = typeof(DateTime);
                                    }
                                    else
                                    {
                                        destrow["NATIVE_TYPE"] = typeof(object);
                                    }
                                }

                                // The size fields copied depend on the simple type just stored; a
                                // simple type without a case here gets no size fields.
                                switch ((ElrinexSimpleTypes)destrow["CCS_TYPE"])
                                {
                                    case ElrinexSimpleTypes.CCFloat:
                                    case ElrinexSimpleTypes.CCSingle:
                                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]))
                                        {
                                            // NUMERIC_PRECISION is taken from the precision
                                            // column, not from the radix column.
                                            destrow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]);
                                        }
                                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_SCALE]))
                                        {
                                            destrow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_SCALE]);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCInteger:
                                        // Integers keep only their precision; scale is copied just
                                        // for the floating and decimal group above.
                                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]))
                                        {
                                            destrow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCText:
                                    case ElrinexSimpleTypes.CCMemo:
                                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_CHAR_MAX_LENGTH]))
                                        {
                                            // Text and memo columns take both the character length
                                            // and the byte length, each as a 64-bit value.
                                            destrow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.RB_COLUMN_CHAR_MAX_LENGTH]);
                                        }
                                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_CHAR_OCTET_LEN]))
                                        {
                                            destrow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.RB_COLUMN_CHAR_OCTET_LEN]);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCBoolean:
                                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]))
                                        {
                                            // For CCBoolean the source precision is only tested
                                            // for presence; the stored precision is always 1.
                                            destrow["NUMERIC_PRECISION"] = 1;
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCDateTime:
                                    case ElrinexSimpleTypes.CCDate:
                                    case ElrinexSimpleTypes.CCTime:
                                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]))
                                        {
                                            // Date and time types take their precision from the
                                            // numeric precision column and store it as
                                            // DATE_TIME_PRECISION.
                                            destrow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]);
                                        }
                                        break;
                                    default:
                                        break;
                                }

                                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.RB_COLUMN_IS_NULLABLE]))
                                {
                                    // Nullability is true only when the text equals the true
                                    // marker exactly; any other text gives false.
                                    destrow["IS_NULLABLE"] = ParseBool((string)sourceRow[OdbcColumnsNames.RB_COLUMN_IS_NULLABLE]);
                                }
                            }
                        }
                        // The row is added last, so a failure anywhere above leaves it out of the
                        // table.
                        destTable.Rows.Add(destrow);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteError(0, ex);
                    }
                }
            }
        }

        private bool ParseBool(string p)
        {
            // The static string.Equals performs an ordinal, case-sensitive comparison.
            return string.Equals(OdbcColumnsNames.RB_STRING_TRUE, p);
        }

        private DataRowEx GetDataTypeRecord(DataTableEx dataTypes, string p)
        {
            if (string.IsNullOrEmpty(p))
            {
                return null;
            }

            if (dataTypes == null)
            {
                return null;
            }

            // A linear scan that returns the first record whose type name equals the given name
            // exactly; any later record with the same name is never reached.
            foreach (DataRowEx dataTypesRow in dataTypes.Rows)
            {
                if (object.Equals(dataTypesRow[OdbcColumnsNames.RB_DBTYPE_TYPE_NAME], p))
                {
                    return dataTypesRow;
                }
            }

            return null;
        }



        private DBTYPEENUM ToOleDbTypes(int odbcProviderDbType)
        {
            // National character types map to DBTYPE_BSTR and the other character types to
            // DBTYPE_STR. All binary kinds map to DBTYPE_BYTES, and DateTime, SmallDateTime and
            // Timestamp map to DBTYPE_DBTIMESTAMP.
            switch ((OdbcType)odbcProviderDbType)
            {
                case OdbcType.BigInt:
                    return DBTYPEENUM.DBTYPE_I8;
                case OdbcType.Binary:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.Bit:
                    return DBTYPEENUM.DBTYPE_BOOL;
                case OdbcType.Char:
                    return DBTYPEENUM.DBTYPE_STR;
                case OdbcType.Date:
                    return DBTYPEENUM.DBTYPE_DBDATE;
                case OdbcType.DateTime:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.Decimal:
                    return DBTYPEENUM.DBTYPE_DECIMAL;
                case OdbcType.Double      :
                    return DBTYPEENUM.DBTYPE_R8;
                case OdbcType.Image:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.Int:
                    return DBTYPEENUM.DBTYPE_I4;
                case OdbcType.NChar:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case OdbcType.NText:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case OdbcType.Numeric:
                    return DBTYPEENUM.DBTYPE_NUMERIC;
                case OdbcType.NVarChar:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case OdbcType.Real:
                    return DBTYPEENUM.DBTYPE_R4;
                case OdbcType.SmallDateTime:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.SmallInt:
                    return DBTYPEENUM.DBTYPE_I2;
                case OdbcType.Text            :
                    return DBTYPEENUM.DBTYPE_STR;
                case OdbcType.Time:
                    return DBTYPEENUM.DBTYPE_DBTIME;
                case OdbcType.Timestamp       :
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.TinyInt:
                    return DBTYPEENUM.DBTYPE_I1;
                case OdbcType.UniqueIdentifier        :
                    return DBTYPEENUM.DBTYPE_GUID;
                case OdbcType.VarBinary       :
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.VarChar:
                    return DBTYPEENUM.DBTYPE_STR;
                default:
                    break;
            }

            // A value that matches none of the cases above falls back to DBTYPE_VARIANT.
            return DBTYPEENUM.DBTYPE_VARIANT;
        }

        /// <summary>
        /// Converts Data Provider Data Type to ELRINEX Simple data type.
        /// </summary>
        protected virtual ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong)
        {
            // A long type is checked before the provider type, so it becomes a memo whatever its
            // provider type. The method is virtual, and the CCS_TYPE switch in ParseColumns
            // follows whatever a derived strategy returns.
            if (isLong)
            {
                return ElrinexSimpleTypes.CCMemo;
            }

            // Timestamp maps to CCTime and UniqueIdentifier to CCText; any value not listed
            // becomes CCMemo.
            switch ((OdbcType)providerType)
            {
                case OdbcType.BigInt:
                case OdbcType.Int:
                case OdbcType.SmallInt:
                case OdbcType.TinyInt:
                    return ElrinexSimpleTypes.CCInteger;
                case OdbcType.Binary:
                case OdbcType.Image:
                case OdbcType.VarBinary:
                    return ElrinexSimpleTypes.CCMemo;
                case OdbcType.Bit:
                    return ElrinexSimpleTypes.CCBoolean;
                case OdbcType.Char:
                case OdbcType.NChar:
                case OdbcType.NText:
                case OdbcType.NVarChar:
                case OdbcType.UniqueIdentifier:
                case OdbcType.Text:
                case OdbcType.VarChar:
                    return ElrinexSimpleTypes.CCText;
                case OdbcType.Date:
                    return ElrinexSimpleTypes.CCDate;
                case OdbcType.DateTime:
                case OdbcType.SmallDateTime:
                    return ElrinexSimpleTypes.CCDateTime;
                case OdbcType.Numeric:
                case OdbcType.Double:
                case OdbcType.Real:
                case OdbcType.Decimal:
                    return ElrinexSimpleTypes.CCFloat;
                case OdbcType.Timestamp:
                case OdbcType.Time:
                    return ElrinexSimpleTypes.CCTime;
                default:
                    return ElrinexSimpleTypes.CCMemo;
            }
        }
    }
}
