/*
 * Builds and maintains the data dictionary tree view: it loads field nodes under a node on demand,
 * validates and applies label renames, configures the context menus, starts drag operations,
 * handles F2 and Delete, and creates new queries. Most handlers start from the selected node, turn
 * it into an access path with GetAccessPath, and use the path length to decide what to do. Three
 * parts mean the table level and four parts the field level. Changes go to the object model
 * through OMWrapper and are then recorded with SetCurrentChanges. The rest of the file forwards
 * the _DDTreeControl interface members to the UserControl base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using DataDictionaryTree.Database;

namespace DataDictionaryTree.DDTreeControl
{
    public partial class DDTreeControl : UserControl, _DDTreeControl
    {
        /// <summary>
        /// Rebuilds the children of a node as field nodes, but only when ChildNodesIsNotLoaded
        /// reports they are missing; otherwise it does nothing, not even BeginUpdate. Each field
        /// gets an icon key from its properties. When the object model already has an entry for the
        /// parent path, each field and all of its properties are also copied into the model. The
        /// nodes are collected in an array and added with a single AddRange between BeginUpdate and
        /// EndUpdate, so the tree is not redrawn once per field.
        /// </summary>
        private void FillChildsInNode(TreeNode treeNode)
        {
            List<string> accessPath = new List<string>();
            // The empty list made on the previous line is discarded and replaced by the computed
            // path.
            accessPath = GetAccessPath(treeNode);
            if (ChildNodesIsNotLoaded(treeNode))
            {
                treeView.BeginUpdate();
                // Removes any existing children, such as the "Loading..." placeholder that
                // treeView_BeforeCollapse can add, before the real field nodes are inserted.
                treeNode.Nodes.Clear();

                List<BaseCacheItem> tableFields = new List<BaseCacheItem>();
                tableFields = GetFields(accessPath);
                // The array is sized to the field count, and i is advanced once per field, so
                // every slot is filled before AddRange.
                TreeNode[] fieldsNodes = new TreeNode[tableFields.Count];
                int i = 0;
                foreach (BaseCacheItem field in tableFields)
                {
                    // Copies the parent path so that adding the field name does not change
                    // accessPath, which later iterations and the model calls still use.
                    List<string> fieldtPath = new List<string>(accessPath);
                    fieldtPath.Add(field.Name);
                    Dictionary<string, string> props = new Dictionary<string, string>();
                    props = new Dictionary<string, string>(GetProperties(fieldtPath));
                    string fieldIconSetString = "field";
                    // The check compares against lowercase "true", so "True" and "TRUE" also
                    // match. The foreign key test runs second and wins: a field flagged as both a
                    // primary and a foreign key gets the "foreignkey" icon.
                    if (props.ContainsKey("ddprimarykey") && props["ddprimarykey"].ToLower() == bool.TrueString.ToLower())
                    {
                        fieldIconSetString = "primarykey";
                    }
                    if (props.ContainsKey("ddforeignkey") && props["ddforeignkey"].ToLower() == bool.TrueString.ToLower())
                    {
                        fieldIconSetString = "foreignkey";
                    }
 
                    fieldsNodes[i] = new TreeNode();
                    fieldsNodes[i].ImageKey = fieldIconSetString;
                    fieldsNodes[i].SelectedImageKey = fieldIconSetString;
                    fieldsNodes[i].ContextMenuStrip = this._cmTableNode;
                    fieldsNodes[i].Name = field.Name;
                    // Name keeps the raw field name, which access paths are built from. Text is
                    // only the display form, NormaliseName with false.
                    fieldsNodes[i].Text = OMWrapper.NormaliseName(field.Name, false);
                    // Fields are added to the model only when the parent entry exists there. The
                    // trailing false passed to AddNewEntry and ChangeProperty is passed the same
                    // way on every call in this loop.
                    if (OMWrapper.GetEntry(accessPath) != null)
                    {
                        OMWrapper.AddNewEntry(accessPath, fieldsNodes[i].Name, false);
                        foreach (KeyValuePair<string, string> pair in props)
                        {
                            OMWrapper.ChangeProperty(pair.Key, fieldtPath, pair.Value, CurrentConnection, false);
                        }
                    }
                    i++;
                }
                treeNode.Nodes.AddRange(fieldsNodes);
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Handles the end of a label edit. It checks the new name against the names it may clash
        /// with, renames the model entry and sets both the node's Name and Text itself. Every path
        /// sets CancelEdit, so the tree never keeps the raw text the user typed. Label is null when
        /// the user leaves the text unchanged or cancels the edit, and that case is simply
        /// cancelled.
        /// </summary>
        private void tree_LabelChanged(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label == null || !IsFileEditable(false))
            {
                e.CancelEdit = true;
                return;
            }
   
            List<string> accessPath = GetAccessPath(e.Node);
            if (accessPath == null)
            {
                return;
            }
            List<string> retList = null;
            // At the table level, the new name is checked against every table from GetAllTables;
            // below that, only against the sibling names from GetChildList. The last argument to
            // CheckNewName tells it the table case applies.
            if (accessPath.Count == 3)
            {
                retList = new List<string>();
                List<DD.GUI.TableInfo> list = OMWrapper.GetAllTables(false);
                foreach (DD.GUI.TableInfo info in list)
                {
                    retList.Add(info.Name);
                }
            }
            else
            {
                retList = GetChildList(accessPath);
            }
            // The result is 0 when the name is accepted, 1 for an empty label, 2 for a name that
            // already exists, and any other value for an invalid name. Each non-zero result shows
            // the matching translated alert.
            int check = _OMWrapper.CheckNewName(retList, e.Node.Name, e.Label, (accessPath.Count == 3));

            if (check == 0)
            {
                DD.GUI.BaseEntry entry;

                entry = _OMWrapper.GetEntry(accessPath);
                if (entry == null) // This must be table node
                {
                    // A node with no model entry is first added as a table, so that RenameEntry
                    // below has an entry to rename.
                    AddTable(e.Node, true);
                }
                // The model and the node Name get the form from NormaliseName with true. The
                // visible Text gets the form with false. For a typed label, these two forms may
                // differ.
                string normalizedLabel = OMWrapper.NormaliseName(e.Label, true);
                _OMWrapper.RenameEntry(accessPath, normalizedLabel);
                SetCurrentChanges();
                e.Node.Text = OMWrapper.NormaliseName(e.Label, false);
                e.Node.Name = normalizedLabel;
                // Cancels the edit even on success, so the tree does not overwrite the normalised
                // Text just set with the raw label.
                e.CancelEdit = true;
                return;
            }

            switch (check)
            {
                case 1:
                    MessageBox.Show(_translations.GetString("ALERT_EMPTY_LABEL").ToString(), _translations.GetString("ALERT_CAPTION").ToString());
                    break;
                case 2:
                    MessageBox.Show(_translations.GetString("ALERT_NAME_EXISTS").ToString(), _translations.GetString("ALERT_CAPTION").ToString());  
                    break;
                default:
                    MessageBox.Show(_translations.GetString("ALERT_INVALID_NAME").ToString(), _translations.GetString("ALERT_CAPTION").ToString());
                    break;
            }
            e.CancelEdit = true;
        }

        #region Menu handlers
        /// <summary>
        /// Starts an in-place edit of the selected node; the result arrives in tree_LabelChanged.
        /// </summary>
        private void OnClick_Rename(object sender, EventArgs e)
        {
            treeView.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Adds a new custom table under the selected node. The table type is copied from the
        /// selected node's ImageKey. The table is marked "ddiscustom" both in the model and in the
        /// cached item. A first field is then created, named by the translated FIELD_COUNTER text
        /// and flagged as required, unique, primary key and autonumber. Finally, if a child node
        /// with the new name has appeared under the selection, that child is selected.
        /// </summary>
        private void OnClick_AddTable(object sender, EventArgs e)
        {
            // The selected node's path is copied into a new list, because the list is extended
            // with the new table name below.
            List<string> parentNodePath = new List<string>(GetAccessPath(treeView.SelectedNode, true));
            string newEntryName = GetStrNewEntry(parentNodePath);
            _OMWrapper.AddNewEntry(parentNodePath, newEntryName);
            parentNodePath.Add(newEntryName);

            _OMWrapper.ChangeProperty("ddtabletype", parentNodePath, treeView.SelectedNode.ImageKey);
            _OMWrapper.ChangeProperty("ddiscustom", parentNodePath,"true");
            // The cached item is updated by hand so that its Properties dictionary agrees with the
            // model. A missing dictionary is created first. An existing "ddiscustom" value is
            // overwritten rather than added twice, which would throw.
            BaseCacheItem item = GetItem(parentNodePath);
            if (item != null)
            {
                if (item.Properties == null)
                {
                    item.Properties = new Dictionary<string, string>();
                }
                if (item.Properties.ContainsKey("ddiscustom"))
                {
                    item.Properties["ddiscustom"] = bool.TrueString.ToLower();
                }
                else
                {
                    item.Properties.Add("ddiscustom", bool.TrueString.ToLower());
                }
            }
            string s = (string)_translations.GetString("FIELD_COUNTER");
            _OMWrapper.AddNewEntry(parentNodePath, s);

            // The type property is the string "1". All five flags are written to the path of the
            // new field, built from the table path and the translated name.
            _OMWrapper.ChangeProperty("ddtype", DD.GUI.COblectModelWrapper.AccessPath(parentNodePath, s), 1.ToString());
            _OMWrapper.ChangeProperty("ddisrequired", DD.GUI.COblectModelWrapper.AccessPath(parentNodePath, s), "true");
            _OMWrapper.ChangeProperty("ddunique", DD.GUI.COblectModelWrapper.AccessPath(parentNodePath, s), "true");
            _OMWrapper.ChangeProperty("ddprimarykey", DD.GUI.COblectModelWrapper.AccessPath(parentNodePath, s), "true");
            _OMWrapper.ChangeProperty("ddisautonumber",DD.GUI.COblectModelWrapper.AccessPath(parentNodePath, s), "true");
            item = GetItem(DD.GUI.COblectModelWrapper.AccessPath(parentNodePath, s));
            if (item != null)
            {
                if (item.Properties == null)
                {
                    item.Properties = new Dictionary<string, string>();
                }
                if (item.Properties.ContainsKey("ddiscustom"))
                {
                    item.Properties["ddiscustom"] = bool.TrueString.ToLower();
                }
                else
                {
                    item.Properties.Add("ddiscustom", bool.TrueString.ToLower());
                }
            }

            // The match ignores case. If no child with that text exists yet, the selection is left
            // unchanged.
            foreach (TreeNode item2 in treeView.SelectedNode.Nodes)
            {
                if (item2.Text.Equals(newEntryName, StringComparison.OrdinalIgnoreCase))
                {
                    treeView.SelectedNode = item2;
                    break;
                }
            }
            SetCurrentChanges();
        }

        /// <summary>
        /// Raises the click callback OnClickItem, when one is attached.
        /// </summary>
        private void OnOnClickItem()
        {
            // Copying the delegate to a local first means the null check and the call use the same
            // invocation list.
            TreeViewItemClick click = this.OnClickItem;
            if (click != null)
            {
                click();
            }
        }

        /// <summary>
        /// Removes the selected node through RemoveNode, the same call the Delete key uses.
        /// </summary>
        private void onClick_RemoveTable(object sender, EventArgs e)
        {
            RemoveNode(treeView.SelectedNode);
        }
        #endregion

        /// <summary>
        /// While the left button is held, a pending _sourceNode starts a drag. The drag data is an
        /// XML string of the form &lt;items&gt;&lt;item catalogName schemaName tableName tableType
        /// [fieldName]/&gt;&lt;/items&gt;, built from the first three or four parts of the node's
        /// path. A pending _clickedNode then fires a selection change, and TreeHandle is reset to
        /// 0.
        /// </summary>
        private void treeView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (_sourceNode != null)
                {
                    List<string> accessPath = GetAccessPath(_sourceNode);
                    // Fields that belong to a query node cannot be dragged; clearing _sourceNode
                    // also stops further moves from retrying.
                    if (accessPath.Count == 4 && _sourceNode.Parent.ImageKey == "Query")
                    {
                        _sourceNode = null;
                        return;
                    }
                    XmlDocument clipboardDocument = new XmlDocument();
                    clipboardDocument.LoadXml("<items></items>");
                    if (clipboardDocument.FirstChild == null)
                    {
                        return;
                    }
                    XmlNode clipboardNode = clipboardDocument.CreateNode(XmlNodeType.Element, "item", "");

                    XmlAttribute clipAttribute = clipboardDocument.CreateAttribute("catalogName");
                    // Reads parts 0 to 2 of the path, so only nodes at table depth or deeper
                    // produce a payload.
                    clipAttribute.Value = accessPath[0];
                    clipboardNode.Attributes.Append(clipAttribute);
                    clipAttribute = clipboardDocument.CreateAttribute("schemaName");
                    clipAttribute.Value = accessPath[1];
                    clipboardNode.Attributes.Append(clipAttribute);
                    clipAttribute = clipboardDocument.CreateAttribute("tableName");
                    clipAttribute.Value = accessPath[2];
                    clipboardNode.Attributes.Append(clipAttribute);

                    // For a field, the type comes from its parent table's icon key. For example,
                    // the path ["c","s","Orders","Id"] gives tableName="Orders", tableType set to
                    // the Orders node's ImageKey, and fieldName="Id".
                    string tableType = accessPath.Count == 4 ? _sourceNode.Parent.ImageKey : _sourceNode.ImageKey;
                    clipAttribute = clipboardDocument.CreateAttribute("tableType");
                    clipAttribute.Value = tableType;
                    clipboardNode.Attributes.Append(clipAttribute);
                    if (accessPath.Count == 4)
                    {
                        clipAttribute = clipboardDocument.CreateAttribute("fieldName");
                        clipAttribute.Value = accessPath[3];
                        clipboardNode.Attributes.Append(clipAttribute);
                    }

                    // FirstChild is the <items> root loaded above, so each payload holds exactly
                    // one item element.
                    clipboardDocument.FirstChild.AppendChild(clipboardNode);
                    // DoDragDrop does not return until the drop finishes, so the _clickedNode
                    // handling below runs only after the drag ends.
                    treeView.DoDragDrop(clipboardDocument.OuterXml, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                }
                if (_clickedNode != null)
                {
                    OMWrapper.FireSelectionChanged(treeView, GetAccessPath(_clickedNode), false, false);
                    _clickedNode = null;
                    DD.GUI.COblectModelWrapper.TreeHandle = 0;
                }
            }
        }

        /// <summary>
        /// Allows only scrolling over the tree itself, so dropping onto the tree never copies,
        /// moves or links anything.
        /// </summary>
        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Scroll;
        }

        /// <summary>
        /// Shapes the table and field context menu for the selected node before it opens. The reset
        /// item's text has the node name formatted in, or an empty name (and the item is disabled)
        /// when nothing is selected. The Primary Key item reflects whether a field node shows the
        /// "primarykey" icon. When DD.GUI.ID.IsAddingFieldsDisabled is set, the structure items are
        /// hidden and the menu opens only for field nodes. Otherwise fields under a query node get
        /// no menu at all.
        /// </summary>
        private void _cmTableNode_Opening(object sender, CancelEventArgs e)
        {
            if (sender != null && sender is ContextMenuStrip)
            {
                ContextMenuStrip menu = sender as ContextMenuStrip;
                if (menu.SourceControl != null && menu.SourceControl is TreeView)
                {
                    TreeView tree = menu.SourceControl as TreeView;
                    if (tree.SelectedNode != null)
                    {
                        if (tree.SelectedNode.Tag != null && tree.SelectedNode.Tag is Database.BaseCacheItem)
                        {
                            Database.BaseCacheItem item = tree.SelectedNode.Tag as Database.BaseCacheItem;
                            BaseCacheConnection session = item.DDConnection;
                            List<string> accessPath = GetAccessPath(tree.SelectedNode);

                            resetDataDictionaryToolStripMenuItem.Enabled = true;
                            // The translated text is used as a format string, with the node Name
                            // filling its first placeholder.
                            resetDataDictionaryToolStripMenuItem.Text = string.Format((string)_translations.GetString("MENU_RESET_DATA_DICTIONARY"), tree.SelectedNode.Name);
                            if (accessPath.Count == 4)
                            {
                                mnuIsPK.Visible = true;
                                mnuIsPK.Enabled = true;
                                mnuIsPK.Checked = tree.SelectedNode.ImageKey == "primarykey";
                            }
                            if (DD.GUI.ID.IsAddingFieldsDisabled)
                            {
                                if (accessPath.Count != 4)
                                {
                                    // Without field editing, only field-level nodes keep this
                                    // menu; every other node gets no menu at all.
                                    e.Cancel = true;
                                }
                                mnuRemoveTable.Visible =
                                    mnuRename.Visible =
                                    sepAdd.Visible = 
                                    mnuAddField.Visible = false; 
                                if (session != null && session.DDFile != null)
                                {
                                    // In this mode, whether the Primary Key item can be used
                                    // depends only on whether the data dictionary file is
                                    // editable.
                                    mnuIsPK.Enabled = session.DDFile.IsEditable;
                                }
                            }
                            else
                            {
                                // Add Field and its separator appear only for nodes above the
                                // field level, because fields have no children of their own.
                                mnuAddField.Visible = accessPath.Count < 4;
                                sepAdd.Visible = accessPath.Count < 4;
                                mnuRename.Visible = true;
                                mnuRemoveTable.Visible = true;

                                if (accessPath.Count == 4 && tree.SelectedNode.Parent != null && tree.SelectedNode.Parent.ImageKey == "Query")
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // A node whose Tag is not a cache item always gets an enabled Primary
                            // Key item. It gets all the structure items unless field adding is
                            // disabled.
                            resetDataDictionaryToolStripMenuItem.Enabled = true;
                            resetDataDictionaryToolStripMenuItem.Text = string.Format((string)_translations.GetString("MENU_RESET_DATA_DICTIONARY"), tree.SelectedNode.Name);
                            mnuIsPK.Visible = true;
                            mnuIsPK.Enabled = true;
                            mnuIsPK.Checked = tree.SelectedNode.ImageKey == "primarykey";
                            mnuRemoveTable.Visible =
                                mnuRename.Visible =
                                sepAdd.Visible =
                                mnuAddField.Visible = !DD.GUI.ID.IsAddingFieldsDisabled;
                        }
                    }
                    else
                    {
                        resetDataDictionaryToolStripMenuItem.Text = string.Format((string)_translations.GetString("MENU_RESET_DATA_DICTIONARY"), string.Empty);
                        resetDataDictionaryToolStripMenuItem.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the menu captions from _translations, so _translations must be assigned before this
        /// runs. Both reset items get the unformatted text here. The opening handlers later replace
        /// it with the text formatted with the node name.
        /// </summary>
        private void Init()
        {
            this.mnuAddEntry.Text = (string)this._translations.GetString("MENU_TREE_ADD_ENTRY");
            this.mnuRemoveTable.Text = (string)this._translations.GetString("MENU_TREE_REMOVE_TABLE");
            this.mnuRename.Text = (string)this._translations.GetString("MENU_TREE_RENAME");
            this.mnuItemOpen.Text = (string)this._translations.GetString("MENU_TREE_OPEN_QUERY");
            this.mnuItemQRename.Text = (string)this._translations.GetString("MENU_TREE_RENAME_QUERY");
            this.mnuItemQDelete.Text = (string)this._translations.GetString("MENU_TREE_DELETE_QUERY");
            this.mnuItemQGAdd.Text = (string)this._translations.GetString("MENU_TREE_ADD_QUERY");
            this.mnuIsPK.Text = (string)this._translations.GetString("MENU_PRIMARY_KEY");
            resetDataDictionaryToolStripMenuItem.Text = (string)this._translations.GetString("MENU_RESET_DATA_DICTIONARY");
            resetDataDictionaryToolStripMenuItem1.Text = (string)this._translations.GetString("MENU_RESET_DATA_DICTIONARY");
        }

        /// <summary>
        /// Maps F2 to rename and Delete to remove for the selected node. Both keys require the file
        /// to be editable. Both ignore children of a "Query" node whose Tag is null. When field
        /// adding is disabled, only children of a "Query" node that has a Tag get past the first
        /// guard.
        /// </summary>
        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (treeView.SelectedNode == null)
            {
                return;
            }
            if (DD.GUI.ID.IsAddingFieldsDisabled)
            {
                if (treeView.SelectedNode.Parent == null || treeView.SelectedNode.Parent.ImageKey != "Query" || treeView.SelectedNode.Parent.Tag == null)
                {
                    return;
                }
            }

            if (e.KeyCode == Keys.F2)
            {
                if (!IsFileEditable(false))
                {
                    return;
                }
                if (treeView.SelectedNode.Parent != null && treeView.SelectedNode.Parent.ImageKey == "Query" && treeView.SelectedNode.Parent.Tag == null)
                {
                    return;
                }
                List<string> accessPath = GetAccessPath(treeView.SelectedNode);
                // Only nodes at table depth or deeper can be renamed; catalog and schema nodes are
                // ignored.
                if (accessPath != null && accessPath.Count >= 3)
                {
                    treeView.SelectedNode.BeginEdit();
                }
            }
            if (e.KeyCode == Keys.Delete)
            {
                if (!IsFileEditable(false))
                {
                    return;
                }
                if (treeView.SelectedNode.Parent != null && treeView.SelectedNode.Parent.ImageKey == "Query" && treeView.SelectedNode.Parent.Tag == null)
                {
                    return;
                }
                RemoveNode(treeView.SelectedNode);
            }
        }

        /// <summary>
        /// Adds a new child entry under the selected node, named by GetStrNewEntry, and records the
        /// change.
        /// </summary>
        private void mnuAddField_Click(object sender, EventArgs e)
        {
            List<string> accessPath = GetAccessPath(treeView.SelectedNode);

            string s = GetStrNewEntry(accessPath);
            _OMWrapper.AddNewEntry(accessPath, s);
            SetCurrentChanges();
        }


        #region Picture
        /// <summary>
        /// Root nodes can never be collapsed. A "Query" node that is being collapsed with no
        /// children gets a "Loading..." placeholder if its table is open in a view, so it still
        /// shows an expand button.
        /// </summary>
        private void treeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                e.Cancel = true;
                return;
            }
            if (e.Node.Nodes.Count == 0 && e.Node.ImageKey == "Query")
            {
                    List<string> accessPath = GetAccessPath(e.Node);
                    if (OMWrapper.IsTableOpenedInView(accessPath))
                    {
                        e.Node.Nodes.Add("Loading...", "Loading...");
                    }
            }
        }
        #endregion

        /// <summary>
        /// When field adding is disabled, the root menu never opens.
        /// </summary>
        private void _cmRootStrip_Opening(object sender, CancelEventArgs e)
        {
            if (DD.GUI.ID.IsAddingFieldsDisabled)
            {
                e.Cancel = true;
            }
        }

        private void mnuIsPK_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the node when the point lies inside its bounds, widened by 16 pixels to the
        /// left, and null otherwise or for a null node. For example, with X=40, Width=60, Y=100 and
        /// Height=18, the point (30,105) hits because 24≤30≤100 and 100≤105≤118, but (20,105)
        /// misses.
        /// </summary>
        private TreeNode HitTestNode(Point mouseLocation, TreeNode node)
        {
            if (node != null && node.Bounds.X - 16 <= mouseLocation.X &&
                node.Bounds.X + node.Bounds.Width >= mouseLocation.X &&
                node.Bounds.Y <= mouseLocation.Y &&
                node.Bounds.Y + node.Bounds.Height >= mouseLocation.Y
                )
            {
                return node;
            }
            return null;
        }

        /// <summary>
        /// With a parent form, returns what DD.GUI.ID.GetWindow gives for that form's handle with
        /// the GW_OWNER command value 4. Without a parent form, returns the tree view's own handle.
        /// Both handles are converted to int.
        /// </summary>
        private int GetHandle()
        {
            if (this.ParentForm != null)
            {
                uint GW_OWNER = 4;
                int handle;
                IntPtr parentHandle = this.ParentForm.Handle;
                handle = parentHandle.ToInt32();
                return (int)DD.GUI.ID.GetWindow((uint)handle, GW_OWNER);
                
            }
            return treeView.Handle.ToInt32();
        }

        /// <summary>
        /// Creates a query under the given queries node, but only when its Tag is a cache item
        /// whose data dictionary file is editable. A name not yet used among the connection's
        /// tables is proposed and can be changed in a dialog; Cancel aborts with nothing changed.
        /// The query entry is added under the fixed path {"undefined","undefined"}, marked custom
        /// and typed from the queries node icon. The new-entry event is then fired, and the query
        /// designer form is opened. The query list is reloaded afterwards.
        /// </summary>
        private void CreateNewQuery(TreeNode queriesNode)
        {
            if (queriesNode == null)
            {
                return;
            }
            if (queriesNode.Tag != null && queriesNode.Tag is Database.BaseCacheItem)
            {
                Database.BaseCacheItem cacheItemQueries = queriesNode.Tag as Database.BaseCacheItem;
                if (
                    cacheItemQueries.DDConnection != null &&
                    cacheItemQueries.DDConnection.DDFile != null &&
                    cacheItemQueries.DDConnection.DDFile.IsEditable
                    )
                {
                    string[] accessPath = { "undefined", "undefined"};
                    BaseCacheVisitorGetTablesList visitor = new BaseCacheVisitorGetTablesList();
                    // The visitor walks the connection's cache and collects the table names, which
                    // GetExclusiveName uses to avoid a clash.
                    cacheItemQueries.DDConnection.Accept(visitor);

                    string retValname = OMWrapper.GetExclusiveName(visitor.Tables, new List<string>(accessPath), true);
                    
                    var centerParent = this.Parent;
                    if (_OMWrapper != null && _translations != null)
                    {
                        DD.GUI.Dialogs.QueryNameDialogBox f = new DD.GUI.Dialogs.QueryNameDialogBox(_OMWrapper, _translations);
                        f.QueryName = retValname;
                        // Only OK takes the edited name. Any result other than OK or Cancel keeps
                        // the generated name.
                        DialogResult dialogResult = f.ShowDialog(centerParent);
                        if (dialogResult == DialogResult.OK)
                        {
                            retValname = f.QueryName;
                        }
                        else if (dialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    DD.GUI.BaseEntry parentEntry = OMWrapper.GetEntry(new List<string>(accessPath));
                    
                    if (parentEntry == null)
                    {
                        // After GetStrNewEntry runs, the parent entry is looked up again; if it is
                        // still missing, no query is added, though the list is still reloaded.
                        string s = GetStrNewEntry(new List<string>(accessPath));
                        parentEntry = OMWrapper.GetEntry(new List<string>(accessPath));
                    }
                    if (parentEntry != null)
                    {
                        DD.GUI.BaseEntry entry = OMWrapper.AddNewEntry(new List<string>(accessPath), retValname, false);

                        if (entry != null)
                        {
                            // The property item is read, changed and written back, so the updated
                            // value is stored in the collection.
                            if (entry.Properties.ContainsKey("ddiscustom"))
                            {
                                DD.GUI.PropertyCollectionItem collectionItem = entry.Properties["ddiscustom"];
                                collectionItem.value = bool.TrueString.ToLower();
                                entry.Properties["ddiscustom"] = collectionItem;
                            }
                            else
                            {
                                entry.Properties.AddValue("ddiscustom", bool.TrueString.ToLower());
                            }

                            string[] accessPathQuery = new string[3] {"undefined", "undefined", retValname};
                            OMWrapper.ChangeProperty("ddtabletype", new List<string>(accessPathQuery), queriesNode.ImageKey);

                            // Detaching this control's own OMWrapper_NewEntryAdded handler keeps
                            // it from reacting to an event it fires itself. It is reattached right
                            // after. Removing a handler that is not attached does nothing.
                            OMWrapper.AddEntry -= new DD.GUI.RetValVoidListString2Params(OMWrapper_NewEntryAdded);
                            OMWrapper.FireNewEntryWasAdded(new List<string>(accessPath), retValname);
                            OMWrapper.AddEntry += new DD.GUI.RetValVoidListString2Params(OMWrapper_NewEntryAdded);

                            if (OnClickItem != null)
                            {
                                OnClickItem.Invoke();
                            }
                            
                            OMWrapper.OpenVQBForm(new List<string>(accessPathQuery), true, true);
                            
                            cacheItemQueries.DDConnection.SetDataDictionaryChanges();
                        }
                    }
                    // Runs whenever the file is editable and the dialog was not cancelled, even if
                    // no entry was added.
                    ReloadQueries();
                }
            }
        }

        /// <summary>
        /// All three query item actions are enabled only while the file is editable.
        /// </summary>
        private void mnuQueryItem_Opening(object sender, CancelEventArgs e)
        {
            bool isEnabled = IsFileEditable(false);
            this.mnuItemOpen.Enabled = isEnabled;
            this.mnuItemQRename.Enabled = isEnabled;
            this.mnuItemQDelete.Enabled = isEnabled;
        }

        /// <summary>
        /// The group menu is enabled by editability only when the selected node's Tag is a cache
        /// item; otherwise its previous state is kept.
        /// </summary>
        private void mnuQueriesGroup_Opening(object sender, CancelEventArgs e)
        {
            if (treeView != null && treeView.SelectedNode != null)
            {
                if (treeView.SelectedNode.Tag != null && treeView.SelectedNode.Tag is Database.BaseCacheItem)
                {
                    Database.BaseCacheItem cacheItemQueries = treeView.SelectedNode.Tag as Database.BaseCacheItem;
                    mnuQueriesGroup.Enabled = cacheItemQueries.DDConnection != null && cacheItemQueries.DDConnection.DDFile != null && cacheItemQueries.DDConnection.DDFile.IsEditable;
                }
            }
        }

        /// <summary>
        /// Only keyboard selections of field-level nodes are handled here. The node is opened and a
        /// selection change is fired. The control's own SelectedItemChanged handler is detached
        /// meanwhile, so the event it raises does not come back into it.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.ByKeyboard && e.Node != null)
            {
                List<string> accessPath = GetAccessPath(e.Node);
                if (accessPath.Count < 4)
                {
                    return;
                }
                OMWrapper.SelectedItemChanged -= new DD.GUI.OnSelectedItemChaged(_OMWrapper_SelectedItemChanged);
                OpenNode(e.Node, false);
                OMWrapper.FireSelectionChanged(treeView, GetAccessPath(e.Node), false, false);
                OMWrapper.SelectedItemChanged += new DD.GUI.OnSelectedItemChaged(_OMWrapper_SelectedItemChanged);
            }
        }
        /// <summary>
        /// Gives the table item menu's reset entry the selected node's name, or an empty name and a
        /// disabled state when nothing is selected.
        /// </summary>
        private void mnuTableItem_Opening(object sender, CancelEventArgs e)
        {
            if (sender != null && sender is ContextMenuStrip)
            {
                ContextMenuStrip menu = sender as ContextMenuStrip;
                if (menu.SourceControl != null && menu.SourceControl is TreeView)
                {
                    TreeView tree = menu.SourceControl as TreeView;
                    if (tree.SelectedNode != null)
                    {
                        resetDataDictionaryToolStripMenuItem1.Text = string.Format((string)_translations.GetString("MENU_RESET_DATA_DICTIONARY"), treeView.SelectedNode.Name);
                        resetDataDictionaryToolStripMenuItem1.Enabled = true;
                    }
                    else
                    {
                        resetDataDictionaryToolStripMenuItem1.Text = string.Format((string)_translations.GetString("MENU_RESET_DATA_DICTIONARY"), string.Empty);
                        resetDataDictionaryToolStripMenuItem1.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// From here on, each member explicitly implements _DDTreeControl by calling the same
        /// member on the base UserControl. These members are reachable only through an interface
        /// reference, and calling base means any member of this class that hides the base one is
        /// bypassed.
        /// </summary>
        Type _DDTreeControl.GetType()
        {
            return base.GetType();
        }

        IContainer _DDTreeControl.Container
        {
            get
            {
                return base.Container;
            }
        }

        Rectangle _DDTreeControl.Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                base.Bounds = value;
            }
        }

        string _DDTreeControl.AccessibleDefaultActionDescription
        {
            set
            {
                base.AccessibleDefaultActionDescription = value;
            }
            get
            {
                return base.AccessibleDefaultActionDescription;
            }
        }

        string _DDTreeControl.AccessibleDescription
        {
            set
            {
                base.AccessibleDescription = value;
            }
            get
            {
                return base.AccessibleDescription;
            }
        }

        string _DDTreeControl.AccessibleName
        {
            set
            {
                base.AccessibleName = value;
            }
            get
            {
                return base.AccessibleName;
            }
        }

        void _DDTreeControl.ResetBindings()
        {
            base.ResetBindings();
        }

        int _DDTreeControl.Bottom
        {
            get
            {
                return base.Bottom;
            }
        }

        bool _DDTreeControl.CanFocus
        {
            get
            {
                return base.CanFocus;
            }
        }

        bool _DDTreeControl.CanSelect
        {
            get
            {
                return base.CanSelect;
            }
        }

        bool _DDTreeControl.Capture
        {
            set
            {
                base.Capture = value;
            }
            get
            {
                return base.Capture;
            }
        }

        bool _DDTreeControl.CausesValidation
        {
            set
            {
                base.CausesValidation = value;
            }
            get
            {
                return base.CausesValidation;
            }
        }

        Rectangle _DDTreeControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        Size _DDTreeControl.ClientSize
        {
            set
            {
                base.ClientSize = value;
            }
            get
            {
                return base.ClientSize;
            }
        }

        /// <summary>
        /// Company name, product name and product version are read by the base Control from the
        /// assembly attributes of this control's assembly.
        /// </summary>
        string _DDTreeControl.CompanyName
        {
            get
            {
                return base.CompanyName;
            }
        }

        bool _DDTreeControl.ContainsFocus
        {
            get
            {
                return base.ContainsFocus;
            }
        }

        Control.ControlCollection _DDTreeControl.Controls
        {
            get
            {
                return base.Controls;
            }
        }

        bool _DDTreeControl.Created
        {
            get
            {
                return base.Created;
            }
        }

        /// <summary>
        /// IsDisposed, Disposing and RecreatingHandle let interface callers check the control's
        /// lifetime before using it.
        /// </summary>
        bool _DDTreeControl.IsDisposed
        {
            get
            {
                return base.IsDisposed;
            }
        }

        bool _DDTreeControl.Disposing
        {
            get
            {
                return base.Disposing;
            }
        }

        bool _DDTreeControl.HasChildren
        {
            get
            {
                return base.HasChildren;
            }
        }

        int _DDTreeControl.Height
        {
            set
            {
                base.Height = value;
            }
            get
            {
                return base.Height;
            }
        }

        bool _DDTreeControl.IsHandleCreated
        {
            get
            {
                return base.IsHandleCreated;
            }
        }

        bool _DDTreeControl.IsAccessible
        {
            set
            {
                base.IsAccessible = value;
            }
            get
            {
                return base.IsAccessible;
            }
        }

        bool _DDTreeControl.IsMirrored
        {
            get
            {
                return base.IsMirrored;
            }
        }

        int _DDTreeControl.Left
        {
            set
            {
                base.Left = value;
            }
            get
            {
                return base.Left;
            }
        }

        Point _DDTreeControl.Location
        {
            set
            {
                base.Location = value;
            }
            get
            {
                return base.Location;
            }
        }

        string _DDTreeControl.Name
        {
            set
            {
                base.Name = value;
            }
            get
            {
                return base.Name;
            }
        }

        /// <summary>
        /// Setting Parent through the interface moves the control into another container, just as
        /// assigning it directly would.
        /// </summary>
        Control _DDTreeControl.Parent
        {
            set
            {
                base.Parent = value;
            }
            get
            {
                return base.Parent;
            }
        }

        string _DDTreeControl.ProductName
        {
            get
            {
                return base.ProductName;
            }
        }

        string _DDTreeControl.ProductVersion
        {
            get
            {
                return base.ProductVersion;
            }
        }

        bool _DDTreeControl.RecreatingHandle
        {
            get
            {
                return base.RecreatingHandle;
            }
        }

        Region _DDTreeControl.Region
        {
            set
            {
                base.Region = value;
            }
            get
            {
                return base.Region;
            }
        }

        int _DDTreeControl.Right
        {
            get
            {
                return base.Right;
            }
        }

        Size _DDTreeControl.Size
        {
            set
            {
                base.Size = value;
            }
            get
            {
                return base.Size;
            }
        }

        int _DDTreeControl.TabIndex
        {
            set
            {
                base.TabIndex = value;
            }
            get
            {
                return base.TabIndex;
            }
        }

        /// <summary>
        /// This is the control's own Tag, not the Tag of any tree node, which the handlers above
        /// use to hold cache items.
        /// </summary>
        object _DDTreeControl.Tag
        {
            set
            {
                base.Tag = value;
            }
            get
            {
                return base.Tag;
            }
        }

        int _DDTreeControl.Top
        {
            set
            {
                base.Top = value;
            }
            get
            {
                return base.Top;
            }
        }

        Control _DDTreeControl.TopLevelControl
        {
            get
            {
                return base.TopLevelControl;
            }
        }

        bool _DDTreeControl.UseWaitCursor
        {
            set
            {
                base.UseWaitCursor = value;
            }
            get
            {
                return base.UseWaitCursor;
            }
        }

        bool _DDTreeControl.Visible
        {
            set
            {
                base.Visible = value;
            }
            get
            {
                return base.Visible;
            }
        }

        int _DDTreeControl.Width
        {
            set
            {
                base.Width = value;
            }
            get
            {
                return base.Width;
            }
        }

        Size _DDTreeControl.PreferredSize
        {
            get
            {
                return base.PreferredSize;
            }
        }

        /// <summary>
        /// BeginInvoke queues the delegate to run on the thread that owns the control's handle and
        /// returns at once. Invoke, further down, waits for the result.
        /// </summary>
        IAsyncResult _DDTreeControl.BeginInvoke(Delegate method)
        {
            return base.BeginInvoke(method);
        }

        void _DDTreeControl.BringToFront()
        {
            base.BringToFront();
        }

        bool _DDTreeControl.Contains(Control ctl)
        {
            return base.Contains(ctl);
        }

        Graphics _DDTreeControl.CreateGraphics()
        {
            return base.CreateGraphics();
        }

        void _DDTreeControl.CreateControl()
        {
            base.CreateControl();
        }

        void _DDTreeControl.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            base.DrawToBitmap(bitmap, targetBounds);
        }

        Form _DDTreeControl.FindForm()
        {
            return base.FindForm();
        }

        bool _DDTreeControl.Focus()
        {
            return base.Focus();
        }

        Control _DDTreeControl.GetChildAtPoint(Point pt)
        {
            return base.GetChildAtPoint(pt);
        }

        IContainerControl _DDTreeControl.GetContainerControl()
        {
            return base.GetContainerControl();
        }

        Control _DDTreeControl.GetNextControl(Control ctl, bool forward)
        {
            return base.GetNextControl(ctl, forward);
        }

        void _DDTreeControl.Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Each Invalidate overload only marks the given area for repainting; the optional flag
        /// also repaints child controls.
        /// </summary>
        void _DDTreeControl.Invalidate(Region region)
        {
            base.Invalidate(region);
        }

        void _DDTreeControl.Invalidate(Region region, bool invalidateChildren)
        {
            base.Invalidate(region, invalidateChildren);
        }

        void _DDTreeControl.Invalidate()
        {
            base.Invalidate();
        }

        void _DDTreeControl.Invalidate(bool invalidateChildren)
        {
            base.Invalidate(invalidateChildren);
        }

        void _DDTreeControl.Invalidate(Rectangle rc)
        {
            base.Invalidate(rc);
        }

        void _DDTreeControl.Invalidate(Rectangle rc, bool invalidateChildren)
        {
            base.Invalidate(rc, invalidateChildren);
        }

        object _DDTreeControl.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        void _DDTreeControl.PerformLayout()
        {
            base.PerformLayout();
        }

        void _DDTreeControl.PerformLayout(Control affectedControl, string affectedProperty)
        {
            base.PerformLayout(affectedControl, affectedProperty);
        }

        /// <summary>
        /// Converts a screen point to this control's client coordinates, the space that
        /// HitTestNode-style bounds checks use.
        /// </summary>
        Point _DDTreeControl.PointToClient(Point p)
        {
            return base.PointToClient(p);
        }
    }
}
