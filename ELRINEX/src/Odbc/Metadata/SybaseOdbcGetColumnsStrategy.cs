using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Gets columns' information from source.
    /// </summary>
    internal class SybaseOdbcGetColumnsStrategy : IOdbcGetColumnsStrategy
    {
        #region types

        /// <summary>
        /// Column that contains catalog name value.
        /// </summary>
        private const string SybaseColumnsCatalogNameColumn = "TABLE_CAT";

        /// <summary>
        /// Column that contains schema name value.
        /// </summary>
        private const string SybaseColumnsSchemaNameColumn = "TABLE_SCHEM";

        /// <summary>
        /// Column that contains table name value.
        /// </summary>
        private const string SybaseColumnsTableNameColumn = "TABLE_NAME";

        /// <summary>
        /// Column that contains name value.
        /// </summary>
        private const string SybaseColumnsNameColumn = "COLUMN_NAME";

        /// <summary>
        /// Column that contains remarks value.
        /// </summary>
        private const string SybaseColumnsRemarksColumn = "REMARKS";

        /// <summary>
        /// Column that contains is nullable value.
        /// </summary>
        private const string SybaseColumnsIsNullableColumn = "IS_NULLABLE";

        /// <summary>
        /// Column that contains type name value.
        /// </summary>
        private const string SybaseColumnsTypeNameColumn = "TYPE_NAME";

        /// <summary>
        /// Column that contains numeric precision radix value.
        /// </summary>
        private const string SybaseColumnsNumPrecRadix = "NUM_PREC_RADIX";

        /// <summary>
        /// Column that contains decimal digits value.
        /// </summary>
        private const string SybaseColumnsDecimalDigits = "DECIMAL_DIGITS";

        /// <summary>
        /// Column that contains size value.
        /// </summary>
        private const string SybaseColumnsSizeColumn = "COLUMN_SIZE";

        /// <summary>
        /// Column that contains buffer length value.
        /// </summary>
        private const string SybaseColumnsBufferLength = "BUFFER_LENGTH";

        /// <summary>
        /// Column that contains ordinal position value.
        /// </summary>
        private const string SybaseColumnsOrdinalPositionColumn = "ORDINAL_POSITION";

        /// <summary>
        /// Column that contains char octet length value.
        /// </summary>
        private const string SybaseColumnsCharOctetLengthColumn = "CHAR_OCTET_LENGTH";

        /// <summary>
        /// Column that contains type name value in data type table.
        /// </summary>
        private const string SybaseTypeNameColumn = "TypeName";

        /// <summary>
        /// Column that contains native type value in data type table.
        /// </summary>
        private const string SybaseTypeNativeTypeColumn = "DataType";

        /// <summary>
        /// Column that contains provider type value in data type table.
        /// </summary>
        private const string SybaseTypeProviderTypeColumn = "ProviderDbType";

        /// <summary>
        /// Column that contains is long value in data type table.
        /// </summary>
        private const string SybaseTypeIsLongColumn = "IsLong";

        /// <summary>
        /// True value of is nullable column.
        /// </summary>
        private const string SybaseIsNullableTrueValue = "YES";
        #endregion

        #region private memebers
        /// <summary>
        /// Connection.
        /// </summary>
        private OdbcConnection connection;

		/// <summary>
		/// Context.
		/// </summary>
		private OdbcElrinexProvider context;

        /// <summary>
        /// Data type conversion.
        /// </summary>
        private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;
        #endregion

        #region init
        /// <summary>
        /// Gets or sets connection.
        /// </summary>
        public OdbcConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// Gets or sets provider.
        /// </summary>
        public OdbcElrinexProvider Context
		{
			get { return context; }
			set { context = value; }
		}

        /// <summary>
        /// Gets or sets data type conversion.
        /// </summary>
        public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
        {
            get { return convertDataTypesStrategy; }
            set { convertDataTypesStrategy = value; }
        }

        #endregion

        #region implementation

        /// <summary>
        /// Implements <see cref="IOdbcGetColumnsStrategy"/> interface.
        /// </summary>
        /// <param name="catalog">Catalog restriction.</param>
        /// <param name="schema">Schema restriction.</param>
        /// <param name="table">Table restriction.</param>
        /// <returns>Columns schema table.</returns>
        public DataTableEx GetColumns(string catalog, string schema, string table)
        {
            // The open state is checked on the Context provider, not on the Connection property.
            if (context.State != ConnectionState.Open)
                throw new InvalidOperationException();

            // The destination table is created first so every exit path, including a failed schema
            // read, returns a table and never null.
            DataTableEx destDataTable = DataTablesTemplates.CreateColumns();
            DataTable sourceDataTable = null;
            DataTable dataTypes = null;
            
            try
            {
                // The catalog, schema and table values are passed as restrictions in that order; a
                // null entry leaves that level open.
                sourceDataTable = context.GetSchema(OdbcColumnsNames.COLUMNS_COLLECTION, new string[] { catalog, schema, table });
                dataTypes = context.GetSchema(OdbcColumnsNames.DATATYPE_COLLECTION, null);
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed; the caller gets an empty columns table and
                // cannot tell it from a table that has no columns.
                Logger.WriteError(0, e);
                return destDataTable;
            }

            // Both schema tables must have the expected column names and types, or nothing is
            // parsed and the empty table is returned.
            if (CheckSourceTable(sourceDataTable) && CheckDataTypesTable(dataTypes))
                ParseColumns(sourceDataTable, dataTypes, destDataTable);

            return destDataTable;
        }

        /// <summary>
        /// Parses columns schema information and fills <paramref name="destTable"/>.
        /// </summary>
        /// <param name="sourceTable">Schema table got with GetSchema method.</param>
        /// <param name="dataTypes">Data type schema.</param>
        /// <param name="destTable">Destination columns schema.</param>
        private void ParseColumns(DataTable sourceTable, DataTable dataTypes, DataTableEx destTable)
        {
            DataRowEx newRow;

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Rows lacking any name part or a type name are skipped, so the result can hold
                // fewer rows than the source.
                if (CheckSourceRow(sourceRow) == false) continue;

                newRow = destTable.NewRow();
                // The row is added before it is filled, so a throw while filling leaves a
                // part-filled row in the table.
                destTable.Rows.Add(newRow);

                newRow["CATALOG_NAME"] = sourceRow[SybaseColumnsCatalogNameColumn];
                newRow["SCHEMA_NAME"] = sourceRow[SybaseColumnsSchemaNameColumn];
                // TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION and IS_NULLABLE are written under the
                // source column names, so the destination template must use those same names.
                newRow[SybaseColumnsTableNameColumn] = sourceRow[SybaseColumnsTableNameColumn];
                newRow[SybaseColumnsNameColumn] = sourceRow[SybaseColumnsNameColumn];
                newRow[SybaseColumnsOrdinalPositionColumn] = GetOrdinalPosition(sourceRow);
                newRow[SybaseColumnsIsNullableColumn] = GetIsNullable(sourceRow);
                newRow["DESCRIPTION"] = sourceRow[SybaseColumnsRemarksColumn];

                // Type details are filled last; if no matching type row exists, the type columns
                // stay empty.
                ParseDataType(dataTypes, sourceRow, newRow);
            }
        }


        /// <summary>
        /// Gets is nullable source row value.
        /// Returns true if the source value is YES.
        /// </summary>
        private object GetIsNullable(DataRow sourceRow)
        {
            // A non-null value becomes a bool: only exactly "YES" gives true, so "yes" or "Y" give
            // false; DBNull is passed through.
            if (!DBNull.Value.Equals(sourceRow[SybaseColumnsIsNullableColumn]))
                return object.Equals(sourceRow[SybaseColumnsIsNullableColumn], SybaseIsNullableTrueValue);
            return sourceRow[SybaseColumnsIsNullableColumn];
        }

        /// <summary>
        /// Finds data type schema row in <paramref name="dataTypes"/> that has the same data type as <paramref name="sourceRow"/>
        /// and fills specific data in <paramref name="destRow"/> corresponding of data type nature.
        /// </summary>
        /// <param name="dataTypes">Data types schema.</param>
        /// <param name="sourceRow">Counterparty table column schema row.</param>
        /// <param name="destRow">Destination row to be filled.</param>
        private void ParseDataType(DataTable dataTypes, DataRow sourceRow, DataRowEx destRow)
        {
            DataRow dataTypeRow = null;

            // A linear scan for each source column; the first row with a matching type name wins,
            // so duplicate type names after it are never used.
            foreach (DataRow row in dataTypes.Rows)
            {
                // Type names are compared with object.Equals, which is exact and case-sensitive
                // for strings.
                if (CheckDataTypeRow(row) && object.Equals(row[SybaseTypeNameColumn], sourceRow[SybaseColumnsTypeNameColumn]))
                {
                    dataTypeRow = row;
                    break;
                }
            }

            if (dataTypeRow == null) return;

            destRow["DATA_TYPE"] = GetDataType(dataTypeRow);
            // The simple type must be set before the switch below, which reads it back from the
            // row.
            destRow["CCS_TYPE"] = GetSimpleType(dataTypeRow);
            destRow["NATIVE_TYPE"] = GetNativeType(dataTypeRow);

            // Depends on CCS_TYPE holding an ElrinexSimpleTypes value; GetSimpleType always returns
            // one.
            switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
            {
                case ElrinexSimpleTypes.CCText:
                case ElrinexSimpleTypes.CCMemo:
                    destRow["MAX_LENGTH"] = GetCharacterMaxLength(sourceRow);
                    destRow["OCTET_LENGTH"] = GetCharOctetLength(sourceRow);
                    break;

                case ElrinexSimpleTypes.CCInteger:
                    destRow["NUMERIC_PRECISION"] = GetNumPrec(sourceRow);
                    break;

                case ElrinexSimpleTypes.CCBoolean:
                    // Boolean precision is fixed at 1 rather than read from the source.
                    destRow["NUMERIC_PRECISION"] = 1;
                    break;

                case ElrinexSimpleTypes.CCFloat:
                case ElrinexSimpleTypes.CCSingle:
                    destRow["NUMERIC_PRECISION"] = GetNumPrec(sourceRow);
                    destRow["NUMERIC_SCALE"] = GetNumScale(sourceRow);
                    break;

                case ElrinexSimpleTypes.CCDate:
                case ElrinexSimpleTypes.CCTime:
                    destRow["DATE_TIME_PRECISION"] = GetDateTimePrecision(sourceRow);
                    break;

                // DateTime columns get no precision value.
                case ElrinexSimpleTypes.CCDateTime:
                    break;
            }
        }

        /// <summary>
        /// Gets date time precision from source column.
        /// </summary>
        private object GetDateTimePrecision(DataRow fieldRow)
        {
            // DBNull is returned as is so the destination column stays null, not zero.
            if (!DBNull.Value.Equals(fieldRow[SybaseColumnsDecimalDigits]))
                return Convert.ToInt64(fieldRow[SybaseColumnsDecimalDigits]);
            return fieldRow[SybaseColumnsDecimalDigits];
        }

        /// <summary>
        /// Gets decimal digits from source table column.
        /// </summary>
        private object GetNumScale(DataRow fieldRow)
        {
            // DECIMAL_DIGITS is Int16 in the source (see CheckSourceTable) and is widened to int.
            if (!DBNull.Value.Equals(fieldRow[SybaseColumnsDecimalDigits]))
                return Convert.ToInt32(fieldRow[SybaseColumnsDecimalDigits]);
            return fieldRow[SybaseColumnsDecimalDigits];
        }

        /// <summary>
        /// Gets numeric precision from the column size of source table columns.
        /// </summary>
        private object GetNumPrec(DataRow fieldRow)
        {
            if (!DBNull.Value.Equals(fieldRow[SybaseColumnsSizeColumn]))
                return Convert.ToInt32(fieldRow[SybaseColumnsSizeColumn]);
            return fieldRow[SybaseColumnsSizeColumn];
        }

        /// <summary>
        /// Gets char octet length from source column.
        /// </summary>
        private object GetCharOctetLength(DataRow fieldRow)
        {
            if (!DBNull.Value.Equals(fieldRow[SybaseColumnsCharOctetLengthColumn]))
                return Convert.ToInt64(fieldRow[SybaseColumnsCharOctetLengthColumn]);
            return fieldRow[SybaseColumnsCharOctetLengthColumn];
        }

        /// <summary>
        /// Gets character max length from columns table.
        /// </summary>
        private object GetCharacterMaxLength(DataRow fieldRow)
        {
            if (!DBNull.Value.Equals(fieldRow[SybaseColumnsBufferLength]))
                return Convert.ToInt64(fieldRow[SybaseColumnsBufferLength]);
            return fieldRow[SybaseColumnsBufferLength];
        }

        /// <summary>
        /// Gets native type from data type row.
        /// </summary>
        private object GetNativeType(DataRow dataTypeRow)
        {
            // A DataType type name wins over the provider type; Type.GetType returns null for a
            // name it cannot resolve, and that null is stored.
            if (!DBNull.Value.Equals(dataTypeRow[SybaseTypeNativeTypeColumn]))
                return Type.GetType((string)dataTypeRow[SybaseTypeNativeTypeColumn]);

            if (!DBNull.Value.Equals(dataTypeRow[SybaseTypeProviderTypeColumn]))
            {
                // The provider type is an Int32 column (see CheckDataTypesTable); the boxed value
                // is cast straight to OdbcType.
                switch ((OdbcType)dataTypeRow[SybaseTypeProviderTypeColumn])
                {
                    case OdbcType.BigInt: return typeof(System.Int64);
                    case OdbcType.Binary: return typeof(System.Object);
                    case OdbcType.Bit: return typeof(System.Boolean);
                    case OdbcType.Char: return typeof(System.Char);
                    case OdbcType.Date: return typeof(System.DateTime);
                    case OdbcType.DateTime: return typeof(System.DateTime);
                    case OdbcType.Decimal: return typeof(System.Decimal);
                    case OdbcType.Double: return typeof(System.Double);
                    case OdbcType.Image: return typeof(System.Object);
                    case OdbcType.Int: return typeof(System.Int32);
                    case OdbcType.NChar: return typeof(System.Char);
                    case OdbcType.NText: return typeof(System.String);
                    case OdbcType.NVarChar: return typeof(System.String);
                    case OdbcType.Numeric: return typeof(System.Int32);
                    case OdbcType.Real: return typeof(System.Single);
                    case OdbcType.SmallDateTime: return typeof(System.DateTime);
                    case OdbcType.SmallInt: return typeof(System.Int16);
                    case OdbcType.Text: return typeof(System.String);
                    case OdbcType.Time: return typeof(System.DateTime);
                    // Timestamp maps to DateTimeOffset, while Date, Time and the datetime kinds
                    // all map to DateTime.
                    case OdbcType.Timestamp: return typeof(System.DateTimeOffset);
                    // TinyInt maps to signed SByte.
                    case OdbcType.TinyInt: return typeof(System.SByte);
                    case OdbcType.UniqueIdentifier: return typeof(System.Guid);
                    case OdbcType.VarBinary: return typeof(System.Object);
                    case OdbcType.VarChar: return typeof(System.String);
                    // Binary-like and unlisted provider types fall back to Object.
                    default: return typeof(System.Object);
                }
            }
            return typeof(System.Object);
        }

        /// <summary>
        /// Gets simple type from data type row.
        /// </summary>
        private object GetSimpleType(DataRow dataTypeRow)
        {
            // Both ProviderDbType and IsLong must be non-null; if either is null the result is
            // CCMemo for every type.
            if (!DBNull.Value.Equals(dataTypeRow[SybaseTypeProviderTypeColumn]) &&
                !DBNull.Value.Equals(dataTypeRow[SybaseTypeIsLongColumn]))
            {
                switch ((OdbcType)dataTypeRow[SybaseTypeProviderTypeColumn])
                {
                    case OdbcType.BigInt: return ElrinexSimpleTypes.CCInteger;
                    case OdbcType.Binary: return ElrinexSimpleTypes.CCMemo;
                    case OdbcType.Bit: return ElrinexSimpleTypes.CCBoolean;
                    case OdbcType.Char:
                        // IsLong only decides the type for the character kinds Char, NChar, NText,
                        // NVarChar and VarChar; Text is always CCText.
                        if ((bool)dataTypeRow[SybaseTypeIsLongColumn]) return ElrinexSimpleTypes.CCMemo;
                        return ElrinexSimpleTypes.CCText;
                    case OdbcType.Date: return ElrinexSimpleTypes.CCDate;
                    case OdbcType.DateTime: return ElrinexSimpleTypes.CCDateTime;
                    // Decimal and Numeric map to CCInteger here, so they get precision but no
                    // scale in ParseDataType.
                    case OdbcType.Decimal: return ElrinexSimpleTypes.CCInteger;
                    case OdbcType.Double: return ElrinexSimpleTypes.CCFloat;
                    case OdbcType.Image: return ElrinexSimpleTypes.CCMemo;
                    case OdbcType.Int: return ElrinexSimpleTypes.CCInteger;
                    case OdbcType.NChar:
                        if ((bool)dataTypeRow[SybaseTypeIsLongColumn]) return ElrinexSimpleTypes.CCMemo;
                        return ElrinexSimpleTypes.CCText;
                    case OdbcType.NText:
                        if ((bool)dataTypeRow[SybaseTypeIsLongColumn]) return ElrinexSimpleTypes.CCMemo;
                        return ElrinexSimpleTypes.CCText;
                    case OdbcType.NVarChar:
                        if ((bool)dataTypeRow[SybaseTypeIsLongColumn]) return ElrinexSimpleTypes.CCMemo;
                        return ElrinexSimpleTypes.CCText;
                    case OdbcType.Numeric: return ElrinexSimpleTypes.CCInteger;
                    case OdbcType.Real: return ElrinexSimpleTypes.CCFloat;
                    case OdbcType.SmallDateTime: return ElrinexSimpleTypes.CCDateTime;
                    case OdbcType.SmallInt: return ElrinexSimpleTypes.CCInteger;
                    case OdbcType.Text: return ElrinexSimpleTypes.CCText;
                    case OdbcType.Time: return ElrinexSimpleTypes.CCTime;
                    // Timestamp maps to CCTime, matching the MySQL mapping.
                    case OdbcType.Timestamp: return ElrinexSimpleTypes.CCTime;
                    case OdbcType.TinyInt: return ElrinexSimpleTypes.CCInteger;
                    // UniqueIdentifier maps to CCMemo here but to ElrinexType.Text in GetDataType.
                    case OdbcType.UniqueIdentifier: return ElrinexSimpleTypes.CCMemo;
                    case OdbcType.VarBinary: return ElrinexSimpleTypes.CCMemo;
                    case OdbcType.VarChar:
                        if ((bool)dataTypeRow[SybaseTypeIsLongColumn]) return ElrinexSimpleTypes.CCMemo;
                        return ElrinexSimpleTypes.CCText;
                    // Unlisted types default to CCMemo, so their length fields are filled as for
                    // text.
                    default: return ElrinexSimpleTypes.CCMemo;
                }
            }
            return ElrinexSimpleTypes.CCMemo;
        }

        /// <summary>
        /// Gets data type from row.
        /// </summary>
        private object GetDataType(DataRow dataTypeRow)
        {
            if (!DBNull.Value.Equals(dataTypeRow[SybaseTypeProviderTypeColumn]))
            {
                // Binary, Image and VarBinary all map to ElrinexType.RecordSet.
                switch ((OdbcType)dataTypeRow[SybaseTypeProviderTypeColumn])
                {
                    case OdbcType.BigInt: return ElrinexType.BigInt;
                    case OdbcType.Binary: return ElrinexType.RecordSet;
                    case OdbcType.Bit: return ElrinexType.Bit;
                    case OdbcType.Char: return ElrinexType.Char;
                    case OdbcType.Date: return ElrinexType.Date;
                    case OdbcType.DateTime: return ElrinexType.DateTime;
                    case OdbcType.Decimal: return ElrinexType.Decimal;
                    case OdbcType.Double: return ElrinexType.Double;
                    case OdbcType.Image: return ElrinexType.RecordSet;
                    case OdbcType.Int: return ElrinexType.Int;
                    case OdbcType.NChar: return ElrinexType.NChar;
                    case OdbcType.NText: return ElrinexType.NText;
                    case OdbcType.NVarChar: return ElrinexType.NVarChar;
                    case OdbcType.Numeric: return ElrinexType.Numeric;
                    case OdbcType.Real: return ElrinexType.Real;
                    case OdbcType.SmallDateTime: return ElrinexType.SmallDateTime;
                    case OdbcType.SmallInt: return ElrinexType.SmallInt;
                    case OdbcType.Text: return ElrinexType.Text;
                    case OdbcType.Time: return ElrinexType.Time;
                    case OdbcType.Timestamp: return ElrinexType.Timestamp;
                    case OdbcType.TinyInt: return ElrinexType.TinyInt;
                    case OdbcType.UniqueIdentifier: return ElrinexType.Text;
                    case OdbcType.VarBinary: return ElrinexType.RecordSet;
                    case OdbcType.VarChar: return ElrinexType.VarChar;
                    // Unlisted or missing provider types both give ElrinexType.Text.
                    default: return ElrinexType.Text;
                }
            }
            return ElrinexType.Text;
        }

        /// <summary>
        /// A data type row is only usable for matching when its type name is non-null.
        /// </summary>
        private bool CheckDataTypeRow(DataRow dataTypeRow)
        {
            return
                !DBNull.Value.Equals(dataTypeRow[SybaseTypeNameColumn]);
        }
        #endregion

        #region helpers
        /// <summary>
        /// Gets ordinal position from source row.
        /// </summary>
        private object GetOrdinalPosition(DataRow sourceRow)
        {
            // Sybase returns zeros instead of nulls.
            if (!DBNull.Value.Equals(sourceRow[SybaseColumnsOrdinalPositionColumn]))
            {
                // This direct int cast relies on CheckSourceTable having confirmed the column is
                // Int32. Positive values come back as ulong, and zero or less as int 0, so the
                // boxed type differs between the two cases.
                if ((int)sourceRow[SybaseColumnsOrdinalPositionColumn] > 0)
                    return Convert.ToUInt64(sourceRow[SybaseColumnsOrdinalPositionColumn]);
                return 0;
            }
            // DBNull is passed through unchanged.
            return sourceRow[SybaseColumnsOrdinalPositionColumn];
        }
        
        /// <summary>
        /// Checks source table row values.
        /// </summary>
        private bool CheckSourceRow(DataRow sourceRow)
        {
            // These five values are the ones later used as names and as the type lookup key, so
            // each must be non-null.
            return
                !DBNull.Value.Equals(sourceRow[SybaseColumnsCatalogNameColumn]) &&
                !DBNull.Value.Equals(sourceRow[SybaseColumnsSchemaNameColumn]) &&
                !DBNull.Value.Equals(sourceRow[SybaseColumnsTableNameColumn]) &&
                !DBNull.Value.Equals(sourceRow[SybaseColumnsNameColumn]) &&
                !DBNull.Value.Equals(sourceRow[SybaseColumnsTypeNameColumn]);
        }

        /// <summary>
        /// Checks data type table values.
        /// </summary>
        /// <param name="dataTypes">Data types table.</param>
        /// <returns>Returns false if one or more values in <paramref name="dataTypes"/>
        /// differ from allowed ones.</returns>
        private bool CheckDataTypesTable(DataTable dataTypes)
        {
            // Exact CLR column types are required; a provider reporting, for example, Int16 for
            // ProviderDbType fails the check and no columns are parsed.
            return
                dataTypes.Columns.Contains(SybaseTypeNameColumn) &&
                dataTypes.Columns[SybaseTypeNameColumn].DataType == typeof(System.String) &&
                dataTypes.Columns.Contains(SybaseTypeProviderTypeColumn) &&
                dataTypes.Columns[SybaseTypeProviderTypeColumn].DataType == typeof(System.Int32) &&
                dataTypes.Columns.Contains(SybaseTypeNativeTypeColumn) &&
                dataTypes.Columns[SybaseTypeNativeTypeColumn].DataType == typeof(System.String) &&
                dataTypes.Columns.Contains(SybaseTypeIsLongColumn) &&
                dataTypes.Columns[SybaseTypeIsLongColumn].DataType == typeof(System.Boolean);
        }

        /// <summary>
        /// Checks source table values.
        /// </summary>
        /// <param name="sourceTable">Source table.</param>
        /// <returns>Returns false if one or more values in <paramref name="sourceTable"/>
        /// differ from allowed ones.</returns>
        private bool CheckSourceTable(DataTable sourceTable)
        {
            // Every column read later must exist with exactly this type; the casts in
            // GetOrdinalPosition and the Int16 columns depend on it.
            return
                sourceTable.Columns.Contains(SybaseColumnsCatalogNameColumn) &&
                sourceTable.Columns[SybaseColumnsCatalogNameColumn].DataType == typeof(System.String) &&
                sourceTable.Columns.Contains(SybaseColumnsSchemaNameColumn) &&
                sourceTable.Columns[SybaseColumnsSchemaNameColumn].DataType == typeof(System.String) &&
                sourceTable.Columns.Contains(SybaseColumnsTableNameColumn) &&
                sourceTable.Columns[SybaseColumnsTableNameColumn].DataType == typeof(System.String) &&
                sourceTable.Columns.Contains(SybaseColumnsNameColumn) &&
                sourceTable.Columns[SybaseColumnsNameColumn].DataType == typeof(System.String) &&
                sourceTable.Columns.Contains(SybaseColumnsTypeNameColumn) &&
                sourceTable.Columns[SybaseColumnsTypeNameColumn].DataType == typeof(System.String) &&
                sourceTable.Columns.Contains(SybaseColumnsSizeColumn) &&
                sourceTable.Columns[SybaseColumnsSizeColumn].DataType == typeof(System.Int32) &&
                sourceTable.Columns.Contains(SybaseColumnsBufferLength) &&
                sourceTable.Columns[SybaseColumnsBufferLength].DataType == typeof(System.Int32) &&
                sourceTable.Columns.Contains(SybaseColumnsDecimalDigits) &&
                sourceTable.Columns[SybaseColumnsDecimalDigits].DataType == typeof(System.Int16) &&
                sourceTable.Columns.Contains(SybaseColumnsNumPrecRadix) &&
                sourceTable.Columns[SybaseColumnsNumPrecRadix].DataType == typeof(System.Int16) &&
                sourceTable.Columns.Contains(SybaseColumnsRemarksColumn) &&
                sourceTable.Columns[SybaseColumnsRemarksColumn].DataType == typeof(System.String) &&
                sourceTable.Columns.Contains(SybaseColumnsCharOctetLengthColumn) &&
                sourceTable.Columns[SybaseColumnsCharOctetLengthColumn].DataType == typeof(System.Int32) &&
                sourceTable.Columns.Contains(SybaseColumnsOrdinalPositionColumn) &&
                sourceTable.Columns[SybaseColumnsOrdinalPositionColumn].DataType == typeof(System.Int32) &&
                sourceTable.Columns.Contains(SybaseColumnsIsNullableColumn) &&
                sourceTable.Columns[SybaseColumnsIsNullableColumn].DataType == typeof(System.String);
        }
        #endregion
    }
}
