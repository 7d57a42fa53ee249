/*
 * Reads one MySQL column-description row, such as one from information_schema.COLUMNS, and sets
 * the inherited nullable, type, length, precision and scale values. The DATA_TYPE text is looked
 * up in the DataTypes table to get a MySqlDbType. That type is then folded into an
 * ElrinexSimpleTypes value, with character types split by their maximum length. Each source column
 * is optional: a missing column or a DBNull value leaves the matching property untouched, so
 * ReadType overwrites only what the row supplies.
 */
using System;

using System.Data;
using System.Data.Common;

using ELRINEX.Common;
using ELRINEX.Common.Metadata;

using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative
{
    class ResolveDatatypeMysqlStrategy : ResolveDatatypeStrategy
    {
        public override void ReadType(DataRow field)
        {
            bool isNullable;
            // The strings "True"/"False" and "YES"/"NO" (any case) are parsed; any other value
            // leaves IsNullable as it was.
            if (field.Table.Columns.Contains("IS_NULLABLE") 
                && !DBNull.Value.Equals(field["IS_NULLABLE"]))
            {
                string nullableText = (string)field["IS_NULLABLE"];
                if (bool.TryParse(nullableText, out isNullable))
                    IsNullable = isNullable;
                else if ("YES".Equals(nullableText, StringComparison.OrdinalIgnoreCase) || "NO".Equals(nullableText, StringComparison.OrdinalIgnoreCase))
                    IsNullable = "YES".Equals(nullableText, StringComparison.OrdinalIgnoreCase);
            }

            if (field.Table.Columns.Contains("DATA_TYPE") && !DBNull.Value.Equals(field["DATA_TYPE"]))
            {
                string typeName = (string)field["DATA_TYPE"];                
                MySqlDbType dbType = ConvertToMySqlType(typeName);
                // This start value is always replaced by one of the two calls below.
                ElrinexSimpleTypes simpleType = ElrinexSimpleTypes.CCMemo;

                // With a length, text types can narrow to CCText; without one, the size is 0 and
                // text types stay CCMemo.
                if (field.Table.Columns.Contains("CHARACTER_MAXIMUM_LENGTH") && !DBNull.Value.Equals(field["CHARACTER_MAXIMUM_LENGTH"]))
                {
                    simpleType = ConvertToSimpleType(dbType, Convert.ToInt64(field["CHARACTER_MAXIMUM_LENGTH"]));
                }
                else
                {
                    simpleType = ConvertToSimpleType(dbType);
                }

                // Date and datetime columns get a fixed DateTimePrecision of 19 whatever the row
                // says; other types keep their current value.
                if (simpleType == ElrinexSimpleTypes.CCDate || simpleType == ElrinexSimpleTypes.CCDateTime)
                    DateTimePrecision = 19;
                
                // DbDataType stores the MySqlDbType as its integer value; a name not found in
                // DataTypes arrives here as MySqlDbType.Binary, which maps to CCMemo.
                DbDataType = (int)dbType;
                SimpleType = simpleType;
            }

            if (field.Table.Columns.Contains("CHARACTER_MAXIMUM_LENGTH") && !DBNull.Value.Equals(field["CHARACTER_MAXIMUM_LENGTH"]))
            {
                // The raw boxed value is stored as it is, not converted to a number.
                CharacterMaximumLenth = field["CHARACTER_MAXIMUM_LENGTH"];
            }

            if (field.Table.Columns.Contains("NUMERIC_PRECISION") && !DBNull.Value.Equals(field["NUMERIC_PRECISION"]))
            {
                long lNumericPrecision = Convert.ToInt64(field["NUMERIC_PRECISION"]);
                // Values above int.MaxValue are clamped rather than overflowing, e.g. 4294967295
                // becomes 2147483647.
                if (lNumericPrecision <= int.MaxValue)
                {
                    NumericPrecision = Convert.ToInt32(lNumericPrecision);
                }
                else
                {
                    NumericPrecision = int.MaxValue;
                }
            }

            if (field.Table.Columns.Contains("NUMERIC_SCALE") && !DBNull.Value.Equals(field["NUMERIC_SCALE"]))
            {
                long lNumericScale = Convert.ToInt64(field["NUMERIC_SCALE"]);
                // Same clamping as for precision, so the scale always fits in an int.
                if (lNumericScale <= int.MaxValue)
                {
                    NumericScale = Convert.ToInt32(lNumericScale);
                }
                else
                {
                    NumericScale = int.MaxValue;
                }
            }
        }

        /// <summary>
        /// Finds the provider type for a MySQL type name by scanning DataTypes for a TypeName equal
        /// to the upper-cased name. The comparison is exact, so it matches only rows whose TypeName
        /// is stored in upper case. INTEGER is also accepted as the INT row. The first matching row
        /// wins, and a null DataTypes or no match yields MySqlDbType.Binary.
        /// </summary>
        private MySqlDbType ConvertToMySqlType(string typeName)
        {
            if (this.DataTypes != null)
            {
                foreach (DataRowEx row in this.DataTypes.Rows)
                {
                    if (typeName.ToUpper().Equals(row["TypeName"]))
                    {
                        // ProviderDbType must hold a boxed int for this unboxing cast.
                        return ((MySqlDbType)((int)row["ProviderDbType"]));
                    }
                    else if ("INTEGER".Equals(typeName.ToUpper()) && "INT".Equals(row["TypeName"]))
                    {
                        return ((MySqlDbType)((int)row["ProviderDbType"]));
                    }
                }
            }

            return MySqlDbType.Binary;
        }

        /// <summary>
        /// Size 0 means no known length, so string types resolve to CCMemo.
        /// </summary>
        protected virtual ElrinexSimpleTypes ConvertToSimpleType(MySqlDbType mysqlType)
        {
            return ConvertToSimpleType(mysqlType, 0);
        }

        /// <summary>
        /// Maps a MySqlDbType to the ElrinexSimpleTypes category shared across providers. Only the
        /// string group looks at size: a length from 1 to 255 gives CCText, anything else gives
        /// CCMemo. For example, VarChar with size 100 gives CCText, and with 1000 or 0 gives
        /// CCMemo. Unlisted types also fall back to CCMemo.
        /// </summary>
        protected virtual ElrinexSimpleTypes ConvertToSimpleType(MySqlDbType mysqlType, long size)
        {

            switch (mysqlType)
            {
                case MySqlDbType.MediumText:
                case MySqlDbType.LongText:
                case MySqlDbType.VarBinary:
                case MySqlDbType.Binary:
                case MySqlDbType.Blob:
                case MySqlDbType.TinyBlob:
                case MySqlDbType.MediumBlob:
                case MySqlDbType.LongBlob:
                case MySqlDbType.Set:
                case MySqlDbType.Geometry:
                // Binary-like and structured types, and Guid, are all treated as memo data.
                case MySqlDbType.Guid:
                    return (ElrinexSimpleTypes.CCMemo);
                case MySqlDbType.Bit:
                    return (ElrinexSimpleTypes.CCBoolean);
                case MySqlDbType.Byte:
                case MySqlDbType.Int16:
                case MySqlDbType.Int24:
                case MySqlDbType.Int32:
                case MySqlDbType.Int64:
                case MySqlDbType.UByte:
                case MySqlDbType.UInt16:
                case MySqlDbType.UInt24:
                case MySqlDbType.UInt32:
                case MySqlDbType.UInt64:
                    return (ElrinexSimpleTypes.CCInteger);
                case MySqlDbType.Date:
                // Year counts as a date, while Time and Newdate below count as date-time.
                case MySqlDbType.Year:
                    return (ElrinexSimpleTypes.CCDate);
                case MySqlDbType.Datetime:
                case MySqlDbType.Timestamp:
                case MySqlDbType.Time:
                case MySqlDbType.Newdate:
                    return (ElrinexSimpleTypes.CCDateTime);
                case MySqlDbType.Decimal:
                case MySqlDbType.NewDecimal:
                case MySqlDbType.Double:
                case MySqlDbType.Float:
                    return (ElrinexSimpleTypes.CCFloat);
                case MySqlDbType.String:
                // ENUM is grouped with the text types here, since its values are text labels.
                case MySqlDbType.Enum:
                case MySqlDbType.VarChar:
                case MySqlDbType.VarString:
                case MySqlDbType.TinyText:
                case MySqlDbType.Text:
                    if (size > 0 && size < 256)
                        return ElrinexSimpleTypes.CCText;
                    else
                        return (ElrinexSimpleTypes.CCMemo);
                default:
                    return (ElrinexSimpleTypes.CCMemo);
            }
        }
    }
}
