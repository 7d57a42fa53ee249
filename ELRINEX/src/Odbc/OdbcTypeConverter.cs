/*
 * Maps OdbcType values to ELRINEX simple, storage and procedure-parameter types and to OLE DB
 * DBTYPEENUM codes, and maps DBTYPEENUM back to OdbcType. Each method is a plain switch with a
 * default branch, so any input, including an enum value with no case, gets a result and nothing is
 * thrown. The two OdbcType-to-DBTYPEENUM methods differ in three cases: Char, Date and Timestamp.
 * A value sent through GetOleDbTypeEnum and back through GetOdbcType need not come back unchanged.
 * For example, SmallInt becomes DBTYPE_I2, which returns as Int.
 */
using System;
using System.Data.Odbc;

namespace ELRINEX.Odbc
{
	/// <summary>
	/// Summary description for OdbcTypeConverter.
	/// </summary>
	internal static class OdbcTypeConverter
	{
		/// <summary>
		/// isLong is consulted only for the character types. For example, VarChar gives CCMemo when
		/// isLong is true and CCText when it is false, while Text always gives CCText.
		/// </summary>
		public static ElrinexSimpleTypes ToSimpleType(OdbcType t, bool isLong)
		{
			switch (t)
			{
				case OdbcType.BigInt:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.Binary:
				case OdbcType.Image:
				case OdbcType.VarBinary:
				case OdbcType.UniqueIdentifier:
					// Binary data and GUIDs both fall into the memo category.
					return ElrinexSimpleTypes.CCMemo;
				case OdbcType.Bit:
					return ElrinexSimpleTypes.CCBoolean;
				case OdbcType.Char:
				case OdbcType.NChar:
				case OdbcType.NText:
				case OdbcType.NVarChar:
				case OdbcType.VarChar:
					if (isLong)
						return ElrinexSimpleTypes.CCMemo;
					else
						return ElrinexSimpleTypes.CCText;
				case OdbcType.Date:
					return ElrinexSimpleTypes.CCDate;
				case OdbcType.DateTime:
				case OdbcType.SmallDateTime:
					return ElrinexSimpleTypes.CCDateTime;
				case OdbcType.Int:
				case OdbcType.SmallInt:
				case OdbcType.TinyInt:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.Decimal:
				case OdbcType.Numeric:
				case OdbcType.Double:
				case OdbcType.Real:
					return ElrinexSimpleTypes.CCFloat;
				case OdbcType.Text:
					return ElrinexSimpleTypes.CCText;
				case OdbcType.Time:
				case OdbcType.Timestamp:
					return ElrinexSimpleTypes.CCTime;
				// Any OdbcType with no case here is treated as memo.
				default:
					return ElrinexSimpleTypes.CCMemo;
			}
		}

		/// <summary>
		/// Unlike ToSimpleType, this keeps the width distinctions between integer and character
		/// types.
		/// </summary>
		public static ElrinexType ToElrinexType(OdbcType t)
		{
			switch (t)
			{
				case OdbcType.BigInt:
					return ElrinexType.BigInt;
				case OdbcType.Binary:
					// Binary, Image and VarBinary all map to RecordSet.
					return ElrinexType.RecordSet;
				case OdbcType.Bit:
					return ElrinexType.Bit;
				case OdbcType.Char:
					return ElrinexType.Char;
				case OdbcType.Date:
					return ElrinexType.Date;
				case OdbcType.DateTime:
					return ElrinexType.DateTime;
				case OdbcType.Decimal:
					return ElrinexType.Decimal;
				case OdbcType.Double:
					return ElrinexType.Double;
				case OdbcType.Image:
					return ElrinexType.RecordSet;
				case OdbcType.Int:
					return ElrinexType.Int;
				case OdbcType.NChar:
					return ElrinexType.NChar;
				case OdbcType.NText:
					return ElrinexType.NText;
				case OdbcType.NVarChar:
					return ElrinexType.NVarChar;
				case OdbcType.Numeric:
					return ElrinexType.Numeric;
				case OdbcType.Real:
					return ElrinexType.Real;
				case OdbcType.SmallDateTime:
					return ElrinexType.SmallDateTime;
				case OdbcType.SmallInt:
					return ElrinexType.SmallInt;
				case OdbcType.Text:
					return ElrinexType.Text;
				case OdbcType.Time:
					return ElrinexType.Time;
				case OdbcType.Timestamp:
					return ElrinexType.Timestamp;
				case OdbcType.TinyInt:
					return ElrinexType.TinyInt;
				case OdbcType.UniqueIdentifier:
					// GUIDs map to Text, and the same Text is the fallback for unlisted types.
					return ElrinexType.Text;
				case OdbcType.VarBinary:
					return ElrinexType.RecordSet;
				case OdbcType.VarChar:
					return ElrinexType.VarChar;
				default:
					return ElrinexType.Text;
			}
		}

