/*
 * Hosts table windows (DataWindow) as child controls and draws a join link between the two fields
 * of each relation shown, keeping both lists in step with the _OMWrapper. Init subscribes to the
 * wrapper's relation and entry events, and the Load handler then reopens every table that has a
 * stored position. OpenTable creates or reuses a window and calls AddLinksForTable, which goes
 * through the AddJoinLink overloads to turn relations into JoinLink entries in _joinLinks. OnPaint
 * and DrawLine draw those entries and record each link's end points, which the click, hover and
 * context-menu handlers then hit-test with PointLiesOnLine. Init must run before the control
 * loads, and a link can only be hit-tested after it has been drawn at least once.
 */
#region Using Directives
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
#endregion

namespace DD.GUI
{
    /// <summary>The container for presenting tables together with their relations</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DiagramContainer : UserControl
    {
        #region Constants

        /// <summary>Length of the arrow part of the join link</summary>
        public const int constFootBoard = 15;

        /// <summary>Delta in X direction for the area where the table is placed</summary>
        public const int constDeltaBorderX = 30;

        /// <summary>Delta in Y direction for the area where the table is placed</summary>
        public const int constDeltaBorderY = 30;

        /// <summary>
        /// Pen width of a link in its normal state; right-going stubs also subtract it from
        /// constFootBoard, so they end 15 - 1 = 14 pixels out.
        /// </summary>
        private const int constJoinLinksWidth = 1; // Normal width of the join links

        /// <summary>
        /// Pen width of the half-circle drawn where a link meets its destination field.
        /// </summary>
        private const int constJoinArcWidth = 2; // Width of the arc in the join links

        /// <summary>
        /// A radius of 3 gives the half circle a 6 by 6 bounding box centred on the field's anchor
        /// point.
        /// </summary>
        private const int constArcRadius = 3; // Radius of the arc in the join links

        #endregion Constants

        #region Private Members

        /// <summary>
        /// Every link currently shown, at most one per relationKey; each one holds its two
        /// ListBoxItems, its hover and selection flags and the end points from its last draw.
        /// </summary>
        private List<JoinLink> _joinLinks = new List<JoinLink>();

        /// <summary>
        /// Link colour; DrawLine swaps the highlight pens to BackColor instead of this when it
        /// erases.
        /// </summary>
        private Color constJoinLinksColor = Color.Black;

        /// <summary>
        /// Table windows currently hosted here; OpenTable searches it to reuse windows and
        /// dataWindow_DataWindowClose removes entries from it.
        /// </summary>
        private List<DataWindow> _openedTables = new List<DataWindow>();

        #endregion Private Members

        #region Constructors

        /// <summary>Default constructor</summary>
        public DiagramContainer()
        {
            // Creates the context menu and wires every mouse, key, drag and load handler before
            // scrolling is switched on.
            InitializeComponent();
            this.VerticalScroll.Enabled = true;
            this.HorizontalScroll.Enabled = true;
            // Placement is given this control and is only consulted by GetLocation(Size) for
            // tables without a usable stored position.
            _placement = new Placement(this);
        }

        #endregion Constructors

        #region Disposing

        /// <summary>Dispose</summary>
        /// <param name="disposing">Dispose</param>
        protected override void Dispose(bool disposing)
        {
            // The wrapper is only set by Init, so this check covers a control that was never
            // initialised; the handlers are removed whatever the disposing flag says.
            if (_OMWrapper != null)
            {
                _OMWrapper.RemoveRelation -= new RetValVoidStringParam(_OMWrapper_RemoveRelation);
                _OMWrapper.AddNewRelation -= new OnAddRelation(_OMWrapper_AddNewRelation);
                _OMWrapper.EntryRemoved -= new RetValVoidListStringParams(_OMWrapper_EntryRemoved);
                _OMWrapper.ChangeRelation -= new OnChangeRelation(_OMWrapper_ChangeRelation);
                _OMWrapper.TableLoaded -= new RetValVoidListParam(_OMWrapper_TableLoaded);
            }
            // Designer components are released only on an explicit Dispose, not from the finaliser
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddTable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemoveRelation = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddTable,
            this.mnuAddAll,
            this.mnuRemoveRelation});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(164, 92);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // mnuAddTable
            // 
            this.mnuAddTable.Name = "mnuAddTable";
            this.mnuAddTable.Size = new System.Drawing.Size(163, 22);
            this.mnuAddTable.Text = "&Add Table";
            this.mnuAddTable.Click += new System.EventHandler(this.mnuAdd_Click);
            // 
            // mnuRemoveRelation
            // 
            this.mnuRemoveRelation.Name = "mnuRemoveRelation";
            this.mnuRemoveRelation.Size = new System.Drawing.Size(163, 22);
            this.mnuRemoveRelation.Text = "&Remove Relation";
            this.mnuRemoveRelation.Click += new System.EventHandler(this.mnuRemoveRelation_Click);
            // 
            // mnuAddAll
            // 
            this.mnuAddAll.Name = "mnuAddAll";
            this.mnuAddAll.Size = new System.Drawing.Size(163, 22);
            this.mnuAddAll.Text = "A&dd All Tables";
            this.mnuAddAll.Click += new System.EventHandler(this.mnuAddAll_Click);
            // 
            // DiagramContainer
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ContextMenuStrip = this.contextMenu;
            this.Name = "DiagramContainer";
            this.Size = new System.Drawing.Size(656, 388);
            this.Load += new System.EventHandler(this.DiagramContainer_Load);
            this.Click += new System.EventHandler(this.DiagramContainer_Click);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DiagramContainer_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.DiagramContainer_DragOver);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DiagramContainer_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DiagramContainer_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DiagramContainer_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DiagramContainer_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DiagramContainer_MouseUp);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        #endregion Disposing

        #region Methods

        /// <summary>Init</summary>
        /// <param name="OMWrapper"></param>
        public void Init(COblectModelWrapper OMWrapper)
        {
            // Must be called before the control loads, because DiagramContainer_Load and most
            // handlers use _OMWrapper without a null check; Dispose removes the same five
            // handlers.
            _OMWrapper = OMWrapper;
            _OMWrapper.RemoveRelation += new RetValVoidStringParam(_OMWrapper_RemoveRelation);
            _OMWrapper.AddNewRelation += new OnAddRelation(_OMWrapper_AddNewRelation);
            _OMWrapper.EntryRemoved += new RetValVoidListStringParams(_OMWrapper_EntryRemoved);
            _OMWrapper.ChangeRelation += new OnChangeRelation(_OMWrapper_ChangeRelation);
            _OMWrapper.TableLoaded += new RetValVoidListParam(_OMWrapper_TableLoaded);
        }

        /// <summary>
        /// A table loaded in the wrapper opens here, or the existing window is reused.
        /// </summary>
        void _OMWrapper_TableLoaded(List<string> tablePath)
        {
            OpenTable(tablePath);
        }

        /// <summary>
        /// A changed relation is replaced: the link with the same name is dropped, then re-added
        /// with force false, so it reappears only if both of its tables are already open.
        /// </summary>
        void _OMWrapper_ChangeRelation(Relation newRelation)
        {
            _OMWrapper_RemoveRelation(newRelation.Name);
            _OMWrapper_AddNewRelation(newRelation, false);
        }

        /// <summary>
        /// Drops links that refer to a removed table or field. Table paths are catalog, schema and
        /// table, and a field path adds the field name as a fourth element.
        /// </summary>
        void _OMWrapper_EntryRemoved(List<string> accessPath, string baseName)
        {
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            // not a table
            if (accessPath.Count < 3)
                return;

            // Because RemoveAt shifts later links down, the index steps back after each removal;
            // with matches at 0 and 1, removing 0 sets i to -1, the loop's i++ makes it 0, and the
            // former link 1 is still checked.
            int i;
            for (i = 0; i < _joinLinks.Count; i ++)
            {
                JoinLink joinLink = _joinLinks[i];
                string leftFieldName = joinLink.LeftItem.Text;
                string rightFieldName = joinLink.RightItem.Text;
                string leftTableName = joinLink.LeftItem.ListBox.GetParentForm().TableName;
                string rightTableName = joinLink.RightItem.ListBox.GetParentForm().TableName;
                // A side matches when its table name equals element 2 (case-insensitive) and
                // either the path stops at the table or element 3 equals that side's field. So [c,
                // s, Orders] removes every link touching Orders, while [c, s, Orders, Id] removes
                // only links whose Orders-side field is Id.
                if ((string.Equals(leftTableName, accessPath[2], StringComparison.OrdinalIgnoreCase) && 
                    (accessPath.Count < 4 || string.Equals(leftFieldName, accessPath[3], StringComparison.OrdinalIgnoreCase))) ||
                    (string.Equals(rightTableName, accessPath[2], StringComparison.OrdinalIgnoreCase) &&
                    (accessPath.Count < 4 || string.Equals(rightFieldName, accessPath[3], StringComparison.OrdinalIgnoreCase))))
                {
                    _joinLinks.RemoveAt(i);
                    if (i >= 0)
                        i --;
                }
            }

            // Repaint so the removed links vanish and the rest get fresh end points.
            Invalidate();
        }

        /// <summary>When moving tables, we need to redraw relations where that table is involved</summary>
        public void RecalcJoinPositions(string tableName)
        {
            // Refreshes the stored Position of each link item that belongs to the moved table. A
            // link from a table to itself gets both of its ends updated.
            DataWindow tblLeft, tblRight;
            foreach (JoinLink joinLink in _joinLinks)
            {
                tblLeft = joinLink.LeftItem.ListBox.GetParentForm();
                tblRight = joinLink.RightItem.ListBox.GetParentForm();
                // Links whose item lists are not hosted in a window are skipped.
                if (tblLeft != null && tblRight != null)
                {
                    if (string.Equals(tblLeft.TableName, tableName, StringComparison.OrdinalIgnoreCase))
                    {
                        // The item's row index is looked up in the window's DataView, and the
                        // top-left corner of that row's rectangle becomes the item's Position.
                        Rectangle selRect = tblLeft.DataView.GetItemRectangle(tblLeft.DataView.Items.IndexOf(joinLink.LeftItem));
                        joinLink.LeftItem.Position = new Point(selRect.X, selRect.Y);
                    }
                    if (string.Equals(tblRight.TableName, tableName, StringComparison.OrdinalIgnoreCase))
                    {
                        Rectangle selRect = tblRight.DataView.GetItemRectangle(tblRight.DataView.Items.IndexOf(joinLink.RightItem));
                        joinLink.RightItem.Position = new Point(selRect.X, selRect.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores a relation whose name is already shown, so _joinLinks never holds two links for
        /// one name; force is passed on as AddJoinLink's bOpenTable.
        /// </summary>
        void _OMWrapper_AddNewRelation(Relation newRelation, bool force)
        {
            foreach (JoinLink joinLink in _joinLinks)
            {
                if (joinLink.relationKey == newRelation.Name)
                {
                    return;
                }
            }
            AddJoinLink(newRelation, force);
            // Repaint to show the new link.
            Invalidate();
        }

        /// <summary>
        /// Removes the first link with this key and returns at once, because a List may not be
        /// changed while foreach is still walking it.
        /// </summary>
        void _OMWrapper_RemoveRelation(string relationID)
        {
            foreach (JoinLink joinLink in _joinLinks)
            {
                if (joinLink.relationKey == relationID)
                {
                    _joinLinks.Remove(joinLink);
                    Invalidate();
                    return;
                }
            }
        }

        /// <summary>
        /// Reopens every table that has a stored position, working through a copy of the wrapper's
        /// list.
        /// </summary>
        private void DiagramContainer_Load(object sender, EventArgs e)
        {
            List<Position> positions = new List<Position>(_OMWrapper.GetPositions());

            foreach (Position position in positions)
            {
                OpenTable(position.AccessPath);
            }

            // Opening marks each new window through IsActiveFocusParent, so this clears IsActive
            // on all of them once loading is done.
            DeactivateAllChilds();
        }

        /// <summary>
        /// Returns the existing window when one MatchesTable the path, so a table is never shown
        /// twice.
        /// </summary>
        private DataWindow OpenTable(List<string> tableAccessPath)
        {
            foreach (DataWindow existingTable in _openedTables)
            {
                if (existingTable.MatchesTable(tableAccessPath))
                {
                    return existingTable;
                }
            }

            // the table is not in the OM
            if (!TableInOm(tableAccessPath))
            {
                // A table missing from the wrapper is first added through the connection;
                // AddTableToOm quietly does nothing for paths that are not exactly three elements
                // long.
                AddTableToOm(tableAccessPath);
            }

            DataWindow dataWindow = new DataWindow(tableAccessPath, _OMWrapper);

            // The window joins _openedTables before AddLinksForTable runs. That way TableIsOpened
            // sees it, and the nested OpenTable calls inside AddJoinLink find this window instead
            // of creating another.
            _openedTables.Add(dataWindow);
            // TopLevel is cleared so the window can be hosted in this control's Controls
            // collection rather than standing alone.
            dataWindow.TopLevel = false;
            dataWindow.Enabled = true;
            dataWindow.MaxLength = constFootBoard;
            // A stored position is used when it has a size; otherwise the placement chooses a free
            // spot.
            dataWindow.Location = GetLocation(dataWindow);
            this.Controls.Add(dataWindow);
            // Closing the window must remove its links and stored position, which
            // dataWindow_DataWindowClose does.
            dataWindow.DataWindowClose += new OnDataWindowClose(dataWindow_DataWindowClose);
            dataWindow.Show();
            dataWindow.BringToFront();
            dataWindow.IsActiveFocusParent = true;

            // Only relations whose other table is already open get drawn here, because
            // AddLinksForTable passes bOpenTable false.
            AddLinksForTable(tableAccessPath);

            return dataWindow;
        }

        /// <summary>
        /// False when no wrapper is set or the wrapper has no entry for the path.
        /// </summary>
        private bool TableInOm(List<string> tableAccessPath)
        {
            return (_OMWrapper != null && null != _OMWrapper.GetEntry(tableAccessPath));
        }

        private void AddTableToOm(List<string> tableAccessPath)
        {

            // Only catalog, schema and table paths can be added; any other length is ignored.
            if (3 != tableAccessPath.Count)
            {
                return;
            }

            // Nothing is added while the wrapper, its base or its connection is missing.
            if (_OMWrapper == null || _OMWrapper.DataDictionaryBase == null || _OMWrapper.DataDictionaryBase.Connection == null)
            {
                return;
            }

            string[] path = new string[] {tableAccessPath[0], tableAccessPath[1], tableAccessPath[2]};
            _OMWrapper.DataDictionaryBase.Connection.AddTableToOM(path);
        }

        /// <summary>
        /// The relations returned for the table are filtered again to those with either side
        /// applying to this table, then each is drawn only if both of its tables are open.
        /// </summary>
        private void AddLinksForTable(List<string> tableFullPath)
        {
            // gets all relations for this table
            Dictionary<string, Relation> relations = _OMWrapper.GetRelations(tableFullPath, true);

            // iterates the list
            foreach (KeyValuePair<string, Relation> pair in relations)
            {
                Relation relation = pair.Value;
                if ((relation.LeftItem.TableApplied(tableFullPath)) || (relation.RightItem.TableApplied(tableFullPath)))
                {
                    AddJoinLink(relation, false);
                }
            }
        }

        /// <summary>
        /// Collects every table that is not yet open and not of type Query (compared
        /// case-insensitively), then opens them. TableIsOpened matches by table name alone, so a
        /// same-named table in another schema counts as open.
        /// </summary>
        private void mnuAddAll_Click(object sender, EventArgs e)
        {
            List<List<string>> selectedTableAccessPath = new List<List<string>>();
            List<TableInfo> tables = _OMWrapper.GetAllTables(true);
            foreach (TableInfo table in tables)
            {
                if (TableIsOpened(table.Name) || table.TableType.Equals("Query",StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                selectedTableAccessPath.Add(table.AccessPath);
            }
            // Focus is taken first so key presses go to the diagram while the windows are being
            // added.
            this.Focus();
            foreach (List<string> selectedTable in selectedTableAccessPath)
            {
                OpenTable(selectedTable);
            }
        }

        /// <summary>
        /// The selection dialog receives the empty list together with the open tables; once the
        /// dialog returns OK, every path it placed in the list is opened.
        /// </summary>
        private void mnuAdd_Click(object sender, EventArgs e)
        {
            List<List<string>> selectedTableAccessPath = new List<List<string>>();
            TablesSelection tableSelection = new TablesSelection(_openedTables, selectedTableAccessPath, _OMWrapper);
            if (DialogResult.OK == tableSelection.ShowDialog(this))
            {
                // Wait cursor while the chosen tables are opened.
                Cursor.Current = Cursors.WaitCursor;

                this.Focus();
                foreach (List<string> selectedTable in selectedTableAccessPath)
                {
                    OpenTable(selectedTable);
                }

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Selects at most one link, the first in list order that passes within a pixel of the
        /// click, and clears the flag on all the others. A repaint happens only if some flag
        /// actually changed.
        /// </summary>
        private void DiagramContainer_Click(object sender, EventArgs e)
        {
            bool changed = false;
            bool anySelected = false;
            MouseEventArgs mouseEventArgs = (MouseEventArgs)e;
            foreach (JoinLink joinLink in _joinLinks)
            {
                if (!anySelected && PointLiesOnLine(joinLink.LeftPoint, joinLink.RightPoint, new Point(mouseEventArgs.X, mouseEventArgs.Y)))
                {
                    if (!joinLink.isSelected)
                        changed = true;

                    joinLink.isSelected = true;
                    anySelected = true;
                }
                else
                {
                    if (joinLink.isSelected)
                        changed = true;

                    joinLink.isSelected = false;
                }
            }

            if (changed)
                Invalidate();
        }

        /// <summary>
        /// Asks the placement for a free spot fitting a window of this size.
        /// </summary>
        private Point GetLocation(Size dataWindow)
        {
            return _placement.GetTableLocation(dataWindow.Width, dataWindow.Height);
        }

        /// <summary>
        /// Stored positions are relative to the scrolled DisplayRectangle origin, so adding that
        /// origin gives client coordinates. For example, stored X 100 with the view scrolled 40
        /// pixels right (DisplayRectangle.X = -40) yields 60. A position with zero width or height
        /// is treated as unusable.
        /// </summary>
        private Point GetLocation(DataWindow dataWindow)
        {
            Position p = _OMWrapper.GetPosition(dataWindow.AccessPath);
            if (p != null && p.Width > 0 && p.Height > 0)
            {
                return new Point(p.X + this.DisplayRectangle.X, p.Y + this.DisplayRectangle.Y);
            }
            else
            {
                return GetLocation(dataWindow.CalcDataWindowSize());
            }
        }

        /// <summary>Adds new join link. Creates new if not exists</summary>
        /// <param name="relation">The relation to show</param>
        /// <param name="bOpenTable">Open the tables if they are not opened yet</param>
        public void AddJoinLink(Relation relation, bool bOpenTable)
        {
            // if the tables are not opened, do not draw the link
            if (!bOpenTable)
            {
                // With bOpenTable false the link is drawn only when both table names are already
                // open; with true, AddJoinLink(relation) opens whichever tables are missing.
                if (!TableIsOpened(relation.LeftItem.TableName) ||
                    !TableIsOpened(relation.RightItem.TableName))
                    return;
            }

            AddJoinLink(relation);
        }

        /// <summary>
        /// Exact, case-sensitive comparison of table names only, ignoring catalog and schema.
        /// </summary>
        private bool TableIsOpened(string tableName)
        {
            foreach (var dataWindow in _openedTables)
            {
                if (dataWindow.TableName == tableName)
                    return true;
            }

            return false;
        }

        /// <summary>Adds new join link. Creates new if not exists</summary>
        public void AddJoinLink(Relation relation)
        {
            // Both windows are opened or reused first, so their item lists can be searched.
            DataWindow leftTable = OpenTable(relation.LeftItem.AccessPath);
            DataWindow rightTable = OpenTable(relation.RightItem.AccessPath);

            // Right-side fields are indexed in step with the left ones, so RightItem.Fields needs
            // at least as many entries as LeftItem.Fields. Only the first index whose two fields
            // both exist becomes a link: with left [A, B] and right [X, Y], where A is missing,
            // the link joins B to Y.
            for (int i = 0; i < relation.LeftItem.Fields.Count; i++)
            {
                ListBoxItem leftItem = null;

                // get the item for the left part
                foreach (ListBoxItem item in leftTable.DataView.Items)
                {
                    // Field text must match exactly, including case.
                    if (item.Text == relation.LeftItem.Fields[i])
                    {
                        leftItem = item;
                        break;
                    }
                }

                if (leftItem != null)
                {
                    ListBoxItem rightItem = null;

                    // get the item for the right part
                    foreach (ListBoxItem item in rightTable.DataView.Items)
                    {
                        if (item.Text == relation.RightItem.Fields[i])
                        {
                            rightItem = item;
                            break;
                        }
                    }

                    if (rightItem != null)
                    {
                        // The relation already comes from the wrapper, so it is not added back
                        // (addToOM false); the user-defined flag is copied onto the link.
                        AddJoinLink(relation.Name, leftItem, rightItem, false, relation.UserDefined);
                        return;
                    }
                }
            }
        }

        /// <summary>Adds new JoinLink</summary>
        /// <param name="leftItem"></param>
        /// <param name="rightItem"></param>
        public void AddJoinLink(string relationKey, ListBoxItem leftItem, ListBoxItem rightItem)
        {
            // Used for links the user creates: the relation is sent to the wrapper and is not
            // marked user-defined.
            AddJoinLink(relationKey, leftItem, rightItem, true, false);
        }

        /// <summary>Adds new join link. Creates new if not exists</summary>
        /// <param name="relationKey">Adds new or overwrites existing</param>
        /// <param name="leftItem">From the left table</param>
        /// <param name="rightItem">From the right table</param>
        /// <param name="addToOM">Add to object model or not</param>
        public void AddJoinLink(string relationKey, ListBoxItem leftItem, ListBoxItem rightItem, bool addToOM, bool userDefined)
        {
            // With an empty key this branch only obtains a fresh name from the wrapper; it adds
            // nothing to _joinLinks.
            if (string.IsNullOrEmpty(relationKey))
            {
                relationKey = _OMWrapper.GetNewRelationName();
            }
            else
            {
                // An existing key is repointed to the new items rather than duplicated, which
                // keeps keys unique in _joinLinks.
                bool alredyExists = false;
                foreach (JoinLink joinLink in _joinLinks)
                {
                    if (joinLink.relationKey == relationKey)
                    {
                        alredyExists = true;
                        joinLink.RightItem = rightItem;
                        joinLink.LeftItem = leftItem;
                        break;
                    }
                }
                if (!alredyExists)
                {
                    _joinLinks.Add(new JoinLink(relationKey, leftItem, rightItem, userDefined));
                }
            }

            if (addToOM)
            {
                // The relation is built from the two windows' access paths, whose last three
                // elements are catalog, schema and table; for example [c, s, Orders] gives Catalog
                // c, Schema s and TableName Orders. Each side carries one field.
                List<string> leftAccessPath = leftItem.ListBox.GetParentForm().AccessPath;
                List<string> rightAccessPath = rightItem.ListBox.GetParentForm().AccessPath;

                Relation relation = new Relation();
                relation.LeftItem = new RelationItem();
                relation.RightItem = new RelationItem();
                relation.Name = relationKey;
                relation.LeftItem.TableName = leftAccessPath[leftAccessPath.Count - 1];
                relation.LeftItem.Catalog = leftAccessPath[leftAccessPath.Count - 3];
                relation.LeftItem.Schema = leftAccessPath[leftAccessPath.Count - 2];
                relation.RightItem.TableName = rightAccessPath[rightAccessPath.Count - 1];
                relation.RightItem.Catalog = rightAccessPath[rightAccessPath.Count - 3];
                relation.RightItem.Schema = rightAccessPath[rightAccessPath.Count - 2];
                relation.LeftItem.Fields = new List<string>();
                relation.LeftItem.Fields.Add(leftItem.Text);
                relation.RightItem.Fields = new List<string>();
                relation.RightItem.Fields.Add(rightItem.Text);
                relation.UserDefined = userDefined;

                // The relation passed on to ClickRelation carries the name AddRelation returns,
                // while the JoinLink keeps the key it was stored under.
                relation.Name = _OMWrapper.AddRelation(relation);

                // Table activity and any link selection are cleared before listeners receive the
                // new relation.
                DeactivateAllChilds();
                if (_clickRelation != null)
                    _clickRelation(relation);
            }

            Invalidate();
        }

        /// <summary>
        /// In WinForms, Click is raised before MouseClick, so DiagramContainer_Click has already
        /// updated isSelected by now. The first selected link under the pointer is reported as a
        /// one-field Relation; if there is none, null is reported so listeners can clear.
        /// </summary>
        private void DiagramContainer_MouseClick(object sender, MouseEventArgs e)
        {
            Relation relation = null;

            foreach (JoinLink joinLink in _joinLinks)
            {
                if (PointLiesOnLine(joinLink.LeftPoint, joinLink.RightPoint, new Point(e.X, e.Y)) && joinLink.isSelected)
                {
                    relation = new Relation();
                    relation.Name = joinLink.relationKey;
                    relation.LeftItem = new RelationItem();
                    relation.RightItem = new RelationItem();

                    DataWindow leftTable = joinLink.LeftItem.ListBox.GetParentForm();
                    // Catalog, schema and table come from the windows hosting each end of the
                    // link.
                    relation.LeftItem.Catalog = leftTable.CatalogName;
                    relation.LeftItem.Schema = leftTable.SchemaName;
                    relation.LeftItem.TableName = leftTable.TableName;

                    DataWindow rightTable = joinLink.RightItem.ListBox.GetParentForm();
                    relation.RightItem.Catalog = rightTable.CatalogName;
                    relation.RightItem.Schema = rightTable.SchemaName;
                    relation.RightItem.TableName = rightTable.TableName;

                    relation.LeftItem.Fields = new List<string>();
                    relation.LeftItem.Fields.Add(joinLink.LeftItem.Text);

                    relation.RightItem.Fields = new List<string>();
                    relation.RightItem.Fields.Add(joinLink.RightItem.Text);

                    break;
                }
            }

            if (_clickRelation != null)
                _clickRelation(relation);

            // Focus lets Delete and Ctrl+A reach DiagramContainer_KeyDown.
            Focus();
        }

        /// <summary>
        /// Draws one link, choosing whether it leaves and enters from the left or right edge of
        /// each window. With no Graphics it draws straight onto the window for hover and selection
        /// changes outside a paint. With visibleLine false only the thick highlight strokes and the
        /// arc switch to BackColor, while normal strokes keep the link colour; so an erase before a
        /// state change removes a highlight, and the next call redraws in the new state.
        /// </summary>
        private void DrawLine(JoinLink joinLink, Graphics graphics, bool visibleLine)
        {
            // Nothing is drawn unless both items sit in a hosted window.
            if (joinLink.LeftItem.ListBox.GetParentForm() == null || joinLink.RightItem.ListBox.GetParentForm() == null)
                return;

            Graphics drawingGraphics;
            if (graphics == null)
                drawingGraphics = Graphics.FromHwnd(this.Handle);
            else
                drawingGraphics = graphics;

            Pen tablePen = new Pen(constJoinLinksColor, constJoinLinksWidth);
            Pen arcPen = new Pen(visibleLine ? constJoinLinksColor : this.BackColor, 3);
            Pen arcJoinPen = new Pen(visibleLine ? constJoinLinksColor : this.BackColor, constJoinArcWidth);

            // For each window, Location marks its left edge and the IRgValue point marks its right
            // edge (X + Width). Both are then moved down by the item's row offset from
            // ItemPosition.
            Point leftItem = joinLink.LeftItem.ListBox.GetParentForm().Location;
            Point rightItem = joinLink.RightItem.ListBox.GetParentForm().Location;
            Point leftIRgValue = new Point(leftItem.X + joinLink.LeftItem.ListBox.GetParentForm().Width, leftItem.Y);
            Point rightIRgValue = new Point(rightItem.X + joinLink.RightItem.ListBox.GetParentForm().Width, rightItem.Y);

            DataWindow leftTable = joinLink.LeftItem.ListBox.GetParentForm();
            DataWindow rightTable = joinLink.RightItem.ListBox.GetParentForm();

            // check which form of a link are we going to draw
            int shift1 = leftTable.ItemPosition(joinLink.LeftItem);
            int shift2 = rightTable.ItemPosition(joinLink.RightItem);
            leftItem.Y += shift1;
            leftIRgValue.Y += shift1;

            rightItem.Y += shift2;
            rightIRgValue.Y += shift2;

            // When the source window starts further left, a gap between its right edge and the
            // destination's left edge gives SourceRight_DestinationLeft, and overlap gives
            // SourceLeft_DestinationLeft; otherwise the mirror test applies. For example, source X
            // 10 and width 100 (right edge 110) against destination X 200 gives
            // SourceRight_DestinationLeft; against destination X 80 it gives
            // SourceLeft_DestinationLeft.
            enumJoinLinksDraw DrawLines;
            if (leftItem.X < rightItem.X)
            {
                if (leftIRgValue.X < rightItem.X)
                    DrawLines = enumJoinLinksDraw.SourceRight_DestinationLeft;
                else
                    DrawLines = enumJoinLinksDraw.SourceLeft_DestinationLeft;
            }
            else
            {
                if (leftItem.X > rightIRgValue.X)
                    DrawLines = enumJoinLinksDraw.SourceLeft_DestinationRight;
                else
                    DrawLines = enumJoinLinksDraw.SourceRight_DestinationRight;
            }
            // The chosen layout is kept on the link.
            joinLink.drawType = DrawLines;

            switch (DrawLines)
            {
                // Each case draws the same shapes. At the source come ticks at Y±1 from 1 to 5
                // pixels out, ticks at Y±2 from 3 to 5, and a bar at 6 pixels spanning Y±3. At the
                // destination a half circle is drawn: start 90 and sweep 180 give the left half,
                // start 270 gives the right half. Each end then gets a short horizontal stub, and
                // a straight segment joins the stub ends.
                case enumJoinLinksDraw.SourceLeft_DestinationLeft:
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 1, leftItem.Y - 1), new Point(leftItem.X - 5, leftItem.Y - 1));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 1, leftItem.Y + 1), new Point(leftItem.X - 5, leftItem.Y + 1));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 3, leftItem.Y - 2), new Point(leftItem.X - 5, leftItem.Y - 2));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 3, leftItem.Y + 2), new Point(leftItem.X - 5, leftItem.Y + 2));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 6, leftItem.Y - 3), new Point(leftItem.X - 6, leftItem.Y + 3));
                    drawingGraphics.DrawArc(arcJoinPen, rightItem.X - constArcRadius, rightItem.Y - constArcRadius, constArcRadius * 2, constArcRadius * 2, 360/4, 180);

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftItem, new Point(leftItem.X - constFootBoard, leftItem.Y));
                    leftItem.X -= constFootBoard;

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(rightItem.X - constArcRadius, rightItem.Y), new Point(rightItem.X - constFootBoard, rightItem.Y));
                    rightItem.X -= constFootBoard;

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftItem, rightItem);
                    // Only the segment between the stub ends is stored, so hit tests ignore the
                    // stubs and the end marks.
                    joinLink.LeftPoint = leftItem;
                    joinLink.RightPoint = rightItem;
                    break;
                case enumJoinLinksDraw.SourceLeft_DestinationRight:
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 1, leftItem.Y - 1), new Point(leftItem.X - 5, leftItem.Y - 1));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 1, leftItem.Y + 1), new Point(leftItem.X - 5, leftItem.Y + 1));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 3, leftItem.Y - 2), new Point(leftItem.X - 5, leftItem.Y - 2));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 3, leftItem.Y + 2), new Point(leftItem.X - 5, leftItem.Y + 2));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftItem.X - 6, leftItem.Y - 3), new Point(leftItem.X - 6, leftItem.Y + 3));
                    drawingGraphics.DrawArc(arcJoinPen, rightIRgValue.X - constArcRadius, rightIRgValue.Y - constArcRadius, constArcRadius * 2, constArcRadius * 2, 360 * 3/4, 180);

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftItem, new Point(leftItem.X - constFootBoard, leftItem.Y));
                    leftItem.X -= constFootBoard;

                    // Stubs going right end 15 - 1 = 14 pixels out from the window edge.
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(rightIRgValue.X + constArcRadius, rightIRgValue.Y), new Point(rightIRgValue.X + constFootBoard - constJoinLinksWidth, rightIRgValue.Y));
                    rightIRgValue.X += constFootBoard - constJoinLinksWidth;

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftItem, rightIRgValue);
                    joinLink.LeftPoint = leftItem;
                    joinLink.RightPoint = rightIRgValue;
                    break;
                case enumJoinLinksDraw.SourceRight_DestinationLeft:
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 1, leftIRgValue.Y - 1), new Point(leftIRgValue.X + 5, leftIRgValue.Y - 1));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 1, leftIRgValue.Y + 1), new Point(leftIRgValue.X + 5, leftIRgValue.Y + 1));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 3, leftIRgValue.Y - 2), new Point(leftIRgValue.X + 5, leftIRgValue.Y - 2));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 3, leftIRgValue.Y + 2), new Point(leftIRgValue.X + 5, leftIRgValue.Y + 2));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 6, leftIRgValue.Y - 3), new Point(leftIRgValue.X + 6, leftIRgValue.Y + 3));
                    drawingGraphics.DrawArc(arcJoinPen, rightItem.X - constArcRadius, rightItem.Y - constArcRadius, constArcRadius * 2, constArcRadius * 2, 360/4, 180);

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftIRgValue, new Point(leftIRgValue.X + constFootBoard, leftIRgValue.Y));
                    leftIRgValue.X += constFootBoard - constJoinLinksWidth;

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(rightItem.X - constArcRadius, rightItem.Y), new Point(rightItem.X - constFootBoard, rightItem.Y));
                    rightItem.X -= constFootBoard;

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftIRgValue, rightItem);
                    joinLink.LeftPoint = leftIRgValue;
                    joinLink.RightPoint = rightItem;
                    break;
                case enumJoinLinksDraw.SourceRight_DestinationRight:
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 1, leftIRgValue.Y - 1), new Point(leftIRgValue.X + 5, leftIRgValue.Y - 1));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 1, leftIRgValue.Y + 1), new Point(leftIRgValue.X + 5, leftIRgValue.Y + 1));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 3, leftIRgValue.Y - 2), new Point(leftIRgValue.X + 5, leftIRgValue.Y - 2));
                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 3, leftIRgValue.Y + 2), new Point(leftIRgValue.X + 5, leftIRgValue.Y + 2));

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(leftIRgValue.X + 6, leftIRgValue.Y - 3), new Point(leftIRgValue.X + 6, leftIRgValue.Y + 3));
                    drawingGraphics.DrawArc(arcJoinPen, rightIRgValue.X - constArcRadius, rightIRgValue.Y - constArcRadius, constArcRadius * 2, constArcRadius * 2, 360 * 3/4, 180);

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftIRgValue, new Point(leftIRgValue.X + constFootBoard - constJoinLinksWidth, leftIRgValue.Y));
                    leftIRgValue.X += constFootBoard - constJoinLinksWidth;

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, new Point(rightIRgValue.X + constArcRadius, rightIRgValue.Y), new Point(rightIRgValue.X + constFootBoard - constJoinLinksWidth, rightIRgValue.Y));
                    rightIRgValue.X += constFootBoard - constJoinLinksWidth;

                    drawingGraphics.DrawLine(joinLink.isActive || joinLink.isSelected ? arcPen : tablePen, leftIRgValue, rightIRgValue);
                    joinLink.LeftPoint = leftIRgValue;
                    joinLink.RightPoint = rightIRgValue;
                    break;
                default:
                    MessageBox.Show("enumJoinLinksDraw is corrupted");
                    break;
            }
        }

        /// <summary>
        /// Redraws every link with the paint Graphics, which also refreshes the LeftPoint and
        /// RightPoint values that the hit tests rely on.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            foreach (JoinLink joinLink in _joinLinks)
            {
                DrawLine(joinLink, graphics, true);
            }
        }

        /// <summary>
        /// A link is removed when either of its items sits in the closing window, using the same
        /// step-back index as _OMWrapper_EntryRemoved.
        /// </summary>
        void dataWindow_DataWindowClose(object sender)
        {
            DataWindow dataWindow = sender as DataWindow;

            for (int i = 0; i < _joinLinks.Count; i++ )
            {
                JoinLink joinLink = _joinLinks[i];
                DataWindow tblLeft = joinLink.LeftItem.ListBox.GetParentForm();
                DataWindow tblRight = joinLink.RightItem.ListBox.GetParentForm();
                if (tblLeft != null && tblRight != null)
                {
                    if (tblLeft.DataView.GetParentForm() == sender || tblRight.DataView.GetParentForm() == sender)
                    {
                        _joinLinks.RemoveAt(i);
                        if (i >= 0)
                            i --;
                    }
                }
            }
            _openedTables.Remove(dataWindow);
            // While Closing() is shutting everything down, stored positions are kept so the layout
            // survives; an ordinary close forgets the table's position.
            if (!_closing)
            {
                _OMWrapper.RemovePosition(dataWindow.AccessPath);
            }
            Invalidate();
        }

        /// <summary>Does the line from point a to point b goes through point check?</summary>
        /// <param name="a">first point</param>
        /// <param name="b">second point</param>
        /// <param name="check">check if goes through this one</param>
        /// <returns></returns>
        private static bool PointLiesOnLine(Point a, Point b, Point check)
        {
            // First a bounding-box test, then the distance from the point to the infinite line
            // through a and b, which must be under one pixel. As a result, horizontal and vertical
            // segments are hit only on their exact row or column: for a=(0,0) and b=(10,0), the
            // point (5,0) hits, while (5,1) already fails the box test.
            int rangeInterval;

            // outside the bounding box
            rangeInterval = Math.Min(a.X, b.X);
            if (Math.Max(a.X, b.X) < check.X || check.X < rangeInterval)
            {
                return false;
            }
            rangeInterval = Math.Min(a.Y, b.Y);
            if (Math.Max(a.Y, b.Y) < check.Y || check.Y < rangeInterval)
            {
                return false;
            }

            // Line in the form A·x + B·y + C = 0, with A = dy and B = -dx, computed in long so the
            // products cannot overflow int.
            long A = b.Y - a.Y;
            long B = a.X - b.X;
            long C = -(A * b.X + B * b.Y);
            // When a and b coincide, the box test has already required the point to equal them.
            if (A == 0 && B == 0)
                return true;

            double distance = Math.Abs(A * check.X + B * check.Y + C) / Math.Sqrt(A * A + B * B);
            if (distance < 1)
                return true;

            return false;
        }

        /// <summary>
        /// While the left button is held after a MouseDown, draws a rubber band and selects every
        /// window it touches. Without a button held, it highlights the link under the pointer.
        /// </summary>
        private void DiagramContainer_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                //Draw selection rectangle
                if (_startPoint != null)
                {
                    Rectangle rubberBand = new Rectangle();
                    Point last = _startPoint ?? new Point(0, 0);
                    int x1 = e.X - last.X;
                    int y1 = e.Y - last.Y;

                    // The band is normalised for drags going up or left. From start (50,40) to
                    // mouse (20,70): x1 is -30 and y1 is 30, giving width 30, height 30, X 20 (the
                    // mouse) and Y 40 (the start).
                    rubberBand.Width = Math.Abs(x1);
                    rubberBand.Height = Math.Abs(y1);
                    rubberBand.X = (x1 > 0) ? last.X : e.X;
                    rubberBand.Y = (y1 > 0) ? last.Y : e.Y;

                    // hide old rectangle
                    DrawSelectionRectangle(_selectedRectangle, true);
                    
                    //show new rectangle
                    DrawSelectionRectangle(rubberBand, false);

                    // Erasing the old band may have painted over links, so all of them are
                    // redrawn.
                    DrawLines();

                    //select diagrams
                    SelectDeselectTables(rubberBand);

                    // The band is remembered so the next move or MouseUp can erase it.
                    _selectedRectangle = rubberBand;
                }
            }
            else
            {
                // mouse movements
                bool anyActive = false;
                // At most one link, the first under the pointer, is active. Each state change is
                // wrapped in an erase and a redraw drawn directly on the window.
                foreach (JoinLink joinLink in _joinLinks)
                {
                    if (!anyActive && PointLiesOnLine(joinLink.LeftPoint, joinLink.RightPoint, new Point(e.X, e.Y)))
                    {
                        if (!joinLink.isActive)
                        {
                            DrawLine(joinLink, null, false);
                            joinLink.isActive = true;
                            DrawLine(joinLink, null, true);
                        }
                        anyActive = true;
                    }
                    else
                    {
                        if (joinLink.isActive)
                        {
                            DrawLine(joinLink, null, false);
                            joinLink.isActive = false;
                            DrawLine(joinLink, null, true);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Delete removes the selected link or closes the active tables; Ctrl+A selects all tables.
        /// </summary>
        private void DiagramContainer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DelKeyPressed();
            }
            else if (e.KeyCode == Keys.A && e.Control)
            {
                SelectAll();
            }
        }

        /// <summary>
        /// Only string data starting with "&lt;items" that parses as XML with a first node named
        /// items shows the Link effect; any other string shows Scroll.
        /// </summary>
        private void DiagramContainer_DragOver(object sender, DragEventArgs e)
        {
            // check if the string data represents a table, 
            // change the image for cursor accordingly
            if (e.Data.GetDataPresent(typeof(string)))
            {
                string data = (string)e.Data.GetData(typeof(string));
                if (data.StartsWith("<items"))
                {
                    // XML string. Continue the processing
                    try
                    {
                        xmlDocument.LoadXml(data);
                        if (xmlDocument.FirstChild != null && xmlDocument.FirstChild.Name == "items")
                        {
                            e.Effect = DragDropEffects.Link;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.Scroll;
                        }
                    }
                    catch (Exception)
                    {
                        // not an xml
                        e.Effect = DragDropEffects.Scroll;
                    }
                    return;
                }

                // not an xml
                e.Effect = DragDropEffects.Scroll;
            }
        }

        /// <summary>
        /// One XmlDocument is shared by drag-over and drop, with its XmlResolver cleared so loading
        /// dropped text never fetches external resources.
        /// </summary>
        XmlDocument xmlDocument= new XmlDocument { XmlResolver = null };
        /// <summary>
        /// Opens the table described by the dropped XML, records the drop point if the table has no
        /// stored position yet, and makes the new window the only active one.
        /// </summary>
        private void DiagramContainer_DragDrop(object sender, DragEventArgs e)
        {
            // check if the string data represents a table, 
            // change the image for cursor accordingly
            if (e.Data.GetDataPresent(typeof(string)))
            {
                string data = (string)e.Data.GetData(typeof(string));
                try
                {
                    // LoadXml replaces whatever the shared document held from the last drag-over.
                    xmlDocument.LoadXml(data);
                }
                catch (Exception)
                {
                    return;
                }

                if (xmlDocument.FirstChild == null || xmlDocument.FirstChild.Name != "items")
                {
                    // not correct
                    return;
                }

                // Only the first item carrying all three name attributes is used, even when
                // several are dropped.
                XmlNode tableNode = xmlDocument.SelectSingleNode("//items/item[@catalogName and @schemaName and @tableName]");
                if (tableNode == null)
                {
                    return;
                }
                string tableName = tableNode.Attributes.GetNamedItem("tableName").Value;
                string schemaName = tableNode.Attributes.GetNamedItem("schemaName").Value;
                string catalogName = tableNode.Attributes.GetNamedItem("catalogName").Value;

                List<string> accessPath = COblectModelWrapper.AccessPath(catalogName, schemaName, tableName);
                // Drop coordinates arrive in screen coordinates and are converted to this
                // control's client area.
                Point tableLocation = PointToClient(new Point(e.X, e.Y));
                Position position;
                // An existing stored position is left as it is; a new one gets the drop point with
                // zero width and height.
                if (_OMWrapper.GetPosition(accessPath) == null)
                {
                    position = new Position(accessPath);
                    position.Height = position.Width = 0;
                    position.X = tableLocation.X;
                    position.Y = tableLocation.Y;
                    _OMWrapper.DataDictionaryBase.Positions.Add(position);
                }
                DataWindow tableDataWindow = OpenTable(accessPath);
                if (tableDataWindow != null)
                {
                    // The dropped table becomes the only active window and is brought to the
                    // front.
                    DeactivateAllChilds();
                    tableDataWindow.BringToFront();
                    tableDataWindow.IsActive = true;
                }
            }
        }

        /// <summary>Releases all resources used by the Window1</summary>
        public void Closing()
        {
            // Links are cleared first so the following paint draws none, and _closing is set
            // before any window closes.
            _joinLinks.Clear();
            Invalidate();
            _closing = true;

            foreach (DataWindow dataWindow in _openedTables)
            {
                // The close handler is detached before each Close, so it cannot change
                // _openedTables while this loop walks that list.
                dataWindow.DataWindowClose -= new OnDataWindowClose(dataWindow_DataWindowClose);
                dataWindow.Close();
            }

            _OMWrapper.RemoveRelation -= new RetValVoidStringParam(_OMWrapper_RemoveRelation);
            _OMWrapper.AddNewRelation -= new OnAddRelation(_OMWrapper_AddNewRelation);
            _OMWrapper.ChangeRelation -= new OnChangeRelation(_OMWrapper_ChangeRelation);
        }

        /// <summary>Processes click on diagram container while deactivating child DataViews</summary>
        public void DeactivateAllChilds()
        {
            // Clears IsActive on every window, then deselects and redraws the first selected link,
            // notifying listeners with null only if such a link existed.
            foreach (DataWindow dataWindow in _openedTables)
            {
                dataWindow.IsActive = false;
            }

            foreach (JoinLink joinLink in _joinLinks)
            {
                if (joinLink.isSelected)
                {
                    DrawLine(joinLink, null, false);
                    joinLink.isSelected = false;
                    DrawLine(joinLink, null, true);

                    if (_clickRelation != null)
                        _clickRelation(null);
                    return;
                }
            }
        }

        /// <summary>Processes Del key being pressed</summary>
        public void DelKeyPressed()
        {
            // A selected link takes priority: its removal is requested from the wrapper and no
            // table is closed.
            foreach (JoinLink joinLink in _joinLinks)
            {
                if (joinLink.isSelected)
                {
                    _OMWrapper.RemoveJoin(joinLink.relationKey, "");
                    return;
                }
            }

            // Each active window is closed. The index steps back because
            // dataWindow_DataWindowClose removes the closed window from _openedTables, shifting
            // later windows down by one.
            for (int i = 0; i < _openedTables.Count; i ++)
            {
                DataWindow table = _openedTables[i];
                if (table.IsActive)
                {
                    table.Close();
                    i --;
                }
            }
        }

        /// <summary>Saves already sorted tables layout</summary>
        /// <param name="table">save this</param>
        public void SaveLayout(DataWindow table)
        {
            // Stored coordinates are made relative to the DisplayRectangle origin, the inverse of
            // GetLocation. For example, location (60,30) with DisplayRectangle at (-40,0) is
            // stored as (100,30), along with the window's size.
            Point point = table.Location;
            Position position = new Position(table.AccessPath);
            position.X = point.X - this.DisplayRectangle.X;
            position.Y = point.Y - this.DisplayRectangle.Y;
            position.Width = (int)table.Width;
            position.Height = (int)table.Height;
            _OMWrapper.ChangePosition(position);
        }

        /// <summary>Checks whether the table was moved away from its stored position</summary>
        /// <param name="table">check this</param>
        /// <returns>true if the stored position differs or does not exist</returns>
        public bool LayoutChanged(DataWindow table)
        {
            // A missing stored position counts as changed; otherwise only X and Y are compared,
            // after the same scroll-offset conversion as SaveLayout, and size is ignored.
            Position position = _OMWrapper.GetPosition(table.AccessPath);
            if (position == null)
            {
                return true;
            }

            Point point = table.Location;
            if (position.X != point.X - this.DisplayRectangle.X)
            {
                return true;
            }
            if (position.Y != point.Y - this.DisplayRectangle.Y)
            {
                return true;
            }

            return false;
        }

        /// <summary>Number of the selected tables</summary>
        public int SelectedTablesCount
        {
            // Counts the windows whose IsActive flag is set.
            get
            {
                int count = 0;
                foreach (DataWindow dataWindow in _openedTables)
                {
                    if (dataWindow.IsActive)
                        count++;
                }
                return count;
            }
        }

        /// <summary>Removes the user defined relations and reloads the relations of the opened tables</summary>
        public void ResetRelations()
        {
            // Wait cursor while the links are rebuilt.
            Cursor.Current = Cursors.WaitCursor;

            int i = 0;
            // User-defined links are removed and their left item's foreign-key mark is cleared;
            // the index advances only when nothing was removed.
            while (i < _joinLinks.Count)
            {
                if (_joinLinks[i].isUserDefined)
                {
                    _joinLinks[i].LeftItem.IsForeignKey = false;
                    _joinLinks.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            // After the wrapper resets, relations are re-added for each open table; links kept
            // from before are only repointed, because AddJoinLink reuses an existing key.
            _OMWrapper.ResetRelation();

            foreach (DataWindow dataWindow in _openedTables)
            {
                AddLinksForTable(dataWindow.AccessPath);
            }

            Invalidate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>Adds relations between primary key fields and same named fields of the other opened tables</summary>
        public void BuildSuggestRelations()
        {
            // Suggestions need at least two open tables.
            if (_openedTables.Count < 2)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // For every primary-key field, each non-key field of another open table with the same
            // name (case-insensitive) is linked to it as a new user-defined relation. The foreign
            // field goes on the left and the key on the right, and the null key makes AddJoinLink
            // ask the wrapper for a fresh name. For example, a key Customers.Id and a plain
            // Orders.Id give Orders.Id to Customers.Id.
            for (int i = 0; i < _openedTables.Count; i++)
            {
                DataWindow primaryTable = _openedTables[i];
                foreach (ListBoxItem primaryItem in primaryTable.DataView.Items)
                {
                    if (!primaryItem.IsPrimaryKey)
                        continue;

                    for (int j = 0; j < _openedTables.Count; j++)
                    {
                        if (i == j)
                            continue;

                        DataWindow foreignTable = _openedTables[j];
                        foreach (ListBoxItem foreignItem in foreignTable.DataView.Items)
                        {
                            if (!foreignItem.IsPrimaryKey && primaryItem.Text.Equals(foreignItem.Text, StringComparison.OrdinalIgnoreCase))
                            {
                                AddJoinLink(null, foreignItem, primaryItem, true, true);
                            }
                        }
                    }
                }
            }

            Cursor.Current = Cursors.Default;
        }

        #endregion Methods

        #region Event Handling

        /// <summary>
        /// Uses the mouse position in client coordinates, the same space as the stored link end
        /// points.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // The link end points are in the same coordinates.
            Point posClient = this.PointToClient(Control.MousePosition);

            // check if user has clicked to the relation
            foreach (JoinLink joinLink in _joinLinks)
            {
                // Over a link, only Remove Relation is shown, and the link itself is kept in the
                // item's Tag for the click handler.
                if (PointLiesOnLine(joinLink.LeftPoint, joinLink.RightPoint, posClient))
                {
                    mnuAddTable.Visible = false;
                    mnuAddAll.Visible = false;
                    mnuRemoveRelation.Visible = true;
                    mnuRemoveRelation.Tag = joinLink;
                    return;
                }
            }

            // check if there are any tables to add
            List<List<string>> selectedTableAccessPath = new List<List<string>>();
            // Add Table and Add All are shown, but enabled only when at least one non-Query table
            // is not yet open, using the same filter as mnuAddAll_Click.
            List<TableInfo> tables = _OMWrapper.GetAllTables(true);
            foreach (TableInfo table in tables)
            {
                if (TableIsOpened(table.Name) || table.TableType.Equals("Query", StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                selectedTableAccessPath.Add(table.AccessPath);
            }
            mnuAddTable.Visible = mnuAddAll.Visible = true;
            mnuAddTable.Enabled = mnuAddAll.Enabled = (selectedTableAccessPath.Count != 0);

            // hide some menu capabilities
            mnuRemoveRelation.Visible = false;

            // check if user selected some table
            posClient.X = posClient.X - this.DisplayRectangle.X;
            // Converted to DisplayRectangle-relative coordinates to compare with stored positions.
            posClient.Y = posClient.Y - this.DisplayRectangle.Y;

            List<Position> positions = _OMWrapper.GetPositions();
            foreach (Position position in positions)
            {
                // Inside an open table's stored rectangle, the menu is cancelled; stored
                // rectangles with zero size never contain the point.
                if (TableIsOpened(position.TableName))
                {
                    Rectangle rectangle = new Rectangle(position.X, position.Y, position.Width, position.Height);
                    if (rectangle.Contains(posClient))
                    {
                        // do not open the context menu in case the selection is on other table
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sends Tag.ToString() to the wrapper as the relation key; the Tag is set when the menu
        /// opens over a link.
        /// </summary>
        private void mnuRemoveRelation_Click(object sender, EventArgs e)
        {
            if (mnuRemoveRelation.Tag != null)
            {
                _OMWrapper.RemoveJoin(mnuRemoveRelation.Tag.ToString(), "");
            }
        }

        #endregion Event Handling

        /// <summary>
        /// Any mouse button records the start of a possible rubber-band drag.
        /// </summary>
        private void DiagramContainer_MouseDown(object sender, MouseEventArgs e)
        {
            _startPoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Draws directly on the window rather than through a paint. A hidden band is overdrawn
        /// with a 2-pixel BackColor pen, a shown one is drawn as a focus rectangle, and an empty
        /// rectangle is skipped.
        /// </summary>
        private void DrawSelectionRectangle(Rectangle rectangle, bool hide)
        {
            if (rectangle.IsEmpty)
                return;

            Graphics drawingGraphics = Graphics.FromHwnd(this.Handle);

            if (hide)
                drawingGraphics.DrawRectangle(new Pen(this.BackColor, 2f), rectangle);
            else
                ControlPaint.DrawFocusRectangle(drawingGraphics, rectangle);
        }

        /// <summary>
        /// Redraws every link straight onto the window, restoring strokes the rubber band painted
        /// over.
        /// </summary>
        private void DrawLines()
        {
            foreach (JoinLink joinLink in _joinLinks)
            {
                DrawLine(joinLink, null, true);
            }
        }

        /// <summary>
        /// Ends the drag: the last band is erased and used for the final selection, the links are
        /// redrawn, and the band is reset to empty.
        /// </summary>
        private void DiagramContainer_MouseUp(object sender, MouseEventArgs e)
        {
            _startPoint = null;
            DrawSelectionRectangle(_selectedRectangle, true);
            SelectDeselectTables(_selectedRectangle);
            DrawLines();
            _selectedRectangle = new Rectangle();
        }

        /// <summary>
        /// Each window's IsActiveFocusParent is set from whether it intersects the band, so a drag
        /// replaces the selection rather than extending it.
        /// </summary>
        private void SelectDeselectTables(Rectangle rectangle)
        {
            foreach (DataWindow dataWindow in _openedTables)
            {
                dataWindow.IsActiveFocusParent = rectangle.IntersectsWith(dataWindow.Bounds);
            }
        }

        /// <summary>
        /// Takes focus so later keys arrive here, then marks every open window.
        /// </summary>
        public void SelectAll()
        {
            this.Select();
            this.Focus();
            foreach (DataWindow table in _openedTables)
            {
                table.IsActiveFocusParent = true;
            }
        }

        /// <summary>
        /// Non-null only between MouseDown and MouseUp; MouseMove draws a band only while this is
        /// set and the left button is held.
        /// </summary>
        private Point? _startPoint = null;
        /// <summary>
        /// The last band drawn, which the next move or MouseUp erases; empty when no band is shown.
        /// </summary>
        private Rectangle _selectedRectangle;

        /// <summary>
        /// ClickRelation listeners, called with the clicked or newly added relation, or with null
        /// when the selection is cleared.
        /// </summary>
        private OnClickRelation _clickRelation;
        private IContainer components;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem mnuAddTable;
        private ToolStripMenuItem mnuRemoveRelation;
        private ToolStripMenuItem mnuAddAll;
        /// <summary>
        /// Set by Closing() so closing windows keep their stored positions.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Supplies free locations for windows without a usable stored position.
        /// </summary>
        private Placement _placement;
        /// <summary>
        /// Set by Init; almost every handler uses it without a null check.
        /// </summary>
        private COblectModelWrapper _OMWrapper;

        /// <summary>User has clicked the diagram background</summary>
        public event OnClickRelation ClickRelation
        {
            // Synchronized add and remove lock on this instance, so concurrent subscriptions do
            // not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _clickRelation += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _clickRelation -= value;
            }
        }
    }
}
