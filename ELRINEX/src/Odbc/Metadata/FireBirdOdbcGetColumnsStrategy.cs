/*
 * Builds a column-metadata table for one table from an ODBC driver's Columns schema collection,
 * mapping each driver row into a row of the template from DataTablesTemplates.CreateColumns.
 * GetColumns first checks that the driver table has every expected column with the exact CLR type,
 * then skips rows that lack a table or column name. Each remaining row is converted by small
 * helpers that pass DBNull through and turn conversion failures into DBNull, so one bad cell never
 * stops the scan. The type columns come from matching the row's DATA_TYPE against the SQLType
 * column of the provider's DataTypes collection, and the resulting simple type decides which size
 * fields get filled.
 */
using System;
using System.Data.Odbc;
using System.Data;
using System.Data.Common;

namespace ELRINEX.Odbc.Metadata
{
	internal class FireBirdOdbcGetColumnsStrategy : IOdbcGetColumnsStrategy
	{		
		#region Columns Names
		/// <summary>
		/// Column names read from the driver's Columns collection; TABLE_NAME, COLUMN_NAME,
		/// ORDINAL_POSITION and DATA_TYPE also serve as destination column names in the result row.
		/// </summary>
		private const string TABLE_NAME = "TABLE_NAME";
		private const string COLUMN_NAME = "COLUMN_NAME";
		private const string ORDINAL_POSITION = "ORDINAL_POSITION";
		private const string DATA_TYPE = "DATA_TYPE";
		private const string COLUMN_SIZE = "COLUMN_SIZE";
		private const string CHAR_OCTET_LENGTH = "CHAR_OCTET_LENGTH";
		private const string NUM_PREC_RADIX = "NUM_PREC_RADIX";
		private const string DECIMAL_DIGITS = "DECIMAL_DIGITS";
		private const string NULLABLE = "NULLABLE";		
		private const string COLUMN_DEF = "COLUMN_DEF";
		private const string IsLong = "IsLong";
		private const string ProviderDbType = "ProviderDbType";
		/// <summary>
		/// In DataTypes rows, SQLType is matched against a column's DATA_TYPE, and DataType holds a
		/// CLR type name that is resolved into NATIVE_TYPE.
		/// </summary>
		private const string SQLType = "SQLType";
		private const string NativeDataType = "DataType";
		#endregion
		
		#region Internals
		private OdbcConnection connection;
		/// <summary>
		/// Source of both the DataTypes and Columns collections; GetColumns uses it without a null
		/// check, so it must be assigned first.
		/// </summary>
		private OdbcElrinexProvider context;				
		private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;		
		
		public OdbcConnection Connection
		{
			get {return connection;}
			set {connection = value;}
		}
		
		public OdbcElrinexProvider Context
		{
			get {return context;}
			set {context = value;}
		}			
		
		public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
		{
			get {return convertDataTypesStrategy;}
			set {convertDataTypesStrategy = value;}
		}

		#endregion
	
		#region IOdbcGetColumnsStrategy Members

