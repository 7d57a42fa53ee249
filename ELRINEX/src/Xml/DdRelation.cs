namespace ELRINEX.Xml
{
    /// <summary>
    /// One column pair of a data dictionary relation, with the tables on both sides.
    /// </summary>
    internal class DdRelation
    {
        public string LeftTableCatalog;
        public string LeftTableSchema;
        public string LeftTableName;
        public string LeftField;
        public string RightTableCatalog;
        public string RightTableSchema;
        public string RightTableName;
        public string RightField;
        public bool UserDefined;
        public bool Removed;
    }
}
