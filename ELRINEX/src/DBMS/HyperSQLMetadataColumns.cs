/*
 * Holds the column names and cell values used to read HyperSQL metadata result sets, grouped by
 * catalogs, tables, columns, keys and stored procedures, and converts HyperSQL type names into
 * OdbcType values. Every member is a compile-time constant except ToOdbcType. ToOdbcType compares
 * its argument against the private type-name constants one after another and hands any name it
 * does not recognise to Ansi92MetadataColumns.ToOdbcTypes. Several constants share one value, so
 * code reading a row can use whichever name fits the collection it is parsing.
 */
using System;
using System.Data.Odbc;
namespace ELRINEX.DBMS
{
    internal static class HyperSQLMetadataColumns
    {
        #region Catalogs

        public const string CatalogName = "CATALOG_NAME";
        public const string SchemaName = "SCHEMA_NAME";
        public const string SchemaOwner = "SCHEMA_OWNER";

        #endregion

        #region Tables

        /// <summary>
        /// The system-table names use the short TABLE_CAT and TABLE_SCHEM forms, while the view and
        /// general table groups below use TABLE_CATALOG and TABLE_SCHEMA; SystemTableName,
        /// ViewTableName and TableName all hold TABLE_NAME.
        /// </summary>
        public const string SystemTableCatalog = "TABLE_CAT";
        public const string SystemTableSchema = "TABLE_SCHEM";
        public const string SystemTableName = "TABLE_NAME";
        public const string SystemTableDescription = "REMARKS";

        public const string ViewTableCatalog = "TABLE_CATALOG";
        public const string ViewTableSchema = "TABLE_SCHEMA";
        public const string ViewTableName = "TABLE_NAME";

        public const string TableCatalog = "TABLE_CATALOG";
        public const string TableSchema = "TABLE_SCHEMA";
        public const string TableName = "TABLE_NAME";
        public const string TableType = "TABLE_TYPE";
        /// <summary>
        /// Unlike the rest of this group, these four are values for a table's type, not column
        /// names.
        /// </summary>
        public const string SystemTableLiteral = "SYSTEM TABLE";
        public const string TableLiteral = "TABLE";
        public const string BaseTableLiteral = "BASE TABLE";
        public const string ViewLiteral = "VIEW";

        #endregion

        #region Columns

        /// <summary>
        /// Column-collection names use the TABLE_CATALOG and TABLE_SCHEMA forms and share their
        /// values with the general table constants; for example, ColumnTableName and TableName are
        /// both TABLE_NAME.
        /// </summary>
        public const string ColumnTableCatalog = "TABLE_CATALOG";
        public const string ColumnTableSchema = "TABLE_SCHEMA";
        public const string ColumnTableName = "TABLE_NAME";
        public const string ColumnName = "COLUMN_NAME";
        public const string ColumnOrdinalPosition = "ORDINAL_POSITION";
        public const string ColumnDefault = "COLUMN_DEFAULT";
        public const string ColumnIsNullable = "IS_NULLABLE";
        public const string ColumnDataType = "DATA_TYPE";
        public const string ColumnCharMaxLen = "CHARACTER_MAXIMUM_LENGTH";
        public const string ColumnCharOctLen = "CHARACTER_OCTET_LENGTH";
        public const string ColumnNumPrec = "NUMERIC_PRECISION";
        public const string ColumnNumPrecRadix = "NUMERIC_PRECISION_RADIX";
        public const string ColumnNumScale = "NUMERIC_SCALE";
        public const string ColumnDateTimePrec = "DATETIME_PRECISION";
        public const string ColumnIntervalPrecision = "INTERVAL_PRECISION";

        #region Types constants

        /// <summary>
        /// These are private because only ToOdbcType reads them, and it matches them
        /// case-insensitively, so each constant covers every casing of its name.
        /// </summary>
        private const string DataTypeTinyInt = "TINYINT";
        private const string DataTypeBigInt = "BIGINT";
        private const string DataTypeDouble = "DOUBLE";
        private const string DataTypeBoolean = "BOOLEAN";
        private const string DataTypeChar = "CHAR";
        private const string DataTypeVarChar = "VARCHAR";
        private const string DataTypeCLOB = "CLOB";
        private const string DataTypeLongVarChar = "LONGVARCHAR";
        private const string DataTypeBinary = "BINARY";
        private const string DataTypeVarBinnary = "VARBINARY";
        private const string DataTypeBLOB = "BLOB";
        private const string DataTypeLongVarBinnary = "LONGVARBINARY";
        private const string DataTypeBitVarying = "BITVARYING";
        private const string DataTypeOther = "OTHER";

        #endregion

        /// <summary>
        /// These three names are in mixed case, unlike every other column name in this class.
        /// </summary>
        public const string DataTypeNative = "DataType";
        public const string DataTypeProvider = "ProviderDbType";
        public const string DataTypeIsLong = "IsLong";

