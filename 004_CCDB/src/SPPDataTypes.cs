namespace CCDB
{
	internal static class SPPDataTypes
	{
		//-----------------------
		#region Constants

		public const string BigInt = "BigInt";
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
		/// Matching is ordinal and case-sensitive, so "int" does not match Int. A null value
		/// matches nothing.
		/// </summary>
		public static ELRINEX.ElrinexProcParamTypes ConvertToElrinexProcParamTypes(string value)
		{
			if (SPPDataTypes.BigInt.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_BIGINT;
			if (SPPDataTypes.Bit.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_BIT;
			if (SPPDataTypes.Char.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_CHAR;
			if (SPPDataTypes.Date.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_DATE;
			if (SPPDataTypes.DateTime.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_DATETIME;
			if (SPPDataTypes.Decimal.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_DECIMAL;
			if (SPPDataTypes.Double.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_DOUBLE;
			if (SPPDataTypes.Int.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_INT;
			if (SPPDataTypes.NChar.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_NCHAR;
			if (SPPDataTypes.NText.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_NTEXT;
			if (SPPDataTypes.Numeric.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_NUMERIC;
			if (SPPDataTypes.NVarChar.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_NVARCHAR;
			if (SPPDataTypes.Real.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_REAL;
			if (SPPDataTypes.RecordSet.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_RECORD_SET;
			if (SPPDataTypes.SmallDateTime.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_SMALLDATETIME;
			if (SPPDataTypes.SmallInt.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_SMALLINT;
			if (SPPDataTypes.Text.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_TEXT;
			if (SPPDataTypes.Time.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_TIME;
			if (SPPDataTypes.Timestamp.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_TIMESTAMP;
			if (SPPDataTypes.TinyInt.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_TINYINT;
			if (SPPDataTypes.VarChar.Equals(value))
				return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_VARCHAR;
			// Unknown, misspelled and null names all fall back to the same value as "RecordSet",
			// so a caller cannot tell them apart from a real record-set parameter.
			return ELRINEX.ElrinexProcParamTypes.ELRINEX_PPT_RECORD_SET;
		}

		//-----------------------
		#region Construction/Destruction
		#endregion
	};
}
