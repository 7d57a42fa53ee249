/*
 * Keeps the data dictionary tree view in step with events raised by the wrapper object (OMWrapper)
 * and pushes the wrapper's XML back into connections and project files. Handlers locate tree nodes
 * and cache items by access paths: two elements name a catalog and schema, a third a table or
 * query, and a fourth a field. The root tree node's Tag is a BaseCacheItem whose DDConnection
 * serves as the current base for saving and query handling. Saving serializes the wrapper's XML
 * per base and applies it to each connection. The shared _lockSaving flag, raised while
 * ApplyQueryChange rebuilds a query, suppresses those save paths until the rebuild finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using System.Runtime.InteropServices;

using CCPROJECTLib;
using DataDictionaryTree.Database;
using CCDB;
using DD.GUI;


namespace DataDictionaryTree.DDTreeControl
{
    public partial class DDTreeControl : UserControl, _DDTreeControl
    {
        #region Handlers
        private void OMWrapper_NewEntryAdded(List<string> parentAccessPath, string newEntryName, string baseName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.OMWrapper_NewEntryAdded(List<string>, string, string)");

            // Events for any base other than the one shown in the tree are ignored, so the tree
            // and cache only change for the current connection.
            if (baseName != CurrentConnection)
            {
                return;
            }

            TreeNode parentNode = GetNode(parentAccessPath, true);
            // The cache item and the tree node are looked up separately, so the cache can be
            // updated even when no tree node exists for the parent yet.
            BaseCacheItem parentItem = GetItem(parentAccessPath);
            BaseCacheItem newItem;

            // A missing parent cache item ends the handler before the tree is touched. A parent
            // without a ChildItems list still reaches the tree update, but no cache item is added
            // for it.
            if (parentItem != null)
            {
                if (parentItem.ChildItems != null)
                {
                    newItem = new BaseCacheItem();
                    newItem.ChildItems = new List<BaseCacheItem>();
                    newItem.Name = newEntryName;
                    newItem.Properties = new Dictionary<string, string>();
                    newItem.ForeignKeys = new Dictionary<string, CCDB.IDefForeignKey>();
                    newItem.PrimaryKeys = new Dictionary<string, CCDB.IDefForeignKey>();
                    // A parent path of exactly two elements is a catalog and schema, so the new
                    // table records them. Deeper entries such as fields leave Catalog and Schema
                    // unset.
                    if (parentAccessPath.Count == 2)
                    {
                        newItem.Catalog = parentAccessPath[0];
                        newItem.Schema = parentAccessPath[1];
                    }

                    parentItem.ChildItems.Add(newItem);
                }
            }
            else
            {
                return;
            }

            // The icon defaults to TABLE unless the parent item's properties carry a ddtabletype,
            // such as "Query".
            string nodeType = "TABLE";
            if (parentItem.Properties != null && parentItem.Properties.ContainsKey("ddtabletype"))
            {
                nodeType = parentItem.Properties["ddtabletype"];
            }

            // For example, a parent path ["cat","sch"] has count 2 and gets nodeType, while a
            // parent path ["cat","sch","T1"] has count 3 and gets "field".
            string key = parentAccessPath.Count < 3 ? nodeType : "field";

            if (parentNode != null)
            {
                // If a table node still holds only the "Loading..." placeholder, its children were
                // never filled. FillChildsInNode loads them all, so no single field is added next
                // to the placeholder.
                if (key == "field" && parentNode.Nodes.Count == 1 && parentNode.Nodes[0].Name == "Loading...")
                {
                    FillChildsInNode(parentNode);
                }
                else
                {
                    // The node's Name is the raw entry name, which later lookups by path use; its
                    // Text is the normalized display form. The key serves as both image key and
                    // selected image key.
                    TreeNode newNode = parentNode.Nodes.Add(newEntryName,
                        OMWrapper.NormaliseName(OMWrapper.DataDictionaryBase.Name, newEntryName, false), key, key);
                    // Every node added here gets the table context menu, including field nodes.
                    newNode.ContextMenuStrip = _cmTableNode;
                }
                // Expanding the parent makes the new entry visible immediately.
                parentNode.Expand();
            }
        }

        private void OMWrapper_EntryNameChanged(List<string> accessPath, string newName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.OMWrapper_EntryNameChanged(List<string>, string)");
            // ExcludeRoot is applied to the path before the lookup, the same step the selection
            // handler takes before GetNode.
            _OMWrapper.ExcludeRoot(accessPath);
            TreeNode node = GetNode(accessPath);
            if (node != null)
            {
                // Text and Name are changed together: Text shows the normalized name, and Name
                // must hold the raw name or later path lookups would not find this node.
                node.Text = OMWrapper.NormaliseName(OMWrapper.DataDictionaryBase.Name, newName, false);
                node.Name = newName;

                // The cached item behind the node is renamed too, so cache and tree agree on the
                // entry's name.
                if (node.Tag != null && node.Tag is Database.BaseCacheItem)
                {
                    Database.BaseCacheItem item = node.Tag as Database.BaseCacheItem;
                    item.Name = newName;
                }
            }
        }

        private void OMWrapper_EntryRemoved(List<string> accessPath, string baseName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.OMWrapper_EntryRemoved(List<string>, string)");

            bool sameBase = baseName == CurrentConnection;

            // An empty path names nothing removable, so the handler returns before any lookup.
            if (accessPath.Count == 0)
            {
                return;
            }
            if (sameBase)
            {
                TreeNode node = GetNode(accessPath);

                if (node != null)
                {
                    // Remove tree node;
                    if (accessPath.Count == 4 && node.Parent != null
                        && node.Parent.ImageKey == "Query" && node.Parent.Nodes.Count == 1
                        && !node.Parent.IsExpanded)
                    {
                        // When the only remaining field of a collapsed Query node (path of four
                        // elements) is removed, the "Loading..." placeholder is added first. This
                        // keeps an expandable child, the same marker OMWrapper_NewEntryAdded
                        // checks for.
                        node.Parent.Nodes.Add("Loading...", "Loading...");
                    }
                    // Removing a node also removes its subtree from the TreeView.
                    node.Remove();
                }
            }

        }

        private void _OMWrapper_AttributeChanged(List<string> accessPath,
            string strPropertyName, string strPropertyValue, string baseName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_AttributeChanged(List<string>, string, string, string)");
            // A null or empty base name, an empty property name or a null path are all silently
            // ignored.
            if (string.IsNullOrEmpty(baseName))
            {
                return;
            }
            if (string.IsNullOrEmpty(strPropertyName))
            {
                return;
            }
            if (accessPath == null)
            {
                return;
            }
            // Names are lowercased before comparing, so "DDPrimaryKey" and "ddprimarykey" are
            // treated alike. Any property other than the two key flags leaves the tree unchanged.
            bool isPrimaryKey = "ddprimarykey".Equals(strPropertyName.ToLower());
            bool isForeignKey = "ddforeignkey".Equals(strPropertyName.ToLower());
            bool isKey = isForeignKey || isPrimaryKey;

            if (isKey)
            {
                TreeNode node = GetTreeNode(accessPath);

                if (node != null)
                {
                    string imageKey = "field";

                    // bool.Parse accepts only "true" or "false", in any letter case; any other
                    // value, including null, throws.
                    if (bool.Parse(strPropertyValue))
                    {
                        // At least one key exists.
                        if (isPrimaryKey)
                        {
                            // When a flag is set, that key decides the icon at once, without
                            // looking at the other flag.
                            imageKey = "primarykey";
                        }
                        else if (isForeignKey)
                        {
                            imageKey = "foreignkey";
                        }
                    }
                    else
                    {
                        // Need to check another key.

                        DD.GUI.BaseEntry entry = _OMWrapper.GetEntry(accessPath);
                        // When a flag is cleared, the entry's stored flags decide, and the primary
                        // key is checked first. For example, clearing ddforeignkey on a column
                        // whose ddprimarykey is "true" gives "primarykey"; with neither set,
                        // "field" remains.
                        if (entry.Properties.ContainsKey("ddprimarykey") && bool.Parse(entry.Properties["ddprimarykey"].value.ToString()))
                        {
                            imageKey = "primarykey";
                        }
                        else if (entry.Properties.ContainsKey("ddforeignkey") && bool.Parse(entry.Properties["ddforeignkey"].value.ToString()))
                        {
                            imageKey = "foreignkey";
                        }
                    }

                    // Both keys are set to the same value so selecting the node doesn't switch its
                    // icon.
                    node.ImageKey = node.SelectedImageKey = imageKey;
                }
            }
        }

        private void _OMWrapper_RefreshTree()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_RefreshTree()");
            // Without a previously loaded connection there is nothing to reload, so the refresh
            // does nothing.
            if (lastUsedConnection != null)
            {
                LoadCurrentBase(lastUsedConnection, false);
            }
        }

        private void _OMWrapper_SelectedItemChanged(object sender, List<string> accessPath, bool forse, bool byKey)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_SelectedItemChanged(object, List<string>, bool, bool)");
            // Selections raised by the TreeView itself are skipped; the tree already shows them,
            // and reselecting could raise the event again.
            if (sender is TreeView)
            {
                return;
            }
            _OMWrapper.ExcludeRoot(accessPath);

            // GetNode is given a copy of the path.
            List<string> temp = new List<string>(accessPath);
            if (accessPath.Count == 0)
            {
                // An empty path selects the root node; this assumes the tree holds at least one
                // node.
                treeView.SelectedNode = treeView.Nodes[0];
                return;
            }

            TreeNode node = GetNode(temp);
            if (node == null)
            {
                return;
            }

            // A hidden node, inside a collapsed parent, falls back one level to its parent. If
            // that parent is missing or also hidden, the selection stays unchanged.
            if (!node.IsVisible)
            {
                node = node.Parent;
                if (node == null || !node.IsVisible)
                {
                    return;
                }
            }
            treeView.SelectedNode = node;
        }

        private void _OMWrapper_TableRequired(List<string> tablePath)
        {
            // GetNode may return null here; that value is passed to AddTable as it is.
            AddTable(GetNode(tablePath));
        }

        private void _OMWrapper_BaseModified()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_BaseModified()");
            // While ApplyQueryChange holds _lockSaving, modification events are ignored so its
            // series of property changes doesn't trigger a save for each step.
            if (_lockSaving)
            {
                return;
            }
            if (treeView != null)
            {
                if (treeView.Nodes.Count > 0)
                {
                    if (treeView.Nodes[0].Tag != null && treeView.Nodes[0].Tag is Database.BaseCacheItem)
                    {
                        // The base to save comes from the root node's Tag; without that tag or
                        // connection nothing is written.
                        BaseCacheConnection baseEntry = ((Database.BaseCacheItem)treeView.Nodes[0].Tag).DDConnection;
                        if (baseEntry != null)
                        {
                            // The wrapper's serialized text is written into the DD file. Passing
                            // true as isCurrent clears the wrapper's Modified flag.
                            string text = OMWrapper.Save();
                            SetNewCCFileText(baseEntry.DDFile, text, true);
                        }
                    }
                }
            }
        }

        private void _OMWrapper_TabSwitched(bool isActive)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_TabSwitched(bool)");
            // _isActive is recorded before anything else, so it is updated even when the refresh
            // guard below returns early.
            _isActive = isActive;
            if (!isActive)
            {
                // While a refresh is running, leaving the tab skips writing changes back.
                if (_refreshing)
                {
                    return;
                }
                // Queries are saved first so that the XML taken from GetXMLForBase next already
                // includes them.
                OMWrapper.SaveQueries();
                if (treeView != null)
                {
                    if (treeView.Nodes.Count > 0)
                    {
                        if (treeView.Nodes[0].Tag != null && treeView.Nodes[0].Tag is Database.BaseCacheItem)
                        {
                            BaseCacheConnection baseEntry = ((Database.BaseCacheItem)treeView.Nodes[0].Tag).DDConnection;
                            if (baseEntry != null)
                            {
                                XmlDocument doc = OMWrapper.GetXMLForBase(baseEntry.Name);
                                // The base's XML is applied to its connection, and then
                                // AfterApplyingDD runs.
                                baseEntry.SetDataDictionaryChanges(doc.OuterXml);
                                AfterApplyingDD();
                            }
                        }
                    }
                }
            }
            else if (_baseChache.CurrentBase != null)
            {
                // On activation, the properties of the cached current base are shown; with no
                // current base nothing happens.
                ShowConnectionProperties(_baseChache.CurrentBase.Name);
            }
        }

        private void _OMWrapper_SaveClick()
        {
            // The explicit save command is always forced, so it runs even when the wrapper reports
            // no changes.
            Save(true);
        }

        private void Save(bool force)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.Save(bool)");

            // The lock blocks every save. Without force, a save happens only when the wrapper is
            // dirty.
            if (_lockSaving || (!force && !OMWrapper.IsDirty()))
            {
                return;
            }

            OMWrapper.SaveQueries();

            BaseCacheConnection currentBase = GetCurrentBase();

            // Every connection with a DD file is saved, not only the one shown in the tree;
            // connections without a DD file are skipped.
            foreach (BaseCacheConnection entry in connections)
            {
                if (entry.DDFile != null)
                {
                    XmlDocument doc = OMWrapper.GetXMLForBase(entry.Name);

                    if (doc != null)
                    {
                        entry.Save(doc.OuterXml); // save file to cach
                        if (currentBase != null && currentBase.Name.Equals(entry.Name))
                        {
                            // Only the base shown in the tree has its wrapper Modified flag
                            // cleared, since that flag belongs to the loaded base.
                            OMWrapper.Modified = false;
                        }
                        entry.SetDataDictionaryChanges();  // Set changes in OM
                        AfterApplyingDD();
                        if (force)
                        {
                            // The DD file itself is saved only on a forced save; otherwise changes
                            // stay in the cache and the connection.
                            entry.DDFile.Save();
                        }
                    }
                }
            }
        }

        private void _OMWrapper_SetDDChanges()
        {
            // A non-forced save does nothing unless the wrapper is dirty.
            Save(false);
        }

        private void _OMWrapper_SetDDChanges2(string baseName, string xml)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_SetDDChanges2(string, string)");
            // Null XML or a null base name ends the handler without applying anything.
            if (xml == null)
            {
                return;
            }
            if(baseName == null)
            {
                return;
            }
            foreach (BaseCacheConnection entry in connections)
            {
                // The name match is exact and case-sensitive, and every connection with that name
                // receives the XML.
                if (entry.Name.Equals(baseName))
                {
                    entry.SetDataDictionaryChanges(xml);
                }
            }
        }

        private void _OMWrapper_OriginNameChanged(List<string> accessPath)
        {
        }

        private void _OMWrapper_QueryXMLChangedGlobal(List<List<string>> accessPaths)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_QueryXMLChangedGlobal(List<List<string>>)");
            if (treeView != null && treeView.Nodes.Count > 0)
            {

                // The root node's connection is used as the base whose queries changed.
                if (treeView.Nodes[0].Tag != null && treeView.Nodes[0].Tag is Database.BaseCacheItem)
                {
                    BaseCacheConnection baseItem = ((Database.BaseCacheItem)treeView.Nodes[0].Tag).DDConnection;
                    _OMWrapper_QueryXMLChangedGlobal(accessPaths, baseItem);
                    // After the connection receives the base's current XML, ReloadQueries runs to
                    // rebuild the query entries.
                    baseItem.SetDataDictionaryChanges(OMWrapper.GetXMLForBase(baseItem.Name).OuterXml);
                    ReloadQueries();
                }
            }
        }

        private void _OMWrapper_QueryXMLChangedGlobal(List<List<string>> accessPaths, Database.BaseCacheItem baseItem)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_QueryXMLChangedGlobal(List<List<string>>, BaseCacheItem)");
            if (baseItem == null || accessPaths == null)
            {
                return;
            }
            if (accessPaths.Count == 0)
            {
                return;
            }
        }

        private void _OMWrapper_QueryXMLChanged(List<string> accessPath)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_QueryXMLChanged(List<string>)");
            if (accessPath == null)
            {
                return;
            }
            // A path needs at least catalog, schema and query name; shorter paths are ignored.
            if (accessPath.Count < 3)
            {
                return;
            }

            // The first two elements address the catalog and schema entry whose QueriesXml holds
            // the query definitions.
            string[] accessPathToQuery = { accessPath[0], accessPath[1] };
            DD.GUI.BaseEntry queries = OMWrapper.GetEntry(new List<string>(accessPathToQuery));
            if (queries != null && queries.QueriesXml != null)
            {
                // The Query element is chosen by its name attribute, which must equal the third
                // path element, such as "MyQuery".
                System.Xml.XmlNode node = queries.QueriesXml.SelectSingleNode("Query[@name='" + accessPath[2] + "']");
                BaseCacheConnection connection = GetCurrentBase();
                if (connection != null && node != null)
                {
                    // The connection builds a table definition from the query's XML, and
                    // ApplyQueryChange syncs that definition into the wrapper and the tree.
                    CCDB.IDefTable table = connection.GetQuery(accessPathToQuery[0], accessPathToQuery[1], node.OuterXml);
                    ApplyQueryChange(accessPath.ToArray(), table, connection);
                }
            }


             List<string> queriesAccessPath = new List<string>(accessPath);
            queriesAccessPath.RemoveAt(queriesAccessPath.Count - 1);
            DD.GUI.BaseEntry query = OMWrapper.GetEntry(queriesAccessPath);
        }

        private void ApplyQueryChange(string[] accessPath, CCDB.IDefTable table, BaseCacheConnection connection)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ApplyQueryChange(string[], IDefTable, BaseCacheConnection)");

            // Each missing input ends the method silently, before the wrapper is changed.
            if (accessPath == null)
            {
                return;
            }

            if (accessPath.Length < 3)
            {
                return;
            }

            if (table == null)
            {
                return;
            }

            if (connection == null)
            {
                return;
            }

            string[] accessPathToQuery = { accessPath[0], accessPath[1] };
            string queryTableName = accessPath[2];
            List<string> queryAccessPath = new List<string>(accessPath);
            List<string> queriesAccessPath = new List<string>(accessPathToQuery);
            DD.GUI.BaseEntry query = OMWrapper.GetEntry(queryAccessPath);

            // If the query has no wrapper entry yet, one is created under the catalog and schema
            // path; if that fails too, nothing is applied.
            if (query == null)
            {
                query = OMWrapper.AddNewEntry(queriesAccessPath, queryTableName, connection.Name, false);
            }
            if (query == null)
            {
                return;
            }
            // The entry is marked custom, with the value "true" in lowercase, and its table type
            // is set to Query.
            OMWrapper.ChangeProperty("ddiscustom", queryAccessPath, Boolean.TrueString.ToLower(), connection.Name, false);
            OMWrapper.ChangeProperty("ddtabletype", queryAccessPath, "Query", connection.Name, false);

            // The table's schema is opened before its Fields collection is read.
            table.OpenSchemaUnsort();

            List<string> fieldsNames = new List<string>();
            for (int i = 0; i < table.Fields.Count; i++)
            {
                // Fields are named by alias and fall back to the column name. For example, a field
                // with Alias "Total" and Name "SUM(x)" is keyed "Total".
                fieldsNames.Add(table.Fields[i].Alias ?? table.Fields[i].Name);
            }
            //Remove deleted fields
            List<DD.GUI.BaseEntry> fieldsToRemove = new List<DD.GUI.BaseEntry>();
            // Entries to delete are collected first and removed afterwards, because removing from
            // a List while enumerating it throws InvalidOperationException. Any child whose
            // AccessName is not among the current field names is dropped.
            foreach (DD.GUI.BaseEntry fild in query.ChildItems)
            {
                if (!fieldsNames.Contains(fild.AccessName))
                {
                    fieldsToRemove.Add(fild);
                }
            }
            foreach (DD.GUI.BaseEntry fildToRemove in fieldsToRemove)
            {
                query.ChildItems.Remove(fildToRemove);
            }
            // End remove
            _lockSaving = true;
            // The finally block releases _lockSaving even if adding a field or updating the tree
            // throws.
            try
            {


            for (int i = 0; i < table.Fields.Count; i++)
            {
                IDefField fild = table.Fields[i];
                string fieldName = fild.Alias ?? fild.Name;

                string[] accessPathToField = {accessPath[0],
                    accessPath[1],accessPath[2],fieldName};

                List<string> list = new List<string>(accessPathToField);
                    // Fields that already exist keep their settings; only new fields are created
                    // and filled.
                    DD.GUI.BaseEntry field = OMWrapper.GetEntry(connection.Name, list);
                    if (field == null)
                    {
                        field = OMWrapper.AddNewEntry(queryAccessPath, fieldName, connection.Name, true);
                        // The fill command gets the live database connection, the field path, the
                        // base name, the table and the new entry, and then runs against that
                        // entry.
                        DD.GUI.ExtProperties.FillColumnDefaultCommand command = OMWrapper.CreateFillColumnDefaultCommand();
                        command.DbConnection = connection.GetConnection();
                        command.AccessPath = accessPathToField;
                        command.BaseName = connection.Name;
                        command.DbTable = table;
                        command.Entry = field;
                        command.Execute();
                        // When a field carries more than one extended property, its original table
                        // and column are read from them. For example, a query field "Total" taken
                        // from Orders.Amount syncs with [catalog, schema, "Orders", "Amount"].
                        if (fild.ExtProps != null && fild.ExtProps.Count > 1)
                        {
                            List<string> originalAccessPath = new List<string>();
                            originalAccessPath.Add(accessPath[0]);
                            originalAccessPath.Add(accessPath[1]);
                            originalAccessPath.Add(fild.ExtProps["OriginalTableName"].Data);
                            originalAccessPath.Add(fild.ExtProps["OriginalColumnName"].Data);
                            OMWrapper.SyncQueryField(list, originalAccessPath, connection.Name);
                        }
                    }
            }
            // The tree is updated while the lock is still held, so the save paths stay suppressed
            // until the tree matches the new fields.
            UpdateQueryInTree(accessPath, table);
            }
            finally
            {
                _lockSaving = false;
            }
        }

        private void SetCurrentChanges()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SetCurrentChanges()");
            BaseCacheConnection currentBase = GetCurrentBase();
            if (currentBase != null)
            {
                // Without a current base, nothing is applied.
                SetCurrentChanges(currentBase);
            }
        }

        private void SetCurrentChanges(BaseCacheConnection baseEntry)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SetCurrentChanges(BaseCacheConnection)");
            // During a query rebuild, nothing is pushed to the connection.
            if (_lockSaving)
            {
                return;
            }
            XmlDocument newDoc = OMWrapper.GetXMLForBase(baseEntry.Name);
            baseEntry.SetDataDictionaryChanges(newDoc.OuterXml);
        }

        private void SetCurrentChanges(BaseCacheItem baseEntry)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SetCurrentChanges(BaseCacheItem)");
            if (_lockSaving)
            {
                return;
            }
            XmlDocument newDoc = OMWrapper.GetXMLForBase(baseEntry.Name);
            // The text goes into the item's CCS file. Passing isCurrent as true clears the
            // wrapper's Modified flag only when the item is the connection shown in the tree.
            SetNewCCFileText(baseEntry.CCSFile, newDoc.InnerXml, baseEntry.Name == CurrentConnection);

            if (baseEntry.Connection != null)
            {
                // The connection, when present, receives the whole XmlDocument rather than its
                // text.
                baseEntry.Connection.SetDataDictionaryChanges(newDoc);
            }
        }

        /*
         *  This method applying changes made in the dd-file to the database.
         * 
         */
        private void ApplyDDChanges()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ApplyDDChanges()");
            BaseCacheConnection currentBase = GetCurrentBase();
            // Without a current base, there is nothing to apply.
            if (currentBase != null)
            {
                XmlDocument newDoc = OMWrapper.GetXMLForBase(currentBase.Name);
                currentBase.SetDataDictionaryChanges(newDoc.OuterXml);
            }
        }

        private void CollapseTreeNode(List<string> accessPath)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.CollapseTreeNode(List<string>)");
            TreeNode node = GetNode(accessPath);
            if (node != null)
            {
                // An unknown path is ignored; otherwise only this node collapses, and its subtree
                // keeps its own expansion state.
                node.Collapse();
            }
        }

        private BaseCacheConnection GetCurrentBase()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetCurrentBase()");
            BaseCacheConnection searchItem = null;


            // The current base is the DDConnection of the root node's BaseCacheItem. The result is
            // null when the tree is empty, the Tag is of another type, or no connection is set.
            if (treeView != null && treeView.Nodes.Count > 0)
            {
                TreeNode node = treeView.Nodes[0];
                if (node.Tag != null && node.Tag is Database.BaseCacheItem)
                {
                    Database.BaseCacheItem tag = node.Tag as Database.BaseCacheItem;
                    searchItem = tag.DDConnection;
                }

            }
            return searchItem;
        }

        private void OMWrapper_ImportFile(string fileName, string baseName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl");

            string fileContent = null;
            try
            {
                // Read failures are logged and rethrown, so the caller sees the original
                // exception.
                fileContent = System.IO.File.ReadAllText(fileName);
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
                throw;
            }

            OMWrapper_ImportFromString(fileContent, baseName);
        }

        private void OMWrapper_ImportFromString(string fileContent, string baseName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.OMWrapper_ImportFromString(string, string)");

            // Null arguments throw, but a missing wrapper makes the import return silently.
            if (fileContent == null)
            {
                throw new ArgumentNullException("fileContent");
            }
            if (baseName == null)
            {
                throw new ArgumentNullException("baseName");
            }

            if (OMWrapper == null)
            {
                return;
            }

            BaseCacheConnection currentConnection = null;
            // The first connection whose name matches exactly is used; if none matches, nothing is
            // imported and no error is raised.
            foreach (BaseCacheConnection entry in connections)
            {
                if (string.Equals(entry.Name, baseName))
                {
                    currentConnection = entry;
                    break;
                }
            }

            if(currentConnection != null)
            {
                // The imported text replaces the DD file content, and DdFileLoaded is cleared so
                // the reload reads that content. The forced Save then writes the wrapper's XML
                // back to every connection and file.
                currentConnection.DDFile.TemplateContent = fileContent;
                currentConnection.DdFileLoaded = false;
                LoadCurrentBase(currentConnection, true);
                Save(true);
            }
        }

        private void OMWrapper_ExportFile(string fileName, string baseName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.OMWrapper_ExportFile(string, string)");

            // Both arguments are checked before any work, and a null argument throws.
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            if (baseName == null)
            {
                throw new ArgumentNullException("baseName");
            }

            string fileContent = OMWrapper_ExportString(baseName);
            // A null export result, from a missing wrapper or an unknown base, writes no file. A
            // write failure is logged and rethrown.
            if(fileContent != null)
            {
                try
                {
                    System.IO.File.WriteAllText(fileName, fileContent);
                }
                catch (Exception e)
                {
                    Logger.Log(e.Message);
                    throw;
                }
            }
        }

        private string OMWrapper_ExportString(string baseName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.OMWrapper_ExportString(string)");

            if (OMWrapper == null)
            {
                return null;
            }

            // Pending wrapper changes are saved first, so the exported XML matches what the
            // connections hold.
            if (OMWrapper.IsDirty())
            {
                Save(false);
            }

            XmlDocument xmlDoc = OMWrapper.GetXMLForBase(baseName);

            if (xmlDoc == null)
            {
                return null;
            }

            return xmlDoc.OuterXml;
        }
        
        private void _OMWrapper_AllTabsClosed()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_AllTabsClosed()");
            try
            {
                // A failure in any subscriber is logged and not rethrown.
                if (AllDDTabsClosed != null)
                    AllDDTabsClosed();
            }
            catch (Exception)
            {
                Logger.Log("AllDDTabsClosed::Exeption Error");
            }
        }

        private void _OMWrapper_CreateNewQuery()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_CreateNewQuery()");
            TreeNode queryNodes = GetQueriesNode();
            // When no Queries group node exists, no query is created.
            if (queryNodes != null)
            {
                CreateNewQuery(queryNodes);
            }
        }

        private TreeNode GetQueriesNode()
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetQueriesNode()");
            if (treeView.Nodes.Count != 0)
            {
                TreeNode node2 = treeView.Nodes[0];
                // The group's key is the translated caption for "GROUP_CAPTION_QUERY", and the
                // matching child of the root is returned. The result is null when the tree is
                // empty or no such child exists.
                string str = _translations.GetString("GROUP_CAPTION_" + "Query".Replace(" ", "_").ToUpper()).ToString();
                if (node2.Nodes.ContainsKey(str))
                {
                    node2 = node2.Nodes[str];
                    return node2;
                }
            }
            return null;
        }

        private void SetNewCCFileText(CCPROJECTLib.ICCSFile file, string newText, bool isCurrent)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.SetNewCCFileText(ICCSFile, string, bool)");
            if (file == null)
            {
                return;
            }
            string temp = "";
            try
            {
                // If reading the current content fails, temp stays empty and the new text is still
                // written, unless the new text is also empty.
                temp = file.TemplateContent;
            }
            catch (Exception e)
            {
                Logger.Log("Read file error::" + e.Message);
            }

            // The content is written only when it differs, which avoids touching a file whose text
            // is already current.
            if (temp != newText)
            {
                file.TemplateContent = newText;
            }
            if (isCurrent)
            {
                // For the current base, Modified is cleared even when no write was needed.
                OMWrapper.Modified = false;
            }
        }

        private bool IsFileEditable(bool forse)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.IsFileEditable(bool)");
            BaseCacheConnection baseEntry = GetCurrentBase();
            // True only when the current base has a DD connection whose DD file exists and reports
            // itself editable.
            return baseEntry != null && baseEntry.DDConnection != null && baseEntry.DDConnection.DDFile != null && baseEntry.DDConnection.DDFile.IsEditable;
        }

        private bool IsFileEditableByConnection(string connectionName)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.IsFileEditableByConnection(string)");
            BaseCacheItem baseEntry = _baseChache.GetItem(connectionName);

            // A cached item is checked through its CCS file. Otherwise the DD file path is
            // resolved in the project, and a file entry is added there if it is absent.
            if (baseEntry != null)
            {
                return IsFileEditable(baseEntry.CCSFile, false);
            }

            string ddFilePath = GetDDFilePath(connectionName);

            ICCSFile file = _currentProject.Resources.Files.GetFile(ddFilePath);

            if (file == null)
            {
                file = _currentProject.Resources.Files.AddFile(ddFilePath);
            }
            return IsFileEditable(file, false);
        }

        private void _OMWrapper_UpdateOMEvent(object sender, UpdateOMEventArgs a)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl._OMWrapper_UpdateOMEvent(object, UpdateOMEventArgs)");
            // Only an event for the base currently loaded in the wrapper triggers a reload; events
            // for other bases are ignored.
            bool showCurrentBase = OMWrapper.DataDictionaryBase.Name.Equals(a.BaseName);
            if (showCurrentBase)
            {
                LoadCurrentBase(a.BaseName, false);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Three wrapper event handlers are detached so that the wrapper no longer calls into
            // this control after disposal.
            if (_OMWrapper != null)
            {
                OMWrapper.FieldNameChanged -= OMWrapper_EntryNameChanged;
                OMWrapper.AddEntry -= OMWrapper_NewEntryAdded;
                OMWrapper.EntryRemoved -= OMWrapper_EntryRemoved;
            }
            if (connections != null)
            {
                // Every connection is disposed, whatever the value of disposing; components are
                // disposed only when disposing is true.
                foreach (BaseCacheConnection connection in connections)
                {
                    connection.Dispose();
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed last, after the wrapper handlers and connections are
            // released.
            base.Dispose(disposing);
        }
    }
}
