/*
 * Fills a metadata row for an Access OLE DB column from a schema row, resolving its type through
 * the inherited type table. FillDataType finds the type row by native type and column flags. It
 * then writes the mapped OLE DB code, .NET type and simple type, and copies the size, precision or
 * length fields that the simple type calls for. Where the schema reports 0 for a precision or
 * length, TypeSmartSearch picks a type row and that row's ColumnSize is used instead.
 */
namespace ELRINEX.OleDb
{
	using System;
	using System.Data;
	using System.Data.OleDb;

	/// <summary>
	/// Summary description for AccessOleDbDataTypeStrategy.
	/// </summary>
	internal class AccessOleDbDataTypeStrategy : ELRINEX.OleDb.Metadata.OleDbDataTypeStrategy
	{
		// Fields

		private const string DATATYPE_COLUMN_SIZE = "ColumnSize";
		private const string DATATYPE_IS_LONG = "IsLong";
		private const string DATATYPE_NATIVE_DATATYPE = "NativeDataType";

		private const string DATA_TYPE = "DataType";
		private const string DB_PROVIDER_TYPE = "ProviderDbType";

		// Schema fields
		private const string COLUMN_IS_NULLABLE = "IS_NULLABLE";
		private const string COLUMN_CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";
		private const string COLUMN_DATA_TYPE = "DATA_TYPE";
		private const string COLUMN_NUMERIC_PRECISION = "NUMERIC_PRECISION";
		private const string COLUMN_NUMERIC_SCALE = "NUMERIC_SCALE";
		private const string COLUMN_DATETIME_PRECISION = "DATETIME_PRECISION";
		private const string COLUMN_CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";
		private const string COLUMN_FLAGS = "COLUMN_FLAGS";

		// Constructors

		public AccessOleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, System.Data.OleDb.OleDbConnection connection) : base(provider, connection)
		{
		}

