/*
 * Declares OLE DB column flag bits and the column names of OLE DB schema rowsets for procedures,
 * procedure parameters and foreign keys, plus the TypeName and ProviderDbType data-type columns.
 * The flags enum is marked [Flags], so its values combine with bitwise OR and are tested with a
 * mask.
 */
using System;

namespace ELRINEX.OleDb
{
    /// <summary>
    /// Each member is a single bit, so one flag word can carry several at once. A long, nullable
    /// column has 128 | 32 = 160, and (flags &amp; DBCOLUMNFLAGS_ISLONG) != 0 tests for long data
    /// whatever the other bits are. Bits not named here still pass through in the flag word.
    /// </summary>
    [Flags()]
    internal enum DBCOLUMNFLAGSENUM : int
    {
        DBCOLUMNFLAGS_ISLONG = 128,
        DBCOLUMNFLAGS_ISFIXEDLENGTH = 16,
        DBCOLUMNFLAGS_ISNULLABLE = 32
    }

    internal static class OleDbElrinexConstants
    {
        public const string DATA_TYPE_TYPE_NAME = "TypeName";
        public const string DATA_TYPE_PROVIDER_DB_TYPE = "ProviderDbType";

        public const string PROCEDURE_CATALOG = "PROCEDURE_CATALOG";
        public const string PROCEDURE_SCHEMA = "PROCEDURE_SCHEMA";
        public const string PROCEDURE_NAME = "PROCEDURE_NAME";
        /// <summary>
        /// The procedure description comes from the DESCRIPTION column, the same column name used
        /// for parameters below.
        /// </summary>
        public const string PROCEDURE_DESCRIPTION = "DESCRIPTION";
        public const string PROCEDURE_TYPE = "PROCEDURE_TYPE";

        public const string PROC_PARAMETER_PROCEDURE_CATALOG = "PROCEDURE_CATALOG";
        public const string PROC_PARAMETER_PROCEDURE_SCHEMA = "PROCEDURE_SCHEMA";
        public const string PROC_PARAMETER_PROCEDURE_NAME = "PROCEDURE_NAME";
        public const string PROC_PARAMETER_NAME = "PARAMETER_NAME";
        public const string PROC_PARAMETER_ORDINAL_POSITION = "ORDINAL_POSITION";
        public const string PROC_PARAMETER_DATA_TYPE = "DATA_TYPE";
        public const string PROC_PARAMETER_CHARACTER_MAX_LENGTH = "CHARACTER_MAXIMUM_LENGTH";
        public const string PROC_PARAMETER_IS_NULLABLE = "IS_NULLABLE";
        public const string PROC_PARAMETER_CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";
        public const string PROC_PARAMETER_NUMERIC_PRECISION = "NUMERIC_PRECISION";
        public const string PROC_PARAMETER_NUMERIC_SCALE = "NUMERIC_SCALE";
        public const string PROC_PARAMETER_DESCRIPTION = "DESCRIPTION";
        public const string PROC_PARAMETER_ALIAS = "ALIAS";
        /// <summary>
        /// Parameter direction is read from the PARAMETER_TYPE column.
        /// </summary>
        public const string PROC_PARAMETER_DIRECTION = "PARAMETER_TYPE";
        public const string PROC_PARAMETER_TYPE_NAME = "TYPE_NAME";


        /// <summary>
        /// Foreign-key rows name both sides with prefixes: PK_ for the referenced table and column,
        /// FK_ for the referencing side, and FK_NAME groups the columns of one key.
        /// </summary>
        public const string FK_PK_TABLE_CATALOG = "PK_TABLE_CATALOG";
        public const string FK_PK_TABLE_SCHEMA = "PK_TABLE_SCHEMA";
        public const string FK_PK_TABLE_NAME= "PK_TABLE_NAME";
        public const string FK_PK_COLUMN_NAME = "PK_COLUMN_NAME";
        public const string FK_KEY_NAME = "FK_NAME";
        public const string FK_TABLE_CATALOG = "FK_TABLE_CATALOG";
        public const string FK_TABLE_SCHEMA = "FK_TABLE_SCHEMA";
        public const string FK_TABLE_NAME = "FK_TABLE_NAME";
        public const string FK_COLUMN_NAME = "FK_COLUMN_NAME";

    }
}
