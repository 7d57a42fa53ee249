// Stand-in for the third-party property grid control (AxXtremePropertyGrid / XtremePropertyGrid): categories and
// nested items with values shown in a two-column grid with a help line; values are edited in place or picked from
// the item's constraints (combo button), the expand button raises InplaceButtonDown, and edits raise AfterEdit
// (cancellable), ValueChanged and the other edit events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XtremePropertyGrid
{
    [Flags]
    public enum PropertyItemFlags
    {
        None = 0, xtpHasEdit = 1, xtpItemHasEdit = 1, EditBox = 1, xtpHasComboButton = 2, xtpItemHasComboButton = 2, ComboButton = 2,
        xtpHasExpandButton = 4, xtpItemHasExpandButton = 4, Ellipsis = 4
    }
    public enum PropertyItemType { xtpItemTypeText = 0, PropertyItemString = 0, xtpItemTypeNumber = 1, PropertyItemNumber = 1, xtpItemTypeBool = 2, xtpItemTypeCategory = 3 }
    public enum PropertyItemEditStyle { Numeric = 0x2000 }
    public enum PropertySort { xtpSortCategorized = 0, Categorized = 0, xtpSortAlphabetical = 1, xtpSortNoSort = 2, NoSort = 2 }
    public enum XTPPropertyGridVisualTheme { xtpGridThemeDefault = 0 }

    [ComImport, Guid("6F1A0E51-3C6B-4C1E-9D1B-6A1E00000003"), CoClass(typeof(PropertyGridGlobalSettingsClass))]
    public interface PropertyGridGlobalSettings
    {
        string License { get; set; }
        string ResourceFile { get; set; }
    }
    public class PropertyGridGlobalSettingsClass : PropertyGridGlobalSettings
    {
        public string License { get; set; }
        public string ResourceFile { get; set; }
    }

    public class ImageManagerIcons { }
    public class PropertyGridPaintManager { }
    public class PropertyGridUpdateContext { }
    public class PropertyGridVerbs { }
    public class ToolTipContext { }

    public class PropertyGridItemConstraint
    {
        public string Caption { get; set; }
        public object Data { get; set; }
        /// <summary>Zero-based position in the constraint list.</summary>
        public int Index { get; internal set; }
    }

    public class PropertyGridItemConstraints : IEnumerable
    {
        private readonly List<PropertyGridItemConstraint> _list = new List<PropertyGridItemConstraint>();
        public int Count => _list.Count;
        public PropertyGridItemConstraint this[int index] => _list[index - 1];
        public PropertyGridItemConstraint Add(string caption, object data)
        {
            var c = new PropertyGridItemConstraint { Caption = caption, Data = data, Index = _list.Count };
            _list.Add(c);
            return c;
        }
        public void Clear() => _list.Clear();
        /// <summary>Removes the constraint at a one-based position.</summary>
        public void Remove(int index)
        {
            _list.RemoveAt(index - 1);
            for (int i = 0; i < _list.Count; i++) _list[i].Index = i;
        }
        public IEnumerator GetEnumerator() => _list.ToArray().GetEnumerator();
    }

    public class PropertyGridItems : IEnumerable
    {
        internal readonly List<PropertyGridItem> List = new List<PropertyGridItem>();
        private readonly Action _changed;
        internal PropertyGridItems(Action changed) { _changed = changed; }
        public int Count => List.Count;
        public PropertyGridItem this[int index] => List[index - 1];
        public void Clear() { List.Clear(); _changed(); }
        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    public class PropertyGridItem
    {
        internal readonly AxXtremePropertyGrid.AxPropertyGrid Grid;
        private object _value;
        private bool _hidden, _expanded = true;

        internal PropertyGridItem(AxXtremePropertyGrid.AxPropertyGrid grid, PropertyGridItem parent, PropertyItemType type, string caption, object value)
        {
            Grid = grid; Parent = parent; Type = type; Caption = caption; _value = value;
            Childs = new PropertyGridItems(grid.Changed);
            if (type == PropertyItemType.xtpItemTypeBool) { Constraints.Add("True", true); Constraints.Add("False", false); Flags = PropertyItemFlags.ComboButton; }
            else if (type != PropertyItemType.xtpItemTypeCategory) Flags = PropertyItemFlags.EditBox;
        }

        public PropertyGridItem Parent { get; }
        public PropertyItemType Type { get; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public string Description { get; set; }
        public PropertyItemFlags Flags { get; set; }
        /// <summary>
        /// EditStyle and AutoComplete are only stored. A Numeric edit style does not limit input to
        /// digits here, as the control's edit box does.
        /// </summary>
        public PropertyItemEditStyle EditStyle { get; set; }
        public bool ReadOnly { get; set; }
        public bool AutoComplete { get; set; }
        /// <summary>True: only a constraint's caption is accepted as value.</summary>
        public bool ConstraintEdit { get; set; }
        public PropertyGridItemConstraints Constraints { get; } = new PropertyGridItemConstraints();
        public PropertyGridItems Childs { get; }
        public bool IsCategory => Type == PropertyItemType.xtpItemTypeCategory;

        public object Value { get { return _value; } set { _value = value; Grid.ShowValue(this); } }
        public bool Hidden { get { return _hidden; } set { if (_hidden != value) { _hidden = value; Grid.Changed(); } } }
        public bool Expanded { get { return _expanded; } set { if (_expanded != value) { _expanded = value; Grid.Changed(); } } }
        public bool Selected { get { return Grid.Selected == this; } set { if (value) Grid.SelectItem(this); } }

        public PropertyGridItem AddChildItem(PropertyItemType type, string caption, object value)
        {
            var item = new PropertyGridItem(Grid, this, type, caption, value);
            Childs.List.Add(item);
            Grid.Changed();
            return item;
        }

        public void StartEdit() => Grid.StartEdit(this);
    }
}

namespace AxXtremePropertyGrid
{
    using XtremePropertyGrid;

    public class _DPropertyGridEvents_ValueChangedEvent { public PropertyGridItem item; public _DPropertyGridEvents_ValueChangedEvent(PropertyGridItem item) { this.item = item; } }
    public class _DPropertyGridEvents_AfterEditEvent
    {
        public PropertyGridItem item; public string newValue; public bool cancel;
        public _DPropertyGridEvents_AfterEditEvent(PropertyGridItem item, string newValue, bool cancel) { this.item = item; this.newValue = newValue; this.cancel = cancel; }
    }
    public class _DPropertyGridEvents_RequestEditEvent { public PropertyGridItem item; public bool cancel; public _DPropertyGridEvents_RequestEditEvent(PropertyGridItem item, bool cancel) { this.item = item; this.cancel = cancel; } }
    public class _DPropertyGridEvents_CancelEditEvent { public PropertyGridItem item; public _DPropertyGridEvents_CancelEditEvent(PropertyGridItem item) { this.item = item; } }
    public class _DPropertyGridEvents_SelectionChangedEvent { public PropertyGridItem item; public _DPropertyGridEvents_SelectionChangedEvent(PropertyGridItem item) { this.item = item; } }
    public class _DPropertyGridEvents_ExpandChangedEvent { public PropertyGridItem item; public _DPropertyGridEvents_ExpandChangedEvent(PropertyGridItem item) { this.item = item; } }
    public class _DPropertyGridEvents_DblClickEvent { public PropertyGridItem item; public _DPropertyGridEvents_DblClickEvent(PropertyGridItem item) { this.item = item; } }
    public class _DPropertyGridEvents_RClickEvent { public PropertyGridItem item; public _DPropertyGridEvents_RClickEvent(PropertyGridItem item) { this.item = item; } }
    public class _DPropertyGridEvents_KeyDownEvent { public short keyCode, shift; public _DPropertyGridEvents_KeyDownEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; } }
    public class _DPropertyGridEvents_KeyUpEvent { public short keyCode, shift; public _DPropertyGridEvents_KeyUpEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; } }
    public class _DPropertyGridEvents_VerbClickEvent { public string verb; public int x, y; }
    public class InplaceButton { public PropertyGridItem Item { get; internal set; } }
    public class _DPropertyGridEvents_InplaceButtonDownEvent { public InplaceButton button; public _DPropertyGridEvents_InplaceButtonDownEvent(InplaceButton button) { this.button = button; } }

    public delegate void _DPropertyGridEvents_ValueChangedEventHandler(object sender, _DPropertyGridEvents_ValueChangedEvent e);
    public delegate void _DPropertyGridEvents_AfterEditEventHandler(object sender, _DPropertyGridEvents_AfterEditEvent e);
    public delegate void _DPropertyGridEvents_RequestEditEventHandler(object sender, _DPropertyGridEvents_RequestEditEvent e);
    public delegate void _DPropertyGridEvents_CancelEditEventHandler(object sender, _DPropertyGridEvents_CancelEditEvent e);
    public delegate void _DPropertyGridEvents_SelectionChangedEventHandler(object sender, _DPropertyGridEvents_SelectionChangedEvent e);
    public delegate void _DPropertyGridEvents_ExpandChangedEventHandler(object sender, _DPropertyGridEvents_ExpandChangedEvent e);
    public delegate void _DPropertyGridEvents_DblClickEventHandler(object sender, _DPropertyGridEvents_DblClickEvent e);
    public delegate void _DPropertyGridEvents_RClickEventHandler(object sender, _DPropertyGridEvents_RClickEvent e);
    public delegate void _DPropertyGridEvents_KeyDownEventHandler(object sender, _DPropertyGridEvents_KeyDownEvent e);
    public delegate void _DPropertyGridEvents_KeyUpEventHandler(object sender, _DPropertyGridEvents_KeyUpEvent e);
    public delegate void _DPropertyGridEvents_VerbClickEventHandler(object sender, _DPropertyGridEvents_VerbClickEvent e);
    public delegate void _DPropertyGridEvents_InplaceButtonDownEventHandler(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e);

    /// <summary>Rows: caption, value, button ("▼" picks a constraint, "..." raises InplaceButtonDown).</summary>
    public class AxPropertyGrid : UserControl, ISupportInitialize
    {
        private readonly DataGridView _view = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false, RowHeadersVisible = false,
            ColumnHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = SystemColors.Window,
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private readonly Label _help = new Label { Dock = DockStyle.Bottom, Height = 40, BorderStyle = BorderStyle.FixedSingle };
        private readonly PropertyGridItems _categories;
        private PropertySort _sort;
        private int _updating;
        private bool _filling;

        public event _DPropertyGridEvents_ValueChangedEventHandler ValueChanged;
        public event _DPropertyGridEvents_AfterEditEventHandler AfterEdit;
        public event _DPropertyGridEvents_RequestEditEventHandler RequestEdit;
        public event _DPropertyGridEvents_CancelEditEventHandler CancelEdit;
        public event _DPropertyGridEvents_SelectionChangedEventHandler SelectionChanged;
        public event _DPropertyGridEvents_ExpandChangedEventHandler ExpandChanged;
        public new event _DPropertyGridEvents_DblClickEventHandler DblClick;
        public event _DPropertyGridEvents_RClickEventHandler RClick;
        public event _DPropertyGridEvents_KeyDownEventHandler KeyDownEvent;
        public event _DPropertyGridEvents_KeyUpEventHandler KeyUpEvent;
        public event _DPropertyGridEvents_VerbClickEventHandler VerbClick;
        public event _DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDown;
        public event EventHandler PropertySortChanged;

        public AxPropertyGrid()
        {
            _categories = new PropertyGridItems(Changed);
            _view.Columns.Add("caption", "");
            _view.Columns.Add("value", "");
            _view.Columns.Add(new DataGridViewButtonColumn { Name = "button", AutoSizeMode = DataGridViewAutoSizeColumnMode.None, Width = 22 });
            _view.Columns[0].ReadOnly = true;
            Controls.Add(_view);
            Controls.Add(_help);
            _view.CellBeginEdit += (s, e) =>
            {
                PropertyGridItem item = ItemAt(e.RowIndex);
                var a = new _DPropertyGridEvents_RequestEditEvent(item, false);
                RequestEdit?.Invoke(this, a);
                e.Cancel = item == null || item.IsCategory || item.ReadOnly || (item.Flags & PropertyItemFlags.EditBox) == 0 || a.cancel;
            };
            // Checked and applied after the grid has left its edit, since the edit events' handlers may rebuild the rows.
            _view.CellEndEdit += (s, e) =>
            {
                PropertyGridItem item = ItemAt(e.RowIndex);
                string text = Convert.ToString(_view.Rows[e.RowIndex].Cells[1].Value);
                if (item != null && text != Convert.ToString(item.Value)) BeginInvoke((Action)(() => Commit(item, text)));
            };
            _view.CellContentClick += (s, e) => { if (e.ColumnIndex == 2) ButtonClick(ItemAt(e.RowIndex), e.RowIndex); };
            _view.SelectionChanged += (s, e) =>
            {
                if (_filling) return;
                _help.Text = Selected == null ? "" : Selected.Caption + Environment.NewLine + Selected.Description;
                SelectionChanged?.Invoke(this, new _DPropertyGridEvents_SelectionChangedEvent(Selected));
            };
            _view.CellDoubleClick += (s, e) =>
            {
                PropertyGridItem item = ItemAt(e.RowIndex);
                if (item != null && item.Childs.Count > 0 && e.ColumnIndex == 0)
                {
                    item.Expanded = !item.Expanded;
                    ExpandChanged?.Invoke(this, new _DPropertyGridEvents_ExpandChangedEvent(item));
                }
                DblClick?.Invoke(this, new _DPropertyGridEvents_DblClickEvent(item));
            };
            _view.CellMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) RClick?.Invoke(this, new _DPropertyGridEvents_RClickEvent(ItemAt(e.RowIndex))); };
            _view.KeyDown += (s, e) => KeyDownEvent?.Invoke(this, new _DPropertyGridEvents_KeyDownEvent((short)e.KeyCode, (short)((int)e.Modifiers >> 16)));
            _view.KeyUp += (s, e) => KeyUpEvent?.Invoke(this, new _DPropertyGridEvents_KeyUpEvent((short)e.KeyCode, (short)((int)e.Modifiers >> 16)));
        }

        /// <summary>
        /// OcxState is only stored and never read, and BeginInit and EndInit do nothing here. In an
        /// AxHost wrapper, OcxState carries the control's saved properties into the ActiveX
        /// control, and EndInit finishes creating that control.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// Shows a plain message box with fixed text, not the control's own about dialog.
        /// </summary>
        public void AboutBox() { MessageBox.Show("Property grid"); }

        public PropertyGridItems Categories => _categories;
        public PropertyGridItem AddCategory(string title) => InsertCategory(_categories.Count, title);
        public PropertyGridItem InsertCategory(int index, string title)
        {
            var category = new PropertyGridItem(this, null, PropertyItemType.xtpItemTypeCategory, title, null);
            _categories.List.Insert(Math.Min(index, _categories.Count), category);
            Changed();
            return category;
        }

        /// <summary>The first item whose caption (string) or position in the tree (number) matches.</summary>
        public PropertyGridItem FindItem(object captionOrId)
        {
            var all = new List<PropertyGridItem>();
            Flatten(_categories.List, all, true);
            if (captionOrId is int n) return n >= 0 && n < all.Count ? all[n] : null;
            return all.Find(i => i.Caption == Convert.ToString(captionOrId));
        }

        public PropertyGridUpdateContext BeginUpdate() { _updating++; return new PropertyGridUpdateContext(); }
        public void EndUpdate(PropertyGridUpdateContext context) { if (_updating > 0) _updating--; Changed(); }

        public PropertyGridItem Selected => _view.CurrentRow == null ? null : ItemAt(_view.CurrentRow.Index);
        public bool EditMode => _view.IsCurrentCellInEditMode;

        public PropertySort PropertySort
        {
            get { return _sort; }
            set { if (_sort != value) { _sort = value; Changed(); PropertySortChanged?.Invoke(this, EventArgs.Empty); } }
        }

        public bool HelpVisible { get { return _help.Visible; } set { _help.Visible = value; } }
        public int HelpHeight { get { return _help.Height; } set { _help.Height = value; } }
        public Color HelpBackColor { get { return _help.BackColor; } set { _help.BackColor = value; } }
        public Color HelpForeColor { get { return _help.ForeColor; } set { _help.ForeColor = value; } }
        public Color ViewBackColor { get { return _view.DefaultCellStyle.BackColor; } set { _view.DefaultCellStyle.BackColor = value; } }
        public Color ViewForeColor { get { return _view.DefaultCellStyle.ForeColor; } set { _view.DefaultCellStyle.ForeColor = value; } }
        public Color LineColor { get { return _view.GridColor; } set { _view.GridColor = value; } }
        public Color ViewCategoryForeColor { get; set; } = SystemColors.GrayText;
        public Color ViewReadOnlyForeColor { get; set; } = SystemColors.GrayText;
        public int hWnd { get { return Handle.ToInt32(); } set { } }
        public double SplitterPos { get { return _view.Columns[0].FillWeight / (_view.Columns[0].FillWeight + _view.Columns[1].FillWeight); } set { _view.Columns[0].FillWeight = (float)(value * 100); _view.Columns[1].FillWeight = (float)((1 - value) * 100); } }
        public int TopIndex { get { return Math.Max(0, _view.FirstDisplayedScrollingRowIndex); } set { if (value < _view.RowCount) _view.FirstDisplayedScrollingRowIndex = value; } }
        public bool CtlRightToLeft { get { return RightToLeft == RightToLeft.Yes; } set { RightToLeft = value ? RightToLeft.Yes : RightToLeft.No; } }
        /// <summary>
        /// Each property from here to VerbsHeight is only stored and read back, and nothing in this
        /// grid looks at it. On the control, each of them changes how the grid is shown or
        /// navigated.
        /// </summary>
        public bool ToolBarVisible { get; set; }
        public bool EnableMarkup { get; set; }
        public bool HideSelection { get; set; }
        public bool HighlightChangedItems { get; set; }
        public bool LockRedraw { get; set; }
        public bool NavigateCaptions { get; set; }
        public bool NavigateItems { get; set; }
        public bool ShowInplaceButtonsAlways { get; set; }
        public bool VariableHelpHeight { get; set; }
        public bool VariableItemsHeight { get; set; }
        public bool VariableSplitterPos { get; set; }
        public int VerbsHeight { get; set; }
        /// <summary>
        /// The icon manager, paint manager, tooltip context and verbs objects have no members here,
        /// unlike the control's, so nothing can be set through them. VerbClick is never raised by
        /// this grid.
        /// </summary>
        public ImageManagerIcons Icons { get; set; } = new ImageManagerIcons();
        public PropertyGridPaintManager PaintManager { get; } = new PropertyGridPaintManager();
        public ToolTipContext ToolTipContext { get; } = new ToolTipContext();
        public PropertyGridVerbs Verbs { get; } = new PropertyGridVerbs();
        public XTPPropertyGridVisualTheme VisualTheme { get; set; }

        internal void SelectItem(PropertyGridItem item)
        {
            foreach (DataGridViewRow row in _view.Rows)
                if (row.Tag == item) { _view.CurrentCell = row.Cells[1]; return; }
        }

        internal void StartEdit(PropertyGridItem item)
        {
            SelectItem(item);
            if (Selected == item) _view.BeginEdit(true);
        }

        internal void ShowValue(PropertyGridItem item)
        {
            foreach (DataGridViewRow row in _view.Rows)
                if (row.Tag == item && !(_view.IsCurrentCellInEditMode && _view.CurrentRow == row)) { _filling = true; row.Cells[1].Value = Convert.ToString(item.Value); _filling = false; }
        }

        /// <summary>Rebuilds the rows from the item tree (kept while an update is open).</summary>
        internal void Changed()
        {
            if (_updating > 0) return;
            PropertyGridItem selected = Selected;
            var rows = new List<PropertyGridItem>();
            Flatten(_categories.List, rows, false);
            _filling = true;
            _view.Rows.Clear();
            foreach (PropertyGridItem item in rows)
            {
                int depth = 0;
                for (PropertyGridItem p = item.Parent; p != null; p = p.Parent) depth++;
                int i = _view.Rows.Add(new string(' ', 3 * depth) + item.Caption, item.IsCategory ? "" : Convert.ToString(item.Value),
                    (item.Flags & PropertyItemFlags.Ellipsis) != 0 ? "..." : (item.Flags & PropertyItemFlags.ComboButton) != 0 ? "\u25BC" : "");
                DataGridViewRow row = _view.Rows[i];
                row.Tag = item;
                if (item.IsCategory) { row.DefaultCellStyle.Font = new Font(Font, FontStyle.Bold); row.DefaultCellStyle.ForeColor = ViewCategoryForeColor; }
                else if (item.ReadOnly) row.DefaultCellStyle.ForeColor = ViewReadOnlyForeColor;
            }
            _filling = false;
            if (selected != null) SelectItem(selected);
        }

        private void Flatten(List<PropertyGridItem> items, List<PropertyGridItem> into, bool all)
        {
            var list = new List<PropertyGridItem>(items);
            if (_sort == PropertySort.xtpSortCategorized) list.Sort((a, b) => a.IsCategory ? 0 : string.Compare(a.Caption, b.Caption, StringComparison.CurrentCulture));
            foreach (PropertyGridItem item in list)
            {
                if (!all && item.Hidden) continue;
                into.Add(item);
                if (all || item.Expanded) Flatten(item.Childs.List, into, all);
            }
        }

        private PropertyGridItem ItemAt(int row) => row >= 0 && row < _view.RowCount ? _view.Rows[row].Tag as PropertyGridItem : null;

        /// <summary>A list-only item takes only a constraint's caption, and AfterEdit may refuse the value.</summary>
        private bool Accept(PropertyGridItem item, string text)
        {
            if (item.ConstraintEdit && item.Constraints.Count > 0)
            {
                bool found = false;
                foreach (PropertyGridItemConstraint c in item.Constraints) found |= c.Caption == text;
                if (!found) return false;
            }
            var after = new _DPropertyGridEvents_AfterEditEvent(item, text, false);
            AfterEdit?.Invoke(this, after);
            return !after.cancel;
        }

        private void Commit(PropertyGridItem item, string text)
        {
            if (Accept(item, text)) { Apply(item, text); return; }
            ShowValue(item);
            CancelEdit?.Invoke(this, new _DPropertyGridEvents_CancelEditEvent(item));
        }

        private void Apply(PropertyGridItem item, string text)
        {
            item.Value = text;
            ValueChanged?.Invoke(this, new _DPropertyGridEvents_ValueChangedEvent(item));
        }

        private void ButtonClick(PropertyGridItem item, int row)
        {
            if (item == null || item.ReadOnly) return;
            if ((item.Flags & PropertyItemFlags.Ellipsis) != 0)
            {
                InplaceButtonDown?.Invoke(this, new _DPropertyGridEvents_InplaceButtonDownEvent(new InplaceButton { Item = item }));
                return;
            }
            if ((item.Flags & PropertyItemFlags.ComboButton) == 0) return;
            var menu = new ContextMenuStrip();
            foreach (PropertyGridItemConstraint c in item.Constraints)
                menu.Items.Add(c.Caption, null, (s, e) => Commit(item, ((ToolStripItem)s).Text));
            Rectangle cell = _view.GetCellDisplayRectangle(1, row, false);
            menu.Show(_view, new Point(cell.Left, cell.Bottom));
        }
    }
}
