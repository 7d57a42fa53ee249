/*
 * Gathers string constants for the ODBC provider: a MySQL ODBC driver file name, a database-type
 * tag and YES/NO flag text. It also holds the column names of procedure and procedure-parameter
 * lists as ODBC metadata calls return them, and the TypeName, ProviderDbType and IsLong data-type
 * column names.
 */
namespace ELRINEX.Odbc
{
    public static class OdbcConstants
    {
        public const string MYSQL_DRIVER3 = "myodbc3.dll";
        public const string DB_TYPE_POSTGRESQL = "POSTRESQL";


        public const string MYSQL_TRUE="YES";
        public const string MYSQL_FALSE="NO";

        /// <summary>
        /// NAme of the view with the overide for procedures
        /// </summary>
        public const string MYSQL_PROCEDURE_COLLECTION_NAME = "procedures";

        /// <summary>
        /// The procedure's schema name is taken from the PROCEDURE_CAT catalog column, not from a
        /// schema column.
        /// </summary>
        public const string MYSQL_PROCEDURE_SCHEMA_NAME = "PROCEDURE_CAT";
        public const string MYSQL_PROCEDURE_NAME = "PROCEDURE_NAME";
        public const string MYSQL_PROCEDURE_TYPE = "PROCEDURE_TYPE";
        public const string MYSQL_PROCEDURE_DESCRIPTION = "REMARKS";

        /// <summary>
        /// Name of the view with the override Procedure Parameters
        /// </summary>
        public const string MYSQL_PROCEDURE_PARAMETERS_COLLECTION_NAME = "procedureParameters";
        
        /// <summary>
        /// As for procedures, the parameter's schema name comes from the catalog column.
        /// </summary>
        public const string MYSQL_PROCEDURE_PARAMETER_SCHEMA_NAME = "PROCEDURE_CAT";
        public const string MYSQL_PROCEDURE_PARAMETER_PROCEDURE_NAME = "PROCEDURE_NAME";
        public const string MYSQL_PROCEDURE_PARAMETER_NAME = "COLUMN_NAME";
        public const string MYSQL_PROCEDURE_PARAMETER_TYPE = "COLUMN_TYPE";
        /// <summary>
        /// The data type is read from the TYPE_NAME text column, not from the numeric DATA_TYPE
        /// code.
        /// </summary>
        public const string MYSQL_PROCEDURE_PARAMETER_DATA_TYPE = "TYPE_NAME";
        public const string MYSQL_PROCEDURE_PARAMETER_SIZE = "COLUMN_SIZE";
        public const string MYSQL_PROCEDURE_PARAMETER_DECIMAL_DIGITS = "DECIMAL_DIGITS";
        public const string MYSQL_PROCEDURE_PARAMETER_NUMERIC_PRECISION = "NUM_PREC_RADIX";
        public const string MYSQL_PROCEDURE_PARAMETER_DESCRIPTION = "REMARKS";
        public const string MYSQL_PROCEDURE_PARAMETER_ORDINAL_POSITION = "ORDINAL_POSITION";
        /// <summary>
        /// In ODBC, IS_NULLABLE is text, YES or NO, so it compares with MYSQL_TRUE and MYSQL_FALSE.
        /// </summary>
        public const string MYSQL_PROCEDURE_PARAMETER_NULLABLE = "IS_NULLABLE";

        public const string MYSQL_TYPE_NAME = "TypeName";
        public const string MYSQL_TYPE_PROVIDER_DB_TYPE = "ProviderDbType";
        public const string MYSQL_TYPE_IS_LONG = "IsLong";


        public const string SqlType = "SQLType";
    }
}
