using System;
using System.Data;
using System.Data.OleDb;
using ELRINEX.Common;

namespace ELRINEX.OleDb.Metadata {
	/// <summary>
	/// Implementation for Oracle OleDb provider.
	/// </summary>
	internal class OleDbGetProcedureParametersOracle : OleDbGetMetadataStrategy {

		//fields from source table
		private const string PROCEDURE_SCHEMA = "PROCEDURE_SCHEMA";
		private const string PROCEDURE_NAME = "PROCEDURE_NAME";
		private const string PARAMETER_NAME = "PARAMETER_NAME";
		private const string ORDINAL_POSITION = "ORDINAL_POSITION";
		private const string PARAMETER_TYPE="PARAMETER_TYPE";
		private const string PARAMETER_HASDEFAULT="PARAMETER_HASDEFAULT";
		private const string PARAMETER_DEFAULT="PARAMETER_DEFAULT";
		private const string IS_NULLABLE="IS_NULLABLE";
		private const string DATA_TYPE="DATA_TYPE";
		private const string CHARACTER_MAXIMUM_LENGTH="CHARACTER_MAXIMUM_LENGTH";
		private const string CHARACTER_OCTET_LENGTH="CHARACTER_OCTET_LENGTH";
		private const string NUMERIC_PRECISION="NUMERIC_PRECISION";
		private const string NUMERIC_SCALE="NUMERIC_SCALE";
		private const string DESCRIPTION="DESCRIPTION";
		private const string TYPE_NAME="TYPE_NAME";

		//fields from DataTypes
		private const string TypeName="TypeName";
		private const string ProviderDbType="ProviderDbType";
		private const string ColumnSize="ColumnSize";
		private const string IsLong="IsLong";

		//Proc. parameter direction code based on OLEDB parameter direction codes
		private const string ReturnValueName="@RETURN_VALUE";
		/// <summary>
		/// These match the OLE DB parameter type codes found in PARAMETER_TYPE.
		/// </summary>
		private const int PTInput=1;
		private const int PTOutput=2;
		private const int PTInputOutput=3;
		private const int PTReturnValue=4;


		/// <summary>
		/// Initializes a new instance of <c>OleDbGetProcedureParametersOracle</c>
		/// </summary>
		public OleDbGetProcedureParametersOracle() {
		}



		/// <summary>
		/// Creates instance and registers it with specified provider
		/// </summary>
		/// <param name="provider">Internal component represents connection to OleDb access</param>
		public OleDbGetProcedureParametersOracle(CommonOleDbElrinexProvider provider) : base(provider) {
		}



		/// <summary>
		/// Checks if passed parameter is source table returned OleDbSchemaGuid.ProcedureParameters call
		/// </summary>
		private bool IsCorrectSourceTable(DataTable sourceTable) {
			// Every column read by the getters must exist with the type the casts expect;
			// IS_NULLABLE is cast straight to decimal, so a different column type would throw per
			// row.
			return sourceTable!=null
				   && sourceTable.Columns.Contains(PROCEDURE_SCHEMA) && sourceTable.Columns[PROCEDURE_SCHEMA].DataType==typeof(string)
				   && sourceTable.Columns.Contains(PROCEDURE_NAME) && sourceTable.Columns[PROCEDURE_NAME].DataType==typeof(string)
				   && sourceTable.Columns.Contains(PARAMETER_NAME) && sourceTable.Columns[PARAMETER_NAME].DataType==typeof(string)
				   && sourceTable.Columns.Contains(ORDINAL_POSITION) && sourceTable.Columns[ORDINAL_POSITION].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(PARAMETER_TYPE) && sourceTable.Columns[PARAMETER_TYPE].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(PARAMETER_HASDEFAULT) && sourceTable.Columns[PARAMETER_HASDEFAULT].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(PARAMETER_DEFAULT) && sourceTable.Columns[PARAMETER_DEFAULT].DataType==typeof(string)
				   && sourceTable.Columns.Contains(IS_NULLABLE) && sourceTable.Columns[IS_NULLABLE].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(DATA_TYPE) && sourceTable.Columns[DATA_TYPE].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(CHARACTER_MAXIMUM_LENGTH) && sourceTable.Columns[CHARACTER_MAXIMUM_LENGTH].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(CHARACTER_OCTET_LENGTH) && sourceTable.Columns[CHARACTER_OCTET_LENGTH].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(NUMERIC_PRECISION) && sourceTable.Columns[NUMERIC_PRECISION].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(NUMERIC_SCALE) && sourceTable.Columns[NUMERIC_SCALE].DataType==typeof(decimal)
				   && sourceTable.Columns.Contains(DESCRIPTION) && sourceTable.Columns[DESCRIPTION].DataType==typeof(string)
				   && sourceTable.Columns.Contains(TYPE_NAME) && sourceTable.Columns[TYPE_NAME].DataType==typeof(string);
		}



