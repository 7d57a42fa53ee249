/*
 * Builds dotted path strings: GenTableFieldPath("db","dbo","Orders","Id") gives
 * "db.dbo.Orders.Id", and GenQueryFieldPath with query "Q" gives "db.dbo.Q(Orders.Id)".
 */
namespace ELRINEX
{
    public static class DBPathParser
    {



        public static string GenQueryFieldPath(string strCatalog, string strSchema, string strQuery, string strOriginalTable, string strOriginalName)
        {
            return string.Format("{0}.{1}.{2}({3}.{4})", strCatalog, strSchema, strQuery, strOriginalTable, strOriginalName);
            }

        public static string GenTableFieldPath(string strCatalog, string strSchema, string strTable, string strFieldName)
        {
            return string.Format("{0}.{1}.{2}.{3}", strCatalog, strSchema, strTable, strFieldName);
        }
    }
}
