/*
 * Holds a Firebird SQL query that lists the foreign-key columns of one table by joining the rdb$
 * system tables, meant to be filled in with string.Format.
 */
using ELRINEX.Strategy;

namespace ELRINEX.Odbc.Metadata
{
    internal static class OdbcFireBirdConstants
    {
        /// <summary>
        /// The {0} placeholder takes the referencing table name inside single quotes. Index
        /// segments are matched on field position, so in a two-column key the first referencing
        /// column pairs with the first referenced column, and so on.
        /// </summary>
        public const string ForeignKeysQuery = "SELECT r.rdb$constraint_name as KEY_NAME, " +
        "pkc.rdb$relation_name as PK_TABLE, " +
        "pki.rdb$field_name as PK_FIELD, " +
        "r.rdb$relation_name as FK_TABLE, " +
        "fki.rdb$field_name as FK_FIELD " +
        "FROM " +
        "rdb$relation_constraints AS r " +
        "INNER JOIN rdb$index_segments AS fki ON r.rdb$index_name = fki.rdb$index_name " +
        "INNER JOIN rdb$ref_constraints ON r.rdb$constraint_name = rdb$ref_constraints.rdb$constraint_name " +
        "INNER JOIN rdb$relation_constraints AS pkc ON rdb$ref_constraints.rdb$const_name_uq = pkc.rdb$constraint_name " +
        "INNER JOIN rdb$index_segments AS pki ON pkc.rdb$index_name = pki.rdb$index_name AND fki.rdb$field_position = pki.rdb$field_position " +
        "WHERE r.rdb$constraint_type = 'FOREIGN KEY' " +
        "AND r.rdb$relation_name = '{0}'";
    }
}
