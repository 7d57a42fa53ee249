/*
 * Reads stored-procedure parameter metadata from the ODBC provider's "ProcedureParameters" schema
 * collection and maps each row into the template from
 * DataTablesTemplates.CreateProcedureParameters. The "DataTypes" collection is read alongside it.
 * Each parameter's DATA_TYPE code is matched to a DataTypes row by SQLType, and that row's
 * ProviderDbType sets both the parameter data type and a simple type category. The category then
 * decides which size fields are copied. Both source tables must pass column name and column type
 * checks, or the result stays empty. Rows lacking a procedure name, a parameter name or an int
 * ordinal position are skipped.
 */
using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
  /// <summary>
  /// Input parameters of stored procedure provider strategy for ANSI ODBC drivers.
  /// </summary>
  internal class OdbcAnsiProcedureParametersStrategy : OdbcProcedureParametersStrategy
  {
    /// <summary>
    /// Creates a new instance of the source strategy and initializes it with a data type parser.
    /// </summary>
    /// <param name="provider">An ELRINEX provider.</param>
    /// <exception cref="ArgumentNullException">Invalid input data.</exception>
    public OdbcAnsiProcedureParametersStrategy(OdbcElrinexProvider provider)
      : base(provider)
    { }

    /// <summary>
    /// Creates a new instance of the source strategy and initializes it with a data type parser.
    /// </summary>
    /// <param name="dataTypeStrategy">Data type proto strategy.</param>
    /// <param name="provider">An ELRINEX provider.</param>
    /// <exception cref="ArgumentNullException">Invalid input data.</exception>
    public OdbcAnsiProcedureParametersStrategy(OdbcElrinexProvider provider, OdbcDataTypeStrategy dataTypeStrategy)
      : base(provider, dataTypeStrategy)
    { }

    /// <summary>
    /// Retrieves procedures from datasource.
    /// </summary>
    /// <param name="catalog">A name to restills by a catalog.</param>
    /// <param name="schema">A name to restills by a schema.</param>
    /// <param name="procedure">A name to restills by a name of procedure.</param>
    /// <returns>An ummutable non-null instance of the procedures' parameter metadata.</returns>
    /// <exception cref="InvalidOperationException">
    /// The connection was closed.
    /// </exception>
    public override DataTableEx GetProcedureParameters(string catalog, string schema, string procedure)
    {
      // The open-state check comes before both GetSchema calls, so a closed provider throws
      // instead of returning an empty table.
      if(Provider.State != ConnectionState.Open) {
        throw new InvalidOperationException();
      }

      // The restriction order is catalog, schema, procedure.
      DataTable procedureParameters = Provider.GetSchema("ProcedureParameters", new string[] { catalog, schema, procedure });
      DataTable dataTypeTable = Provider.GetSchema("DataTypes", null);
      DataTableEx outTable = DataTablesTemplates.CreateProcedureParameters();

      // If either table fails validation, no rows are added and the empty template is returned.
      if(ValidateDTT(dataTypeTable)
        && ValidateST(procedureParameters)) {
        foreach(DataRow sourceRow in procedureParameters.Rows) {
          if(ValidateSR(sourceRow)) {
            DataRowEx destRow = outTable.NewRow();
            outTable.Rows.Add(destRow);

            destRow["PROCEDURE_NAME"] = sourceRow["PROCEDURE_NAME"];
            destRow["PROC_PARAMETER_NAME"] = sourceRow["COLUMN_NAME"];
            // ValidateSR has already ensured a boxed int here. Convert.ToUInt64 throws
            // OverflowException for a negative value.
            destRow["ORDINAL_POSITION"] = Convert.ToUInt64(sourceRow["ORDINAL_POSITION"]);
            // The direction and the data type are set for every accepted row, while the optional
            // columns below are written only when the source value is not DBNull.
            LoadParameterDirection(sourceRow, destRow);
            LoadDataType(dataTypeTable, sourceRow, destRow);

            if(!DBNull.Value.Equals(sourceRow["PROCEDURE_CAT"])) {
              destRow["CATALOG_NAME"] = sourceRow["PROCEDURE_CAT"];
            }
            if(!DBNull.Value.Equals(sourceRow["PROCEDURE_SCHEM"])) {
              destRow["SCHEMA_NAME"] = sourceRow["PROCEDURE_SCHEM"];
            }
            if((!DBNull.Value.Equals(sourceRow["NULLABLE"]))
              && (sourceRow["NULLABLE"] is short)) {
              // The value 0 gives false. Any other short value, including 2, gives true.
              destRow["IS_NULLABLE"] = (0 != (short)sourceRow["NULLABLE"]);
            }
            if(!DBNull.Value.Equals(sourceRow["REMARKS"])) {
              destRow["DESCRIPTION"] = sourceRow["REMARKS"];
            }
          }
        }
      }

      return outTable;
    }

    /// <summary>
    /// Sets PROC_PARAMETER_DIRECTION from the ODBC COLUMN_TYPE code and falls back to Unknown when
    /// the code is missing or unrecognised.
    /// </summary>
    private void LoadParameterDirection(DataRow sourceRow, DataRowEx destRow)
    {
      if(destRow == null) {
        return;
      }

      if(sourceRow == null) {
        destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Unknown;
      }

      if((!DBNull.Value.Equals(sourceRow["COLUMN_TYPE"]))
        && (sourceRow["COLUMN_TYPE"] is short)) {
        // The ODBC COLUMN_TYPE codes map to directions: 1 input, 2 input-output, 4 output and 5
        // return value (6 is read as one too); a result column (3) and any other code give Unknown.
        switch((short)sourceRow["COLUMN_TYPE"]) {
          case 1:
            destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Input;
            break;

          case 2:
            destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.InputOutput;
            break;

          case 4:
            destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Output;
            break;

          case 5:
          case 6:
            destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.ReturnValue;
            break;

          default:
            destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Unknown;
            break;
        }
      }
      else {
        // A DBNull, or a value that is not a short, gives Unknown.
        destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Unknown;
      }
    }

    /// <summary>
    /// Searches the DataTypes rows in order for the first one whose SQLType equals the parameter's
    /// DATA_TYPE. For example, DATA_TYPE 12 matched to a row with ProviderDbType VarChar and IsLong
    /// false gives DATA_TYPE VarChar and CCS_TYPE CCText, and COLUMN_SIZE is copied into
    /// MAX_LENGTH. If no row matches, all data type fields are left unset.
    /// </summary>
    private void LoadDataType(DataTable dataTypeTable, DataRow sourceRow, DataRowEx destRow)
    {
      if(dataTypeTable == null) {
        return;
      }
      if(sourceRow == null) {
        return;
      }
      if(destRow == null) {
        return;
      }

      if((!DBNull.Value.Equals(sourceRow["DATA_TYPE"]))
        && (sourceRow["DATA_TYPE"] is short)) {
        DataRow dataTypeRow = null;
        foreach(DataRow dtRow in dataTypeTable.Rows) {
          // The short cast on SQLType depends on ValidateDTT having required a short column.
          if(((short)sourceRow["DATA_TYPE"] == (short)dtRow["SQLType"])) {
            dataTypeRow = dtRow;
            break;
          }
        }

        if(dataTypeRow != null) {
          destRow["DATA_TYPE"] = GetDataType(dataTypeRow);
          destRow["CCS_TYPE"] = GetCCSType(dataTypeRow);
          // The switch reads back the category just written to CCS_TYPE, so the size fields always
          // follow GetCCSType's mapping.
          switch((ElrinexSimpleTypes)destRow["CCS_TYPE"]) {
            case ElrinexSimpleTypes.CCInteger:
              destRow["NUMERIC_PRECISION"] = GetNumericPrecision(sourceRow);
              break;

            // GetCCSType maps Decimal, Numeric, Double and Real to CCFloat, so these types get
            // both precision and scale.
            case ElrinexSimpleTypes.CCFloat:
            case ElrinexSimpleTypes.CCSingle:
              destRow["NUMERIC_PRECISION"] = GetNumericPrecision(sourceRow);
              ParseNumericScale(sourceRow, destRow);
              break;

            case ElrinexSimpleTypes.CCText:
            case ElrinexSimpleTypes.CCMemo:
              destRow["MAX_LENGTH"] = GetCharacterMaxLength(sourceRow);
              destRow["OCTET_LENGTH"] = GetCharacterOctetLength(sourceRow);
              break;

            case ElrinexSimpleTypes.CCDateTime:
            case ElrinexSimpleTypes.CCDate:
            case ElrinexSimpleTypes.CCTime:
              // For date and time types COLUMN_SIZE is stored as the date-time precision.
              destRow["DATE_TIME_PRECISION"] = GetDateTimePrecision(sourceRow);
              break;

            case ElrinexSimpleTypes.CCBoolean:
              // A Bit parameter always gets a precision of 1, whatever COLUMN_SIZE says.
              destRow["NUMERIC_PRECISION"] = 1;
              break;

            // Any other category, CCMemo included, gets no size fields.
            default: break;
          }
        }
      }
    }

    /// <summary>
    /// COLUMN_SIZE feeds precision, maximum length and date-time precision here, depending on the
    /// category. Each of these helpers returns 0 when the value is DBNull.
    /// </summary>
    private long GetDateTimePrecision(DataRow sourceRow)
    {
      if(!DBNull.Value.Equals(sourceRow["COLUMN_SIZE"])) {
        return Convert.ToInt64(sourceRow["COLUMN_SIZE"]);
      }
      return 0;
    }

    /// <summary>
    /// Unlike precision, the scale is left unset rather than set to 0 when DECIMAL_DIGITS is
    /// DBNull.
    /// </summary>
    private void ParseNumericScale(DataRow sourceRow, DataRowEx destRow)
    {
      if(!DBNull.Value.Equals(sourceRow["DECIMAL_DIGITS"])) {
        destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow["DECIMAL_DIGITS"]);
      }
    }

    private long GetNumericPrecision(DataRow sourceRow)
    {
      if(!DBNull.Value.Equals(sourceRow["COLUMN_SIZE"])) {
        return Convert.ToInt64(sourceRow["COLUMN_SIZE"]);
      }
      return 0;
    }

    /// <summary>
    /// Reads the octet length separately from COLUMN_SIZE, so MAX_LENGTH and OCTET_LENGTH can
    /// differ when characters take more than one byte.
    /// </summary>
    private long GetCharacterOctetLength(System.Data.DataRow sourceRow)
    {
      if(!DBNull.Value.Equals(sourceRow["CHAR_OCTET_LENGTH"])) {
        return Convert.ToInt64(sourceRow["CHAR_OCTET_LENGTH"]);
      }
      return 0;
    }

    private long GetCharacterMaxLength(DataRow sourceRow)
    {
      if(!DBNull.Value.Equals(sourceRow["COLUMN_SIZE"])) {
        return Convert.ToInt64(sourceRow["COLUMN_SIZE"]);
      }
      return 0;
    }

    /// <summary>
    /// Maps a DataTypes row to a simple type category. The unboxing cast to OdbcType works because
    /// ValidateDTT required an int ProviderDbType column. IsLong counts as false when it is DBNull
    /// or not a bool. For example, VarChar with IsLong true gives CCMemo, and with false gives
    /// CCText. A missing row or ProviderDbType, and any unlisted type, give CCMemo. Timestamp is
    /// grouped with Time as CCTime.
    /// </summary>
    private ElrinexSimpleTypes GetCCSType(DataRow dataTypeRow)
    {
      if((dataTypeRow == null) || DBNull.Value.Equals(dataTypeRow["ProviderDbType"])) {
        return ElrinexSimpleTypes.CCMemo;
      }

      bool isLong = (!DBNull.Value.Equals(dataTypeRow["IsLong"])
        && dataTypeRow["IsLong"] is bool) ? (bool)dataTypeRow["IsLong"] : false;
      switch((System.Data.Odbc.OdbcType)dataTypeRow["ProviderDbType"]) {
        case OdbcType.BigInt:
        case OdbcType.Int:
        case OdbcType.SmallInt:
        case OdbcType.TinyInt:
          return ElrinexSimpleTypes.CCInteger;

        case OdbcType.Bit:
          return ElrinexSimpleTypes.CCBoolean;

        case OdbcType.Char:
        case OdbcType.NChar:
        case OdbcType.NText:
        case OdbcType.NVarChar:
        case OdbcType.Text:
        case OdbcType.VarChar:
          if(isLong) {
            return ElrinexSimpleTypes.CCMemo;
          }
          return ElrinexSimpleTypes.CCText;

        case OdbcType.Date:
          return ElrinexSimpleTypes.CCDate;

        case OdbcType.DateTime:
        case OdbcType.SmallDateTime:
          return ElrinexSimpleTypes.CCDateTime;

        case OdbcType.Decimal:
        case OdbcType.Numeric:
        case OdbcType.Double:
        case OdbcType.Real:
          return ElrinexSimpleTypes.CCFloat;

        case OdbcType.Timestamp:
        case OdbcType.Time:
          return ElrinexSimpleTypes.CCTime;

        default:
          return ElrinexSimpleTypes.CCMemo;
      }
    }

    /// <summary>
    /// Maps ProviderDbType to the parameter data type enum. A missing row or value gives NText, and
    /// a type not listed below gives VarChar.
    /// </summary>
    private ElrinexProcParamTypes GetDataType(DataRow dataTypeRow)
    {
      if((dataTypeRow == null) || DBNull.Value.Equals(dataTypeRow["ProviderDbType"])) {
        return ElrinexProcParamTypes.NText;
      }
      
      switch((System.Data.Odbc.OdbcType)dataTypeRow["ProviderDbType"]) {
        case OdbcType.BigInt:
          return ElrinexProcParamTypes.BigInt;

        // Every binary kind is reported as RecordSet.
        case OdbcType.Binary:
        case OdbcType.Image:
        case OdbcType.VarBinary:
          return ElrinexProcParamTypes.RecordSet;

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
          return ElrinexProcParamTypes.VarChar;
      }
    }

    /// <summary>
    /// Only the procedure name, the parameter name and the ordinal position are required per row.
    /// Catalog, schema, nullability and remarks may be DBNull and are then left unset.
    /// </summary>
    private bool ValidateSR(DataRow sourceRow)
    {
      bool result =
           (!DBNull.Value.Equals(sourceRow["PROCEDURE_NAME"])
        && !DBNull.Value.Equals(sourceRow["COLUMN_NAME"])
        && !DBNull.Value.Equals(sourceRow["ORDINAL_POSITION"])
        && sourceRow["ORDINAL_POSITION"] is int);

      return result;
    }

    /// <summary>
    /// The exact CLR column types are required. A driver whose DataTypes columns use other types
    /// makes the whole call return an empty table.
    /// </summary>
    private bool ValidateDTT(DataTable table)
    {
      bool result = (table != null
        && table.Columns.Contains("ProviderDbType")
          && table.Columns["ProviderDbType"].DataType == typeof(int)
        && table.Columns.Contains("IsLong")
          && table.Columns["IsLong"].DataType == typeof(bool)
        && table.Columns.Contains("SQLType")
          && table.Columns["SQLType"].DataType == typeof(short));

      return result;
    }

    /// <summary>
    /// All fourteen columns must exist with exact types, including BUFFER_LENGTH and
    /// NUM_PREC_RADIX, which are never copied. One mismatch empties the result. The short and int
    /// checks here are what make the casts and Convert calls in the methods above valid.
    /// </summary>
    private bool ValidateST(DataTable table)
    {
      bool result =
        (table != null
          && table.Columns.Contains("PROCEDURE_CAT")
            && table.Columns["PROCEDURE_CAT"].DataType == typeof(string)
          && table.Columns.Contains("PROCEDURE_SCHEM")
            && table.Columns["PROCEDURE_SCHEM"].DataType == typeof(string)
          && table.Columns.Contains("PROCEDURE_NAME")
            && table.Columns["PROCEDURE_NAME"].DataType == typeof(string)
          && table.Columns.Contains("COLUMN_NAME")
            && table.Columns["COLUMN_NAME"].DataType == typeof(string)
          && table.Columns.Contains("COLUMN_TYPE")
            && table.Columns["COLUMN_TYPE"].DataType == typeof(short)
          && table.Columns.Contains("DATA_TYPE")
            && table.Columns["DATA_TYPE"].DataType == typeof(short)
          && table.Columns.Contains("COLUMN_SIZE")
            && table.Columns["COLUMN_SIZE"].DataType == typeof(int)
          && table.Columns.Contains("BUFFER_LENGTH")
            && table.Columns["BUFFER_LENGTH"].DataType == typeof(int)
          && table.Columns.Contains("DECIMAL_DIGITS")
            && table.Columns["DECIMAL_DIGITS"].DataType == typeof(short)
          && table.Columns.Contains("NUM_PREC_RADIX")
            && table.Columns["NUM_PREC_RADIX"].DataType == typeof(short)
          && table.Columns.Contains("NULLABLE")
            && table.Columns["NULLABLE"].DataType == typeof(short)
          && table.Columns.Contains("REMARKS")
            && table.Columns["REMARKS"].DataType == typeof(string)
          && table.Columns.Contains("CHAR_OCTET_LENGTH")
            && table.Columns["CHAR_OCTET_LENGTH"].DataType == typeof(int)
          && table.Columns.Contains("ORDINAL_POSITION")
            && table.Columns["ORDINAL_POSITION"].DataType == typeof(int)
        );

      return result;
    }
  }
}
