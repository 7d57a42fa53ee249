namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Oracle tables metadata reader; the work is done by OracleOleDbTableStrategy. Restrictions
    /// are catalog and schema.
    /// </summary>
    internal class OleDbGetTablesOracle : OleDbGetMetadataStrategy
    {
        public OleDbGetTablesOracle(CommonOleDbElrinexProvider provider) : base(provider)
        {
        }

        public override DataTableEx GetMetadata(string[] restrictions)
        {
            return new OracleOleDbTableStrategy(OleDbProvider, null).GetTables(
                restrictions != null && restrictions.Length > 0 ? restrictions[0] : null,
                restrictions != null && restrictions.Length > 1 ? restrictions[1] : null);
        }
    }
}
