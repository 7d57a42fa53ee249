/*
 * Fills ELRINEX column type attributes for PostgreSQL ODBC column records, finding the DataTypes
 * schema row by numeric SQL type code rather than by type name. Once a row matches, its provider
 * type goes through the inherited ToOleDbTypes and ToSimpleType, and the simple type decides which
 * length, precision and scale values are copied. When no row matches, fixed fallback values are
 * written so the type fields are still set. Column names come from OdbcColumnsNames instead of the
 * base class constants.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Fills data type related column attributes for PostgreSQL.
	/// </summary>
	internal class OdbcPostgresDataTypeStrategy : OdbcDataTypeStrategy
	{
        private OdbcElrinexProvider provider;
        public OdbcElrinexProvider Provider 
        {
            get { return this.provider; }
        }

		public OdbcPostgresDataTypeStrategy(
            OdbcElrinexProvider provider,
			OdbcConnection connection) 
			: base(connection)
		{
			// A provider is required; null raises ArgumentNullException before the field is set.
			if (provider == null)
				throw new ArgumentNullException("provider");

            this.provider = provider;
		}

		public OdbcPostgresDataTypeStrategy(
			OdbcElrinexProvider provider,
            OdbcConnection connection, 
			DataTable dataTypes) 
			: base(connection, dataTypes)
        {
			if (provider == null)
				throw new ArgumentNullException("provider");

            this.provider = provider;
        }

        /// <summary>
        /// Unlike the base method, this one does not call TestDestRow. If sourceRow is null or
        /// DataTypes is missing, GetDataTypeRow returns null and the fallback branch runs.
        /// </summary>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            DataRow dataTypeRow = GetDataTypeRow(sourceRow);
            if (dataTypeRow != null &&
                 !DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.PG_DATATYPES_PROVIDER_DB_TYPE]))
            {
                // Direct unboxing requires the provider type column to hold an Int32.
                int providerDbType = (int)dataTypeRow[OdbcColumnsNames.PG_DATATYPES_PROVIDER_DB_TYPE];

                // fill data type name
                destRow[DC_DATA_TYPE] = this.ToOleDbTypes(providerDbType);

                // fill simple type
                bool isLong = false;
                // A null IsLong counts as false, so the simple type is still computed from the
                // provider type alone.
                if (!DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.PG_DATATYPES_IS_LONG])) 
                    isLong = (bool)dataTypeRow[OdbcColumnsNames.PG_DATATYPES_IS_LONG];
                destRow["CCS_TYPE"] = this.ToSimpleType(providerDbType, isLong);
                
                // fill native type
                if (!DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.PG_DATATYPES_NATIVE_TYPE_NAME])) 
                    destRow["NATIVE_TYPE"] = Type.GetType((string)dataTypeRow[OdbcColumnsNames.PG_DATATYPES_NATIVE_TYPE_NAME]);
                
                // fill other values
                switch((ElrinexSimpleTypes)destRow["CCS_TYPE"])
                {
                    // MAX_LENGTH comes from the column record, but OCTET_LENGTH comes from the
                    // data type row's column size, so it reflects the type rather than the
                    // individual column.
                    case ElrinexSimpleTypes.CCText:
                    case ElrinexSimpleTypes.CCMemo:
                        // fill max length
                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_MAX_LENGTH]))
                            destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.PG_COLUMN_MAX_LENGTH]);
                        
                        // fill octet length
                        if (!DBNull.Value.Equals(dataTypeRow[OdbcColumnsNames.PG_DATATYPES_COLUMN_SIZE]))
                            destRow["OCTET_LENGTH"] = Convert.ToInt64(dataTypeRow[OdbcColumnsNames.PG_DATATYPES_COLUMN_SIZE]);
                        break;
                    
                    case ElrinexSimpleTypes.CCInteger:
                    case ElrinexSimpleTypes.CCFloat:
                    case ElrinexSimpleTypes.CCSingle:
                        // fill numeric precision
                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]))
                            destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]);
                        
                        // fill numeric scale
                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_SCALE]))
                            destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_SCALE]);
                        break;

                    // Booleans always get NUMERIC_PRECISION 1, whatever the record says.
                    case ElrinexSimpleTypes.CCBoolean:
                        destRow["NUMERIC_PRECISION"] = 1;
                        break;

                    case ElrinexSimpleTypes.CCDateTime:
                    case ElrinexSimpleTypes.CCDate:
                    // Date and time precision is read from the record's numeric precision column.
                    case ElrinexSimpleTypes.CCTime:
                        // fill precision
                        if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]))
                            destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]);
                        break;

                    default: break;
                }
            }
            // else if we found no usable data type row, then these attrs must be initialized by defaults
            else
            {
                // With no usable type row, the column is described as a generic object of memo
                // simple type.
                destRow[DC_DATA_TYPE] = DbType.Object;
                destRow["CCS_TYPE"] = ElrinexSimpleTypes.CCMemo;
                destRow["NATIVE_TYPE"] = typeof(object);
            }
        }

        /// <summary>
        /// Returns the first DataTypes row whose SQL type code equals the record's data type code.
        /// Both values are unboxed as short, so each must hold an Int16, and types that share a
        /// code resolve to whichever row comes first.
        /// </summary>
        public DataRow GetDataTypeRow(DataRow sourceRow)
        {
            if (sourceRow == null || DataTypes == null)
                return null;

            foreach(DataRow row in DataTypes.Rows)
                if ((short)row[OdbcColumnsNames.PG_DATATYPES_SQL_TYPE] == 
                    (short)sourceRow[OdbcColumnsNames.PG_COLUMN_DATA_TYPE])
                    return row;

            return null;
        }
    }
}
