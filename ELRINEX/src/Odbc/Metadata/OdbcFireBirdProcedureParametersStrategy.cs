/*
 * Reads stored-procedure parameter metadata from the ODBC connection's schema collections and
 * converts it into the common procedure-parameters table. GetProcedureParameters fetches the
 * parameter collection (restricted by catalog, schema and procedure) and the data-types
 * collection, then hands both to ParseProcedureParameters. Each parameter row is matched to a type
 * row by type name through GetTypeRecord. The type's provider code yields a DbType and then a
 * simple type, and that simple type decides which of precision, scale, character length or
 * datetime precision is copied; ParseDirection supplies the direction. A closed connection, a
 * failed schema query or a source table with missing columns gives an empty table instead of an
 * exception.
 */
using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Parameter ELRINEX.MetaData reader for OdbcProvider (FireBird sp parameters)
    /// </summary>
    internal class OdbcFireBirdProcedureParametersStrategy : OdbcProcedureParametersStrategy
    {

        public OdbcFireBirdProcedureParametersStrategy(OdbcElrinexProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        /// Gets ELRINEX.Common.DataTablesTemplates.PROC_PARAMETERS_COLLECTION
        /// </summary>
        public override DataTableEx GetProcedureParameters(string catalog, string schema, string procedure)
        {
            // Created before any check so that every early return still hands back a table with
            // the right columns, even when it has no rows.
            DataTableEx destTable = DataTablesTemplates.CreateProcedureParameters();//destination data
            // A closed connection yields an empty table rather than an exception.
            if (Provider.State != ConnectionState.Open)
            {
                return destTable;
            }
            //Get data
            DataTable sourceTable, typesTable;
            try
            {
                // The restriction array is positional: catalog, schema, procedure, in that order.
                sourceTable = Provider.GetSchema(OdbcColumnsNames.FB_PROCEDURE_PARAMETERS_COLLECTION, new string[] { catalog, schema, procedure });
                typesTable = Provider.GetSchema(OdbcColumnsNames.DATATYPES_COLLECTION);
            }
            catch (Exception ex)
            {
                // A failure in either query is logged and ends the call with an empty table, so
                // both collections must load for any rows to appear.
                Logger.WriteError(0, ex);
                return destTable;
            }
            //fill destTable
            ParseProcedureParameters(sourceTable, destTable, typesTable);
            return destTable;
        }

        /// <summary>
        /// Parse sourceTable to destTable
        /// </summary>
        private void ParseProcedureParameters(DataTable sourceTable, DataTableEx destTable, DataTable dataTypes)
        {
            // A null table from either query leaves destTable empty.
            if (sourceTable == null || dataTypes == null)
            {
                return;
            }

            // All four type columns must exist, or no parameter rows are produced at all.
            bool typesTableIsCorrect = dataTypes.Columns.Contains(OdbcColumnsNames.FB_TYPES_TYPE_NAME)
                && dataTypes.Columns.Contains(OdbcColumnsNames.FB_TYPES_PROVIDER_DB_TYPE)
                && dataTypes.Columns.Contains(OdbcColumnsNames.FB_TYPES_NET_TYPE)
                && dataTypes.Columns.Contains(OdbcColumnsNames.FB_TYPES_IS_LONG);

            if (!typesTableIsCorrect)
            {
                return;
            }

            // Every one of these ten columns must exist; a single missing column drops all rows,
            // not just the affected ones.
            bool tableIsCorrect = sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_PROC_NAME)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_NAME)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_COLUMN_TYPE)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_DATA_TYPE)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_TYPE_NAME)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_DECIMAL_DIGITS)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_NUM_PREC_RADIX)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_IS_NULLABLE)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_ORDINAL_POSITION)
            && sourceTable.Columns.Contains(OdbcColumnsNames.FB_PARAM_DESCRIPTION);
            if (!tableIsCorrect)
            {
                return;
            }

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Rows lacking procedure name, parameter name, column type or ordinal position are
                // skipped silently; other nulls only leave the matching destination fields unset.
                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_PROC_NAME])
                    && !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_NAME])
                    && !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_COLUMN_TYPE])
                    && !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_ORDINAL_POSITION]))
                {
                    if (tableIsCorrect)
                    {
                        // Each row has its own try, so a failed cast or conversion logs that row
                        // and skips its Rows.Add, while later rows are still processed.
                        try
                        {
                            DataRowEx destRow = destTable.NewRow();

                            destRow[DataTablesTemplates.PROCEDURE_NAME] = sourceRow[OdbcColumnsNames.FB_PARAM_PROC_NAME];
                            destRow[DataTablesTemplates.PROC_PARAMETER_NAME] = sourceRow[OdbcColumnsNames.FB_PARAM_NAME];
                            // Convert.ToInt64 accepts any numeric source type, e.g. a boxed short
                            // 3 becomes 3L.
                            destRow[DataTablesTemplates.COLUMN_ORDINAL_POSITION] = Convert.ToInt64( sourceRow[OdbcColumnsNames.FB_PARAM_ORDINAL_POSITION] );

                            // An unboxing cast, so the stored value must be a boxed short exactly;
                            // any other numeric type throws and the row is dropped by the catch
                            // below.
                            destRow[DataTablesTemplates.PROC_PARAMETER_DIRECTION] = ParseDirection((short)sourceRow[OdbcColumnsNames.FB_PARAM_COLUMN_TYPE]);

                            if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_IS_NULLABLE]))
                            {
                                // True only for an exact match with ODBC_STRING_TRUE; any other
                                // string gives false, and a non-string value throws and drops the
                                // row.
                                destRow[DataTablesTemplates.COLUMN_IS_NULLABLE] = OdbcColumnsNames.ODBC_STRING_TRUE == (string)sourceRow[OdbcColumnsNames.FB_PARAM_IS_NULLABLE];
                            }

                            if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_DESCRIPTION]))
                            {
                                destRow[DataTablesTemplates.COLUMN_DESCRIPTION] = sourceRow[OdbcColumnsNames.FB_PARAM_DESCRIPTION];
                            }

                            // With no matching type row, the type and size fields stay unset but
                            // the row is still added.
                            DataRow typesRow = GetTypeRecord(dataTypes, sourceRow);
                            if (typesRow != null)
                            {
                                // Both the .NET type and the provider code must be present before
                                // any type information is copied.
                                bool typeInfoIsCorrect = !DBNull.Value.Equals(typesRow[OdbcColumnsNames.FB_TYPES_NET_TYPE])
                                    && !DBNull.Value.Equals(typesRow[OdbcColumnsNames.FB_TYPES_PROVIDER_DB_TYPE]);

                                if (typeInfoIsCorrect)
                                {
                                    OdbcType odbcType = (OdbcType)typesRow[OdbcColumnsNames.FB_TYPES_PROVIDER_DB_TYPE];

                                    destRow[DataTablesTemplates.COLUMN_DATA_TYPE] = TypeConverter.ToDbType(odbcType);
                                    // The simple type is derived from the DbType just stored, so
                                    // COLUMN_DATA_TYPE must be assigned first.
                                    destRow[DataTablesTemplates.COLUMN_SIMPLE_TYPE] = TypeConverter.ToProcParameter((DbType)destRow[DataTablesTemplates.COLUMN_DATA_TYPE]);

                                    // The simple type chooses which size fields are filled; a type
                                    // not listed here leaves all of them unset.
                                    switch ((ElrinexProcParamTypes)destRow[DataTablesTemplates.COLUMN_SIMPLE_TYPE])
                                    {
                                        case ElrinexProcParamTypes.BigInt:
                                        case ElrinexProcParamTypes.Int:
                                        case ElrinexProcParamTypes.Numeric:
                                        case ElrinexProcParamTypes.SmallInt:
                                        case ElrinexProcParamTypes.TinyInt:
                                            {
                                                // Integer-like types take COLUMN_SIZE as precision
                                                // and get no scale.
                                                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_COLUMN_SIZE]))
                                                {
                                                    destRow[DataTablesTemplates.COLUMN_NUMERIC_PRECISION] = Convert.ToInt64(sourceRow[OdbcColumnsNames.FB_PARAM_COLUMN_SIZE]);
                                                }
                                            }
                                            break;
                                        case ElrinexProcParamTypes.Decimal:
                                        case ElrinexProcParamTypes.Double:
                                        case ElrinexProcParamTypes.Real:
                                            {
                                                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_COLUMN_SIZE]))
                                                {
                                                    destRow[DataTablesTemplates.COLUMN_NUMERIC_PRECISION] = Convert.ToInt64(sourceRow[OdbcColumnsNames.FB_PARAM_COLUMN_SIZE]);
                                                }

                                                // Decimal, Double and Real also take DECIMAL_DIGITS
                                                // as scale; e.g. column size 18 with 4 digits gives
                                                // precision 18, scale 4.
                                                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_DECIMAL_DIGITS]))
                                                {
                                                    destRow[DataTablesTemplates.COLUMN_NUMERIC_SCALE] = Convert.ToInt32(sourceRow[OdbcColumnsNames.FB_PARAM_DECIMAL_DIGITS]);
                                                }
                                            }
                                            break;
                                        case ElrinexProcParamTypes.Bit:
                                            {
                                                // Bit always gets precision 1, whatever the source
                                                // reports.
                                                destRow[DataTablesTemplates.COLUMN_NUMERIC_PRECISION] = 1;
                                            }
                                            break;
                                        case ElrinexProcParamTypes.RecordSet:
                                        case ElrinexProcParamTypes.Char:
                                        case ElrinexProcParamTypes.NChar:
                                        case ElrinexProcParamTypes.NText:
                                        case ElrinexProcParamTypes.NVarChar:
                                        case ElrinexProcParamTypes.Text:
                                        case ElrinexProcParamTypes.VarChar:
                                            {
                                                // Character types, RecordSet among them, take
                                                // BUFFER_LENGTH rather than COLUMN_SIZE as their
                                                // maximum length.
                                                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_BUFFER_LENGTH]))
                                                {
                                                    destRow[DataTablesTemplates.COLUMN_CHARACTER_MAX_LENGTH] = Convert.ToInt64(sourceRow[OdbcColumnsNames.FB_PARAM_BUFFER_LENGTH]);
                                                }
                                            }
                                            break;
                                        case ElrinexProcParamTypes.DateTime:
                                        case ElrinexProcParamTypes.SmallDateTime:
                                        case ElrinexProcParamTypes.Timestamp:
                                        case ElrinexProcParamTypes.Date:
                                        case ElrinexProcParamTypes.Time:
                                            {
                                                if (!DBNull.Value.Equals(sourceRow[OdbcColumnsNames.FB_PARAM_DECIMAL_DIGITS]))
                                                {
                                                    // For date and time types the decimal digits (the
                                                    // fractional seconds) go into DATE_TIME_PRECISION.
                                                    destRow[DataTablesTemplates.COLUMN_DATETIME_PRECISION] = Convert.ToInt64(sourceRow[OdbcColumnsNames.FB_PARAM_DECIMAL_DIGITS]);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            // Reached only if no step above threw, so a partly filled row is never
                            // added.
                            destTable.Rows.Add(destRow);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteError(0, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets ELRINEX.Common.DataTablesTemplates.PROC_PARAMETERS_COLLECTION ELRINEX.Common.DataTablesTemplates.PROC_PARAMETER_DIRECTION
        /// </summary>
        private ElrinexParameterDirection ParseDirection(short paramType)
        {
            // Codes 1, 2, 4 and 5 are the ODBC input, input-output, output and return value
            // parameter types; every other code, a result column (3) included, maps to Unknown.
            switch (paramType)
            {
                case 1://odbc input
                    {
                        return ElrinexParameterDirection.Input;
                    }
                case 2: //odbc input-output
                    {
                        return ElrinexParameterDirection.InputOutput;
                    }
                case 4: //odbc output
                    {
                        return ElrinexParameterDirection.Output;
                    }
                case 5: //odbc return value
                    {
                        return ElrinexParameterDirection.ReturnValue;
                    }
            }
            return ElrinexParameterDirection.Unknown;
        }

        /// <summary>
        /// Linear scan that returns the first type row whose name equals the parameter's type name.
        /// Object.Equals also requires the same runtime type, types rows with a null name never
        /// match, and with duplicate names the earliest row wins.
        /// </summary>
        private DataRow GetTypeRecord(DataTable dataTypes, DataRow sourceRow)
        {
            if (dataTypes == null || sourceRow == null)
            {
                return null;
            }

            foreach (DataRow typeRow in dataTypes.Rows)
            {
                bool isCorrectRow = !DBNull.Value.Equals(typeRow[OdbcColumnsNames.FB_TYPES_TYPE_NAME])
                    && Object.Equals(typeRow[OdbcColumnsNames.FB_TYPES_TYPE_NAME], sourceRow[OdbcColumnsNames.FB_PARAM_TYPE_NAME]);

                if (isCorrectRow)
                {
                    return typeRow;
                }
            }

            return null;
        }
    }
}
