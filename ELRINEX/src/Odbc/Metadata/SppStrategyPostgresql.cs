/*
 * Reads PostgreSQL procedure parameters from the ODBC ProcedureParameters collection and maps each
 * source row into the standard procedure-parameter template. The provider's DataTypes collection
 * is fetched once and cached, because GetDataType and GetCcsType match each row's DATA_TYPE
 * against it. GetProcedureParameters checks the source table for the expected columns, skips rows
 * without a procedure name and hands each remaining row to ParseRow. ParseRow fills the name,
 * direction, type and size columns. A row whose parsing throws is left out, and parameters without
 * a name get sequential "@p" names.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class SppStrategyPostgresql : OdbcProcedureParametersStrategy
	{	
		/// <summary>
		/// Values of the ODBC COLUMN_TYPE column as this class reads them; 3 has no member here and
		/// ends up as Unknown.
		/// </summary>
		private enum ParameterTypes : short
		{
			Input = 1,
			Output = 4,
			InputOutput = 2,
			ReturnValue = 5
		}
		/// <summary>
		/// Return-value rows always get this name, whatever COLUMN_NAME holds.
		/// </summary>
		private const string RETURN_VALUE = "@RETURN_VALUE";
		private const string P = "@p";
        /// <summary>
        /// Null until the first GetDataTypesCached call, then kept for the life of this object.
        /// </summary>
        private DataTable dataTypes;

		public SppStrategyPostgresql(OdbcElrinexProvider provider) : base(provider) { }
		
		public override DataTableEx GetProcedureParameters(string catalog, string schema, string procedure)
		{
            // Must run before the loop, since ParseRow reads the field; the returned value itself
            // is not needed here.
            GetDataTypesCached();
			// The restrictions are catalog, schema and procedure; a null entry applies no filter.
			DataTable buffer = Provider.GetSchema
			(
				OdbcMetaDataCollectionNames.ProcedureParameters,
				new string[3]{catalog, schema, procedure}
			);
			DataTableEx destTable = DataTablesTemplates.CreateProcedureParameters();
			int unnamedCount = 0;
			if(IsRightSourceTable(buffer))
				foreach(DataRow sourceRow in buffer.Rows)
					try
					{
						if(!IsRightSourceRow(sourceRow))
							continue;
						DataRowEx destRow = ParseRow(sourceRow, dataTypes, destTable);
						// ParseRow has already added the row to destTable, so naming the returned
						// row changes the result. Rows that throw inside ParseRow never reach the
						// table, because it adds the row as its last step.
						if(DBNull.Value.Equals(destRow["PROC_PARAMETER_NAME"]))
							destRow["PROC_PARAMETER_NAME"] = P + (++unnamedCount);
					}
					catch
                    {
                    }
			return destTable;
		}

		private DataRowEx ParseRow(DataRow sourceRow, DataTable types, DataTableEx destTable)
		{
			DataRowEx destRow = destTable.NewRow();
			
			destRow["CATALOG_NAME"] = sourceRow["PROCEDURE_CAT"];
			destRow["SCHEMA_NAME"] = sourceRow["PROCEDUR_SCHEM"];
			destRow["PROCEDURE_NAME"] = sourceRow["PROCEDURE_NAME"];
			// A negative ordinal throws an OverflowException in ToUInt64, and the caller then
			// drops the row.
			destRow["ORDINAL_POSITION"] = Convert.IsDBNull(sourceRow["ORDINAL_POSITION"]) ? Convert.DBNull : Convert.ToUInt64(sourceRow["ORDINAL_POSITION"]);
			destRow["DATA_TYPE"] = GetDataType(sourceRow, types);
            ElrinexParameterDirection direction = GetParameterDirection(sourceRow);
            destRow["PROC_PARAMETER_DIRECTION"] = direction;

			switch(direction)
			{
			case ElrinexParameterDirection.ReturnValue:
				destRow["PROC_PARAMETER_NAME"] = RETURN_VALUE; 
				break;
			default:
				destRow["PROC_PARAMETER_NAME"] = sourceRow["COLUMN_NAME"];
				break;
			}

			ElrinexProcParamTypes paramType = GetCcsType(sourceRow, types);
			destRow["CCS_TYPE"] = paramType;

			// Types not listed below get none of the precision, length or scale columns.
			switch(paramType)
			{
            case ElrinexProcParamTypes.BigInt:
			case ElrinexProcParamTypes.Int:
			case ElrinexProcParamTypes.SmallInt:
			case ElrinexProcParamTypes.TinyInt:
				// NUMERIC_PRECISION is taken from COLUMN_SIZE, not NUM_PREC_RADIX.
				destRow["NUMERIC_PRECISION"] = Convert.IsDBNull(sourceRow["COLUMN_SIZE"]) ? Convert.DBNull : Convert.ToInt64(sourceRow["COLUMN_SIZE"]);
				break;
			case ElrinexProcParamTypes.Bit:
				// Bit is given a fixed precision of 1, whatever the source row says.
				destRow["NUMERIC_PRECISION"] = 1;
				break;
			case ElrinexProcParamTypes.Char:
			case ElrinexProcParamTypes.NChar:
			case ElrinexProcParamTypes.NText:
			case ElrinexProcParamTypes.NVarChar:
			case ElrinexProcParamTypes.Text:
			case ElrinexProcParamTypes.VarChar:
				// Character types take their length from COLUMN_SIZE and their byte size from
				// BUFFER_LENGTH.
				destRow["MAX_LENGTH"] = Convert.IsDBNull(sourceRow["COLUMN_SIZE"]) ? Convert.DBNull : Convert.ToInt64(sourceRow["COLUMN_SIZE"]);
                destRow["OCTET_LENGTH"] = Convert.IsDBNull(sourceRow["BUFFER_LENGTH"]) ? Convert.DBNull : Convert.ToInt64(sourceRow["BUFFER_LENGTH"]);
				break;
			case ElrinexProcParamTypes.DateTime:
			case ElrinexProcParamTypes.SmallDateTime:
			case ElrinexProcParamTypes.Timestamp:
			case ElrinexProcParamTypes.Date:
			case ElrinexProcParamTypes.Time:
				destRow["DATE_TIME_PRECISION"] = Convert.IsDBNull(sourceRow["COLUMN_SIZE"]) ? Convert.DBNull : Convert.ToInt64(sourceRow["COLUMN_SIZE"]);
				break;
			case ElrinexProcParamTypes.Decimal:
			case ElrinexProcParamTypes.Numeric:
			case ElrinexProcParamTypes.Double:
			case ElrinexProcParamTypes.Real:
				// For example, a numeric(10,2) parameter reported with COLUMN_SIZE 10 and
				// DECIMAL_DIGITS 2 gets precision 10 and scale 2.
				destRow["NUMERIC_PRECISION"] = Convert.IsDBNull(sourceRow["COLUMN_SIZE"]) ? Convert.DBNull : Convert.ToInt64(sourceRow["COLUMN_SIZE"]);
				destRow["NUMERIC_SCALE"] = Convert.IsDBNull(sourceRow["DECIMAL_DIGITS"]) ? Convert.DBNull : Convert.ToInt32(sourceRow["DECIMAL_DIGITS"]);
				break;
			}
			// Added last, so a throw earlier in this method leaves destTable without the row.
			destTable.Rows.Add(destRow);
			return destRow;
		}

		private object GetDataType(DataRow sourceRow, DataTable types)
		{
            // This value is returned unchanged when DATA_TYPE is DBNull or no entry in types
            // matches it.
            int dataType = 18;
			if(!DBNull.Value.Equals(sourceRow["DATA_TYPE"]))
			{
				foreach(DataRow row in types.Rows)
					if(object.Equals(row[OdbcMetaDataColumnNames.SQLType], sourceRow["DATA_TYPE"]))
					{
						OdbcType odbcType = (OdbcType)row[DbMetaDataColumnNames.ProviderDbType];
						// The ODBC type is converted to an OleDb type enum, and its integer value
						// is stored.
						dataType = (int)OdbcTypeConverter.GetOleDbTypeEnum(odbcType);
						break;
					}
			}
			return dataType;
		}

		private ElrinexProcParamTypes GetCcsType(DataRow sourceRow, DataTable types)
		{
			// Text is the fallback when the type is DBNull or unmatched.
			ElrinexProcParamTypes paramType = ElrinexProcParamTypes.Text;
			if(!DBNull.Value.Equals(sourceRow["DATA_TYPE"]))
			{
				foreach(DataRow row in types.Rows)
					if(object.Equals(row[OdbcMetaDataColumnNames.SQLType], sourceRow["DATA_TYPE"]))
					{
						OdbcType odbcType = (OdbcType)row[DbMetaDataColumnNames.ProviderDbType];
                        paramType = OdbcTypeConverter.ToProcParamType(odbcType);
						break;
					}
			}
			return paramType;
		}

        private ElrinexParameterDirection GetParameterDirection(DataRow sourceRow)
		{
			if(DBNull.Value.Equals(sourceRow["COLUMN_TYPE"]))
				return ElrinexParameterDirection.Unknown;
			// Unboxing to the short-based enum requires a boxed short. Any other boxed type throws
			// an InvalidCastException, and the caller then drops the row.
			switch((ParameterTypes)sourceRow["COLUMN_TYPE"])
			{
			case ParameterTypes.Input:
				return ElrinexParameterDirection.Input;
			case ParameterTypes.Output:
				return ElrinexParameterDirection.Output;
			case ParameterTypes.InputOutput:
				return ElrinexParameterDirection.InputOutput;
			case ParameterTypes.ReturnValue:
				return ElrinexParameterDirection.ReturnValue;
			default:
				return ElrinexParameterDirection.Unknown;
			}
		}
        
		private bool IsRightSourceRow(DataRow sourceRow)
		{
			return !(DBNull.Value.Equals(sourceRow["PROCEDURE_NAME"]));
		}

		/// <summary>
		/// Only the three name columns must be strings; the rest only have to exist. NUM_PREC_RADIX
		/// is required here, although ParseRow never reads it.
		/// </summary>
		private bool IsRightSourceTable(DataTable sourceTable)
		{
			return	sourceTable.Columns.Contains("PROCEDURE_CAT") && sourceTable.Columns["PROCEDURE_CAT"].DataType.Equals(typeof(string)) &&
					sourceTable.Columns.Contains("PROCEDUR_SCHEM") && sourceTable.Columns["PROCEDUR_SCHEM"].DataType.Equals(typeof(string)) &&
					sourceTable.Columns.Contains("PROCEDURE_NAME") && sourceTable.Columns["PROCEDURE_NAME"].DataType.Equals(typeof(string)) &&
					sourceTable.Columns.Contains("COLUMN_NAME") &&
					sourceTable.Columns.Contains("ORDINAL_POSITION") &&
					sourceTable.Columns.Contains("DATA_TYPE") &&
					sourceTable.Columns.Contains("COLUMN_SIZE") &&
					sourceTable.Columns.Contains("BUFFER_LENGTH") &&
					sourceTable.Columns.Contains("NUM_PREC_RADIX") &&
					sourceTable.Columns.Contains("DECIMAL_DIGITS") &&
					sourceTable.Columns.Contains("COLUMN_TYPE");
		}

        private DataTable GetDataTypesCached()
        {
            // If GetSchema returns null, the fetch is tried again on the next call.
            if (dataTypes == null)
                dataTypes = Provider.GetSchema(DbMetaDataCollectionNames.DataTypes, null);
            return dataTypes;
        }
	}
}
