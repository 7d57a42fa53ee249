/*
 * Fills the type details of a MySql stored procedure parameter row. FillDataType looks up the
 * source row's type name in the cached DataTypes table and reads the OdbcType stored there. It
 * writes the matching DbType and an ElrinexProcParamTypes value into the destination row.
 * Depending on that value, it copies the source column size into precision, maximum length or
 * date-time precision, plus the scale for decimal-like types. Both constructors reject a null
 * provider; the connection and the optional types table go to the base class.
 */
namespace ELRINEX.Odbc.Metadata
{
    using System;
    using System.Data;
    using System.Data.Odbc;


    /// <summary>
    /// Odbc data type strategy. MySql stored procedures parameters.
    /// </summary>
    internal class OdbcMySqlProcedureParameterTypeStrategy : OdbcDataTypeStrategy
    {
        /// <summary>
        /// OdbcElrinexProvider.
        /// </summary>        
        private OdbcElrinexProvider provider;

        /// <summary>
        /// OdbcElrinexProvider.
        /// </summary>
        public OdbcElrinexProvider Provider
        {
            get
            {
                return this.provider;
            }
        }

        /// <summary>
        /// Initializes a new instance of the OdbcMySqlProcedureParameterTypeStrategy class.
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider.</param>        
        /// <param name="connection">OdbcConnection.</param>
        public OdbcMySqlProcedureParameterTypeStrategy(OdbcElrinexProvider provider,
            OdbcConnection connection)
            : base(connection)
        {
            // The provider is checked after the base constructor has already run with the
            // connection.
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
        }

        /// <summary>
        /// Initializes a new instance of the OdbcMySqlProcedureParameterTypeStrategy class.
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider.</param>        
        /// <param name="connection">OdbcConnection.</param>
        /// <param name="types">DataTypes data table.</param>
        public OdbcMySqlProcedureParameterTypeStrategy(OdbcElrinexProvider provider, OdbcConnection connection, DataTable types)
            : base(connection, types)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
        }

        /// <summary>
        /// It fills data type.
        /// </summary>
        /// <param name="sourceRow">Source data row.</param>
        /// <param name="destRow">Destination data row.</param>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // A missing row on either side makes the call a no-op.
            if (sourceRow == null || destRow == null)
            {
                return;
            }

