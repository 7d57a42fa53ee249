/*
 * Translates OleDbType codes, passed as ints, into the library's simple column types, procedure
 * parameter types and CLR types. Each translation casts the int to OleDbType and switches on it,
 * and only ToSimpleType also looks at a size. The table given to the constructor is only stored
 * and exposed through DataTypeDictionary, and none of the conversions shown read it.
 * ToProcParamType returns values that DbTypeParser.Parse turns into ADO.NET DbType values.
 */
using System;
using System.Data.OleDb;
using ELRINEX.Strategy;

namespace ELRINEX.OleDb.Strategy {
  class OleDbConvertDataTypeStrategy : CommonConvertDataTypeStrategy {

    /// <summary>
    /// Holds whatever table the constructor or the setter last supplied, which may be null.
    /// </summary>
    private DataTableEx dataTypeDictionary;

    public OleDbConvertDataTypeStrategy( DataTableEx dictionary ) {
      dataTypeDictionary = dictionary;
    }

    #region IConvertDataTypeStrategy Members

    public override DataTableEx DataTypeDictionary {
      get {
        return dataTypeDictionary;
      }
      set {
        dataTypeDictionary = value;
      }
    }

    public override int ToProviderType( int DBType ) {
      throw new Exception( "The method or operation is not implemented." );
    }

    public override int ToProviderType( Type NativeType ) {
      throw new Exception( "The method or operation is not implemented." );
    }

    public override int ProcParamToProviderType( ElrinexProcParamTypes elrinexType ) {
      throw new Exception( "The method or operation is not implemented." );
    }

    /// <summary>
    /// Text of 1 to 255 characters is CCText; a size of zero, a negative size or a size of 256 or
    /// more gives CCMemo. For example, VarChar 255 gives CCText and VarChar 256 gives CCMemo.
    /// </summary>
    public override ElrinexSimpleTypes ToSimpleType( int providerType, int size ) {
      // An int that matches no case label, including one that is not a defined OleDbType member,
      // reaches the default branch, since the cast does not check it.
      switch ((OleDbType)providerType) {
        case OleDbType.BSTR:
        case OleDbType.Char:
        case OleDbType.WChar:
        case OleDbType.VarChar:
        case OleDbType.LongVarChar:
        case OleDbType.VarWChar:
        case OleDbType.LongVarWChar:
          if (size > 0 && size < 256)
            return ElrinexSimpleTypes.CCText;
          else
            return ElrinexSimpleTypes.CCMemo;
        // Signed and unsigned integers of every width all give CCInteger, so this result does not
        // keep the width or the sign.
        case OleDbType.SmallInt:
        case OleDbType.Integer:
        case OleDbType.TinyInt:
        case OleDbType.UnsignedTinyInt:
        case OleDbType.UnsignedSmallInt:
        case OleDbType.UnsignedInt:
        case OleDbType.BigInt:
        case OleDbType.UnsignedBigInt:
          return ElrinexSimpleTypes.CCInteger;
        case OleDbType.Boolean:
          return ElrinexSimpleTypes.CCBoolean;
        case OleDbType.Date:
        case OleDbType.DBDate:
          return ElrinexSimpleTypes.CCDate;
        // DBTime gives CCDateTime because there is no separate time-only simple type here.
        case OleDbType.DBTime:
        case OleDbType.DBTimeStamp:
          return ElrinexSimpleTypes.CCDateTime;
        // Currency, Decimal and the numeric types give CCFloat even though ToNativeType gives
        // decimal for them.
        case OleDbType.Double:
        case OleDbType.Currency:
        case OleDbType.Decimal:
        case OleDbType.Numeric:
        case OleDbType.VarNumeric:
          return ElrinexSimpleTypes.CCFloat;
        case OleDbType.Single:
          return ElrinexSimpleTypes.CCSingle;
        // Unlisted types such as Binary and Guid fall back to CCMemo.
        default:
          return ElrinexSimpleTypes.CCMemo;
      }
    }

