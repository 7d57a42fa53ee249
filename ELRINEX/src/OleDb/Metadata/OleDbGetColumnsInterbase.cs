/*
 * Converts the OLE DB "Columns" schema collection of an Interbase connection into the common
 * column-metadata table. GetMetadata reads the Columns collection with the caller's restrictions
 * and the full DataTypes collection. It rejects either table when a required column is missing or
 * has an unexpected CLR type, then copies each usable column row into the template. FillDataType
 * links a column to its DataTypes row through the provider type code. From that code it derives a
 * simplified type, and the simplified type decides which size, precision or scale values are
 * copied. Value readers pass DBNull through and turn failed conversions into logged DBNull values,
 * so a single bad cell does not abort the whole listing.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    class OleDbGetColumnsInterbase : OleDbGetMetadataStrategy
    {

        #region IB COLUMNS METADATA COLUMNS NAME

        /// <summary>
        /// Source column names in the Columns collection. Several of them also serve as destination
        /// column names where the template uses the same name.
        /// </summary>
        public const string IbTableCatalog = "TABLE_CATALOG";
        public const string IbTableSchema = "TABLE_SCHEMA";
        public const string IbTableName = "TABLE_NAME";
        public const string IbColumnName = "COLUMN_NAME";
        public const string IbIsNullable = "IS_NULLABLE";
        public const string IbColumnHasDefault = "COLUMN_HASDEFAULT";
        public const string IbColumnDefault = "COLUMN_DEFAULT";
        public const string IbDescription = "DESCRIPTION";
        public const string IbDatetimePrecision = "DATETIME_PRECISION";
        public const string IbNumericScale = "NUMERIC_SCALE";
        public const string IbNumericPrecision = "NUMERIC_PRECISION";
        public const string IbCharacterOctetLength = "CHARACTER_OCTET_LENGTH";
        public const string IbCharacterMaximumLength = "CHARACTER_MAXIMUM_LENGTH";
        public const string IbDataType = "DATA_TYPE";
        public const string IbOrdinalPosition = "ORDINAL_POSITION";

        // according to MSDN http://msdn.microsoft.com/ru-ru/library/system.data.oledb.oledbmetadatacolumnnames.datatypes.aspx
        public const string IbDtNativeType = "DataType";
        /// <summary>
        /// Name of the DataTypes column holding a bool that marks long (memo-style) types.
        /// GetSimpleType uses it to split character types.
        /// </summary>
        public const string IbDtIsLong = "IsLong";
        /// <summary>
        /// Name of the DataTypes column holding the provider type code. It is matched against the
        /// DATA_TYPE of each column row.
        /// </summary>
        public const string IbDtProviderType = "ProviderDbType";

        #endregion

        /// <summary>
        /// OleDbProvider must be assigned before GetMetadata is called; otherwise GetMetadata
        /// throws.
        /// </summary>
        public OleDbGetColumnsInterbase()
        {
        }

        public OleDbGetColumnsInterbase(CommonOleDbElrinexProvider provider)
        {
            OleDbProvider = provider;
        }

        /// <summary>
        /// The restrictions array goes unchanged to the Columns collection query. The DataTypes
        /// query takes no restrictions, so every type is available for lookup.
        /// </summary>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if (OleDbProvider == null)
            {
                throw new InvalidOperationException();
            }

            if (OleDbProvider.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            // Created before any fetching, so every early return hands back an empty but correctly
            // shaped table.
            DataTableEx result = DataTablesTemplates.CreateColumns();

            DataTable sourceTable;
            DataTable dataTypes;
            try
            {
                sourceTable = OleDbProvider.GetSchema(OleDbConst.ANSI_COLUMNS_COLLECTION, restrictions);
                dataTypes = OleDbProvider.GetSchema(OleDbConst.ANSI_DATATYPES_COLLECTION, null);
            }
            catch (Exception e)
            {
                // A failed schema fetch is logged and yields the empty template instead of
                // propagating.
                Logger.WriteError(0, e);
                return result;
            }

            // Shape validation runs before any row is read. A single column with an unexpected CLR
            // type rejects the whole collection, so the caller gets zero rows.
            if (!CheckSourceTable(sourceTable) || !CheckDataTypes(dataTypes))
            {
                return result;
            }

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                if (!CheckSourceRow(sourceRow))
                {
                    continue;
                }

                // The row is added to the table first and filled afterwards. Values set after the
                // Add still land in the stored row.
                DataRowEx destRow = result.NewRow();

                result.Rows.Add(destRow);

                // Catalog, schema, default flag and default value go to destination columns whose
                // names differ from the source names. The other fields reuse the source constants
                // as destination names.
                destRow["CATALOG_NAME"] = sourceRow[IbTableCatalog];
                destRow["SCHEMA_NAME"] = sourceRow[IbTableSchema];
                destRow[IbTableName] = sourceRow[IbTableName];
                destRow[IbColumnName] = sourceRow[IbColumnName];
                // The ordinal is normalised to UInt64. A negative value becomes DBNull through
                // GetOrdinalPosition.
                destRow[IbOrdinalPosition] = GetOrdinalPosition(sourceRow);
                destRow[IbIsNullable] = sourceRow[IbIsNullable];
                destRow["COLUMN_HAS_DEFAULT"] = sourceRow[IbColumnHasDefault];
                destRow["DEFAULT_VALUE"] = sourceRow[IbColumnDefault];
                destRow[IbDescription] = sourceRow[IbDescription];
                
                FillDataType(dataTypes, sourceRow, destRow);
            }

            return result;
        }

        private void FillDataType(DataTable dataTypes, DataRow sourceRow, DataRowEx destRow)
        {
            // When DATA_TYPE is null, all type-related destination columns stay unset.
            if (!CheckSourceRowDataType(sourceRow))
            {
                return;
            }

            destRow[IbDataType] = GetColumnDataType(sourceRow);

            // May be null when no DataTypes row has the same provider code. The helpers that
            // receive it fall back to defaults in that case.
            DataRow dataTypeRow = GetDataTypeRow(dataTypes, sourceRow);

            destRow["CCS_TYPE"] = GetSimpleType(sourceRow, dataTypeRow);
            destRow["NATIVE_TYPE"] = GetNativeType(dataTypeRow);

            // Only values that make sense for the simplified type are copied. For example, an
            // integer column gets precision but no scale, and a text column gets lengths but no
            // precision. Types not listed here, such as CCMemo for a variant column, still get
            // lengths because CCMemo shares the character branch.
            switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
            {
                #region numbers

                case ElrinexSimpleTypes.CCInteger:
                    destRow[IbNumericPrecision] = GetNumericPrecision(sourceRow);
                    break;

                case ElrinexSimpleTypes.CCFloat:
                case ElrinexSimpleTypes.CCSingle:
                    destRow[IbNumericPrecision] = GetNumericPrecision(sourceRow);
                    destRow[IbNumericScale] = GetNumericScale(sourceRow);
                    break;

                #endregion

                #region chars

                case ElrinexSimpleTypes.CCText:
                case ElrinexSimpleTypes.CCMemo:
                    destRow["MAX_LENGTH"] = GetCharMaxLength(sourceRow);
                    destRow["OCTET_LENGTH"] = GetOctetLength(sourceRow);
                    break;

                #endregion

                #region date/time

                case ElrinexSimpleTypes.CCDateTime:
                case ElrinexSimpleTypes.CCDate:
                case ElrinexSimpleTypes.CCTime:
                    destRow["DATE_TIME_PRECISION"] = GetDateTimePrecision(sourceRow);
                    break;

                #endregion

                #region boolean

                case ElrinexSimpleTypes.CCBoolean:
                    // A boolean is given a fixed precision of 1 instead of a value read from the
                    // source row.
                    destRow[IbNumericPrecision] = 1;
                    break;

                #endregion
            }
        }

        /// <summary>
        /// DBNull is returned unchanged. Any other value is widened to Int64. A value that cannot
        /// be converted is logged and replaced with DBNull, so a bad cell never stops the row from
        /// being added.
        /// </summary>
        private object GetDateTimePrecision(DataRow sourceRow)
        {
            if (DBNull.Value.Equals(sourceRow[IbDatetimePrecision]))
            {
                return sourceRow[IbDatetimePrecision];
            }

            try
            {
                return Convert.ToInt64(sourceRow[IbDatetimePrecision]);
            }
            catch (OverflowException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
            catch (InvalidCastException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Same pattern as the date-time reader. The source column is validated as short, so the
        /// Int32 conversion always widens.
        /// </summary>
        private object GetNumericScale(DataRow sourceRow)
        {
            if (DBNull.Value.Equals(sourceRow[IbNumericScale]))
            {
                return sourceRow[IbNumericScale];
            }

            try
            {
                return Convert.ToInt32(sourceRow[IbNumericScale]);
            }
            catch (OverflowException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
            catch (InvalidCastException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Precision is normalised to Int32. DBNull passes through, and a failed conversion is
        /// logged and becomes DBNull.
        /// </summary>
        private object GetNumericPrecision(DataRow sourceRow)
        {
            if (DBNull.Value.Equals(sourceRow[IbNumericPrecision]))
            {
                return sourceRow[IbNumericPrecision];
            }

            try
            {
                return Convert.ToInt32(sourceRow[IbNumericPrecision]);
            }
            catch (OverflowException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
            catch (InvalidCastException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
        }

        /// <summary>
        /// The octet length is normalised to Int64, with the same DBNull and error handling as the
        /// other readers.
        /// </summary>
        private object GetOctetLength(DataRow sourceRow)
        {
            if (DBNull.Value.Equals(sourceRow[IbCharacterOctetLength]))
            {
                return sourceRow[IbCharacterOctetLength];
            }

            try
            {
                return Convert.ToInt64(sourceRow[IbCharacterOctetLength]);
            }
            catch (OverflowException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
            catch (InvalidCastException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
        }

        /// <summary>
        /// The maximum character length is normalised to Int64, with the same DBNull and error
        /// handling as the other readers.
        /// </summary>
        private object GetCharMaxLength(DataRow sourceRow)
        {
            if (DBNull.Value.Equals(sourceRow[IbCharacterMaximumLength]))
            {
                return sourceRow[IbCharacterMaximumLength];
            }

            try
            {
                return Convert.ToInt64(sourceRow[IbCharacterMaximumLength]);
            }
            catch (OverflowException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
            catch (InvalidCastException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Returns the CLR type named in the DataTypes row, falling back to typeof(Object) when
        /// there is no row or no name. Type.GetType is called with throwOnError false, so an
        /// unknown name returns null instead of throwing. The catch covers other failures.
        /// </summary>
        private object GetNativeType(DataRow dataTypeRow)
        {
            if (dataTypeRow == null)
            {
                return typeof(Object);
            }

            if (DBNull.Value.Equals(dataTypeRow[IbDtNativeType]))
            {
                return typeof(Object);
            }

            try
            {
                return Type.GetType((string)dataTypeRow[IbDtNativeType], false);
            }
            catch (Exception)
            {
                return typeof(Object);
            }
        }

        /// <param name="sourceRow">The row of Columns metadata collecction</param>
        /// <param name="dataTypeRow">The row of DataTypes metadata collection</param>
        private object GetSimpleType(DataRow sourceRow, DataRow dataTypeRow)
        {
            // The int DATA_TYPE code is cast to OleDbType so the switch can use enum members.
            // Codes that match no listed case fall through to the CCMemo default at the end.
            var generalType = (OleDbType)sourceRow[IbDataType];

            switch (generalType)
            {
                #region chars

                case OleDbType.WChar:
                case OleDbType.VarWChar:
                case OleDbType.BSTR:
                case OleDbType.LongVarWChar:
                case OleDbType.VarChar:
                case OleDbType.LongVarChar:
                case OleDbType.Char:

                    // A character column becomes CCMemo only when its DataTypes row marks the type
                    // as long. With no matching row, GetIsLong returns false, so the column is
                    // reported as CCText.
                    if ((bool) GetIsLong(dataTypeRow))
                    {
                        return ElrinexSimpleTypes.CCMemo;
                    }
                    else
                    {
                        return ElrinexSimpleTypes.CCText;
                    }

                #endregion

                #region guid

                // A GUID is exposed as text.
                case OleDbType.Guid:
                    return ElrinexSimpleTypes.CCText;

                #endregion

                #region datetime

                case OleDbType.Date:
                case OleDbType.DBDate:
                    return ElrinexSimpleTypes.CCDate;

                // DBTimeStamp and Filetime hold both a date and a time, so they map to CCDateTime.
                case OleDbType.DBTimeStamp:
                case OleDbType.Filetime:
                    return ElrinexSimpleTypes.CCDateTime;

                case OleDbType.DBTime:
                    return ElrinexSimpleTypes.CCTime;

                #endregion

                #region boolean

                case OleDbType.Boolean:
                    return ElrinexSimpleTypes.CCBoolean;

                #endregion

                #region numeric

                // Fixed-point and double-precision types all map to CCFloat, so they receive both
                // precision and scale. Single is kept apart as CCSingle.
                case OleDbType.Currency:
                case OleDbType.Decimal:
                case OleDbType.Double:
                case OleDbType.Numeric:
                case OleDbType.VarNumeric:
                    return ElrinexSimpleTypes.CCFloat;

                #endregion

                #region integer

                case OleDbType.BigInt:
                case OleDbType.Integer:
                case OleDbType.SmallInt:
                case OleDbType.TinyInt:
                case OleDbType.UnsignedBigInt:
                case OleDbType.UnsignedInt:
                case OleDbType.UnsignedSmallInt:
                case OleDbType.UnsignedTinyInt:
                    return ElrinexSimpleTypes.CCInteger;

                #endregion

                #region generic/complex/user

                // Opaque or variant-like types map to CCMemo, the same result as any code not
                // listed, such as OleDbType.Binary.
                case OleDbType.Error:
                case OleDbType.IDispatch:
                case OleDbType.IUnknown:
                case OleDbType.PropVariant:
                case OleDbType.Variant:
                    return ElrinexSimpleTypes.CCMemo;

                #endregion
                
                case OleDbType.Single:
                    return ElrinexSimpleTypes.CCSingle;

            }
            
            return ElrinexSimpleTypes.CCMemo;
        }

        /// <summary>
        /// A missing row or a null IsLong flag counts as not long. The direct bool cast relies on
        /// CheckDataTypes having required a bool column.
        /// </summary>
        private bool GetIsLong(DataRow dataTypeRow)
        {
            if (dataTypeRow == null)
            {
                return false;
            }

            if ( DBNull.Value.Equals(dataTypeRow[IbDtIsLong]))
            {
                return false;
            }

            return (bool)dataTypeRow[IbDtIsLong];
        }

        /// <summary>
        /// Linear scan that returns the first DataTypes row whose provider code equals the column's
        /// DATA_TYPE. object.Equals compares the boxed values. Both columns are validated as int,
        /// so a boxed 3 matches a boxed 3, whereas a boxed long 3 would not match.
        /// </summary>
        private DataRow GetDataTypeRow(DataTable dataTypes, DataRow sourceRow)
        {
            foreach (DataRow dataTypesRow in dataTypes.Rows)
            {
                // Rows with a null provider code cannot match and are skipped.
                if (!CheckDataTypesRow(dataTypesRow))
                {
                    continue;
                }

                if (!object.Equals(dataTypesRow[IbDtProviderType], sourceRow[IbDataType]))
                {
                    continue;
                }

                return dataTypesRow;
            }

            return null;
        }


        private object GetColumnDataType(DataRow sourceRow)
        {
            return sourceRow[IbDataType];
        }

        /// <summary>
        /// Convert.ToUInt64 throws OverflowException for negatives. A source value of -1 is
        /// therefore logged and stored as DBNull.
        /// </summary>
        private object GetOrdinalPosition(DataRow sourceRow)
        {
            if (DBNull.Value.Equals(sourceRow[IbOrdinalPosition]))
            {
                return sourceRow[IbOrdinalPosition];
            }

            try
            {
                return Convert.ToUInt64(sourceRow[IbOrdinalPosition]);
            }
            catch (OverflowException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
            catch (InvalidCastException e)
            {
                Logger.WriteError(0, e);
                return DBNull.Value;
            }
        }

        #region check sources

        /// <summary>
        /// A DataTypes row can be matched only when it exists and has a provider code.
        /// </summary>
        bool CheckDataTypesRow(DataRow dataTypeRow)
        {
            return dataTypeRow != null
                   && !DBNull.Value.Equals(dataTypeRow[IbDtProviderType]);
        }

        /// <summary>
        /// The type code must be present before FillDataType casts it or uses it for lookup.
        /// </summary>
        bool CheckSourceRowDataType(DataRow sourceRow)
        {
            return sourceRow != null
                   && !DBNull.Value.Equals(sourceRow[IbDataType]);
        }

        /// <summary>
        /// Requires exact CLR types for the three DataTypes columns that are read: int for the
        /// provider code, string for the native type name and bool for IsLong. These make the later
        /// casts and equality checks valid.
        /// </summary>
        bool CheckDataTypes(DataTable dataTypes)
        {
            return dataTypes != null
                   && dataTypes.Columns.Contains(IbDtProviderType)
                   && dataTypes.Columns[IbDtProviderType].DataType.Equals(typeof (int))
                   && dataTypes.Columns.Contains(IbDtNativeType)
                   && dataTypes.Columns[IbDtNativeType].DataType.Equals(typeof (string))
                   && dataTypes.Columns.Contains(IbDtIsLong)
                   && dataTypes.Columns[IbDtIsLong].DataType.Equals(typeof (bool));
        }

        /// <summary>
        /// Table name, column name and ordinal are the minimum needed to identify a column. A row
        /// missing any of them is skipped.
        /// </summary>
        bool CheckSourceRow(DataRow sourceRow)
        {
            return sourceRow != null
                   && !DBNull.Value.Equals(sourceRow[IbTableName])
                   && !DBNull.Value.Equals(sourceRow[IbColumnName])
                   && !DBNull.Value.Equals(sourceRow[IbOrdinalPosition]);
        }

        /// <summary>
        /// Requires every source column that GetMetadata and its helpers read, each with an exact
        /// CLR type. If the provider reports a different type, such as int instead of long for
        /// ORDINAL_POSITION, the whole collection is rejected.
        /// </summary>
        bool CheckSourceTable(DataTable sourceTable)
        {
            return sourceTable != null
                   && sourceTable.Columns.Contains(IbTableCatalog)
                   && sourceTable.Columns[IbTableCatalog].DataType.Equals(typeof (string))
                   && sourceTable.Columns.Contains(IbTableSchema)
                   && sourceTable.Columns[IbTableSchema].DataType.Equals(typeof (string))
                   && sourceTable.Columns.Contains(IbTableName)
                   && sourceTable.Columns[IbTableName].DataType.Equals(typeof (string))
                   && sourceTable.Columns.Contains(IbColumnName)
                   && sourceTable.Columns[IbColumnName].DataType.Equals(typeof (string))
                   && sourceTable.Columns.Contains(IbOrdinalPosition)
                   && sourceTable.Columns[IbOrdinalPosition].DataType.Equals(typeof (long))
                   && sourceTable.Columns.Contains(IbColumnHasDefault)
                   && sourceTable.Columns[IbColumnHasDefault].DataType.Equals(typeof (bool))
                   && sourceTable.Columns.Contains(IbColumnDefault)
                   && sourceTable.Columns[IbColumnDefault].DataType.Equals(typeof (string))
                   && sourceTable.Columns.Contains(IbIsNullable)
                   && sourceTable.Columns[IbIsNullable].DataType.Equals(typeof (bool))
                   && sourceTable.Columns.Contains(IbDataType)
                   && sourceTable.Columns[IbDataType].DataType.Equals(typeof (int))
                   && sourceTable.Columns.Contains(IbCharacterMaximumLength)
                   && sourceTable.Columns[IbCharacterMaximumLength].DataType.Equals(typeof (long))
                   && sourceTable.Columns.Contains(IbCharacterOctetLength)
                   && sourceTable.Columns[IbCharacterOctetLength].DataType.Equals(typeof (long))
                   && sourceTable.Columns.Contains(IbNumericPrecision)
                   && sourceTable.Columns[IbNumericPrecision].DataType.Equals(typeof (int))
                   && sourceTable.Columns.Contains(IbNumericScale)
                   && sourceTable.Columns[IbNumericScale].DataType.Equals(typeof (short))
                   && sourceTable.Columns.Contains(IbDatetimePrecision)
                   && sourceTable.Columns[IbDatetimePrecision].DataType.Equals(typeof (long))
                   && sourceTable.Columns.Contains(IbDescription)
                   && sourceTable.Columns[IbDescription].DataType.Equals(typeof (string));
        }

        #endregion
    }
}
