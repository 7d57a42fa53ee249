/*
 * Fills the type-related columns of one result row for a PostgreSQL ODBC driver, extending the
 * ANSI conversion strategy. The column's SQL type code is matched against the data-types table. A
 * match that carries a provider type sets the OLE DB type, the simple type and the CLR type, and
 * the simple type then chooses which size fields are copied. Without a usable match, the row falls
 * back to Object, CCMemo and object.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class PostgresOdbcConvertDataTypesStrategy : AnsiOdbcConvertDataTypesStrategy
	{
		public override void FillDataType(DataTableEx dataTypes, DataRow sourceRow, DataRowEx destRow)
		{
			DataRowEx dataTypesRow = GetDataTypeRow(dataTypes, sourceRow);			

			if (dataTypesRow != null && ! DBNull.Value.Equals(dataTypesRow[OdbcColumnsNames.PG_DATATYPES_PROVIDER_DB_TYPE]))
			{				
				int providerDbType = (int)dataTypesRow[OdbcColumnsNames.PG_DATATYPES_PROVIDER_DB_TYPE];
				destRow[DC_DATA_TYPE] = ToOleDbTypes(providerDbType);						

				bool isLong = false;
				
				if (! DBNull.Value.Equals(dataTypesRow[OdbcColumnsNames.PG_DATATYPES_IS_LONG]))
					isLong = (bool)dataTypesRow[OdbcColumnsNames.PG_DATATYPES_IS_LONG];
				
				destRow["CCS_TYPE"] = ToSimpleType(providerDbType, isLong);

				if (! DBNull.Value.Equals(dataTypesRow[OdbcColumnsNames.PG_DATATYPES_NATIVE_TYPE_NAME]))
					destRow["NATIVE_TYPE"] = Type.GetType((string)dataTypesRow[OdbcColumnsNames.PG_DATATYPES_NATIVE_TYPE_NAME]);

				// Text types take MAX_LENGTH from the column row but OCTET_LENGTH from the
				// data-types row's column size, so the octet length comes from the type rather
				// than the individual column.
				switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
				{					
					case ElrinexSimpleTypes.CCText:
					case ElrinexSimpleTypes.CCMemo:					
						if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_MAX_LENGTH]))
							destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.PG_COLUMN_MAX_LENGTH]);

						if (!DBNull.Value.Equals(dataTypesRow[OdbcColumnsNames.PG_DATATYPES_COLUMN_SIZE]))
							destRow["OCTET_LENGTH"] = Convert.ToInt64(dataTypesRow[OdbcColumnsNames.PG_DATATYPES_COLUMN_SIZE]);
						
						break;

					case ElrinexSimpleTypes.CCInteger:
					case ElrinexSimpleTypes.CCFloat:
					case ElrinexSimpleTypes.CCSingle:
						if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]))
							destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]);

						if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_SCALE]))
							destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_SCALE]);	
						
						break;

					case ElrinexSimpleTypes.CCBoolean:
						destRow["NUMERIC_PRECISION"] = 1;
						break;
						
					case ElrinexSimpleTypes.CCDateTime:
					case ElrinexSimpleTypes.CCDate:
					case ElrinexSimpleTypes.CCTime:
						// Date and time precision is read from the column's numeric precision
						// field.
						if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]))
							destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[OdbcColumnsNames.PG_COLUMN_NUMERIC_PRECISION]);
						break;					
				}				
			}
			else
			{
				destRow[DC_DATA_TYPE] = DbType.Object;
				destRow["CCS_TYPE"] = ElrinexSimpleTypes.CCMemo;
				destRow["NATIVE_TYPE"] = typeof(object);
			}
		}

		/// <summary>
		/// Returns the first data-types row whose SQL type equals the column's data type, or null
		/// when none matches or the column row is null; a null table throws. Both cells are unboxed
		/// as short, so any other stored type throws InvalidCastException, which this method does
		/// not catch.
		/// </summary>
		public DataRowEx GetDataTypeRow(DataTableEx dataTypes, DataRow sourceRow)
		{
			if (sourceRow == null)
				return null;

			if (dataTypes == null)
				throw new ArgumentNullException("dataTypes");

			foreach(DataRowEx row in dataTypes.Rows)
				if ((short)row[OdbcColumnsNames.PG_DATATYPES_SQL_TYPE] == (short)sourceRow[OdbcColumnsNames.PG_COLUMN_DATA_TYPE])
					return row;			

			return null;
		}
	}
}
