using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Container class for DataTypes strategy which fill column data from output DataRow for specific PostgreSQL queries
    /// </summary>
    class OdbcPostgresProcParamDataTypesStrategy : OdbcDataTypeStrategy
    {
        private OdbcElrinexProvider provider;
        /// <summary>
        /// OdbcElrinexProvider for obtaining API entry points and connection state
        /// </summary>
        public OdbcElrinexProvider Provider { get { return provider; } }

        #region Constructors

        /// <summary>
        /// Constructor for DataTypesStrategy implementation for PostgreSQL queries.
        /// This implementation uses OdbcElrinexProvider as a running API entry point and OdbcConnection as a source connection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        public OdbcPostgresProcParamDataTypesStrategy(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(connection)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;
        }

        /// <summary>
        /// Constructor for DataTypesStrategy implementation for PostgreSQL queries.
        /// This implementation uses OdbcElrinexProvider as a running API entry point and OdbcConnection as a source connection.
        /// Takes dataTypes table from query for the list of available datatypes
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        /// <param name="dataTypes">DataTable with a list of available data types for this connection</param>
        public OdbcPostgresProcParamDataTypesStrategy(OdbcElrinexProvider provider, OdbcConnection connection, DataTable dataTypes)
            : base(connection, dataTypes)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Parses source row from query and fills destination DataRowEx's values
        /// </summary>
        /// <param name="sourceRow">Source DataRow</param>
        /// <param name="destRow">Destination DataRowEx</param>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
           
            // If no matching type row is found, or its provider type is DBNull, destRow is left
            // unchanged.
            DataRow dataTypeRow = GetDataTypeRow(sourceRow);
            if (dataTypeRow != null && !DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.PG_DATATYPES_PROVIDER_DB_TYPE]))
            {

                // The provider type is an OdbcType; it is converted to DbType before ToProcParamType.
                int typeId = (int)dataTypeRow[OdbcColumnsNames.PG_DATATYPES_PROVIDER_DB_TYPE];
                destRow[DC_DATA_TYPE] = ToDbType((OdbcType)typeId);
                destRow["CCS_TYPE"] = ToProcParamType((int)ToDbType((OdbcType)typeId));

                // CCS_TYPE holds a ElrinexProcParamTypes value but is switched on as ElrinexSimpleTypes,
                // so the cases match by the numeric values the two enums share.
                switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                {
                    case (ElrinexSimpleTypes.CCText):
                    case (ElrinexSimpleTypes.CCMemo):
                        {
                            if (!DBNull.Value.Equals(sourceRow[DC_BUFFER_LENGTH]))
                                destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[DC_BUFFER_LENGTH]);
                            if (!DBNull.Value.Equals(sourceRow[DC_CHAR_OCTET_LENGTH]))
                                destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[DC_CHAR_OCTET_LENGTH]);
                            break;
                        }
                    case (ElrinexSimpleTypes.CCInteger):
                    case (ElrinexSimpleTypes.CCFloat):
                    case (ElrinexSimpleTypes.CCSingle):
                        {
                            // NUMERIC_PRECISION is filled from the column size, which holds the
                            // precision for numeric types.
                            if (!DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                            if (!DBNull.Value.Equals(sourceRow[DC_NUMERIC_SCALE]))
                                destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[DC_NUMERIC_SCALE]);
                            break;
                        }
                    case (ElrinexSimpleTypes.CCBoolean):
                        {
                            // 1 for Boolean, see wiki http://en.wikipedia.org/wiki/Boolean_data_type
                            destRow["NUMERIC_PRECISION"] = 1;
                            break;
                        }
                    case (ElrinexSimpleTypes.CCTime):
                    case (ElrinexSimpleTypes.CCDate):
                    case (ElrinexSimpleTypes.CCDateTime):
                        {
                            // For date and time types, the column size is stored as the precision.
                            if (!DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]))
                                destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[DC_COLUMN_SIZE]);
                            break;
                        }
                }

            }
        }

        /// <summary>
        /// Gets DataRow from DataTypes for specific source PostgreSQL DataRow query
        /// DataTypes is a table of datatypes which are supported by PostgreSql
        /// </summary>
        /// <param name="sourceRow">Source DataRow</param>
        /// <returns>DataRow with datatype for the specific source query DataRow</returns>
        public DataRow GetDataTypeRow(DataRow sourceRow)
        {
            // Returns null when either input is missing or no type row matches.
            if (sourceRow == null || DataTypes == null)
                return null;

            // This is a linear scan that returns the first row whose SQL type equals the column's
            // type. Both values are unboxed as short, so any other boxed type throws
            // InvalidCastException.
            foreach (DataRow dataTypesRow in DataTypes.Rows)
                if ((short)dataTypesRow[OdbcColumnsNames.PG_DATATYPES_SQL_TYPE] == (short)sourceRow[OdbcColumnsNames.PG_COLUMN_DATA_TYPE])
                    return dataTypesRow;

            return null;

        }

        /// <summary>
        /// Converts integer data type from PostgreSQL provider type to ElrinexProcParamType
        /// </summary>
        /// <param name="providerType">Integer provider type</param>
        /// <returns>ElrinexProcParamType</returns>
        public ElrinexProcParamTypes ToProcParamType(int providerType)
        {
            // The integer is interpreted as a DbType value.
            switch ((DbType)providerType)
            {
                case (DbType.VarNumeric):
                case (DbType.Currency):
                    {
                        return ElrinexProcParamTypes.Numeric;
                    }
                case (DbType.Boolean):
                    {
                        return ElrinexProcParamTypes.Bit;
                    }
                case (DbType.Byte):
                case (DbType.SByte):
                    {
                        return ElrinexProcParamTypes.TinyInt;
                    }
                case (DbType.Date):
                    {
                        return ElrinexProcParamTypes.Date;
                    }
                case (DbType.DateTime):
                case (DbType.Time):
                case (DbType.DateTimeOffset):
                    {
                        return ElrinexProcParamTypes.DateTime;
                    }
                case (DbType.Decimal):
                    {
                        return ElrinexProcParamTypes.Decimal;
                    }
                case (DbType.Double):
                    {
                        return ElrinexProcParamTypes.Double;
                    }
                // Guids are reported as text.
                case (DbType.Guid):
                    {
                        return ElrinexProcParamTypes.Text;
                    }
                case (DbType.Int16):
                case (DbType.UInt16):
                    {
                        return ElrinexProcParamTypes.SmallInt;
                    }
                case (DbType.Int32):
                // Both 32- and 64-bit integers, signed and unsigned, map to Int.
                case (DbType.Int64):
                case (DbType.UInt32):
                case (DbType.UInt64):
                    {
                        return ElrinexProcParamTypes.Int;
                    }
                case (DbType.Object):
                case (DbType.Binary):
                    {
                        return ElrinexProcParamTypes.RecordSet;
                    }
                case (DbType.Single):
                    {
                        return ElrinexProcParamTypes.Real;
                    }
                case (DbType.AnsiString):
                case (DbType.AnsiStringFixedLength):
                case (DbType.StringFixedLength):
                case (DbType.String):
                    {
                        return ElrinexProcParamTypes.Text;
                    }
                // Any DbType not listed, such as Xml or VarNumeric's relatives, falls back to
                // RecordSet, the same as Object and Binary.
                default:
                    {
                        return ElrinexProcParamTypes.RecordSet;
                    }
            }
        }
        #endregion
    }
}
