/*
 * Dictionary entries built on Hashtable, in three levels. The abstract base adds only
 * constructors, the connection entry adds a read-only connection name, and the catalog entry adds
 * a read-only catalog name as well. Constructors that take an IDictionary copy its key/value pairs
 * into the new table through Hashtable(IDictionary). The copy constructors also carry the name
 * fields across.
 */
using System.Collections;

namespace ELRINEX.DataDictionary
{
    #region Class DataDictionaryEntery

    public abstract class DataDictionaryEntery : Hashtable
    {	
        #region Constructors

        public DataDictionaryEntery(){}
        public DataDictionaryEntery(IDictionary source) : base(source){}
        #endregion
    }

    #endregion


    public class ConnectionDataDictionaryEntery : DataDictionaryEntery
    {
        #region Fields

        private string m_connectionName;

        #endregion

        #region Constructors
		
        public ConnectionDataDictionaryEntery(string connectionName)
        {
            this.m_connectionName = connectionName;
        }

        public ConnectionDataDictionaryEntery(string connectionName, IDictionary source) : base(source)
        {
            this.m_connectionName = connectionName;
        }

        /// <summary>
        /// Hashtable's copy constructor throws ArgumentNullException on a null source, before
        /// source.ConnectionName is read.
        /// </summary>
        public ConnectionDataDictionaryEntery(ConnectionDataDictionaryEntery source) : base(source)
        {
            this.m_connectionName = source.ConnectionName;
        }

        #endregion
        #region Methods


        public string ConnectionName { get { return this.m_connectionName; } }

        #endregion
    }

    public class CatalogDataDictionaryEntery : ConnectionDataDictionaryEntery
    {
        #region Fields
        private string m_catalog;

        #endregion

        #region Constructors


        /// <summary>
        /// Passes the connection name and source up the chain, then stores the catalog name; the
        /// base never sees the catalog.
        /// </summary>
        public CatalogDataDictionaryEntery(string connectionName, string catalogName, IDictionary source) : base(connectionName, source) { this.m_catalog = catalogName; }

        public CatalogDataDictionaryEntery(CatalogDataDictionaryEntery source) : base(source) 
        { this.m_catalog = source.Catalog; }

        public CatalogDataDictionaryEntery(string strConnectionName, string strCatalogName) : base(strConnectionName) { this.m_catalog = strCatalogName; }

        #endregion

        #region Methods

        public string Catalog { get { return this.m_catalog; } }

        #endregion
    }

}