		/// <summary>
		/// Checks passed a row is from the correct source
		/// </summary>
		private bool IsCorrectSourceRow(DataRow sourceRow) {
			// Rows lacking schema, procedure, parameter name or position fail this check.
			return sourceRow!=null
				   && !Convert.IsDBNull(sourceRow[PROCEDURE_SCHEMA])
				   && !Convert.IsDBNull(sourceRow[PROCEDURE_NAME])
				   && !Convert.IsDBNull(sourceRow[PARAMETER_NAME])
				   && !Convert.IsDBNull(sourceRow[ORDINAL_POSITION]);
		}



		/// <summary>
		/// Checks if table has correct structure for dat types 
		/// </summary>
		private bool IsCorrectDataTypes(DataTableEx dataTypes) {
			// Types are checked through NativeType because the casts in GetIsLong and GetDataType
			// rely on bool and an int-backed enum.
			return dataTypes!=null
				   && dataTypes.Columns.Contains(TypeName) && dataTypes.Columns[TypeName].NativeType==typeof(string)
				   && dataTypes.Columns.Contains(ProviderDbType) && dataTypes.Columns[ProviderDbType].NativeType==typeof(int)
				   && dataTypes.Columns.Contains(ColumnSize) && dataTypes.Columns[ColumnSize].NativeType==typeof(long)
				   && dataTypes.Columns.Contains(IsLong) && dataTypes.Columns[IsLong].NativeType==typeof(bool);
		}
		
		
		
		/// <summary>
		/// Checks if provided row is Data Types record which contains provider information about data type
		/// </summary>
		private bool IsCorrectDataTypeRecord(DataRowEx dataType) {
			return dataType!=null
				   && !Convert.IsDBNull(dataType[TypeName])
				   && !Convert.IsDBNull(dataType[ProviderDbType]) && Enum.IsDefined(typeof(OleDbType),dataType[ProviderDbType])
				   && !Convert.IsDBNull(dataType[IsLong]);
		}
		
		
		
		/// <summary>
		/// Gets table schema from provided row
		/// </summary>
		private object GetSchemaName(DataRow sourceRow) {
			return sourceRow[PROCEDURE_SCHEMA];
		}



		/// <summary>
		/// Gets procedure name from provided row
		/// </summary>
		private object GetProcedureName(DataRow sourceRow) {
			return sourceRow[PROCEDURE_NAME];
		}



		/// <summary>
		/// Gets parameter name from provided row
		/// </summary>
		private object GetParameterName(DataRow sourceRow) {
			return sourceRow[PARAMETER_NAME];
		}
		
		

		/// <summary>
		/// Gets parameter position from provided row
		/// </summary>
		private object GetOrdinalPosition(DataRow sourceRow) {
			try {
				// ToUInt64 throws on a negative or fractional-overflowing position; that becomes
				// DBNull, and a row passing IsCorrectSourceRow never has a null position to begin
				// with.
				return Convert.ToUInt64(sourceRow[ORDINAL_POSITION]);
			} catch {
				return Convert.DBNull;
			}
		}
		
		

