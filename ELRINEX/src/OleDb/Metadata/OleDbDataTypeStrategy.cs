/*
 * Base for OLE DB data type strategies that translates OleDbType values into the library's simple
 * types, procedure parameter types, .NET types, DbType values and DBTYPEENUM codes, and looks up
 * type rows by native type and column flags. Subclasses such as the Access strategy call these
 * mappings while filling metadata rows. Provider and connection are required and fixed at
 * construction. The type dictionary comes from the three-argument constructor or, when that table
 * is null, from the subclass's GetDataTypeDictionary. The two-argument constructor loads nothing,
 * so Initialize must be called or DataTypesDictionary set before this holds a table.
 */
namespace ELRINEX.OleDb.Metadata
{
	using System;
	using System.Data;
	using System.Data.OleDb;

	/// <summary>
	/// Summary description for OleDbDataTypeStrategy.
	/// </summary>
	internal abstract class OleDbDataTypeStrategy : ELRINEX.Common.Metadata.DataTypesStrategy
	{
		// Fields

		private CommonOleDbElrinexProvider provider;
		private OleDbConnection connection;
		/// <summary>
		/// After the three-argument constructor, this holds the passed table, or the subclass's
		/// dictionary when that table was null.
		/// </summary>
		private DataTable dataTypesDictionary;

		// Methods

		protected abstract DataTable GetDataTypeDictionary();

		// Properties

		public CommonOleDbElrinexProvider Provider
		{
			get{ return this.provider; }
		}

		public OleDbConnection Connection
		{
			get{ return this.connection; }
		}

		/// <summary>
		/// The setter stores any value, including null, without the fallback that
		/// Initialize(DataTable) applies.
		/// </summary>
		public DataTable DataTypesDictionary
		{
			set
			{
				this.dataTypesDictionary = value;
			}
			get
			{
				return this.dataTypesDictionary;
			}
		}

		// Constructors

		public OleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
		{
			// Both constructors throw ArgumentNullException for a null provider or connection
			// before storing either.
			if( provider == null )
				throw new System.ArgumentNullException("proivder");

			if( connection == null )
				throw new System.ArgumentNullException("connection");

			this.provider = provider;
			this.connection = connection;
		}

		/// <summary>
		/// Hands the table to the base constructor as well as storing it here through Initialize.
		/// </summary>
		public OleDbDataTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection, System.Data.DataTable dataTypesDictionary) : base( dataTypesDictionary )
		{
			if( provider == null )
				throw new System.ArgumentNullException("proivder");

			if( connection == null )
				throw new System.ArgumentNullException("connection");

			this.provider = provider;
			this.connection = connection;

			// When the table is null, this calls the subclass's GetDataTypeDictionary, which by
			// now can read Provider and Connection.
			Initialize( dataTypesDictionary );
		}

		/// <summary>
		/// Replaces any current dictionary with the subclass's result, even a null one.
		/// </summary>
		public void Initialize()
		{
			this.dataTypesDictionary = this.GetDataTypeDictionary();
		}

		/// <summary>
		/// A null argument is not stored directly but defers to Initialize(), so the result is
		/// whatever GetDataTypeDictionary returns.
		/// </summary>
		public void Initialize(DataTable dataTypesDictionary)
		{
			if( dataTypesDictionary != null )
				this.dataTypesDictionary = dataTypesDictionary;
			else
				this.Initialize();
		}