		/// <summary>
		/// Binary-like inputs map to character parameter types. Image, Binary and UniqueIdentifier
		/// give Char, while VarBinary and unlisted types give VarChar.
		/// </summary>
		public static ElrinexProcParamTypes ToProcParamType(OdbcType type)
		{
			switch (type)
			{
				case OdbcType.BigInt:
					return ElrinexProcParamTypes.BigInt;
				case OdbcType.Image:
				case OdbcType.Binary:
				case OdbcType.UniqueIdentifier:
					return ElrinexProcParamTypes.Char;
				case OdbcType.Bit:
					return ElrinexProcParamTypes.Bit;
				case OdbcType.Char:
					return ElrinexProcParamTypes.Char;
				case OdbcType.Date:
					return ElrinexProcParamTypes.Date;
				case OdbcType.DateTime:
					return ElrinexProcParamTypes.DateTime;
				case OdbcType.Decimal:
					return ElrinexProcParamTypes.Decimal;
				case OdbcType.Double:
					return ElrinexProcParamTypes.Double;
				case OdbcType.Int:
					return ElrinexProcParamTypes.Int;
				case OdbcType.NChar:
					return ElrinexProcParamTypes.NChar;
				case OdbcType.NText:
					return ElrinexProcParamTypes.NText;
				case OdbcType.NVarChar:
					return ElrinexProcParamTypes.NVarChar;
				case OdbcType.Numeric:
					return ElrinexProcParamTypes.Numeric;
				case OdbcType.Real:
					return ElrinexProcParamTypes.Real;
				case OdbcType.SmallDateTime:
					return ElrinexProcParamTypes.SmallDateTime;
				case OdbcType.SmallInt:
					return ElrinexProcParamTypes.SmallInt;
				case OdbcType.Text:
					return ElrinexProcParamTypes.Text;
				case OdbcType.Time:
					return ElrinexProcParamTypes.Time;
				case OdbcType.Timestamp:
					return ElrinexProcParamTypes.Timestamp;
				case OdbcType.TinyInt:
					return ElrinexProcParamTypes.TinyInt;
				case OdbcType.VarBinary:
					return ElrinexProcParamTypes.VarChar;
				case OdbcType.VarChar:
					return ElrinexProcParamTypes.VarChar;
				default:
					return ElrinexProcParamTypes.VarChar;
			}
		}