        #endregion

        #region Primary keys

        public const string PKCatalogName = "PK_TABLE_CATALOG";
        public const string PKSchemaName = "PK_TABLE_SCHEMA";
        public const string PKTableName = "PK_TABLE_NAME";
        public const string PKColumnName = "PK_COLUMN_NAME";

        #endregion


        #region Foreign Keys

        /// <summary>
        /// The foreign-key group repeats the primary-key column names under FK_-prefixed members,
        /// so FK_PKTableName and PKTableName hold the same string.
        /// </summary>
        public const string FK_PKCatalogName = "PK_TABLE_CATALOG";
        public const string FK_PKSchemaName = "PK_TABLE_SCHEMA";
        public const string FK_PKTableName = "PK_TABLE_NAME";
        public const string FK_PKColumnName = "PK_COLUMN_NAME";
        public const string FKCatalogName = "FK_TABLE_CATALOG";
        public const string FKSchemaName = "FK_TABLE_SCHEMA";
        public const string FKTableName = "FK_TABLE_NAME";
        public const string FKColumnName = "FK_COLUMN_NAME";

        #endregion

        #region Stored Procedures

        public const string SPRoutineCatalog = "ROUTINE_CATALOG";
        public const string SPRoutineSchema = "ROUTINE_SCHEMA";
        public const string SPRoutineName = "ROUTINE_NAME";
        public const string SPRoutineType = "ROUTINE_TYPE";


        #region Parameters

        /// <summary>
        /// Parameter columns use the short PROCEDURE_CAT and PROCEDURE_SCHEM forms, while the
        /// routine columns above use ROUTINE_CATALOG and ROUTINE_SCHEMA.
        /// </summary>
        public const string SPPCatalogName = "PROCEDURE_CAT";
        public const string SPPSchemaName = "PROCEDURE_SCHEM";
        public const string SPPProcedureName = "PROCEDURE_NAME";
        public const string SPPColumnName = "COLUMN_NAME";
        public const string SPPColumnType = "TYPE_NAME";
        public const string SPPParameterType = "COLUMN_TYPE";
        public const string SPPPrecision = "PRECISION";
        public const string SPPLength= "LENGTH";
        public const string SPPScale = "SCALE";
        public const string SPPRadix = "RADIX";
        public const string SPPNullable = "NULLABLE";
        public const string SPPRemarks = "REMARKS";
        public const string SPPCharOctLen = "CHAR_OCTET_LENGTH";
        public const string SPPOrdinal = "ORDINAL_POSITION";

        #endregion

        #endregion

        #region conversions

        /// <summary>
        /// Each check uses String.Equals with OrdinalIgnoreCase, so "varchar" and "VARCHAR" both
        /// return OdbcType.VarChar, while "INTEGER" matches nothing and is left to the fallback. A
        /// null sqlType also matches none of the checks and reaches the fallback. The order of the
        /// checks does not change the result, since no two type constants are equal.
        /// </summary>
        public static OdbcType ToOdbcType(string sqlType)
        {
            if (String.Equals(HyperSQLMetadataColumns.DataTypeBigInt, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.BigInt;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeBinary, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.Binary;
            }
            // BITVARYING here and BOOLEAN below both map to OdbcType.Bit.
            if (String.Equals(HyperSQLMetadataColumns.DataTypeBitVarying, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.Bit;
            }
            // BLOB shares OdbcType.Binary with BINARY and OTHER; only VARBINARY and LONGVARBINARY
            // map to OdbcType.VarBinary.
            if (String.Equals(HyperSQLMetadataColumns.DataTypeBLOB, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.Binary;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeBoolean, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.Bit;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeChar, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.Char;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeCLOB, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                // The character types CLOB, LONGVARCHAR and VARCHAR all become OdbcType.VarChar;
                // only CHAR keeps OdbcType.Char.
                return OdbcType.VarChar;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeDouble, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.Double;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeLongVarBinnary, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.VarBinary;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeLongVarChar, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.VarChar;
            }
            // OTHER is returned as OdbcType.Binary here rather than being passed to the fallback.
            if (String.Equals(HyperSQLMetadataColumns.DataTypeOther, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.Binary;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeTinyInt, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.TinyInt;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeVarBinnary, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.VarBinary;
            }
            if (String.Equals(HyperSQLMetadataColumns.DataTypeVarChar, sqlType, StringComparison.OrdinalIgnoreCase))
            {
                return OdbcType.VarChar;
            }

            // Any name not matched above, null included, goes to the ANSI-92 conversion, and this
            // method returns that conversion's result unchanged.
            return Ansi92MetadataColumns.ToOdbcTypes(sqlType);
        }

        #endregion

    }
}
