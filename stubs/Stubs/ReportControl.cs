// Stand-in for the third-party report control (AxXtremeReportControl / XtremeReportControl): a grid of Records
// (items with value, icon, check state, sort priority, constraint lists) under Columns, rows rebuilt by Populate
// in SortOrder; focus, selection, navigation, in-place edit (text or constraint list) and the control's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XtremeReportControl
{
    public enum XTPColorManagerColor { xtpColorHighlight = 13 }
    [Flags]
    public enum XTPColumnAlignment
    {
        xtpAlignmentLeft = 0, xtpAlignmentCenter = 1, xtpAlignmentRight = 2, xtpAlignmentVCenter = 4, xtpAlignmentWordBreak = 0x10,
        xtpAlignmentIconLeft = 0, xtpAlignmentIconCenter = 0x200000, xtpAlignmentIconRight = 0x400000, xtpAlignmentIconVCenter = 0x800000
    }
    public enum XTPImageState { xtpImageNormal = 0, xtpImageDisabled = 1, xtpImageHot = 2, xtpImageChecked = 3 }
    public enum XTPReportColumnStyle { xtpColumnShaded = 0, xtpColumnFlat = 1, xtpColumnExplorer = 2, xtpColumnOffice2003 = 3 }
    public enum XTPReportCustomDraw { xtpCustomDrawNone = 0, xtpCustomDrawItem = 1 }
    public enum XTPReportEditStyle { xtpEditStyleReadOnly = 0x800 }
    public enum XTPReportElementRect { xtpReportRectGroupByArea = 0, xtpReportRectHeader = 1, xtpReportRectFooter = 2, xtpReportRectRows = 3 }
    public enum XTPReportGridStyle { xtpGridNoLines = 0, xtpGridSmallDots = 1, xtpGridLargeDots = 2, xtpGridDashes = 3, xtpGridSolid = 4 }

    /// <summary>The control's coclass interface (the Ax wrapper is not one).</summary>
    public interface ReportControl { }

    public class ColorManager
    {
        /// <summary>
        /// Only xtpColorHighlight gives its own system color here; any other color asked for gives
        /// the window color. The control returns the matching color from its color manager.
        /// </summary>
        public uint get_Color(XTPColorManagerColor color) => (uint)ColorTranslator.ToOle(color == XTPColorManagerColor.xtpColorHighlight ? SystemColors.Highlight : SystemColors.Window);
    }
    public interface ReportControlGlobalSettings { string License { get; set; } ColorManager ColorManager { get; } }
    public class ReportControlGlobalSettingsClass : ReportControlGlobalSettings
    {
        public string License { get; set; }
        public ColorManager ColorManager { get; } = new ColorManager();
    }

    public class ImageManagerIcons
    {
        internal readonly Dictionary<int, Image> Images = new Dictionary<int, Image>();
        public void AddIcon(int handle, int id, XTPImageState state)
        {
            // Icons for the disabled, hot and checked states are dropped, so cells always draw the
            // normal image. The control keeps a separate image for each state passed to AddIcon.
            if (state != XTPImageState.xtpImageNormal) return;
            // Only Windows icon handles fit an int; elsewhere (64-bit pointers) the id is kept without an image.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            try { Images[id] = Icon.FromHandle((IntPtr)handle).ToBitmap(); } catch (Exception) { }
        }
    }

    public class ReportRecordItemConstraint
    {
        public string Caption { get; set; }
        public int Data { get; set; }
        public int Index { get; internal set; }
    }

    public class ReportRecordItemConstraints : IEnumerable
    {
        private readonly List<ReportRecordItemConstraint> _list = new List<ReportRecordItemConstraint>();
        public int Count => _list.Count;
        public ReportRecordItemConstraint this[int index] => _list[index];
        public ReportRecordItemConstraint get_Constraint(int index) => _list[index];
        public ReportRecordItemConstraint Add(string caption, int data)
        {
            var c = new ReportRecordItemConstraint { Caption = caption, Data = data, Index = _list.Count };
            _list.Add(c);
            return c;
        }
        public void DeleteAll() => _list.Clear();
        internal ReportRecordItemConstraint ByData(object value) => value is int i ? _list.Find(c => c.Data == i) : null;
        public IEnumerator GetEnumerator() => _list.ToArray().GetEnumerator();
    }

    public class ReportInplaceButton { public bool InsideCellButton { get; set; } }

    public class ReportRecordItemEditOptions
    {
        private readonly List<ReportInplaceButton> _buttons = new List<ReportInplaceButton>();
        public bool AllowEdit { get; set; } = true;
        public bool SelectTextOnEdit { get; set; }
        /// <summary>
        /// EditControlStyle is only stored, so xtpEditStyleReadOnly does not make the in-place edit
        /// box read-only here, as it does on the control.
        /// </summary>
        public XTPReportEditStyle EditControlStyle { get; set; }
        /// <summary>True: the value can only be picked from the constraints.</summary>
        public bool ConstraintEdit { get; set; }
        public ReportRecordItemConstraints Constraints { get; } = new ReportRecordItemConstraints();
        public ReportInplaceButton AddComboButton(bool inside)
        {
            var b = new ReportInplaceButton { InsideCellButton = inside };
            _buttons.Add(b);
            return b;
        }
        public ReportInplaceButton GetInplaceButton(int index) => _buttons[index];
        internal int GetInplaceButtonCount() => _buttons.Count;
        internal bool HasList => _buttons.Count > 0 || (ConstraintEdit && Constraints.Count > 0);
    }

    public class ReportRecordItem
    {
        private ReportRecordItemEditOptions _options;
        internal ReportRecord Record;
        public object Value { get; set; }
        public int Icon { get; set; } = -1;
        public bool Checked { get; set; }
        public int SortPriority { get; set; }
        public bool Focusable { get; set; } = true;
        public bool Editable { get; set; } = true;
        public uint BackColor { get; set; } = 0xFFFFFFFF;
        public XTPColumnAlignment Alignment { get; set; }
        public int Index => Record.Items.IndexOf(this);
        /// <summary>The item's own edit options (after CreateEditOptions), otherwise its column's.</summary>
        public ReportRecordItemEditOptions EditOptions => _options ?? Record.Owner?.Columns.ByIndex(Index)?.EditOptions;
        public void CreateEditOptions() { _options = new ReportRecordItemEditOptions(); }
        internal string Text
        {
            get
            {
                ReportRecordItemConstraint c = EditOptions?.Constraints.ByData(Value);
                return c != null ? c.Caption : Convert.ToString(Value);
            }
        }
    }

    public class ReportRecord
    {
        internal readonly List<ReportRecordItem> Items = new List<ReportRecordItem>();
        internal AxXtremeReportControl.AxReportControl Owner;
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public int Index => Owner == null ? -1 : Owner.Records.List.IndexOf(this);
        public int ItemCount => Items.Count;
        public ReportRecordItem this[int index] => Items[index];
        public ReportRecordItem AddItem(object value)
        {
            var item = new ReportRecordItem { Value = value, Record = this };
            Items.Add(item);
            return item;
        }
    }

    public class ReportRecords : IEnumerable
    {
        internal readonly List<ReportRecord> List = new List<ReportRecord>();
        private readonly AxXtremeReportControl.AxReportControl _owner;
        internal ReportRecords(AxXtremeReportControl.AxReportControl owner) { _owner = owner; }
        public int Count => List.Count;
        public ReportRecord this[int index] => List[index];
        public ReportRecord Add()
        {
            var r = new ReportRecord { Owner = _owner };
            List.Add(r);
            return r;
        }
        public void RemoveAt(int index) { List[index].Owner = null; List.RemoveAt(index); }
        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    public class ReportRow
    {
        public int Index { get; internal set; }
        public ReportRecord Record { get; internal set; }
    }

    public class ReportRows : IEnumerable
    {
        internal readonly List<ReportRow> List = new List<ReportRow>();
        public int Count => List.Count;
        public ReportRow this[int index] => index >= 0 && index < List.Count ? List[index] : null;
        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    public class ReportSelectedRows : IEnumerable
    {
        private readonly AxXtremeReportControl.AxReportControl _owner;
        internal ReportSelectedRows(AxXtremeReportControl.AxReportControl owner) { _owner = owner; }
        private List<ReportRow> Rows => _owner.SelectedRowList();
        public int Count => Rows.Count;
        public ReportRow this[int index] => Rows[index];
        public void Add(ReportRow row) => _owner.SelectRow(row);
        public void DeleteAll() => _owner.SelectRow(null);
        public IEnumerator GetEnumerator() => Rows.GetEnumerator();
    }

    public class ReportColumn
    {
        internal DataGridViewColumn GridColumn;
        internal ReportColumn(int index, string caption, int width, bool resizable)
        {
            Index = index;
            GridColumn = new DataGridViewTextBoxColumn { HeaderText = caption, Width = width, Resizable = resizable ? DataGridViewTriState.True : DataGridViewTriState.False, SortMode = DataGridViewColumnSortMode.Programmatic };
        }
        /// <summary>Index of the record item the column shows.</summary>
        public int Index { get; }
        public object Tag { get; set; }
        public bool Editable { get; set; } = true;
        public bool SortAscending { get; set; } = true;
        public XTPColumnAlignment Alignment { get; set; }
        public ReportRecordItemEditOptions EditOptions { get; } = new ReportRecordItemEditOptions();
        public string Caption { get { return GridColumn.HeaderText; } set { GridColumn.HeaderText = value; } }
        public bool Visible { get { return GridColumn.Visible; } set { GridColumn.Visible = value; } }
        public int Width { get { return GridColumn.Width; } set { GridColumn.Width = Math.Max(2, value); } }
    }

    public class ReportColumns : IEnumerable
    {
        internal readonly List<ReportColumn> List = new List<ReportColumn>();
        private readonly DataGridView _view;
        internal ReportColumns(DataGridView view) { _view = view; }
        public int Count => List.Count;
        public ReportColumn this[int index] => List[index];
        public ReportColumn Add(int index, string caption, int width, bool resizable)
        {
            var c = new ReportColumn(index, caption, width, resizable);
            List.Add(c);
            _view.Columns.Add(c.GridColumn);
            return c;
        }
        internal ReportColumn ByIndex(int index) => List.Find(c => c.Index == index);
        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    /// <summary>The columns rows are sorted by (first one first).</summary>
    public class ReportColumnOrder : IEnumerable
    {
        internal readonly List<ReportColumn> List = new List<ReportColumn>();
        public int Count => List.Count;
        public ReportColumn this[int index] => List[index];
        public void Add(ReportColumn column) { if (column != null && !List.Contains(column)) List.Add(column); }
        public void DeleteAll() => List.Clear();
        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    public class ReportHitTestInfo
    {
        public ReportRow Row { get; internal set; }
        public ReportRecordItem Item { get; internal set; }
    }

    public class ReportNavigator
    {
        private readonly AxXtremeReportControl.AxReportControl _o;
        internal ReportNavigator(AxXtremeReportControl.AxReportControl owner) { _o = owner; }
        /// <summary>
        /// selectBlock and ignoreSelection are ignored, and each move only sets the current cell.
        /// On the control, selectBlock extends the selection over the rows passed.
        /// </summary>
        public void MoveUp(bool selectBlock, bool ignoreSelection) => _o.MoveTo(_o.CurrentRowIndex - 1, null);
        public void MoveDown(bool selectBlock, bool ignoreSelection) => _o.MoveTo(_o.CurrentRowIndex + 1, null);
        public void MoveLeft(bool selectBlock, bool ignoreSelection) => _o.MoveColumn(-1);
        public void MoveRight(bool selectBlock, bool ignoreSelection) => _o.MoveColumn(1);
        public void MoveToRow(int row, bool selectBlock, bool ignoreSelection) => _o.MoveTo(row, null);
        public void MoveToColumn(int index, bool selectBlock) => _o.MoveTo(_o.CurrentRowIndex, _o.Columns.ByIndex(index));
        public void MoveFirstVisibleRow() => _o.MoveTo(0, null);
        public void BeginEdit() => _o.EditCurrent();
    }

    /// <summary>Colors are OLE colors.</summary>
    public class ReportPaintManager
    {
        private readonly DataGridView _view;
        internal ReportPaintManager(DataGridView view) { _view = view; }
        private static uint Ole(Color c) => (uint)ColorTranslator.ToOle(c);
        private static Color Col(uint c) => ColorTranslator.FromOle((int)c);
        public uint ForeColor { get { return Ole(_view.DefaultCellStyle.ForeColor); } set { _view.DefaultCellStyle.ForeColor = Col(value); } }
        public uint BackColor { get { return Ole(_view.DefaultCellStyle.BackColor); } set { _view.DefaultCellStyle.BackColor = Col(value); } }
        public uint HighlightForeColor { get { return Ole(_view.DefaultCellStyle.SelectionForeColor); } set { _view.DefaultCellStyle.SelectionForeColor = Col(value); } }
        public uint HighlightBackColor { get { return Ole(_view.DefaultCellStyle.SelectionBackColor); } set { _view.DefaultCellStyle.SelectionBackColor = Col(value); } }
        public uint CaptionBackColor => Ole(SystemColors.Control);
        /// <summary>
        /// ColumnStyle, DrawGridForEmptySpace, HideSelection's neighbours and VerticalGridStyle are
        /// only stored and change nothing in the drawing here, while the control draws headers,
        /// empty space and vertical lines by them.
        /// </summary>
        public XTPReportColumnStyle ColumnStyle { get; set; }
        public bool DrawGridForEmptySpace { get; set; }
        public bool HideSelection { get; set; }
        public string NoItemsText { get; set; } = "";
        public XTPReportGridStyle VerticalGridStyle { get; set; }
        public XTPReportGridStyle HorizontalGridStyle
        {
            get { return _view.CellBorderStyle == DataGridViewCellBorderStyle.None ? XTPReportGridStyle.xtpGridNoLines : XTPReportGridStyle.xtpGridSolid; }
            set { _view.CellBorderStyle = value == XTPReportGridStyle.xtpGridNoLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.Single; }
        }
        public void RefreshMetrics() => _view.Invalidate();
    }
}

namespace AxXtremeReportControl
{
    using XtremeReportControl;

    public class _DReportControlEvents_ValueChangedEvent
    {
        public ReportRow row; public ReportColumn column; public ReportRecordItem item;
        public _DReportControlEvents_ValueChangedEvent(ReportRow row, ReportColumn column, ReportRecordItem item) { this.row = row; this.column = column; this.item = item; }
    }
    public class _DReportControlEvents_ValueChangingEvent
    {
        public ReportRow row; public ReportColumn column; public ReportRecordItem item; public object newValue; public bool cancel;
        public _DReportControlEvents_ValueChangingEvent(ReportRow row, ReportColumn column, ReportRecordItem item, object newValue, bool cancel) { this.row = row; this.column = column; this.item = item; this.newValue = newValue; this.cancel = cancel; }
    }
    public class _DReportControlEvents_RequestEditEvent
    {
        public ReportRow row; public ReportColumn column; public ReportRecordItem item; public bool cancel;
        public _DReportControlEvents_RequestEditEvent(ReportRow row, ReportColumn column, ReportRecordItem item, bool cancel) { this.row = row; this.column = column; this.item = item; this.cancel = cancel; }
    }
    public class _DReportControlEvents_BeginEditEvent
    {
        public ReportRow row; public ReportColumn column; public ReportRecordItem item;
        public _DReportControlEvents_BeginEditEvent(ReportRow row, ReportColumn column, ReportRecordItem item) { this.row = row; this.column = column; this.item = item; }
    }
    public class _DReportControlEvents_EditCanceledEvent { public ReportRecordItem item; public _DReportControlEvents_EditCanceledEvent(ReportRecordItem item) { this.item = item; } }
    public class _DReportControlEvents_FocusChangingEvent
    {
        public ReportRow newRow; public ReportColumn newColumn; public bool cancel;
        public _DReportControlEvents_FocusChangingEvent(ReportRow newRow, ReportColumn newColumn, bool cancel) { this.newRow = newRow; this.newColumn = newColumn; this.cancel = cancel; }
    }
    public class _DReportControlEvents_InplaceButtonDownEvent { public ReportInplaceButton button; public _DReportControlEvents_InplaceButtonDownEvent(ReportInplaceButton button) { this.button = button; } }
    public class _DReportControlEvents_KeyDownEvent { public short keyCode, shift; public _DReportControlEvents_KeyDownEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; } }
    public class _DReportControlEvents_MouseDownEvent { public short button, shift; public int x, y; public _DReportControlEvents_MouseDownEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; } }
    public class _DReportControlEvents_MouseUpEvent { public short button, shift; public int x, y; public _DReportControlEvents_MouseUpEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; } }
    public class _DReportControlEvents_ColumnClickEvent { public ReportColumn column; public _DReportControlEvents_ColumnClickEvent(ReportColumn column) { this.column = column; } }
    public class _DReportControlEvents_DrawItemEvent
    {
        public ReportRow row; public ReportColumn column; public ReportRecordItem item; public int hDC, left, top, right, bottom; public bool doDefault;
        public _DReportControlEvents_DrawItemEvent(ReportRow row, ReportColumn column, ReportRecordItem item, int hDC, int left, int top, int right, int bottom, bool doDefault)
        { this.row = row; this.column = column; this.item = item; this.hDC = hDC; this.left = left; this.top = top; this.right = right; this.bottom = bottom; this.doDefault = doDefault; }
    }

    public delegate void _DReportControlEvents_ValueChangedEventHandler(object sender, _DReportControlEvents_ValueChangedEvent e);
    public delegate void _DReportControlEvents_ValueChangingEventHandler(object sender, _DReportControlEvents_ValueChangingEvent e);
    public delegate void _DReportControlEvents_RequestEditEventHandler(object sender, _DReportControlEvents_RequestEditEvent e);
    public delegate void _DReportControlEvents_BeginEditEventHandler(object sender, _DReportControlEvents_BeginEditEvent e);
    public delegate void _DReportControlEvents_EditCanceledEventHandler(object sender, _DReportControlEvents_EditCanceledEvent e);
    public delegate void _DReportControlEvents_FocusChangingEventHandler(object sender, _DReportControlEvents_FocusChangingEvent e);
    public delegate void _DReportControlEvents_InplaceButtonDownEventHandler(object sender, _DReportControlEvents_InplaceButtonDownEvent e);
    public delegate void _DReportControlEvents_KeyDownEventHandler(object sender, _DReportControlEvents_KeyDownEvent e);
    public delegate void _DReportControlEvents_MouseDownEventHandler(object sender, _DReportControlEvents_MouseDownEvent e);
    public delegate void _DReportControlEvents_MouseUpEventHandler(object sender, _DReportControlEvents_MouseUpEvent e);
    public delegate void _DReportControlEvents_ColumnClickEventHandler(object sender, _DReportControlEvents_ColumnClickEvent e);
    public delegate void _DReportControlEvents_DrawItemEventHandler(object sender, _DReportControlEvents_DrawItemEvent e);

    public class AxReportControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView _view = new DataGridView
        {
            Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
            AllowUserToOrderColumns = true, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2, BackgroundColor = SystemColors.Window
        };
        private readonly ReportRows _rows = new ReportRows();
        private XTPReportCustomDraw _customDraw;
        private int _filling;
        private bool _pushed, _committing;
        private ContextMenuStrip _list;

        public event _DReportControlEvents_ValueChangedEventHandler ValueChanged;
        public event _DReportControlEvents_ValueChangingEventHandler ValueChanging;
        public event _DReportControlEvents_RequestEditEventHandler RequestEdit;
        public new event _DReportControlEvents_BeginEditEventHandler BeginEdit;
        public event _DReportControlEvents_EditCanceledEventHandler EditCanceled;
        public event _DReportControlEvents_FocusChangingEventHandler FocusChanging;
        public event _DReportControlEvents_InplaceButtonDownEventHandler InplaceButtonDown;
        public event _DReportControlEvents_KeyDownEventHandler KeyDownEvent;
        public event _DReportControlEvents_MouseDownEventHandler MouseDownEvent;
        public event _DReportControlEvents_MouseUpEventHandler MouseUpEvent;
        public event _DReportControlEvents_ColumnClickEventHandler ColumnClick;
        public event _DReportControlEvents_DrawItemEventHandler DrawItem;
        public event EventHandler SelectionChanged, SortOrderChanged, ColumnOrderChanged;

        public AxReportControl()
        {
            Records = new ReportRecords(this);
            Columns = new ReportColumns(_view);
            SelectedRows = new ReportSelectedRows(this);
            Navigator = new ReportNavigator(this);
            PaintManager = new ReportPaintManager(_view);
            _view.RowTemplate.Height = 18;
            Controls.Add(_view);
            _view.CellValueNeeded += (s, e) => e.Value = ItemAt(e.RowIndex, e.ColumnIndex)?.Text;
            _view.CellValuePushed += (s, e) => { _pushed = true; Commit(e.RowIndex, e.ColumnIndex, e.Value, true); };
            _view.CellBeginEdit += (s, e) => e.Cancel = !StartEdit(e.RowIndex, e.ColumnIndex);
            _view.CellEndEdit += (s, e) => { if (!_pushed) EditCanceled?.Invoke(this, new _DReportControlEvents_EditCanceledEvent(ItemAt(e.RowIndex, e.ColumnIndex))); };
            _view.CellLeave += (s, e) => { if (_filling == 0) FocusChanging?.Invoke(this, new _DReportControlEvents_FocusChangingEvent(FocusedRow, FocusedColumn, false)); };
            _view.SelectionChanged += (s, e) => { if (_filling == 0) SelectionChanged?.Invoke(this, EventArgs.Empty); };
            _view.CellClick += (s, e) => { if (EditOnClick && e.RowIndex >= 0) EditCurrent(); };
            _view.CellPainting += PaintCell;
            _view.Paint += (s, e) => { if (_rows.Count == 0) TextRenderer.DrawText(e.Graphics, PaintManager.NoItemsText, Font, new Rectangle(0, _view.ColumnHeadersHeight, _view.Width, 30), SystemColors.GrayText); };
            _view.KeyDown += (s, e) => KeyDownEvent?.Invoke(this, new _DReportControlEvents_KeyDownEvent((short)e.KeyCode, (short)((int)e.Modifiers >> 16)));
            // The shift argument is always 0 here. The control's mouse events report the Shift,
            // Ctrl and Alt keys held down.
            _view.MouseDown += (s, e) => MouseDownEvent?.Invoke(this, new _DReportControlEvents_MouseDownEvent(Button(e.Button), 0, e.X, e.Y));
            _view.MouseUp += (s, e) => MouseUpEvent?.Invoke(this, new _DReportControlEvents_MouseUpEvent(Button(e.Button), 0, e.X, e.Y));
            _view.ColumnHeaderMouseClick += (s, e) => HeaderClick(Columns[e.ColumnIndex]);
            _view.ColumnWidthChanged += (s, e) => { if (_filling == 0) ColumnOrderChanged?.Invoke(this, EventArgs.Empty); };
            _view.ColumnDisplayIndexChanged += (s, e) => { if (_filling == 0) ColumnOrderChanged?.Invoke(this, EventArgs.Empty); };
        }

        /// <summary>
        /// OcxState is only stored and never read, and BeginInit and EndInit do nothing here. In an
        /// AxHost wrapper, OcxState carries the control's saved properties into the ActiveX
        /// control, and EndInit finishes creating it.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public ReportRecords Records { get; }
        public ReportColumns Columns { get; }
        public ReportRows Rows => _rows;
        public ReportSelectedRows SelectedRows { get; }
        public ReportColumnOrder SortOrder { get; } = new ReportColumnOrder();
        public ReportNavigator Navigator { get; }
        public ReportPaintManager PaintManager { get; }
        public ImageManagerIcons Icons { get; } = new ImageManagerIcons();
        public bool EditOnClick { get; set; } = true;
        /// <summary>
        /// ShowRowFocus is only stored, so it does not show or hide a focus mark here as it does on
        /// the control.
        /// </summary>
        public bool ShowRowFocus { get; set; } = true;
        public bool EditMode => _view.IsCurrentCellInEditMode;
        public int hWnd => Handle.ToInt32();
        public int InplaceEditHwnd => _view.EditingControl != null ? _view.EditingControl.Handle.ToInt32() : 0;
        public bool ShowHeader { get { return _view.ColumnHeadersVisible; } set { _view.ColumnHeadersVisible = value; } }
        public bool MultipleSelection { get { return _view.MultiSelect; } set { _view.MultiSelect = value; } }
        /// <summary>
        /// MultiSelectionMode is only stored. Selection here follows MultipleSelection and the
        /// grid's own mouse and key handling alone.
        /// </summary>
        public bool MultiSelectionMode { get; set; }
        public void SetCustomDraw(XTPReportCustomDraw flags) { _customDraw = flags; }
        public void SetScrollBars(int horizontal, int vertical) => _view.ScrollBars = (horizontal != 0 ? ScrollBars.Horizontal : 0) | (vertical != 0 ? ScrollBars.Vertical : 0);
        public void Redraw() => _view.Invalidate();
        public void UpdateRecord(ReportRecord record, bool updateChildren) => _view.Invalidate();

        internal int CurrentRowIndex => _view.CurrentCell?.RowIndex ?? -1;

        public ReportRow FocusedRow
        {
            get { return _rows[CurrentRowIndex]; }
            set { if (value != null) MoveTo(value.Index, null); }
        }

        public ReportColumn FocusedColumn => _view.CurrentCell == null ? null : Columns[_view.CurrentCell.ColumnIndex];

        /// <summary>Shows the visible records, sorted by SortOrder (item sort priority first, then value).</summary>
        public void Populate()
        {
            ReportRecord focused = FocusedRow?.Record;
            var records = Records.List.FindAll(r => r.Visible);
            var order = new List<ReportRecord>(Records.List);
            records.Sort((a, b) =>
            {
                foreach (ReportColumn c in SortOrder.List)
                {
                    ReportRecordItem x = a.ItemCount > c.Index ? a[c.Index] : null, y = b.ItemCount > c.Index ? b[c.Index] : null;
                    int r = (x?.SortPriority ?? 0).CompareTo(y?.SortPriority ?? 0);
                    if (r == 0) r = string.Compare(x?.Text, y?.Text, StringComparison.CurrentCultureIgnoreCase);
                    if (r != 0) return c.SortAscending ? r : -r;
                }
                return order.IndexOf(a).CompareTo(order.IndexOf(b));
            });
            _filling++;
            if (_view.IsCurrentCellInEditMode) _view.CancelEdit();
            _rows.List.Clear();
            foreach (ReportRecord r in records) _rows.List.Add(new ReportRow { Index = _rows.List.Count, Record = r });
            _view.RowCount = _rows.Count;  // rows kept, not cleared: a commit's handler may get here while the grid moves to one
            ReportRow again = _rows.List.Find(r => r.Record == focused);
            if (again != null) MoveTo(again.Index, null);
            _filling--;
            _view.Invalidate();
        }

        /// <summary>From ValueChanged (the grid has not ended the committed edit yet) the edit starts once the grid is idle.</summary>
        public void EditItem(ReportRow row, ReportColumn column)
        {
            if (row == null) return;
            if (_committing) { BeginInvoke((Action)(() => EditItem(row, column))); return; }
            MoveTo(row.Index, column);
            EditCurrent();
        }

        public ReportHitTestInfo HitTest(int x, int y)
        {
            DataGridView.HitTestInfo hit = _view.HitTest(x, y);
            return new ReportHitTestInfo { Row = hit.RowIndex >= 0 ? _rows[hit.RowIndex] : null, Item = ItemAt(hit.RowIndex, hit.ColumnIndex) };
        }

        public void GetElementRect(XTPReportElementRect element, ref int left, ref int top, ref int right, ref int bottom)
        {
            int header = ShowHeader ? _view.ColumnHeadersHeight : 0;
            left = 0; right = _view.ClientSize.Width;
            top = element == XTPReportElementRect.xtpReportRectHeader ? 0 : header;
            bottom = element == XTPReportElementRect.xtpReportRectHeader ? header : _view.ClientSize.Height;
        }

        internal List<ReportRow> SelectedRowList()
        {
            var list = new List<ReportRow>();
            foreach (DataGridViewRow r in _view.SelectedRows) if (_rows[r.Index] != null) list.Add(_rows[r.Index]);
            list.Sort((a, b) => a.Index.CompareTo(b.Index));
            return list;
        }

        internal void SelectRow(ReportRow row)
        {
            if (!_view.MultiSelect || row == null) _view.ClearSelection();
            if (row != null && row.Index < _view.RowCount) _view.Rows[row.Index].Selected = true;
        }

        internal void MoveTo(int row, ReportColumn column)
        {
            if (row < 0 || row >= _view.RowCount) return;
            int col = column != null ? Columns.List.IndexOf(column) : _view.CurrentCell?.ColumnIndex ?? FirstFocusable(row, 0, 1);
            if (col < 0 || !_view.Columns[col].Visible) col = FirstFocusable(row, 0, 1);
            if (col >= 0) _view.CurrentCell = _view.Rows[row].Cells[col];
        }

        internal void MoveColumn(int step)
        {
            if (_view.CurrentCell == null) return;
            int col = FirstFocusable(_view.CurrentCell.RowIndex, _view.CurrentCell.ColumnIndex + step, step);
            if (col >= 0) _view.CurrentCell = _view.Rows[_view.CurrentCell.RowIndex].Cells[col];
        }

        private int FirstFocusable(int row, int from, int step)
        {
            for (int c = from; c >= 0 && c < _view.ColumnCount; c += step)
                if (_view.Columns[c].Visible && (ItemAt(row, c)?.Focusable ?? true)) return c;
            return -1;
        }

        internal void EditCurrent()
        {
            if (_view.CurrentCell != null && !_view.IsCurrentCellInEditMode) _view.BeginEdit(Columns[_view.CurrentCell.ColumnIndex].EditOptions.SelectTextOnEdit);
        }

        private ReportRecordItem ItemAt(int row, int col)
        {
            ReportRow r = _rows[row];
            if (r == null || col < 0 || col >= Columns.Count) return null;
            int index = Columns[col].Index;
            return index < r.Record.ItemCount ? r.Record[index] : null;
        }

        /// <summary>RequestEdit may refuse; a cell with a constraint list shows the list instead of a text box.</summary>
        private bool StartEdit(int row, int col)
        {
            ReportRecordItem item = ItemAt(row, col);
            ReportColumn column = Columns[col];
            if (item == null || !item.Editable || !item.Focusable || !column.Editable || !(item.EditOptions?.AllowEdit ?? true)) return false;
            var request = new _DReportControlEvents_RequestEditEvent(_rows[row], column, item, false);
            RequestEdit?.Invoke(this, request);
            if (request.cancel) return false;
            if (item.EditOptions != null && item.EditOptions.HasList) { BeginInvoke((Action)(() => ShowList(row, col, item))); return false; }
            _pushed = false;
            BeginEdit?.Invoke(this, new _DReportControlEvents_BeginEditEvent(_rows[row], column, item));
            return true;
        }

        /// <summary>One list at a time: a click on another cell asks twice (the grid's mouse down, then the click).</summary>
        private void ShowList(int row, int col, ReportRecordItem item)
        {
            if (_list != null && _list.Visible) return;
            ReportRecordItemEditOptions options = item.EditOptions;
            if (options.GetInplaceButtonCount() > 0) InplaceButtonDown?.Invoke(this, new _DReportControlEvents_InplaceButtonDownEvent(options.GetInplaceButton(0)));
            var menu = _list = new ContextMenuStrip();
            foreach (ReportRecordItemConstraint c in options.Constraints)
            {
                int data = c.Data;
                menu.Items.Add(c.Caption, null, (s, e) => Commit(row, col, data, false));
            }
            Rectangle cell = _view.GetCellDisplayRectangle(col, row, false);
            menu.Show(_view, new Point(cell.Left, cell.Bottom));
        }

        /// <summary>ValueChanging may cancel (and may set the value itself); ValueChanged follows at once, both while the edited row is still focused and selected (the grid moves on after the commit).</summary>
        private void Commit(int row, int col, object value, bool fromText)
        {
            ReportRecordItem item = ItemAt(row, col);
            ReportRow r = _rows[row];
            if (item == null || (fromText && Convert.ToString(value) == item.Text)) return;
            object old = item.Value;
            var changing = new _DReportControlEvents_ValueChangingEvent(r, Columns[col], item, value, false);
            ValueChanging?.Invoke(this, changing);
            if (!changing.cancel && Equals(item.Value, old)) item.Value = value;
            _committing = true;
            ValueChanged?.Invoke(this, new _DReportControlEvents_ValueChangedEvent(r, Columns[col], item));
            _committing = false;
            _view.Invalidate();
        }

        private void HeaderClick(ReportColumn column)
        {
            ColumnClick?.Invoke(this, new _DReportControlEvents_ColumnClickEvent(column));
            if (SortOrder.Count > 0 && SortOrder[0] == column) column.SortAscending = !column.SortAscending;
            else { SortOrder.DeleteAll(); SortOrder.Add(column); }
            Populate();
            SortOrderChanged?.Invoke(this, EventArgs.Empty);
        }

        private static short Button(MouseButtons b) => (short)(b == MouseButtons.Left ? 1 : b == MouseButtons.Right ? 2 : b == MouseButtons.Middle ? 4 : 0);

        /// <summary>Icons and item colors are drawn here; with custom draw on, DrawItem may draw the cell through a device context.</summary>
        private void PaintCell(object sender, DataGridViewCellPaintingEventArgs e)
        {
            ReportRecordItem item = ItemAt(e.RowIndex, e.ColumnIndex);
            if (item == null) return;
            if (_customDraw == XTPReportCustomDraw.xtpCustomDrawItem && DrawItem != null && e.CellBounds.Width > 0 && e.CellBounds.Height > 0)
            {
                using (var bmp = new Bitmap(e.CellBounds.Width, e.CellBounds.Height))
                {
                    bool drawn = false;
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        IntPtr hdc = g.GetHdc();
                        // A device context that does not fit the event's int field (64-bit pointers) cannot be handed out.
                        if (hdc.ToInt64() != hdc.ToInt32()) { g.ReleaseHdc(hdc); goto Default; }
                        var args = new _DReportControlEvents_DrawItemEvent(_rows[e.RowIndex], Columns[e.ColumnIndex], item, hdc.ToInt32(), 0, 0, bmp.Width, bmp.Height, true);
                        try { DrawItem(this, args); drawn = !args.doDefault; }
                        catch (Exception) { drawn = false; }
                        finally { g.ReleaseHdc(hdc); }
                    }
                    if (drawn) { e.Graphics.DrawImage(bmp, e.CellBounds.Location); e.Handled = true; return; }
                }
            }
            Default:
            if (item.BackColor != 0xFFFFFFFF) e.CellStyle.BackColor = ColorTranslator.FromOle((int)item.BackColor);
            if (PaintManager.HideSelection) { e.CellStyle.SelectionBackColor = e.CellStyle.BackColor; e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor; }
            Image icon;
            if (item.Icon < 0 || !Icons.Images.TryGetValue(item.Icon, out icon)) return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            XTPColumnAlignment a = item.Alignment != 0 ? item.Alignment : Columns[e.ColumnIndex].Alignment;
            int x = (a & XTPColumnAlignment.xtpAlignmentIconCenter) != 0 ? e.CellBounds.Left + (e.CellBounds.Width - icon.Width) / 2
                : (a & XTPColumnAlignment.xtpAlignmentIconRight) != 0 ? e.CellBounds.Right - icon.Width - 2 : e.CellBounds.Left + 2;
            e.Graphics.DrawImage(icon, x, e.CellBounds.Top + (e.CellBounds.Height - icon.Height) / 2, Math.Min(icon.Width, e.CellBounds.Height), Math.Min(icon.Height, e.CellBounds.Height));
            e.Handled = true;
        }
    }
}