		/// <summary>
		/// Differs from GetOleDbTypeEnum in three cases: Char gives BSTR instead of STR, Date gives
		/// DATE instead of DBDATE, and Timestamp gives DBTIME instead of BYTES.
		/// </summary>
		public static DBTYPEENUM ToOleDbTypes(OdbcType t)
		{
			switch (t)
			{
				case OdbcType.BigInt: // System.Int64, 
					return DBTYPEENUM.DBTYPE_I8;
				case OdbcType.Binary: // System.Byte[], -
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.Bit: // System.Boolean
					return DBTYPEENUM.DBTYPE_BOOL;
				case OdbcType.Char: // string
					// Narrow Char maps to DBTYPE_BSTR here, while NChar, NText and NVarChar map to
					// DBTYPE_WSTR.
					return DBTYPEENUM.DBTYPE_BSTR;
				case OdbcType.Date: // TIME_STAMP_TYPE: System.DateTime
					// Date maps to the OLE automation DATE code here rather than DBDATE.
					return DBTYPEENUM.DBTYPE_DATE;
				case OdbcType.DateTime: // TIME_STAMP_TYPE: System.DateTime
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
				case OdbcType.Decimal: // System.Decimal
					return DBTYPEENUM.DBTYPE_DECIMAL;
				case OdbcType.Double: // System.Double
					return DBTYPEENUM.DBTYPE_R8;
				case OdbcType.Image: // System.Byte[], LONGVARBINARY
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.Int: // System.Int32
					return DBTYPEENUM.DBTYPE_I4;
				case OdbcType.NChar: // string
					return DBTYPEENUM.DBTYPE_WSTR;
				case OdbcType.NText: // string
					return DBTYPEENUM.DBTYPE_WSTR;
				case OdbcType.NVarChar: // string
					return DBTYPEENUM.DBTYPE_WSTR;
				case OdbcType.Numeric: // System.Decimal
					return DBTYPEENUM.DBTYPE_NUMERIC;
				case OdbcType.Real: // System.Single
					return DBTYPEENUM.DBTYPE_R4;
				case OdbcType.SmallDateTime: // TIME_STAMP_TYPE: System.DateTime
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
				case OdbcType.SmallInt: // System.Int16
					return DBTYPEENUM.DBTYPE_I2;
				case OdbcType.Text: // string
					return DBTYPEENUM.DBTYPE_STR;
				case OdbcType.Time: // System.TimeSpan
					return DBTYPEENUM.DBTYPE_DBTIME;
				case OdbcType.Timestamp: // System.Byte[]
					// Timestamp shares DBTYPE_DBTIME with Time in this method.
					return DBTYPEENUM.DBTYPE_DBTIME;
				case OdbcType.TinyInt: // System.Byte
					return DBTYPEENUM.DBTYPE_UI1;
				case OdbcType.UniqueIdentifier: // System.Guid
					return DBTYPEENUM.DBTYPE_GUID;
				case OdbcType.VarBinary: // System.Byte[], VARBINARY
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.VarChar: // string
					return DBTYPEENUM.DBTYPE_STR;
				default:
					// Unlisted types fall back to DBTYPE_VARIANT in both OdbcType-to-DBTYPEENUM
					// methods.
					return DBTYPEENUM.DBTYPE_VARIANT;
			}
		}

		/// <summary>
		/// Return OLE DB type for OdbcType
		/// </summary>
		public static DBTYPEENUM GetOleDbTypeEnum(OdbcType type)
		{
			// Same mapping as ToOleDbTypes except for Char, Date and Timestamp.
			switch (type)
			{
				case OdbcType.BigInt: // System.Int64, 
					return DBTYPEENUM.DBTYPE_I8;
				case OdbcType.Binary: // System.Byte[], -
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.Bit: // System.Boolean
					return DBTYPEENUM.DBTYPE_BOOL;
				case OdbcType.Char: // string
					return DBTYPEENUM.DBTYPE_STR;
				case OdbcType.Date: // TIME_STAMP_TYPE: System.DateTime
					return DBTYPEENUM.DBTYPE_DBDATE;
				case OdbcType.DateTime: // TIME_STAMP_TYPE: System.DateTime
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
				case OdbcType.Decimal: // System.Decimal
					return DBTYPEENUM.DBTYPE_DECIMAL;
				case OdbcType.Double: // System.Double
					return DBTYPEENUM.DBTYPE_R8;
				case OdbcType.Image: // System.Byte[], LONGVARBINARY
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.Int: // System.Int32
					return DBTYPEENUM.DBTYPE_I4;
				case OdbcType.NChar: // string
					return DBTYPEENUM.DBTYPE_WSTR;
				case OdbcType.NText: // string
					return DBTYPEENUM.DBTYPE_WSTR;
				case OdbcType.NVarChar: // string
					return DBTYPEENUM.DBTYPE_WSTR;
				case OdbcType.Numeric: // System.Decimal
					return DBTYPEENUM.DBTYPE_NUMERIC;
				case OdbcType.Real: // System.Single
					return DBTYPEENUM.DBTYPE_R4;
				case OdbcType.SmallDateTime: // TIME_STAMP_TYPE: System.DateTime
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
				case OdbcType.SmallInt: // System.Int16
					return DBTYPEENUM.DBTYPE_I2;
				case OdbcType.Text: // string
					return DBTYPEENUM.DBTYPE_STR;
				case OdbcType.Time: // System.TimeSpan
					return DBTYPEENUM.DBTYPE_DBTIME;
				case OdbcType.Timestamp: // System.Byte[]
					// Timestamp is treated as raw bytes here, consistent with its Byte[] value
					// type.
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.TinyInt: // System.Byte
					return DBTYPEENUM.DBTYPE_UI1;
				case OdbcType.UniqueIdentifier: // System.Guid
					return DBTYPEENUM.DBTYPE_GUID;
				case OdbcType.VarBinary: // System.Byte[], VARBINARY
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.VarChar: // string
					return DBTYPEENUM.DBTYPE_STR;
				default:
					return DBTYPEENUM.DBTYPE_VARIANT;
			}
		}

