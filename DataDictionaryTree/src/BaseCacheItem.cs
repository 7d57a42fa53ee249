/*
 * Holds one node of the cached database tree. Each node has a name that remembers its first value,
 * a property dictionary, child items, optional query XML and key dictionaries, plus connection
 * settings copied from an IConnection. Assigning Connection copies those settings and, when the
 * connection is open, refills the catalog and schema name lists with delimiters removed. Those
 * lists drive FirstCatalogName, FirstSchemaName and the child ordering done by SortCatalogs.
 * Children are looked up by name without regard to case, and Clean and ResetProperties drop cached
 * children, lists and properties so the node can be refilled.
 */
using System;
using System.Collections.Generic;
using DD.GUI;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using CCDB;
using DataDictionaryTree.Database;
using DataDictionaryTree.Database.Commands;
using DataDictionaryTree.Database.Sync;
using CCPROJECTLib;


namespace DataDictionaryTree
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
	internal class BaseCacheItem
	{	
        #region Fields
        /// <summary>
        /// Connection state value that counts as open; the catalog and schema lists are filled only
        /// when the connection reports this state.
        /// </summary>
        private const int AdStateOpen = 1;
        /// <summary>
        /// Distinct schema and catalog names reported by the connection, with delimiters removed;
        /// FillSchemesList and FillCatalogsList fill them, and SortCatalogs uses them as the sort
        /// order.
        /// </summary>
        private List<String> _schemesList = new List<String>();
        private List<String> _catalogsList = new List<String>();
        private IConnection _connection;
        private CCPROJECTLib.ICCSFile _file;
        private List<BaseCacheItem> _childItems;
        private string _name;
        private string _originName;
        private Dictionary<String, String> _properties;
        private XmlNode _queriesXML;
        private Dictionary<String, IDefForeignKey> _foreignKeys;
        private Dictionary<String, IDefForeignKey> _primaryKeys;
        /// <summary>
        /// Copied from the connection each time Connection is assigned, so they hold the connection
        /// string and type as they were at that moment.
        /// </summary>
        public String oldConnectionString;
        public String oldConnectionType;
        public String Login;
        public String Password;
        public Boolean ShowViews;
        public Boolean ShowSystem;
        public Boolean ShowSystemViews;
        /// <summary>
        /// Raw catalog and schema values: Catalog and Schema return "undefined" in place of null or
        /// empty, while CatalogFilterValue and SchemaFilterValue return them unchanged.
        /// </summary>
        public String _catalog;
        public String _schema;
        #endregion
        public XmlNode QueriesXML
        {
            get { return _queriesXML; }
            set { _queriesXML = value; }
        }
        public String CatalogFilterValue
        {
            get
            {
                return _catalog;
            }
        }
        public String Catalog
        {
            get {
                if (!String.IsNullOrEmpty(_catalog)) {
                    return _catalog;
                } else {
                    return "undefined";
                }
            }
            set
            {
                _catalog = value;
           }
        }

        public String SchemaFilterValue
        {
            get
            {
                return _schema;
            }
        }
        
        public String Schema
        {
            get {
                if (!String.IsNullOrEmpty(_schema)) {
                    return _schema;
                } else {
                    return "undefined";
                }
            }
            set {
                _schema = value;
            }
        }
        public String QueriesStr
        {
            get {
                if (_queriesXML != null) {
                    return _queriesXML.OuterXml;
                } else {
                    return null;
                }
            }
            // With XmlResolver set to null, LoadXml fetches no external resources; the stored node
            // is the parsed document's first child, and null or empty text clears the stored XML
            // instead.
            set {
                if (!String.IsNullOrEmpty(value))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(value);
                    _queriesXML = doc.FirstChild;
                }
                else {
                    this._queriesXML = null;
                }
            }
        }
		public List<BaseCacheItem> ChildItems
		{
			get {return _childItems;}
			set {_childItems = value;}
		}
        /// <summary>
        /// Lower-cases both names and returns the first match or null; ChildItems must be non-null,
        /// since it is enumerated directly.
        /// </summary>
        public BaseCacheItem GetChildItem(String itemName)
        {
            itemName = itemName.ToLower();           
            foreach (BaseCacheItem item in ChildItems) {
                if (item.Name.ToLower() == itemName) {
                    return item;
                }
            }
            return null;
        }
        
        public Boolean ContainsKey(String itemName) {
            if (this.GetChildItem(itemName) == null) {
                return false;
            } else {
                return true;
            }
        }
		public string Name
		{
			get {return _name;}
			// Only the first non-empty assignment reaches _originName, because later calls find it
			// already set, so OriginName keeps that first name through renames.
			set{
                if (String.IsNullOrEmpty(_originName)) {
                    _originName = value;
                }
                _name = value;
            }
		}
		public Dictionary<String, String> Properties
		{
			get {return	_properties;}
			set {_properties = value;}
		}
        /// <summary>
        /// Creates the dictionary on first use and overwrites an existing key, so repeated calls
        /// with one name keep the last value.
        /// </summary>
        public void SetProperty(String propertyName, String propertyValue) {
            if (this.Properties == null)
            {
                this.Properties = new Dictionary<string,string>();
            }
            if (this.Properties.ContainsKey(propertyName))
            {
                this.Properties[propertyName] = propertyValue;
            }
            else
            {
                this.Properties.Add(propertyName, propertyValue);
            }
        }
		public IConnection Connection
		{
			get {return _connection;}
			// The setter dereferences the new value, so it must not be null. It copies the
			// connection's view and system flags, credentials, catalog and schema, then rebuilds
			// both name lists, which stay empty unless the connection is open.
			set {
				_connection = value; 
				this.oldConnectionString = _connection.ConnectionString;
				this.oldConnectionType = ID.GetConnectionType((int)_connection.ConnectionType);
				this.ShowViews = _connection.IsVeiw!= 0;
				this.ShowSystem = _connection.IsSystem != 0;
				this.ShowSystemViews = _connection.IsSystemView != 0;
                this.Login = _connection.UserID;
                this.Password = _connection.Password;
                this.Catalog = _connection.Catalog;
                this.Schema = _connection.Schema;
                    
                this.FillCatalogsList();
                this.FillSchemesList(); 
            }
		}
        
        /// <summary>
        /// Collects schema names in the connection's order, removing delimiters and skipping
        /// duplicates; with delimiters "[" and "]", both "[dbo]" and "dbo" give a single entry
        /// "dbo".
        /// </summary>
        private void FillSchemesList()
        {
            this._schemesList.Clear();
            if (this._connection != null && this._connection.State == AdStateOpen) {
                for (int i = 0; i < this._connection.Schemas.Count; i++) {
                    String curStr = this._connection.Schemas[i].Name;
                    curStr = Undelimiter(curStr, this._connection.FieldLeftDelimiter, this.Connection.FieldRightDelimiter); 
                    if (!this._schemesList.Contains(curStr)) {
                        this._schemesList.Add(curStr);
                    }
                }
            }
        }


        /// <summary>
        /// Same steps as FillSchemesList, applied to the connection's catalog names.
        /// </summary>
        private void FillCatalogsList()
        {
            this._catalogsList.Clear();
            if (this._connection != null && this._connection.State == AdStateOpen) {
                for (int i = 0; i < this._connection.Catalogs.Count; i++) {
                    String curStr = this._connection.Catalogs[i].Name;
                    curStr = Undelimiter(curStr, this._connection.FieldLeftDelimiter, this._connection.FieldRightDelimiter); 
                    if (!this._catalogsList.Contains(curStr)) {
                        this._catalogsList.Add(curStr);
                    }
                }
            }
        }

        /// <summary>
        /// The first listed schema, or Schema (possibly "undefined") when the list is empty, as it
        /// is for a connection that was not open.
        /// </summary>
        public String FirstSchemaName
        {
            get
            {
                if (SchemasCount != 0)
                {
                    return this._schemesList[0];
                }
                return this.Schema;
            }
        }
        public String FirstCatalogName
        {
            get
            {
                if (CatalogsCount != 0)
                {
                    return this._catalogsList[0];
                }
                return this.Catalog;
            }
        }

        public Int32 SchemasCount
        {
            get
            {
                return this._schemesList.Count;
            }
        }
        public Int32 CatalogsCount
        {
            get
            {
                return this._catalogsList.Count;
            }
        }
        public void Clean()
        {
            this.Clean(true);
        }
		/// <summary>
		/// Children are always cleared; closing the connection and clearing the catalog and schema
		/// lists happen only when closeCon is true, so Clean(false) keeps both for a refill.
		/// </summary>
		public void Clean(Boolean closeCon)
		{
            if (this._connection != null)
            {
                if (closeCon)
                {
                    this._connection.Close();
                }
            }
			if (_childItems != null)
			{
				_childItems.Clear();
			}
            if (closeCon)
            {
                this._schemesList.Clear();
                this._catalogsList.Clear();
            }
		}
        public Dictionary<String, IDefForeignKey> ForeignKeys
        {
            get { return _foreignKeys; }
            set { _foreignKeys = value; }
        }
        public Dictionary<String, IDefForeignKey> PrimaryKeys
        {
            get { return _primaryKeys; }
            set { _primaryKeys = value; }
        }

		public String OriginName
		{
			get {return _originName;}
		}
        public CCPROJECTLib.ICCSFile CCSFile {
            get {
                return _file;
            }
            set {
                _file = value;
            }
        }

        /// <summary>
        /// Removes the first child matching itemName case-insensitively; an unknown name changes
        /// nothing.
        /// </summary>
        public void RemoveChildItem(String itemName)
        {
            BaseCacheItem bc = GetChildItem(itemName);
            if (bc != null)
            {
                _childItems.Remove(bc);
            }
        }

        /// <summary>
        /// True only when the "ddiscustom" property holds "true" in any letter case; a missing,
        /// empty or other value gives false, and Properties must be non-null.
        /// </summary>
        public static Boolean IsCustom(BaseCacheItem item)
        {
            if (!item.Properties.ContainsKey("ddiscustom") || String.IsNullOrEmpty(item.Properties["ddiscustom"]) || item.Properties["ddiscustom"].ToLower() != Boolean.TrueString.ToLower())
            {
                return false;
            }
            return true;
        }
 
        /// <summary>
        /// Removing before adding keeps a single entry for the item; an item not yet in the list is
        /// simply appended.
        /// </summary>
        public void MoveChildItemEnd(BaseCacheItem item)
        {
            _childItems.Remove(item);
            _childItems.Add(item);
        }
        /// <summary>
        /// Same as MoveChildItemEnd but inserts at index 0, which SortChildItems relies on.
        /// </summary>
        private void MoveChildItemStart(BaseCacheItem item)
        {
            _childItems.Remove(item);
            _childItems.Insert(0, item);
        }
        public override string ToString()         {
            return Name;
        }
        /// <summary>
        /// Orders this item's children by the catalog list, then each child's children by this
        /// item's schema list; the loop returns at the first child whose ChildItems is null, so
        /// children after it are not sorted.
        /// </summary>
        public void SortCatalogs()
        {
            this.SortChildItems(this._catalogsList);

            if (this._childItems == null)
            {
                return;
            }

            foreach (BaseCacheItem item in this._childItems)
            {
                if (item.ChildItems == null)
                {
                    return;
                }
                item.SortChildItems(this._schemesList);
            }
        }
        /// <summary>
        /// Reverses a copy of the order list and moves each matching child to the front, so matched
        /// children end up in list order ahead of unmatched ones. Example: children [c, a, b, x]
        /// and list [a, b, c]; moving c, then b, then a gives [a, b, c, x]. Fewer than two names or
        /// two children returns at once.
        /// </summary>
        private void SortChildItems(List<String> sortCollectionIn)
        {
            if (sortCollectionIn == null || sortCollectionIn.Count < 2 || this._childItems == null || this._childItems.Count < 2)
            {
                return;
            }
            List<String> sortCollection = new List<String>(sortCollectionIn);
            sortCollection.Reverse();

            foreach (String curSortItem in sortCollection) {
                BaseCacheItem item = this.GetChildItem(curSortItem);
                if (item != null) {
                    this.MoveChildItemStart(item);
                }
            }
        }

        /// <summary>
        /// Drops both key dictionaries and every property except "ddtabletype", which is copied
        /// out, cleared and put back; when nothing remains, Properties becomes null.
        /// </summary>
        public void ResetProperties()
        {
            this._primaryKeys = null;
            this._foreignKeys = null;

            if (this.Properties != null)
            {
                String[] holded = { "ddtabletype" };
                List<KeyValuePair<String, String>> holdedPair = new List<KeyValuePair<string, string>>(holded.Length);
                foreach (String holdedItem in holded) 
                {
                    if (this.Properties.ContainsKey(holdedItem))
                    {
                        holdedPair.Add(new KeyValuePair<string, string>(holdedItem, this.Properties[holdedItem]));
                    }
                }
                this.Properties.Clear();
                foreach(KeyValuePair<String, String> holdedPairItem in holdedPair) {
                    this.Properties.Add(holdedPairItem.Key, holdedPairItem.Value);
                }
                if (this._properties.Count == 0) {
                    this._properties = null;
                }
            }
        }
        /// <summary>
        /// Strips one leading and one trailing delimiter only when both are present: "[Orders]"
        /// with "[" and "]" gives "Orders". "[Orders", or empty delimiters, return the keyword
        /// unchanged.
        /// </summary>
        public String Undelimiter(String keyword, String leftDelimiter, String rightDelimiter) {
            if (String.IsNullOrEmpty(keyword))
            {
                return keyword;
            }
            if (String.IsNullOrEmpty(leftDelimiter) || String.IsNullOrEmpty(rightDelimiter))
            {
                return keyword;
            }
            if (keyword.StartsWith(leftDelimiter) && keyword.EndsWith(rightDelimiter)) {
                return keyword.Substring(leftDelimiter.Length, keyword.Length - leftDelimiter.Length - rightDelimiter.Length);
            } else {
                return keyword;
            }
        }
   
	}
}
