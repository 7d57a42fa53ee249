using System;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative
{
	/// <summary>
	/// Базовый вспомогательный класс предоставляет конвертирования типов для провайдера MySqlNative
	/// </summary>
	internal class MySqlNativeTypeConverter
	{
		/// <summary>
		/// Конвертирует MySqlDbType в соответствующий тип ELRINEX
		/// </summary>
		/// <param name="dbType">MySql тип параметра либо поля базы языка SQL</param>
		/// <param name="isLong">Если тип поля - String, необходимо использовать истинное значение в случае необходимости хранить поля размером свыше 255 байт (True для ELRINEX.CCMemo)</param>
		public static ElrinexSimpleTypes ToSimpleType(MySqlDbType dbType, bool isLong) {
			switch (dbType) {
			case MySqlDbType.Bit:
				return ElrinexSimpleTypes.CCBoolean;
			case MySqlDbType.UByte:
			case MySqlDbType.Byte:
			case MySqlDbType.Int16:
			case MySqlDbType.Int24:
			case MySqlDbType.Int32:
			case MySqlDbType.Int64:
			case MySqlDbType.UInt16:
			case MySqlDbType.UInt24:
			case MySqlDbType.UInt32:
			case MySqlDbType.UInt64:
				// Unsigned 64-bit and 32-bit values share the same integer code, so values above
				// the signed range are not told apart here.
				return ElrinexSimpleTypes.CCInteger;
			case MySqlDbType.Date:
			case MySqlDbType.Newdate:
				return ElrinexSimpleTypes.CCDate;
			case MySqlDbType.DateTime:
			case MySqlDbType.Timestamp:
				return ElrinexSimpleTypes.CCDateTime;
			case MySqlDbType.Decimal:
			case MySqlDbType.NewDecimal:
				return ElrinexSimpleTypes.CCFloat;
			case MySqlDbType.Float:
			case MySqlDbType.Double:
				return ElrinexSimpleTypes.CCFloat;
			case MySqlDbType.String: // поля типов CHAR, NCHAR
			case MySqlDbType.Enum:
			case MySqlDbType.VarChar:
			case MySqlDbType.VarString:
			case MySqlDbType.TinyText:
			case MySqlDbType.Text:
				// The isLong flag decides only for these string kinds; MediumText and LongText
				// fall to the default and are always memo.
				return isLong ? ElrinexSimpleTypes.CCMemo : ElrinexSimpleTypes.CCText;
			case MySqlDbType.Time:
				return ElrinexSimpleTypes.CCTime;
			default:
				// Everything unlisted, including blobs, Year, Set and Guid, becomes memo.
				return ElrinexSimpleTypes.CCMemo;
			}
		}

		/// <summary>
		/// Конвертирует MySqlDbType в параметры ADODB
		/// </summary>
		/// <param name="dbType">MySql тип параметра либо поля базы языка SQL</param>
		public static DBTYPEENUM ToDbTypeEnum(MySqlDbType dbType) {
			switch (dbType) {
			case MySqlDbType.Bit:
				return DBTYPEENUM.DBTYPE_BOOL;
			case MySqlDbType.Byte:
				return DBTYPEENUM.DBTYPE_I1;
			case MySqlDbType.Int16:
				return DBTYPEENUM.DBTYPE_I2;
			case MySqlDbType.Date:
				return DBTYPEENUM.DBTYPE_DBDATE;
			case MySqlDbType.DateTime:
				return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
			case MySqlDbType.Decimal:
			case MySqlDbType.NewDecimal:
				return DBTYPEENUM.DBTYPE_DECIMAL;
			case MySqlDbType.Double:
				return DBTYPEENUM.DBTYPE_R8;
			case MySqlDbType.Float:
				return DBTYPEENUM.DBTYPE_R4;
			case MySqlDbType.Geometry:
				return DBTYPEENUM.DBTYPE_VECTOR;
			case MySqlDbType.Int24:
				// Int24 maps to the 4-byte code since its values need 3 bytes.
				return DBTYPEENUM.DBTYPE_I4;
			case MySqlDbType.Int32:
			case MySqlDbType.Year:
				return DBTYPEENUM.DBTYPE_I4;
			case MySqlDbType.Int64:
				return DBTYPEENUM.DBTYPE_I8;
			case MySqlDbType.LongBlob:
			case MySqlDbType.MediumBlob:
			case MySqlDbType.Blob:
			case MySqlDbType.TinyBlob:
				return DBTYPEENUM.DBTYPE_BYTES;
			case MySqlDbType.Newdate:
				return DBTYPEENUM.DBTYPE_DATE;
			case MySqlDbType.Set:
				return DBTYPEENUM.DBTYPE_ARRAY;
			case MySqlDbType.String:
			case MySqlDbType.Enum:
			case MySqlDbType.VarChar:
			case MySqlDbType.VarString:
			case MySqlDbType.TinyText:
			case MySqlDbType.Text:
			case MySqlDbType.MediumText:
			case MySqlDbType.LongText:
				return DBTYPEENUM.DBTYPE_WSTR;
			case MySqlDbType.Time:
				return DBTYPEENUM.DBTYPE_DBTIME;
			case MySqlDbType.Timestamp:
				// Timestamp maps to a date-time code, as ToSimpleType treats it.
				return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
			case MySqlDbType.UByte:
				return DBTYPEENUM.DBTYPE_UI1;
			case MySqlDbType.UInt16:
				return DBTYPEENUM.DBTYPE_UI2;
			case MySqlDbType.UInt24:
				return DBTYPEENUM.DBTYPE_UI4;
			case MySqlDbType.UInt32:
				return DBTYPEENUM.DBTYPE_UI4;
			case MySqlDbType.UInt64:
				return DBTYPEENUM.DBTYPE_UI8;
			case MySqlDbType.Guid:
				return DBTYPEENUM.DBTYPE_GUID;
			case MySqlDbType.Binary: // поля типов BINARY, VARBINARY
			case MySqlDbType.VarBinary:
				return DBTYPEENUM.DBTYPE_BYTES;
			default:
				// Any type not listed, such as Json, is reported as bytes.
				return DBTYPEENUM.DBTYPE_BYTES;
			}
		}
	}
}
