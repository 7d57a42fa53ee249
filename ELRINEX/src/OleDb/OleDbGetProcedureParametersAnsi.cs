using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb
{
    namespace Metadata
    {
        /// <summary>
        /// Стратегия для получения всех аргументов всех функций и процедур в текущей подключённой базе данных для источников OLE DB (ANSI-сигнатур).
        /// </summary>
        internal class OleDbGetProcedureParametersAnsi: OleDbGetMetadataStrategy
        {
            /// <summary>
            /// Направление параметра процедуры в OLE DB.
            /// </summary>
            private enum OleDbParameterDirection: int
            {
                /// <summary>
                /// These values are the OLE DB PARAMETER_TYPE codes. IsCorrectRow accepts only a
                /// code defined here, so adding or renumbering a member changes which rows are
                /// kept.
                /// </summary>
                Input = 1,
                Output = 2,
                InputOutput = 3,
                ReturnValue = 4
            }

            #region Константы (названия колонок результирующего набора данных)
            private const string PROCEDURE_CATALOG = "PROCEDURE_CATALOG";
            private const string PROCEDURE_SCHEMA = "PROCEDURE_SCHEMA";
            private const string PROCEDURE_NAME = "PROCEDURE_NAME";
            private const string PARAMETER_NAME = "PARAMETER_NAME";
            private const string ORDINAL_POSITION = "ORDINAL_POSITION";
            private const string PARAMETER_TYPE = "PARAMETER_TYPE";
            private const string DESCRIPTION = "DESCRIPTION";
            private const string PARAMETER_DEFAULT = "PARAMETER_DEFAULT";
            private const string PARAMETER_HASDEFAULT = "PARAMETER_HASDEFAULT";
            private const string CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";
            private const string CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";
            private const string NUMERIC_PRECISION = "NUMERIC_PRECISION";
            private const string NUMERIC_SCALE = "NUMERIC_SCALE";
            private const string TYPE_NAME = "TYPE_NAME";
            private const string IS_NULLABLE = "IS_NULLABLE";

            // Названия колонок таблицы типов данных поставщика
            private const string TypeName = "TypeName";
            private const string ProviderDbType = "ProviderDbType";
            private const string ColumnSize = "ColumnSize";
            private const string IsLong = "IsLong";
            #endregion Константы (названия колонок результирующего набора данных)
            
            /// <summary>
            /// Создать экземпляр класса OleDbGetProcedureParametersAnsi.
            /// </summary>
            public OleDbGetProcedureParametersAnsi()
                : base()
            {
                ;
            }

            /// <summary>
            /// Создать экземпляр класса OleDbGetProcedureParametersAnsi.
            /// </summary>
            /// <param name="provider">Поставщик данных.</param>
            public OleDbGetProcedureParametersAnsi(CommonOleDbElrinexProvider provider)
                : base(provider)
            {
                ;
            }


            /// <summary>
            /// Получить информацию о всех параметрах всех функций и процедур согласно заданным ограничениям.
            /// </summary>
            /// <param name="restrictions">Ограничения делают возможным возврат подмножества доступных данных по хранимым процедурам.
            /// 
            /// Для OLE DB в ограничениях не используются значения или маски. Пустые (DBNull)
            /// значения не ограничивают выборку, а не пустые (DBNull) значения используются для
            /// ограничения выборки. Например, строка
            /// 
            /// new object[] { "Northwind", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value } 
            /// 
            /// Возвращает информацию о всех процедурах, которые были созданы в базе данных Northwind.
            /// 
            /// Полный список ограничений: 
            ///     * PROCEDURE_CATALOG
            ///     * PROCEDURE_SCHEMA
            ///     * PROCEDURE_NAME
            ///     * PARAMETER_NAME
            ///     * ORDINAL_POSITION
            ///     * PARAMETER_TYPE
            ///     (Учтите, ограничения различаются в зависимости от поставщика OLE DB)
            /// </param>
            /// <returns>Таблица параметров процедур.</returns>
            public override DataTableEx GetMetadata(params string[] restrictions)
            {
                // These two checks sit outside the try block, so a missing or closed provider
                // surfaces to the caller as an exception instead of being logged and returning an
                // empty table.
                if(OleDbProvider == null)
                {
                    throw new InvalidOperationException();
                }
                if( OleDbProvider.State != ConnectionState.Open)
                {
                    throw new InvalidOperationException();
                }

                // The table is created before the read so that the catch block always has a table
                // of the expected shape to return. The table may be empty, or it may be partly
                // filled if the failure came midway through FillParameters.
                DataTableEx result = DataTablesTemplates.CreateProcedureParameters();

                try
                {
                    // The restrictions are passed through unchanged. A null or DBNull entry leaves
                    // that position unrestricted, and which positions the source honours depends
                    // on the OLE DB provider.
                    DataTable unsortedResult = OleDbProvider.GetSchema(OleDbMetaDataCollectionNames.ProcedureParameters, restrictions);
                    FillParameters(result, unsortedResult);
                    return result;
                }
                catch (Exception e)
                {
                    // Any failure, including a schema read the provider rejects or a bad cast
                    // while mapping rows, is logged here. The rows already added are kept and
                    // returned as the result.
                    Logger.WriteError(0, e);
                    return result;
                }
            }

            /// <summary>
            /// Заполняет таблицу значениями из прочитанной таблицы.
            /// </summary>
            /// <param name="destTable">Конечная таблица.</param>
            /// <param name="sourceTable">Прочитанная таблица.</param>
            private void FillParameters(DataTableEx destTable, DataTable sourceTable)
            {
	            // A null table on either side is ignored, and the destination keeps whatever rows
	            // it already had.
	            if ((null == sourceTable) || (null == destTable))
                    return;

                // If any expected column is missing or has an unexpected CLR type, the whole
                // source is skipped, so the result stays empty rather than partly mapped.
                if (!IsCorrectTable(sourceTable))
                    return;

                foreach (DataRow row in sourceTable.Rows)
                {
                    // Rows without a procedure name, parameter name, ordinal, type name or a
                    // recognised direction code are dropped silently.
                    if (!IsCorrectRow(row))
                        continue;
                    DataRowEx destRow = destTable.NewRow();
                    destRow["CATALOG_NAME"] = GetCatalogsName(row);
                    destRow["SCHEMA_NAME"] = GetSchemasName(row);
                    destRow["PROCEDURE_NAME"] = GetProcedureName(row);
                    destRow["PROC_PARAMETER_NAME"] = GetParameterName(row);
                    destRow["ORDINAL_POSITION"] = GetOrdinalPosition(row);
                    destRow["IS_NULLABLE"] = GetIsNullable(row);
                    destRow["DATA_TYPE"] = GetProcParamDataType(row);
                    destRow["PROC_PARAMETER_HAS_DEFAULT"] = GetHasDefault(row);
                    destRow["DEFAULT_VALUE"] = GetDefaultValue(row);
                    destRow["DESCRIPTION"] = GetDescription(row);
                    destRow["PROC_PARAMETER_DIRECTION"] = GetDirection(row);
                    
                    // Only the size columns that fit the mapped simple type are filled, and any
                    // other type leaves them at their default. Because GetCCSType falls back to
                    // CCMemo, a type name missing from the provider's type table gets character
                    // lengths here.
                    switch (GetCCSType(row))
                    {
                        case ElrinexSimpleTypes.CCInteger:
                            destRow["NUMERIC_PRECISION"] = GetNumPrec(row);
                            break;
                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle:
                            destRow["NUMERIC_PRECISION"] = GetNumPrec(row);
                            destRow["NUMERIC_SCALE"] = GetNumScale(row);
                            break;
                        case ElrinexSimpleTypes.CCText:
                        case ElrinexSimpleTypes.CCMemo:
                            destRow["MAX_LENGTH"] = GetCharMaxLen(row);
                            destRow["OCTET_LENGTH"] = GetCharOctetLen(row);
                            break;
                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            // For date and time types this precision is the COLUMN_SIZE from the
                            // provider's type table, not a value read from the parameter row.
                            destRow["DATE_TIME_PRECISION"] = GetDateTimePrecision(row);
                            break;
                        case ElrinexSimpleTypes.CCBoolean:
                            // A boolean is reported as having a precision of 1, whatever the
                            // source row says.
                            destRow["NUMERIC_PRECISION"] = 1;
                            break;
                    }
                    destTable.Rows.Add(destRow);
                }
            }

            /// <summary>
            /// Возвращает ELRINEX.Common.ElrinexParameterDirection.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns>Returns <see cref="ElrinexParameterDirection"/></returns>
            private ElrinexParameterDirection GetDirection(DataRow sourceRow)
            {
                // The cast cannot fail on rows that reach this point, because IsCorrectRow has
                // already checked with Enum.IsDefined. For those rows the default branch is never
                // taken.
                var type = (OleDbParameterDirection) sourceRow[PARAMETER_TYPE];
                switch (type)
	            {
                    case OleDbParameterDirection.Input:
                        return ElrinexParameterDirection.Input;
                    case OleDbParameterDirection.Output:
                        return ElrinexParameterDirection.Output;
                    case OleDbParameterDirection.InputOutput:
                        return ElrinexParameterDirection.InputOutput;
                    case OleDbParameterDirection.ReturnValue:
                        return ElrinexParameterDirection.ReturnValue;
                    default:
                        return ElrinexParameterDirection.Unknown;
	            }
            }

            /// <summary>
            /// Get Description or DBNull.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns>Returns description or DBNull.</returns>
            private object GetDescription(DataRow sourceRow)
            {
                if (DBNull.Value.Equals(sourceRow[DESCRIPTION]))
                {
                    return DBNull.Value;
                }
                return sourceRow[DESCRIPTION];
            }

            /// <summary>
            /// Get the parameter default value.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns>Default value or DBNull.</returns>
            private object GetDefaultValue(DataRow sourceRow)
            {
                if (DBNull.Value.Equals(sourceRow[PARAMETER_DEFAULT]))
                {
                    return DBNull.Value;
                }
                return sourceRow[PARAMETER_DEFAULT];
            }

            /// <summary>
            /// Get a Has Default value (true or false) or DBNull.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns>True, False, DBNull</returns>
            private object GetHasDefault(DataRow sourceRow)
            {
                if (DBNull.Value.Equals(sourceRow[PARAMETER_HASDEFAULT]))
                {
                    return DBNull.Value;
                }
                return sourceRow[PARAMETER_HASDEFAULT];
            }

            /// <summary>
            /// Получить точность даты.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns></returns>
            private object GetDateTimePrecision(DataRow sourceRow)
            {
                // The lookup matches TYPE_NAME by exact, case-sensitive equality against the
                // provider's type table, and the first valid match wins. GetCCSType and
                // GetProcParamDataType use the same rule, so all three agree on which type row
                // applies.
                if (IsCorrectDataTypeTable(OleDbProvider.DataTypes) && !DBNull.Value.Equals(sourceRow[TYPE_NAME]))
                {
                    foreach (DataRowEx row in OleDbProvider.DataTypes.Rows)
                    {
                        bool isCorrectRow = IsCorrectDataTypeRow(row) && object.Equals(sourceRow[TYPE_NAME], row[TypeName]);
                        if (isCorrectRow)
                        {
                            try
                            {
                                // ColumnSize is an Int64 column, so the value already fits. The
                                // OverflowException branch saturates at Int64.MaxValue to match
                                // the other length getters.
                                return Convert.IsDBNull(row[ColumnSize])
                                    ? Convert.DBNull
                                    : Convert.ToInt64(row[ColumnSize]);
                            }
                            catch (OverflowException)
                            {
                                return Int64.MaxValue;
                            }
                            catch (Exception)
                            {
                                return Convert.DBNull;
                            }
                        }
                    }
                }
                return DBNull.Value;
            }

            /// <summary>
            /// Получить количество десятичных разрядов после разделительной точки.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns></returns>
            private object GetNumScale(DataRow sourceRow)
            {
                if (!DBNull.Value.Equals(sourceRow[NUMERIC_SCALE]))
                {
                    try
                    {
                        // Scale is returned as an Int32, while precision and the lengths are
                        // returned as Int64. The source column is Int16, so a valid scale always
                        // converts without overflow.
                        return Convert.ToInt32(sourceRow[NUMERIC_SCALE]);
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

                return DBNull.Value;
            }

            /// <summary>
            /// Получить полное количество разрядов.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns></returns>
            private object GetNumPrec(DataRow sourceRow)
            {
                if (!DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION]))
                {
                    try
                    {
                        // A value that does not fit in Int64 becomes Int64.MaxValue rather than
                        // DBNull. A value that cannot be converted at all becomes DBNull.
                        return Convert.ToInt64(sourceRow[NUMERIC_PRECISION]);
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

                return DBNull.Value;
            }

            /// <summary>
            /// Get CharOctetLen.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns></returns>
            private object GetCharOctetLen(DataRow sourceRow)
            {
                if (!DBNull.Value.Equals(sourceRow[CHARACTER_OCTET_LENGTH]))
                {
                    try
                    {
                        return Convert.ToInt64(sourceRow[CHARACTER_OCTET_LENGTH]);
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

                return DBNull.Value;
            }

            /// <summary>
            /// Получить максимальную длину строки.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns></returns>
            private object GetCharMaxLen(DataRow sourceRow)
            {
                if (!DBNull.Value.Equals(sourceRow[CHARACTER_MAXIMUM_LENGTH]))
                {
                    try
                    {
                        return Convert.ToInt64(sourceRow[CHARACTER_MAXIMUM_LENGTH]);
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

                return DBNull.Value;
            }

            /// <summary>
            /// Получить простой тип ELRINEX из справочника по строковому наименованию типа данных.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns></returns>
            private ElrinexSimpleTypes GetCCSType(DataRow sourceRow)
            {
                // With no usable type table, or no matching type name, the result is CCMemo and
                // never an error. That is why unknown types are described by character lengths.
                if (IsCorrectDataTypeTable(OleDbProvider.DataTypes) && !DBNull.Value.Equals(sourceRow[TYPE_NAME]))
                {
                    foreach (DataRowEx row in OleDbProvider.DataTypes.Rows)
                    {
                        bool isCorrectRow = IsCorrectDataTypeRow(row) && object.Equals(sourceRow[TYPE_NAME], row[TypeName]);
                        if (isCorrectRow)
                        {
                            // The casts to OleDbType and bool cannot fail here, because
                            // IsCorrectDataTypeRow has confirmed that both values are present and
                            // that ProviderDbType is a defined OleDbType.
                            return ELRINEX.Common.DbTypeConverter.ToCcsType(ELRINEX.Common.DbTypeConverter.GetOleDbTypeEnum((OleDbType)row[ProviderDbType]), (bool) row[IsLong]);
                        }
                    }
                    return ElrinexSimpleTypes.CCMemo;
                }

                return ElrinexSimpleTypes.CCMemo;
            }

            /// <summary>
            /// Получить тип данных из справочника по строковому наименованию типа данных.
            /// </summary>
            /// <param name="sourceRow"></param>
            /// <returns></returns>
            private object GetProcParamDataType(DataRow sourceRow)
            {
                if (IsCorrectDataTypeTable(OleDbProvider.DataTypes) && !DBNull.Value.Equals(sourceRow[TYPE_NAME]))
                {
                    foreach (DataRowEx row in OleDbProvider.DataTypes.Rows)
                    {
                        bool isCorrectRow = IsCorrectDataTypeRow(row) && object.Equals(sourceRow[TYPE_NAME], row[TypeName]);
                        if (isCorrectRow)
                        {
                            // This returns the converted OleDbType and not the simple type.
                            // GetCCSType maps the same value further, adding the IsLong flag.
                            return ELRINEX.Common.DbTypeConverter.GetOleDbTypeEnum((OleDbType)row[ProviderDbType]);
                        }
                    }
                    return DBNull.Value;
                }
                else
                {
                    return DBNull.Value;
                }
            }

            /// <summary>
            /// Получить признак допустимости пустого значения из прочитанной строки результирующего набора данных.
            /// </summary>
            /// <param name="sourceRow">Прочитанная строка.</param>
            /// <returns>Признак допустимости пустого значения или DBNull.</returns>
            private object GetIsNullable(DataRow sourceRow)
            {
                if (!DBNull.Value.Equals(sourceRow[IS_NULLABLE]))
                {
                    return sourceRow[IS_NULLABLE];
                }
                return DBNull.Value;
            }

            /// <summary>
            /// Получить порядковый номер параметра из прочитанной строки результирующего набора данных.
            /// </summary>
            /// <param name="sourceRow">Прочитанная строка.</param>
            /// <returns>Порядковый номер параметра или DBNull.</returns>
            private object GetOrdinalPosition(DataRow sourceRow)
            {
                try
                {
                    // Conversion to UInt64 means a negative ordinal overflows and is reported as
                    // DBNull instead of a number. For example, -1 becomes DBNull while 1 stays 1.
                    return Convert.ToUInt64(sourceRow[ORDINAL_POSITION]);
                }
                catch
                {
                    return DBNull.Value;
                }
            }

            /// <summary>
            /// Получить имя параметра из прочитанной строки результирующего набора данных.
            /// </summary>
            /// <param name="sourceRow">Прочитанная строка.</param>
            /// <returns>Имя параметра.</returns>
            private object GetParameterName(DataRow sourceRow)
            {
                return sourceRow[PARAMETER_NAME];
            }

            /// <summary>
            /// Получить имя процедуры из прочитанной строки результирующего набора данных.
            /// </summary>
            /// <param name="sourceRow">Прочитанная строка.</param>
            /// <returns>Имя процедуры.</returns>
            private object GetProcedureName(DataRow sourceRow)
            {
                return sourceRow[PROCEDURE_NAME];
            }

            /// <summary>
            /// Get schemas name.
            /// </summary>
            /// <param name="sourceRow">Прочитанная строка.</param>
            /// <returns>Имя схемы.</returns>
            private object GetSchemasName(DataRow sourceRow)
            {
                // When the source has no schemas, the name is written as DBNull even if the
                // provider fills PROCEDURE_SCHEMA.
                if (!supportSchema)
                {
                    return DBNull.Value;
                }
                return sourceRow[PROCEDURE_SCHEMA];
            }

            /// <summary>
            /// Both flags default to true, so only the three-argument constructor can turn catalog
            /// or schema names off.
            /// </summary>
            private bool supportCatalog = true;
            private bool supportSchema = true;

            /// <summary>
            /// Get catalog name.
            /// </summary>
            /// <param name="sourceRow">Source table row.</param>
            /// <returns>Catalog name.</returns>
            private object GetCatalogsName(DataRow sourceRow)
            {
                if (!supportCatalog)
                {
                    return DBNull.Value;
                }
                return sourceRow[PROCEDURE_CATALOG];
            }

            public OleDbGetProcedureParametersAnsi(CommonOleDbElrinexProvider provider, bool supportCatalog, bool supportSchema)
                : base(provider)
            {
                this.supportCatalog = supportCatalog;
                this.supportSchema = supportSchema;
            }
            
            /// <summary>
            /// Проверяет корректность строки таблицы прочитанного результирующего набора данных.
            /// </summary>
            /// <param name="sourceRow">Проверяемая строка таблицы.</param>
            /// <returns>Возвращает true, если строка корректна.</returns>
            /// Если в строке отсутствует значение хотя бы одной мандатной колонки,
            /// или если недопустим тип данных, находящихся в ней, то строка считается некорректной.
            private bool IsCorrectRow(DataRow sourceRow)
            {
                return sourceRow != null &&
                    !DBNull.Value.Equals(sourceRow[PROCEDURE_NAME]) &&
                    !DBNull.Value.Equals(sourceRow[PARAMETER_NAME]) &&
                    !DBNull.Value.Equals(sourceRow[ORDINAL_POSITION]) &&
                    !DBNull.Value.Equals(sourceRow[PARAMETER_TYPE]) &&
                    Enum.IsDefined(typeof(OleDbParameterDirection), sourceRow[PARAMETER_TYPE]) &&
                    !DBNull.Value.Equals(sourceRow[TYPE_NAME]);
            }

            /// <summary>
            /// Проверяет корректность строки таблицы прочитанного результирующего набора данных.
            /// </summary>
            /// <param name="dataTypeRow">Проверяемая строка таблицы.</param>
            /// <returns>Возвращает true, если строка корректна.</returns>
            /// Если в строке отсутствует значение хотя бы одной мандатной колонки,
            /// или если недопустим тип данных, находящихся в ней, то строка считается некорректной.
            private bool IsCorrectDataTypeRow(DataRowEx dataTypeRow)
            {
                return dataTypeRow != null &&
                    !DBNull.Value.Equals(dataTypeRow[TypeName]) &&
                    !DBNull.Value.Equals(dataTypeRow[ProviderDbType]) &&
                    Enum.IsDefined(typeof(OleDbType), dataTypeRow[ProviderDbType]) &&
                    !DBNull.Value.Equals(dataTypeRow[IsLong]);
            }

            /// <summary>
            /// Проверяет корректность прочитанной таблицы.
            /// </summary>
            /// <param name="sourceTable">Проверяемая таблица.</param>
            /// <returns>Возвращает true, если таблица корректна.</returns>
            /// Если в таблице отсутствует хотя бы одна мандатная колонка,
            /// или если недопустимы типы данных, находящихся в колонках,
            /// то таблица считается некорректной.
            private bool IsCorrectTable(DataTable sourceTable)
            {
                // Every column read anywhere in this class must appear here with its exact CLR
                // type. A provider that reports, say, ORDINAL_POSITION as Int64 fails the check
                // and gets an empty result.
                return sourceTable != null &&
                    sourceTable.Columns.Contains(PROCEDURE_CATALOG) &&
                    (sourceTable.Columns[PROCEDURE_CATALOG].DataType == typeof(System.String)) &&
                    sourceTable.Columns.Contains(PROCEDURE_SCHEMA) &&
                    (sourceTable.Columns[PROCEDURE_SCHEMA].DataType == typeof(System.String)) &&
                    sourceTable.Columns.Contains(PROCEDURE_NAME) &&
                    (sourceTable.Columns[PROCEDURE_NAME].DataType == typeof(System.String)) &&
                    sourceTable.Columns.Contains(PARAMETER_NAME) &&
                    (sourceTable.Columns[PARAMETER_NAME].DataType == typeof(System.String)) &&
                    sourceTable.Columns.Contains(ORDINAL_POSITION) &&
                    (sourceTable.Columns[ORDINAL_POSITION].DataType == typeof(System.Int32)) &&
                    sourceTable.Columns.Contains(PARAMETER_TYPE) &&
                    (sourceTable.Columns[PARAMETER_TYPE].DataType == typeof(System.Int32)) &&
                    sourceTable.Columns.Contains(PARAMETER_HASDEFAULT) &&
                    (sourceTable.Columns[PARAMETER_HASDEFAULT].DataType == typeof(System.Boolean)) &&
                    sourceTable.Columns.Contains(PARAMETER_DEFAULT) &&
                    (sourceTable.Columns[PARAMETER_DEFAULT].DataType == typeof(System.String)) &&
                    sourceTable.Columns.Contains(IS_NULLABLE) &&
                    (sourceTable.Columns[IS_NULLABLE].DataType == typeof(System.Boolean)) &&
                    sourceTable.Columns.Contains(CHARACTER_MAXIMUM_LENGTH) &&
                    (sourceTable.Columns[CHARACTER_MAXIMUM_LENGTH].DataType == typeof(System.Int64)) &&
                    sourceTable.Columns.Contains(CHARACTER_OCTET_LENGTH) &&
                    (sourceTable.Columns[CHARACTER_OCTET_LENGTH].DataType == typeof(System.Int64)) &&
                    sourceTable.Columns.Contains(NUMERIC_PRECISION) &&
                    (sourceTable.Columns[NUMERIC_PRECISION].DataType == typeof(System.Int32)) &&
                    sourceTable.Columns.Contains(NUMERIC_SCALE) &&
                    (sourceTable.Columns[NUMERIC_SCALE].DataType == typeof(System.Int16)) &&
                    sourceTable.Columns.Contains(DESCRIPTION) &&
                    (sourceTable.Columns[DESCRIPTION].DataType == typeof(System.String)) &&
                    sourceTable.Columns.Contains(TYPE_NAME) &&
                    (sourceTable.Columns[TYPE_NAME].DataType == typeof(System.String));
            }

            /// <summary>
            /// Проверяет корректность прочитанной таблицы.
            /// </summary>
            /// <param name="dataTypeTable">Проверяемая таблица.</param>
            /// <returns>Возвращает true, если таблица корректна.</returns>
            /// Если в таблице отсутствует хотя бы одна мандатная колонка,
            /// или если недопустимы типы данных, находящихся в колонках,
            /// то таблица считается некорректной.
            private bool IsCorrectDataTypeTable(DataTableEx dataTypeTable)
            {
                // The check uses NativeType, the column property of DataTableEx, rather than
                // DataType. ColumnSize must be long and IsLong must be bool for the lookups above
                // to cast safely.
                return dataTypeTable != null &&
                    dataTypeTable.Columns.Contains(TypeName) &&
                    dataTypeTable.Columns[TypeName].NativeType == typeof(string) &&
                    dataTypeTable.Columns.Contains(ProviderDbType) &&
                    dataTypeTable.Columns[ProviderDbType].NativeType == typeof(int) &&
                    dataTypeTable.Columns.Contains(ColumnSize) &&
                    dataTypeTable.Columns[ColumnSize].NativeType == typeof(long) &&
                    dataTypeTable.Columns.Contains(IsLong) &&
                    dataTypeTable.Columns[IsLong].NativeType == typeof(bool);
            }
        }
    }
}
