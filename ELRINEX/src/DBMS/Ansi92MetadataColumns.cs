/*
 * Maps a bare ANSI-92 SQL type name to an OdbcType value. The private constants hold the
 * recognised names. ToOdbcTypes compares the input against them one by one, ignoring case, and
 * returns the mapping of the first match, or OdbcType.VarBinary when nothing matches.
 */
using System;
using System.Data.Odbc;

namespace ELRINEX.DBMS
{
	/// <summary>
	/// Contains constants for column names in schema metadata tables
	/// created by ANSI-92 data providers.
	/// </summary>
	internal static class Ansi92MetadataColumns
	{
		/// <summary>
		/// Each constant is a whole type name as ToOdbcTypes compares it. A multi-word name such as
		/// CHARACTER VARYING must arrive as exactly those words with one space between them,
		/// because the comparison covers the entire string.
		/// </summary>
		private const string DataTypeCharacter = "CHARACTER";
		private const string DataTypeCharacterVarying = "CHARACTER VARYING";
		private const string DataTypeBit = "BIT";
		private const string DataTypeBitVarying = "BIT VARYING";
		private const string DataTypeNumeric = "NUMERIC";
		private const string DataTypeDecimal = "DECIMAL"; 
		private const string DataTypeInteger = "INTEGER"; 
		private const string DataTypeSmallInt = "SMALLINT";
		private const string DataTypeFloat = "FLOAT";
		private const string DataTypeReal = "REAL";
		private const string DataTypeDouble = "DOUBLE";
		private const string DataTypePrecision = "PRECISION";
		private const string DataTypeDate = "DATE";
		private const string DataTypeTime = "TIME";
		private const string DataTypeTimeStamp = "TIMESTAMP";
		private const string DataTypeInterval = "INTERVAL";

		#region " type converting "

		/// <summary>
		/// Converts ANSI-92 SQL type name to ODBC type value.
		/// </summary>
		/// <param name="sqlTypeName">Full type name, parameters are not included.
		/// </param>
		public static OdbcType ToOdbcTypes(string sqlTypeName)
		{
			// Ordinal ignore-case equality means "integer" and "INTEGER" both map to Int. A null
			// name equals none of the constants and falls through to VarBinary, and so does a name
			// with parameters such as "DECIMAL(10,2)".
			if (string.Equals(DataTypeBit, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Bit;
			if (string.Equals(DataTypeBitVarying, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Bit;
			if (string.Equals(DataTypeCharacter, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Char;
			if (string.Equals(DataTypeCharacterVarying, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.VarChar;
			if (string.Equals(DataTypeDate, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Date;
			if (string.Equals(DataTypeDecimal, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Decimal;
			if (string.Equals(DataTypeDouble, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Double;
			// FLOAT maps to Real, the same value as REAL, while DOUBLE maps to Double and
			// PRECISION on its own maps to Numeric.
			if (string.Equals(DataTypeFloat, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Real;
			if (string.Equals(DataTypeInteger, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Int;
			// INTERVAL has no separate OdbcType in this mapping and is reported as DateTime.
			if (string.Equals(DataTypeInterval, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.DateTime;
			if (string.Equals(DataTypeNumeric, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Numeric;
			if (string.Equals(DataTypePrecision, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Numeric;
			if (string.Equals(DataTypeReal, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Real;
			if (string.Equals(DataTypeSmallInt, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.SmallInt;
			if (string.Equals(DataTypeTime, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Time;
			if (string.Equals(DataTypeTimeStamp, sqlTypeName, StringComparison.OrdinalIgnoreCase))
                return OdbcType.Timestamp;
			
			// This is the result for any name that matched no constant, null included, so the
			// method returns a value for every input.
			return OdbcType.VarBinary;
		}

		#endregion

	}
}