		public AccessOleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, System.Data.OleDb.OleDbConnection connection, DataTable dbtypes) : base(provider, connection, dbtypes)
		{
		}

		/// <summary>
		/// Does nothing when either row or the inherited DataTypes table is null. Each source field
		/// is copied only when its column exists and holds a value other than DBNull.
		/// </summary>
		public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
		{
			if( sourceRow == null || destRow == null  )
				return;

			if( this.DataTypes == null  )
				return;

			if( sourceRow.Table.Columns.Contains(COLUMN_IS_NULLABLE) && !DBNull.Value.Equals( sourceRow[COLUMN_IS_NULLABLE] ) )
				destRow[COLUMN_IS_NULLABLE] = sourceRow[COLUMN_IS_NULLABLE];

			if( sourceRow.Table.Columns.Contains(COLUMN_DATA_TYPE) && !DBNull.Value.Equals( sourceRow[COLUMN_DATA_TYPE] ) )
			{
				int dtype = Convert.ToInt32( sourceRow[COLUMN_DATA_TYPE] );

				// Resolve flags
				long flags = 0;
				// Flags are read only when COLUMN_FLAGS is boxed as a long; any other value leaves
				// flags at 0 for the lookup.
				if( sourceRow.Table.Columns.Contains(COLUMN_FLAGS) && 
					!DBNull.Value.Equals( sourceRow[COLUMN_FLAGS] ) && (sourceRow[COLUMN_FLAGS] is long) )
				{
					flags = (long)sourceRow[COLUMN_FLAGS];
				}

				System.Data.DataRow drow = this.GetDataTypeInfo( dtype, flags );

				// The matched row's ProviderDbType drives DATA_TYPE and NATIVE_TYPE, while
				// CCS_TYPE uses the schema's own type code together with the row's IsLong value.
				int nativeType = (int)drow[DB_PROVIDER_TYPE];
				destRow[COLUMN_DATA_TYPE] = this.ToCCSOleDbType((System.Data.OleDb.OleDbType)nativeType);
				destRow["NATIVE_TYPE"] = this.ToNatveType((System.Data.OleDb.OleDbType)nativeType);

				destRow["CCS_TYPE"] = 
					this.ToSimpleType((System.Data.OleDb.OleDbType)dtype, (bool)drow[DATATYPE_IS_LONG] );

				// Fill type sepeciffic
				switch( (ElrinexSimpleTypes)destRow["CCS_TYPE"] )
				{
					case( ElrinexSimpleTypes.CCInteger ):

						if( sourceRow.Table.Columns.Contains(COLUMN_NUMERIC_PRECISION) && 
							!DBNull.Value.Equals( sourceRow[COLUMN_NUMERIC_PRECISION] )  )
						{
							int precision = Convert.ToInt32( sourceRow[COLUMN_NUMERIC_PRECISION] );
							// Example: DATA_TYPE 3 with precision 0 takes the ColumnSize of the
							// last type row whose NativeDataType is 3.
							if( precision == 0 )
							{
								DataRow td = this.TypeSmartSearch( dtype, Convert.ToInt64( precision ) );
	
								// Access returns 0 for some types, so set ColumnSize as precision number
								destRow[COLUMN_NUMERIC_PRECISION] = Convert.ToInt32( td[DATATYPE_COLUMN_SIZE] );
							}
							else
								destRow[COLUMN_NUMERIC_PRECISION] = precision;
						}
						break;

					case( ElrinexSimpleTypes.CCFloat ):
					
					case( ElrinexSimpleTypes.CCSingle ): // Float 
					
						if( sourceRow.Table.Columns.Contains(COLUMN_NUMERIC_PRECISION) && 
							!DBNull.Value.Equals( sourceRow[COLUMN_NUMERIC_PRECISION] )  )
						{
							int precision = Convert.ToInt32( sourceRow[COLUMN_NUMERIC_PRECISION] );
							if( precision == 0 )
							{
								DataRow td = this.TypeSmartSearch( dtype, Convert.ToInt64( precision ) );
	
								// Access returns 0 for some types, so set ColumnSize as precision number
								destRow[COLUMN_NUMERIC_PRECISION] = Convert.ToInt32( td[DATATYPE_COLUMN_SIZE] );
							}
							else
								destRow[COLUMN_NUMERIC_PRECISION] = precision;
						}

						// Scale is copied as reported, with no substitution when it is 0.
						if( sourceRow.Table.Columns.Contains(COLUMN_NUMERIC_SCALE) && 
							!DBNull.Value.Equals( sourceRow[COLUMN_NUMERIC_SCALE] )  )
							destRow[COLUMN_NUMERIC_SCALE] = Convert.ToInt32( sourceRow[COLUMN_NUMERIC_SCALE] );

						break;

					case( ElrinexSimpleTypes.CCText ):
					case( ElrinexSimpleTypes.CCMemo ):

						if( sourceRow.Table.Columns.Contains(COLUMN_CHARACTER_MAXIMUM_LENGTH) && 
							!DBNull.Value.Equals( sourceRow[COLUMN_CHARACTER_MAXIMUM_LENGTH] )  )
						{
							long maxlen = Convert.ToInt64( sourceRow[COLUMN_CHARACTER_MAXIMUM_LENGTH] );
							// Text lengths of 0 are replaced the same way, so MAX_LENGTH gets the
							// ColumnSize of the chosen type row.
							if( maxlen == 0 )
							{
								DataRow td = this.TypeSmartSearch( dtype, maxlen );
	
								// Access returns 0 for some types, so set ColumnSize as maximum length
								destRow["MAX_LENGTH"] = Convert.ToInt64( td[DATATYPE_COLUMN_SIZE] );							
							}
							else
								destRow["MAX_LENGTH"] = maxlen;
						}

						// OCTET_LENGTH is unboxed directly, so the source value must be a long.
						if( sourceRow.Table.Columns.Contains(COLUMN_CHARACTER_OCTET_LENGTH) && 
							!DBNull.Value.Equals( sourceRow[COLUMN_CHARACTER_OCTET_LENGTH] )  )
							destRow["OCTET_LENGTH"] = (long)sourceRow[COLUMN_CHARACTER_OCTET_LENGTH];
						
						break;

					case( ElrinexSimpleTypes.CCDateTime ):
					case( ElrinexSimpleTypes.CCDate ):
					case( ElrinexSimpleTypes.CCTime ):
						if( sourceRow.Table.Columns.Contains(COLUMN_DATETIME_PRECISION) && 
							!DBNull.Value.Equals( sourceRow[COLUMN_DATETIME_PRECISION] )  )
						{
							long datetimePrecision = Convert.ToInt64( sourceRow[COLUMN_DATETIME_PRECISION] );
							// Date and time precision follows the same zero rule and is written to
							// DATE_TIME_PRECISION.
							if( datetimePrecision == 0 )
							{
								DataRow td = this.TypeSmartSearch( dtype, Convert.ToInt64( datetimePrecision ) );
								// Access returns 0 for some types, so set ColumnSize as precision number
								destRow["DATE_TIME_PRECISION"] = Convert.ToInt64( td[DATATYPE_COLUMN_SIZE] );
							}
							else
								destRow["DATE_TIME_PRECISION"] = datetimePrecision;
						}

						break;

					// Booleans get a fixed precision of 1. Simple types with no case here receive
					// no size fields.
					case( ElrinexSimpleTypes.CCBoolean ):
						destRow[COLUMN_NUMERIC_PRECISION] = 1;
						break;
				}
			}
		}

		// Utility
		private DataRow TypeSmartSearch(int nativeType, long size)
		{
			// Returns null when the type table or its NativeDataType or ColumnSize column is
			// missing. Each branch scans every row and keeps the last match, not the first.
			if( this.DataTypes == null ||
				!this.DataTypes.Columns.Contains(DATATYPE_NATIVE_DATATYPE) || 
				!this.DataTypes.Columns.Contains(DATATYPE_COLUMN_SIZE) )
				return null;

			DataRow bestDr = null;
			// With size 0 and native type 130, only rows flagged IsLong qualify, and IsLong cells
			// holding DBNull are skipped.
			if( nativeType == 130 && size == 0 && this.DataTypes.Columns.Contains(DATATYPE_IS_LONG) )
			{
				// This is a special case for compatibility with the Access Provider. 
				foreach(DataRow drow in this.DataTypes.Rows)
				{
					long n = Convert.ToInt32( drow[DATATYPE_NATIVE_DATATYPE] );
					if( ( n == nativeType ) && 
						!DBNull.Value.Equals( drow[DATATYPE_IS_LONG] ) && 
						((bool)drow[DATATYPE_IS_LONG]) )
							bestDr = drow;
				}
			}
			else if( size == 0 )
			{
				// Size 0 for any other type matches on native type alone.
				foreach(DataRow drow in this.DataTypes.Rows)
				{
					long n = Convert.ToInt32( drow[DATATYPE_NATIVE_DATATYPE] );
					if( n == nativeType )
					bestDr = drow;
				}
			}
			else
			{

				// A nonzero size needs both the native type and the ColumnSize to match exactly.
				foreach(DataRow drow in this.DataTypes.Rows)
				{
					int n = Convert.ToInt32(drow[DATATYPE_NATIVE_DATATYPE]);
					long s = Convert.ToInt64(drow[DATATYPE_COLUMN_SIZE]);
					if( (n == nativeType) && 
						size == s  )
						bestDr = drow;
				}
			}
			return bestDr;
		}

		/// <summary>
		/// Supplies no dictionary, so when this class is built with a null type table, Initialize
		/// leaves DataTypesDictionary null.
		/// </summary>
		protected override DataTable GetDataTypeDictionary()
		{
			return null;
		}
	}
}
