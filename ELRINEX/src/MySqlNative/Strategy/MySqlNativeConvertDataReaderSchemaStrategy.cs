/*
 * Converts a DataReader schema table, which has one row per result column, into the
 * column-metadata table built by DataTablesTemplates.CreateColumns, with one output row per input
 * row. The data-type strategy passed to the constructor maps each provider type code and column
 * size to an ElrinexSimpleTypes value.
 */
using System;
using System.Data;
using ELRINEX;

namespace ELRINEX.MySqlNative.Strategy
{
	/// <summary>
	/// El objetivo de esta clase es convertir el esquema obtenido por el DataReader de MySql.
	/// </summary>
	internal class MySqlNativeConvertDataReaderSchemaStrategy : ELRINEX.Strategy.IConvertMetadataStrategy
	{
		private ELRINEX.Strategy.IConvertDataTypeStrategy convertDataTypeStrategy;

		public MySqlNativeConvertDataReaderSchemaStrategy( ELRINEX.Strategy.IConvertDataTypeStrategy convertDataTypeStrategy )
		{
			// The strategy is required because ConvertRow calls it for every row that has both a
			// provider type and a column size.
			if ( convertDataTypeStrategy == null )
				throw new ArgumentNullException();

			this.convertDataTypeStrategy = convertDataTypeStrategy;
		}

		public DataTableEx DoConvert( System.Data.DataTable sourceTable )
		{
			// A null source returns null; a source with no rows returns an empty table that has
			// the template columns.
			if ( sourceTable == null )
				return null;

			DataTableEx resultDataTable = DataTablesTemplates.CreateColumns();

			foreach ( System.Data.DataRow sourceRow in sourceTable.Rows )
				ConvertRow( resultDataTable, sourceRow );

			return resultDataTable;
		}

		private void ConvertRow( DataTableEx resultDataTable, System.Data.DataRow sourceRow )
		{
			DataRowEx resultRow = resultDataTable.NewRow();
			resultDataTable.Rows.Add( resultRow );

			resultRow["COLUMN_NAME"] = sourceRow["ColumnName"];
			resultRow["ORDINAL_POSITION"] = sourceRow["ColumnOrdinal"];

			if ( ! System.DBNull.Value.Equals( sourceRow["ProviderType"] ) )
			{
				// The unboxing casts require the values to be boxed as int; a value of any other
				// type throws InvalidCastException.
				int nativeTypeCode = (int)sourceRow["ProviderType"];
				resultRow["DATA_TYPE"] = nativeTypeCode;
				
				if ( ! System.DBNull.Value.Equals( sourceRow["DataType"] ) )
					resultRow["NATIVE_TYPE"] = sourceRow["DataType"];

				if ( ! System.DBNull.Value.Equals( sourceRow["ColumnSize"] ) )
				{
					int columnSize = (int)sourceRow["ColumnSize"];
					// CCS_TYPE and MAX_LENGTH stay unset unless both ProviderType and ColumnSize
					// are non-null.
					ElrinexSimpleTypes CcsType = this.convertDataTypeStrategy.ToSimpleType( nativeTypeCode, columnSize );
					resultRow["CCS_TYPE"] = CcsType;
					resultRow["MAX_LENGTH"] = columnSize;
				}
			}
			
			resultRow["NUMERIC_PRECISION"] = sourceRow["NumericPrecision"];
			resultRow["NUMERIC_SCALE"] = sourceRow["NumericScale"];
			
			// A DBNull AllowDbNull is recorded as not nullable.
			if ( ! System.DBNull.Value.Equals( sourceRow["AllowDbNull"] ) )
				resultRow["IS_NULLABLE"] = sourceRow["AllowDbNull"];
			else
				resultRow["IS_NULLABLE"] = false;
		}
	}
}
