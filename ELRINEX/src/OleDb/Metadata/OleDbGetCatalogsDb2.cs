namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// DB2 catalogs metadata reader; the work is done by DB2OleDbCatalogStrategy.
    /// </summary>
    internal class OleDbGetCatalogsDb2 : OleDbGetMetadataStrategy
    {
        public OleDbGetCatalogsDb2(CommonOleDbElrinexProvider provider) : base(provider)
        {
        }

        public override DataTableEx GetMetadata(string[] restrictions)
        {
            return new DB2OleDbCatalogStrategy(OleDbProvider, null).GetCatalogs();
        }
    }
}