		/// <summary>
		/// Catalog and schema are accepted, but only the table name is passed as a restriction, in
		/// the third position with the first two left null. If RightTable rejects the driver's
		/// table shape, the empty template table is returned rather than an error.
		/// </summary>
		public DataTableEx GetColumns(string catalog, string schema, string table)
		{			
			// The DataTypes collection is read once per call, then scanned linearly for each
			// column by GetDataType, GetSimpleType and GetNativeType, each taking the first row
			// whose SQLType matches.
			DataTable types = Context.GetSchema(DbMetaDataCollectionNames.DataTypes, null);						
			DataTable dtSchema = Context.GetSchema(OdbcMetaDataCollectionNames.Columns, new string[] {null, null, table});			
			DataTableEx elrinexSchema = DataTablesTemplates.CreateColumns();			

			if (RightTable(dtSchema))
			{		
				foreach (DataRow row in dtSchema.Rows)
					if (RightRecord(row))
					{
						DataRowEx drElrinex = elrinexSchema.NewRow();
						
						//required parameters
						drElrinex[TABLE_NAME] = GetTableName(row);					
						drElrinex[COLUMN_NAME] = GetColumnName(row);				
						drElrinex[ORDINAL_POSITION] = GetOrdinalPosition(row);
						// The destination DATA_TYPE holds the DBTYPEENUM mapping, not the driver's
						// numeric SQL type code read from the source column of the same name.
						drElrinex[DATA_TYPE] = GetDataType(row, types);
						// CCS_TYPE must be filled before the switch below, which branches on it.
						drElrinex["CCS_TYPE"] = GetSimpleType(row, types);			
						drElrinex["NATIVE_TYPE"] = GetNativeType(row, types);
			
						//nullable parameters
						drElrinex["IS_NULLABLE"] = GetNullable(row);
						// The literal string NULL in COLUMN_DEF is treated as no default in both
						// DEFAULT_VALUE and COLUMN_HAS_DEFAULT.
						drElrinex["DEFAULT_VALUE"] = GetDefaultValue(row);
						drElrinex["COLUMN_HAS_DEFAULT"] = GetHasDefault(row);

						//conditional parameters				
						if (!DBNull.Value.Equals(drElrinex["CCS_TYPE"]))
						switch ((ElrinexSimpleTypes)drElrinex["CCS_TYPE"])
						{
							case ElrinexSimpleTypes.CCInteger:
								drElrinex["NUMERIC_PRECISION"] = GetNumericPrecision(row);								
								break;
							case ElrinexSimpleTypes.CCFloat:
							case ElrinexSimpleTypes.CCSingle:
								drElrinex["NUMERIC_PRECISION"] = GetNumericPrecision(row);
								drElrinex["NUMERIC_SCALE"] = GetNumericScale(row);
								break;
							case ElrinexSimpleTypes.CCText:
							case ElrinexSimpleTypes.CCMemo:
								drElrinex["MAX_LENGTH"] = GetCharMaxLength(row);
								drElrinex["OCTET_LENGTH"] = GetCharOctetLength(row);
								break;
							case ElrinexSimpleTypes.CCDateTime:
							case ElrinexSimpleTypes.CCDate:
							case ElrinexSimpleTypes.CCTime:
								// Date and time columns reuse COLUMN_SIZE as their precision.
								drElrinex["DATE_TIME_PRECISION"] = GetDateTimePrec(row);
								break;
							case ElrinexSimpleTypes.CCBoolean:
								// Booleans get a fixed precision and length of 1, whatever the
								// driver reports.
								drElrinex["NUMERIC_PRECISION"] = 1;
								drElrinex["MAX_LENGTH"] = 1;
								break;
						}
						elrinexSchema.Rows.Add(drElrinex);
					}
			}			
			return elrinexSchema;
		}
		
		private object GetHasDefault(DataRow sourceRow)
		{
			// True only when COLUMN_DEF is present and is not the literal string NULL; a default
			// of 0 gives true and NULL gives false. The comparison is an exact, case-sensitive
			// string match.
			return (DBNull.Value.Equals(sourceRow[COLUMN_DEF]) == false) && (Object.Equals(sourceRow[COLUMN_DEF], "NULL") == false);
		}

		private Object GetDefaultValue(DataRow sourceRow)
		{
			if (!DBNull.Value.Equals(sourceRow[COLUMN_DEF]) && !Object.Equals(sourceRow[COLUMN_DEF], "NULL"))
				return sourceRow[COLUMN_DEF];
			else
				return DBNull.Value;
		}

