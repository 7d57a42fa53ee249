/*
 * Names columns of an ODBC procedure-columns metadata result in the SQLProcedureColumns layout,
 * used for reading procedure parameters.
 */
namespace ELRINEX.Odbc.Metadata
{
    internal static class PostgresOdbcMetaDataColumnNames
    {
        /// <summary>
        /// Each constant holds its own name, so the string matches the result's column name
        /// directly.
        /// </summary>
        public const string PROCEDURE_CAT = "PROCEDURE_CAT";
        public const string PROCEDUR_SCHEM = "PROCEDUR_SCHEM";

        public const string PROCEDURE_NAME = "PROCEDURE_NAME";
        public const string COLUMN_NAME = "COLUMN_NAME";
        public const string COLUMN_TYPE = "COLUMN_TYPE";
        public const string DATA_TYPE = "DATA_TYPE";
        public const string COLUMN_SIZE = "COLUMN_SIZE";
        public const string BUFFER_LENGTH = "BUFFER_LENGTH";
        public const string DECIMAL_DIGITS = "DECIMAL_DIGITS";
        public const string NUM_PREC_RADIX = "NUM_PREC_RADIX";
        public const string CHAR_OCTET_LENGTH = "CHAR_OCTET_LENGTH";
        public const string ORDINAL_POSITION = "ORDINAL_POSITION";
    }
}