		/// <summary>
		/// Gets is nullable flag from provided row. This flag shows if field can accept NULL values
		/// </summary>
		private object GetIsNullable(DataRow sourceRow) {
			if(!Convert.IsDBNull(sourceRow[IS_NULLABLE]))
				 return 0!=(decimal)sourceRow[IS_NULLABLE];
			else return Convert.DBNull;
		}
		
		

		/// <summary>
		/// Gets data type corresponding provided column in source row
		/// </summary>
		private DataRowEx GetDataTypeRow(DataRow sourceRow) {
			// The provider's data type table is checked on every call, so a table with the wrong
			// shape yields null for every parameter instead of an exception.
			if(IsCorrectDataTypes(OleDbProvider.DataTypes))
				foreach(DataRowEx dataType in OleDbProvider.DataTypes.Rows)
					if(IsCorrectDataTypeRecord(dataType) && Object.Equals(sourceRow[TYPE_NAME],dataType[TypeName]))
						return dataType;
			return null;
		}
		
		
		
		/// <summary>
		/// Gets db type corresponding to DataRowEx with data type info
		/// </summary>
		private DBTYPEENUM GetDataType(DataRowEx dataTypeRow) {
			return Common.DbTypeConverter.GetOleDbTypeEnum((OleDbType)dataTypeRow[ProviderDbType]);
		}
		
		
		
		/// <summary>
		/// Gets IsLong property from provided DataRowEx with data type info
		/// </summary>
		private bool GetIsLong(DataRowEx dataTypeRow) {
			return (bool)dataTypeRow[IsLong];
		}
		
		
		
		/// <summary>
		/// Gets ElrinexSimpleTypes corresponding to DataRowEx with data type info
		/// </summary>
		private ElrinexSimpleTypes GetSimpleType(DataRowEx dataTypeRow) {
			return Common.DbTypeConverter.ToCcsType(GetDataType(dataTypeRow),GetIsLong(dataTypeRow));
		}
		
		
		
		/// <summary>
		/// Gets char max length from provided row
		/// </summary>
		private object GetCharMaxLen(DataRow sourceRow) {
			try {
				// A length beyond Int64 range is clamped to long.MaxValue, while any other
				// conversion failure turns into DBNull, so a size column never throws.
				return Convert.IsDBNull(sourceRow[CHARACTER_MAXIMUM_LENGTH])? Convert.DBNull: Convert.ToInt64(sourceRow[CHARACTER_MAXIMUM_LENGTH]);
			} catch(OverflowException) {
				return long.MaxValue;
			} catch {
				return Convert.DBNull;
			}
		}



		/// <summary>
		/// Gets char octet length from provided row
		/// </summary>
		private object GetCharOctetLen(DataRow sourceRow) {
			try {
				return Convert.IsDBNull(sourceRow[CHARACTER_OCTET_LENGTH])? Convert.DBNull: Convert.ToInt64(sourceRow[CHARACTER_OCTET_LENGTH]);
			} catch(OverflowException) {
				return long.MaxValue;
			} catch {
				return Convert.DBNull;
			}
		}



		/// <summary>
		/// Gets numeric precision from provided row
		/// </summary>
		private object GetNumPrecision(DataRow sourceRow) {
			try {
				return Convert.IsDBNull(sourceRow[NUMERIC_PRECISION])? Convert.DBNull: Convert.ToInt64(sourceRow[NUMERIC_PRECISION]);
			} catch(OverflowException) {
				return long.MaxValue;
			} catch {
				return Convert.DBNull;
			}
		}