		/// <summary>
		/// Maps the ODBC NULLABLE code to a bool: 0 gives false and any other number gives true.
		/// DBNull passes through, and a value that won't convert becomes DBNull.
		/// </summary>
		private Object GetNullable(DataRow sourceRow)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[NULLABLE]))
					return sourceRow[NULLABLE];
				else
					return Convert.ToInt16(sourceRow[NULLABLE]) != 0;
			}
			catch
			{
				return DBNull.Value;
			}
		}

		/// <summary>
		/// Returns COLUMN_SIZE widened to Int64, or DBNull when it is missing or won't convert;
		/// GetCharMaxLength reads the same column the same way.
		/// </summary>
		private Object GetDateTimePrec(DataRow sourceRow)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[COLUMN_SIZE]))
					return sourceRow[COLUMN_SIZE];
				else
					return Convert.ToInt64(sourceRow[COLUMN_SIZE]);
			}
			catch
			{
				return DBNull.Value;
			}
		}

		/// <summary>
		/// Scale comes from DECIMAL_DIGITS as Int32; DBNull passes through and conversion errors
		/// yield DBNull.
		/// </summary>
		private Object GetNumericScale(DataRow sourceRow)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[DECIMAL_DIGITS]))
					return sourceRow[DECIMAL_DIGITS];
				else
					return Convert.ToInt32(sourceRow[DECIMAL_DIGITS]);
			}
			catch
			{
				return DBNull.Value;
			}
		}

		/// <summary>
		/// Precision comes from COLUMN_SIZE as Int32, unlike the Int64 used for lengths and date
		/// precision.
		/// </summary>
		private Object GetNumericPrecision(DataRow sourceRow)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[COLUMN_SIZE]))
					return sourceRow[COLUMN_SIZE];
				else
					return Convert.ToInt32(sourceRow[COLUMN_SIZE]);
			}
			catch
			{
				return DBNull.Value;
			}
		}

		private Object GetCharOctetLength(DataRow sourceRow)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[CHAR_OCTET_LENGTH]))
					return sourceRow[CHAR_OCTET_LENGTH];
				else
					return Convert.ToInt64(sourceRow[CHAR_OCTET_LENGTH]);
			}
			catch
			{
				return DBNull.Value;
			}
		}

		private Object GetCharMaxLength(DataRow sourceRow)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[COLUMN_SIZE]))
					return sourceRow[COLUMN_SIZE];
				else
					return Convert.ToInt64(sourceRow[COLUMN_SIZE]);
			}
			catch
			{
				return DBNull.Value;
			}
		}
		
		/// <summary>
		/// Resolves the DataType name of the first matching type row with Type.GetType, ignoring
		/// case and without throwing, so an unknown name gives null rather than DBNull.
		/// Object.Equals compares boxed values, so a match needs SQLType to hold the same type as
		/// the Int16 DATA_TYPE that RightTable requires.
		/// </summary>
		private Object GetNativeType(DataRow sourceRow, DataTable types)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[DATA_TYPE]))
					return DBNull.Value;

				foreach (DataRow row in types.Rows)
					if (Object.Equals(row[SQLType], sourceRow[DATA_TYPE]))
						if (DBNull.Value.Equals(row[NativeDataType]))
							return DBNull.Value;
						else
							return Type.GetType(row[NativeDataType].ToString(), false, true);
				return DBNull.Value;
			}
			catch
			{
				return DBNull.Value;
			}
		}

		/// <summary>
		/// Any exception from the lookup or from the casts in ToSimpleType is caught and reported
		/// as DBNull.
		/// </summary>
		private Object GetSimpleType(DataRow sourceRow, DataTable types)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[DATA_TYPE]))
					return DBNull.Value;

				foreach (DataRow row in types.Rows)
					if (Object.Equals(row[SQLType], sourceRow[DATA_TYPE]))
						return ToSimpleType(row);
				return DBNull.Value;
			}
			catch
			{
				return DBNull.Value;
			}
		}

		/// <summary>
		/// Character types become CCMemo when the type row's IsLong is true and CCText otherwise,
		/// with a DBNull IsLong counting as false; for example, VarChar with IsLong true maps to
		/// CCMemo. Binary-like types and any unlisted type also map to CCMemo, and a DBNull
		/// ProviderDbType gives DBNull.
		/// </summary>
		private Object ToSimpleType(DataRow typeRow)
		{
			if (DBNull.Value.Equals(typeRow[DbMetaDataColumnNames.ProviderDbType]))
				return DBNull.Value;

			bool isLong = false;
			if (!DBNull.Value.Equals(typeRow[DbMetaDataColumnNames.IsLong]))
				isLong = (bool)typeRow[DbMetaDataColumnNames.IsLong];

			// If the cell can't be unboxed as OdbcType, the exception reaches the catch in
			// GetSimpleType.
			switch ((OdbcType)typeRow[DbMetaDataColumnNames.ProviderDbType])
			{
				case OdbcType.BigInt:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.Binary:
					return ElrinexSimpleTypes.CCMemo;
				case OdbcType.Bit:
					return ElrinexSimpleTypes.CCBoolean;
				case OdbcType.Char:
					return (isLong)?(ElrinexSimpleTypes.CCMemo):(ElrinexSimpleTypes.CCText);
				case OdbcType.Date:
					return ElrinexSimpleTypes.CCDate;
				case OdbcType.DateTime:
					return ElrinexSimpleTypes.CCDateTime;
				case OdbcType.Decimal:
					return ElrinexSimpleTypes.CCFloat;
				case OdbcType.Double:
					return ElrinexSimpleTypes.CCFloat;
				case OdbcType.Image:
					return ElrinexSimpleTypes.CCMemo;
				case OdbcType.Int:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.NChar:
					return (isLong)?(ElrinexSimpleTypes.CCMemo):(ElrinexSimpleTypes.CCText);
				case OdbcType.NText:
					return (isLong)?(ElrinexSimpleTypes.CCMemo):(ElrinexSimpleTypes.CCText);
				case OdbcType.NVarChar:
					return (isLong)?(ElrinexSimpleTypes.CCMemo):(ElrinexSimpleTypes.CCText);
				case OdbcType.Numeric:
					return ElrinexSimpleTypes.CCFloat;
				case OdbcType.Real:
					return ElrinexSimpleTypes.CCSingle;
				case OdbcType.SmallDateTime:
					return ElrinexSimpleTypes.CCDateTime;
				case OdbcType.SmallInt:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.Text:
					return (isLong)?(ElrinexSimpleTypes.CCMemo):(ElrinexSimpleTypes.CCText);
				case OdbcType.Time:
					return ElrinexSimpleTypes.CCTime;
				case OdbcType.Timestamp:
					return ElrinexSimpleTypes.CCTime;
				case OdbcType.TinyInt:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.UniqueIdentifier:
					return ElrinexSimpleTypes.CCText;
				case OdbcType.VarBinary:
					return ElrinexSimpleTypes.CCMemo;
				case OdbcType.VarChar:
					return (isLong)?(ElrinexSimpleTypes.CCMemo):(ElrinexSimpleTypes.CCText); 
				default:
					return ElrinexSimpleTypes.CCMemo;
			}
		}

		/// <summary>
		/// Same lookup as GetSimpleType, but it returns the DBTYPEENUM mapping; failures also
		/// become DBNull.
		/// </summary>
		private Object GetDataType(DataRow sourceRow, DataTable types)
		{
			try 
			{
				if (DBNull.Value.Equals(sourceRow[DATA_TYPE]))
					return DBNull.Value;

				foreach (DataRow row in types.Rows)
					if (Object.Equals(row[SQLType], sourceRow[DATA_TYPE]))
						return ToElrinexType(row);
				return DBNull.Value;
			}
			catch
			{
				return DBNull.Value;
			}
		}

		/// <summary>
		/// Maps each OdbcType to a DBTYPEENUM value without regard to IsLong, so NChar, NText and
		/// NVarChar all give DBTYPE_BSTR; unlisted types give DBTYPE_VARIANT.
		/// </summary>
		private Object ToElrinexType(DataRow typeRow)
		{
			if (DBNull.Value.Equals(typeRow[DbMetaDataColumnNames.ProviderDbType]))
				return DBNull.Value;

			if (!DBNull.Value.Equals(typeRow[DbMetaDataColumnNames.IsLong]))
			{
				bool isLong = (bool)typeRow[DbMetaDataColumnNames.IsLong];
			}
				
			switch ((OdbcType)typeRow[DbMetaDataColumnNames.ProviderDbType])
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
					return DBTYPEENUM.DBTYPE_DATE;
				case OdbcType.DateTime:
					return DBTYPEENUM.DBTYPE_DATE;
				case OdbcType.Decimal:
					return DBTYPEENUM.DBTYPE_DECIMAL;
				case OdbcType.Double:
					return DBTYPEENUM.DBTYPE_R8;
				case OdbcType.Image:
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.Int:
					return DBTYPEENUM.DBTYPE_I4;
				case OdbcType.NChar:
					return DBTYPEENUM.DBTYPE_BSTR;
				case OdbcType.NText:
					return DBTYPEENUM.DBTYPE_BSTR;
				case OdbcType.NVarChar:
					return DBTYPEENUM.DBTYPE_BSTR;
				case OdbcType.Numeric:
					return DBTYPEENUM.DBTYPE_R8;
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
		/// Converts to UInt64, so a negative ordinal raises OverflowException and comes back as
		/// DBNull: -1 gives DBNull, while 3 gives 3.
		/// </summary>
		private Object GetOrdinalPosition(DataRow sourceRow)
		{
			try
			{
				if (DBNull.Value.Equals(sourceRow[ORDINAL_POSITION]))
					return DBNull.Value;
				else
					return Convert.ToUInt64(sourceRow[ORDINAL_POSITION]);
			}
			catch
			{
				return DBNull.Value;
			}
		}

		private Object GetColumnName(DataRow sourceRow)
		{
			return sourceRow[COLUMN_NAME];
		}

		private Object GetTableName(DataRow sourceRow)
		{
			return sourceRow[TABLE_NAME];
		}

		/// <summary>
		/// Rows that lack a table or column name are left out of the result.
		/// </summary>
		private bool RightRecord(DataRow sourceRow)
		{
			return !DBNull.Value.Equals(sourceRow[TABLE_NAME]) && !DBNull.Value.Equals(sourceRow[COLUMN_NAME]);
		}

		/// <summary>
		/// Requires all ten columns to exist with exact CLR types: String for the names and the
		/// default, Int16 for the type, digits, radix and nullability codes, and Int32 for the
		/// sizes and ordinal. A driver that returns Int32 for DATA_TYPE, for example, makes the
		/// whole result empty.
		/// </summary>
		private bool RightTable(DataTable sourceTable)
		{
			return	sourceTable.Columns.Contains(TABLE_NAME) &&
					sourceTable.Columns.Contains(COLUMN_NAME) &&
					sourceTable.Columns.Contains(DATA_TYPE) &&
					sourceTable.Columns.Contains(COLUMN_SIZE) &&
					sourceTable.Columns.Contains(DECIMAL_DIGITS) &&
					sourceTable.Columns.Contains(NUM_PREC_RADIX) &&
					sourceTable.Columns.Contains(NULLABLE) &&
					sourceTable.Columns.Contains(COLUMN_DEF) &&
					sourceTable.Columns.Contains(CHAR_OCTET_LENGTH) &&
					sourceTable.Columns.Contains(ORDINAL_POSITION) &&
					sourceTable.Columns[TABLE_NAME].DataType.Equals(typeof(System.String)) &&
					sourceTable.Columns[COLUMN_NAME].DataType.Equals(typeof(System.String)) &&
					sourceTable.Columns[DATA_TYPE].DataType.Equals(typeof(System.Int16)) &&
					sourceTable.Columns[COLUMN_SIZE].DataType.Equals(typeof(System.Int32)) &&
					sourceTable.Columns[DECIMAL_DIGITS].DataType.Equals(typeof(System.Int16)) &&
					sourceTable.Columns[NUM_PREC_RADIX].DataType.Equals(typeof(System.Int16)) &&
					sourceTable.Columns[NULLABLE].DataType.Equals(typeof(System.Int16)) &&
					sourceTable.Columns[COLUMN_DEF].DataType.Equals(typeof(System.String)) &&
					sourceTable.Columns[CHAR_OCTET_LENGTH].DataType.Equals(typeof(System.Int32)) &&
					sourceTable.Columns[ORDINAL_POSITION].DataType.Equals(typeof(System.Int32));
		}		

		#endregion		
	}
}
