/*
 * Builds a column-metadata table for one catalog, schema or table from a MySQL provider's schema
 * collections. GetColumns reads the provider's data-type list once, then runs the Columns and
 * ViewColumns collections through FillTable, FillRow and FillRowDataType into a single destination
 * table. Each row gets its names, ordinal, nullability, default and description, and then its type
 * fields, found by matching DATA_TYPE against the data-type list. The Get* helpers turn DBNull,
 * failed conversions and overflow into DBNull, fallback values or type maximums. Any exception
 * during a run is logged, and the caller gets a newly created template table instead of partial
 * results.
 */
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative
{
    /// <summary>
    /// Strategy for GetColumns() interface member.
    /// </summary>
    internal class MySqlNativeGetColumnsStrategy : IMySqlNativeGetColumnsStrategy
    {
        /// <summary>
        /// Substring looked for in the column's DATA_TYPE text to decide whether it is unsigned;
        /// the search is case-sensitive.
        /// </summary>
        const string Unsigned = "unsigned";
        /// <summary>
        /// Date/time precision used when the source row's NUMERIC_PRECISION is DBNull.
        /// </summary>
        const int DateTimeDefaultSize = 19;
        MySqlConnection connection;
        MySqlNativeElrinexProvider context;

        /// <summary>
        /// Stores both references without checks; a null context is only detected when GetColumns
        /// runs.
        /// </summary>
        public MySqlNativeGetColumnsStrategy(MySqlNativeElrinexProvider context, MySqlConnection connection)
        {
            this.context = context;
            this.connection = connection;
        }

        /// <summary>
        /// Associated MySQL connection.
        /// </summary>
        public MySqlConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// Associated ELRINEX provider.
        /// </summary>
        public MySqlNativeElrinexProvider Context
        {
            // Setting this to null makes the next GetColumns call throw InvalidOperationException
            // before any query is made.
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        /// Entry point.
        /// </summary>
        public DataTableEx GetColumns(String catalog, String schema, String table)
        {
            // Thrown outside the try block, so it reaches the caller instead of being logged.
            if (context == null)
                throw new InvalidOperationException();

            // Both passes append into this one table: base-table columns first, then view columns.
            var columns = DataTablesTemplates.CreateColumns();

            try
            {
                // Read once and reused for every row, because each column's DATA_TYPE is matched
                // by scanning this list.
                var dataTypes = context.GetDataTypes();

                // The schema argument (or the catalog when no schema is given) is passed in the
                // second restriction slot and the table argument in the third.
                var dataColumns = context.GetSchema("Columns", new string[] { null, schema ?? catalog, table });
                FillTable(dataColumns, dataTypes, columns);

                var dataViewColumns = context.GetSchema("ViewColumns", new string[] { null, schema ?? catalog, table });
                FillTable(dataViewColumns, dataTypes, columns);
            }
            catch (Exception error)
            {
                // Any failure, whether from a query, a missing source column or a cast or
                // conversion, ends here; rows already added are dropped and a fresh table from the
                // template is returned.
                Logger.WriteError(0, error);
                return DataTablesTemplates.CreateColumns();
            }
            return columns;
        }

        /// <summary>
        /// Fills destTable from sourceTable.
        /// </summary>
        /// <param name="sourceTable">The source data table: Columns or ViewColumns.</param>
        /// <param name="destTable">The destination data table.</param>
        void FillTable(DataTable sourceTable, DataTableEx dataTypes, DataTableEx destTable)
        {
            // A collection that lacks any required column contributes no rows, and the other pass
            // still runs.
            if (!IsSourceTableColumnsOk(sourceTable)) return;

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // The row is appended first and then filled in place.
                DataRowEx destRow = destTable.NewRow();
                destTable.Rows.Add(destRow);
                FillRow(sourceRow, dataTypes, destRow);
            }
        }

        /// <summary>
        /// Fills destRow from sourceRow.
        /// </summary>
        /// <param name="sourceRow">The source data table row: Columns or ViewColumns.</param>
        /// <param name="destRow">The destination data table row.</param>
        void FillRow(DataRow sourceRow, DataTableEx dataTypes, DataRowEx destRow)
        {
            // A row with no schema, table or column name gets none of the fields below.
            if (   sourceRow != null                              
                && !System.DBNull.Value.Equals(sourceRow["TABLE_SCHEMA"]) 
                && !System.DBNull.Value.Equals(sourceRow["TABLE_NAME"])
                && !System.DBNull.Value.Equals(sourceRow["COLUMN_NAME"])
            )
            {
                destRow["SCHEMA_NAME"] = sourceRow["TABLE_SCHEMA"];
                destRow["TABLE_NAME"] = sourceRow["TABLE_NAME"];
                destRow["COLUMN_NAME"] = sourceRow["COLUMN_NAME"];
                // Convert.ToUInt64 is unguarded here, so a negative or non-numeric ordinal throws
                // and GetColumns returns a fresh template table.
                destRow["ORDINAL_POSITION"] = GetOrdinalPosition(sourceRow);
                destRow["IS_NULLABLE"] = GetColumnIsNull(sourceRow);
                destRow["DEFAULT_VALUE"] = sourceRow["COLUMN_DEFAULT"];
                destRow["DESCRIPTION"] = sourceRow["COLUMN_COMMENT"];

                // The row keeps these values. Here IS_NULLABLE is true only for the exact string
                // "YES", so "yes" gives false, and COLUMN_HAS_DEFAULT is true whenever
                // COLUMN_DEFAULT is not DBNull.
                destRow["IS_NULLABLE"] = GetIsNullable(sourceRow);
                destRow["DEFAULT_VALUE"] = GetDefaultValue(sourceRow);
                destRow["COLUMN_HAS_DEFAULT"] = GetHasDefault(sourceRow);
                destRow["DESCRIPTION"] = GetDescription(sourceRow);
                // Type fields are set last, and they stay unset when no data-type row matches.
                FillRowDataType(sourceRow, dataTypes, destRow);
                
            }
        }

        void FillRowDataType(DataRow sourceRow, DataTableEx dataTypes, DataRowEx destRow)
        {
            if (Convert.IsDBNull(sourceRow["DATA_TYPE"])) return;
            if (Convert.IsDBNull(sourceRow["DATA_TYPE"])) return;

            // The cast assumes DATA_TYPE is a string; any other type throws into the handler in
            // GetColumns.
            var typeName = (string) sourceRow["DATA_TYPE"];
            var isUnsigned = ((string)sourceRow["DATA_TYPE"]).Contains(Unsigned);

            // The loop does not stop at the first match, so if several data-type rows qualify, the
            // last one's values remain.
            foreach (DataRowEx dataTypesRow in dataTypes.Rows)
            {
                if (!typeName.Equals((string)dataTypesRow[DbMetaDataColumnNames.TypeName], 
                        StringComparison.OrdinalIgnoreCase)) continue;

                bool dataTypesUnsigned;
                try
                {
                    // A DBNull or unconvertible IsUnsigned counts as signed.
                    dataTypesUnsigned = Convert.ToBoolean(dataTypesRow[DbMetaDataColumnNames.IsUnsigned]);
                }
                catch
                {
                    dataTypesUnsigned = false;
                }
                // Example: a DATA_TYPE of "int unsigned" sets isUnsigned, so it matches only a row
                // whose TypeName equals "int unsigned" in any case and whose IsUnsigned converts
                // to true.
                if (isUnsigned != dataTypesUnsigned) continue;

                var providerType = GetProviderType(dataTypesRow);
                var isLong = GetIsLong(dataTypesRow);

                destRow["DATA_TYPE"] = MySqlNativeTypeConverter.ToDbTypeEnum(providerType);
                destRow["CCS_TYPE"] = MySqlNativeTypeConverter.ToSimpleType(providerType, isLong);

                destRow["NATIVE_TYPE"] = GetNativeType(dataTypesRow);
                
                // Only these simplified types get size fields; for any other type, the precision,
                // scale, length and date-time fields stay as the new row had them.
                switch ((ElrinexSimpleTypes) destRow["CCS_TYPE"])
                {
                    case ElrinexSimpleTypes.CCInteger:
                        destRow["NUMERIC_PRECISION"] = GetNumPrec(sourceRow);
                        break;
                    case ElrinexSimpleTypes.CCFloat:
                    case ElrinexSimpleTypes.CCSingle:
                        destRow["NUMERIC_PRECISION"] = GetNumPrec(sourceRow);
                        destRow["NUMERIC_SCALE"] = GetNumScale(sourceRow);
                        break;
                    case ElrinexSimpleTypes.CCText:
                    case ElrinexSimpleTypes.CCMemo:
                        destRow["MAX_LENGTH"] = GetCharMaxLen(sourceRow);
                        break;

                    case ElrinexSimpleTypes.CCDateTime:
                    case ElrinexSimpleTypes.CCDate:
                    case ElrinexSimpleTypes.CCTime:
                        destRow["DATE_TIME_PRECISION"] = GetDateTimePrec(sourceRow); 
                        break;

                    case ElrinexSimpleTypes.CCBoolean:
                        // Boolean columns get a fixed precision of 1, whatever the source row
                        // says.
                        destRow["NUMERIC_PRECISION"] = 1;
                        break;
                }
            }
        }

        object GetDescription(DataRow sourceRow)
        {
            // A non-DBNull comment is converted to a string; DBNull passes through unchanged.
            if (!Convert.IsDBNull(sourceRow["COLUMN_COMMENT"]))
                return Convert.ToString(sourceRow["COLUMN_COMMENT"]);
            return DBNull.Value;
        }

        object GetHasDefault(DataRow sourceRow)
        {
            // Returns a boxed bool that is true whenever any default value is present.
            return !sourceRow["COLUMN_DEFAULT"].Equals(DBNull.Value);
        }

        object GetDefaultValue(DataRow sourceRow)
        {
            if (!sourceRow["COLUMN_DEFAULT"].Equals(DBNull.Value))
                return sourceRow["COLUMN_DEFAULT"];
            return DBNull.Value;
        }

        object GetIsNullable(DataRow sourceRow)
        {
            if (!Convert.IsDBNull(sourceRow["IS_NULLABLE"]))
                return (object.Equals(sourceRow["IS_NULLABLE"], "YES"));
            return DBNull.Value;
        }
        /// <summary>
        /// Implementation for date_time_precision.
        /// </summary>
        /// <param name="sourceRow">The source data table row: Columns or ViewColumns.</param>
        /// <returns>int64 or DateTimeDefaultSize.</returns>
        object GetDateTimePrec(DataRow sourceRow)
        {
            // Reads NUMERIC_PRECISION and returns an Int64 when it converts, Int64.MaxValue when
            // conversion fails for any reason, and the Int32 constant 19 when the value is DBNull,
            // so callers can receive different boxed types.
            if (!Convert.IsDBNull(sourceRow["NUMERIC_PRECISION"]))
            {
                try { return Convert.ToInt64(sourceRow["NUMERIC_PRECISION"]); }
                catch { return Int64.MaxValue; }
            }
            return DateTimeDefaultSize;
        }

        /// <summary>
        /// Implementation for numeric_scale.
        /// </summary>
        /// <param name="sourceRow">The source data table row: Columns or ViewColumns.</param>
        /// <returns>int32 or DBNull.Value.</returns>
        object GetNumScale(DataRow sourceRow)
        {
            if (!Convert.IsDBNull(sourceRow["NUMERIC_SCALE"]))
            {
                // Example: a scale of 3000000000 overflows Int32 and becomes Int32.MaxValue, while
                // a non-numeric string fails with a format error and yields DBNull.
                try { return Convert.ToInt32(sourceRow["NUMERIC_SCALE"]); }
                catch (OverflowException) { return Int32.MaxValue; }
                catch { return DBNull.Value; }
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Implementation for numeric_precision.
        /// </summary>
        /// <param name="sourceRow">The source data table row: Columns or ViewColumns.</param>
        /// <returns>int32 or DbNull.Value.</returns>
        object GetNumPrec(DataRow sourceRow)
        {
            if (!Convert.IsDBNull(sourceRow["NUMERIC_PRECISION"]))
            {
                // Same pattern as GetNumScale: overflow is clamped to Int32.MaxValue, and any
                // other conversion failure gives DBNull.
                try { return Convert.ToInt32(sourceRow["NUMERIC_PRECISION"]); }
                catch (OverflowException) { return Int32.MaxValue; }
                catch { return DBNull.Value; }
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Implementation for character_max_length.
        /// </summary>
        /// <param name="sourceRow">The source data table row: Columns or ViewColumns.</param>
        /// <returns>int64 or DBNull.value.</returns>
        object GetCharMaxLen(DataRow sourceRow)
        {
            if (!Convert.IsDBNull(sourceRow["CHARACTER_MAXIMUM_LENGTH"]))
            {
                // Example: an unsigned 64-bit length above Int64.MaxValue overflows and is clamped
                // to Int64.MaxValue.
                try { return Convert.ToInt64(sourceRow["CHARACTER_MAXIMUM_LENGTH"]); }
                catch (OverflowException) { return Int64.MaxValue; }
                catch { return DBNull.Value; }
            }
            return DBNull.Value;
        }

        object GetNativeType(DataRowEx dataTypeRow)
        {
            if (!Convert.IsDBNull(dataTypeRow[DbMetaDataColumnNames.DataType]))
            {
                // Type.GetType returns null when the name cannot be resolved, so NATIVE_TYPE can
                // be null rather than DBNull; a non-string value or an exception from the lookup
                // yields DBNull.
                try { return Type.GetType((string)dataTypeRow[DbMetaDataColumnNames.DataType]); }
                catch { return DBNull.Value; } 
            }
            return DBNull.Value;
        }

        MySqlDbType GetProviderType(DataRowEx dataTypeRow)
        {
            if (!DBNull.Value.Equals(dataTypeRow[DbMetaDataColumnNames.ProviderDbType]))
            {
                // The integer is cast to MySqlDbType without checking that it is a defined member;
                // DBNull or a failed conversion falls back to MySqlDbType.Binary.
                try { return (MySqlDbType) Convert.ToInt32(dataTypeRow[DbMetaDataColumnNames.ProviderDbType]); }
                catch { return MySqlDbType.Binary; }
            }
            return MySqlDbType.Binary;
        }

        bool GetIsLong(DataRowEx dataTypeRow)
        {
            if (!DBNull.Value.Equals(dataTypeRow[DbMetaDataColumnNames.IsLong]))
            {
                // A missing or unconvertible IsLong is treated as false, and that value goes to
                // ToSimpleType.
                try { return Convert.ToBoolean(dataTypeRow[DbMetaDataColumnNames.IsLong]); }
                catch { return false; }
            }
            return false;
        }

        /// <summary>
        /// Checks if all columns needed to build DataTableEx Columns is presented in Columns/ViewColumns metadata collection.
        /// </summary>
        /// <param name="table">Columns or ViewColumn metaData collection.</param>
        /// <returns>true if Columns/ViewColumns metaData collection has enought information otherwise - false.</returns>
        bool IsSourceTableColumnsOk(DataTable table)
        {
            // Checks nine columns. FillRow also reads COLUMN_DEFAULT and COLUMN_COMMENT, which are
            // not checked here; if they are absent, the read throws inside the try in GetColumns.
            return table != null &&
                   table.Columns.Contains("TABLE_SCHEMA") &&
                   table.Columns.Contains("TABLE_NAME") &&
                   table.Columns.Contains("COLUMN_NAME") &&
                   table.Columns.Contains("ORDINAL_POSITION") &&
                   table.Columns.Contains("IS_NULLABLE") &&
                   table.Columns.Contains("DATA_TYPE") &&
                   table.Columns.Contains("CHARACTER_MAXIMUM_LENGTH") &&
                   table.Columns.Contains("NUMERIC_PRECISION") &&
                   table.Columns.Contains("NUMERIC_SCALE");
        }

        /// <summary>
        /// Gets MySQL bool value.
        /// </summary>
        /// <param name="value">The string value to be parsed.</param>
        /// <returns>True of string equals "YES" otherwise - false.</returns>
        bool ParseMySqlBool(string value)
        {
            // Null or empty gives false; otherwise the comparison ignores case, so "yes" gives
            // true.
            if (string.IsNullOrEmpty(value)) return false;
            return value.Equals("YES", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Implementation of for is_nullable column.
        /// </summary>
        /// <param name="sourceRow">The source data table row: Columns or ViewColumns.</param>
        /// <returns>ParseMySqlBool(string) or DBNull.Value.</returns>
        object GetColumnIsNull(DataRow sourceRow)
        {
            // Only string values are parsed; a value of any other type returns DBNull rather than
            // a bool.
            if (!Convert.IsDBNull(sourceRow["IS_NULLABLE"]) &&
                sourceRow["IS_NULLABLE"] is string)
                return ParseMySqlBool((string)sourceRow["IS_NULLABLE"]);
            return DBNull.Value;
        }

        /// <summary>
        /// Implementation of ordinal_position column.
        /// </summary>
        /// <param name="sourceRow">The source data table row: Columns or ViewColumns.</param>
        /// <returns>Converted sourceRow["ORDINAL_POSITION"] to UInt64 or DBNull.Value.</returns>
        object GetOrdinalPosition(DataRow sourceRow)
        {
            if (!Convert.IsDBNull(sourceRow["ORDINAL_POSITION"]))
                return Convert.ToUInt64(sourceRow["ORDINAL_POSITION"]);
            return DBNull.Value;
        }
    }
}