		/// <summary>
		/// String types split on isLong: BSTR, Char, WChar, VarChar and VarWChar give CCMemo when
		/// long and CCText otherwise. Guid also maps to CCText, Numeric, Decimal, Double and
		/// Currency map to CCFloat, and Single maps to CCSingle. Any type not listed, including
		/// Binary and the LongVar types, falls to CCMemo; for example, LongVarWChar gives CCMemo
		/// whatever isLong is.
		/// </summary>
		public ElrinexSimpleTypes ToSimpleType(OleDbType providerType, bool isLong)
		{
			switch( providerType )
			{
				case OleDbType.BSTR:
					if( isLong )
						return ElrinexSimpleTypes.CCMemo;
					return ElrinexSimpleTypes.CCText;

				case OleDbType.BigInt:
					return ElrinexSimpleTypes.CCInteger;

				case OleDbType.Boolean:
					return ElrinexSimpleTypes.CCBoolean;

				case OleDbType.Currency:
				case OleDbType.Double:
				case OleDbType.Decimal:
					return ElrinexSimpleTypes.CCFloat;

				case OleDbType.DBDate:
				case OleDbType.Date:
					return ElrinexSimpleTypes.CCDate;

				case OleDbType.Guid:
					return ElrinexSimpleTypes.CCText;

				case OleDbType.UnsignedTinyInt:
				case OleDbType.UnsignedSmallInt:
				case OleDbType.UnsignedInt:
				case OleDbType.UnsignedBigInt:
				case OleDbType.SmallInt:
				case OleDbType.TinyInt:
				case OleDbType.Integer:
					return ElrinexSimpleTypes.CCInteger;

				case OleDbType.Single:
					return ElrinexSimpleTypes.CCSingle;

				case OleDbType.Char:
				case OleDbType.WChar:
				case OleDbType.VarChar:
				case OleDbType.VarWChar:
					if( isLong )
						return ElrinexSimpleTypes.CCMemo;
					return ElrinexSimpleTypes.CCText;

				case OleDbType.Numeric:
					return ElrinexSimpleTypes.CCFloat;

				case OleDbType.DBTime:	
					return ElrinexSimpleTypes.CCTime;

				case OleDbType.DBTimeStamp:
					return ElrinexSimpleTypes.CCDateTime;

				default:
					return ElrinexSimpleTypes.CCMemo;
			}
		}

		/// <summary>
		/// Binary maps to RecordSet, and every integer width except BigInt, signed or unsigned,
		/// maps to Int. Currency maps to Decimal. Long and variable character types share VarChar,
		/// while Char and WChar give Char. Anything not listed, such as VarBinary or Variant,
		/// returns Text.
		/// </summary>
		public ElrinexProcParamTypes ToProcParamType(OleDbType providerType)
		{
			switch( providerType)
			{
				case OleDbType.BSTR:
					return ElrinexProcParamTypes.Text;

				case OleDbType.BigInt:
					return ElrinexProcParamTypes.BigInt;

				case OleDbType.Binary:
					return ElrinexProcParamTypes.RecordSet;

				case OleDbType.Boolean:
					return ElrinexProcParamTypes.Bit;

				case OleDbType.Char:
					return ElrinexProcParamTypes.Char;

				case OleDbType.Currency:	
					
					return ElrinexProcParamTypes.Decimal;

				case OleDbType.Date:
				case OleDbType.DBDate:
					return ElrinexProcParamTypes.Date;

				case OleDbType.DBTime:
					return ElrinexProcParamTypes.Time;

				case OleDbType.DBTimeStamp:
					return ElrinexProcParamTypes.DateTime;

				case OleDbType.Decimal:
					return ElrinexProcParamTypes.Decimal;

				case OleDbType.Double:
					return ElrinexProcParamTypes.Double;

				case OleDbType.Guid:
					return ElrinexProcParamTypes.Text;

				case OleDbType.Integer:
					return ElrinexProcParamTypes.Int;

				case OleDbType.LongVarChar:
				case OleDbType.LongVarWChar:
					return ElrinexProcParamTypes.VarChar;

				case OleDbType.Numeric:
					return ElrinexProcParamTypes.Numeric;

				case OleDbType.Single:
					return ElrinexProcParamTypes.Real;

				case OleDbType.SmallInt:
					return ElrinexProcParamTypes.Int;

				case OleDbType.TinyInt:
					return ElrinexProcParamTypes.Int;

				case OleDbType.UnsignedBigInt:
					return ElrinexProcParamTypes.Int;

				case OleDbType.UnsignedInt:
					return ElrinexProcParamTypes.Int;

				case OleDbType.UnsignedSmallInt:
					return ElrinexProcParamTypes.Int;

				case OleDbType.UnsignedTinyInt:
					return ElrinexProcParamTypes.Int;

				case OleDbType.VarChar:
					return ElrinexProcParamTypes.VarChar;

				case OleDbType.VarNumeric:
					return ElrinexProcParamTypes.Numeric;

				case OleDbType.VarWChar:
					return ElrinexProcParamTypes.VarChar;

				case OleDbType.WChar:
					return ElrinexProcParamTypes.Char;
			}
			return ElrinexProcParamTypes.Text;
		}

