/*
 * Loads a selected database connection into the shared cache and the object model wrapper, then
 * fills the tree view with base, catalog, schema, group, table and column nodes, and maps between
 * tree nodes, access paths and cached items. Choosing a base in the combo box goes through
 * LoadCurrentBase to LoadBase, which opens the connection schema, selects the base in the cache
 * and in OMWrapper and loads its data dictionary file, after which a visitor builds the tree.
 * DisplayCurrentBase builds the same kind of tree directly from the cache, placing group nodes
 * through AddCatalogSchemaToTree and AddGroup. Access paths are string lists of catalog, schema,
 * table and column. GetItem, GetFields and GetProperties walk the cache along them and ask the
 * connection only where a cached level is still null, so later calls reuse what is stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataDictionaryTree.Database;
using DataDictionaryTree.Model;
using DataDictionaryTree.Properties;
using DD.GUI;
using PointerNormAccessPath = System.Collections.Generic.List<string>;
using DD.GUI.Database;

namespace DataDictionaryTree.DDTreeControl {
    /// <summary>
    /// Вью данных пользовательского контрола
    /// </summary>
    public partial class DDTreeControl : UserControl, _DDTreeControl {

        #region TreeView handle methods

        /// <summary>
        /// Изменение выделенного элемента комбобокса
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.comboBox_SelectedIndexChanged(object, EventArgs)");
            // Returns when nothing is selected (index -1) or no connections are known, so clearing
            // the combo box does not start a load.
            if (comboBox.SelectedIndex < 0 || _connections.Count == 0) {
                return;
            }
            if (comboBox.SelectedItem != null) {
                // The base is loaded with closeDD false. _currentConnection is set only after
                // LoadCurrentBase returns, so during the load it still holds the previous name.
                LoadCurrentBase(comboBox.SelectedItem.ToString(), false);
                _currentConnection = comboBox.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Takes the first entry in connections whose Name equals baseName by exact, case-sensitive
        /// comparison. When none matches, the null connection makes the other overload return at
        /// once.
        /// </summary>
        private void LoadBase(string baseName, bool closeDD) {
            BaseCacheConnection connection = null;
            foreach (BaseCacheConnection brokerConnection in connections) {
                if (brokerConnection.Name.Equals(baseName)) {
                    connection = brokerConnection;
                    break;
                }
            }
            LoadBase(connection, closeDD);
        }

        /// <summary>
        /// Prepares one connection in both the cache and the object model. It opens the schema,
        /// points the cache's current base at it, selects it in OMWrapper with closeDD passed
        /// through, and loads the dictionary file once. It then runs the sync/move/remove pass and
        /// records the data dictionary changes.
        /// </summary>
        private void LoadBase(BaseCacheConnection connection, bool closeDD) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.LoadBase(BaseCacheConnection, bool)");
            if (connection == null) {
                return;
            }
            connection.OpenSchema();
            // The flat cache follows the selected base: its connection fills the catalog and
            // schema lists, and its tables are read once, for the lookups by path.
            _baseChache.SelectBase(connection.Name);
            _baseChache.CurrentBase.CCSFile = connection.DDFile;
            // The database connection is attached and its tables are copied into the cache only
            // when the cached base has no Connection yet. Selecting the same base again keeps the
            // items already cached and does not read the tables a second time.
            if (_baseChache.CurrentBase.Connection == null && connection.GetConnection() != null) {
                _baseChache.CurrentBase.Connection = connection.GetConnection();
                AddNewTablesFromBase(_baseChache.CurrentBase, false);
            }
            // The wrapper connection is installed only when OMWrapper.SelectBase reports success.
            // On false, the data dictionary base keeps whatever connection it had before.
            bool result = OMWrapper.SelectBase(connection.Name, closeDD);
            if (result) {
                var wrapper = new ConnectionWrapper(OMWrapper, connection);
                OMWrapper.DataDictionaryBase.Connection = wrapper;
            }
            // DdFileLoaded is set before the load, so the file is read only on the first
            // qualifying selection of this connection. Template content takes priority over the
            // file on disk. A DDFile with neither template content nor an existing file leaves the
            // flag false, so it is checked again on the next selection.
            if (!connection.DdFileLoaded && connection.DDFile != null) {
                if (connection.DDFile.TemplateContent != null || connection.DDFile.Exists) {
                    connection.DdFileLoaded = true;
                    if (connection.DDFile.TemplateContent != null) {
                        OMWrapper.LoadXML(connection.DDFile.TemplateContent);
                    } else if (connection.DDFile.Name != null && connection.DDFile.Exists) {
                        OMWrapper.Load(connection.DDFile.Name);
                    }
                }
            }

            // These two calls run on every load, including repeated selections of the same
            // connection. They run after the selection and after the one-time file load above.
            PerformSyncMoveRemove(connection);

            connection.SetDataDictionaryChanges();
        }

        /// <summary>
        /// Loads the connection, then rebuilds the visible tree by letting a
        /// BaseCacheVisitorShowTree walk it. The visitor's QueriesNode is kept in queriesNode so
        /// ReloadQueries can later refill only that subtree.
        /// </summary>
        private void LoadCurrentBase(BaseCacheConnection connection, bool closeDD) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.LoadCurrentBase(Database.BaseCacheConnection, bool)");
            if (connection == null) {
                return;
            }
            LoadBase(connection, closeDD);

            // A null ImageList is taken as the sign that the control's Load handler has not run
            // yet. The handler is then called here with null arguments before any node is built.
            if (treeView.ImageList == null) {
                DDTreeControl_Load(null, null);
            }
            // The visitor is given the same context menus that DisplayCurrentBase assigns by hand:
            // column, query item, table item and query group menus.
            BaseCacheVisitorShowTree visitor = new BaseCacheVisitorShowTree(treeView);
            visitor.MnuColumnItem = _cmTableNode;
            visitor.MnuQueryItem = mnuQueryItem;
            visitor.MnuTableItem = mnuTableItem;
            visitor.MnuQueryGroup = mnuQueriesGroup;
            visitor.ObjectModel = OMWrapper;
            connection.Accept(visitor);
            queriesNode = visitor.QueriesNode;
        }

        /// <summary>
        /// Uses the same first-match, exact-name lookup as LoadBase(string). No match gives a null
        /// connection, and LoadCurrentBase then returns without touching the tree.
        /// </summary>
        private void LoadCurrentBase(string baseName, bool closeDD) {
            BaseCacheConnection connection = null;
            foreach (BaseCacheConnection brokerConnection in connections) {
                if (brokerConnection.Name.Equals(baseName)) {
                    connection = brokerConnection;
                    break;
                }
            }
            LoadCurrentBase(connection, closeDD);
        }



        /// <summary>
        /// Перезагрузка запросов
        /// </summary>
        void ReloadQueries() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ReloadQueries()");
            // Does nothing until a tree load has set queriesNode. The rebuild runs only when the
            // node's Tag is a BaseCacheItem. BeginUpdate and EndUpdate bracket the work so the
            // tree repaints once.
            if (queriesNode != null) {
                treeView.BeginUpdate();
                if (queriesNode.Tag != null && queriesNode.Tag is Database.BaseCacheItem) {
                    Database.BaseCacheItem item = queriesNode.Tag as Database.BaseCacheItem;
                    // Old query nodes are cleared before the children are visited; otherwise each
                    // reload would add them again. The item's schema is opened before its Children
                    // are enumerated, and each child is then visited in turn.
                    queriesNode.Nodes.Clear();
                    BaseCacheVisitorShowTree visitor = new BaseCacheVisitorShowTree(treeView, queriesNode);
                    visitor.ObjectModel = OMWrapper;
                    visitor.MnuQueryItem = mnuQueryItem;
                    visitor.MnuColumnItem = _cmTableNode;
                    item.OpenSchema();
                    foreach (Database.BaseCacheItem child in item.Children) {
                        child.Accept(visitor);
                    }
                }
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Загрузка базы данных
        /// </summary>
        void DisplayCurrentBase() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.DisplayCurrentBase()");
            // Builds the tree from the cache in nested levels: catalog, schema, table, column. It
            // returns without touching the tree when the current base has no catalogs cached.
            if (_baseChache.CurrentBase.ChildItems == null) {
                return;
            }
            treeView.BeginUpdate();
            TreeNode node = null;
            // The base root node is created only for an empty tree. Otherwise the first root node
            // is reused, so a repeated call adds to the existing tree.
            if (treeView.Nodes.Count == 0) {
                node = treeView.Nodes.Add(_baseChache.CurrentBase.Name, _baseChache.CurrentBase.Name, "base", "base");
            } else {
                node = treeView.Nodes[0];
            }
            _baseChache.CurrentBase.SortCatalogs();
            foreach (BaseCacheItem catalog in _baseChache.CurrentBase.ChildItems) {
                if (catalog.ChildItems != null) {
                    foreach (BaseCacheItem schema in catalog.ChildItems) {
                        if (schema.ChildItems != null && schema.ChildItems.Count != 0) {
                            foreach (BaseCacheItem table in schema.ChildItems) {
                                // Each table defaults to the TABLE group unless its cached
                                // properties carry ddtabletype. An upper-case QUERY value is
                                // turned into the mixed-case Query, which is the key AddGroup
                                // compares against.
                                string groupTypeName = "TABLE";
                                if (table.Properties != null && table.Properties.ContainsKey("ddtabletype")) {
                                    groupTypeName = table.Properties["ddtabletype"];
                                    if (groupTypeName == "Query".ToUpper()) {
                                        groupTypeName = "Query";
                                    }
                                }
                                // TABLE and Query tables are shown regardless of the flags. VIEW,
                                // SYSTEM TABLE and SYSTEM VIEW tables are shown only when the
                                // base's ShowViews, ShowSystem or ShowSystemViews flag is set.
                                // Example: ddtabletype VIEW with ShowViews false skips the table
                                // and its columns entirely.
                                if (groupTypeName == "TABLE" ||
                                    groupTypeName.ToUpper() == "Query".ToUpper() ||
                                    ((groupTypeName == "VIEW") && _baseChache.CurrentBase.ShowViews) ||
                                    ((groupTypeName == "SYSTEM TABLE") && _baseChache.CurrentBase.ShowSystem) ||
                                    ((groupTypeName == "SYSTEM VIEW") && _baseChache.CurrentBase.ShowSystemViews)) {
                                    // An empty or null catalog or schema on the connection accepts
                                    // any table. A value that is set rejects every table whose
                                    // Catalog or Schema differs from it by exact string
                                    // comparison.
                                    string currCatalog = _baseChache.CurrentBase.Connection.Catalog;
                                    string currSchema = _baseChache.CurrentBase.Connection.Schema;
                                    TreeNode catalogSchemaNode = null;
                                    bool enable = true;
                                    //проверка, является ли таблица той, что указана в конфиге
                                    if (!String.IsNullOrEmpty(currCatalog)) {
                                        if (table.Catalog != currCatalog) {
                                            enable = false;
                                        }
                                    }
                                    if (!String.IsNullOrEmpty(currSchema)) {
                                        if (table.Schema != currSchema) {
                                            enable = false;
                                        }
                                    }
                                    // Tables outside the configured catalog or schema are dropped,
                                    // except queries. For the value Query, the group is still made
                                    // because AddGroup puts Query groups under the root node and
                                    // ignores the null catalogSchemaNode.
                                    if (enable || (groupTypeName.ToUpper() == "Query".ToUpper())) {
                                        if (enable) {
                                            // A catalog/schema node is made for each enabled
                                            // non-query table. For a query it is made only when
                                            // the base has exactly one catalog and one schema;
                                            // otherwise catalogSchemaNode stays null.
                                            if (
                                                groupTypeName.ToUpper() != "Query".ToUpper() ||
                                                (_baseChache.CurrentBase.SchemasCount == 1 && _baseChache.CurrentBase.CatalogsCount == 1)) {
                                                catalogSchemaNode = AddCatalogSchemaToTree(_baseChache.CurrentBase, table.Catalog, table.Schema);
                                            }
                                        }
                                        // AddGroup returns null for Query when queries are
                                        // disabled, and the table is then not shown.
                                        TreeNode tpNode = AddGroup(groupTypeName, catalogSchemaNode, catalog.Name, schema.Name);
                                        if (tpNode != null) {
                                            // The node key is the raw table name, which the Find
                                            // lookups elsewhere match on. The visible text is the
                                            // normalised name, and the group name doubles as the
                                            // image key.
                                            TreeNode dataTypeNode = tpNode.Nodes.Add(table.Name, OMWrapper.NormaliseName(table.Name, false), groupTypeName, groupTypeName);
                                            if (groupTypeName.ToUpper() == "Query".ToUpper()) {
                                                dataTypeNode.ContextMenuStrip = mnuQueryItem;
                                            } else {
                                                dataTypeNode.ContextMenuStrip = mnuTableItem;
                                            }
                                            if (table.ChildItems != null) {
                                                foreach (BaseCacheItem column in table.ChildItems) {
                                                    // Each column's properties come from GetProperties
                                                    // with a four-part path, which on first use reads
                                                    // the key and field data from the connection. A null
                                                    // result counts as an empty set. A column that is
                                                    // both primary and foreign key gets the foreignkey
                                                    // image, because that check comes second.
                                                    Dictionary<string, string> prop = GetProperties(DD.GUI.COblectModelWrapper.AccessPath(table.Catalog, table.Schema, table.Name, column.Name)) ?? new Dictionary<string, string>();
                                                    string img = "field";
                                                    if (prop.ContainsKey("ddprimarykey") && (prop["ddprimarykey"].ToLower() == "true")) {
                                                        img = "primarykey";
                                                    }
                                                    if (prop.ContainsKey("ddforeignkey") && (prop["ddforeignkey"].ToLower() == "true")) {
                                                        img = "foreignkey";
                                                    }
                                                    TreeNode colNode = dataTypeNode.Nodes.Add(column.Name, OMWrapper.NormaliseName(column.Name, false), img, img);
                                                    colNode.ContextMenuStrip = _cmTableNode;
                                                }
                                            } else {
                                                // A table whose columns are not cached gets one
                                                // placeholder child named Loading.... This gives the
                                                // node an expand marker without reading its columns
                                                // now.
                                                dataTypeNode.Nodes.Add("Loading...", "Loading...");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When nothing was added under the root, a catalog and schema named by the base's
            // Catalog and Schema are added to the cache with an empty table list. The root then
            // receives the allowed groups in ItemsOrder order, so the group nodes are shown even
            // with no tables.
            if (node.Nodes.Count == 0) {
                PropertyFlags flags = new PropertyFlags(_baseChache.CurrentBase.ShowViews, _baseChache.CurrentBase.ShowSystem, _baseChache.CurrentBase.ShowSystemViews);
                TypeItem types = TypesController.GetCCSType("ItemsOrder");
                BaseCacheItem catalog = AddNewCatalog(_baseChache.CurrentBase, _baseChache.CurrentBase.Catalog);
                BaseCacheItem schema = AddNewScheme(_baseChache.CurrentBase.Schema, catalog);
                schema.ChildItems = new List<BaseCacheItem>();
                foreach (KeyValuePair<string, TypeValueItem> type in types.ListOfValues) {
                    // Only VIEW, SYSTEM and SYSTEM VIEW depend on the flags. TABLE and Query
                    // groups are added whenever ItemsOrder lists them.
                    if (
                        (type.Key == "VIEW" && flags.ShowViews) ||
                        (type.Key == "SYSTEM" && flags.ShowSystem) ||
                        (type.Key == "SYSTEM VIEW" && flags.ShowSysViews) ||
                        (type.Key == "TABLE") ||
                        (type.Key == "Query")) {
                        AddGroup(type.Key, node, _baseChache.CurrentBase.Catalog, _baseChache.CurrentBase.Schema);
                    }
                }
            }

            treeView.EndUpdate();
            // The root is expanded after EndUpdate, so its first level is visible once the tree is
            // built.
            treeView.Nodes[0].Expand();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Проверка на автозагрузку
        /// </summary>
        /// <returns></returns>
        private bool CheckLoading() {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.CheckLoading()");
            // Returns true when nothing is cached. Otherwise, after the table schema is re-read,
            // it returns false at the first cached catalog missing from the connection's Catalogs
            // or cached schema missing from its Schemas, and true when all are found. Schemas are
            // checked against the connection's whole list, not per catalog.
            if (_baseChache.CurrentBase.ChildItems == null) {
                return true;
            }
            _baseChache.CurrentBase.Connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);
            _baseChache.CurrentBase.Connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);
            foreach (BaseCacheItem catalog in _baseChache.CurrentBase.ChildItems) {
                if (!_baseChache.CurrentBase.Connection.Catalogs.Contains(catalog.Name)) {
                    return false;
                }
                if (catalog.ChildItems != null) {
                    foreach (BaseCacheItem schema in catalog.ChildItems) {
                        if (!_baseChache.CurrentBase.Connection.Schemas.Contains(schema.Name)) {
                            return false;
                        }
                        List<BaseCacheItem> tables = schema.ChildItems;

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Добавление Схемы и Каталога в дерево
        /// </summary>
        /// <param name="baseItem"></param>
        /// <param name="catalogName"></param>
        /// <param name="schemaName"></param>
        private TreeNode AddCatalogSchemaToTree(BaseCacheItem baseItem, string catalogName, string schemaName) {
            // Takes the three visibility flags from the current base. The overload below lets a
            // caller pass its own PropertyFlags.
            return AddCatalogSchemaToTree(baseItem, catalogName, schemaName, new PropertyFlags(_baseChache.CurrentBase.ShowViews, _baseChache.CurrentBase.ShowSystem, _baseChache.CurrentBase.ShowSystemViews));
        }

        /// <summary>
        /// Finds or creates the catalog and schema nodes for a table and returns the node that its
        /// groups hang from. A catalog level exists only when the base has more than one catalog,
        /// and a schema level only when it has more than one schema; otherwise the parent level is
        /// reused. Example: one catalog and three schemas gives root, schema, groups.
        /// </summary>
        private TreeNode AddCatalogSchemaToTree(BaseCacheItem baseItem, string catalogName, string schemaName, PropertyFlags props) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddCatalogSchemaToTree(BaseCacheItem, string, string, PropertyFlags)");
            if (treeView.Nodes.Count < 0) {
                return null;
            }
            CCDB.IConnection ddata = baseItem.Connection;
            TreeNode baseNode = treeView.Nodes[0];

            // Find with searchAllChildren false looks only at the root's direct children, matching
            // on the node key, which is the catalog name.
            TreeNode[] catalogNode = baseNode.Nodes.Find(catalogName, false);
            TreeNode catalogTreeNode = null;
            if ((ddata.Catalogs != null) && (baseItem.CatalogsCount > 1)) {
                if (catalogNode.Length == 0) {
                    catalogTreeNode = baseNode.Nodes.Add(catalogName, catalogName, "CATALOG", "CATALOG");
                } else {
                    catalogTreeNode = catalogNode[0];
                }
            } else {
                catalogTreeNode = baseNode;
            }

            TreeNode[] schemaNode = catalogTreeNode.Nodes.Find(schemaName, false);
            TreeNode schemaTreeNode = null;
            if ((ddata.Schemas != null) && (baseItem.SchemasCount > 1)) {
                if (schemaNode.Length == 0) {
                    schemaTreeNode = catalogTreeNode.Nodes.Add(schemaName, schemaName, "SCHEMA", "SCHEMA");
                } else {
                    schemaTreeNode = schemaNode[0];
                }
            } else {
                schemaTreeNode = catalogTreeNode;
            }
            // Group nodes are added only to a level that has no children yet, so they appear once
            // per level in the order of the ItemsOrder type. A missing ItemsOrder type leaves the
            // level without groups.
            if (schemaTreeNode.Nodes.Count == 0) {
                TypeItem types = TypesController.GetCCSType("ItemsOrder");
                if (types != null) {
                    foreach (KeyValuePair<string, TypeValueItem> type in types.ListOfValues) {
                        if (
                            (type.Key == "VIEW" && props.ShowViews) ||
                            (type.Key == "SYSTEM" && props.ShowSystem) ||
                            (type.Key == "SYSTEM VIEW" && props.ShowSysViews) ||
                            (type.Key == "TABLE") ||
                            (type.Key == "Query")) {
                                AddGroup(type.Key, schemaTreeNode, catalogName, schemaName);
                        }
                    }
                }
            }
            return schemaTreeNode;
        }
        /// <summary>
        /// Добавление группы узлов в дерево объектов
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="nodeParent"></param>
        /// <param name="catalogName"></param>
        /// <param name="schemaName"></param>
        private TreeNode AddGroup(string groupName, TreeNode nodeParent, string catalogName, string schemaName) {
            // Returns the group node keyed and captioned by the translation of GROUP_CAPTION_ plus
            // the group name, with spaces turned into underscores and upper-cased. Example: SYSTEM
            // VIEW looks up GROUP_CAPTION_SYSTEM_VIEW. Because the caption is the key, an existing
            // group with that caption is reused instead of duplicated.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddGroup(string, TreeNode, string, string)");
            TreeNode parent = nodeParent;
            string captName = _translations.GetString("GROUP_CAPTION_"
                                                      + groupName.Replace(" ", "_").ToUpper()).ToString();
            // Query groups ignore nodeParent and hang from the root node. When ID.IsQueryEnabled
            // is false, no group is made and null is returned.
            if (groupName == "Query") {
                if (!ID.IsQueryEnabled) {
                    return null;
                }
                parent = treeView.Nodes[0];
            }
            // An existing Query group that is not the last child is removed and added again at the
            // end, so it stays last after other nodes were added. Other existing groups are
            // returned unchanged.
            if (parent.Nodes.ContainsKey(captName)) {
                if (groupName == "Query") {
                    int index = parent.Nodes.IndexOfKey(captName);
                    if (index != parent.Nodes.Count - 1) {
                        TreeNode node = parent.Nodes[captName];
                        parent.Nodes.RemoveAt(index);
                        parent.Nodes.Add(node);
                    }
                }
                return parent.Nodes[captName];
            }
            // The group name is the image key. Ordinary groups are tagged "group", while a Query
            // group instead carries a QueryInfo holding the given catalog and schema. Only TABLE
            // and Query groups get a context menu.
            TreeNode newTypeNode = parent.Nodes.Add(captName, captName, groupName, groupName);
            newTypeNode.Tag = "group";
            if (groupName == "TABLE") {
                newTypeNode.ContextMenuStrip = _cmRootStrip;
            }
            if (groupName == "Query") {
                newTypeNode.ContextMenuStrip = mnuQueriesGroup;
                newTypeNode.Tag = new QueryInfo(catalogName, schemaName);
            }
            return newTypeNode;
        }
        /// <summary>
        /// Генератор наименования объекта
        /// </summary>
        /// <param name="parentAccessPath"></param>
        /// <returns></returns>
        string GetStrNewEntry(PointerNormAccessPath parentAccessPath) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetStrNewEntry(List<string>)");
            // When the parent entry is missing from the object model, every level of
            // parentAccessPath is added from the root down. Example: for [cat, sch, tbl],
            // AddNewEntry gets ([], cat), then ([cat], sch), then ([cat, sch], tbl).
            if (OMWrapper.GetEntry(parentAccessPath) == null) {
                PointerNormAccessPath curParentAccessPath = new PointerNormAccessPath();
                for (int i = 0; i < parentAccessPath.Count; i++) {
                    string nameEntry = parentAccessPath[i];
                    _OMWrapper.AddNewEntry(curParentAccessPath, nameEntry, false);
                    curParentAccessPath.Add(nameEntry);
                }
            }
            List<string> nameEntrys;
            // For a three-part table path the candidates are that table's child names. For any
            // other length they are the names of all tables from GetAllTables(false).
            // GetExclusiveName then picks a name that is not among them.
            if (parentAccessPath.Count == 3) {
                nameEntrys = OMWrapper.GetChildNames(parentAccessPath);
            } else {
                List<DD.GUI.TableInfo> tables = OMWrapper.GetAllTables(false);
                nameEntrys = new List<string>();
                foreach (DD.GUI.TableInfo table in tables) {
                    nameEntrys.Add(table.Name);
                }
            }
            return OMWrapper.GetExclusiveName(nameEntrys, parentAccessPath);
        }

        /// <summary>
        /// Получить прямой путь
        /// </summary>
        /// <param name="node">узел дерева</param>
        /// <returns></returns>
        PointerNormAccessPath GetAccessPath(TreeNode node) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetAccessPath(TreeNode)");
            // Returns null for a null or untagged node, and the cached item's path for a node
            // tagged with a BaseCacheItem. Any other tag, such as the "group" string or a
            // QueryInfo, gives an empty list.
            if (node == null || node.Tag == null) {
                return null;
            }
            if (node.Tag is Database.BaseCacheItem) {
                Database.BaseCacheItem cacheItem = node.Tag as Database.BaseCacheItem;
                string[] path = cacheItem.GetPath(false);
                return new PointerNormAccessPath(path);
            }
            return new PointerNormAccessPath();
        }

        /// <summary>
        /// Получить прямой путь
        /// </summary>
        /// <param name="node">Узел дерева</param>
        /// <param name="forAddTable">Использование пути для добавления таблицы</param>
        /// <returns></returns>
        String[] GetAccessPath(TreeNode node, bool forAddTable) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetAccessPath(TreeNode, bool)");
            // This overload never returns null. A null node, the root at level 0 unless
            // forAddTable is set, or a node not tagged with a BaseCacheItem all give an empty
            // array.
            if (node == null) {
                return new string[0];
            }
            if (node.Level == 0 && !forAddTable) {
                return new string[0];
            }
            if (node.Tag != null && node.Tag is Database.BaseCacheItem) {
                Database.BaseCacheItem cacheItem = node.Tag as Database.BaseCacheItem;
                return cacheItem.GetPath(false);
            }
            return new string[0];
        }

        /// <summary>
        /// Добавить таблицу
        /// </summary>
        /// <param name="node">Узел дерева</param>
        /// <returns></returns>
        bool AddTable(TreeNode node) {
            // Adds the table behind a node to the object model through the data dictionary
            // connection and returns that call's result. For a cached item the path comes from its
            // ParentTable, so a column node adds its table. Any other tag, a missing parent table
            // or a missing connection gives false.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddTable(TreeNode)");
            if (node == null || node.Tag == null) {
                return false;
            }
            if (OMWrapper == null) {
                return false;
            }
            if (node.Tag is Database.BaseCacheItem) {
                Database.BaseCacheItem baseCacheItem = node.Tag as Database.BaseCacheItem;
                if (baseCacheItem.ParentTable != null) {
                    string[] path = baseCacheItem.ParentTable.GetPath(false);
                    if ((OMWrapper.DataDictionaryBase != null) && (OMWrapper.DataDictionaryBase.Connection != null)) {
                        return OMWrapper.DataDictionaryBase.Connection.AddTableToOM(path);
                    }
                }
            } else if (node.Tag is BaseEntry) {
                // For a BaseEntry node the list overload of GetAccessPath is used on the parent
                // node. A parent tagged with anything other than a BaseCacheItem yields an empty
                // path.
                var accessPath = GetAccessPath(node.Parent);
                return OMWrapper.DataDictionaryBase.Connection.AddTableToOM(accessPath.ToArray());
            }
            return false;
        }


        /// <summary>
        /// Добавление таблицы
        /// </summary>
        /// <param name="node">Положение в дереве</param>
        /// <param name="force">Если нужно добавить даже если есть в BO</param>
        private bool AddTable(TreeNode node, bool force) {
            // With force set, this delegates to AddTable(node). Without it, nothing is added: the
            // result only tells whether the object model already holds an entry at the node's
            // parent table path. A tag other than a BaseCacheItem gives false.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.AddTable(TreeNode, bool)");

            if (node == null || node.Tag == null) {
                return false;
            }
            if (OMWrapper == null) {
                return false;
            }
            if (force) {
                return AddTable(node);
            }
            BaseEntry addedTable = null;
            if (node.Tag is Database.BaseCacheItem) {
                Database.BaseCacheItem cacheItem = node.Tag as Database.BaseCacheItem;

                string[] path = cacheItem.ParentTable.GetPath(false);
                List<string> listPath = new List<string>(path);
                addedTable = OMWrapper.GetEntry(listPath);
            }

            return !ReferenceEquals(null, addedTable);
        }

        /// <summary>
        /// Получить узел дерева по прямому пути
        /// </summary>
        /// <param name="accessPath"></param>
        /// <returns></returns>
        private TreeNode GetNode(PointerNormAccessPath accessPath) {
            // Returns null for a null path or an empty tree, and the root for an empty path.
            // Otherwise it returns the first node tagged with a cached item whose full path
            // matches part by part.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetNode(List<string>)");
            if (accessPath == null) {
                return null;
            }
            if (treeView.Nodes.Count == 0) {
                return null;
            }
            if (accessPath.Count == 0) {
                return treeView.Nodes[0];
            }
            TreeNode dtlNode = null;
            string[] path = accessPath.ToArray();
            int lastItem = path.Length - 1;
            // Find searches the whole tree and matches keys without regard to case, so same-named
            // columns of different tables all come back. The exact Equals check and the full path
            // comparison narrow the result. Example: path [c, s, t1, id] skips the node for [c, s,
            // t2, id].
            TreeNode[] nodes = treeView.Nodes.Find(path[lastItem], true);
            foreach (TreeNode node in nodes) {
                if (node.Tag != null && node.Tag is Database.BaseCacheItem) {
                    Database.BaseCacheItem cacheItem = node.Tag as Database.BaseCacheItem;
                    if (node.Name.Equals(path[lastItem])) {
                        string[] nodePath = cacheItem.GetPath(false);
                        bool equil = nodePath.Length == path.Length;
                        for (int i = 0; equil && i < path.Length; i++) {
                            equil = path[i].Equals(nodePath[i]);
                        }
                        if (equil) {
                            dtlNode = node;
                            break;
                        }
                    }
                }
            }
            return dtlNode;
        }

        /// <summary>
        /// Получить узел дерева по кэшу базы данных
        /// </summary>
        /// <param name="baseCache">кэш базы данных</param>
        /// <returns></returns>
        private TreeNode GetNode(Database.BaseCacheItem baseCache) {
            // Candidates are narrowed by name first, then the first node whose Tag equals the
            // given item is returned. No match gives null.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetNode(Database.BaseCacheItem)");
            if (baseCache == null) {
                return null;
            }
            TreeNode[] nodes = treeView.Nodes.Find(baseCache.Name, true);
            foreach (TreeNode node in nodes) {
                if (node.Tag != null && node.Tag.Equals(baseCache)) {
                    return node;
                }
            }
            return null;
        }


        /// <summary>
        /// Получить дерево данных
        /// </summary>
        /// <param name="accessPath">путь к объекту</param>
        /// <returns></returns>
        private TreeNode GetTreeNode(PointerNormAccessPath accessPath) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetTreeNode(List<string>)");
            // While _isUpdateProperty is set, the selected node is returned without looking at the
            // path. An empty path gives the root, or null when the tree is empty.
            if (_isUpdateProperty) {
                return treeView.SelectedNode;
            }
            if (accessPath.Count == 0) {
                return treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null;
            }
            // Candidates come from a tree-wide Find on the last part. A node tagged with a
            // BaseCacheItem must have exactly the same path sequence. For a BaseEntry node, the
            // path is built from its parent's path plus its own key and compared part by part.
            TreeNode[] nodes = treeView.Nodes.Find(accessPath[accessPath.Count - 1], true);
            foreach (TreeNode node in nodes) {
                if (node.Tag is Database.BaseCacheItem) {
                    Database.BaseCacheItem cacheItem = node.Tag as Database.BaseCacheItem;
                    PointerNormAccessPath nodePath =
                        new PointerNormAccessPath(cacheItem.GetPath(false));
                    if (!nodePath.SequenceEqual(accessPath)) {
                        continue;
                    }
                    return node;
                }
                if (node.Tag is BaseEntry) {
                    var pointAccessPath = GetAccessPath(node.Parent);
                    pointAccessPath.Add(node.Name);
                    if (pointAccessPath.Count != accessPath.Count) {
                        continue;
                    }
                    bool equil = true;
                    for (int i = 0; i < pointAccessPath.Count; i++) {
                        if (pointAccessPath[i] != accessPath[i]) {
                            equil = false;
                            break;
                        }
                    }
                    if (equil) {
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Получить дерево данных 
        /// </summary>
        /// <param name="aPath">путь к объекту</param>
        /// <param name="forAdd">получить для создания</param>
        /// <returns></returns>
        private TreeNode GetNode(PointerNormAccessPath aPath, bool forAdd) {
            // Maps an object-model path to a tree node by rebuilding the path as the tree shows
            // it. Levels hidden because the base has one catalog or one schema are removed, and
            // the translated group caption is inserted at the group level. The names are then
            // matched child by child without regard to case.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetNode(List<string>, bool)");
            // The path is copied so aPath stays unchanged: ExcludeRoot trims only the copy, and
            // aPath is still used below to find the table.
            PointerNormAccessPath path = new PointerNormAccessPath(aPath);
            _OMWrapper.ExcludeRoot(path);
            if (path.Count == 0) {
                return treeView.Nodes[0];
            }
            // startIndex is where the group caption goes: after catalog and schema (2), one less
            // for each level the tree does not show. Example: [cat, sch, tbl, col] with one
            // catalog and two schemas becomes [sch, caption, tbl, col] with startIndex 1.
            int startIndex = 2;
            if (_baseChache.CurrentBase.SchemasCount == 1) {
                if (path.Count > 1) {
                    path.RemoveAt(1);
                }
                startIndex--;
            }
            if (_baseChache.CurrentBase.CatalogsCount == 1) {
                if (path.Count > 0) {
                    path.RemoveAt(0);
                }
                startIndex--;
            }
            // For table and column paths, the group comes from the table's ddtabletype and
            // defaults to TABLE. A four-part aPath is cut to its table before GetItem looks it up.
            if (aPath.Count >= 3) {
                var pathTableGroup = new PointerNormAccessPath(aPath);
                if (aPath.Count == 4) {
                    pathTableGroup.RemoveAt(pathTableGroup.Count - 1);
                }
                string groupTypeName = "TABLE";
                BaseCacheItem baseCacheItem = GetItem(pathTableGroup);
                if (baseCacheItem.Properties != null && baseCacheItem.Properties.ContainsKey("ddtabletype")) {
                    groupTypeName = baseCacheItem.Properties["ddtabletype"];
                }
                // Query groups hang from the root, so the remaining catalog and schema parts are
                // removed and the caption goes first. Example: [cat, sch, q] with two catalogs and
                // one schema becomes [cat, q], then [q] with startIndex 0, and finally [Query
                // caption, q].
                if (groupTypeName == "Query") {
                    if (_baseChache.CurrentBase.CatalogsCount != 1) {
                        path.RemoveAt(0);
                        startIndex--;
                    }
                    if (_baseChache.CurrentBase.SchemasCount != 1) {
                        path.RemoveAt(0);
                        startIndex--;
                    }
                }
                groupTypeName = _translations.GetString("GROUP_CAPTION_" + groupTypeName.Replace(" ", "_").ToUpper()).ToString();
                path.Insert(startIndex, groupTypeName);
            } else {
                // Shorter paths get the TABLE caption only when forAdd is set. The result is then
                // the TABLE group where a new table would be placed.
                if (forAdd) {
                    path.Insert(startIndex, _translations.GetString("GROUP_CAPTION_TABLE").ToString());
                }
            }

            // Each step looks only at the current node's direct children. A step with no match
            // returns null rather than the deepest node reached.
            if (treeView.Nodes.Count != 0) {
                TreeNode node = treeView.Nodes[0];
                for (int i = 0; i < path.Count; i++) {
                    TreeNode nodeTemp = null;
                    foreach (TreeNode treeNode in node.Nodes) {
                        if (treeNode.Name.ToLower() == path[i].ToLower()) {
                            nodeTemp = treeNode;
                            break;
                        }
                    }
                    if (nodeTemp == null) {
                        return null;
                    }
                    node = nodeTemp;
                }
                return node;
            }
            return null;
        }


        /// <summary>
        /// Загрузка колонок таблицы из БД
        /// </summary>
        /// <param name="accessPath">Путь к таблице</param>
        /// <returns>Список колонок таблицы</returns>
        private List<BaseCacheItem> GetFields(PointerNormAccessPath accessPath) {
            // Walks the current base's cache along accessPath. At the first level whose children
            // were never loaded, it reads the table's fields from the connection in unsorted
            // schema order, caches them as name-only items and raises FireTableLoaded. A missing
            // level gives an empty list; otherwise the children of the last item reached are
            // returned.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetFields(List<string>)");
            BaseCacheItem item = _baseChache.CurrentBase;
            foreach (string parentPath in accessPath) {
                item = item.GetChildItem(parentPath);
                if (item == null) {
                    return new List<BaseCacheItem>();
                }
                if (item.ChildItems == null) {
                    CCDB.IConnection ddataDataBase = _baseChache.CurrentBase.Connection;
                    // ChildItems is set before the fields are read, so a table with no fields
                    // still counts as loaded and is not read again.
                    item.ChildItems = new List<BaseCacheItem>();
                    CCDB.IDefTables tables = ddataDataBase.Tables;
                    CCDB.IDefTable table = GetTable(tables, accessPath);
                    OpenConnectionCheck(ddataDataBase);
                    table.OpenSchemaUnsort();
                    for (int i = 0; i < table.Fields.Count; i++) {
                        CCDB.IDefField field = table.Fields[i];
                        var colCacheItem = new BaseCacheItem();
                        colCacheItem.Name = field.Name;
                        item.ChildItems.Add(colCacheItem);
                    }
                    OMWrapper.FireTableLoaded(accessPath);
                    // Only one unloaded level is filled per call; the loop stops there.
                    break;
                }
            }
            return item.ChildItems;
        }

        /// <summary>
        /// Получить кэш объекта базы данных
        /// </summary>
        /// <param name="accessPath">путь к объекту</param>
        /// <param name="baseItem">элемент</param>
        /// <returns></returns>
        BaseCacheItem GetItem(PointerNormAccessPath accessPath, BaseCacheItem baseItem) {
            BaseCacheItem item = baseItem;
            // The cache is walked part by part as in GetFields, which reads a table's columns of
            // the current base on first use; a missing level gives null.
            for (int i = 0; i < accessPath.Count && item != null; i++) {
                // At the column step (index 3) of the current base, a table whose columns are not
                // cached is filled through GetFields with the first three parts. Other bases are
                // not filled and return null there. Example: [c, s, t, col] with t unloaded reads
                // t's fields, then finds col.
                if (i == 3 && item.ChildItems == null && baseItem == _baseChache.CurrentBase) {
                    GetFields(accessPath.GetRange(0, 3));
                }
                if (item.ChildItems == null) {
                    return null;
                }
                item = item.GetChildItem(accessPath[i]);
            }
            return item;
        }


        /// <summary>
        /// Получить кэш объекта базы данных
        /// </summary>
        /// <param name="accessPath">путь к объекту</param>
        /// <returns></returns>
        BaseCacheItem GetItem(PointerNormAccessPath accessPath) {
            return GetItem(accessPath, _baseChache.CurrentBase);
        }

        /// <summary>
        /// Получить свойства объекта
        /// </summary>
        /// <param name="accessPath">Прямой путь</param>
        /// <returns></returns>
        Dictionary<string, string> GetProperties(PointerNormAccessPath accessPath) {
            // Uses the base named by CurrentConnection.
            return GetProperties(accessPath, CurrentConnection);
        }


        /// <summary>
        /// Получить свойства объекта
        /// </summary>
        /// <param name="accessPath">Прямой путь</param>
        /// <param name="baseName">Имя базы данных</param>
        /// <returns></returns>
        Dictionary<string, string> GetProperties(PointerNormAccessPath accessPath, string baseName) {
            // Returns the cached property dictionary of the item at accessPath in the named base,
            // filling it on the first request. A missing base or item gives null. Later calls
            // return the stored dictionary without reading the connection.
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetProperties(List<string>, string)");
            DD.GUI.Logger.Log("GetProperties::begin");

            BaseCacheItem baseItem = _baseChache.GetItem(baseName);
            if (baseItem == null) {
                return null;
            }

            BaseCacheItem accessItem = GetItem(accessPath, baseItem);
            BaseCacheItem tableItem = accessItem;
            if (accessItem == null) {
                return null;
            }
            // если есть колонка, то путь к таблице отличается на последний 
            // компонент
            if (accessPath.Count == 4) {
                var tablePath = new PointerNormAccessPath(accessPath);
                tablePath.RemoveAt(tablePath.Count - 1);
                tableItem = GetItem(tablePath);
            }
            if (accessItem.Properties == null) {
                CCDB.IConnection con = baseItem.Connection;
                CCDB.IDefTables tables = con.Tables;
                // The empty dictionary is stored first, so the connection reads below run only
                // when Properties was null on entry.
                accessItem.Properties = new Dictionary<string, string>();
                CCDB.IDefTable table = GetTable(tables, accessPath);
                // Foreign and primary keys are fetched once per table and stored on the table
                // item, so every column of that table reuses them.
                if (tableItem.ForeignKeys == null) {
                    DD.GUI.Logger.Log("GetProperties::FetchForeignKeys::begin");
                    table.FetchForeignKeys();
                    tableItem.ForeignKeys = new Dictionary<string, CCDB.IDefForeignKey>();
                        for (int i = 0; i < table.ForeignKeys.Count; i++) {
                            CCDB.IDefForeignKey dfk = table.ForeignKeys[i];
                            // Foreign keys are keyed by lower-cased column name, and only the
                            // first key seen for a column is kept.
                            if (!tableItem.ForeignKeys.ContainsKey(dfk.FKColumnName.ToLower())) {
                                tableItem.ForeignKeys.Add(dfk.FKColumnName.ToLower(), dfk);
                            }
                    }
                    DD.GUI.Logger.Log("GetProperties::FetchForeignKeys::end");
                }
                if (tableItem.PrimaryKeys == null) {
                    DD.GUI.Logger.Log("GetProperties::FetchPrimaryKeys::begin");
                    table.FetchPrimaryKeys();
                    tableItem.PrimaryKeys = new Dictionary<string, CCDB.IDefForeignKey>();
                    for (int i = 0; i < table.PrimaryKeys.Count; i++) {
                            CCDB.IDefForeignKey dfk = table.PrimaryKeys[i];
                        // Primary keys are also keyed by lower-cased column name but use Add,
                        // which throws ArgumentException when a column name repeats.
                        tableItem.PrimaryKeys.Add(dfk.PKColumnName.ToLower(), dfk);
                    }
                    DD.GUI.Logger.Log("GetProperties::FetchPrimaryKeys::end");
                }
                // Any path length other than three is treated as a column: the field is taken by
                // the item's name from the unsorted schema, and its properties are copied with the
                // key data from tableItem. For a table, only XmlAttributeName mapped to the
                // table's name is stored.
                if (accessPath.Count != 3) {
                    OpenConnectionCheck(baseItem.Connection);
                    table.OpenSchemaUnsort();
                    CCDB.IDefField field = table.Fields[accessItem.Name];
                    ApplyPropertiesToFieldCacheItem(accessItem, field, tableItem);
                } else {
                    //Если таблица
                    accessItem.Properties.Add(XmlAttributeName, table.Name);
                }
            }
            DD.GUI.Logger.Log("GetProperties::end");
            return accessItem.Properties;
        }

        /// <summary>
        /// Получить список имен по пути
        /// </summary>
        /// <param name="accessPath">Путь</param>
        /// <returns>Список имён</returns>
        List<string> GetChildList(PointerNormAccessPath accessPath) {
            DD.GUI.Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetChildList(List<string>)");
            // A null path gives null. The three visitors are nested: a path visitor built from the
            // path wraps a children visitor, which wraps the name collector.
            if (accessPath == null) {
                return null;
            }
            string[] path = accessPath.ToArray();
            var visitorChild = new BaseCacheVisitorNameCollector();
            var visitorChildren = new BaseCacheVisitorChildren(visitorChild);
            var visitorPath = new BaseCacheVisitorByPathCustom(path, visitorChildren);
            // Only the outer visitor is passed to the current base, and the names are read back
            // from the innermost. With no current base, the collector's list is returned without
            // any visit.
            BaseCacheConnection cacheConnection = GetCurrentBase();
            if (cacheConnection != null) {
                cacheConnection.Accept(visitorPath);
            }
            string[] nameObject = visitorChild.GetList();
            return new PointerNormAccessPath(nameObject);
        }
        #endregion

    }
}
