/*
 * Plain data holder for one foreign key link, giving catalog, schema, table and field for both the
 * left and the right table.
 */
namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForeignKeyInfo
    {
        public string LeftTableName;
        public string LeftTableCatalog;
        public string LeftTableSchema;
        public string LeftFieldName;
        public string RightTableName;
        public string RightTableCatalog;
        public string RightTableSchema;
        public string RightFieldName;
    }
}
