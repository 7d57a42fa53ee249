/*
 * Converts one ANSI ODBC column-schema record into a destination metadata row by looking up the
 * driver's data-types row with the same type name. FillDataType drives the work. FindDataTypeRow
 * supplies the data-types row, ToOleDbTypes and ToSimpleType turn its ProviderDbType into
 * DATA_TYPE and CCS_TYPE, and the simple type chooses which size fields are copied from the source
 * record. ParseBool then converts IS_NULLABLE. Context must be set before FillDataType runs, and
 * the mapping methods and FillDataType are virtual so driver-specific subclasses can change them.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class AnsiOdbcConvertDataTypesStrategy : IOdbcConvertDataTypesStrategy
    {
        /// <summary>
        /// FillDataType throws InvalidOperationException while this is null.
        /// </summary>
        private OdbcElrinexProvider context;
        public OdbcElrinexProvider Context
        {
            get { return context; }
            set { context = value; }
        }

        // The columns of the data types table
        protected const string DT_TYPE_NAME = "TypeName";
        protected const string DataTypeProvider = "ProviderDbType";
        protected const string DT_IS_LONG = "IsLong";
        protected const string DT_NATIVE_TYPE = "DataType";
        protected const string DT_DATA_TYPE = "SQLType";
        /// <summary>
        /// Despite its DT_ prefix, this name is read from the column record and written to the
        /// destination row; it is not looked up in the data-types table.
        /// </summary>
        protected const string DT_IS_NULLABLE = "IS_NULLABLE";
        protected const string DT_COLUMN_SIZE = "ColumnSize";

        /// <summary>
        /// ParseBool compares against this exactly, case included.
        /// </summary>
        protected const string ODBC_TRUE = "YES";

        // Ansi ODBC Driver standard columns
        protected const string DC_TYPE_NAME = "TYPE_NAME";
        protected const string DC_COLUMN_SIZE = "COLUMN_SIZE";
        protected const string DC_BUFFER_LENGTH = "BUFFER_LENGTH";
        protected const string DC_CHAR_OCTET_LENGTH = "CHAR_OCTET_LENGTH";
        protected const string DC_NUMERIC_SCALE = "DECIMAL_DIGITS";
        protected const string DC_DATA_TYPE = "DATA_TYPE";

        /// <summary>
        /// Converts the Ansi ODBC column info into LDDL column format, filling
        /// the destination row with the metadata found in the data types table.
        /// </summary>
        public virtual void FillDataType(DataTableEx dataTypes, DataRow sourceRow, DataRowEx destRow)
        {
            // Null rows return before the Context check, so no exception arises for them.
            // Otherwise Context must be set and destRow must have a DATA_TYPE column, or
            // InvalidOperationException or ArgumentException is thrown.
            if (sourceRow == null || destRow == null) return;
            if (this.context == null) throw new InvalidOperationException();
            if (!TestDestRow(destRow)) throw new ArgumentException();

            // No match leaves destRow untouched, including IS_NULLABLE.
            DataRowEx xdataType = FindDataTypeRow(dataTypes, sourceRow);

            if (xdataType != null)
            {
                // A null ProviderDbType skips DATA_TYPE, CCS_TYPE, the size fields and
                // NATIVE_TYPE, yet IS_NULLABLE is still copied.
                if (!DBNull.Value.Equals(xdataType[DataTypeProvider]))
                {
                    int odbcProviderType = Convert.ToInt32(xdataType[DataTypeProvider]);
                    destRow[DC_DATA_TYPE] = ToOleDbTypes(odbcProviderType);
                    // A true IsLong sends every provider type to CCMemo. A null IsLong leaves
                    // CCS_TYPE and all size columns unset.
                    if (!DBNull.Value.Equals(xdataType[DT_IS_LONG]))
                    {
                        destRow["CCS_TYPE"] = ToSimpleType(odbcProviderType, Convert.ToBoolean(xdataType[DT_IS_LONG]));
                        // now set the appropiate max length, precision and scale values
                        // too. The information is in sourceRow.
                        switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                        {
                            case ElrinexSimpleTypes.CCText:
                            case ElrinexSimpleTypes.CCMemo:
                                // MAX_LENGTH is always assigned here, possibly DBNull;
                                // GetMaxLength turns negative or oversized sizes into
                                // long.MaxValue. The source record must contain a
                                // CHAR_OCTET_LENGTH column.
                                destRow["MAX_LENGTH"] = GetMaxLength(sourceRow);
                                if (!DBNull.Value.Equals(sourceRow[DC_CHAR_OCTET_LENGTH]))
                                    destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[DC_CHAR_OCTET_LENGTH]);
                                break;
                            case ElrinexSimpleTypes.CCInteger:
                            case ElrinexSimpleTypes.CCFloat:
                            case ElrinexSimpleTypes.CCBoolean:
                            case ElrinexSimpleTypes.CCSingle:
                                // Numeric and boolean columns need a non-null COLUMN_SIZE here.
                                // Scale is written only when non-zero, and DECIMAL_DIGITS must be
                                // a boxed Int16 when not null.
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                                if (!DBNull.Value.Equals(sourceRow[DC_NUMERIC_SCALE]) && (Int16)sourceRow[DC_NUMERIC_SCALE] != 0)
                                    destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[DC_NUMERIC_SCALE]);
                                break;
                            case ElrinexSimpleTypes.CCDateTime:
                            case ElrinexSimpleTypes.CCDate:
                            case ElrinexSimpleTypes.CCTime:
                                // Date and time columns take COLUMN_SIZE as their precision, which
                                // likewise must be non-null.
                                destRow["DATE_TIME_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                                break;
                        } // end of select case
                    }

                    // Type.GetType returns null for an unresolvable name, so NATIVE_TYPE can
                    // become null.
                    if (!DBNull.Value.Equals(xdataType[DT_NATIVE_TYPE]))
                        destRow["NATIVE_TYPE"] = Type.GetType((string)xdataType[DT_NATIVE_TYPE]);
                }

                // The column record's IS_NULLABLE must be a string when not null. ParseBool yields
                // true only for YES.
                if (!DBNull.Value.Equals(sourceRow[DT_IS_NULLABLE]))
                    destRow[DT_IS_NULLABLE] = ParseBool((string)sourceRow[DT_IS_NULLABLE]);
            }
        }

        /// <summary>
        /// Returns COLUMN_SIZE as a long, or DBNull when the row is null, the value is DBNull, or
        /// the value cannot be converted. Values too large for a long and negative values both map
        /// to long.MaxValue. For example, 255 gives 255, -1 gives long.MaxValue, and a non-numeric
        /// string throws FormatException inside and gives DBNull.
        /// </summary>
        private object GetMaxLength(DataRow row)
        {
            if (row == null || Convert.IsDBNull(row[DC_COLUMN_SIZE])) return DBNull.Value;
            long value;
            try
            {
                value = Convert.ToInt64(row[DC_COLUMN_SIZE]);
            }
            catch (OverflowException)
            {
                return long.MaxValue;
            }
            catch (Exception) { return DBNull.Value; }
            if (value < 0) return long.MaxValue;
            return value;
        }

        /// <summary>
        /// Only DATA_TYPE is verified, since it is the first column FillDataType writes.
        /// </summary>
        private bool TestDestRow(DataRowEx destRow)
        {
            return destRow != null &&
                destRow.Table.Columns.Contains(DC_DATA_TYPE);
        }

        /// <summary>
        /// In AnsiOdbcConvertDataTypesStrategy it is simple to find the row in the
        /// DataTypes table. Simply because TypeName is a key column in the DataTypes
        /// table.
        /// For other column formats (just like the Jet column sent by the Access provider)
        /// this function might need to be overriden 
        /// </summary>
		protected DataRowEx FindDataTypeRow(DataTableEx dataTypes, DataRow columnRecord)
		{
            // A record lacking a TYPE_NAME column or value yields null, so FillDataType writes
            // nothing for it.
            if (columnRecord == null) return null;
            if (!columnRecord.Table.Columns.Contains(DC_TYPE_NAME)) return null;
			// The code to extract a DataTypeRecord from the schema with the help of a DataColumn
			if (DBNull.Value.Equals(columnRecord[DC_TYPE_NAME])) return null;

			// A linear scan returns the first row whose TypeName equals TYPE_NAME under
			// Object.Equals, which for two strings is a case-sensitive ordinal comparison; later
			// duplicates are never reached. This method is not virtual, so a subclass's own lookup
			// is used only from that subclass's FillDataType.
			foreach (DataRowEx dataTypeRecord in dataTypes.Rows)
				if (Object.Equals(dataTypeRecord[DT_TYPE_NAME], columnRecord[DC_TYPE_NAME]))
					return dataTypeRecord;
			return null;
		}

        #region TypesHelperMethodsByProvider

        /// <summary>
        /// Char, VarChar and Text map to DBTYPE_STR, while NChar, NText and NVarChar map to
        /// DBTYPE_BSTR. All three binary kinds give DBTYPE_BYTES, and DateTime, SmallDateTime and
        /// Timestamp all give DBTYPE_DBTIMESTAMP. Any code not listed, including an integer that is
        /// no OdbcType member, gives DBTYPE_VARIANT.
        /// </summary>
        protected virtual DBTYPEENUM ToOleDbTypes(int odbcProviderDbType)
		{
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
        /// isLong overrides the provider type, so a long VarChar becomes CCMemo rather than CCText.
        /// Double, Decimal, Numeric and Real all give CCFloat. Time and Timestamp give CCTime even
        /// though ToOleDbTypes maps Timestamp to DBTYPE_DBTIMESTAMP, and unlisted codes fall back
        /// to CCMemo.
        /// </summary>
        protected virtual ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong)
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
                case OdbcType.Decimal:
                case OdbcType.Numeric:
                case OdbcType.Real:
                    return ElrinexSimpleTypes.CCFloat;
                case OdbcType.Time:
                case OdbcType.Timestamp:
                    return ElrinexSimpleTypes.CCTime;
                default:
                    return ElrinexSimpleTypes.CCMemo;
            } // of select case
        }

        /// <summary>
        /// Unlike ToOleDbTypes, this takes an OdbcType value directly. Image and unlisted codes
        /// give DbType.Object, Numeric gives VarNumeric, and Timestamp and SmallDateTime both give
        /// DateTime.
        /// </summary>
        protected DbType ToDbType(OdbcType odbcType)
        {
            switch (odbcType)
            {
                case OdbcType.BigInt:
                    return DbType.Int64;
                case OdbcType.Binary:
                    return DbType.Binary;
                case OdbcType.Bit:
                    return DbType.Boolean;
                case OdbcType.Char:
                    return DbType.String;
                case OdbcType.Date:
                    return DbType.Date;
                case OdbcType.DateTime:
                    return DbType.DateTime;
                case OdbcType.Decimal:
                    return DbType.Decimal;
                case OdbcType.Double:
                    return DbType.Double;
                case OdbcType.Image:
                    return DbType.Object;
                case OdbcType.Int:
                    return DbType.Int32;
                case OdbcType.NChar:
                    return DbType.String;
                case OdbcType.NText:
                    return DbType.String;
                case OdbcType.NVarChar:
                    return DbType.String;
                case OdbcType.Numeric:
                    return DbType.VarNumeric;
                case OdbcType.Real:
                    return DbType.Single;
                case OdbcType.SmallDateTime:
                    return DbType.DateTime;
                case OdbcType.SmallInt:
                    return DbType.Int16;
                case OdbcType.Text:
                    return DbType.String;
                case OdbcType.Time:
                    return DbType.Time;
                case OdbcType.Timestamp:
                    return DbType.DateTime;
                case OdbcType.TinyInt:
                    return DbType.Byte;
                case OdbcType.UniqueIdentifier:
                    return DbType.Guid;
                case OdbcType.VarBinary:
                    return DbType.Binary;
                case OdbcType.VarChar:
                    return DbType.String;
                default:
                    return DbType.Object;
            }
        }
        #endregion

        /// <summary>
        /// This is an ordinal, case-sensitive match, so YES gives true, while yes, NO or null give
        /// false.
        /// </summary>
        protected virtual bool ParseBool(string odbcBoolValue)
        {
            return string.Equals(odbcBoolValue, ODBC_TRUE);
        }
    }
}
