/*
 * Translates MySQL Connector/NET MySqlDbType codes, passed in as plain ints, into this layer's
 * simple types, stored-procedure parameter types and .NET types, each through its own switch on
 * the cast value. The three maps are independent and do not call each other, so the same code can
 * land in quite different groups, such as Bit as CCMemo, Bit parameter and bool. The only state is
 * a DataTableEx type dictionary set by the constructor and exposed through the overridden
 * property, and none of the mapping methods read it. Every conversion toward a provider type
 * throws, so only conversions from a provider code outward work.
 */
using System;

namespace ELRINEX.MySqlNative.Strategy
{
    /// <summary>
    /// Maps MySqlDbType values from MySQL Connector/NET to the layer's simple, procedure-parameter
    /// and .NET types.
    /// </summary>
    class MySqlNativeConvertDataTypeStrategy : ELRINEX.Strategy.CommonConvertDataTypeStrategy
    {
        /// <summary>
        /// Backing field for DataTypeDictionary; it gets its value only through the property
        /// setter, which the constructor calls.
        /// </summary>
        private DataTableEx dataTypesDictionary;
        /// <summary>
        /// Assigns through the overridable property rather than the field, so a subclass overriding
        /// DataTypeDictionary receives this value; a null argument is stored as null because
        /// nothing here checks it.
        /// </summary>
        public MySqlNativeConvertDataTypeStrategy(DataTableEx typesDictionary)
        {
            DataTypeDictionary = typesDictionary;
        }

        #region IConvertDataTypeStrategy Members

        /// <summary>
        /// A plain get and set over the field; no conversion method in this class reads it, so
        /// replacing the table at run time does not change any mapping result.
        /// </summary>
        public override DataTableEx DataTypeDictionary
        {
            get { return dataTypesDictionary; }
            set { dataTypesDictionary = value; }
        }

