/*
 * Holds one foreign-key description in read-only fields set by the constructor and returns them
 * through the IDefForeignKey members. The constructor takes the name, catalog, schema, table,
 * column and the value for PKColumnName, in that order. The catalog, schema, table and column
 * arguments come back as FKCatalog, FKSchema, FKTable and FKColumnName. No extended properties are
 * kept, so ExtProps returns null.
 */
namespace DataDictionaryTree
{
    using CCDB;

    internal class DefKey : CCDB.IDefForeignKey
    {
        private readonly string _columnName;
        private readonly string _name;
        private readonly string _PKColumnName;
        private readonly string _catalogName;
        private readonly string _schemeName;
        private readonly string _tableName;

        public DefKey(string name, string catalogName, string schemaName, string tableName, string colName, string pkColName)
        {
            _name = name;
            _catalogName = catalogName;
            _schemeName = schemaName;
            _tableName = tableName;
            _columnName = colName;
            _PKColumnName = pkColName;
        }

        public string Name
        {
            get { return _name; }
        }

        public string PKColumnName
        {
            get { return _PKColumnName; }
        }

        #region IDefForeignKey Members


        public string FKSchema
        {
            get
            {
                return _schemeName;
            }
        }

        public string FKCatalog
        {
            get
            {
                return _catalogName;
            }
        }

        public string FKTable
        {
            get
            {
                return _tableName;
            }
        }

        public string FKColumnName
        {
            get
            {
                return _columnName;
            }
        }

        public IDataDictionary ExtProps
        {
            get { return null; }
        }

        #endregion
    }
}