            // A null type name or size leaves the destination row untouched,
            // not even the data type is set.
            bool invalidSource = DBNull.Value.Equals(sourceRow[DC_TYPE_NAME])
                || DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]);
            if (invalidSource)
            {
                return;
            }

            // The type name is safe to cast here because the check above ruled out DBNull.
            DataRow dtRow = GetDataTypeRecord((string)sourceRow[DC_TYPE_NAME]);
            // A type name with no entry in the cached types leaves the destination row unchanged.
            if (dtRow == null)
            {
                return;
            }

            // The value stays -1 if the cast below fails. ToProcParamType has no case for -1, so
            // the parameter becomes RecordSet.
            int providerTypeValue = -1;
            try
            {
                // If the cast works but ToDbType throws, providerTypeValue already holds the real
                // type. CCS_TYPE is then still mapped normally while the data type falls back to
                // Object.
                OdbcType providerType = (OdbcType)dtRow[DataTypeProvider];
                providerTypeValue = (int)providerType;
                // The data type column holds the DbType as an int.
                destRow[DC_DATA_TYPE] = (int)TypeConverter.ToDbType(providerType);
            }
            catch
            {
                // Falls back to Object if the cached provider type cannot be cast or converted.
                destRow[DC_DATA_TYPE] = DbType.Object;
            }

            // The OdbcType switch below is fed the cached provider type; unknown values map to
            // RecordSet.
            destRow["CCS_TYPE"] = this.ToProcParamType(providerTypeValue);
            // The value just stored is read back from the row to decide which size columns to
            // fill.
            switch ((ElrinexProcParamTypes)destRow["CCS_TYPE"])
            {
                // RecordSet and DateTime get no precision or length at all.
                case ElrinexProcParamTypes.RecordSet:
                case ElrinexProcParamTypes.DateTime:
                    break;
                case ElrinexProcParamTypes.BigInt:
                case ElrinexProcParamTypes.Numeric:
                case ElrinexProcParamTypes.Int:
                case ElrinexProcParamTypes.SmallInt:
                // Example: an Int parameter with column size 10 gets NUMERIC_PRECISION 10. Column
                // size is known not to be DBNull from the earlier check.
                case ElrinexProcParamTypes.TinyInt:
                    // Precision for integer and numeric types is taken from the column size.
                    destRow["NUMERIC_PRECISION"] = Convert.ToInt64(sourceRow[DC_COLUMN_SIZE]);
                    break;
                case ElrinexProcParamTypes.Bit:
                    // Bit always gets precision 1, whatever the source column size is.
                    destRow["NUMERIC_PRECISION"] = 1;
                    break;
                case ElrinexProcParamTypes.Char:
                case ElrinexProcParamTypes.NChar:
                case ElrinexProcParamTypes.NText:
                case ElrinexProcParamTypes.NVarChar:
                case ElrinexProcParamTypes.Text:
                case ElrinexProcParamTypes.VarChar:
                    // Character and text types store the column size as a length rather than a
                    // precision.
                    destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[DC_COLUMN_SIZE]);
                    break;
                case ElrinexProcParamTypes.Decimal:
                case ElrinexProcParamTypes.Double:
                case ElrinexProcParamTypes.Real:
                    destRow["NUMERIC_PRECISION"] = Convert.ToInt64(sourceRow[DC_COLUMN_SIZE]);
                    // Example: column size 10 with scale 2 gives precision 10 and scale 2. A
                    // DBNull scale leaves NUMERIC_SCALE unset.
                    if (!DBNull.Value.Equals(sourceRow[DC_NUMERIC_SCALE]))
                    {
                        destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[DC_NUMERIC_SCALE]);
                    }
                    break;
                case ElrinexProcParamTypes.SmallDateTime:
                case ElrinexProcParamTypes.Timestamp:
                case ElrinexProcParamTypes.Date:
                case ElrinexProcParamTypes.Time:
                    // Date and time types store the column size as their date-time precision.
                    destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[DC_COLUMN_SIZE]);
                    break;
            }
        }

        /// <summary>
        /// It gets DataTypes record.
        /// </summary>
        /// <param name="dataType">Data type name.</param>
        /// <returns>System.Data.DataRow of DataTypes or null.</returns>
        private DataRow GetDataTypeRecord(string dataType)
        {
            // Without cached types every lookup fails, so FillDataType returns before writing
            // anything.
            if (this.DataTypes == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(dataType))
            {
                return null;
            }

            // This is a linear scan using an exact, case-sensitive string comparison, and the
            // first matching row wins.
            foreach (DataRow row in this.DataTypes.Rows)
            {
                if (object.Equals(row[DT_TYPE_NAME], dataType))
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// MySql proc param type converter.
        /// </summary>
        /// <param name="providerType">System.Data.Odbc.OdbcType value.</param>
        /// <returns>ElrinexProcParamTypes.</returns>
        private ElrinexProcParamTypes ToProcParamType(int providerType)
        {
            // Only these twenty OdbcType members have their own mapping.
            switch ((OdbcType)providerType)
            {
                case OdbcType.BigInt:
                    return ElrinexProcParamTypes.BigInt;
                case OdbcType.Bit:
                    return ElrinexProcParamTypes.Bit;
                case OdbcType.Char:
                    return ElrinexProcParamTypes.Char;
                case OdbcType.Date:
                    return ElrinexProcParamTypes.Date;
                case OdbcType.DateTime:
                    return ElrinexProcParamTypes.DateTime;
                case OdbcType.Decimal:
                    return ElrinexProcParamTypes.Decimal;
                case OdbcType.Double:
                    return ElrinexProcParamTypes.Double;
                case OdbcType.Int:
                    return ElrinexProcParamTypes.Int;
                case OdbcType.NChar:
                    return ElrinexProcParamTypes.NChar;
                case OdbcType.NText:
                    return ElrinexProcParamTypes.NText;
                case OdbcType.NVarChar:
                    return ElrinexProcParamTypes.NVarChar;
                case OdbcType.Numeric:
                    return ElrinexProcParamTypes.Numeric;
                case OdbcType.Real:
                    return ElrinexProcParamTypes.Real;
                case OdbcType.SmallDateTime:
                    return ElrinexProcParamTypes.SmallDateTime;
                case OdbcType.SmallInt:
                    return ElrinexProcParamTypes.SmallInt;
                case OdbcType.Text:
                    return ElrinexProcParamTypes.Text;
                case OdbcType.Time:
                    return ElrinexProcParamTypes.Time;
                case OdbcType.Timestamp:
                    return ElrinexProcParamTypes.Timestamp;
                case OdbcType.TinyInt:
                    return ElrinexProcParamTypes.TinyInt;
                case OdbcType.VarChar:
                    return ElrinexProcParamTypes.VarChar;

                default:
                    // Every other value ends here, for example OdbcType.Binary,
                    // OdbcType.UniqueIdentifier or the -1 left by a failed cast.
                    return ElrinexProcParamTypes.RecordSet;
            }
        }
    }
}