        /// <summary>
        /// The three ToProviderType-style conversions always throw.
        /// </summary>
        public override int ToProviderType(int DBType)
        {
            // Every call throws a plain System.Exception whatever the argument, so callers must
            // not rely on an int-to-provider mapping from this class.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Throws for every Type argument as well; no lookup in DataTypeDictionary is tried first.
        /// </summary>
        public override int ToProviderType(Type NativeType)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Throws for every parameter type, so this class cannot turn a procedure parameter type
        /// back into a MySqlDbType code.
        /// </summary>
        public override int ProcParamToProviderType(ElrinexProcParamTypes elrinexType)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Unlisted types, blobs and Bit among them, fall through to CCMemo.
        /// </summary>
        public override ElrinexSimpleTypes ToSimpleType(int providerType, int size)
        {
            // The int is cast straight to the enum with no range check; a number matching no
            // listed member is not an error and simply reaches default, giving CCMemo. The size
            // argument matters only in the text branch.
            switch ((MySql.Data.MySqlClient.MySqlDbType)providerType)
            {
                case MySql.Data.MySqlClient.MySqlDbType.NewDecimal:
                case MySql.Data.MySqlClient.MySqlDbType.Decimal:
                case MySql.Data.MySqlClient.MySqlDbType.Double:
                case MySql.Data.MySqlClient.MySqlDbType.Float:
                    // Decimal types map to CCFloat, so exact decimals become the float simple
                    // type.
                    return ElrinexSimpleTypes.CCFloat;
                // Every signed and unsigned width collapses to CCInteger, so the simple type keeps
                // neither width nor sign; for example UInt64 is CCInteger here but ulong in
                // ToNativeType.
                case MySql.Data.MySqlClient.MySqlDbType.Byte:
                case MySql.Data.MySqlClient.MySqlDbType.Int16:
                case MySql.Data.MySqlClient.MySqlDbType.Int24:
                case MySql.Data.MySqlClient.MySqlDbType.Int32:
                case MySql.Data.MySqlClient.MySqlDbType.Int64:
                case MySql.Data.MySqlClient.MySqlDbType.UByte:
                case MySql.Data.MySqlClient.MySqlDbType.UInt16:
                case MySql.Data.MySqlClient.MySqlDbType.UInt24:
                case MySql.Data.MySqlClient.MySqlDbType.UInt32:
                case MySql.Data.MySqlClient.MySqlDbType.UInt64:
                    return ElrinexSimpleTypes.CCInteger;
                // Date-only codes give CCDate, and Newdate joins them here, whereas
                // ToProcParamType groups Newdate with DateTime.
                case MySql.Data.MySqlClient.MySqlDbType.Date:
                // Year maps to a date, while Time maps to a date-time.
                case MySql.Data.MySqlClient.MySqlDbType.Year:
                case MySql.Data.MySqlClient.MySqlDbType.Newdate:
                    return ElrinexSimpleTypes.CCDate;
                case MySql.Data.MySqlClient.MySqlDbType.DateTime:
                case MySql.Data.MySqlClient.MySqlDbType.Timestamp:
                case MySql.Data.MySqlClient.MySqlDbType.Time: 
                    return ElrinexSimpleTypes.CCDateTime;
                case MySql.Data.MySqlClient.MySqlDbType.TinyText:
                case MySql.Data.MySqlClient.MySqlDbType.MediumText:
                case MySql.Data.MySqlClient.MySqlDbType.LongText:
                case MySql.Data.MySqlClient.MySqlDbType.VarChar:
                case MySql.Data.MySqlClient.MySqlDbType.VarString: 
                case MySql.Data.MySqlClient.MySqlDbType.String: 
                // Enum values are text labels, so Enum is text here and in the other two maps.
                case MySql.Data.MySqlClient.MySqlDbType.Enum:
                case MySql.Data.MySqlClient.MySqlDbType.Text: 
                    // Text is CCText only for sizes 1 to 255; a size of 0, a negative size or 256
                    // and over gives CCMemo, for example 255 gives CCText and 256 gives CCMemo.
                    if (size > 0 && size < 256)
                        return ElrinexSimpleTypes.CCText;
                    return ElrinexSimpleTypes.CCMemo;
                // The default ignores size, so an unlisted type with size 10 still gives CCMemo,
                // while Text with size 10 gives CCText.
                default:
                    return ElrinexSimpleTypes.CCMemo;
            }

        }

        /// <summary>
        /// Takes no size, so every text code yields Text whatever its length; this differs from
        /// ToSimpleType, where length decides between CCText and CCMemo.
        /// </summary>
        public override ElrinexProcParamTypes ToProcParamType(int providerType)
        {
            // The same unchecked cast as in ToSimpleType; an unknown number returns RecordSet
            // rather than throwing.
            switch ((MySql.Data.MySqlClient.MySqlDbType)providerType)
            {
                // Bit gets its own parameter type here and bool in ToNativeType, while
                // ToSimpleType sends it to CCMemo through its default.
                case MySql.Data.MySqlClient.MySqlDbType.Bit:
                    return ElrinexProcParamTypes.Bit;
                // Signed and unsigned one-byte codes share TinyInt, so the parameter type does not
                // record the sign; ToNativeType splits them into sbyte and byte.
                case MySql.Data.MySqlClient.MySqlDbType.Byte:
                case MySql.Data.MySqlClient.MySqlDbType.UByte:
                    return ElrinexProcParamTypes.TinyInt;
                case MySql.Data.MySqlClient.MySqlDbType.Date:
                    return ElrinexProcParamTypes.Date;
                case MySql.Data.MySqlClient.MySqlDbType.DateTime:
                // Newdate is grouped with DateTime here, not with Date as in ToSimpleType.
                case MySql.Data.MySqlClient.MySqlDbType.Newdate:
                    return ElrinexProcParamTypes.DateTime;
                case MySql.Data.MySqlClient.MySqlDbType.Decimal:
                case MySql.Data.MySqlClient.MySqlDbType.NewDecimal:
                    return ElrinexProcParamTypes.Decimal;
                case MySql.Data.MySqlClient.MySqlDbType.Double:
                    return ElrinexProcParamTypes.Double;
                case MySql.Data.MySqlClient.MySqlDbType.Int32:
                case MySql.Data.MySqlClient.MySqlDbType.UInt32:
                // 24-bit values do not fit in SmallInt.
                case MySql.Data.MySqlClient.MySqlDbType.Int24:
                case MySql.Data.MySqlClient.MySqlDbType.UInt24:
                    return ElrinexProcParamTypes.Int;
                case MySql.Data.MySqlClient.MySqlDbType.Float:
                    return ElrinexProcParamTypes.Real;
                case MySql.Data.MySqlClient.MySqlDbType.Int64:
                case MySql.Data.MySqlClient.MySqlDbType.UInt64:
                    return ElrinexProcParamTypes.BigInt;
                case MySql.Data.MySqlClient.MySqlDbType.TinyText:
                case MySql.Data.MySqlClient.MySqlDbType.MediumText:
                case MySql.Data.MySqlClient.MySqlDbType.LongText:
                case MySql.Data.MySqlClient.MySqlDbType.VarChar:
                case MySql.Data.MySqlClient.MySqlDbType.VarString: 
                case MySql.Data.MySqlClient.MySqlDbType.String: 
                case MySql.Data.MySqlClient.MySqlDbType.Set: 
                case MySql.Data.MySqlClient.MySqlDbType.Enum:
                case MySql.Data.MySqlClient.MySqlDbType.Text: 
                    return ElrinexProcParamTypes.Text;
                // Time and Timestamp each get their own parameter type here, while ToSimpleType
                // folds both into CCDateTime.
                case MySql.Data.MySqlClient.MySqlDbType.Time:
                    return ElrinexProcParamTypes.Time;
                case MySql.Data.MySqlClient.MySqlDbType.Timestamp:
                    return ElrinexProcParamTypes.Timestamp;
                // As with the byte codes, signed and unsigned 16-bit codes share one parameter
                // type.
                case MySql.Data.MySqlClient.MySqlDbType.Int16:
                case MySql.Data.MySqlClient.MySqlDbType.UInt16:
                    return ElrinexProcParamTypes.SmallInt;
                default:
                    // Unlisted types such as blobs and Set map to RecordSet, except where Set is
                    // listed as Text.
                    return ElrinexProcParamTypes.RecordSet;
            }
        }

        /// <summary>
        /// This is the only one of the three maps that gives each signed and unsigned width its own
        /// .NET type, so it is the conversion to use where sign or range must be kept.
        /// </summary>
        public override System.Type ToNativeType(int providerType)
        {
            // An unknown number passes the cast and returns typeof(object) instead of throwing.
            switch ((MySql.Data.MySqlClient.MySqlDbType)providerType)
            {
                case MySql.Data.MySqlClient.MySqlDbType.Bit:
                    return typeof(bool);
                case MySql.Data.MySqlClient.MySqlDbType.Byte:
                    // Byte is signed here and UByte unsigned.
                    return typeof(sbyte);
                case MySql.Data.MySqlClient.MySqlDbType.UByte:
                    return typeof(byte);
                // All five date and time codes become DateTime, so a Time value has no separate
                // .NET type in this map.
                case MySql.Data.MySqlClient.MySqlDbType.Date: 
                case MySql.Data.MySqlClient.MySqlDbType.DateTime:
                case MySql.Data.MySqlClient.MySqlDbType.Timestamp:
                case MySql.Data.MySqlClient.MySqlDbType.Time:
                case MySql.Data.MySqlClient.MySqlDbType.Newdate:
                    return typeof(DateTime);
                case MySql.Data.MySqlClient.MySqlDbType.Decimal:
                case MySql.Data.MySqlClient.MySqlDbType.NewDecimal:
                    return typeof(decimal);
                case MySql.Data.MySqlClient.MySqlDbType.Double:
                    return typeof(double);
                case MySql.Data.MySqlClient.MySqlDbType.Int32:
                // The 24-bit types need the 32-bit .NET types; their values do not fit in 16 bits.
                case MySql.Data.MySqlClient.MySqlDbType.Int24:
                    return typeof(int);
                case MySql.Data.MySqlClient.MySqlDbType.UInt32:
                case MySql.Data.MySqlClient.MySqlDbType.UInt24:
                    return typeof(uint);
                case MySql.Data.MySqlClient.MySqlDbType.Float:
                    return typeof(float);
                case MySql.Data.MySqlClient.MySqlDbType.Int16:
                    return typeof(short);
                case MySql.Data.MySqlClient.MySqlDbType.UInt16:
                    return typeof(ushort);
                // The 64-bit codes keep their sign: Int64 gives long and UInt64 gives ulong.
                case MySql.Data.MySqlClient.MySqlDbType.Int64:
                    return typeof(long);
                case MySql.Data.MySqlClient.MySqlDbType.UInt64:
                    return typeof(ulong);
                case MySql.Data.MySqlClient.MySqlDbType.TinyText:
                case MySql.Data.MySqlClient.MySqlDbType.VarChar:
                case MySql.Data.MySqlClient.MySqlDbType.MediumText:
                case MySql.Data.MySqlClient.MySqlDbType.LongText:
                // LongBlob maps to string although the other blob types fall to object.
                case MySql.Data.MySqlClient.MySqlDbType.LongBlob:
                case MySql.Data.MySqlClient.MySqlDbType.VarString: 
                case MySql.Data.MySqlClient.MySqlDbType.String: 
                case MySql.Data.MySqlClient.MySqlDbType.Enum: 
                case MySql.Data.MySqlClient.MySqlDbType.Text: 
                    return typeof(string);
                // Any type not listed maps to object.
                default:
                    // Set is not listed in this switch, so it gives object here although
                    // ToProcParamType maps it to Text.
                    return typeof(object);
            }
        }
        #endregion
    }
}
