/*
 * Names columns of the ODBC SQLProcedureColumns result, where each constant's value equals its
 * name, for reading procedure parameters.
 */
namespace ELRINEX.Odbc
{
    internal static class OdbcSpParamColumnNames
    {
        public const string PROCEDURE_CAT = "PROCEDURE_CAT";
        public const string PROCEDURE_SCHEM = "PROCEDURE_SCHEM";

        public const string PROCEDURE_NAME = "PROCEDURE_NAME";
        public const string COLUMN_NAME = "COLUMN_NAME";
        /// <summary>
        /// COLUMN_TYPE is a numeric code for the parameter's role, such as input, output or return
        /// value, not a type name.
        /// </summary>
        public const string COLUMN_TYPE = "COLUMN_TYPE";
        public const string DATA_TYPE = "DATA_TYPE";
        public const string COLUMN_SIZE = "COLUMN_SIZE";
        public const string BUFFER_LENGTH = "BUFFER_LENGTH";
        public const string DECIMAL_DIGITS = "DECIMAL_DIGITS";
        public const string NUM_PREC_RADIX = "NUM_PREC_RADIX";
        /// <summary>
        /// NULLABLE is a numeric code, unlike the YES/NO text of IS_NULLABLE.
        /// </summary>
        public const string NULLABLE = "NULLABLE";
        public const string REMARKS = "REMARKS";
        public const string CHAR_OCTET_LENGTH= "CHAR_OCTET_LENGTH";
        public const string ORDINAL_POSITION = "ORDINAL_POSITION";
    }
}
