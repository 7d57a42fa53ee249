/*
 * Holds string constants for reading MySQL metadata. They cover schema collection names, column
 * names that match MySQL's information_schema views, the YES/NO text MySQL uses for flags,
 * placeholder names, and the column names of ADO.NET data-reader schema tables and data-type
 * tables. Every member is a const string, so C# copies its value into each assembly that uses it
 * at compile time. Changing a value therefore only takes effect in code that is recompiled.
 */
namespace ELRINEX.MySqlNative
{
    public static class MySqlNativeConstants
    {
        /// <summary>
        /// YES and NO are the text forms information_schema uses in flag columns such as
        /// IS_NULLABLE, so such a flag compares equal to one of these strings rather than holding a
        /// boolean.
        /// </summary>
        public const string MYSQL_TRUE = "YES";
        public const string MYSQL_FALSE = "NO";

        public const string COLLECTION_SCHEMES = "Databases";
        public const string COLLECTION_TABLE = "Tables";
        public const string COLLECTION_COLUMNS = "Columns";
        public const string COLLECTION_VIEW_COLUMNS = "ViewColumns";
        public const string COLLECTION_RESERVED_WORDS = "ReservedWords";
        public const string COLLECTION_INDEXES = "IndexColumns";
        public const string COLLECTION_PROCEDURES = "Procedures";
        /// <summary>
        /// The collection name contains a space, so it has to be passed exactly as written and
        /// cannot be built from an identifier.
        /// </summary>
        public const string COLLECTION_PROCEDURE_PARAMETERS = "Procedure Parameters";
        public const string COLLECTION_DATA_SOURCE_INFORMATION = "DataSourceInformation";
        /// <summary>
        /// Holds the same word as DataTypesCollection but all in lower case, so keep the two apart
        /// when renaming or searching for uses.
        /// </summary>
        public const string COLLECTION_DATATYPES = "datatypes";

        /// <summary>
        /// DataTypeName and DataTypeProviderType hold the same strings as DATATYPE_TYPE_NAME and
        /// DATATYPE_PROVIDER_TYPE further down. Changing one pair leaves the other on the old
        /// value.
        /// </summary>
        public const string DataTypesCollection = "DataTypes";
        public const string DataTypeName = "TypeName";
        public const string DataTypeProviderType = "ProviderDbType";

        /// <summary>
        /// BASE TABLE is the TABLE_TYPE information_schema reports for ordinary tables, as opposed
        /// to VIEW, so comparing TABLE_TYPE with it separates tables from views.
        /// </summary>
        public const string TABLE_TYPE_TABLE = "BASE TABLE";
        public const string TABLE_TYPE_SYSTEM_TABLE = "SYSTEM TABLE";
        public const string TABLE_CATALOG = "TABLE_CATALOG";
        public const string TABLE_SCHEMA = "TABLE_SCHEMA";
        public const string TABLE_NAME = "TABLE_NAME";
        public const string TABLE_TYPE = "TABLE_TYPE";
        public const string TABLE_DESCRIPTION = "TABLE_COMMENT";

        // Views
        public const string VIEWS_COLLECTION = "Views";
        /// <summary>
        /// Views are read through the same TABLE_SCHEMA and TABLE_NAME columns as tables, so these
        /// hold the same strings as the table constants.
        /// </summary>
        public const string VIEW_SCHEMA = "TABLE_SCHEMA";
        public const string VIEW_NAME = "TABLE_NAME";

        // Columns
        public const string COLUMN_TABLE_SCHEMA = "TABLE_SCHEMA";
        public const string COLUMN_TABLE_NAME = "TABLE_NAME";
        public const string COLUMN_NAME = "COLUMN_NAME";
        /// <summary>
        /// ORDINAL_POSITION counts from 1, so the first column of a table has position 1, not 0.
        /// </summary>
        public const string COLUMN_ORDINAL_POSITION = "ORDINAL_POSITION";
        public const string COLUMN_DEFAULT = "COLUMN_DEFAULT";
        public const string COLUMN_IS_NULLABLE = "IS_NULLABLE";
        public const string COLUMN_DATA_TYPE = "DATA_TYPE";
        public const string COLUMN_CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";
        public const string COLUMN_NUMERIC_PRECISION = "NUMERIC_PRECISION";
        public const string COLUMN_NUMERIC_SCALE = "NUMERIC_SCALE";
        public const string COLUMN_DATETIME_PRECISION = "DATETIME_PRECISION";
        public const string COLUMN_CHARACTER_SET_NAME = "CHARACTER_SET_NAME";
        public const string COLUMN_COLLATION_NAME = "COLLATION_NAME";
        /// <summary>
        /// COLUMN_TYPE holds the full declaration such as varchar(50) or int unsigned, while
        /// DATA_TYPE holds only the base name such as varchar.
        /// </summary>
        public const string COLUMN_TYPE = "COLUMN_TYPE";
        /// <summary>
        /// COLUMN_KEY is PRI for a primary-key column, UNI for a unique one and MUL for a
        /// non-unique index.
        /// </summary>
        public const string COLUMN_KEY = "COLUMN_KEY";
        public const string COLUMN_EXTRA = "EXTRA";
        public const string COLUMN_PRIVILEGES = "PRIVILEGES";
        public const string COLUMN_COMMENT = "COLUMN_COMMENT";