		/// <summary>
		/// Gets numeric scale from provided row
		/// </summary>
		private object GetNumScale(DataRow sourceRow) {
			try {
				// Scale is stored as Int32, unlike the Int64 lengths and precision, so the
				// overflow clamp is Int32.MaxValue.
				return Convert.IsDBNull(sourceRow[NUMERIC_SCALE])? Convert.DBNull: Convert.ToInt32(sourceRow[NUMERIC_SCALE]);
			} catch(OverflowException) {
				return Int32.MaxValue;
			} catch {
				return Convert.DBNull;
			}
		}
		
		
		
		/// <summary>
		/// Gets datetime precision from provided data type row
		/// </summary>
		private object GetDateTimePrec(DataRowEx dataTypeRow) {
			try {
				return Convert.IsDBNull(dataTypeRow[ColumnSize])? Convert.DBNull: Convert.ToInt64(dataTypeRow[ColumnSize]);
			} catch(OverflowException) {
				return long.MaxValue;
			} catch {
				return Convert.DBNull;
			}
		}
		
		
		
		/// <summary>
		/// Gets has default flag from provided row. This flag shows if parameter has default value
		/// </summary>
		private object GetHasDefault(DataRow sourceRow) {
			if(!Convert.IsDBNull(sourceRow[PARAMETER_HASDEFAULT]))
				return !Object.Equals(FalseValue,sourceRow[PARAMETER_HASDEFAULT]);
			else return Convert.DBNull;
		}
		
		
		
		/// <summary>
		/// Gets parameter's default value from provided row
		/// </summary>
		private object GetDefaultValue(DataRow sourceRow) {
			return sourceRow[PARAMETER_DEFAULT];
		}



		/// <summary>
		/// Gets parameter description from provided row
		/// </summary>
		private object GetParamDescription(DataRow sourceRow) {
			return sourceRow[DESCRIPTION];
		}
		
		

		/// <summary>
		/// Gets parameter direction from provided row
		/// </summary>
		private ElrinexParameterDirection GetParameterDirection(DataRow sourceRow) {
			try {
				if(!Convert.IsDBNull(sourceRow[PARAMETER_TYPE]))
					switch(Convert.ToInt32(sourceRow[PARAMETER_TYPE])) {
						case PTInput: return ElrinexParameterDirection.Input;
						case PTOutput: return ElrinexParameterDirection.Output;
						case PTInputOutput: return ElrinexParameterDirection.InputOutput;
						case PTReturnValue: return ElrinexParameterDirection.ReturnValue;
						default: return ElrinexParameterDirection.Unknown;
					}
				else return ElrinexParameterDirection.Unknown;
			} catch {
				return ElrinexParameterDirection.Unknown;
			}
		}


		
		/// <summary>
		/// Checks if parameter is return value
		/// </summary>
		private bool IsReturnValue(DataRowEx parameter) {
			// The direction is stored as the enum itself, and this check runs before the cast so a
			// null or undefined value reads as "not a return value" instead of throwing.
			return parameter!=null && !Convert.IsDBNull(parameter["PROC_PARAMETER_DIRECTION"]) && Enum.IsDefined(typeof(ElrinexParameterDirection),parameter["PROC_PARAMETER_DIRECTION"])
				&& ElrinexParameterDirection.ReturnValue==(ElrinexParameterDirection)parameter["PROC_PARAMETER_DIRECTION"];
		}
		
		
		
		/// <summary>
		/// Assigns rational name for return value parameter
		/// </summary>
		private void FixReturnValueName(DataRowEx parameter) {
			// A name the provider supplied is kept; only a return value with a null name gets the
			// fallback.
			if(IsReturnValue(parameter) && Convert.IsDBNull(parameter["PROC_PARAMETER_NAME"]))
				parameter["PROC_PARAMETER_NAME"]=ReturnValueName;
		}



