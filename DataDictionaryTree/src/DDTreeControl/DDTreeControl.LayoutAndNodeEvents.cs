/*
 * Builds the tree control's child controls and context menus, and handles opening, renaming,
 * expanding and clicking tree nodes. Each node's Tag holds a BaseCacheItem (table or query) or a
 * BaseEntry (field), and GetAccessPath turns a node into the path list that OMWrapper uses to
 * fetch entries, open forms and broadcast selection. Several pieces of state are shared across
 * handlers: _cursors counts nested wait-cursor requests, _openedInMouseDown lets MouseDown and
 * NodeMouseDoubleClick avoid handling one double click twice, _clickedNode and _sourceNode live
 * from MouseDown to MouseUp, and COblectModelWrapper.TreeHandle is set during clicks and reset to
 * 0 on MouseUp. The helper functions walk the cached catalog, schema and table hierarchy to sort
 * table paths into queries, visible tables and tables to remove, and to apply sync commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DataDictionaryTree.Database;
using DD;
using DD.GUI;
using DataDictionaryTree.Database.Sync;

namespace DataDictionaryTree.DDTreeControl
{
    public partial class DDTreeControl : UserControl, _DDTreeControl
    {
        /// <summary>
        /// Creates and wires the tree, the hidden combo box and five context menus. Rename items in
        /// the table menu and the query menu share OnClick_Rename. mnuIsPK has CheckOnClick set, so
        /// a click both toggles Checked (raising CheckedChanged) and raises Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView = new System.Windows.Forms.TreeView();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this._cmRootStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddEntry = new System.Windows.Forms.ToolStripMenuItem();
            this._cmTableNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddField = new System.Windows.Forms.ToolStripMenuItem();
            this.sepAdd = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRemoveTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIsPK = new System.Windows.Forms.ToolStripMenuItem();
            this.resetDataDictionaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mnuQueryItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.sepQueriesOpen = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemQRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemQDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuQueriesGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItemQGAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTableItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetDataDictionaryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._cmRootStrip.SuspendLayout();
            this._cmTableNode.SuspendLayout();
            this.mnuQueryItem.SuspendLayout();
            this.mnuQueriesGroup.SuspendLayout();
            this.mnuTableItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.LabelEdit = true;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = false;
            this.treeView.ShowRootLines = false;
            this.treeView.Size = new System.Drawing.Size(250, 300);
            this.treeView.TabIndex = 100;
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.onMouseClick);
            this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tree_LabelChanged);
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeCollapse);
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseUp);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.MouseEnter += new System.EventHandler(this.treeView_MouseEnter);
            this.treeView.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.treeView_PreviewKeyDown);
            this.treeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseMove);
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            this.treeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_BeforeLabelEdit);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
            this.treeView.MouseLeave += new System.EventHandler(this.treeView_MouseLeave);
            // 
            // comboBox
            // 
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(0, 0);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(265, 21);
            this.comboBox.TabIndex = 102;
            this.comboBox.Visible = false;
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // _cmRootStrip
            // 
            this._cmRootStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddEntry});
            this._cmRootStrip.Name = "_TreeContextManuStrip";
            this._cmRootStrip.Size = new System.Drawing.Size(129, 26);
            this._cmRootStrip.Opening += new System.ComponentModel.CancelEventHandler(this._cmRootStrip_Opening);
            // 
            // mnuAddEntry
            // 
            this.mnuAddEntry.Name = "mnuAddEntry";
            this.mnuAddEntry.Size = new System.Drawing.Size(128, 22);
            this.mnuAddEntry.Text = "&Add Table";
            this.mnuAddEntry.Click += new System.EventHandler(this.OnClick_AddTable);
            // 
            // _cmTableNode
            // 
            this._cmTableNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddField,
            this.sepAdd,
            this.mnuRemoveTable,
            this.mnuRename,
            this.mnuIsPK,
            this.resetDataDictionaryToolStripMenuItem});
            this._cmTableNode.Name = "_cmTableNode";
            this._cmTableNode.Size = new System.Drawing.Size(187, 142);
            this._cmTableNode.Opening += new System.ComponentModel.CancelEventHandler(this._cmTableNode_Opening);
            this._cmTableNode.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this._cmTableNode_Closing);
            // 
            // mnuAddField
            // 
            this.mnuAddField.Name = "mnuAddField";
            this.mnuAddField.Size = new System.Drawing.Size(186, 22);
            this.mnuAddField.Text = "&Add New Field";
            this.mnuAddField.Click += new System.EventHandler(this.mnuAddField_Click);
            // 
            // sepAdd
            // 
            this.sepAdd.Name = "sepAdd";
            this.sepAdd.Size = new System.Drawing.Size(183, 6);
            // 
            // mnuRemoveTable
            // 
            this.mnuRemoveTable.Name = "mnuRemoveTable";
            this.mnuRemoveTable.Size = new System.Drawing.Size(186, 22);
            this.mnuRemoveTable.Text = "&Delete";
            this.mnuRemoveTable.Click += new System.EventHandler(this.onClick_RemoveTable);
            // 
            // mnuRename
            // 
            this.mnuRename.Name = "mnuRename";
            this.mnuRename.Size = new System.Drawing.Size(186, 22);
            this.mnuRename.Text = "&Rename";
            this.mnuRename.Click += new System.EventHandler(this.OnClick_Rename);
            // 
            // mnuIsPK
            // 
            this.mnuIsPK.CheckOnClick = true;
            this.mnuIsPK.Name = "mnuIsPK";
            this.mnuIsPK.Size = new System.Drawing.Size(186, 22);
            this.mnuIsPK.Text = "Is Primary Key";
            this.mnuIsPK.CheckedChanged += new System.EventHandler(this.mnuIsPK_CheckedChanged);
            this.mnuIsPK.Click += new System.EventHandler(this.mnuIsPK_Click);
            // 
            // resetDataDictionaryToolStripMenuItem
            // 
            this.resetDataDictionaryToolStripMenuItem.Name = "resetDataDictionaryToolStripMenuItem";
            this.resetDataDictionaryToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.resetDataDictionaryToolStripMenuItem.Text = "Reset Data Dictionary";
            this.resetDataDictionaryToolStripMenuItem.Click += new System.EventHandler(this.resetDataDictionaryToolStripMenuItem_Click);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mnuQueryItem
            // 
            this.mnuQueryItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemOpen,
            this.sepQueriesOpen,
            this.mnuItemQRename,
            this.mnuItemQDelete});
            this.mnuQueryItem.Name = "mnuQueryItem";
            this.mnuQueryItem.Size = new System.Drawing.Size(118, 76);
            this.mnuQueryItem.Opening += new System.ComponentModel.CancelEventHandler(this.mnuQueryItem_Opening);
            // 
            // mnuItemOpen
            // 
            this.mnuItemOpen.Name = "mnuItemOpen";
            this.mnuItemOpen.Size = new System.Drawing.Size(117, 22);
            this.mnuItemOpen.Text = "Open";
            this.mnuItemOpen.Click += new System.EventHandler(this.mnuItemOpen_Click);
            // 
            // sepQueriesOpen
            // 
            this.sepQueriesOpen.Name = "sepQueriesOpen";
            this.sepQueriesOpen.Size = new System.Drawing.Size(114, 6);
            // 
            // mnuItemQRename
            // 
            this.mnuItemQRename.Name = "mnuItemQRename";
            this.mnuItemQRename.Size = new System.Drawing.Size(117, 22);
            this.mnuItemQRename.Text = "Rename";
            this.mnuItemQRename.Click += new System.EventHandler(this.OnClick_Rename);
            // 
            // mnuItemQDelete
            // 
            this.mnuItemQDelete.Name = "mnuItemQDelete";
            this.mnuItemQDelete.Size = new System.Drawing.Size(117, 22);
            this.mnuItemQDelete.Text = "Delete";
            this.mnuItemQDelete.Click += new System.EventHandler(this.mnuItemQDelete_Click);
            // 
            // mnuQueriesGroup
            // 
            this.mnuQueriesGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemQGAdd});
            this.mnuQueriesGroup.Name = "mnuQueriesGroup";
            this.mnuQueriesGroup.Size = new System.Drawing.Size(144, 26);
            this.mnuQueriesGroup.Opening += new System.ComponentModel.CancelEventHandler(this.mnuQueriesGroup_Opening);
            // 
            // mnuItemQGAdd
            // 
            this.mnuItemQGAdd.Name = "mnuItemQGAdd";
            this.mnuItemQGAdd.Size = new System.Drawing.Size(143, 22);
            this.mnuItemQGAdd.Text = "Create Query";
            this.mnuItemQGAdd.Click += new System.EventHandler(this.mnuItemQGAdd_Click);
            // 
            // mnuTableItem
            // 
            this.mnuTableItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetDataDictionaryToolStripMenuItem1});
            this.mnuTableItem.Name = "mnuTableItem";
            this.mnuTableItem.Size = new System.Drawing.Size(187, 26);
            this.mnuTableItem.Opening += new System.ComponentModel.CancelEventHandler(this.mnuTableItem_Opening);
            // 
            // resetDataDictionaryToolStripMenuItem1
            // 
            this.resetDataDictionaryToolStripMenuItem1.Name = "resetDataDictionaryToolStripMenuItem1";
            this.resetDataDictionaryToolStripMenuItem1.Size = new System.Drawing.Size(186, 22);
            this.resetDataDictionaryToolStripMenuItem1.Text = "Reset Data Dictionary";
            this.resetDataDictionaryToolStripMenuItem1.Click += new System.EventHandler(this.resetDataDictionaryToolStripMenuItem1_Click);
            // 
            // DDTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.comboBox);
            this.Name = "DDTreeControl";
            this.Size = new System.Drawing.Size(250, 300);
            this.Load += new System.EventHandler(this.DDTreeControl_Load);
            this.Resize += new System.EventHandler(this.DDTreeControl_Resize);
            this._cmRootStrip.ResumeLayout(false);
            this._cmTableNode.ResumeLayout(false);
            this.mnuQueryItem.ResumeLayout(false);
            this.mnuQueriesGroup.ResumeLayout(false);
            this.mnuTableItem.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region [====== Functions ======]
        
        /// <summary>
        /// Walks exactly three levels of ChildItems below baseItem and adds one path per
        /// third-level item, built from the three names. A null ChildItems at any level skips that
        /// branch, so an empty hierarchy gives an empty list, never null.
        /// </summary>
        private List<List<string>> GetTablesPaths(BaseCacheItem baseItem)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetTablesPaths(BaseCacheItem)");
            List<List<string>> tableNamesList = new List<List<string>>();
            if (baseItem.ChildItems != null)
            {
                foreach (BaseCacheItem item in baseItem.ChildItems)
                {
                    if (item.ChildItems != null)
                    {
                        foreach (BaseCacheItem subItem in item.ChildItems)
                        {
                            if (subItem.ChildItems != null)
                            {
                                foreach (BaseCacheItem fieldItem in subItem.ChildItems)
                                {
                                    tableNamesList.Add(COblectModelWrapper.AccessPath(item.Name, subItem.Name,
                                                                                      fieldItem.Name));
                                }
                            }
                        }
                    }
                }
            }

            return tableNamesList;
        }

        /// <summary>
        /// Delegates with showMerge set to false.
        /// </summary>
        private void PerformSyncMoveRemove(BaseCacheConnection baseItem)
        {
            PerformSyncMoveRemove(baseItem, false);
        }

        /// <summary>
        /// A null connection does nothing. The visitor is filled with commands by
        /// OMWrapper.SyncDatabase. Only when at least one command was collected are they executed
        /// and the regenerated XML written back, and the write happens only when XML came back and
        /// the connection's DD file exists and is editable.
        /// </summary>
        private void PerformSyncMoveRemove(BaseCacheConnection baseItem, bool showMerge)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.PerformSyncMoveRemove(BaseCacheConnection, bool)");
            if (baseItem == null) return;
            ISyncCommandsFactory commandsFactory = new SyncCommandsFactory(OMWrapper, baseItem.Name);
            DataDictionaryTree.Database.Sync.SyncBaseCacheVisitor visitor = new DataDictionaryTree.Database.Sync.SyncBaseCacheVisitor(baseItem, commandsFactory);
            OMWrapper.SyncDatabase(baseItem.Name, visitor);
            if (visitor.SyncCommands.Count > 0)
            {
                visitor.SyncCommands.Execute();
                XmlDocument newDoc = OMWrapper.GetXMLForBase(baseItem.Name);
                if (newDoc != null && baseItem.DDFile != null && baseItem.DDFile.IsEditable)
                {
                    baseItem.DDFile.TemplateContent = newDoc.OuterXml;
                    baseItem.DDFile.Save();
                }
            }                
        }
 
        /// <summary>
        /// Linear scan that returns true on the first item whose Equals accepts the path list. An
        /// empty list returns false.
        /// </summary>
        public static bool ListContainsPath(List<string> accessPath, List<ListViewTableItem> listOfItems)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.ListContainsPath(List<string>, List<ListViewTableItem>)");
            foreach (ListViewTableItem item in listOfItems)
            {
                if (item.Equals(accessPath))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sorts every table path under baseItem into one of three output lists, or into none.
        /// Paths whose ddtabletype is "Query" go to oldQueryPathes. Other paths count as existing
        /// only if OMWrapper has an entry for them and the connection's CCS XML contains a matching
        /// table element. Missing tables go to tablesRorRemove. Existing tables that pass the
        /// catalog, schema and type filters go to oldVisibleOMWTables.
        /// </summary>
        private void GetQueriesXmlFillCollections(BaseCacheItem baseItem, List<List<string>> oldQueryPathes, List<ListViewTableItem> oldVisibleOMWTables, List<List<string>> tablesRorRemove)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetQueriesXmlFillCollections(BaseCacheItem, List<List<string>>, List<ListViewTableItem>, List<List<string>>)");
            List<List<string>> tables = GetTablesPaths(baseItem);
            foreach (var t in tables)
            {
                BaseCacheItem tableItem = GetItem(t, baseItem);
                // Type defaults to "TABLE" when the property is missing. All comparisons below are
                // exact and case-sensitive.
                string tableType = "TABLE";
                if (tableItem.Properties != null && tableItem.Properties.ContainsKey("ddtabletype"))
                {
                    tableType = tableItem.Properties["ddtabletype"];
                }
                bool isQuery = tableType == "Query";
                if (isQuery)
                {
                    oldQueryPathes.Add(t);
                }
                else
                {
                    bool exists = _OMWrapper.GetEntry(baseItem.Name, t) != null;
                    if (exists)
                    {
                        // With no CCS file, or CCS content that fails to parse or query, the table
                        // is treated as missing and is queued for removal below.
                        if (baseItem.CCSFile != null)
                        {
                            try
                            {
                                string ccsContent = baseItem.CCSFile.TemplateContent;
                                XmlDocument ccsDocument = new XmlDocument();
                                ccsDocument.LoadXml(ccsContent);
                                // Paths are ordered catalog, schema, table, as indexed here.
                                string table = t[2];
                                string schema = t[1];
                                string catalog = t[0];
                                // Selects the table element nested under the catalog and schema
                                // elements whose name attributes equal the path's three parts.
                                string xpath = "//catalog[@name='" + catalog + "']/schemas/schema[@name='" + schema +
                                               "']/tables/table[@name='" + table + "']";
                                XmlNode ccsNode = ccsDocument.SelectSingleNode(xpath);
                                if (ccsNode == null)
                                {
                                    exists = false;
                                }
                            }
                            catch (Exception)
                            {
                                exists = false;
                            }
                        }
                        else
                        {
                            exists = false;
                        }
                    }
                    if (exists)
                    {
                        //filter by tables settings
                        bool isEligibleTable = true;
                        // The filters are checked in order and the first failing one decides. An
                        // empty Catalog or Schema on baseItem means no filter on that part.
                        if (!string.IsNullOrEmpty(baseItem.Catalog) && baseItem.Catalog != t[0])
                        {
                            isEligibleTable = false;
                        }
                        else if (!string.IsNullOrEmpty(baseItem.Schema) && baseItem.Schema != t[1])
                        {
                            isEligibleTable = false;
                        }
                        else if (!baseItem.ShowSystem && tableType == "SYSTEM")
                        {
                            isEligibleTable = false;
                        }
                        else if (!baseItem.ShowSystemViews && tableType == "SYSTEM VIEW")
                        {
                            isEligibleTable = false;
                        }
                        else if (!baseItem.ShowViews && tableType == "VIEW")
                        {
                            isEligibleTable = false;
                        }
                        if (isEligibleTable)
                        {
                            oldVisibleOMWTables.Add(new ListViewTableItem(t, baseItem.Name, tableType));
                        }
                        else
                        {
                            // A filtered-out table is removed only when its catalog or schema is
                            // no longer known to the connection. If both are still present and a
                            // schema matches on both name and catalog, the path goes into no list
                            // at all. Example: baseItem.Catalog is "A" and t[0] is "B", and the
                            // connection still lists catalog "B" and a matching schema, so t is
                            // neither shown nor removed.
                            if (!baseItem.Connection.Catalogs.Contains(t[0]))
                            {
                                tablesRorRemove.Add(t);
                            }
                            else if (!baseItem.Connection.Schemas.Contains(t[1]))
                            {
                                tablesRorRemove.Add(t);
                            }
                            else
                            {
                                bool schemaExists = false;
                                // Unlike the Contains checks above, this comparison ignores case
                                // and requires the schema's catalog to match as well.
                                for (int j = 0; j < baseItem.Connection.Schemas.Count; j++)
                                {
                                    CCDB.IDefSchema schema = baseItem.Connection.Schemas[j];
                                    if (schema.Name.ToLower() == t[1].ToLower() && schema.Catalog.ToLower() == t[0].ToLower())
                                    {
                                        schemaExists = true;
                                        break;
                                    }
                                }

                                if (!schemaExists)
                                {
                                    tablesRorRemove.Add(t);
                                }
                            }
                        }
                    }
                    else
                    {
                        tablesRorRemove.Add(t);
                    }
                }
            }
        }        

        /// <summary>
        /// Appends a counter to the original name, not to the previous candidate. Example: "Query"
        /// with {"Query", "Query1"} tries "Query1", then "Query2", and returns "Query2". A name not
        /// in the list is returned unchanged.
        /// </summary>
        private static string GetNewQueryName(string queryName, List<string> tableNames)
        {
            Logger.Log("DataDictionaryTree.DDTreeControl.DDTreeControl.GetNewQueryName(string, List<string>)");
            int counter = 1;
            string result = queryName;
            while (tableNames.Contains(result))
            {
                result = queryName + counter;
                counter++;
            }

            return result;
        }

        /// <summary>
        /// Each call must be paired with SetDefaultCursor. The counter lets nested operations keep
        /// the wait cursor until the outermost one finishes.
        /// </summary>
        private void SetWaitCursor()
        {
            _cursors++;
            if (this.Cursor != Cursors.WaitCursor)
            {
                this.Cursor = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// The default cursor comes back only when the count reaches zero. Clamping to 0 means
        /// extra calls cannot push the count negative and swallow a later SetWaitCursor.
        /// </summary>
        private void SetDefaultCursor()
        {
            _cursors--;
            if (_cursors <= 0)
            {
                this.Cursor = this.DefaultCursor;
                _cursors = 0;
            }
        }
        
        #endregion [====== Functions ======]
        #region [===== MenuEvents ======]

        /// <summary>
        /// Creates a query under the selected node. Nothing happens when no node is selected.
        /// </summary>
        private void mnuItemQGAdd_Click(object sender, EventArgs e)
        {
            if (treeView.SelectedNode == null)
            {
                return;
            }
            CreateNewQuery(treeView.SelectedNode);
        }

        private void mnuItemOpen_Click(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                OpenNode(treeView.SelectedNode, true);
            }
        }

        /// <summary>
        /// Acts on the selected node, which onMouseClick sets to the right-clicked node before the
        /// menu opens.
        /// </summary>
        private void mnuItemQDelete_Click(object sender, EventArgs e)
        {
            RemoveNode(treeView.SelectedNode);
        }

        /// <summary>
        /// Only nodes tagged with a query item are deleted. Tables, fields and untagged nodes are
        /// ignored.
        /// </summary>
        private void RemoveNode(TreeNode node)
        {
            if (node == null) return;
            if (node.Tag != null && node.Tag is Database.BaseCacheItem)
            {
                Database.BaseCacheItem ddItem = node.Tag as Database.BaseCacheItem;
                if (ddItem.IsQuery)
                {
                    BaseCacheConnection ddConnection = ddItem.DDConnection;
                    string[] accessPath = ddItem.GetPath(false);
                    RemoveItemByAccessPath(ddConnection, ddItem.IsQuery, accessPath);
                }
            }
        }

        /// <summary>
        /// Paths shorter than three parts, and non-query items, are ignored. The entry is deleted
        /// before the XML is regenerated, so the stored data dictionary no longer contains it when
        /// the queries are reloaded.
        /// </summary>
        private void RemoveItemByAccessPath(BaseCacheConnection baseEntry, bool isQuery, string[] path)
        {
            if (baseEntry == null || path == null) return;
            if (path.Length < 3) return;
            if (isQuery)
            {
                OMWrapper.DeleteEntry(new List<string>(path), baseEntry.Name);
                XmlDocument newDoc = OMWrapper.GetXMLForBase(baseEntry.Name);
                baseEntry.SetDataDictionaryChanges(newDoc.OuterXml);
                ReloadQueries();
            }
        }

        /// <summary>
        /// force is true for explicit opens (Enter, double click, Open menu) and false for a single
        /// click. Nodes being renamed are skipped so the edit is not interrupted. The wait cursor
        /// is raised here and restored at the end.
        /// </summary>
        private void OpenNode(TreeNode node, bool force)
        {
            if (node == null || node.IsEditing)
            {
                return;
            }
            SetWaitCursor();
            if (node.Tag != null && node.Tag is Database.BaseCacheItem)
            {
                Database.BaseCacheItem ddItem = node.Tag as Database.BaseCacheItem;
                List<string> accessPath = GetAccessPath(node);
                // For a single click the DD-file check is skipped through short-circuiting. A
                // forced open also needs the connection's DD file to exist and its CCS file to
                // pass IsFileEditable.
                if (ddItem.Editable && ddItem.DDConnection != null && (!force || (ddItem.DDConnection.DDFile != null && IsFileEditable(ddItem.DDConnection.DDFile.CcsFile, force))))
                {
                    if (force)
                    {
                        OnOnClickItem();
                    }
                    try
                    {
                        // Opening proceeds only if AddTable reports success. Queries open in the
                        // VQB form, and everything else opens in the item form. Exceptions are
                        // shown to the user.
                        if (AddTable(node, force))
                        {
                            if (ddItem.IsQuery)
                            {
                                OMWrapper.OpenVQBForm(accessPath, force, false);
                            }
                            else
                            {
                                OMWrapper.OpenItemInForm(accessPath, force);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            else if (node.Tag is BaseEntry)
            {
                // Field nodes get their path from the parent node's path plus the node's own Name.
                // Errors on this branch are caught and ignored.
                List<string> parentPath = GetAccessPath(node.Parent);
                parentPath.Add(node.Name);
                if (force)
                {
                    OnOnClickItem();
                }
                try
                {
                    if (AddTable(node, force))
                    {
                        _OMWrapper.GetEntry(parentPath);
                        OMWrapper.OpenItemInForm(parentPath, force);
                    }
                }
                catch(Exception)
                {
                }
            }
            SetDefaultCursor();
        }

        /// <summary>
        /// Enter opens the selected node with force. For four-part paths (field level) the control
        /// unsubscribes from SelectedItemChanged around FireSelectionChanged, so its own handler is
        /// not run by this broadcast, and then subscribes again.
        /// </summary>
        private void treeView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (treeView.SelectedNode != null)
                {
                    bool hasSubscription = false;
                    List<string> accessPath = GetAccessPath(treeView.SelectedNode);
                    if (accessPath.Count == 4)
                    {
                        hasSubscription = true;
                        OMWrapper.SelectedItemChanged -= _OMWrapper_SelectedItemChanged;
                    }
                    OpenNode(treeView.SelectedNode, true);
                    OMWrapper.FireSelectionChanged(treeView, accessPath, true, true);
                    if (hasSubscription)
                    {
                        OMWrapper.SelectedItemChanged += _OMWrapper_SelectedItemChanged;
                    }
                }
            }
        }

        /// <summary>
        /// When adding fields is disabled, only children of a tagged Query node may be renamed.
        /// Otherwise renaming is cancelled for paths shorter than three parts and for children of a
        /// Query node with no Tag.
        /// </summary>
        private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            List<string> accessPath = GetAccessPath(e.Node);
            if (ID.IsAddingFieldsDisabled)
            {
                e.CancelEdit = true;
                if (e.Node.Parent != null && e.Node.Parent.ImageKey == "Query" && e.Node.Parent.Tag != null)
                {
                    e.CancelEdit = false;
                }
                return;
            }
            if (accessPath.Count < 3)
            {
                e.CancelEdit = true;
            }
            if (e.Node.Parent != null && e.Node.Parent.ImageKey == "Query" && e.Node.Parent.Tag == null)
            {
                e.CancelEdit = true;
            }
        }
        
        /// <summary>
        /// Right clicks are left to the context menu. Left clicks record the tree handle and do a
        /// non-forced open.
        /// </summary>
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            _openedInMouseDown = false;
            if (e.Button == MouseButtons.Right) return;
            COblectModelWrapper.TreeHandle = GetHandle();
            OpenNode(e.Node, false);
        }

        /// <summary>
        /// If MouseDown already dispatched this double click, the flag is cleared and this event is
        /// ignored, so the node opens only once. Clicks that do not hit the node's area are
        /// ignored.
        /// </summary>
        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (_openedInMouseDown)
            {
                _openedInMouseDown = false;
                return;
            }
            if (e.Button == MouseButtons.Right || HitTestNode(e.Location, e.Node) == null)
            {
                return;
            }
            bool hasSubscription = false;
            List<string> accessPath = GetAccessPath(e.Node);
            // Nodes whose own path is empty get a path built from the parent's path plus the node
            // Name, so the four-part field check below still applies.
            if (accessPath.Count == 0 && e.Node.Parent != null)
            {
                accessPath = GetAccessPath(e.Node.Parent);
                accessPath.Add(e.Node.Name);
            }

            if (accessPath != null && accessPath.Count == 4)
            {
                hasSubscription = true;
                OMWrapper.SelectedItemChanged -= _OMWrapper_SelectedItemChanged;
            }

            COblectModelWrapper.TreeHandle = GetHandle();
            OpenNode(e.Node, true);
            // An untagged Query node already open in a view is collapsed while the control is
            // active, and a "Loading..." placeholder is added if it has no children, so it can be
            // expanded again. This is the placeholder that ChildNodesIsNotLoaded looks for.
            if (e.Node.ImageKey == "Query" && e.Node.Tag == null)
            {
                if (OMWrapper.IsTableOpenedInView(accessPath))
                {
                    if (_isActive)
                    {
                        e.Node.Collapse();
                        if (e.Node.Nodes.Count == 0)
                        {
                            e.Node.Nodes.Add("Loading...", "Loading...");
                        }
                    }
                }
            }

            if (hasSubscription)
            {
                OMWrapper.SelectedItemChanged += _OMWrapper_SelectedItemChanged;
            }
        }
       
        /// <summary>
        /// Right-clicking selects the node under the pointer, so menu handlers that read
        /// SelectedNode act on the clicked node.
        /// </summary>
        private void onMouseClick(object sender, MouseEventArgs e)
        {
            _openedInMouseDown = false;
            if (e.Button == MouseButtons.Right && sender.Equals(treeView))
            {
                TreeNode item = treeView.GetNodeAt(e.Location);
                if (item != null)
                {
                    treeView.SelectedNode = item;
                }
            }
        }

        /// <summary>
        /// The flag is reset before dispatching, so the direct call below runs. It is then set so
        /// the following NodeMouseDoubleClick event is skipped. _clickedNode keeps the hit node,
        /// but _sourceNode is cleared for paths shorter than three parts.
        /// </summary>
        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            _openedInMouseDown = false;
            _clickedNode = _sourceNode = treeView.HitTest(e.X, e.Y).Node;
            if (e.Clicks != 1)
            {
                treeView_NodeMouseDoubleClick(sender, new TreeNodeMouseClickEventArgs(_sourceNode, MouseButtons.Left, 2, e.X, e.Y));
                _openedInMouseDown = true;
            }
            if (_sourceNode != null)
            {
                List<string> accessPath = GetAccessPath(_sourceNode);
                if (accessPath == null || accessPath.Count < 3)
                {
                    _sourceNode = null;
                }
            }
        }

        /// <summary>
        /// Broadcasts the selection of the node pressed in MouseDown, then clears both node fields
        /// and resets TreeHandle to 0, ending the state set by the click handlers.
        /// </summary>
        private void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (_clickedNode != null)
            {
                OMWrapper.FireSelectionChanged(treeView, GetAccessPath(_clickedNode), true, false);
            }
            _clickedNode = _sourceNode = null;
            COblectModelWrapper.TreeHandle = 0;
        }

        /// <summary>
        /// Loads field nodes lazily, and only for a cache item whose children are not yet loaded.
        /// If OMWrapper has no entry or an empty one, AddTable is called and the entry is fetched
        /// again. Existing children, such as a placeholder, are cleared before the fields are
        /// added.
        /// </summary>
        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            //expanding table
            if (e.Node.Tag != null && e.Node.Tag is Database.BaseCacheItem)
            {
                Database.BaseCacheItem ddItem = e.Node.Tag as Database.BaseCacheItem;
                if (!ddItem.ChildrenLoaded)
                {
                    SetWaitCursor();
                    List<string> accessPath = GetAccessPath(e.Node);
                    BaseEntry tableEntry = _OMWrapper.GetEntry(accessPath);
                    if (tableEntry == null || tableEntry.ChildItems.Count == 0)
                    {
                        AddTable(e.Node);
                        tableEntry = _OMWrapper.GetEntry(accessPath);
                    }
                    e.Node.Nodes.Clear();
                    if (tableEntry != null)
                    {
                        foreach (BaseEntry entry in tableEntry.ChildItems)
                        {
                            entry.Parent = tableEntry;
                            TreeNode node = null;
                            bool isPrimaryKey = false;
                            bool isForeignKey = false;
                            // Property values that do not parse as a boolean leave the flag false.
                            // A primary key takes precedence over a foreign key for the icon.
                            if (entry.Properties.ContainsKey("ddprimarykey"))
                            {
                                bool.TryParse(entry.Properties["ddprimarykey"].value.ToString(), out isPrimaryKey);
                            }
                            if (entry.Properties.ContainsKey("ddforeignkey"))
                            {
                                bool.TryParse(entry.Properties["ddforeignkey"].value.ToString(), out isForeignKey);
                            }

                            if (isPrimaryKey)
                            {
                                node = e.Node.Nodes.Add(entry.AccessName, entry.AccessName, "primarykey", "primarykey");
                            }
                            else if (isForeignKey)
                            {
                                node = e.Node.Nodes.Add(entry.AccessName, entry.AccessName, "foreignkey", "foreignkey");
                            }
                            else
                            {
                                // Each field node uses AccessName as both key and text, holds its
                                // entry in Tag, and shares the table-node context menu.
                                node = e.Node.Nodes.Add(entry.AccessName, entry.AccessName, "field", "field");
                            }
                            node.Tag = entry;
                            node.ContextMenuStrip = _cmTableNode;
                        }
                    }
                    SetDefaultCursor();
                }
            }
        }

        /// <summary>
        /// True only for a table-level node (a three-part path) whose single child is the
        /// "Loading..." placeholder. A null node returns false.
        /// </summary>
        private bool ChildNodesIsNotLoaded(TreeNode treeNode)
        {
            if (treeNode == null)
            {
                return false;
            }
            List<string> accesspath = GetAccessPath(treeNode);
            return accesspath.Count == 3 && treeNode.Nodes.Count == 1 && treeNode.Nodes[0].Name == "Loading...";
        }

        #endregion [===== MenuEvents ======]
    }
}