		/// <summary>
		/// Gives the CLR type used for values of each provider type. Binary yields System.Array and
		/// Char yields char, while BSTR and the other character types yield string. Every date and
		/// time type, including Filetime, yields DateTime. Types not listed, such as VarBinary and
		/// LongVarBinary, fall back to object, the same result as the listed variant types.
		/// </summary>
		public System.Type ToNatveType(OleDbType t)
		{
			switch(t)
			{
				case OleDbType.BSTR :
					return typeof(String);

				case OleDbType.BigInt :
					return typeof(long);

				case OleDbType.Binary :
					return typeof(System.Array);

				case OleDbType.Boolean :
					return typeof(bool);

				case OleDbType.Char  :
					return typeof(char);

				case OleDbType.Currency    :
					return typeof(decimal);

				case OleDbType.DBDate   :
				case OleDbType.DBTime  :
				case OleDbType.DBTimeStamp  :
				case OleDbType.Date  :
				case OleDbType.Filetime  :
					return typeof(DateTime);

				case OleDbType.Decimal :
				case OleDbType.Numeric  :
				case OleDbType.VarNumeric:
					return typeof(decimal);

				case OleDbType.Double  :
					return typeof(double);

				case OleDbType.Guid  :
					return typeof(System.Guid);

				case OleDbType.Integer  :
					return typeof(int);

				case OleDbType.LongVarChar  :
				case OleDbType.LongVarWChar  :
				case OleDbType.VarChar  :
				case OleDbType.VarWChar :
				case OleDbType.WChar :
					return typeof(string);

				case OleDbType.Single  :
					return typeof(Single);

				case OleDbType.SmallInt  :
					return typeof(Int16);

				case OleDbType.TinyInt  :
					return typeof(sbyte);

				case OleDbType.UnsignedBigInt  :
					return typeof(UInt64);

				case OleDbType.UnsignedInt :
					return typeof(UInt32);

				case OleDbType.UnsignedSmallInt  :
					return typeof(UInt16);

				case OleDbType.UnsignedTinyInt  :
					return typeof(byte);

				// This type is not supported in .NET .
				case OleDbType.Empty :
				case OleDbType.Error  :
				case OleDbType.IDispatch :
				case OleDbType.IUnknown  :
				case OleDbType.PropVariant  :
				case OleDbType.Variant :
					return typeof(object);
			}
			return typeof(object);
		}

		/// <summary>
		/// Char maps to DbType.Byte and TinyInt to SByte. Numeric and VarNumeric both give
		/// VarNumeric, and DBDate and Date both give Date. Every binary type maps to Binary. Values
		/// outside the switch return Object, the same result as the variant and interface types.
		/// </summary>
		public DbType ToDbType(OleDbType t)
		{
			switch(t) 
			{
				case OleDbType.BSTR :
					return DbType.String;

				case OleDbType.BigInt :
					return DbType.Int64;

				case OleDbType.Binary :
					return DbType.Binary;

				case OleDbType.Boolean :
					return DbType.Boolean;

				case OleDbType.Char  :
					return DbType.Byte;

				case OleDbType.Currency    :
					return DbType.Currency;

				case OleDbType.DBDate :
					return DbType.Date ;

				case OleDbType.DBTime  :
					return DbType.Time;

				case OleDbType.DBTimeStamp   :
					return DbType.DateTime;

				case OleDbType.Date  :
					return DbType.Date ;

				case OleDbType.Decimal :
					return DbType.Decimal;

				case OleDbType.Double  :
					return DbType.Double;

				case OleDbType.Empty :
					return DbType.Object;

				case OleDbType.Error  :
					return DbType.Object;

				case OleDbType.Filetime  :
					return DbType.DateTime;

				case OleDbType.Guid  :
					return DbType.Guid;

				case OleDbType.IDispatch :
					return DbType.Object;

				case OleDbType.IUnknown  :
					return DbType.Object;

				case OleDbType.Integer  :
					return DbType.Int32;

				case OleDbType.LongVarBinary  :
					return DbType.Binary;

				case OleDbType.LongVarChar  :
					return DbType.String;

				case OleDbType.LongVarWChar  :
					return DbType.String;

				case OleDbType.Numeric  :
					return DbType.VarNumeric;

				case OleDbType.PropVariant  :
					return DbType.Object;

				case OleDbType.Single  :
					return DbType.Single;

				case OleDbType.SmallInt  :
					return DbType.Int16;

				case OleDbType.TinyInt  :
					return DbType.SByte;

				case OleDbType.UnsignedBigInt  :
					return DbType.UInt64;

				case OleDbType.UnsignedInt :
					return DbType.UInt32;

				case OleDbType.UnsignedSmallInt  :
					return DbType.UInt16;

				case OleDbType.UnsignedTinyInt  :
					return DbType.Byte;

				case OleDbType.VarBinary  :
					return DbType.Binary;

				case OleDbType.VarChar  :
					return DbType.String;

				case OleDbType.VarNumeric:
					return DbType.VarNumeric;

				case OleDbType.VarWChar :
					return DbType.String;

				case OleDbType.Variant :
					return DbType.Object;

				case OleDbType.WChar :
					return DbType.String;
			}
			return DbType.Object;
		}

