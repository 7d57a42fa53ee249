/*
 * Maps provider type enums and .NET types to DbType, then DbType to the library's procedure
 * parameter types and simple types. Provider enums go through a native OLE DB code before reaching
 * DbType, and the Type-based methods chain ToDbType into the procedure or simple mapping.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using ELRINEX.Common;
using ELRINEX.MySqlNative;

namespace ELRINEX
{
	/// <summary>
	/// Converts provider and .NET types to DbType and to the library's simple and procedure
	/// parameter types, through the native OLE DB codes of DbTypeConverter.
	/// </summary>
	public static class TypeConverter
	{
		/// <summary>
		/// Two lookups: the OleDbType becomes a native OLE DB code, which then becomes a DbType.
		/// </summary>
		public static DbType ToDbType(OleDbType type)
		{
			return DbTypeConverter.GetDbType(DbTypeConverter.GetOleDbTypeEnum(type));
		}

		public static DbType ToDbType(OdbcType type)
		{
			return DbTypeConverter.GetDbType(DbTypeConverter.GetOleDbTypeEnum(type));
		}

		/// <summary>
		/// MySQL types take a separate route, through the native MySQL converter's code instead of
		/// DbTypeConverter's own lookup.
		/// </summary>
		public static DbType ToDbType(MySqlDbType type)
		{
			return DbTypeConverter.GetDbType(MySqlNativeTypeConverter.ToDbTypeEnum(type));
		}

		/// <summary>
		/// DbType of a .NET type; unknown types become Object.
		/// </summary>
		public static DbType ToDbType(Type type)
		{
			// byte[], Guid and TimeSpan all have TypeCode.Object, so they must be checked before
			// the switch or they would fall to DbType.Object.
			if (type == typeof(byte[])) return DbType.Binary;
			if (type == typeof(Guid)) return DbType.Guid;
			if (type == typeof(TimeSpan)) return DbType.Time;
			// Enums report their underlying type's code, so an int-based enum gives Int32;
			// Nullable types, DBNull and a null type all end up as Object.
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: return DbType.Boolean;
				case TypeCode.Byte: return DbType.Byte;
				case TypeCode.SByte: return DbType.SByte;
				case TypeCode.Int16: return DbType.Int16;
				case TypeCode.UInt16: return DbType.UInt16;
				case TypeCode.Int32: return DbType.Int32;
				case TypeCode.UInt32: return DbType.UInt32;
				case TypeCode.Int64: return DbType.Int64;
				case TypeCode.UInt64: return DbType.UInt64;
				case TypeCode.Single: return DbType.Single;
				case TypeCode.Double: return DbType.Double;
				case TypeCode.Decimal: return DbType.Decimal;
				case TypeCode.DateTime: return DbType.DateTime;
				case TypeCode.Char:
				case TypeCode.String: return DbType.String;
				default: return DbType.Object;
			}
		}

		public static ElrinexProcParamTypes ToProcParameter(DbType type)
		{
			switch (type)
			{
				// Unsigned types share the procedure type of the signed type with the same width,
				// e.g. UInt16 gives SmallInt.
				case DbType.Int64: case DbType.UInt64: return ElrinexProcParamTypes.BigInt;
				case DbType.Boolean: return ElrinexProcParamTypes.Bit;
				case DbType.AnsiStringFixedLength: return ElrinexProcParamTypes.Char;
				case DbType.StringFixedLength: return ElrinexProcParamTypes.NChar;
				case DbType.AnsiString: return ElrinexProcParamTypes.VarChar;
				case DbType.String: return ElrinexProcParamTypes.NVarChar;
				case DbType.Date: return ElrinexProcParamTypes.Date;
				case DbType.Time: return ElrinexProcParamTypes.Time;
				case DbType.DateTime: case DbType.DateTime2: case DbType.DateTimeOffset: return ElrinexProcParamTypes.DateTime;
				case DbType.Decimal: case DbType.Currency: case DbType.VarNumeric: return ElrinexProcParamTypes.Decimal;
				case DbType.Double: return ElrinexProcParamTypes.Double;
				case DbType.Single: return ElrinexProcParamTypes.Real;
				case DbType.Int32: case DbType.UInt32: return ElrinexProcParamTypes.Int;
				case DbType.Int16: case DbType.UInt16: return ElrinexProcParamTypes.SmallInt;
				case DbType.Byte: case DbType.SByte: return ElrinexProcParamTypes.TinyInt;
				// Guid, Binary, Object, Xml and any other unlisted DbType become RecordSet.
				default: return ElrinexProcParamTypes.RecordSet;
			}
		}

		/// <summary>
		/// Character types up to 255 long are text, longer ones memo, as the providers' own maps do.
		/// </summary>
		public static ElrinexSimpleTypes ToSimpleType(Type type, int size)
		{
			// The flag is true when size is 0, negative or 256 and up: 100 gives false, while 0
			// and 300 give true.
			return DbTypeConverter.ToCcsType(DbTypeConverter.GetOleDbTypeEnum(ToDbType(type)), !(size > 0 && size < 256));
		}

		public static ElrinexProcParamTypes ToProcParamType(Type type)
		{
			return ToProcParameter(ToDbType(type));
		}
	}
}
