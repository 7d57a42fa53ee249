/*
 * Mirrors the data dictionary object model into a tree of cache items and answers the control's
 * lookups from that tree. LoadCacheRecursive walks OMWrapper child names and properties from the
 * current base down through catalog, schema, table and column levels. Visitor classes then walk
 * the same tree to list tables, queries, loaded foreign keys and opened tables. Entries are
 * addressed by string paths of catalog, schema, table and optional column, with "undefined"
 * filling missing parts; queries live under the "undefined"/"undefined" path. File locations come
 * from the project's Connections collection, and the source control adapter decides whether a file
 * may be saved.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCDB;
using DD.GUI;
using DataDictionaryTree.Database;
using ForeignKey = DD.GUI.ForeignKeyInfo;
using CCPROJECTLib;
using System.Xml;

namespace DataDictionaryTree.DDTreeControl {
    public partial class DDTreeControl : UserControl, _DDTreeControl {

        /// <summary>
        /// Maps a parameter type to a display type name. Date, Time and DateTime all become "Date",
        /// and any type not listed falls back to "Text", so the result is never null.
        /// </summary>
        private static string GetType(CCDB.CCParameterTypes ccType) {
            switch (ccType)
            {
                case CCParameterTypes.CCText:
                    return "Text";
                case CCParameterTypes.CCInteger:
                    return "Integer";
                case CCParameterTypes.CCFloat:
                    return "Float";
                case CCParameterTypes.CCSingle:
                    return "Single";
                case CCParameterTypes.CCDate:
                case CCParameterTypes.CCTime:
                case CCParameterTypes.CCDateTime:
                    return "Date";
                case CCParameterTypes.CCBoolean:
                    return "Boolean";
                case CCParameterTypes.CCMemo:
                    return "Memo";
                default:
                    return "Text";
            }
        }

        #region Cache Interface

        /// <summary>
        /// Reacts only when the changed option's name is "theme", compared case-insensitively;
        /// every other option change is ignored. The style file path is rebuilt from the current
        /// working directory each time and handed to OMWrapper.UpdateView.
        /// </summary>
        private void _options_Changed(string bstrSubFolder, string bstrName, string pOldVal, string pNewVal) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._options_Changed(string, string, string, string)");
            if (bstrName.ToLower() == "theme") {
                _themeStylePath = System.Environment.CurrentDirectory + @"\Office2007.dll";
                OMWrapper.UpdateView(_themeStylePath);

            }
        }

        /// <summary>
        /// Returns null rather than an empty list when there is no current base, so callers must
        /// check for null before iterating.
        /// </summary>
        private List<ForeignKey> GetOpenedFKInfo() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetOpenedFKInfo()");
            BaseCacheConnection currentConnection = GetCurrentBase();

            if (currentConnection == null)
            {
                return null;
            }
            var visitor = new BaseCacheVisitorGetLoadedForeignKeys();
            currentConnection.Accept(visitor);
            return visitor.ForeignKeys;
        }

        /// <summary>
        /// Returns a list of two strings, the referenced table and then the referenced column, for
        /// the first foreign key whose key equals the lower-cased field name. An empty or null
        /// field name matches the first foreign key in the table's dictionary. An empty list comes
        /// back when the table is not cached, has no foreign keys or nothing matches.
        /// </summary>
        private List<string> GetFKInfo(List<string> tableAccessPath, string fieldName, bool allItems) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetFKInfo(List<string>, string, bool)");
            var FKInfo = new List<string>();
            BaseCacheItem cacheTable = GetItem(tableAccessPath);
            if (cacheTable == null || cacheTable.ForeignKeys == null)
            {
                return FKInfo;
            }
            foreach (var pair in cacheTable.ForeignKeys) {
                // Keys are compared against the lower-cased field name, so this only matches when
                // the dictionary keys are stored in lower case.
                if ((string.IsNullOrEmpty(fieldName) || pair.Key == fieldName.ToLower()))
                {
                    FKInfo.Add(pair.Value.FKTable);
                    FKInfo.Add(pair.Value.FKColumnName);
                    return FKInfo;
                }
            }
            return FKInfo;
        }

        /// <summary>
        /// A table path must hold exactly three parts, catalog, schema and table; a column path or
        /// a partial path returns false before the cache is searched.
        /// </summary>
        private bool CheckIfTableOpened(List<string> accessPath) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.CheckIfTableOpened(List<string>)");
            if (accessPath == null || accessPath.Count != 3)
                return false;
            var path = accessPath.ToArray();
            var visitorGetElement = new BaseCacheVisitorGetElement(path);
            BaseCacheConnection currentConnection = GetCurrentBase();
            if (currentConnection == null)
                return false;
            currentConnection.Accept(visitorGetElement);
            // The table counts as opened only when it is in the cache and its children have been
            // loaded, not merely when an entry exists.
            return visitorGetElement.Element != null && visitorGetElement.Element.ChildrenLoaded;
        }

        /// <summary>
        /// Reads the unsaved-changes flag from the connection attached to the first root node of
        /// the tree. An empty tree, a root without a cache item, or a connection without a file all
        /// give false.
        /// </summary>
        private bool GetState() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetState()");
            bool dirty = false;
            if (treeView != null && treeView.Nodes.Count > 0 && treeView.Nodes[0].Tag != null && treeView.Nodes[0].Tag is Database.BaseCacheItem) {
                var connection = ((Database.BaseCacheItem)treeView.Nodes[0].Tag).DDConnection;
                if (connection != null && connection.DDFile != null)
                    dirty = connection.DDFile.Dirty;
            }
            return dirty;
        }

        
        /// <summary>
        /// A rename leaves WasRenamed set; the next call only clears that flag and skips the
        /// reload, so one full reload is suppressed per rename.
        /// </summary>
        private void LoadCacheFromCOM() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.LoadCacheFromCOM()");
            if (_baseChache.WasRenamed) {
                _baseChache.WasRenamed = false;
                return;
            }
            LoadCacheRecursive(_baseChache.CurrentBase, new List<string>(), null);
            _baseChache.WasRenamed = false;
        }

        /// <summary>
        /// This overload also collects the paths of query tables into queryPaths while loading, and
        /// leaves the rename flag untouched.
        /// </summary>
        private void LoadCacheFromCOM(List<List<string>> queryPaths) {
            LoadCacheRecursive(_baseChache.CurrentBase, new List<string>(), queryPaths);
        }

        /// <summary>
        /// Builds the cache below cacheItem by asking OMWrapper for the children at accessPath and
        /// recursing into each child. Depth follows the path length: one part is a catalog, two a
        /// schema, three a table, four a column. A call with a four-part path still asks for
        /// children, but any five-part child path returns at the depth check, which ends the
        /// recursion.
        /// </summary>
        private void LoadCacheRecursive(BaseCacheItem cacheItem, List<string> accessPath, List<List<string>> queryPaths) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.LoadCacheRecursive(BaseCacheItem, List<string>, List<List<string>>)");
            if (accessPath.Count > 4)
                return;
            // A null name list means the wrapper has no entry at this path, so the item keeps
            // whatever children it already had.
            var childrenNameList = OMWrapper.GetChildNames(accessPath);
            if (childrenNameList == null)
                return;
            // The child list is only created when there is at least one child, so leaf items keep
            // a null ChildItems.
            if (cacheItem.ChildItems == null && childrenNameList.Count != 0) {
                cacheItem.ChildItems = new List<BaseCacheItem>();
            }

            foreach (string name in childrenNameList) {
                var newItem = new BaseCacheItem();
                var childAccessPath = COblectModelWrapper.AccessPath(accessPath, name);
                var childEntryProps = OMWrapper.GetEntryProperties(childAccessPath);
                newItem.Properties = new Dictionary<string, string>();
                // Properties with a null value are skipped, so a missing key and a null value look
                // the same to later ContainsKey checks.
                foreach (var pair in childEntryProps)
                {
                    if (pair.Value.FieldValue != null) {
                        newItem.Properties.Add(pair.Key, pair.Value.FieldValue.ToString());
                    }
                }  
                if (newItem.Properties.ContainsKey("ddoriginname"))
                    newItem.Name = newItem.Properties["ddoriginname"];
                newItem.Name = name;
                // Catalog and schema are copied onto table items only; catalogs, schemas and
                // columns keep their defaults.
                if (childAccessPath.Count == 3) {
                    newItem.Catalog = childAccessPath[0];
                    newItem.Schema = childAccessPath[1];
                    if (queryPaths != null) {
                        // Only when the caller passed a list does a table with ddtabletype "Query"
                        // have a copy of its path recorded; the copy keeps later changes to
                        // childAccessPath from altering the stored path.
                        if (newItem.Properties.ContainsKey("ddtabletype") && newItem.Properties["ddtabletype"] == "Query") {
                            queryPaths.Add(new List<string>(childAccessPath));
                        }
                    }
                }
                LoadCacheRecursive(newItem, COblectModelWrapper.AccessPath(accessPath, name), queryPaths);
                var toRemove = false;
                BaseCacheItem cacheItem1 = null;
                // An existing child with the same catalog, schema and name is replaced by the
                // freshly loaded one, so reloading does not create duplicates.
                foreach (BaseCacheItem item in cacheItem.ChildItems)
                {
                    toRemove = item.Catalog.Equals(newItem.Catalog) && item.Schema.Equals(newItem.Schema) && item.Name.Equals(newItem.Name);
                    if (toRemove) {
                        cacheItem1 = item;
                        break;
                    }
                }
                if (toRemove) {
                    cacheItem.ChildItems.Remove(cacheItem1);
                }
                cacheItem.ChildItems.Add(newItem);
                // Column items also update the primary key dictionary on their parent table. A
                // column whose ddprimarykey value reads "true" in any letter case is added, and
                // one that no longer has it is removed.
                if (childAccessPath.Count == 4)
                { // column
                    if (cacheItem.PrimaryKeys == null)
                        cacheItem.PrimaryKeys = new Dictionary<string, IDefForeignKey>();
                    var isPK = newItem.Properties.ContainsKey("ddprimarykey") && newItem.Properties["ddprimarykey"].ToLower() == "true";
                    if (isPK) {
                        if (!cacheItem.PrimaryKeys.ContainsKey(name))
                            cacheItem.PrimaryKeys.Add(name.ToLower(), new DefKey(name, childAccessPath[0], childAccessPath[1], cacheItem.Name, name, name));
                    } else {
                        if (cacheItem.PrimaryKeys.ContainsKey(name))
                            cacheItem.PrimaryKeys.Remove(name);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Yields an empty string instead of null when no base or no file is attached.
        /// </summary>
        private string GetFileName() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetFileName()");
            if (_baseChache.CurrentBase != null && _baseChache.CurrentBase.CCSFile != null)
                return _baseChache.CurrentBase.CCSFile.Path;
            else
                return "";
        }

        /// <summary>
        /// Returns the existing catalog child with this name, or creates and appends one, so
        /// repeated calls with the same name give the same item.
        /// </summary>
        private BaseCacheItem AddNewCatalog(BaseCacheItem baseItem, string catalogName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddNewCatalog(BaseCacheItem, string)");
            if (baseItem.ChildItems == null)
                baseItem.ChildItems = new List<BaseCacheItem>();
            var catalogItem = baseItem.GetChildItem(catalogName);
            if (catalogItem == null)
            {
                var newCatalogItem = new BaseCacheItem();
                newCatalogItem.Name = catalogName;
                baseItem.ChildItems.Add(newCatalogItem);
                catalogItem = newCatalogItem;
            }
            return catalogItem;
        }

        /// <summary>
        /// Same get-or-create rule as AddNewCatalog, one level lower, for a schema under the given
        /// parent.
        /// </summary>
        private BaseCacheItem AddNewScheme(string schemaName, BaseCacheItem parentItem) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddNewScheme(string, BaseCacheItem)");
            if (parentItem.ChildItems == null)
                parentItem.ChildItems = new List<BaseCacheItem>();
            var schemaItem = parentItem.GetChildItem(schemaName);
            if (schemaItem == null)
            {
                var newSchemaItem = new BaseCacheItem();
                newSchemaItem.Name = schemaName;
                parentItem.ChildItems.Add(newSchemaItem);
                schemaItem = newSchemaItem;
            }
            return schemaItem;
        }

        /// <summary>
        /// Builds a three-part path of catalog, schema and table, using "undefined" where a part is
        /// empty. Without a schema, the connection's Tables indexer finds the table by name and
        /// both catalog and schema come from it. With a schema, every same-named table is scanned
        /// and the catalog of the last one in that schema wins; if none matches, the catalog stays
        /// "undefined", giving for example undefined/dbo/Orders.
        /// </summary>
        private List<string> GetTableFullPath(string tableName, string schemaName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetTableFullPath(string, string)");
            var tablePath = new List<string>();
            IConnection connection = _baseChache.CurrentBase.Connection;
            string catalogName = "undefined";
            if (string.IsNullOrEmpty(schemaName))
            {
                var table = (IDefTable)connection.Tables[tableName];
                catalogName = string.IsNullOrEmpty(table.Catalog) ? "undefined" : table.Catalog;
                schemaName = string.IsNullOrEmpty(table.Schema) ? "undefined" : table.Schema;
            }
            else
            {
                var schemaTableList = GetTablesList(connection.Tables, tableName);
                foreach (var table in schemaTableList)
                {
                    if (table.Schema == schemaName) {
                        catalogName = string.IsNullOrEmpty(table.Catalog) ? "undefined" : table.Catalog;
                    }
                }
            }
            tablePath.Add(catalogName);
            tablePath.Add(schemaName);
            tablePath.Add(tableName);

            return tablePath;
        }

        /// <summary>
        /// Decides whether a table type string is shown in the tree. Plain tables and any unknown
        /// type are always visible; queries depend on ID.IsQueryEnabled and system tables, system
        /// views and views on the current base's settings.
        /// </summary>
        private bool TypeIsVisible(string typeName)
        {
            switch (typeName)
            {
                case "TABLE":
                    return true;
                case "Query":
                    return ID.IsQueryEnabled;
                case "SYSTEM":
                    return _baseChache.CurrentBase.ShowSystem;
                case "SYSTEM VIEW":
                    return  _baseChache.CurrentBase.ShowSystemViews;
                case "VIEW":
                    return _baseChache.CurrentBase.ShowViews;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Gathers table descriptions by running a table-list visitor over the current base's cache
        /// tree.
        /// </summary>
        private List<TableInfo> GetAllTables(bool filter) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetAllTables(bool)");
            var baseItem = GetCurrentBase();
            var visitor = new BaseCacheVisitorGetTablesList();
            baseItem.Accept(visitor);
            return visitor.TablesInfoList;
        }

        private void AfterApplyingDD() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AfterApplyingDD()");
            // Drops every removed item marked custom from the wrapper's removal list. After
            // RemoveAt the index steps back by one so the element that slid into slot i is checked
            // next rather than skipped.
            for (int i = 0; i < OMWrapper.DataDictionaryBase.RemovedItems.Count; i++) {
                RemovedItem removed = OMWrapper.DataDictionaryBase.RemovedItems[i];
                if (removed.IsCustom == true) {
                    OMWrapper.DataDictionaryBase.RemovedItems.RemoveAt(i);
                    if (i > -1)
                        i--;
                }
            }

            // Primary and foreign key data is refreshed only after the custom removals are gone.
            UpdateKeys();
        }


        /// <summary>
        /// Always allows closing. Unless the wrapper reports an empty tab, pending queries are
        /// saved first, and the control is marked inactive, which makes ShowConnectionProperties do
        /// nothing afterwards.
        /// </summary>
        private bool CanCloseDD() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.CanCloseDD()");
            if (OMWrapper.EmptyTab)
                return true;
            OMWrapper.SaveQueries();
            _isActive = false;
            return true;
        }

        private void ShowConnectionProperties(string baseName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ShowConnectionProperties(string)");
            if (!_isActive)
                return;
            // The project collection is indexed from 1 to Count, and the properties window is
            // shown for each connection whose name matches exactly.
            var con = _currentProject.get_Collection("Connections");
            for (var i = 1; i <= con.Count; i++)
            {
                var cur = (ICCBase)con[i];
                if (cur.Name != baseName) continue;
                _currentProject.Application.PropertiesWindow.ShowProperties(PropertyObject.ccPropertyObject_Object, cur, false);
            }
        }

        private object GetProjectObject() {
            return _currentProject;
        }

        /// <summary>
        /// Saves the data dictionary before the project is generated so generation sees the current
        /// state.
        /// </summary>
        private void _currentProjectClass_ProjectGenerating(object pObject)
        {
            Save(false);
        }

        /// <summary>
        /// Entering and leaving the tree both clear the remembered source node, so a node picked up
        /// earlier does not carry over across the control boundary.
        /// </summary>
        private void treeView_MouseLeave(object sender, EventArgs e) {
            _sourceNode = null;
        }

        private void treeView_MouseEnter(object sender, EventArgs e) {
            _sourceNode = null;
        }

        /// <summary>
        /// Returns all tables whose name equals tableName ignoring case; several can come back when
        /// the same name exists in different schemas or catalogs.
        /// </summary>
        private List<IDefTable> GetTablesList(IDefTables tables, string tableName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetTablesList(IDefTables, string)");
            tableName = tableName.ToLower();
            var tablesList = new List<IDefTable>();
            for (var i = 0; i < tables.Count; i++) {
                var table = (IDefTable)tables[i];
                if (table.Name.ToLower() == tableName)
                    tablesList.Add(table);
            }
            return tablesList;
        }

        /// <summary>
        /// Need to use this variant instead of indexer by key or name because table with catalog
        /// or schema and without are considered different tables.
        /// </summary>
        private IDefTable GetTable(IDefTables tables, List<string> tablePath) {
            // A path with fewer than three parts has no table name, so null is returned without
            // scanning.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetTable(IDefTables, List<string>)");
            if (tablePath.Count < 3)
                return null;
            for (var i = 0; i < tables.Count; i++) {
                var table = (IDefTable)tables[i];
                // All three parts are compared case-insensitively, and the first table matching
                // name, schema and catalog is returned.
                if (table.Name.ToLower() == tablePath[2].ToLower() && table.Schema.ToLower() == tablePath[1].ToLower()
                    && table.Catalog.ToLower() == tablePath[0].ToLower()) {
                    return table;
                }
            }
            return null;
        }

        /// <summary>
        /// Saves only when the file is editable without forcing a checkout; a read-only file that
        /// is not checked out is left unsaved without any error.
        /// </summary>
        private void SaveCCSFile(ICCSFile file) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SaveCCSFile(ICCSFile)");
            if ((file == null) || !IsFileEditable(file, false)) return;
            file.Save();
        }

        /// <summary>
        /// Looks up a project connection by exact, case-sensitive name in the 1-based Connections
        /// collection. A null name, no project or no collection all give null.
        /// </summary>
        private ICCBase GetCCBase(string connectionName)
        {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetCCBase(string)");
            if (connectionName == null)
                return null;
            if (_currentProject == null)
                return null;
            var collection = _currentProject.get_Collection("Connections");
            if (collection == null) return null;
            for (var i = 1; i <= collection.Count; i++)
            {
                if (connectionName.Equals(((ICCBase)collection[i]).Name))
                {
                    return (ICCBase)collection[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Only the last used connection can supply its stored XML path; any other name, a null
        /// name or a missing cache yields null, which sends GetDDFilePath to its fallbacks.
        /// </summary>
        private string GetXmlPath(string connectionName)
        {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetXmlPath(string)");
            if (connectionName == null)
                return null;
            if (_baseChache == null)
                return null;
            
            if (lastUsedConnection != null && connectionName.Equals(lastUsedConnection.Name))
            {
                return lastUsedConnection.XmlPath;
            }

            return null;
        }

        /// <summary>
        /// Builds the default file name from the connection name, for example "Sales" becomes
        /// "Sales_DataDictionary.xml".
        /// </summary>
        private string GetNewXmlPath(string connectionName) {
            return connectionName + "_DataDictionary.xml";
        }

        /// <summary>
        /// Resolves the data dictionary file in three steps: the last used connection's XML path,
        /// then the project connection's ddXMLPath property, then the default name. The result is
        /// therefore never empty for a non-null connection name.
        /// </summary>
        private string GetDDFilePath(string connectionName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetDDFilePath(string)");
            var DDFilePath = GetXmlPath(connectionName);
            if (string.IsNullOrEmpty(DDFilePath))
            {
                var ccBase = GetCCBase(connectionName);
                if (ccBase != null)
                {
                    DDFilePath = ccBase.getProperty("ddXMLPath");
                }
                if (string.IsNullOrEmpty(DDFilePath))
                {
                    DDFilePath = GetNewXmlPath(connectionName);
                }
            }
            return DDFilePath;
        }

        private void OpenConnectionCheck(IConnection connection)
        {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.OpenConnectionCheck(IConnection)");
            // Opens the connection whenever its State is anything other than 1; a null connection
            // is ignored.
            if (connection != null && connection.State != 1)
            {
                connection.Open();
            }
        }

        /// <summary>
        /// Reports whether the file may be written. A null file or a project without a source
        /// control adapter counts as editable. A read-only file that is not checked out is refused
        /// unless force is set, in which case a checkout is tried and the state read again; the
        /// file is refused only if it is still read-only and not checked out.
        /// </summary>
        public bool IsFileEditable(ICCSFile file, bool force)
        {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.IsFileEditable(ICCSFile, bool)");
            if (file != null)
            {
                var adapter = _currentProject.SCAdapter;
                if (adapter != null)
                {
                    var readOnly = false;
                    var checkedOut = false;
                    adapter.GetObjectState(file, ref readOnly, ref checkedOut);
                    if (readOnly && !checkedOut)
                        if (!force)
                            return false;
                        else
                        {
                            var outVar = (object)false;
                            var fileobj = (object)file;
                            adapter.ExecCommand("checkout", ref fileobj, ref outVar);
                            // recheck state if command didn't work
                            adapter.GetObjectState(file, ref readOnly, ref checkedOut);
                            // OK, if we still can't make file editable, so we gonna decline.
                            if (readOnly && !checkedOut)
                                return false;
                        }
                }
                return true;
            }
            return true;
        }

        private void DDTreeControl_Resize(object sender, EventArgs e) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.DDTreeControl_Resize(object, EventArgs)");
            // Exceptions raised by ResizeTree subscribers are swallowed so a failing handler
            // cannot break the control's resize.
            try {
                if (ResizeTree != null)
                    ResizeTree();
            } catch (Exception) { }
        }

        private void resetDataDictionaryToolStripMenuItem_Click(object sender, EventArgs e) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.resetDataDictionaryToolStripMenuItem_Click(object, EventArgs)");
            if (treeView.SelectedNode != null) {
                // The selected node is a field, so its path is the parent table's path plus the
                // node's own name.
                var path = GetAccessPath(treeView.SelectedNode.Parent);
                path.Add(treeView.SelectedNode.Name);

                OMWrapper.ResetField(path);
                OMWrapper.SetDDChanges();
            }
        }

        private void resetDataDictionaryToolStripMenuItem1_Click(object sender, EventArgs e) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.resetDataDictionaryToolStripMenuItem1_Click(object, EventArgs)");
            if (treeView.SelectedNode != null) {
                // The selected node is the table itself, so its path is used as is to reset the
                // whole table.
                var path = GetAccessPath(treeView.SelectedNode);
                OMWrapper.ResetTable(path);
                OMWrapper.SetDDChanges();
            }
        }

        #region Queries
        /// <summary>
        /// Accepts the XML only if it parses, has a root element whose lower-cased name equals
        /// XmlTagQuery, and carries a name attribute equal to queryName. The name comparison is
        /// case-sensitive, so "Q1" and "q1" do not match. Each failure is logged and gives false.
        /// </summary>
        private bool IsQueryXmlCorrect(string queryXml, string queryName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.IsQueryXmlCorrect(string, string)");
            var queryXmlDoc = new System.Xml.XmlDocument();
            try {
                queryXmlDoc.LoadXml(queryXml);
            } catch (System.Xml.XmlException) {
                DD.GUI.Logger.Log("It is not a valid XML. queryXml.");
                return false;
            }
            if (queryXmlDoc.DocumentElement == null) {
                DD.GUI.Logger.Log("XML is empty! queryXml");
                return false;
            }
            if (!XmlTagQuery.Equals(queryXmlDoc.DocumentElement.Name.ToLower())) {
                DD.GUI.Logger.Log("XML should contain query queryXml");
                return false;
            }
            if (queryXmlDoc.DocumentElement.Attributes[XmlAttributeName] == null) {
                DD.GUI.Logger.Log("Query should have a name queryXml");
                return false;
            }
            if (!queryName.Equals(queryXmlDoc.DocumentElement.Attributes[XmlAttributeName].Value)) {
                DD.GUI.Logger.Log("Query name and name specified in XML doesn't match. queryName");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Adds or replaces a custom query under the "undefined"/"undefined" path and writes the
        /// resulting dictionary XML back. Null arguments throw, while invalid XML, a missing
        /// wrapper, a name used by a table or a missing base all return silently.
        /// </summary>
        public void CreateQuery(string queryXml, string queryName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.CreateQuery(string, string)");
            if (queryXml == null || queryName == null) {
                throw new ArgumentNullException();
            }
            if (!IsQueryXmlCorrect(queryXml, queryName))
            {
                return;
            }
            if (OMWrapper == null) {
                DD.GUI.Logger.Log("OMWrapper not initialized");
                return;
            }
            // A name already used by a table blocks the query; a name used only by a query is
            // allowed and replaces it below.
            if (IsNameTaken(queryName, false, true)) {
                return;
            }
            BaseCacheConnection baseCache = GetCurrentBase();
            if (baseCache == null)
                return;
            string[] queryTablePathParts = new string[] { "undefined", "undefined" };
            string[] queryPathParts = new string[] { "undefined", "undefined", queryName };
            var queryTablePath = new List<string>(queryTablePathParts);
            var queryPath = new List<string>(queryPathParts);
            if (IsNameTaken(queryName, true, false)) {
                // An existing query with this name is closed in the dictionary view before its
                // entry is overwritten.
                if (OMWrapper.IsTableOpened(queryPath)) {
                    OMWrapper.CloseTableInDDView(queryPath);
                }
            }
            // The "undefined"/"undefined" container entry must exist before a query entry can be
            // added under it, so it is created on demand.
            if (OMWrapper.GetEntry(queryTablePath) == null) {
                GetStrNewEntry(queryTablePath);
            }
            var queryEntry = OMWrapper.GetEntry(queryPath);
            if (queryEntry == null) {
                queryEntry = OMWrapper.AddNewEntry(queryTablePath, queryName, false);
            }
            if(queryEntry != null) {
                // The query is flagged as custom by setting ddiscustom to "true", updating the
                // existing property or adding it.
                if (queryEntry.Properties.ContainsKey("ddiscustom")) {
                    var ddiscustom = queryEntry.Properties["ddiscustom"];
                    ddiscustom.value = bool.TrueString.ToLower();
                    queryEntry.Properties["ddiscustom"] = ddiscustom;
                } else {
                queryEntry.Properties.AddValue("ddiscustom", bool.TrueString.ToLower());
                }
                List<string> queryAccessPath = new List<string>(queryTablePath);
                queryAccessPath.Add(queryName);
                // The entry's ddtabletype is set to the queries node's image key, which is how the
                // tree marks it as a query.
                OMWrapper.ChangeProperty("ddtabletype", queryAccessPath, this.queriesNode.ImageKey);
                // The control's own NewEntryAdded handler is detached while the event fires, so
                // other listeners are notified but this control's handler does not run for this
                // addition, then it is attached again.
                OMWrapper.AddEntry -= OMWrapper_NewEntryAdded;
                OMWrapper.FireNewEntryWasAdded(queryTablePath, queryName); 
                OMWrapper.AddEntry += OMWrapper_NewEntryAdded;
                OMWrapper.SetNewQueryXml(queryAccessPath, queryXml, false);
                var xmlDoc = OMWrapper.GetXMLForBase(baseCache.Name);
                if (xmlDoc != null) {
                    var xml = xmlDoc.OuterXml;
                    // An editable dictionary file is saved directly and then flagged; otherwise
                    // the XML is only passed along as pending changes.
                    if (baseCache.DDFile != null && baseCache.DDFile.IsEditable) {
                        baseCache.Save(xml);
                        baseCache.SetDataDictionaryChanges();
                    }
                    else {
                        baseCache.SetDataDictionaryChanges(xml);
                    }
                    ReloadQueries();
                }
            }
        }
        [DispId(1610744189)]
        public string GetQueryXml(string queryName) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetQueryXml(string)");
            string xml = string.Empty;
            if (string.IsNullOrEmpty(queryName)) {
                return xml;
            }
            string[] queryTablePathParts = new string[] { "undefined", "undefined" };
            var queryTablePath = new List<string>(queryTablePathParts);
            var omWrapper = OMWrapper;
            if (omWrapper != null) {
                var queryEntry = omWrapper.GetEntry(queryTablePath);
                if (queryEntry != null && queryEntry.QueriesXml != null) {
                    string queryPath = string.Format("./Query[\"{0}\"=@name]", queryName);
                    var queryNode = queryEntry.QueriesXml.SelectSingleNode(queryPath);
                    if (queryNode != null) {
                        xml = queryNode.OuterXml;
                    }
                }
            }
            return xml;
        }
        #endregion

        private void _cmTableNode_Closing(object sender, ToolStripDropDownClosingEventArgs e) {

        }

        /// <summary>
        /// Resolves the tree through the clicked menu item's owning context menu and its source
        /// control, then writes the primary key flag for the selected node. A node tagged with a
        /// cache item is treated as a table: it is added first, then the flags are set on its path.
        /// Any other node is treated as a column, addressed by its parent's path plus its name.
        /// </summary>
        private void mnuIsPK_Click(object sender, EventArgs e) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.mnuIsPK_Click(object, EventArgs)");
            if (sender != null
                && sender is ToolStripMenuItem) {
                var cmItem = sender as ToolStripMenuItem;
                if (cmItem.Owner != null 
                    && cmItem.Owner is ContextMenuStrip) {
                    var cm = cmItem.Owner as ContextMenuStrip;
                    if (cm.SourceControl != null 
                        && cm.SourceControl is TreeView) {
                        var tree = cm.SourceControl as TreeView;
                        if (tree.SelectedNode != null) {
                            if (tree.SelectedNode.Tag != null 
                                && tree.SelectedNode.Tag is Database.BaseCacheItem) {
                                var cacheItem = tree.SelectedNode.Tag as Database.BaseCacheItem;
                                var cacheConnection = cacheItem.DDConnection;
                                var selectedTableAccessPath = GetAccessPath(tree.SelectedNode);
                                AddTable(tree.SelectedNode, true);
                                // The new value is the menu item's checked state as text, and
                                // dduserdefinedprimarykey is always set to "true" to mark the
                                // choice as made by the user.
                                OMWrapper.ChangeProperty("ddprimarykey", selectedTableAccessPath, mnuIsPK.Checked.ToString());
                                OMWrapper.ChangeProperty("dduserdefinedprimarykey", selectedTableAccessPath, bool.TrueString.ToLower());
                                OMWrapper.FireSelectionChanged(this, GetAccessPath(tree.SelectedNode), false, false);
                                return;
                            } else {
                                var selectedAccessPath = GetAccessPath(tree.SelectedNode.Parent);
                                selectedAccessPath.Add(tree.SelectedNode.Name);
                                // _isUpdateProperty stays true only while the two property changes
                                // run and is reset before the selection event fires.
                                _isUpdateProperty = true;
                                OMWrapper.ChangeProperty("ddprimarykey", selectedAccessPath, mnuIsPK.Checked.ToString().ToLower());
                                OMWrapper.ChangeProperty("dduserdefinedprimarykey", selectedAccessPath, bool.TrueString.ToLower());
                                _isUpdateProperty = false;
                                OMWrapper.FireSelectionChanged(this, selectedAccessPath, false, false);
                            }
                        }
                    }
                }
            }
        }

        [DispId(100)]
        public string[] GetQueriesList()
        {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetQueriesList()");
            var currentBase = GetCurrentBase();
            if (currentBase == null)
                return null;
            var visitor = new BaseCacheVisitorGetTablesListEx();
            visitor.UseTable = false;
            visitor.UseQuery = true;
            currentBase.Accept(visitor);
            return visitor.Tables.ToArray();
        }

        [DispId(102)]
        public bool IsNameTaken(string name, bool query, bool tables)
        {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.IsNameTaken(string, bool, bool)");
            if (string.IsNullOrEmpty(name))
                return false;
            var currentBase = GetCurrentBase();
            if (currentBase == null)
                return false;
            var visitor = new BaseCacheVisitorGetTablesListEx();
            visitor.UseTable = tables;
            visitor.UseQuery = query;
            currentBase.Accept(visitor);
            return visitor.Contains(name);
        }

        [DispId(103)]
        public string GenerateQueryName()
        {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GenerateQueryName()");
            var currentBase = GetCurrentBase();
            string queryName = null;
            if (currentBase != null)
            {
                string[] tablePathParts = new string[] { "undefined", "undefined" };
                var visitor = new BaseCacheVisitorGetTablesList();
                currentBase.Accept(visitor);
                queryName = OMWrapper.GetExclusiveName(visitor.Tables, new List<string>(tablePathParts), true);
            }
            return queryName;
        }
    }
}