        // Stored procedures
        public const string PROCEDURE_SCHEMA = "ROUTINE_SCHEMA";
        /// <summary>
        /// ROUTINE_TYPE is PROCEDURE or FUNCTION, so rows read through these names can describe
        /// functions as well as procedures.
        /// </summary>
        public const string PROCEDURE_NAME = "ROUTINE_NAME";
        public const string PROCEDURE_TYPE = "ROUTINE_TYPE";
        public const string PROCEDURE_DESCRIPTION = "ROUTINE_COMMENT";

        // Procedure parameters
        public const string PROC_PARAM_SPECIFIC_CATALOG = "SPECIFIC_CATALOG";
        public const string PROC_PARAM_SPECIFIC_SCHEMA = "SPECIFIC_SCHEMA";
        public const string PROC_PARAM_SPECIFIC_NAME = "SPECIFIC_NAME";
        public const string PROC_PARAM_ORDINAL_POSITION = "ORDINAL_POSITION";
        public const string PROC_PARAM_MODE = "PARAMETER_MODE";
        public const string PROC_PARAM_NAME = "PARAMETER_NAME";
        public const string PROC_PARAM_DATA_TYPE = "DATA_TYPE";
        public const string PROC_PARAM_CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";
        public const string PROC_PARAM_CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";
        public const string PROC_PARAM_NUMERIC_PRECISION = "NUMERIC_PRECISION";
        public const string PROC_PARAM_NUMERIC_SCALE = "NUMERIC_SCALE";
        public const string PROC_PARAM_CHARACTER_SET_NAME = "CHARACTER_SET_NAME";
        public const string PROC_PARAM_COLLATION_NAME = "COLLATION_NAME";
        public const string PROC_PARAM_DTD_IDENTIFIER = "DTD_IDENTIFIER";
        public const string PROC_PARAM_ROUTINE_TYPE = "ROUTINE_TYPE";
        /// <summary>
        /// IN and OUT are values found in the PARAMETER_MODE column.
        /// </summary>
        public const string PROC_PARAM_TYPE_IN = "IN";
        public const string PROC_PARAM_TYPE_OUT = "OUT";


        // Primary Keys
        public const string PK_TABLE_CATALOG = "INDEX_CATALOG";
        public const string PK_TABLE_SCHEMA = "INDEX_SCHEMA";
        public const string PK_NAME = "INDEX_NAME";
        public const string PK_TABLE_NAME = "TABLE_NAME";
        public const string PK_COLUMN_NAME = "COLUMN_NAME";
        public const string PK_FLAG = "PRIMARY";

        // Foreign Keys

        public const string FK_PK_TABLE_SCHEMA = "REFERENCED_TABLE_SCHEMA";
        public const string FK_PK_TABLE_NAME = "REFERENCED_TABLE_NAME";
        public const string FK_PK_COLUMN_NAME = "REFERENCED_COLUMN_NAME";
        public const string FK_KEY_NAME= "CONSTRAINT_NAME";
        public const string FK_TABLE_SCHEMA = "TABLE_SCHEMA";
        public const string FK_TABLE_NAME = "TABLE_NAME";
        public const string FK_COLUMN_NAME = "COLUMN_NAME";
        public const string FOREIGN_KEY_COLLECTION = "Foreign Key Columns";

        // Default names for UNION
        public const string UNDEFINED_TABLE_NAME = "table";
        public const string UNDEFINED_COLUMN_NAME = "field";
        public const string UNDEFINED_CATALOG = "catalog";
        public const string UNDEFINED_SCHEMA = "schema";

        // Default names for stored procedures
        public const string UNDEFINED_PROCEDURE = "procedure";
        public const string UNDEFINED_PROCEDURE_PARAMETER = "parameter";

        // Metadata names
        public const string DSI_DATASOURCE_NAME = "DataSourceProductName";
        public const string DSI_DATASOURCE_VERSION = "DataSourceProductVersion";
        public const string DSI_PRODUCT_VERSION_NORMALIZED = "DataSourceProductVersionNormalized";

        public const string RESERVED_WORD = "ReservedWord";
        public const string DATABASE_NAME = "database_name";
        
        /// <summary>
        /// These match the column names of the table returned by IDataReader.GetSchemaTable, which
        /// has one row per result column.
        /// </summary>
        public const string READER_COLUMN_NAME = "ColumnName";
        public const string READER_COLUMN_ORDINAL = "ColumnOrdinal";
        public const string READER_COLUMN_SIZE = "ColumnSize";
        public const string READER_NUMERIC_PRECISION = "NumericPrecision";
        public const string READER_NUMERIC_SCALE = "NumericScale";
        public const string READER_DATA_TYPE = "DataType";
        public const string READER_PROVIDER_TYPE = "ProviderType";
        public const string READER_IS_LONG = "IsLong";
        public const string READER_ALLOW_DBNULL = "AllowDBNull";
        public const string READER_IS_READ_ONLY = "IsReadOnly";
        public const string READER_IS_EXPRESSION = "IsExpression";

        /// <summary>
        /// MySQL accepts INTEGER as a synonym for INT, so both spellings can name the same type.
        /// </summary>
        public const string DT_INTEGER = "INTEGER";
        public const string DT_INT = "INT";

        /// <summary>
        /// DATATYPE_NET_TYPE and DATATYPE_SIZE hold the same strings as READER_DATA_TYPE and
        /// READER_COLUMN_SIZE.
        /// </summary>
        public const string DATATYPE_TYPE_NAME = "TypeName";
        public const string DATATYPE_PROVIDER_TYPE = "ProviderDbType";
        public const string DATATYPE_IS_LONG = "IsLong";
        public const string DATATYPE_NET_TYPE = "DataType";
        public const string DATATYPE_SIZE = "ColumnSize";
        

    }

}
