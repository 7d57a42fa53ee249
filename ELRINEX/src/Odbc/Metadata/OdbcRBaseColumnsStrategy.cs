/*
 * Builds the ELRINEX column schema for ODBC sources by reading the driver's R-BASED columns
 * collection through the provider and translating each row into the shared columns template.
 * GetColumns fetches the raw collection for the catalog, schema and table restrictions and hands
 * it to ParseColumns, which checks that every expected source column is present and then copies
 * names and ordinal positions. For each column it looks up the driver's data type record by name
 * in the type table given to the constructor, derives an OdbcType code from it, and maps that code
 * to an OLE DB type and to an ELRINEX simple type. The simple type then decides which size,
 * precision and date-time fields are copied.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Data.Odbc;
using System.Data;
using ELRINEX.Odbc;

namespace ELRINEX.Odbc.Metadata {
    /// <summary>
    /// Предоставлет функциональности по получению информации 
    /// о столбцах для баз данных не-SQL нотации и R-BASED драйверов.
    /// </summary>
    /// <remarks>
    /// В будущем: ColumnsSchemeRBStrategy
    /// </remarks>
    internal class OdbcRBaseColumnsStrategy : ColumnStrategy {

        /// <summary>
        /// Driver type table searched by GetDataTypeRecord; its rows are read for the type-name,
        /// provider-type, long-flag and native-type columns used in ParseColumns. When it is null,
        /// columns are still listed but get no type, size or nullability data.
        /// </summary>
        private DataTable dataTypes;

        /// <summary>
        /// Source of the open-state check and of the schema call in GetColumns; the connection
        /// passed alongside goes only to the base class.
        /// </summary>
        private OdbcElrinexProvider provider;

        /// <summary>
        /// No argument is checked here: a null provider only shows up later as a null result from
        /// GetColumns, and a null dataTypes leaves every column untyped.
        /// </summary>
        public OdbcRBaseColumnsStrategy(OdbcElrinexProvider provider, OdbcConnection connection, DataTable dataTypes)
            : base(connection) {
            this.dataTypes = dataTypes;
            this.provider = provider;
        }

        /// <summary>
        /// Получить столбцы
        /// </summary>
        /// <param name="catalog">каталог</param>
        /// <param name="schema">схема</param>
        /// <param name="table">Таблица</param>
        /// <returns>Столбцы</returns>
        public override DataTableEx GetColumns(string catalog, string schema, string table) {
            // Null, not an empty table, is returned when there is no provider or it is not open,
            // so this case differs from a table that simply has no columns.
            if (provider == null) {
                return null;
            }
            if (provider.State != ConnectionState.Open) {
                return null;
            }
            // Catalog, schema and table are passed as the first three restrictions, in that order.
            DataTable sourceTable = provider.GetSchema(OdbcColumnsNames.RB_COLUMNS_COLLECTION,
                new string[] { catalog, schema, table }
            );
            // The template is returned even when parsing adds nothing, so a missing or unexpected
            // source table yields an empty columns table.
            DataTableEx destTable = DataTablesTemplates.CreateColumns();
            ParseColumns(sourceTable, destTable);
            return destTable;
        }

        /// <summary>
        /// Fills destTable row by row; an exception while filling one row drops that row and moves
        /// on to the next.
        /// </summary>
        private void ParseColumns(DataTable sourceTable, DataTableEx destTable) {
            if (sourceTable == null) {
                return;
            }
            if (destTable == null) {
                return;
            }
            // All ten source columns must exist; if even one is missing, nothing at all is copied.
            bool correctSchemaDetected = (sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_TABLE_NAME)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NAME)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_ORDINAL_POSITION)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_CHAR_MAX_LENGTH)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NUM_PRECISION)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NUM_SCALE)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_CHAR_OCTET_LEN)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_IS_NULLABLE)
                && sourceTable.Columns.Contains(OdbcColumnsNames.RB_COLUMN_NUM_PREC_RADIX));

            if (!correctSchemaDetected) {
                return;
            }
            foreach (DataRow r in sourceTable.Rows) {
                // Rows with no table name or no column name are skipped entirely.
                bool isTableColumn = (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_TABLE_NAME])
                                && !DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_NAME]));
                if (isTableColumn) {
                    try {
                        DataRowEx newRow = destTable.NewRow();
                        newRow["TABLE_NAME"] = r[OdbcColumnsNames.RB_COLUMN_TABLE_NAME];
                        newRow["COLUMN_NAME"] = r[OdbcColumnsNames.RB_COLUMN_NAME];
                        // Ordinal positions are widened to Int64; a null position leaves the field
                        // unset.
                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_ORDINAL_POSITION])) {
                            newRow["ORDINAL_POSITION"]
                                = Convert.ToInt64(r[OdbcColumnsNames.RB_COLUMN_ORDINAL_POSITION]);
                        }
                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME])) {
                            // The direct cast means a non-string type name throws and the catch
                            // below drops the whole row. When no type record matches, the row is
                            // still added with only its table name, column name and ordinal
                            // position.
                            DataRow typeRecord = GetDataTypeRecord((string)r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME]);
                            if (typeRecord != null) {
                                int odbcProviderDbType;
                                // The type code comes from the record's provider type when
                                // present; otherwise three names are recognised by exact,
                                // case-sensitive match and anything else falls back to Binary. For
                                // example, a DATE column whose record has no provider type gets
                                // OdbcType.Date, which becomes DBTYPE_DBDATE and CCDate, with
                                // DateTime as native type.
                                if (!DBNull.Value.Equals(
                                                typeRecord[OdbcColumnsNames.RB_DBTYPE_PROVIDER_DB_TYPE])) {
                                    odbcProviderDbType = Convert.ToInt32(
                                        typeRecord[OdbcColumnsNames.RB_DBTYPE_PROVIDER_DB_TYPE]);
                                } else if (Object.Equals(r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME],
                                                                                        "CURRENCY")) {
                                    odbcProviderDbType = (int)OdbcType.Decimal;
                                } else if (Object.Equals(r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME],
                                                                                        "DATE")) {
                                    odbcProviderDbType = (int)OdbcType.Date;
                                } else if (Object.Equals(r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME],
                                                                                        "TIME")) {
                                    odbcProviderDbType = (int)OdbcType.Time;
                                } else {
                                    odbcProviderDbType = (int)OdbcType.Binary;
                                }
                                newRow["DATA_TYPE"] = ToOleDbTypes(odbcProviderDbType);
                                // A record flagged as long makes the simple type CCMemo whatever
                                // its code, while DATA_TYPE above still follows the code; a null
                                // flag counts as not long.
                                newRow["CCS_TYPE"] = ToSimpleType(odbcProviderDbType, 
                                    !DBNull.Value.Equals(typeRecord[OdbcColumnsNames.RB_DBTYPE_IS_LONG])
                                    && (bool)typeRecord[OdbcColumnsNames.RB_DBTYPE_IS_LONG]);
                                if (!DBNull.Value.Equals(
                                                typeRecord[OdbcColumnsNames.RB_DBTYPE_NATIVE_TYPE])) {
                                    // The native type name is resolved with Type.GetType; without
                                    // one, the same three names used for the type code pick
                                    // decimal or DateTime, and all others get Object.
                                    newRow["NATIVE_TYPE"] = Type.GetType((string)
                                                    typeRecord[OdbcColumnsNames.RB_DBTYPE_NATIVE_TYPE]);
                                } else if (Object.Equals(r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME],
                                                        "CURRENCY")) {
                                    newRow["NATIVE_TYPE"] = typeof(decimal);
                                } else if (Object.Equals(r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME],
                                                        "DATE")) {
                                    newRow["NATIVE_TYPE"] = typeof(DateTime);
                                } else if (Object.Equals(r[OdbcColumnsNames.RB_COLUMN_DATA_TYPE_NAME],
                                                        "TIME")) {
                                    newRow["NATIVE_TYPE"] = typeof(DateTime);
                                } else {
                                    newRow["NATIVE_TYPE"] = typeof(Object);
                                }
                                // The simple type decides which size fields apply: floating types
                                // copy precision and scale, integers only precision, text and memo
                                // the character and octet lengths, and date and time types store
                                // precision as DATE_TIME_PRECISION. Simple types not listed get no
                                // size fields.
                                switch ((ElrinexSimpleTypes)newRow["CCS_TYPE"]) {
                                    case ElrinexSimpleTypes.CCFloat:
                                    case ElrinexSimpleTypes.CCSingle:
                                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION])) {
                                            newRow["NUMERIC_PRECISION"]
                                                        = Convert.ToInt32(r[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]);
                                        }
                                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_NUM_SCALE])) {
                                            newRow["NUMERIC_SCALE"]
                                                        = Convert.ToInt32(r[OdbcColumnsNames.RB_COLUMN_NUM_SCALE]);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCInteger:
                                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION])) {
                                            newRow["NUMERIC_PRECISION"]
                                                        = Convert.ToInt32(r[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCText:
                                    case ElrinexSimpleTypes.CCMemo:
                                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_CHAR_MAX_LENGTH])) {
                                            newRow["MAX_LENGTH"]
                                                        = Convert.ToInt64(r[OdbcColumnsNames.RB_COLUMN_CHAR_MAX_LENGTH]);
                                        }
                                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_CHAR_OCTET_LEN])) {
                                            newRow["OCTET_LENGTH"]
                                                        = Convert.ToInt64(r[OdbcColumnsNames.RB_COLUMN_CHAR_OCTET_LEN]);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCBoolean:
                                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION])) {
                                            // For booleans the source value is not copied: any
                                            // non-null precision is stored as 1.
                                            newRow["NUMERIC_PRECISION"] = 1;
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCDateTime:
                                    case ElrinexSimpleTypes.CCDate:
                                    case ElrinexSimpleTypes.CCTime:
                                        if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION])) {
                                            newRow["DATE_TIME_PRECISION"]
                                                = Convert.ToInt64(r[OdbcColumnsNames.RB_COLUMN_NUM_PRECISION]);
                                        }
                                        break;
                                }
                                // Nullability is set only for typed columns; the text counts as
                                // true only when it equals the driver's true string exactly, so
                                // any other non-null text gives false.
                                if (!DBNull.Value.Equals(r[OdbcColumnsNames.RB_COLUMN_IS_NULLABLE])) {
                                    newRow["IS_NULLABLE"] = ParseBool((string)r[OdbcColumnsNames.RB_COLUMN_IS_NULLABLE]);
                                }
                            }
                        }
                        // Adding is the last step inside the try, so a row that failed earlier is
                        // never added half-filled.
                        destTable.Rows.Add(newRow);
                    } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive, culture-independent comparison with the driver's true string.
        /// </summary>
        private bool ParseBool(string p) {
            return String.Equals(OdbcColumnsNames.RB_STRING_TRUE, p);
        }

        /// <summary>
        /// Linear search by exact type name; with duplicate names the first row wins, and an empty
        /// name or a missing type table gives null.
        /// </summary>
        private DataRow GetDataTypeRecord(string p) {
            if (String.IsNullOrEmpty(p)) {
                return null;
            }
            if (this.dataTypes == null) {
                return null;
            }
            foreach (DataRow r in this.dataTypes.Rows) {
                if (Object.Equals(r[OdbcColumnsNames.RB_DBTYPE_TYPE_NAME], p)) {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Unknown codes fall to DBTYPE_VARIANT. Several ODBC codes share one OLE DB type: Binary,
        /// Image and VarBinary give DBTYPE_BYTES, the three Unicode character types give
        /// DBTYPE_BSTR, and DateTime, SmallDateTime and Timestamp give DBTYPE_DBTIMESTAMP.
        /// </summary>
        private DBTYPEENUM ToOleDbTypes(int odbcProviderDbType) {
            switch ((OdbcType)odbcProviderDbType) {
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
                case OdbcType.Double:
                    return DBTYPEENUM.DBTYPE_R8;
                case OdbcType.Image:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.Int:
                    return DBTYPEENUM.DBTYPE_I4;
                case OdbcType.NChar:
                case OdbcType.NText:
                case OdbcType.NVarChar:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case OdbcType.Numeric:
                    return DBTYPEENUM.DBTYPE_NUMERIC;
                case OdbcType.Real:
                    return DBTYPEENUM.DBTYPE_R4;
                case OdbcType.SmallDateTime:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.SmallInt:
                    return DBTYPEENUM.DBTYPE_I2;
                case OdbcType.Text:
                    return DBTYPEENUM.DBTYPE_STR;
                case OdbcType.Time:
                    return DBTYPEENUM.DBTYPE_DBTIME;
                case OdbcType.Timestamp:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.TinyInt:
                    return DBTYPEENUM.DBTYPE_I1;
                case OdbcType.UniqueIdentifier:
                    return DBTYPEENUM.DBTYPE_GUID;
                case OdbcType.VarBinary:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.VarChar:
                    return DBTYPEENUM.DBTYPE_STR;
                default:
                    return DBTYPEENUM.DBTYPE_VARIANT;
            }
        }

        /// <summary>
        /// Virtual, so a derived strategy can remap codes. The long flag is checked first, so a
        /// long VarChar returns CCMemo, not CCText. Unrecognised codes also return CCMemo, and
        /// Timestamp is grouped with Time as CCTime.
        /// </summary>
        protected virtual ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong) {
            if (isLong) {
                return ElrinexSimpleTypes.CCMemo;
            }
            switch (providerType) {
                case (int)OdbcType.BigInt:
                case (int)OdbcType.Int:
                case (int)OdbcType.SmallInt:
                case (int)OdbcType.TinyInt:
                    return ElrinexSimpleTypes.CCInteger;
                case (int)OdbcType.Binary:
                case (int)OdbcType.Image:
                case (int)OdbcType.VarBinary:
                    return ElrinexSimpleTypes.CCMemo;
                case (int)OdbcType.Bit:
                    return ElrinexSimpleTypes.CCBoolean;
                case (int)OdbcType.Char:
                case (int)OdbcType.NChar:
                case (int)OdbcType.NText:
                case (int)OdbcType.NVarChar:
                case (int)OdbcType.UniqueIdentifier:
                case (int)OdbcType.Text:
                case (int)OdbcType.VarChar:
                    return ElrinexSimpleTypes.CCText;
                case (int)OdbcType.Date:
                    return ElrinexSimpleTypes.CCDate;
                case (int)OdbcType.DateTime:
                case (int)OdbcType.SmallDateTime:
                    return ElrinexSimpleTypes.CCDateTime;
                case (int)OdbcType.Numeric:
                case (int)OdbcType.Double:
                case (int)OdbcType.Real:
                case (int)OdbcType.Decimal:
                    return ElrinexSimpleTypes.CCFloat;
                case (int)OdbcType.Timestamp:
                case (int)OdbcType.Time:
                    return ElrinexSimpleTypes.CCTime;
                default:
                    return ElrinexSimpleTypes.CCMemo;
            }
        }
    }
}