    /// <summary>
    /// Unlisted types, including binary ones, give RecordSet, which DbTypeParser then turns into
    /// DbType.Object.
    /// </summary>
    public override ElrinexProcParamTypes ToProcParamType( int providerType ) {
      // Filetime is handled here as DateTime, while ToSimpleType has no Filetime case and returns
      // CCMemo for it.
      switch ((OleDbType)providerType) {
        case OleDbType.BSTR:
        // Guid becomes Text, which DbTypeParser turns into DbType.String.
        case OleDbType.Guid:
          return ElrinexProcParamTypes.Text;
        case OleDbType.BigInt:
        case OleDbType.UnsignedBigInt:
          return ElrinexProcParamTypes.BigInt;
        case OleDbType.Boolean:
          return ElrinexProcParamTypes.Bit;
        // Char gives Char, which DbTypeParser turns into AnsiString, while WChar gives NChar,
        // which becomes String.
        case OleDbType.Char:
          return ElrinexProcParamTypes.Char;
        case OleDbType.Currency:
        case OleDbType.Decimal:
          return ElrinexProcParamTypes.Decimal;
        case OleDbType.Date:
        case OleDbType.DBDate:
          return ElrinexProcParamTypes.Date;
        case OleDbType.DBTime:
          return ElrinexProcParamTypes.Time;
        case OleDbType.DBTimeStamp:
          return ElrinexProcParamTypes.Timestamp;
        case OleDbType.Double:
          return ElrinexProcParamTypes.Double;
        case OleDbType.Filetime:
          return ElrinexProcParamTypes.DateTime;
        case OleDbType.SmallInt:
        case OleDbType.Integer:
        case OleDbType.UnsignedSmallInt:
        case OleDbType.UnsignedInt:
          return ElrinexProcParamTypes.Int;
        // LongVarChar and VarChar give the same VarChar result, so the long and short forms are
        // not told apart.
        case OleDbType.LongVarChar:
          return ElrinexProcParamTypes.VarChar;
        case OleDbType.VarChar:
          return ElrinexProcParamTypes.VarChar;
        case OleDbType.Numeric:
        case OleDbType.VarNumeric:
          return ElrinexProcParamTypes.Numeric;
        case OleDbType.Single:
          return ElrinexProcParamTypes.Real;
        // Both TinyInt forms give TinyInt, which DbTypeParser turns into DbType.Byte, while
        // ToNativeType gives sbyte for the signed form.
        case OleDbType.TinyInt:
        case OleDbType.UnsignedTinyInt:
          return ElrinexProcParamTypes.TinyInt;
        case OleDbType.VarWChar:
        case OleDbType.LongVarWChar:
          return ElrinexProcParamTypes.NVarChar;
        case OleDbType.WChar:
          return ElrinexProcParamTypes.NChar;
        default:
          return ElrinexProcParamTypes.RecordSet;
      }
    }

    /// <summary>
    /// Types without a case, such as Binary, give typeof(object), so callers still get a usable
    /// Type instead of an exception.
    /// </summary>
    public override Type ToNativeType( int providerType ) {
      switch ((OleDbType)providerType) {
        case OleDbType.BigInt:
          return typeof( long );
        case OleDbType.BSTR:
          return typeof( string );
        case OleDbType.Boolean:
          return typeof( bool );
        case OleDbType.Currency:
        case OleDbType.Decimal:
        case OleDbType.Numeric:
        case OleDbType.VarNumeric:
          return typeof( decimal );
        // All date and time codes, including DBTime and Filetime, give DateTime rather than a
        // time-only type.
        case OleDbType.Date:
        case OleDbType.DBDate:
        case OleDbType.DBTime:
        case OleDbType.DBTimeStamp:
        case OleDbType.Filetime:
          return typeof( DateTime );
        case OleDbType.Double:
          return typeof( double );
        case OleDbType.Integer:
          return typeof( int );
        case OleDbType.Single:
          return typeof( float );
        case OleDbType.SmallInt:
          return typeof( short );
        // TinyInt gives the signed sbyte and UnsignedTinyInt gives byte, which follows the sign
        // that each OleDbType name states.
        case OleDbType.TinyInt:
          return typeof( sbyte );
        case OleDbType.UnsignedBigInt:
          return typeof( ulong );
        case OleDbType.UnsignedInt:
          return typeof( uint );
        case OleDbType.UnsignedSmallInt:
          return typeof( ushort );
        case OleDbType.UnsignedTinyInt:
          return typeof( byte );
        // OleDbType.Char maps to a single char even though ToSimpleType treats it as text of any
        // length.
        case OleDbType.Char:
          return typeof( char );
        case OleDbType.Guid:
          return typeof( Guid );
        case OleDbType.WChar:
        case OleDbType.VarChar:
        case OleDbType.LongVarChar:
        case OleDbType.VarWChar:
        case OleDbType.LongVarWChar:
          return typeof( string );
        default:
          return typeof( object );
      }
    }

    #endregion
  }
}
