/*
 * Extends the catalog-level data dictionary entry with a schema name, and table and field entries
 * build on it. Each constructor passes connection and catalog to the base and stores the schema
 * name, which is only read afterwards.
 */
namespace ELRINEX.DataDictionary
{
    public class SchemaDataDictionaryEntery : CatalogDataDictionaryEntery
    {
        /// <summary>Имя схемы</summary>
        private string m_schema;

        public SchemaDataDictionaryEntery(string ConnectionName, string CatalogName, string SchemaName,
                                          System.Collections.IDictionary source)
            : base(ConnectionName, CatalogName, source)
        {
            m_schema = SchemaName;
        }

        public SchemaDataDictionaryEntery(SchemaDataDictionaryEntery source)
            : base(source)
        {
            // A null source gives a null schema name instead of a dereference, though the base
            // still receives the null source.
            m_schema = source != null ? source.SchemaName : null;
        }

        public SchemaDataDictionaryEntery(string strConnectionName, string strCatalogName, string strSchemaName)
            : base(strConnectionName, strCatalogName)
        {
            m_schema = strSchemaName;
        }

        #region Properties

        /// <summary>Имя схемы</summary>
        public string SchemaName
        {
            get
            {
                return m_schema;
            }
        }

        #endregion Properties
    }
}
