/*
 * Abstract base for MySQL type strategies: it holds an optional data-types table and maps a
 * MySqlDbType, together with a long-column flag, to an ElrinexSimpleTypes category. The reader
 * strategy calls ToSimpleType with the ProviderType and IsLong values from a schema row, then uses
 * the category to decide which size fields to copy.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using ELRINEX.Common;
using ELRINEX.Common.Metadata;

namespace ELRINEX.MySqlNative
{
    /// <summary>
    /// MySql parse data type strategy.
    /// </summary>
    internal abstract class MySqlParseDataTypeStrategy :  DataTypesStrategy
    {
        #region init
        /// <summary>
        /// Leaves DataTypes null, so a strategy built this way carries no data-types table.
        /// </summary>
        public MySqlParseDataTypeStrategy()
        {
            DataTypes = null;
        }

        /// <summary>
        /// Accepts any table, including null; nothing here checks its columns.
        /// </summary>
        public MySqlParseDataTypeStrategy(DataTable dataTypes)
        {
            DataTypes = dataTypes;
        }
        #endregion

        #region implementation
        /// <summary>
        /// Converts provider type into simple one.
        /// Returns <see cref="ElrinexSimpleTypes.CCMemo"/> if <paramref name="providerType"/> is unknown.
        /// </summary>
        /// <param name="providerType"><see href="http://dev.mysql.com/doc/refman/5.0/en/connector-net-data-types.html">Data types description</see></param>
        /// <param name="isLong">Whether a text column is long.</param>
        public ElrinexSimpleTypes ToSimpleType(MySqlDbType providerType, bool isLong)
        {
            // No case throws, so every provider value yields some category.
            switch (providerType)
            {
                // Every signed and unsigned integer width maps to the same category, whatever its
                // byte size.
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
                    {
                        return ElrinexSimpleTypes.CCInteger;
                    }
                // Year is treated as a date, not as an integer.
                case MySqlDbType.Date:
                case MySqlDbType.Newdate:
                case MySqlDbType.Year:
                    {
                        return ElrinexSimpleTypes.CCDate;
                    }
                case MySqlDbType.DateTime:
                case MySqlDbType.Timestamp:
                    {
                        return ElrinexSimpleTypes.CCDateTime;
                    }
                // Exact decimals share CCFloat with binary floating types, so the reader strategy
                // handles their precision and scale on the same path.
                case MySqlDbType.Decimal:
                case MySqlDbType.Double:
                case MySqlDbType.Float:
                case MySqlDbType.NewDecimal:
                    {
                        return ElrinexSimpleTypes.CCFloat;
                    }
                // Only isLong separates memo from text; a LongText column with isLong false still
                // yields CCText.
                case MySqlDbType.String:
                // Enum values are text labels, so enum columns are text.
                case MySqlDbType.Enum:
                case MySqlDbType.VarChar:
                case MySqlDbType.VarString:
                case MySqlDbType.TinyText:
                case MySqlDbType.MediumText:
                case MySqlDbType.LongText:
                case MySqlDbType.Text:
                    {
                        if (isLong) return ElrinexSimpleTypes.CCMemo;
                        else return ElrinexSimpleTypes.CCText;
                    }
                // Guid ignores isLong and is always CCText.
                case MySqlDbType.Guid:
                    {
                        return ElrinexSimpleTypes.CCText;
                    }
                case MySqlDbType.Time:
                    {
                        return ElrinexSimpleTypes.CCTime;
                    }
                case MySqlDbType.Bit:
                    {
                        return ElrinexSimpleTypes.CCBoolean;
                    }
                // Unlisted types, such as Blob or Set, fall back to CCMemo, the same category that
                // long text columns get.
                default:
                    {
                        return ElrinexSimpleTypes.CCMemo;
                    }
            }
        }
        #endregion
    }
}
