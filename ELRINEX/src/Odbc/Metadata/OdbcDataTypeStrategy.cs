/*
 * Translates one ODBC column record (a row of driver column metadata) into the type-related
 * attributes of an ELRINEX column row. FillDataType finds the matching row of the DataTypes schema
 * table by type name. It converts that row's ProviderDbType through ToOleDbTypes and ToSimpleType,
 * then uses the resulting simple type to pick which length, precision and scale values to copy
 * from the source record. DataTypes is shared state: it must come from the three-argument
 * constructor, or from FetchDataTypes on an open connection, before FillDataType writes anything.
 * Derived strategies reuse FindDataTypeRow and the type mappings while adjusting driver-specific
 * metadata first.
 */
using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Maps ODBC column records onto ELRINEX column records by matching each column's type name
    /// against the driver's DataTypes schema collection. Subclasses override FillDataType for
    /// drivers whose metadata deviates from the standard ODBC columns.
    /// </summary>
    public class OdbcDataTypeStrategy : ELRINEX.Common.Metadata.DataTypesStrategy
	{
        /// <summary>
        /// Column names read from rows of the DataTypes schema collection, which FindDataTypeRow
        /// returns.
        /// </summary>
        protected const string DataTypesCollection = "DataTypes"; 
        protected const string DT_TYPE_NAME = "TypeName"; 
        protected const string DataTypeProvider = "ProviderDbType"; 
        protected const string DT_IS_LONG = "IsLong"; 
        protected const string DT_NATIVE_TYPE = "DataType"; 
        protected const string DT_DATA_TYPE = "SQLType";
        /// <summary>
        /// Although grouped with the DataTypes names, this name is read from the source column
        /// record and written to the destination row under the same name.
        /// </summary>
        protected const string DT_IS_NULLABLE = "IS_NULLABLE";
        
        protected const string DT_COLUMN_SIZE = "ColumnSize";
		/// <summary>
		/// ParseBool compares against this exact text with case, so "yes" or "NO" both yield false.
		/// </summary>
		protected const string ODBC_TRUE = "YES"; 

		/// <summary>
		/// Column names read from the ODBC column record passed as sourceRow; DC_DATA_TYPE is also
		/// the destination column that TestDestRow requires.
		/// </summary>
		protected const string DC_TYPE_NAME = "TYPE_NAME"; 
		protected const string DC_COLUMN_SIZE = "COLUMN_SIZE"; 
        protected const string DC_BUFFER_LENGTH = "BUFFER_LENGTH"; 
        protected const string DC_CHAR_OCTET_LENGTH = "CHAR_OCTET_LENGTH"; 
        protected const string DC_NUMERIC_SCALE = "DECIMAL_DIGITS";

        protected const string DC_DATA_TYPE = "DATA_TYPE"; 
        
        private OdbcConnection connection;
        public OdbcConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public OdbcDataTypeStrategy()
        {
            this.connection = null;
            this.DataTypes = null;
        }
        
        /// <summary>
        /// Constructor. Initializes the object.
        /// </summary>
        /// <param name="connection">ADO.NET connection object.</param>
        public OdbcDataTypeStrategy(OdbcConnection connection)
        {
            this.connection = connection;
            this.DataTypes = null;
        }
        
        /// <summary>
        /// Constructor. Initializes the object.
        /// </summary>
        /// <param name="connection">ADO.NET connection object.</param>
        /// <param name="dataTypes">Data types collection.</param>
        public OdbcDataTypeStrategy(OdbcConnection connection, DataTable dataTypes)
        {
            this.connection = connection;
            this.DataTypes = dataTypes;
        }

        /// <summary>
        /// Fetches the data types collection to use while
        /// filling column records.
        /// </summary>
        public virtual void FetchDataTypes() 
        {
            // An absent or non-open connection is not an error: the method returns and DataTypes
            // keeps its previous value, which may still be null, so FillDataType would then do
            // nothing.
            if (connection == null || connection.State != System.Data.ConnectionState.Open)
                return;

            try
            {
                DataTypes = connection.GetSchema(DataTypesCollection);
            }
            catch(Exception ex)
            {
                // Failures from GetSchema are logged and then passed on to the caller, leaving
                // DataTypes unchanged.
                Logger.WriteError(0, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Fills data type related column attributes.
        /// </summary>
        /// <infrastructure>
        /// This tries to find an appropriate source for values
        /// for ELRINEX columns in the following sequence:
		/// 1) Find data type by type name in data types collection.
        /// 2) Get OLE DB type and ELRINEX column type from provider type.
        /// 3) Fill ELRINEX column attributes by ELRINEX column type.
        /// 4) Get native type from data types collection.
        /// </infrastructure>
        /// <param name="sourceRow">Source data row with ODBC attributes.</param>
        /// <param name="destRow">Destination data row with ElriNex column attributes.</param>
        /// <exception cref="ArgumentException">Thrown when destRow does not contain necessary columns.</exception>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // Null input or a missing DataTypes collection makes the call a silent no-op that
            // leaves destRow untouched.
            if (sourceRow == null || destRow == null || DataTypes == null)
                return;

            // Only a missing DATA_TYPE column on the destination table raises ArgumentException;
            // other destination columns such as CCS_TYPE or MAX_LENGTH are assumed to exist.
            if (!TestDestRow(destRow))
                throw new ArgumentException();

            
            // When no DataTypes row has the same type name, nothing is written, not even
            // IS_NULLABLE.
            DataRow dataTypeRow = this.FindDataTypeRow(sourceRow);
            if (dataTypeRow != null)
            {
                // fill data type value
                if (!DBNull.Value.Equals(dataTypeRow[DataTypeProvider])) 
                {
                    // ProviderDbType holds an OdbcType value as an integer, and both mappings
                    // below interpret it through that enum.
                    int providerType = Convert.ToInt32(dataTypeRow[DataTypeProvider]);

                    destRow[DC_DATA_TYPE] = this.ToOleDbTypes(providerType);

                    // CCS_TYPE must be written before the switch because the switch reads it back
                    // from destRow; a null IsLong skips both the simple type and all size fields.
                    if (!DBNull.Value.Equals(dataTypeRow[DT_IS_LONG]))
                    {
                        // fill simple type value (simple type is required to use further)
                        destRow["CCS_TYPE"] = this.ToSimpleType(providerType,
                            Convert.ToBoolean(dataTypeRow[DT_IS_LONG]));

                        // fill other data fields
                        switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                        {
                            // Numeric-like types take precision from COLUMN_SIZE and scale from
                            // DECIMAL_DIGITS: a record with COLUMN_SIZE 10 and DECIMAL_DIGITS 2
                            // gives NUMERIC_PRECISION 10 and NUMERIC_SCALE 2, while a scale of 0
                            // leaves NUMERIC_SCALE unset. The cast to short unboxes, so
                            // DECIMAL_DIGITS must hold an Int16.
                            case ElrinexSimpleTypes.CCInteger:
                            case ElrinexSimpleTypes.CCFloat:
							case ElrinexSimpleTypes.CCBoolean:
							case ElrinexSimpleTypes.CCSingle:
                                // fill precision
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);

                                // fill scale
                                if (!DBNull.Value.Equals(sourceRow[DC_NUMERIC_SCALE]) &&
                                     ((short)sourceRow[DC_NUMERIC_SCALE]) != 0)
                                        destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[DC_NUMERIC_SCALE]);
                                break;

                            // Date and time types reuse COLUMN_SIZE as DATE_TIME_PRECISION.
                            case ElrinexSimpleTypes.CCDate:
                            case ElrinexSimpleTypes.CCDateTime:
                            case ElrinexSimpleTypes.CCTime:
                                // fill precision
                                destRow["DATE_TIME_PRECISION"] = Convert.ToInt32(sourceRow[DC_COLUMN_SIZE]);
                                break;

                            // Text and memo columns get MAX_LENGTH through GetMaxLength;
                            // OCTET_LENGTH is copied from CHAR_OCTET_LENGTH only when that value
                            // is not null.
                            case ElrinexSimpleTypes.CCText:
                            case ElrinexSimpleTypes.CCMemo:
                                // fill max length
                                destRow["MAX_LENGTH"] = GetMaxLength(sourceRow);

                                // fill octet length
                                if (!DBNull.Value.Equals(sourceRow[DC_CHAR_OCTET_LENGTH]))
                                    destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[DC_CHAR_OCTET_LENGTH]);
                                
                                break;
                        }
                    }

                    // Type.GetType resolves the DataType string, such as "System.String", to a
                    // Type; a name it cannot resolve gives null.
                    if (!DBNull.Value.Equals(dataTypeRow[DT_NATIVE_TYPE]))
                        destRow["NATIVE_TYPE"] = Type.GetType((string)dataTypeRow[DT_NATIVE_TYPE]);
                }

                // fill "IS_NULLABLE" attribute if applicable 
                if (!DBNull.Value.Equals(sourceRow[DT_IS_NULLABLE])) 
                    destRow[DT_IS_NULLABLE] = this.ParseBool((string)sourceRow[DT_IS_NULLABLE]);
            }
        }

        /// <summary>
        /// Converts COLUMN_SIZE to a long for MAX_LENGTH. A null row or null size gives DBNull; a
        /// value too large for Int64, or a negative one, gives Int64.MaxValue; any other conversion
        /// failure gives DBNull. For example, -1 becomes Int64.MaxValue and 255 stays 255.
        /// </summary>
        private object GetMaxLength(DataRow row)
        {
            if (row == null || Convert.IsDBNull(row[DC_COLUMN_SIZE]))
                return DBNull.Value;

            long res;
            try
            {
                res = Convert.ToInt64(row[DC_COLUMN_SIZE]);
            }
            catch (OverflowException)
            {
                return Int64.MaxValue;
            }
            catch (Exception)
            {
                return DBNull.Value;
            }

            if (res < 0)
                return Int64.MaxValue;

            return res;
        }
        
		/// <summary>
		/// Checks if data row is appropriate for filling.
		/// </summary>
		/// <param name="destRow">Data row to test.</param>
		/// <returns>True if data table is a valid column table.</returns>
		private bool TestDestRow(DataRowEx destRow) 
		{
            // Only the DATA_TYPE column is checked.
            return (destRow != null) && destRow.Table.Columns.Contains(DC_DATA_TYPE);
		}

		/// <summary>
		/// Finds appropriate row of data types collection for specific column.
		/// </summary>
		/// <param name="columnRecord">Data row corresponding to specific column.</param>
		/// <returns>Data row of data types collection with the same type name.</returns>
		protected DataRow FindDataTypeRow(DataRow columnRecord)
		{
            // Returns null when DataTypes, the record, its TYPE_NAME column or its TYPE_NAME value
            // is missing.
            if (DataTypes == null)
                return null;

            if (columnRecord == null ||
                !columnRecord.Table.Columns.Contains(DC_TYPE_NAME) ||
                DBNull.Value.Equals(columnRecord[DC_TYPE_NAME]))
                return null;

			// object.Equals compares the raw values, so type names must match exactly, including
			// case, and the first matching row in DataTypes wins.
			foreach (DataRow dataTypeRow in this.DataTypes.Rows) 
			{
				if (object.Equals(dataTypeRow[DT_TYPE_NAME], columnRecord[DC_TYPE_NAME]))
					return dataTypeRow;
			}

			return null;
		}

        /// <summary>
        /// Maps an OdbcType code to its OLE DB counterpart. Several ODBC types share a target, for
        /// example Binary, Image and VarBinary all become DBTYPE_BYTES, and any unlisted code
        /// becomes DBTYPE_VARIANT.
        /// </summary>
        protected virtual DBTYPEENUM ToOleDbTypes(int odbcProviderDbType)
        {
            switch ((OdbcType)odbcProviderDbType)
            {
                case OdbcType.BigInt: return DBTYPEENUM.DBTYPE_I8;
                case OdbcType.Binary: return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.Bit: return DBTYPEENUM.DBTYPE_BOOL;
                case OdbcType.Char: return DBTYPEENUM.DBTYPE_STR;
                case OdbcType.Date: return DBTYPEENUM.DBTYPE_DBDATE;
                case OdbcType.DateTime: return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.Decimal: return DBTYPEENUM.DBTYPE_DECIMAL;
                case OdbcType.Double: return DBTYPEENUM.DBTYPE_R8;
                case OdbcType.Image: return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.Int: return DBTYPEENUM.DBTYPE_I4;
                case OdbcType.NChar: 
                case OdbcType.NText:
                case OdbcType.NVarChar: return DBTYPEENUM.DBTYPE_BSTR;
                case OdbcType.Numeric: return DBTYPEENUM.DBTYPE_NUMERIC;
                case OdbcType.Real: return DBTYPEENUM.DBTYPE_R4;
                case OdbcType.SmallDateTime: return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.SmallInt: return DBTYPEENUM.DBTYPE_I2;
                case OdbcType.Text: return DBTYPEENUM.DBTYPE_STR;
                case OdbcType.Time: return DBTYPEENUM.DBTYPE_DBTIME;
                case OdbcType.Timestamp: return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
                case OdbcType.TinyInt: return DBTYPEENUM.DBTYPE_I1;
                case OdbcType.UniqueIdentifier: return DBTYPEENUM.DBTYPE_GUID;
                case OdbcType.VarBinary: return DBTYPEENUM.DBTYPE_BYTES;
                case OdbcType.VarChar: return DBTYPEENUM.DBTYPE_STR;
                default: return DBTYPEENUM.DBTYPE_VARIANT;
            }
        }

        /// <summary>
        /// Groups provider types into the ELRINEX simple types that FillDataType switches on. A
        /// true isLong takes precedence over the type, so a VarChar flagged IsLong becomes CCMemo
        /// instead of CCText.
        /// </summary>
        protected virtual ElrinexSimpleTypes ToSimpleType(int providerType, bool isLong)
        {
            if (isLong)
                return ElrinexSimpleTypes.CCMemo;

            switch (providerType)
            {
                case (int)OdbcType.Int:
				case (int)OdbcType.SmallInt:
				case (int)OdbcType.BigInt:
				case (int)OdbcType.TinyInt:
                    return ElrinexSimpleTypes.CCInteger;

                case (int)OdbcType.Binary:
                case (int)OdbcType.VarBinary:
				case (int)OdbcType.Image:
                    return ElrinexSimpleTypes.CCMemo;

				case (int)OdbcType.Bit:
                    return ElrinexSimpleTypes.CCBoolean;

                case (int)OdbcType.Char:
				case (int)OdbcType.NVarChar:
                case (int)OdbcType.NChar:
                case (int)OdbcType.VarChar:
                case (int)OdbcType.UniqueIdentifier:
                case (int)OdbcType.Text:
                case (int)OdbcType.NText:
                    return ElrinexSimpleTypes.CCText;

                case (int)OdbcType.Date:
                    return ElrinexSimpleTypes.CCDate;

                case (int)OdbcType.DateTime:
                case (int)OdbcType.SmallDateTime:
                    return ElrinexSimpleTypes.CCDateTime;

                case (int)OdbcType.Double:
                case (int)OdbcType.Decimal:
                case (int)OdbcType.Numeric:
                case (int)OdbcType.Real:
                    return ElrinexSimpleTypes.CCFloat;

                // Time and Timestamp map to CCTime, while DateTime and SmallDateTime map to
                // CCDateTime.
                case (int)OdbcType.Time:
                case (int)OdbcType.Timestamp:
                    return ElrinexSimpleTypes.CCTime;

                // Unlisted codes fall back to CCMemo, which makes FillDataType fill MAX_LENGTH and
                // OCTET_LENGTH for them.
                default:
                    return ElrinexSimpleTypes.CCMemo;
            }
        }

        /// <summary>
        /// Maps an OdbcType to a System.Data.DbType; Numeric becomes VarNumeric, Image becomes
        /// Object, and any unlisted value becomes Object.
        /// </summary>
        protected DbType ToDbType(OdbcType odbcType)
        {
            switch (odbcType)
            {
                case OdbcType.BigInt: return DbType.Int64;
                case OdbcType.Binary: return DbType.Binary;
                case OdbcType.Bit: return DbType.Boolean;
                case OdbcType.Char: return DbType.String;
                case OdbcType.Date: return DbType.Date;
                case OdbcType.DateTime: return DbType.DateTime;
                case OdbcType.Decimal: return DbType.Decimal;
                case OdbcType.Double: return DbType.Double;
                case OdbcType.Image: return DbType.Object;
                case OdbcType.Int: return DbType.Int32;
                case OdbcType.NChar: return DbType.String;
                case OdbcType.NText: return DbType.String;
                case OdbcType.NVarChar: return DbType.String;
                case OdbcType.Numeric: return DbType.VarNumeric;
                case OdbcType.Real: return DbType.Single;
                case OdbcType.SmallDateTime: return DbType.DateTime;
                case OdbcType.SmallInt: return DbType.Int16;
                case OdbcType.Text: return DbType.String;
                case OdbcType.Time: return DbType.Time;
                case OdbcType.Timestamp: return DbType.DateTime;
                case OdbcType.TinyInt: return DbType.Byte;
                case OdbcType.UniqueIdentifier: return DbType.Guid;
                case OdbcType.VarBinary: return DbType.Binary;
                case OdbcType.VarChar: return DbType.String;
                default: return DbType.Object;
            }
        }

        /// <summary>
        /// A null string compares unequal to ODBC_TRUE and returns false.
        /// </summary>
        protected virtual bool ParseBool(string odbcBoolValue)
        {
            return (string.Equals(odbcBoolValue, ODBC_TRUE));
        }
    }
}
