/*
 * Fills a destination column-metadata row from an Access ODBC column record. It reuses the
 * inherited OLE DB type mapping but has its own lookup and its own simple-type mapping.
 * FillDataType first finds the matching data-types row by SQL type code, using the type name only
 * when several rows share that code. From that row it writes DATA_TYPE, CCS_TYPE and NATIVE_TYPE,
 * and from the column record it copies size, precision, scale and nullability. Unlike the base, it
 * checks that optional source columns exist before reading them, and it does not require Context
 * to be set.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;

namespace ELRINEX.Odbc.Metadata
{
    internal class AccessOdbcConvertDataTypesStrategy : AnsiOdbcConvertDataTypesStrategy
    {
        /// <summary>
        /// These private constants repeat the names and values of the base's protected ones and
        /// hide them within this class.
        /// </summary>
        private const string DT_TYPE_NAME = "TypeName";
        private const string DataTypeProvider = "ProviderDbType";
        private const string DT_IS_LONG = "IsLong";
        private const string DT_NATIVE_TYPE = "DataType";
        private const string DT_DATA_TYPE = "SQLType";
        private const string DT_IS_NULLABLE = "IS_NULLABLE";

        private const string DC_TYPE_NAME = "TYPE_NAME";
        private const string DC_COLUMN_SIZE = "COLUMN_SIZE";
        private const string DC_CHAR_OCTET_LENGTH = "CHAR_OCTET_LENGTH";
        private const string DC_NUMERIC_SCALE = "DECIMAL_DIGITS";
        private const string DC_DATA_TYPE = "DATA_TYPE";

        /// <summary>
        /// Null rows return silently, a null table throws ArgumentNullException, and a destRow
        /// without a DATA_TYPE column throws ArgumentException. When no data-types row matches,
        /// destRow is left untouched, IS_NULLABLE included.
        /// </summary>
        public override void FillDataType(DataTableEx dataTypes, DataRow sourceRow, DataRowEx destRow)
        {
            if (sourceRow == null || destRow == null) return;
            if (dataTypes == null) throw new ArgumentNullException("dataTypes");
            if (!TestDestRow(destRow)) throw new ArgumentException();

            DataRowEx xdataType = FindDataTypeRow(dataTypes, sourceRow);

            if (xdataType != null)
            {
                // A null ProviderDbType skips every type-derived column, but IS_NULLABLE is still
                // copied further down.
                if (!DBNull.Value.Equals(xdataType[DataTypeProvider]))
                {
                    int odbcProviderType = Convert.ToInt32(xdataType[DataTypeProvider]);
                    destRow[DC_DATA_TYPE] = ToOleDbTypes(odbcProviderType);
                    // Without a non-null IsLong, CCS_TYPE and the size, precision and scale
                    // columns all stay unset. A true IsLong forces CCMemo whatever the provider
                    // type.
                    if (!DBNull.Value.Equals(xdataType[DT_IS_LONG]))
                    {
                        destRow["CCS_TYPE"] = ToSimpleType(odbcProviderType, Convert.ToBoolean(xdataType[DT_IS_LONG]));
                        // now set the appropiate max length, precision and scale values
                        // too. The information is in sourceRow.
                        switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                        {
                            case ElrinexSimpleTypes.CCText:
                            case ElrinexSimpleTypes.CCMemo:
                                // Each length is copied only when its column exists and holds a
                                // value. So COLUMN_SIZE 255 with no CHAR_OCTET_LENGTH column sets
                                // MAX_LENGTH to 255 and leaves OCTET_LENGTH unset.
                                if (sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) &&
                                    !DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                    destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[DC_COLUMN_SIZE]);
                                if (sourceRow.Table.Columns.Contains(DC_CHAR_OCTET_LENGTH) &&
                                    !DBNull.Value.Equals(sourceRow[DC_CHAR_OCTET_LENGTH]))
                                    destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[DC_CHAR_OCTET_LENGTH]);
                                break;
                            case ElrinexSimpleTypes.CCInteger:
                            case ElrinexSimpleTypes.CCFloat:
                            case ElrinexSimpleTypes.CCBoolean:
                            case ElrinexSimpleTypes.CCSingle:
                                if (sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) && // ColumnSize
                                    !DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                    destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                                // DECIMAL_DIGITS must exist in the source table and, when not
                                // null, hold a boxed Int16 for the cast. A scale of 0 is not
                                // written, so 2 gives NUMERIC_SCALE 2 while 0 leaves it unset.
                                if (!DBNull.Value.Equals(sourceRow[DC_NUMERIC_SCALE]) && (Int16)sourceRow[DC_NUMERIC_SCALE] != 0)
                                    destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[DC_NUMERIC_SCALE]);
                                break;
                            case ElrinexSimpleTypes.CCDateTime:
                            case ElrinexSimpleTypes.CCDate:
                            case ElrinexSimpleTypes.CCTime:
                                if (sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) && // ColumnSize
                                    !DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                    destRow["DATE_TIME_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                                break;
                        } // end of select case
                    }

                    // Type.GetType returns null for a name it cannot resolve, so NATIVE_TYPE can
                    // receive null.
                    if (!DBNull.Value.Equals(xdataType[DT_NATIVE_TYPE]))
                        destRow["NATIVE_TYPE"] = Type.GetType((string)xdataType[DT_NATIVE_TYPE]);
                }

                // ParseBool is true only for the exact string YES. The source value must be a
                // string when not null.
                if (!DBNull.Value.Equals(sourceRow[DT_IS_NULLABLE]))
                    destRow["IS_NULLABLE"] = ParseBool((string)sourceRow[DT_IS_NULLABLE]);
            }
        }

        /// <summary>
        /// Only DATA_TYPE is checked, because it is the first column written. The other destination
        /// columns are not checked here.
        /// </summary>
        private bool TestDestRow(DataRowEx destRow)
        {
            return destRow != null &&
                destRow.Table.Columns.Contains("DATA_TYPE");
        }

        /// <summary>
        /// The DataTypes Table of Access has a composite key <c>(TYPE_NAME, SQLType)</c> because
        /// of it, we select all the records that match the SQLType and then filter the result by
        /// the passed in TYPE_NAME
        /// </summary>
        private DataRowEx FindDataTypeRow(DataTableEx dataTypes, DataRow columnRecord)
        {
            // The code to extract a DataType from the schema with the help of a DataColumn
            if (columnRecord == null) return null;
            // A record without a TYPE_NAME column or value yields null before any scan, so
            // FillDataType then writes nothing.
            if (!columnRecord.Table.Columns.Contains(DC_TYPE_NAME)) return null;
            if (DBNull.Value.Equals(columnRecord[DC_TYPE_NAME])) return null;

            // The scan is based in first locating types with the same SQLDataType than
            // the column datatype passed in. Once candidates types are gathered, they are
            // compared by their TypeName.
            List<DataRowEx> possibleMatches = new List<DataRowEx>();

            // Both SQLType and DATA_TYPE are unboxed as Int16, so every data-types row and the
            // column record must store these codes as Int16.
            foreach (DataRowEx dtype in dataTypes.Rows)
                if ((Int16)dtype[DT_DATA_TYPE] == (Int16)columnRecord[DC_DATA_TYPE])
                    possibleMatches.Add(dtype);

            // With several candidates, the first whose TypeName equals TYPE_NAME wins, and no name
            // match gives null. A single candidate is returned without comparing names. For
            // example, rows A and B sharing code 12 and a column of code 12 named B return row B.
            if (possibleMatches.Count > 1)
            {
                foreach (DataRowEx posMatch in possibleMatches)
                    if (Object.Equals(posMatch[DT_TYPE_NAME], columnRecord[DC_TYPE_NAME]))
                        return posMatch;
            }
            else if (possibleMatches.Count == 1) return possibleMatches[0];
            return null;
        }

        #region TypesHelperMethodsByProvider

        /// <summary>
        /// Differs from the base only in sending Decimal and Real to CCSingle rather than CCFloat.
        /// FillDataType's precision branch treats both alike.
        /// </summary>
        protected override ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong)
        {
            if (isLong)
            {
                return ElrinexSimpleTypes.CCMemo;
            }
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
                case OdbcType.NVarChar:
                case OdbcType.UniqueIdentifier:
                case OdbcType.VarChar:
                case OdbcType.NText:
                case OdbcType.Text:
                    return ElrinexSimpleTypes.CCText;
                case OdbcType.Date:
                    return ElrinexSimpleTypes.CCDate;
                case OdbcType.DateTime:
                case OdbcType.SmallDateTime:
                    return ElrinexSimpleTypes.CCDateTime;
                case OdbcType.Double:
                case OdbcType.Numeric:
                    return ElrinexSimpleTypes.CCFloat;
                case OdbcType.Decimal:
                case OdbcType.Real:
                    return ElrinexSimpleTypes.CCSingle;
                case OdbcType.Time:
                case OdbcType.Timestamp:
                    return ElrinexSimpleTypes.CCTime;
                default:
                    return ElrinexSimpleTypes.CCMemo;
            } // of select case
        }

        #endregion
    }
}
