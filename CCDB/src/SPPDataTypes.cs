/*
 * Maps the type names used in procedure parameter definitions to ELRINEX.ElrinexProcParamTypes
 * values. Each string constant names one type, and ConvertToElrinexProcParamTypes compares its
 * input against them one after another.
 */
namespace CCDB
{
	internal static class SPPDataTypes
	{
		//-----------------------
		#region Constants

		public const string BigInt = "BigInt";
		/// <summary>
		/// Each constant's text equals both its own name and the name of the ElrinexProcParamTypes
		/// member it converts to.
		/// </summary>
		public const string Bit = "Bit";
		public const string Char = "Char";
		public const string Date = "Date";
		public const string DateTime = "DateTime";
		public const string Decimal = "Decimal";
		public const string Double = "Double";
		public const string Int = "Int";
		public const string NChar = "NChar";
		public const string NText = "NText";
		public const string Numeric = "Numeric";
		public const string NVarChar = "NVarChar";
		public const string Real = "Real";
		public const string RecordSet = "RecordSet";
		public const string SmallDateTime = "SmallDateTime";
		public const string SmallInt = "SmallInt";
		public const string Text = "Text";
		public const string Time = "Time";
		public const string Timestamp = "Timestamp";
		public const string TinyInt = "TinyInt";
		public const string VarChar = "VarChar";
		#endregion

		/// <summary>
		/// Uses string.Equals on the constant, so matching is exact and case-sensitive: "Int" maps
		/// to Int, but "int" or "INT" does not. A null value matches nothing rather than throwing,
		/// because Equals is called on the constant and not on the argument.
		/// </summary>
		public static ELRINEX.ElrinexProcParamTypes ConvertToElrinexProcParamTypes(string value)
		{
			if (SPPDataTypes.BigInt.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.BigInt;
			if (SPPDataTypes.Bit.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Bit;
			if (SPPDataTypes.Char.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Char;
			if (SPPDataTypes.Date.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Date;
			if (SPPDataTypes.DateTime.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.DateTime;
			if (SPPDataTypes.Decimal.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Decimal;
			if (SPPDataTypes.Double.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Double;
			if (SPPDataTypes.Int.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Int;
			if (SPPDataTypes.NChar.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.NChar;
			if (SPPDataTypes.NText.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.NText;
			if (SPPDataTypes.Numeric.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Numeric;
			if (SPPDataTypes.NVarChar.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.NVarChar;
			if (SPPDataTypes.Real.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Real;
			if (SPPDataTypes.RecordSet.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.RecordSet;
			if (SPPDataTypes.SmallDateTime.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.SmallDateTime;
			if (SPPDataTypes.SmallInt.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.SmallInt;
			if (SPPDataTypes.Text.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Text;
			if (SPPDataTypes.Time.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Time;
			if (SPPDataTypes.Timestamp.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.Timestamp;
			if (SPPDataTypes.TinyInt.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.TinyInt;
			if (SPPDataTypes.VarChar.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.VarChar;
			// Any unmatched value, including null, empty or a differently cased name, falls back
			// to RecordSet. That is the same result as the explicit "RecordSet" name, so the
			// return value alone cannot tell a recognised RecordSet from an unknown type.
			return ELRINEX.ElrinexProcParamTypes.RecordSet;
		}

		//-----------------------
		#region Construction/Destruction
		#endregion
	};
}