		/// <summary>
		/// Performs getting metadata from OleDb provider
		/// </summary>
		/// <param name="restrictions">array of restrictions</param>
		/// <returns>Data table with schema describes procedure parameters info</returns>
		public override DataTableEx GetMetadata(string[] restrictions) {
			// The provider must be set and open before metadata can be read; both cases throw the
			// same exception.
			if(OleDbProvider==null) 
				throw new InvalidOperationException();
			if(OleDbProvider.State!=ConnectionState.Open) 
				throw new InvalidOperationException();

			// The result table is created first so that every failure path still returns an empty
			// table with the standard structure instead of null.
			DataTableEx result=DataTablesTemplates.CreateProcedureParameters();
			DataTable source;
			try {
				// A failure to read the schema is logged and swallowed; callers get an empty table
				// and cannot tell it apart from a procedure with no parameters.
				source=OleDbProvider.GetSchema(OleDbMetaDataCollectionNames.ProcedureParameters,restrictions);
			} catch(Exception ex) {
				Logger.WriteError(0,ex);
				return result;
			}

			// A source table with an unexpected layout yields an empty result rather than an
			// error.
			if(IsCorrectSourceTable(source)) {
				foreach(DataRow row in source.Rows) {
					// Every source row produces exactly one result row, including ones where type
					// lookup failed.
					DataRowEx nextRow=result.NewRow();

					//filling table basic structure
					nextRow["SCHEMA_NAME"]=GetSchemaName(row);
					nextRow[PROCEDURE_NAME]=GetProcedureName(row);
					nextRow["PROC_PARAMETER_NAME"]=GetParameterName(row);
					nextRow[ORDINAL_POSITION]=GetOrdinalPosition(row);
					nextRow[IS_NULLABLE]=GetIsNullable(row);
					nextRow["PROC_PARAMETER_HAS_DEFAULT"]=GetHasDefault(row);
					nextRow["DEFAULT_VALUE"]=GetDefaultValue(row);
					nextRow[DESCRIPTION]=GetParamDescription(row);
					nextRow["PROC_PARAMETER_DIRECTION"]=GetParameterDirection(row);

					//data type and context options decoding
					DataRowEx dataTypeRow=GetDataTypeRow(row);
					if(dataTypeRow!=null) {
						nextRow[DATA_TYPE]=GetDataType(dataTypeRow);
						// Only the size columns that fit the simple type are filled; any type not
						// listed here, or a parameter whose type name matched no provider record,
						// leaves all size columns unset.
						switch(GetSimpleType(dataTypeRow)) {
							case ElrinexSimpleTypes.CCInteger:
								nextRow[NUMERIC_PRECISION]=GetNumPrecision(row);
								break;
							case ElrinexSimpleTypes.CCFloat:
							case ElrinexSimpleTypes.CCSingle:
								nextRow[NUMERIC_PRECISION]=GetNumPrecision(row);
								nextRow[NUMERIC_SCALE]=GetNumScale(row);
								break;
							case ElrinexSimpleTypes.CCText:
							case ElrinexSimpleTypes.CCMemo:
								nextRow["MAX_LENGTH"]=GetCharMaxLen(row);
								nextRow["OCTET_LENGTH"]=GetCharOctetLen(row);
								break;
							case ElrinexSimpleTypes.CCDateTime:
							case ElrinexSimpleTypes.CCDate:
							case ElrinexSimpleTypes.CCTime:
								// Datetime precision comes from the provider's ColumnSize for the
								// matched type, not from the parameter row, so every parameter of
								// one type gets the same value.
								nextRow["DATE_TIME_PRECISION"]=GetDateTimePrec(dataTypeRow);
								break;
							case ElrinexSimpleTypes.CCBoolean:
								nextRow[NUMERIC_PRECISION]=GetNumPrecision(row);
								break;
						}
					}

					//post processing new row
					FixReturnValueName(nextRow);
					
					//saving created row to result table
					result.Rows.Add(nextRow);
				}
			}
			return result;
		}


		private static readonly decimal TrueValue=-1m;
		private static readonly decimal FalseValue=0m;
	}
}