		/// <summary>
		/// Gets ODBC type from automatically detected parameter type. Usefull after array binding.
		/// </summary>
		public static OdbcType GetOdbcType(DBTYPEENUM type)
		{
			// Several codes collapse onto one OdbcType, so this is not an exact inverse. I2, I4
			// and UI4 all give Int, and I8 and UI8 give BigInt.
			switch (type)
			{
				case  DBTYPEENUM.DBTYPE_I2:
					return OdbcType.Int;
				case DBTYPEENUM.DBTYPE_I4:
					return OdbcType.Int;
				case DBTYPEENUM.DBTYPE_R4:
					return OdbcType.Real;
				case DBTYPEENUM.DBTYPE_R8:
					return OdbcType.Double;
				case DBTYPEENUM.DBTYPE_CY:
					return OdbcType.Decimal;
				case DBTYPEENUM.DBTYPE_DATE:
					// DBTYPE_DATE comes back as Timestamp, while DBDATE comes back as Date.
					return OdbcType.Timestamp;
				case DBTYPEENUM.DBTYPE_BSTR:
					// Both BSTR and STR give narrow Char, and only WSTR gives NChar.
					return OdbcType.Char;
				case DBTYPEENUM.DBTYPE_BOOL:
					return OdbcType.Bit;
				case DBTYPEENUM.DBTYPE_VARIANT:
					// A VARIANT code maps to VarBinary, so a default from either forward method
					// returns as VarBinary.
					return OdbcType.VarBinary;
				case DBTYPEENUM.DBTYPE_DECIMAL:
					return OdbcType.Decimal;
				case DBTYPEENUM.DBTYPE_UI1:
					return OdbcType.TinyInt;
				case DBTYPEENUM.DBTYPE_ARRAY:
					return OdbcType.Binary;
				case DBTYPEENUM.DBTYPE_I1:
					return OdbcType.TinyInt;
				case DBTYPEENUM.DBTYPE_UI2:
					// Unsigned codes map to signed types: UI1 gives TinyInt, UI2 gives SmallInt
					// and UI8 gives BigInt.
					return OdbcType.SmallInt;
				case DBTYPEENUM.DBTYPE_UI4:
					return OdbcType.Int;
				case DBTYPEENUM.DBTYPE_I8:
					return OdbcType.BigInt;
				case DBTYPEENUM.DBTYPE_UI8:
					return OdbcType.BigInt;
				case DBTYPEENUM.DBTYPE_GUID:
					return OdbcType.UniqueIdentifier;
				case DBTYPEENUM.DBTYPE_VECTOR:
					return OdbcType.Binary;
				case DBTYPEENUM.DBTYPE_BYTES:
					return OdbcType.Binary;
				case DBTYPEENUM.DBTYPE_STR:
					return OdbcType.Char;
				case DBTYPEENUM.DBTYPE_WSTR:
					return OdbcType.NChar;
				case DBTYPEENUM.DBTYPE_NUMERIC:
					return OdbcType.Numeric;
				case DBTYPEENUM.DBTYPE_DBDATE:
					return OdbcType.Date;
				case DBTYPEENUM.DBTYPE_DBTIME:
					return OdbcType.Time;
				case DBTYPEENUM.DBTYPE_DBTIMESTAMP:
					return OdbcType.DateTime;
				// Unknown codes are treated as Binary.
				default:
					return OdbcType.Binary;
			}
		}

	}
}
