/*
 * Reads Oracle procedure argument metadata by querying SYS.ALL_ARGUMENTS through a command and
 * maps each argument into the common procedure-parameters table. GetProcedureParameters builds the
 * query from schema and procedure, reads the result into a source table, and passes it to
 * FillParameters. FillParameters checks the source column names and native types, keeps rows that
 * have an object name plus an argument name or the return-value shape, and looks up each row's
 * DATA_TYPE in the provider's DataTypes table. The matched type yields a simple type, which
 * decides which size fields are copied. Small Get* helpers turn DBNull and failed conversions into
 * DBNull or a maximum value.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Text;
using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Parameters metadata reader for oracle odbc driver
    /// Sys.ALL_ARGUMENT table is used to retreive parameters and types
    /// </summary>
    internal class OracleOdbcSpParameters : OdbcProcedureParametersStrategy
    {
        //SQL query constants
        private const string GetParametersQuery = "SELECT * FROM SYS.ALL_ARGUMENTS";
        /// <summary>
        /// Placeholders are filled by BuildQuery after single quotes in the values have been
        /// doubled.
        /// </summary>
        private const string WhereOwner = " WHERE OWNER = '{0}'";
        private const string WhereProcedureName = " WHERE OBJECT_NAME = '{0}'";
        private const string WhereOwnerAndProcedureName = " WHERE OWNER = '{0}' AND OBJECT_NAME = '{1}'";

        //odbc source data table schema
        private const string OWNER = "OWNER";
        private const string OBJECT_NAME = "OBJECT_NAME";
        private const string ARGUMENT_NAME = "ARGUMENT_NAME";
        private const string IN_OUT = "IN_OUT";
        private const string POSITION = "POSITION";
        private const string DATA_TYPE = "DATA_TYPE";
        private const string DATA_LENGTH = "DATA_LENGTH";
        private const string DATA_PRECISION = "DATA_PRECISION";
        private const string DATA_SCALE = "DATA_SCALE";
        
        //oracle data types
        private const string TypeName = "TypeName";
        /// <summary>
        /// Column names in the provider's DataTypes rows, read by GetDataTypeRecord, GetDataType
        /// and GetSimpleType.
        /// </summary>
        private const string ProviderDbType = "ProviderDbType";
        private const string IsLong = "IsLong";

        //direction constants
        private const string OUT = "OUT";       //ouput parameter
        private const string IN = "IN";         //input parameter
        /// <summary>
        /// Used as the name of any argument whose ARGUMENT_NAME is null.
        /// </summary>
        private const string RETURN_VALUE = "@RETURN_VALUE";    //procedure's return value

        /// <summary>
        /// Creates new instance of Oracle OdbcSp metadata reader
        /// </summary>
        public OracleOdbcSpParameters(OdbcElrinexProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        /// Gets ELRINEX.MetaData.PROCEDURE_PARAMETERS for specified procedure
        /// </summary>
        public override DataTableEx GetProcedureParameters(string catalog, string schema, string procedure)
        {
            //should be opened
            if (Provider.State != ConnectionState.Open)
            {
                // Here a closed connection throws, whereas a failure inside FillParameters is only
                // logged.
                throw new InvalidOperationException();
            }

            //get source data
            DataTableEx sourceTable = new DataTableEx();
            ElrinexCommand cmd = Provider.CreateCommand();
            cmd.CommandText = BuildQuery(schema, procedure);

            // The nested finally blocks close the reader and then dispose the command even when
            // ExecuteReader or FillTableData throws; that exception still reaches the caller
            // unlogged.
            try
            {
                ElrinexDataReader r = cmd.ExecuteReader();
                try
                {
                    r.FillTableData(sourceTable);
                }
                finally
                {
                    r.Close();
                }
            }
            finally
            {
                cmd.Dispose();
            }

            //fill destination table
            DataTableEx destTable = DataTablesTemplates.CreateProcedureParameters();
            FillParameters(destTable, sourceTable);

            return destTable;
        }

        private void FillParameters(DataTableEx destTable, DataTableEx sourceTable)
        {
            if (sourceTable == null || destTable == null)
            {
                return;
            }

            // One try spans the whole loop, so an exception on any row stops processing; rows
            // added before it remain and later rows are lost.
            try
            {
                // A source table that fails the name or type check yields an empty result with no
                // error logged.
                if (IsCorrectSourceTable(sourceTable))
                {
                    foreach (DataRowEx sourceRow in sourceTable.Rows)
                    {
                        if (IsCorrectSourceRow(sourceRow))
                        {
                            DataRowEx destRow = destTable.NewRow();

                            destRow[DataTablesTemplates.SCHEMA_NAME] = sourceRow[OWNER];
                            destRow[DataTablesTemplates.PROCEDURE_NAME] = sourceRow[OBJECT_NAME];
                            // Unnamed arguments reach this point only when IsRetValue holds, and
                            // they are named RETURN_VALUE.
                            destRow[DataTablesTemplates.PROC_PARAMETER_NAME] = GetProcParameterName(sourceRow);
                            destRow[DataTablesTemplates.COLUMN_ORDINAL_POSITION] = GetOrdinalPosition(sourceRow);

                            destRow[DataTablesTemplates.PROC_PARAMETER_DIRECTION] = GetDirection(sourceRow);
                            
                            // With no matching type row, the type and size fields stay unset but
                            // the row is still added.
                            DataRowEx typeInfoRow = GetDataTypeRecord(sourceRow);
                            if (typeInfoRow != null)
                            {
                                // This uses the source column name DATA_TYPE as the destination
                                // key, not an ELRINEXMetaData name, so the destination template must
                                // contain a column by that name.
                                destRow[DATA_TYPE] = GetDataType(typeInfoRow);

                                // The simple type chooses which size fields are filled; types not
                                // listed leave all of them unset.
                                ElrinexSimpleTypes simpleType = GetSimpleType(typeInfoRow);
                                switch (simpleType)
                                {
                                    case ElrinexSimpleTypes.CCBoolean:
                                        {
                                            destRow[DataTablesTemplates.COLUMN_NUMERIC_PRECISION] = 1;
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCInteger:
                                        {
                                            destRow[DataTablesTemplates.COLUMN_NUMERIC_PRECISION] = GetPrecision(sourceRow);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCFloat:
                                    case ElrinexSimpleTypes.CCSingle:
                                        {
                                            destRow[DataTablesTemplates.COLUMN_NUMERIC_PRECISION] = GetPrecision(sourceRow);
                                            destRow[DataTablesTemplates.COLUMN_NUMERIC_SCALE] = GetScale(sourceRow);
                                        }
                                        break;
                                    case ElrinexSimpleTypes.CCDate://Date
                                    case ElrinexSimpleTypes.CCDateTime://DateTime
                                    case ElrinexSimpleTypes.CCTime://Time
                                        {
                                            // Date and time types take DATA_PRECISION as their
                                            // datetime precision.
                                            destRow[DataTablesTemplates.COLUMN_DATETIME_PRECISION] = GetPrecision(sourceRow);
                                        }
                                        break;
                                    //string types
                                    case ElrinexSimpleTypes.CCText:
                                    case ElrinexSimpleTypes.CCMemo:
                                        {
                                            // Text and memo types take DATA_LENGTH as their
                                            // maximum character length.
                                            destRow[DataTablesTemplates.COLUMN_CHARACTER_MAX_LENGTH] = GetCharMaxLen(sourceRow);
                                        }
                                        break;
                                }
                            }
                            destTable.Rows.Add(destRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(0, ex);
            }
        }

        /// <summary>
        /// DBNull passes through unchanged. Convert.ToUInt64 rounds a double to nearest even, e.g.
        /// 3.0 becomes 3 and 2.5 becomes 2, and a negative value overflows, which gives DBNull
        /// here.
        /// </summary>
        private object GetOrdinalPosition(DataRowEx sourceRow)
        {
            if (Convert.IsDBNull(sourceRow[POSITION]))
            {
                return sourceRow[POSITION];
            }

            try
            {
                return Convert.ToUInt64(sourceRow[POSITION]);
            }
            catch
            {
                return DBNull.Value;
            }
        }

        private object GetProcParameterName(DataRowEx sourceRow)
        {
            if (!DBNull.Value.Equals(sourceRow[ARGUMENT_NAME]))
            {
                return sourceRow[ARGUMENT_NAME];
            }

            return RETURN_VALUE;
        }

        /// <summary>
        /// Native types must match exactly; the numeric columns are expected as double, so an
        /// int-typed POSITION fails the whole check.
        /// </summary>
        private bool IsCorrectSourceTable(DataTableEx sourceTable)
        {
            return sourceTable != null
                && sourceTable.Columns.Contains(OWNER) //string
                && sourceTable.Columns.Contains(OBJECT_NAME) //string
                && sourceTable.Columns.Contains(ARGUMENT_NAME) //string
                && sourceTable.Columns.Contains(POSITION) //integer
                && sourceTable.Columns.Contains(IN_OUT) //string
                && sourceTable.Columns.Contains(DATA_TYPE) //string
                && sourceTable.Columns.Contains(DATA_LENGTH) //integer
                && sourceTable.Columns.Contains(DATA_PRECISION) //integer
                && sourceTable.Columns.Contains(DATA_SCALE) //integer

                && sourceTable.Columns[OWNER].NativeType == typeof(string)
                && sourceTable.Columns[OBJECT_NAME].NativeType == typeof(string)
                && sourceTable.Columns[ARGUMENT_NAME].NativeType == typeof(string)
                && sourceTable.Columns[POSITION].NativeType == typeof(double) //oracle specific
                && sourceTable.Columns[IN_OUT].NativeType == typeof(string)
                && sourceTable.Columns[DATA_TYPE].NativeType == typeof(string)
                && sourceTable.Columns[DATA_LENGTH].NativeType == typeof(double) //oracle specific: ntext 3 700 000 chars??
                && sourceTable.Columns[DATA_PRECISION].NativeType == typeof(double) //oracle specific
                && sourceTable.Columns[DATA_SCALE].NativeType == typeof(double); //oracle specific
        }

        /// <summary>
        /// A row needs an object name, plus either an argument name or the return-value shape
        /// (position 0, IN_OUT of OUT); unnamed rows of any other shape are skipped.
        /// </summary>
        private bool IsCorrectSourceRow(DataRowEx sourceRow)
        {
            return !DBNull.Value.Equals(sourceRow[OBJECT_NAME])
                && (!DBNull.Value.Equals(sourceRow[ARGUMENT_NAME]) || IsRetValue(sourceRow));
        }

        private bool IsCorrectDataTypesTable(DataTableEx dataTypesTable)
        {
            return dataTypesTable != null
                && dataTypesTable.Columns.Contains(TypeName)
                && dataTypesTable.Columns.Contains(ProviderDbType)
                && dataTypesTable.Columns.Contains(IsLong)
                && dataTypesTable.Columns[TypeName].NativeType == typeof(string)
                && dataTypesTable.Columns[ProviderDbType].NativeType == typeof(int)
                && dataTypesTable.Columns[IsLong].NativeType == typeof(bool);
        }

        /// <summary>
        /// Returns the first provider type row whose TypeName equals the row's DATA_TYPE under
        /// Object.Equals, which also requires matching runtime types. A null DATA_TYPE or missing
        /// DataTypes table gives null.
        /// </summary>
        private DataRowEx GetDataTypeRecord(DataRowEx sourceRow)
        {
            if (sourceRow == null)
            {
                return null;
            }

            if (DBNull.Value.Equals(sourceRow[DATA_TYPE]))
            {
                return null;
            }

            if (Provider.DataTypes == null)
            {
                return null;
            }

            foreach (DataRowEx typeRow in Provider.DataTypes.Rows)
            {
                if (Object.Equals(sourceRow[DATA_TYPE], typeRow[TypeName]))
                {
                    return typeRow;
                }
            }

            return null;
        }

        private object GetDataType(DataRowEx dataTypeRow)
        {
            if (dataTypeRow == null)
            {
                return DBNull.Value;
            }

            if (DBNull.Value.Equals(dataTypeRow[ProviderDbType]))
            {
                return DBNull.Value;
            }

            // Enum.IsDefined needs the boxed value to be an int or OdbcType; a defined code is
            // converted, and an undefined one gives DBNull.
            if (Enum.IsDefined(typeof(OdbcType), dataTypeRow[ProviderDbType]))
            {
                return ELRINEX.Common.DbTypeConverter.ToOleDbType((OdbcType)dataTypeRow[ProviderDbType]);
            }

            return DBNull.Value;
        }

        /// <summary>
        /// A null row, a null code or IsLong, or an undefined code falls back to CCMemo, so the
        /// caller then copies a character length.
        /// </summary>
        private ElrinexSimpleTypes GetSimpleType(DataRowEx dataTypeRow)
        {
            if (dataTypeRow == null)
            {
                return ElrinexSimpleTypes.CCMemo;
            }

            bool rowIsCorrect = !DBNull.Value.Equals(dataTypeRow[ProviderDbType])
                && !DBNull.Value.Equals(dataTypeRow[IsLong])
                && Enum.IsDefined(typeof(OdbcType), dataTypeRow[ProviderDbType]);
            if (rowIsCorrect)
            {                
                return ELRINEX.Common.DbTypeConverter.ToCcsType(ELRINEX.Common.DbTypeConverter.GetOleDbTypeEnum((OdbcType)dataTypeRow[ProviderDbType]), (bool)dataTypeRow[IsLong]);
            }

            return ElrinexSimpleTypes.CCMemo;
        }

        /// <summary>
        /// A length too large for Int64 is clamped to Int64.MaxValue instead of failing; any other
        /// conversion failure gives DBNull.
        /// </summary>
        private object GetCharMaxLen(DataRowEx sourceRow)
        {
            if (sourceRow == null)
            {
                return DBNull.Value;
            }

            if (DBNull.Value.Equals(sourceRow[DATA_LENGTH]))
            {
                return DBNull.Value;
            }

            try
            {
                return Convert.ToInt64(sourceRow[DATA_LENGTH]);
            }
            catch (OverflowException)
            {
                return Int64.MaxValue;
            }
            catch
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Null precision gives DBNull, overflow clamps to Int64.MaxValue, and other failures give
        /// DBNull.
        /// </summary>
        private object GetPrecision(DataRowEx sourceRow)
        {
            try
            {
                if (!DBNull.Value.Equals(sourceRow[DATA_PRECISION]))
                {
                    return Convert.ToInt64(sourceRow[DATA_PRECISION]);
                }
                return DBNull.Value;
            }
            catch (OverflowException)
            {
                return Int64.MaxValue;
            }
            catch
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Scale converts to Int32, so overflow clamps to Int32.MaxValue; a negative scale such as
        /// -2 is kept as it is.
        /// </summary>
        private object GetScale(DataRowEx sourceRow)
        {
            try
            {
                if (!DBNull.Value.Equals(sourceRow[DATA_SCALE]))
                {
                    return Convert.ToInt32(sourceRow[DATA_SCALE]);
                }
                return DBNull.Value;
            }
            catch (OverflowException)
            {
                return Int32.MaxValue;
            }
            catch
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Checked in order: return-value shape first, then an exact IN, then an exact OUT. Any
        /// other IN_OUT value, DBNull included, is treated as InputOutput.
        /// </summary>
        private object GetDirection(DataRowEx sourceRow)
        {
            if (IsRetValue(sourceRow))
            {
                return ElrinexParameterDirection.ReturnValue;
            }

            if (Object.Equals(sourceRow[IN_OUT], IN))
            {
                return ElrinexParameterDirection.Input;
            }

            if (Object.Equals(sourceRow[IN_OUT], OUT))
            {
                return ElrinexParameterDirection.Output;
            }

            return ElrinexParameterDirection.InputOutput;
        }

        /// <summary>
        /// A return value is an OUT row at position 0; e.g. position 0.0 with OUT gives true, while
        /// position 1 with OUT is an ordinary output.
        /// </summary>
        private bool IsRetValue(DataRowEx sourceRow)
        {
            return !DBNull.Value.Equals(sourceRow[POSITION])
                && !DBNull.Value.Equals(sourceRow[IN_OUT])
                && Convert.ToDouble(sourceRow[POSITION]) == 0
                && Object.Equals(sourceRow[IN_OUT], OUT);
        }

        /// <summary>
        /// Builts query from concrete query to retreive sp parameters for specified schema and procedure
        /// </summary>
        private string BuildQuery(string schema, string procedure)
        {
            // With both schema and procedure, both filters apply; with one, only that filter
            // applies; with neither, every argument row is read. An empty string counts as given,
            // and quotes are doubled, so O'X becomes O''X.
            StringBuilder query = new StringBuilder();
            query.Append(GetParametersQuery);

            if (schema != null && procedure != null)
            {
                query.Append(String.Format(WhereOwnerAndProcedureName, schema.Replace("'", "''"), procedure.Replace("'", "''")));
            }
            else if (schema != null)
            {
                query.Append(String.Format(WhereOwner, schema.Replace("'", "''")));
            }
            else if (procedure != null)
            {
                query.Append(String.Format(WhereProcedureName, procedure.Replace("'", "''")));
            }

            query.Append(";");

            return query.ToString();
        }
    }
}