		// Search type using flags
		public DataRow GetDataTypeInfo(int sqltype, long flags)
		{
			// Returns null when there is no type table or when no row matches. The scan stops at
			// the first row that fits, so row order decides between rows that match equally.
			if( this.DataTypes == null )
				return null;

			bool suitable;
			foreach(DataRow ditem in this.DataTypes.Rows)
			{
				// A row fits when its native type equals sqltype and its IsLong and IsFixedLength
				// cells equal the bits DbColumnFlags reads from flags. Because the && stops early,
				// only rows with a matching native type have those cells cast to bool, and such
				// rows must hold booleans there.
				suitable = ( sqltype == Convert.ToInt32( ditem[OleDbConst.DATATYPE_NATIVE_DATA_TYPE] ) &&
					DbColumnFlags.IsLong( flags ) == (bool)ditem[OleDbConst.DATATYPE_IS_LONG] &&
					DbColumnFlags.IsFixedLength( flags ) == (bool)ditem[OleDbConst.DATATYPE_IS_FIXED_LENGTH] );

				if( suitable )
					return ditem;
			}
			return null;
		}

		// Internal

		// Convert provider type to CCS OLE DB types
		protected DBTYPEENUM ToCCSOleDbType(OleDbType type)
		{
			// Currency and Decimal share DBTYPE_DECIMAL, and Binary, VarBinary and LongVarBinary
			// all become DBTYPE_ARRAY. Char, VarChar and LongVarChar map to DBTYPE_STR; WChar and
			// VarWChar map to DBTYPE_WSTR, but LongVarWChar maps to DBTYPE_BSTR. Variant,
			// PropVariant and any unlisted value give DBTYPE_VARIANT.
			switch( type )
			{
				case OleDbType.BSTR:
					return DBTYPEENUM.DBTYPE_BSTR;

				case OleDbType.BigInt:
					return DBTYPEENUM.DBTYPE_I8;

				case OleDbType.Binary:
					return DBTYPEENUM.DBTYPE_ARRAY;

				case OleDbType.Boolean:
					return DBTYPEENUM.DBTYPE_BOOL;

				case OleDbType.Char:
					return DBTYPEENUM.DBTYPE_STR;

				case OleDbType.Currency:
					return DBTYPEENUM.DBTYPE_DECIMAL;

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
					// Filetime holds a date and a time, so it is stored under the date-time code.
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;

				case OleDbType.Guid:
					return DBTYPEENUM.DBTYPE_GUID;

				case OleDbType.IDispatch:
					return DBTYPEENUM.DBTYPE_IDISPATCH;

				case OleDbType.IUnknown:
					return DBTYPEENUM.DBTYPE_IUNKNOWN;

				case OleDbType.Integer:
					return DBTYPEENUM.DBTYPE_I4;

				case OleDbType.LongVarBinary:
					return DBTYPEENUM.DBTYPE_ARRAY;

				case OleDbType.LongVarChar:
					return DBTYPEENUM.DBTYPE_STR;

				case OleDbType.LongVarWChar:
					return DBTYPEENUM.DBTYPE_BSTR;

				case OleDbType.Numeric:
					return DBTYPEENUM.DBTYPE_NUMERIC;

				case OleDbType.PropVariant:
					return DBTYPEENUM.DBTYPE_VARIANT;

				case OleDbType.Single:
					return DBTYPEENUM.DBTYPE_R4;

				case OleDbType.SmallInt:
					return DBTYPEENUM.DBTYPE_I2;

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
					return DBTYPEENUM.DBTYPE_NUMERIC;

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
	}
}
