/*
 * Extends the schema-level entry with a table name and is the base of field entries. Its three
 * constructors, with a description dictionary, as a copy, or by names alone, pass the other names
 * upward and keep only the table name here.
 */
namespace ELRINEX.DataDictionary
{
    public class TableDataDictionaryEntery : SchemaDataDictionaryEntery
    {
        /// <summary>Имя таблицы</summary>
        private string m_table;

        public TableDataDictionaryEntery(string connectionName, string catalogName, string schemaName, string tableName,
                                         System.Collections.IDictionary source)
            : base(connectionName, catalogName, schemaName, source)
        {
            m_table = tableName;
        }

        public TableDataDictionaryEntery(TableDataDictionaryEntery source)
            : base(source)
        {
            // A null source leaves the table name null, matching the copy constructors further up
            // the chain.
            m_table = source != null ? source.TableName : null;
        }

        public TableDataDictionaryEntery(string strConnectionName, string strCatalogName, string strSchemaName,
                                         string strTableName)
            : base(strConnectionName, strCatalogName, strSchemaName)
        {
            m_table = strTableName;
        }

        #region Properties

        /// <summary>Имя таблицы</summary>
        public string TableName
        {
            get
            {
                return m_table;
            }
        }

        #endregion Properties
    }
}
