/*
 * Converts type codes among ODBC, OLE DB, native DBTYPEENUM, System.Data.DbType and
 * ElrinexSimpleTypes. Each method is a single stateless switch, so calls share nothing and can
 * come in any order. Input without a case gets a fixed fallback: Variant, Binary, CCMemo,
 * DBTYPE_VARIANT or Object. The tables are not inverses of one another, so chaining them can
 * change the type. For example, OdbcType.VarChar becomes OleDbType.Char and then OdbcType.Char,
 * and DbType.Binary becomes DBTYPE_BYTES and then DbType.Object. Three overloads of
 * GetOleDbTypeEnum reach native codes from three sources, and ToCcsType and GetDbType read those
 * codes back.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

namespace ELRINEX.Common
{
	/// <summary>
	/// Outlines the class that can be used for convertions of types that can not be explicitly placed into types of another series
	/// </summary>
	public static class DbTypeConverter
	{

		/// <summary>
		/// Converts the OdbcTypes to the OLEDB types.
		/// </summary>
		/// <param name="t">Type to convert from.</param>
		/// <returns>Value of OleDbType destination.</returns>
		public static OleDbType ToOleDbType(OdbcType t)
		{
			// Timestamp is the one OdbcType member without a case here, so it returns Variant,
			// while GetOleDbTypeEnum(OdbcType) gives it DBTYPE_BYTES.
			switch (t)
			{
                case OdbcType.BigInt: return OleDbType.BigInt;
                case OdbcType.Binary: return OleDbType.Binary;
                case OdbcType.Bit: return OleDbType.Boolean;
                case OdbcType.Char: return OleDbType.Char;
                // Date keeps the date-only DBDate. DateTime and SmallDateTime both become
                // DBTimeStamp, which ToOdbcType maps back to DateTime, so SmallDateTime does not
                // return as itself.
                case OdbcType.Date: return OleDbType.DBDate;
                case OdbcType.DateTime: return OleDbType.DBTimeStamp;
                case OdbcType.Decimal: return OleDbType.Decimal;
                case OdbcType.Double:
                    return OleDbType.Double;
                // Image and VarBinary collapse into Binary along with Binary itself, and
                // ToOdbcType returns all three as OdbcType.Binary.
                case OdbcType.Image: return OleDbType.Binary;
                case OdbcType.Int: return OleDbType.Integer;
                // NChar and NText both become BSTR, which ToOdbcType turns into NChar, so NText
                // comes back as NChar.
                case OdbcType.NChar: return OleDbType.BSTR;
                case OdbcType.NText: return OleDbType.BSTR;
                // NVarChar alone maps to WChar, and ToOdbcType maps WChar straight back to
                // NVarChar.
                case OdbcType.NVarChar: return OleDbType.WChar;
                case OdbcType.Numeric: return OleDbType.Numeric;
                case OdbcType.Real: return OleDbType.Single;
                case OdbcType.SmallDateTime: return OleDbType.DBTimeStamp;
                case OdbcType.SmallInt: return OleDbType.SmallInt;
                // Text and VarChar share Char with OdbcType.Char, and the reverse gives
                // OdbcType.Char for all three.
                case OdbcType.Text: return OleDbType.Char;
                case OdbcType.Time: return OleDbType.DBTime;
                // TinyInt is mapped to the unsigned OLE DB byte. GetOleDbTypeEnum(OdbcType)
                // likewise gives the unsigned DBTYPE_UI1 for the same input.
                case OdbcType.TinyInt: return OleDbType.UnsignedTinyInt;
                case OdbcType.UniqueIdentifier: return OleDbType.Guid;
                case OdbcType.VarBinary: return OleDbType.Binary;
				case OdbcType.VarChar:
					return OleDbType.Char;
                default:
					return OleDbType.Variant;
			}
		}

		/// <summary>
		/// Converts OLEDB type enum to OdbcTypes.
		/// </summary>
		/// <param name="t">Type to convert from.</param>
		/// <returns>Value of OdbcType destination.</returns>
		public static OdbcType ToOdbcType(OleDbType t)
		{
			// Every named OleDbType member has a case below, so the Binary default is reached only
			// by a value outside the enum's names.
			switch (t)
			{
                // BSTR goes to NChar, which reverses ToOleDbType for NChar but not for NText.
                case OleDbType.BSTR: return OdbcType.NChar;
                case OleDbType.BigInt: return OdbcType.BigInt;
                case OleDbType.Binary: return OdbcType.Binary;
                case OleDbType.Boolean: return OdbcType.Bit;
                case OleDbType.Char: return OdbcType.Char;
                // Currency, Decimal and VarNumeric all become Decimal, while Numeric stays
                // Numeric.
                case OleDbType.Currency: return OdbcType.Decimal;
                case OleDbType.DBDate: return OdbcType.Date;
                case OleDbType.DBTime: return OdbcType.Time;
                // DBTimeStamp, Date and Filetime all become DateTime, while DBDate and DBTime keep
                // their date-only and time-only kinds.
                case OleDbType.DBTimeStamp: return OdbcType.DateTime;
                case OleDbType.Date: return OdbcType.DateTime;
                case OleDbType.Decimal: return OdbcType.Decimal;
                case OleDbType.Double: return OdbcType.Double;
                // Empty, IDispatch, IUnknown, PropVariant and Variant are all sent to Binary, the
                // same value as the default, and Error is returned as Int.
                case OleDbType.Empty: return OdbcType.Binary;
                case OleDbType.Error: return OdbcType.Int;
                case OleDbType.Filetime: return OdbcType.DateTime;
                case OleDbType.Guid: return OdbcType.UniqueIdentifier;
                case OleDbType.IDispatch: return OdbcType.Binary;
                case OleDbType.IUnknown: return OdbcType.Binary;
                case OleDbType.Integer: return OdbcType.Int;
                // LongVarBinary joins Binary and VarBinary as OdbcType.Binary. LongVarChar becomes
                // the narrow Char, but LongVarWChar becomes NText.
                case OleDbType.LongVarBinary: return OdbcType.Binary;
                case OleDbType.LongVarChar: return OdbcType.Char;
                case OleDbType.LongVarWChar: return OdbcType.NText;
                case OleDbType.Numeric: return OdbcType.Numeric;
                case OleDbType.PropVariant: return OdbcType.Binary;
                case OleDbType.Single: return OdbcType.Real;
                case OleDbType.SmallInt: return OdbcType.SmallInt;
                case OleDbType.TinyInt: return OdbcType.TinyInt;
                // Each unsigned member maps to the signed ODBC kind of the same size. For example,
                // an UnsignedInt value above 2,147,483,647 is outside the range of OdbcType.Int.
                case OleDbType.UnsignedBigInt: return OdbcType.BigInt;
                case OleDbType.UnsignedInt: return OdbcType.Int;
                case OleDbType.UnsignedSmallInt: return OdbcType.SmallInt;
                case OleDbType.UnsignedTinyInt:
                    return OdbcType.TinyInt;
                case OleDbType.VarBinary: return OdbcType.Binary;
                // VarChar becomes the wide NVarChar here, whereas Char and LongVarChar stay narrow
                // Char.
                case OleDbType.VarChar: return OdbcType.NVarChar;
                case OleDbType.VarNumeric: return OdbcType.Decimal;
                case OleDbType.VarWChar: return OdbcType.NVarChar;
                case OleDbType.Variant: return OdbcType.Binary;
                case OleDbType.WChar: return OdbcType.NVarChar;
				default: return OdbcType.Binary;
			}
		}

        public static ElrinexSimpleTypes ToCcsType(DBTYPEENUM type, bool isLong)
        {
            // Only the three string codes read isLong: false gives CCText and true gives CCMemo.
            // Example: ToCcsType(DBTYPE_WSTR, true) returns CCMemo, while DBTYPE_GUID returns
            // CCText whatever isLong is.
            switch (type)
            {
                // Every integer width, signed or unsigned from I1 to UI8, maps to CCInteger.
                case DBTYPEENUM.DBTYPE_I2:
                    return ElrinexSimpleTypes.CCInteger;
                case DBTYPEENUM.DBTYPE_I4:
                    return ElrinexSimpleTypes.CCInteger;
                // R4 keeps its own CCSingle, while R8 and CY share CCFloat.
                case DBTYPEENUM.DBTYPE_R4:
                    return ElrinexSimpleTypes.CCSingle;
                case DBTYPEENUM.DBTYPE_R8:
                    return ElrinexSimpleTypes.CCFloat;
                case DBTYPEENUM.DBTYPE_CY:
                    return ElrinexSimpleTypes.CCFloat;
                // DATE and DBDATE give CCDate, but FILETIME and DBTIMESTAMP give CCDateTime.
                case DBTYPEENUM.DBTYPE_DATE:
                    return ElrinexSimpleTypes.CCDate;
                case DBTYPEENUM.DBTYPE_BSTR:
                    return !isLong ? ElrinexSimpleTypes.CCText : ElrinexSimpleTypes.CCMemo;
                case DBTYPEENUM.DBTYPE_BOOL:
                    return ElrinexSimpleTypes.CCBoolean;
                // DECIMAL, NUMERIC and CY all map to CCFloat.
                case DBTYPEENUM.DBTYPE_DECIMAL:
                    return ElrinexSimpleTypes.CCFloat;
                case DBTYPEENUM.DBTYPE_UI1:
                    return ElrinexSimpleTypes.CCInteger;
                case DBTYPEENUM.DBTYPE_I1:
                    return ElrinexSimpleTypes.CCInteger;
                case DBTYPEENUM.DBTYPE_UI2:
                    return ElrinexSimpleTypes.CCInteger;
                case DBTYPEENUM.DBTYPE_UI4:
                    return ElrinexSimpleTypes.CCInteger;
                case DBTYPEENUM.DBTYPE_I8:
                    return ElrinexSimpleTypes.CCInteger;
                case DBTYPEENUM.DBTYPE_UI8:
                    return ElrinexSimpleTypes.CCInteger;
                case DBTYPEENUM.DBTYPE_GUID:
                    return ElrinexSimpleTypes.CCText;
                case DBTYPEENUM.DBTYPE_FILETIME:
                    return ElrinexSimpleTypes.CCDateTime;
                case DBTYPEENUM.DBTYPE_STR:
                    return !isLong ? ElrinexSimpleTypes.CCText : ElrinexSimpleTypes.CCMemo;
                case DBTYPEENUM.DBTYPE_WSTR:
                    return !isLong ? ElrinexSimpleTypes.CCText : ElrinexSimpleTypes.CCMemo;
                case DBTYPEENUM.DBTYPE_NUMERIC:
                    return ElrinexSimpleTypes.CCFloat;
                case DBTYPEENUM.DBTYPE_DBDATE:
                    return ElrinexSimpleTypes.CCDate;
                case DBTYPEENUM.DBTYPE_DBTIME:
                    return ElrinexSimpleTypes.CCTime;
                case DBTYPEENUM.DBTYPE_DBTIMESTAMP:
                    return ElrinexSimpleTypes.CCDateTime;
                // Codes with no case, such as DBTYPE_BYTES, DBTYPE_ARRAY or DBTYPE_VARIANT, become
                // CCMemo even when isLong is false.
                default:
                    return ElrinexSimpleTypes.CCMemo;
            }
        }

        /// <summary>
        /// Maps ODBC codes to native OLE DB type codes. This does not always agree with
        /// ToOleDbType. NVarChar becomes BSTR here, whereas ToOleDbType gives WChar.
        /// </summary>
        public static DBTYPEENUM GetOleDbTypeEnum(OdbcType odbcType)
        {
            // Every OdbcType member has a case here, including Timestamp, which gets DBTYPE_BYTES.
            switch (odbcType)
            {
                case OdbcType.BigInt:
                    return DBTYPEENUM.DBTYPE_I8;
                // Binary and Image give DBTYPE_BYTES, while VarBinary gives DBTYPE_ARRAY.
                // GetDbType reads only ARRAY back as DbType.Binary and turns BYTES into Object.
                case OdbcType.Binary:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.Bit:
                    return DBTYPEENUM.DBTYPE_BOOL;
                // Char, Text and VarChar all give the narrow DBTYPE_STR.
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
                // NChar is the only wide character type mapped to WSTR, while NText and NVarChar
                // both give BSTR.
                case OdbcType.NChar:
                    return DBTYPEENUM.DBTYPE_WSTR;
                case OdbcType.NText:
                    return DBTYPEENUM.DBTYPE_BSTR;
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
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.TinyInt:
                    return DBTYPEENUM.DBTYPE_UI1;
                case OdbcType.UniqueIdentifier:
                    return DBTYPEENUM.DBTYPE_GUID;
                case OdbcType.VarBinary:
                    return DBTYPEENUM.DBTYPE_ARRAY;
                case OdbcType.VarChar: 
                    return DBTYPEENUM.DBTYPE_STR;
                default:
                    return DBTYPEENUM.DBTYPE_VARIANT;
            }
        }

        public static DBTYPEENUM GetOleDbTypeEnum(System.Data.DbType type)
        {
            // DateTime2 is the one DbType member without a case, so it falls to DBTYPE_VARIANT, as
            // do Object and Xml.
            switch (type)
            {
                // Both ANSI string kinds and StringFixedLength give BSTR, and only String gives
                // WSTR. GetDbType turns BSTR into StringFixedLength, so AnsiString does not come
                // back as itself, while String does.
                case DbType.AnsiString:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case DbType.AnsiStringFixedLength:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case DbType.Binary:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case DbType.Boolean:
                    return DBTYPEENUM.DBTYPE_BOOL;
                case DbType.Byte:
                    return DBTYPEENUM.DBTYPE_UI1;
                case DbType.Currency:
                    return DBTYPEENUM.DBTYPE_CY;
                case DbType.Date:
                    return DBTYPEENUM.DBTYPE_DBDATE;
                case DbType.DateTime:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                // DateTimeOffset uses DBTYPE_DATE, which GetDbType maps back to DateTimeOffset.
                // DateTime goes to DBTIMESTAMP and comes back as DateTime.
                case DbType.DateTimeOffset:
                    return DBTYPEENUM.DBTYPE_DATE;
                case DbType.Decimal:
                    return DBTYPEENUM.DBTYPE_DECIMAL;
                case DbType.Double:
                    return DBTYPEENUM.DBTYPE_R8;
                case DbType.Guid:
                    return DBTYPEENUM.DBTYPE_GUID;
                case DbType.Int16:
                    return DBTYPEENUM.DBTYPE_I2;
                case DbType.Int32:
                    return DBTYPEENUM.DBTYPE_I4;
                case DbType.Int64:
                    return DBTYPEENUM.DBTYPE_I8;
                case DbType.Object:
                    return DBTYPEENUM.DBTYPE_VARIANT;
                case DbType.SByte:
                    return DBTYPEENUM.DBTYPE_I1;
                case DbType.Single:
                    return DBTYPEENUM.DBTYPE_R4;
                case DbType.String:
                    return DBTYPEENUM.DBTYPE_WSTR;
                case DbType.StringFixedLength:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case DbType.Time:
                    return DBTYPEENUM.DBTYPE_DBTIME;
                case DbType.UInt16:
                    return DBTYPEENUM.DBTYPE_UI2;
                case DbType.UInt32:
                    return DBTYPEENUM.DBTYPE_UI4;
                case DbType.UInt64:
                    return DBTYPEENUM.DBTYPE_UI8;
                case DbType.VarNumeric:
                    return DBTYPEENUM.DBTYPE_VARNUMERIC;
                case DbType.Xml:
                    return DBTYPEENUM.DBTYPE_VARIANT;
                default:
                    return DBTYPEENUM.DBTYPE_VARIANT;
            }
        }


        /// <summary>
        /// Native code for each OleDbType member. Some entries differ from the member's own name.
        /// IUnknown gives VARIANT.
        /// </summary>
        public static DBTYPEENUM GetOleDbTypeEnum(OleDbType oleDbType)
        {
            // Chaining ToOleDbType with this overload sends OdbcType.NVarChar through WChar to
            // DBTYPE_WSTR. The OdbcType overload gives DBTYPE_BSTR instead.
            switch (oleDbType)
            {
                case OleDbType.BSTR:
                    return DBTYPEENUM.DBTYPE_BSTR;
                case OleDbType.BigInt:
                    return DBTYPEENUM.DBTYPE_I8;
                case OleDbType.Binary:
                    return DBTYPEENUM.DBTYPE_BYTES;
                case OleDbType.Boolean:
                    return DBTYPEENUM.DBTYPE_BOOL;
                case OleDbType.Char:
                    return DBTYPEENUM.DBTYPE_STR;
                case OleDbType.Currency:
                    return DBTYPEENUM.DBTYPE_CY;
                case OleDbType.DBDate:
                    return DBTYPEENUM.DBTYPE_DBDATE;
                case OleDbType.DBTime:
                    return DBTYPEENUM.DBTYPE_DBTIME;
                case OleDbType.DBTimeStamp:
                    return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OleDbType.Date:
                    return DBTYPEENUM.DBTYPE_DATE;
                case OleDbType.Decimal:
                    return DBTYPEENUM.DBTYPE_DECIMAL;
                case OleDbType.Double:
                    return DBTYPEENUM.DBTYPE_R8;
                case OleDbType.Empty:
                    return DBTYPEENUM.DBTYPE_EMPTY;
                case OleDbType.Error:
                    return DBTYPEENUM.DBTYPE_ERROR;
                case OleDbType.Filetime:
                    return DBTYPEENUM.DBTYPE_FILETIME;
                case OleDbType.Guid:
                    return DBTYPEENUM.DBTYPE_GUID;
                case OleDbType.IDispatch:
                    return DBTYPEENUM.DBTYPE_IDISPATCH;
                case OleDbType.IUnknown:
                    return DBTYPEENUM.DBTYPE_VARIANT;
                case OleDbType.Integer:
                    return DBTYPEENUM.DBTYPE_I4;
                // LongVarBinary and VarBinary give DBTYPE_ARRAY, while Binary gives DBTYPE_BYTES.
                // LongVarChar shares DBTYPE_STR with Char and VarChar.
                case OleDbType.LongVarBinary:
                    return DBTYPEENUM.DBTYPE_ARRAY;
                case OleDbType.LongVarChar:
                    return DBTYPEENUM.DBTYPE_STR;
                // All three wide kinds, WChar, VarWChar and LongVarWChar, give DBTYPE_WSTR; only
                // BSTR gives DBTYPE_BSTR.
                case OleDbType.LongVarWChar:
                    return DBTYPEENUM.DBTYPE_WSTR;
                case OleDbType.Numeric:
                    return DBTYPEENUM.DBTYPE_NUMERIC;
                case OleDbType.PropVariant:
                    return DBTYPEENUM.DBTYPE_PROPVARIANT;
                case OleDbType.Single:
                    return DBTYPEENUM.DBTYPE_R4;
                case OleDbType.SmallInt:
                    return DBTYPEENUM.DBTYPE_I2;
                // TinyInt gives the signed DBTYPE_I1, whereas OdbcType.TinyInt reaches the
                // unsigned UI1 on both ODBC paths.
                case OleDbType.TinyInt:
                    return DBTYPEENUM.DBTYPE_I1;
                case OleDbType.UnsignedBigInt:
                    return DBTYPEENUM.DBTYPE_UI8;
                case OleDbType.UnsignedInt:
                    return DBTYPEENUM.DBTYPE_UI4;
                case OleDbType.UnsignedSmallInt:
                    return DBTYPEENUM.DBTYPE_UI2;
                case OleDbType.UnsignedTinyInt:
                    return DBTYPEENUM.DBTYPE_UI1;
                case OleDbType.VarBinary:
                    return DBTYPEENUM.DBTYPE_ARRAY;
                case OleDbType.VarChar:
                    return DBTYPEENUM.DBTYPE_STR;
                case OleDbType.VarNumeric:
                    return DBTYPEENUM.DBTYPE_VARNUMERIC;
                case OleDbType.VarWChar:
                    return DBTYPEENUM.DBTYPE_WSTR;
                case OleDbType.Variant:
                    return DBTYPEENUM.DBTYPE_VARIANT;
                case OleDbType.WChar:
                    return DBTYPEENUM.DBTYPE_WSTR;
                default:
                    return DBTYPEENUM.DBTYPE_VARIANT;
            }
        }

        public static DbType GetDbType(DBTYPEENUM type)
        {
            // Codes without a case, including DBTYPE_BYTES, DBTYPE_FILETIME, DBTYPE_EMPTY and
            // DBTYPE_ERROR, become Object, the same result as an explicit VARIANT. Example:
            // DbType.Binary goes to BYTES and comes back here as Object.
            switch (type)
            {
                case DBTYPEENUM.DBTYPE_I2:
                    return DbType.Int16;
                case DBTYPEENUM.DBTYPE_I4:
                    return DbType.Int32;
                case DBTYPEENUM.DBTYPE_R4:
                    return DbType.Single;
                case DBTYPEENUM.DBTYPE_R8:
                    return DbType.Double;
                case DBTYPEENUM.DBTYPE_CY:
                    return DbType.Currency;
                case DBTYPEENUM.DBTYPE_DATE:
                    return DbType.DateTimeOffset;
                // BSTR reads back as StringFixedLength rather than String; WSTR gives String and
                // STR gives AnsiString.
                case DBTYPEENUM.DBTYPE_BSTR:
                    return DbType.StringFixedLength;
                case DBTYPEENUM.DBTYPE_BOOL:
                    return DbType.Boolean;
                case DBTYPEENUM.DBTYPE_VARIANT:
                    return DbType.Object;
                // DECIMAL and NUMERIC both become Decimal, and GetOleDbTypeEnum(DbType) turns
                // Decimal into DECIMAL, so NUMERIC does not come back as itself.
                case DBTYPEENUM.DBTYPE_DECIMAL:
                    return DbType.Decimal;
                case DBTYPEENUM.DBTYPE_UI1:
                    return DbType.Byte;
                // ARRAY is the only binary code read back, as DbType.Binary.
                case DBTYPEENUM.DBTYPE_ARRAY:
                    return DbType.Binary;
                case DBTYPEENUM.DBTYPE_I1:
                    return DbType.SByte;
                case DBTYPEENUM.DBTYPE_UI2:
                    return DbType.UInt16;
                case DBTYPEENUM.DBTYPE_UI4:
                    return DbType.UInt32;
                case DBTYPEENUM.DBTYPE_I8:
                    return DbType.Int64;
                case DBTYPEENUM.DBTYPE_UI8:
                    return DbType.UInt64;
                case DBTYPEENUM.DBTYPE_GUID:
                    return DbType.Guid;
                case DBTYPEENUM.DBTYPE_STR:
                    return DbType.AnsiString;
                case DBTYPEENUM.DBTYPE_WSTR:
                    return DbType.String;
                case DBTYPEENUM.DBTYPE_NUMERIC:
                    return DbType.Decimal;
                case DBTYPEENUM.DBTYPE_DBDATE:
                    return DbType.Date;
                case DBTYPEENUM.DBTYPE_DBTIME:
                    return DbType.Time;
                case DBTYPEENUM.DBTYPE_DBTIMESTAMP:
                    return DbType.DateTime;

                case DBTYPEENUM.DBTYPE_VARNUMERIC:
                    return DbType.VarNumeric;
                default:
                    return DbType.Object;
            }
        }
	}
}
