/*
 * Shows one database table as a small borderless, owner-drawn window on a diagram: a
 * custom-painted caption with the table name above a list of its fields, with icons for primary
 * and foreign keys. Fields are loaded from the object model wrapper when the window loads; the
 * window then listens to the wrapper's add, remove, rename and attribute events until it closes,
 * keeping its rows and caption in step. Dragging a field from one window's list onto another
 * window's list asks the parent DiagramContainer to add a join between the two fields. Moves,
 * resizes and scrolling are reported to the container so it can save the layout and redraw join
 * lines, and ItemPosition maps a field to a vertical offset that is clamped to the visible rows.
 * Because the form has no border, WndProc, the hit test and BuildPaths together supply the
 * caption, the sizing edges and activation, and a Ctrl-click toggles selection instead of
 * deactivating the other windows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Security.Permissions;
using System.Diagnostics;

namespace DD.GUI
{
    [ComVisible(false)]
    public partial class DataWindow : Form
    {
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int WM_PARENTNOTIFY = 0x210;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int BORDER_WIDTH = 1;
        /// <summary>
        /// Height in pixels of the painted caption; it also feeds the width formula and the Delta
        /// and CenterDelta offsets used to place rows.
        /// </summary>
        private const int CAPTION_HEIGHT = 20;
        private const int CAPTION_TEXT_PADDING = 0;

        private bool formActive = true;

        /// <summary>
        /// Outline regions that BuildPaths rebuilds for the current size; DataWindow_Paint fills
        /// these same paths and OnNonClientHitTest tests them, so whatever is drawn as a border is
        /// also where resizing starts.
        /// </summary>
        private GraphicsPath leftEdge;
        private GraphicsPath topEdge;
        private GraphicsPath bottomEdge;
        private GraphicsPath rightEdge;
        private GraphicsPath topLeftEdge;
        private GraphicsPath topRightEdge;
        private GraphicsPath bottomLeftEdge;
        private GraphicsPath bottomRightEdge;
        private GraphicsPath titleBar;
        private GraphicsPath titlebottomEdge;

        /// <summary>
        /// Index of the list row pressed at the last mouse down, or -1 when there is none; a drop
        /// target window reads it from the source window to find the dragged field.
        /// </summary>
        private int _itemSource;
        /// <summary>
        /// Length in characters of the longest field name seen so far; it is written only through
        /// MaxLength, so it can grow but never shrink.
        /// </summary>
        private int _maxLenght;
        private bool _isActive;
        /// <summary>
        /// Drag threshold around the last mouse-down point; Rectangle.Empty means no drag is
        /// pending.
        /// </summary>
        private Rectangle _rectangle;
        private COblectModelWrapper _OMWrapper;
        /// <summary>
        /// Private copy of the table's path, with catalog, schema and table at indexes 0 to 2;
        /// paths carried by model events hold the field name at index 3.
        /// </summary>
        private List<string> _accessPath;

        #region Events
        /// <summary>
        /// Raised from DataWindow_FormClosing after the model handlers have been detached, with the
        /// closing form as its argument.
        /// </summary>
        public event OnDataWindowClose DataWindowClose;
        #endregion

        #region Properties
        /// <summary>
        /// Each of the three name properties returns an empty string instead of throwing when the
        /// path is too short to hold that level.
        /// </summary>
        public string CatalogName
        {
            get
            {
                if(AccessPath == null || AccessPath.Count < 1)
                {
                    return "";
                }
                return AccessPath[0];
            }
        }

        public string SchemaName
        {
            get
            {
                if(AccessPath == null || AccessPath.Count < 2)
                {
                    return "";
                }
                return AccessPath[1];
            }
        }

        public string TableName
        {
            get
            {
                if(AccessPath == null || AccessPath.Count < 3)
                {
                    return "";
                }
                return AccessPath[2];
            }
        }

        /// <summary>
        /// Use this where the parent may be something else; many handlers below cast Parent
        /// directly and so assume the window sits on a diagram.
        /// </summary>
        public DiagramContainer ParentContainer
        {
            get
            {
                // There are exception cases where the parent may not be a diagram container (for example when a table is dragged onto a schema list box)
                if (Parent is DiagramContainer)
                {
                    return (DiagramContainer)Parent;
                }
                return null;
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Builds the form, then the border paths for its designer size; the fields themselves are
        /// loaded later, in DataWindow_Load.
        /// </summary>
        public DataWindow(List<string> accessPath, COblectModelWrapper OMWrapper)
        {  
            // Store the DD path for this table
            _accessPath = new List<string>(accessPath);
            // With 0 stored, the first name length passed to MaxLength always takes effect.
            _maxLenght = 0;
            _itemSource = -1;
            _OMWrapper = OMWrapper;
            // InitializeComponent runs before the paths exist; DataWindow_Resize waits for Created
            // before it calls BuildPaths.
            this.InitializeComponent();

            // Initialise graphics paths
            leftEdge = new GraphicsPath();
            topEdge = new GraphicsPath();
            rightEdge = new GraphicsPath();
            bottomEdge = new GraphicsPath();

            topLeftEdge = new GraphicsPath();
            topRightEdge = new GraphicsPath();
            bottomLeftEdge = new GraphicsPath();
            bottomRightEdge = new GraphicsPath();

            titleBar = new GraphicsPath();
            titlebottomEdge = new GraphicsPath();
            BuildPaths();

            // Limits the maximized bounds to the working area of the screen the form is on.
            this.MaximizedBounds = Screen.GetWorkingArea(this);

            DataView.MouseWheel += new MouseEventHandler(this.DataView_MouseWheel);
        }
        #endregion

        #region Obsolete
        /// <summary>
        /// Ordinal, case-sensitive comparison of a whole path against this window's path; unlike
        /// MatchesTable it does not accept a null argument.
        /// </summary>
        public bool CheckEqual(List<string> accessPath)
        {
            if (accessPath.Count != AccessPath.Count)
            {
                return false;
            }
            for (int i = 0; i < AccessPath.Count; i++)
            {
                if (AccessPath[i] != accessPath[i])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Model events
        /// <summary>
        /// Reacts only to changes of a field's key flags in the current base; the flag on the
        /// matching row is updated and the list redrawn, so DataView_DrawItem shows or hides the
        /// key icon.
        /// </summary>
        private void _OMWrapper_AttributeChanged(List<string> accessPath, string strPropertyName, string strPropertyValue, string baseName)
        {
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            if (strPropertyName.Equals("ddprimarykey", StringComparison.Ordinal) || strPropertyName.Equals("ddforeignkey", StringComparison.Ordinal))
            {
                // Get the table of the name
                _OMWrapper.ExcludeRoot(accessPath);
                // From here on the path is indexed up to position 3; an empty path after
                // ExcludeRoot ends the handler.
                if (accessPath.Count == 0)
                {
                    return;
                }

                // Check if same table is interested 
                if (accessPath[2] != AccessPath[2])
                {
                    return;
                }

                // Only the table name is compared, not the catalog or schema, and field names
                // match ignoring case; only the first matching row is updated.
                foreach (ListBoxItem item in DataView.Items)
                {
                    if (item.Text.Equals(accessPath[3], StringComparison.OrdinalIgnoreCase))
                    {
                        if (strPropertyName.Equals("ddprimarykey", StringComparison.Ordinal))
                        {
                            // A null or empty value clears the flag; any other text must parse as
                            // a boolean, so "True" sets the flag while "yes" makes bool.Parse
                            // throw.
                            item.IsPrimaryKey = !string.IsNullOrEmpty(strPropertyValue) && bool.Parse(strPropertyValue);
                        } 
                        else
                        {
                            item.IsForeignKey = !string.IsNullOrEmpty(strPropertyValue) && bool.Parse(strPropertyValue);
                        }
                        DataView.Invalidate();
                        break;
                    }                            
                }
            }
        }

        /// <summary>
        /// Renames this table or one of its fields when the changed path lies under this window's
        /// path. The first AccessPath.Count elements of the incoming path must equal this window's
        /// path, compared ordinally and case-sensitively; a three-element path is the table itself,
        /// and a longer one names a field at index 3.
        /// </summary>
        private void _OMWrapper_FieldNameChanged(List<string> accessPath, string newName)
        {
            if(accessPath.Count < 3)
            {
                return;
            }
            // compare root elements
            for(int i = 0; i < AccessPath.Count; i++)
            {
                if(AccessPath[i] != accessPath[i])
                {
                    return;
                }
            }
            // is this a table?
            if(accessPath.Count == 3)
            {
                // AccessPath is the private list itself, so this renames the stored table and
                // TableName follows it; the caption gets the normalised form of the new name.
                AccessPath[2] = newName;
                Text = _OMWrapper.NormaliseName(newName, false);
            }
            else
            {
                foreach(ListBoxItem item in DataView.Items)
                {
                    if(item.Text.Equals(accessPath[3], StringComparison.OrdinalIgnoreCase))
                    {
                        item.Text = newName;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the window when its own table is removed, which runs DataWindow_FormClosing and
        /// detaches these handlers; when a field is removed instead, its row is dropped and the
        /// container recomputes the joins for this table.
        /// </summary>
        private void _OMWrapper_EntryRemoved(List<string> accessPath, string baseName)
        {
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            if (accessPath.Count < 3)
            {
                return;
            }
            // compare root elements
            for (int i = 0; i < AccessPath.Count; i++)
            {
                if (AccessPath[i] != accessPath[i])
                {
                    return;
                }
            }
            // is this a table?
            if(accessPath.Count == 3)
            {
                Close();
                return;
            }
            // The collection is changed inside the foreach, so the break straight after Remove is
            // needed: going on with the loop would make the enumerator throw.
            foreach (ListBoxItem item in DataView.Items)
            {
                if (item.Text.Equals(accessPath[3], StringComparison.OrdinalIgnoreCase))
                {
                    DataView.Items.Remove(item);
                    break;
                }
            }
            DataView.Invalidate();

            // also recalculate the join positions
            DiagramContainer dc = (DiagramContainer)Parent;
            // Rows below the removed field shift up, so the container recomputes join positions
            // for this table.
            dc.RecalcJoinPositions(TableName);
        }

        /// <summary>
        /// Appends a newly created field to the list when its parent path names this table in the
        /// current base.
        /// </summary>
        private void _OMWrapper_AddEntry(List<string> parentAccessPath, string newEntryName, string baseName)
        {
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            if (parentAccessPath.Count < 3)
            {
                return;
            }
            // compare complete access path, ignoring db number
            if (!ID.CompareTablePaths(parentAccessPath, _accessPath, true))
            {
                return;
            }

            // The table name is compared ignoring case, while the duplicate check below compares
            // field text exactly, so a name that differs only in case is added as a new row.
            if (!parentAccessPath[2].Equals(TableName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // check for duplicates
            foreach (ListBoxItem item in DataView.Items)
            {
                if (item.Text == newEntryName)
                {
                    return;
                }
            }

            // create a new list box item, add it to the data view
            ListBoxItem newItem = new ListBoxItem();
            newItem.Text = newEntryName;
            newItem.ListBox = DataView;
            // Widens the future window width only if this name is the longest so far.
            MaxLength = newItem.Text.Length;
            DataView.Items.Add(newItem);
            // Position keeps the origin of the row's rectangle at the moment it is added;
            // ItemPosition later measures every row against these stored positions.
            Rectangle r = DataView.GetItemRectangle(DataView.Items.Count - 1);
            newItem.Position = new Point(r.X, r.Y);
        }
        #endregion

        #region utils
        /// <summary>
        /// Places and sizes the window from the layout stored in the model, or else computes a size
        /// from the fields. Width is the integer part of the font size times the longest name plus
        /// 20: an 8.25 point font and a 10-character name give 8 * 10 + 20 = 100. Height shows at
        /// most 12 rows plus one: with ItemHeight 17 and 5 fields it is 17 * 6 + 33 = 135, and with
        /// 20 fields 17 * 13 + 33 = 254.
        /// </summary>
        public void ResizeDataWindow()
        {
            int dataWidth = (int)DataView.Font.SizeInPoints * _maxLenght + CAPTION_HEIGHT ;
            int dataHeight = DataView.ItemHeight * ((DataView.Items.Count < 12 ? DataView.Items.Count : 12) + 1) + CenterDelta;
            // When GetPosition returns null, the computed size is applied at the current location.
            Position pos = _OMWrapper.GetPosition(_accessPath);
            if(pos != null)
            {
                // A stored position with a size is relative to the container's display area, so
                // the container's DisplayRectangle offset is added, as SaveLayout subtracts it. A
                // position without a size keeps only the location and falls through to the
                // computed size.
                if(pos.Width > 0 && pos.Height > 0)
                {
                    DiagramContainer dc = (DiagramContainer)Parent;
                    SetBounds(pos.X + dc.DisplayRectangle.X, pos.Y + dc.DisplayRectangle.Y, pos.Width, pos.Height);
                    return;
                }
                else
                {
                    Location = new Point(pos.X, pos.Y);
                }
            }
            Size = new Size(dataWidth, dataHeight);
        }

        /// <summary>
        /// Returns the size ResizeDataWindow would compute, without changing the window. When no
        /// rows are loaded yet, the field names are read from the model to get the count and
        /// longest name; the list itself stays empty.
        /// </summary>
        public Size CalcDataWindowSize()
        {
            // get the size, if this table were to be visible on the diagram surface
            int dataWidth;
            int dataHeight;
            int itemCount = DataView.Items.Count;
            // Starts from the stored maximum, so a longer name can only widen the result, matching
            // the MaxLength rule.
            int maxLength = _maxLenght;
            if(itemCount == 0)
            {
                // the table is not loaded, reload the field names from the DD
                List<string> fieldNames = _OMWrapper.GetChildNames(AccessPath);
                itemCount = fieldNames.Count;
                foreach(string field in fieldNames)
                {
                    if(maxLength < field.Length)
                    {
                        maxLength = field.Length;
                    }
                }
            }
            dataWidth = (int)DataView.Font.SizeInPoints * maxLength + CAPTION_HEIGHT;
            dataHeight = DataView.ItemHeight * ((itemCount < 12 ? itemCount : 12) + 1) + CenterDelta;
            return new Size(dataWidth, dataHeight);
        }

        /// <summary>
        /// Computed as 20 + 2 + 1 + half a row + 2; with ItemHeight 17 this is 20 + 5 + 8 = 33,
        /// because integer division drops the half pixel.
        /// </summary>
        public int CenterDelta
        {
            get
            {
                return CAPTION_HEIGHT + 2 + 1 + DataView.ItemHeight / 2 + 2;
            }
        }

        /// <summary>
        /// The same offset without the half row, 25 pixels; ItemPosition uses it for rows scrolled
        /// out above the view.
        /// </summary>
        public int Delta
        {
            get
            {
                return CAPTION_HEIGHT + 2 + 1 + 2;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter ignores smaller values: with 12 stored, setting 8 keeps 12 and setting 15
        /// stores 15. Removing fields therefore never narrows the computed width.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return _maxLenght;
            }
            set
            {
                if (_maxLenght <= value)
                {
                    _maxLenght = value;
                }
            }
        }

        /// <summary>
        /// Changing the state repaints the caption in the active or inactive colour; becoming
        /// active also moves keyboard focus to the list, so Delete and Ctrl+A reach
        /// DataView_KeyDown.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    Invalidate();
                    if (_isActive)
                    {
                        DataView.Select();
                        DataView.Focus();
                    }
                }
            }
        }

        // Change the bool value without meddling in the window focus in this datawindow and anywhere else
        public bool IsActiveFocusParent
        {
            get
            {
                return _isActive;
            }
            set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns the private list, not a copy; changes made through it, such as the table rename
        /// in _OMWrapper_FieldNameChanged, change which table this window matches.
        /// </summary>
        public List<string> AccessPath
        {
            get
            {
                return _accessPath;
            }
        }
        #endregion

        #region Control events
        /// <summary>
        /// Sets the caption, then creates one ListBoxItem for each child field of the table, in the
        /// order the model returns them, with key flags taken from the field's properties.
        /// </summary>
        private void DataWindow_Load(object sender, EventArgs e)
        {
            Text = _OMWrapper.NormaliseName(TableName, false);

            // Add the child attributes
            List<string> fieldNames = _OMWrapper.GetChildNames(AccessPath);
            foreach (string fieldName in fieldNames)
            {
                List<string> accessPath = COblectModelWrapper.AccessPath(AccessPath, fieldName);
                Dictionary<string,FieldEntry> fieldProperties = _OMWrapper.GetEntryProperties(accessPath);
                ListBoxItem ti = new ListBoxItem();
                // Every field is expected to have a "name" entry; the row shows that value rather
                // than the child name used to build the path.
                ti.Text = fieldProperties["name"].FieldValue.ToString();
                // A key flag is set only if the property exists, is not null and its text parses
                // as true; text that is not a boolean makes bool.Parse throw.
                if (fieldProperties.ContainsKey("ddprimarykey") && fieldProperties["ddprimarykey"].FieldValue != null && bool.Parse(fieldProperties["ddprimarykey"].FieldValue.ToString()))
                {
                    ti.IsPrimaryKey = true;
                }
                if (fieldProperties.ContainsKey("ddforeignkey") && fieldProperties["ddforeignkey"].FieldValue != null && bool.Parse(fieldProperties["ddforeignkey"].FieldValue.ToString()))
                {
                    ti.IsForeignKey = true;
                }
                ti.ListBox = DataView;
                MaxLength = ti.Text.Length;
                DataView.Items.Add(ti);

                Rectangle r = DataView.GetItemRectangle(DataView.Items.Count - 1);
                ti.Position = new Point(r.X, r.Y);
            }

            // add some handlers
            SizeChanged += new EventHandler(DataWindow_SizeChanged);
            // The size and move handlers are attached before ResizeDataWindow, so the bounds it
            // sets reach DataWindow_SizeChanged and DataWindow_Move and from there the container.
            Move += new EventHandler(DataWindow_Move);

            // resize this window
            ResizeDataWindow();

            // Add model handlers
            _OMWrapper.AddEntry += new RetValVoidListString2Params(_OMWrapper_AddEntry);
            // DataWindow_FormClosing removes these subscriptions; each handler filters events by
            // path itself.
            _OMWrapper.EntryRemoved += new RetValVoidListStringParams(_OMWrapper_EntryRemoved);
            _OMWrapper.FieldNameChanged += new RetValVoidListStringParams(_OMWrapper_FieldNameChanged);            
            _OMWrapper.AttributeChanged += new OnAttributeChanged(_OMWrapper_AttributeChanged);
        }

        /// <summary>
        /// Activates the window, then remembers the pressed row and a drag threshold centred on the
        /// press point: with a 4 by 4 drag size, a press at (50, 30) gives the rectangle (48, 28,
        /// 4, 4).
        /// </summary>
        private void DataView_MouseDown(object sender, MouseEventArgs e)
        {
            // Make sure this window is active, bring to front, but select
            // the other windows if Ctrl key is used.
            ActivateWindow(true, !IsCtrlPressed());

            ScrolledListBox lb = (ScrolledListBox)sender;
            if (lb != null)
            {
                _itemSource = DataView.IndexFromPoint(new Point(e.X, e.Y));
                // A press below the last row sets _itemSource to -1 and keeps the previous
                // rectangle; MouseMove starts no drag while _itemSource is -1.
                if (_itemSource == -1)
                {
                    return;
                }

                Size dragSize = SystemInformation.DragSize;

                // The DragSize indicates the size that the mouse can move 
                // during a drag operation before a drag operation is considered started. 
                _rectangle = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
            }
            else
            {
                _rectangle = Rectangle.Empty;
            }
        }

        private void DataView_MouseUp(object sender, MouseEventArgs e)
        {
            // Reset the drag rectangle when the mouse button is raised.
            _rectangle = Rectangle.Empty;
        }

        /// <summary>
        /// A drag starts once the left button moves outside the threshold after pressing a row. The
        /// list box itself is the drag data, so targets detect a field drag by the ScrolledListBox
        /// type and reach the source window through it.
        /// </summary>
        private void DataView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the mouse moves outside the rectangle, start the drag.
                if (_rectangle != Rectangle.Empty &&
                    !_rectangle.Contains(e.X, e.Y) &&
                    _itemSource != -1)
                {
                    // Start the drag
                    DataView.DoDragDrop(DataView, DragDropEffects.Copy | DragDropEffects.Move |
                        DragDropEffects.Link | DragDropEffects.Scroll);
                }
            }
        }

        /// <summary>
        /// Sets the cursor effect: None for a dragged window, Scroll for other data or for a drag
        /// within this same list, and Link over a row of another window's list, which also selects
        /// that row and raises this window.
        /// </summary>
        private void DataView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DataWindow)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Default scroll in case the lists are different
            if (!(e.Data.GetDataPresent(typeof(ScrolledListBox))))
            {
                e.Effect = DragDropEffects.Scroll;
                return;
            }

            // Give the cursor a proper shape to let the user know what he can do
            ScrolledListBox lb = (ScrolledListBox)e.Data.GetData(typeof(ScrolledListBox));
            if (lb == DataView)
            {
                Debug.Assert(_itemSource >= 0);
                Debug.Assert(DataView.IndexFromPoint(DataView.PointToClient(new Point(e.X, e.Y))) >= 0);
                e.Effect = DragDropEffects.Scroll;
                return;
            }

            int index = DataView.IndexFromPoint(DataView.PointToClient(new Point(e.X, e.Y)));
            // Over the empty area below the rows the effect is left unchanged.
            if (index == -1)
            {
                return;
            }

            DataView.SelectedIndex = index;
            e.Effect = DragDropEffects.Link;

            BringToFront();
        }

        /// <summary>
        /// Completes a field drag by asking the container to join the row under the pointer with
        /// the source window's pressed row. Dropping a window, other data, a row onto its own list,
        /// or onto the area below the last row does nothing.
        /// </summary>
        private void DataView_DragDrop(object sender, DragEventArgs e)
        {
            // A main window was dropped, nothing to do here
            if (e.Data.GetDataPresent(typeof(DataWindow)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Get the source
            ScrolledListBox lboxSource = (ScrolledListBox)e.Data.GetData(typeof(ScrolledListBox));
            if (lboxSource == null)
            {
                return;
            }
            if (lboxSource == DataView)
            {
                // Example: this means you tried to drag a foreign key inside its own data window
                Debug.Assert(_itemSource >= 0);
                Debug.Assert(DataView.IndexFromPoint(DataView.PointToClient(new Point(e.X, e.Y))) >= 0);
                return;
            }

            int indexDestination = DataView.IndexFromPoint(DataView.PointToClient(new Point(e.X, e.Y)));
            if (indexDestination == -1)
            {
                return;
            }

            DiagramContainer dc = (DiagramContainer)Parent;
            DataWindow dwSource = lboxSource.GetParentForm();
            // The source row comes from the source window's _itemSource, set by that window's own
            // MouseDown before the drag began.
            ListBoxItem liSource = (ListBoxItem)dwSource.DataView.Items[dwSource._itemSource];
            ListBoxItem liDest = (ListBoxItem)DataView.Items[indexDestination];
            dc.AddJoinLink(null, liDest, liSource, true, true);
        }

        /// <summary>
        /// Saves the layout only when the container reports a change, then redraws the container so
        /// the join lines follow the window.
        /// </summary>
        private void DataWindow_Move(object sender, EventArgs e)
        {
            if (Parent == null)
            {
                return;
            }

            DiagramContainer dc = (DiagramContainer)Parent;
            if (dc.LayoutChanged(this))
            {
                dc.SaveLayout(this);
                Parent.Invalidate();

                ActivateWindow(true, !IsCtrlPressed());
            }
        }

        /// <summary>
        /// e.Index is -1 when an empty list is drawn. A primary key icon wins over a foreign key
        /// icon, and the name is drawn 17 pixels to the right to leave room for the icon; the name
        /// is shown in the wrapper's normalised form, while the item keeps the raw name for
        /// matching.
        /// </summary>
        private void DataView_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1)
            {
                return;
            }
            e.DrawBackground();
            ListBoxItem li = (ListBoxItem)DataView.Items[e.Index];
            if (li.IsPrimaryKey)
            {
                e.Graphics.DrawIcon(global::DD.GUI.Properties.Resources.key, e.Bounds.Left, e.Bounds.Top);
            }
            else if (li.IsForeignKey)
            {
                e.Graphics.DrawIcon(global::DD.GUI.Properties.Resources.ForeignKey, e.Bounds.Left, e.Bounds.Top);
            } 
            e.Graphics.DrawString(_OMWrapper.NormaliseName(li.Text, false), e.Font, Brushes.Black, e.Bounds.Left + 17, e.Bounds.Top);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Detaches every handler added in DataWindow_Load; removing with a new delegate works
        /// because delegates compare equal by target and method. The close event is raised last.
        /// </summary>
        private void DataWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            _OMWrapper.AddEntry -= new RetValVoidListString2Params(_OMWrapper_AddEntry);
            _OMWrapper.EntryRemoved -= new RetValVoidListStringParams(_OMWrapper_EntryRemoved);
            _OMWrapper.FieldNameChanged -= new RetValVoidListStringParams(_OMWrapper_FieldNameChanged);
            _OMWrapper.AttributeChanged -= new OnAttributeChanged(_OMWrapper_AttributeChanged);
            SizeChanged -= new EventHandler(DataWindow_SizeChanged);
            Move -= new EventHandler(DataWindow_Move);

            if (DataWindowClose != null)
            {
                DataWindowClose(sender);
            }
        }

        private void DataView_DoubleClick(object sender, EventArgs e)
        {
            // Make sure this window is active, bring to front, but select
            // the other windows if Ctrl key is used.
            ActivateWindow(true, !IsCtrlPressed());

            MouseEventArgs mea = (MouseEventArgs)e;
            int index = DataView.IndexFromPoint(new Point(mea.X, mea.Y));
            List<string> accessPath = new List<string>(AccessPath);
            if (index != -1)
            {
                ListBoxItem i1 = (ListBoxItem)DataView.Items[index];
                accessPath.Add(i1.Text);
            }
        }

        // Keyboard handlers to DataView, but should also work when in DataWindow
        private void DataView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete and Ctrl+A are handled by the container, not by this window; the designer
            // wires this handler to both the list and the form.
            if (e.KeyCode == Keys.Delete)
            {
                DiagramContainer dc = (DiagramContainer)Parent;
                dc.DelKeyPressed();
            }
            else if (e.KeyCode == Keys.A && e.Control)
            {
                DiagramContainer dc = (DiagramContainer)Parent;
                dc.SelectAll();
            }
        }

        // Event handler to refresh containing diagram when the data window is resized
        private void DataWindow_SizeChanged(object sender, EventArgs e)
        {
            // Unlike DataWindow_Move, every size change is saved without asking LayoutChanged
            // first.
            if (Parent == null)
            {
                return;
            }
            DiagramContainer dc = (DiagramContainer)Parent;
            dc.SaveLayout(this);
            dc.Invalidate();
        }

        #endregion

        #region Utilities

        // return teh vertical position of an item within the window relative to the first row
        public int ItemPosition(ListBoxItem item)
        {
            int ret;

            // Rows are compared by their stored Position against a rectangle that starts at the
            // top visible row. A row below it maps to the list's bottom, a row above it maps to
            // Delta, and a visible row maps to its offset from the top row plus CenterDelta. With
            // ItemHeight 17, the top row at Y 34 and a row at Y 68, the result is 68 - 34 + 33 =
            // 67.
            Rectangle rectangle = GetVisibleRectangle();
            if (item.Position.Y >= rectangle.Bottom)
            {
                ret = (DataView.Bottom + Delta - 4);
            }
            else if (item.Position.Y < rectangle.Top)
            {
                ret = Delta;
            }
            else
            {
                ret = item.Position.Y - rectangle.Y + CenterDelta;
            }

            return ret;
        }

        /// <summary>
        /// Requires at least one row, because DataView.Items[DataView.TopIndex] throws on an empty
        /// list. The rectangle starts at the top visible row's stored position and has the list's
        /// size.
        /// </summary>
        private Rectangle GetVisibleRectangle()
        {
            Rectangle rect = new Rectangle();

            ListBoxItem item = (ListBoxItem)DataView.Items[DataView.TopIndex];
            rect.X = item.Position.X;
            rect.Y = item.Position.Y;
            rect.Width = DataView.Width;
            rect.Height = DataView.Height;

            return rect;
        }


        /// <summary>
        /// Wheel scrolling, the Scrolled event and drag scrolling all lead to OnScrollDV, which
        /// redraws the container so the join lines follow the visible rows.
        /// </summary>
        private void DataView_MouseWheel(object sender, MouseEventArgs e)
        {
            OnScrollDV();
        }

        private void OnScrollDV()
        {
            if (Parent == null)
            {
                return;
            }

            DiagramContainer dc = (DiagramContainer)Parent;
            dc.Invalidate();
        }

        /// <summary>
        /// Scrolls one row for each DragOver event while something is dragged over the window: the
        /// upper half scrolls up while TopIndex is above 0, and the lower half scrolls down. At the
        /// minimum height of 80, a Y below 40 scrolls up.
        /// </summary>
        private void DataWindow_DragOver(object sender, DragEventArgs e)
        {
            Point pt = PointToClient(new Point(e.X, e.Y));
            if (pt.Y < Size.Height / 2 && DataView.TopIndex > 0)
            {
                DataView.TopIndex = DataView.TopIndex - 1;
                OnScrollDV();
            }
            else if (pt.Y >= Size.Height / 2 && DataView.TopIndex < DataView.Items.Count)
            {
                DataView.TopIndex = DataView.TopIndex + 1;
                OnScrollDV();
            }
        }

        private void DataView_Scrolled()
        {
            OnScrollDV();
        }

        /// <summary>
        /// Hides the table through the same container call as the Delete key; the as cast makes it
        /// do nothing when the parent is not a DiagramContainer.
        /// </summary>
        private void mnuHideTableItem_Click(object sender, System.EventArgs e)
        {
            DiagramContainer dc = Parent as DiagramContainer;
            if (dc != null)
            {
                dc.DelKeyPressed();
            }
        }

        #endregion

        #region Support functions
        /// <summary>
        /// Ordinal comparison of a full path with this window's path that also accepts null; paths
        /// of different length never match, so a field path does not match its table.
        /// </summary>
        public bool MatchesTable(List<string> accessPath)
        {
            if (accessPath == null || accessPath.Count != AccessPath.Count)
            {
                return false;
            }

            for (int i = 0; i < AccessPath.Count; i++)
            {
                if (AccessPath[i] != accessPath[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ActivateWindow calls this before setting this window's own state.
        /// </summary>
        private void DeactivateOtherWindows()
        {
            if (!(Parent is DiagramContainer))
            {
                return;
            }

            DiagramContainer dc = (DiagramContainer)Parent;
            dc.DeactivateAllChilds();
        }
        #endregion

        #region Date window events
        /// <summary>
        /// Non-client handling for the borderless form. Messages 0x00A3 and 0x0014 never reach the
        /// base window procedure; every other message goes to the base first, and the switch then
        /// adds to or replaces the result.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != 0x00A3 && m.Msg != 0x0014)
            {
                base.WndProc(ref m);
            }

            switch (m.Msg)
            {
                case 0x000021:        // mouseactivate
                    {
                        // Test bring to front when clicked
                        BringToFront();
                    }
                    break;

                // Make a difference between clicking on non client area and client area
                case 0x0000A1:
                case 0x0000A2:
                case 0x0000A3:
                    {
                        // Clicks on the caption or the edges go through ActivateWindow just like
                        // client clicks, so Ctrl toggles selection there too.
                        ActivateWindow(true, !IsCtrlPressed());
                        return;
                    }

                case 0x0000A4:
                case 0x0000A5:
                    {

                        // These two messages activate the window and show its context menu at the
                        // point carried in LParam, converted from screen to client coordinates;
                        // Point(int) takes x from the low 16 bits and y from the high 16 bits.
                        IsActive = true;
                        // Show the context menu
                        contextMenuStrip1.Show(this, this.PointToClient(new Point(m.LParam.ToInt32())));
                        return;
                    }

                case 0x000086:        // ncactivate
                    {
                        // Determine activation state for focus events. Don't update
                        // the other windows if CTRL key is used.
                        ActivateWindow(m.WParam.ToInt32() != 0, !IsCtrlPressed());
                    }
                    break;

                case 0x000084:        // nchittest
                    {
                        // OnNonClientHitTest replaces the base result, so Windows treats the
                        // painted caption as a title bar for moving and the painted edges as
                        // sizing borders.
                        m.Result = (IntPtr)this.OnNonClientHitTest(m.LParam);
                        return;
                    }

                case 0x000085:        // ncpaint
                    return;
            }
        }

        /// <summary>
        /// True only when Ctrl is the sole modifier held; Ctrl+Shift, Ctrl+Alt or Ctrl with a
        /// Windows key count as not pressed, so those clicks act like plain clicks. Each key's
        /// state is tested on its 0x8000 bit.
        /// </summary>
        private static bool IsCtrlPressed()
        {
            bool altPressed = (ID.GetKeyState(((int)ID.VKeys.VK_MENU)) & 0x8000) != 0;
            bool shiftPressed = (ID.GetKeyState(((int)ID.VKeys.VK_SHIFT)) & 0x8000) != 0;
            bool ctrlPressed = (ID.GetKeyState(((int)ID.VKeys.VK_CONTROL)) & 0x8000) != 0;
            bool winPressed = (ID.GetKeyState(((int)ID.VKeys.VK_LWIN)) & 0x8000) != 0 ||
                              (ID.GetKeyState(((int)ID.VKeys.VK_RWIN)) & 0x8000) != 0;

            return (!altPressed &&
                      !shiftPressed &&
                      !winPressed &&
                      ctrlPressed);
        }

        /// <summary>
        /// With deactivateOther false (Ctrl held), the window's state flips and isActive is
        /// ignored: a Ctrl-click on an active window deactivates it, and another one reactivates
        /// it. Otherwise the state becomes isActive, and when isActive is true the other windows
        /// are deactivated first.
        /// </summary>
        private void ActivateWindow(bool isActive, bool deactivateOther)
        {
            // Only activate the other windows if the CTRL key is used, 
            // and the focus is changed
            if (isActive)
            {
                if (deactivateOther)
                {
                    DeactivateOtherWindows();
                }
            }

            // Toggle activate if the other windows are not deactivated
            if (!deactivateOther)
            {
                IsActive = !IsActive;
            }
            else
            {
                IsActive = isActive;
            }
        }

        /// <summary>
        /// Builds a message for this window's handle and passes it straight to WndProc, without
        /// going through the message queue.
        /// </summary>
        private void SendNCWinMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            Message message = Message.Create(Handle, msg, wParam, lParam);
            this.WndProc(ref message);
        }


        /// <summary>
        /// Both non-client button-up handlers activate the window the same way as a click.
        /// </summary>
        private void OnNonClientLButtonUp(IntPtr lParam)
        {
            ActivateWindow(true, !IsCtrlPressed());
        }

        private void OnNonClientRButtonUp(IntPtr lParam)
        {
            ActivateWindow(true, !IsCtrlPressed());
        }


        /// <summary>On text changed.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The caption is drawn by DataWindow_Paint, not by Windows, so a new Text needs a
            // repaint.
            Invalidate();
        }

        /// <summary>
        /// Maps a screen point to a hit-test code. The title bar rectangle gives a caption result;
        /// in the normal window state the edge paths override it, corners before straight edges, so
        /// a point on the top edge within 22 pixels of the left side returns HTTOPLEFT. Anything
        /// else is client area.
        /// </summary>
        private IntPtr OnNonClientHitTest(IntPtr lParam)
        {
            USER32.NCHitTestResult result = USER32.NCHitTestResult.HTCLIENT;
            Point pt = PointToClient(new Point(lParam.ToInt32()));
            if (titleBar.IsVisible(pt))
            {
                result = USER32.NCHitTestResult.HTCAPTION;
            }

            // Maximized or minimized windows get no sizing edges.
            if (WindowState == FormWindowState.Normal)
            {
                if (topLeftEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTTOPLEFT;
                }
                else if (topRightEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTTOPRIGHT;
                }
                else if (topEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTTOP;
                }
                else if (bottomLeftEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTBOTTOMLEFT;
                }
                else if (bottomRightEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTBOTTOMRIGHT;
                }
                else if (leftEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTLEFT;
                }
                else if (rightEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTRIGHT;
                }
                else if (bottomEdge.IsVisible(pt))
                {
                    result = USER32.NCHitTestResult.HTBOTTOM;
                }
            }
            return (IntPtr)(int)result;
        }

        /// <summary>
        /// Fills the caption with the system active or inactive caption colour; it returns false
        /// only for a null Graphics.
        /// </summary>
        private bool FuncDrawCaptionRect(Graphics graph, bool bActive, Rectangle rcCaption)
        {
            if (graph == null)
            {
                return false;
            }

            Brush brush = new SolidBrush(Color.FromKnownColor(bActive ? KnownColor.ActiveCaption : KnownColor.InactiveCaption));
            graph.FillRectangle(brush, rcCaption);

            return true;
        }

        /// <summary>
        /// Paints the caption background, the border paths and the centred title text. With the
        /// title bar at (1, 1, 98, 20) in a 100-pixel-wide window, the caption fill covers (0, 0,
        /// 99, 21), and the dark line under it comes from titlebottomEdge at Y 21.
        /// </summary>
        private void DataWindow_Paint(object sender, PaintEventArgs e)
        {
            RectangleF rectTitle = titleBar.GetBounds();
            int halfHeight = (int)rectTitle.Height / 2;
            Rectangle titleRect = new Rectangle();

            titleRect.X = 0;
            titleRect.Width = (int)rectTitle.Width + 1;
            titleRect.Y = 0;
            titleRect.Height = (int)rectTitle.Height + 1;
            FuncDrawCaptionRect(e.Graphics, IsActive, titleRect);

            // Paint the borders
            Brush b = new SolidBrush(SystemColors.ControlDarkDark);
            e.Graphics.FillPath(b, leftEdge);
            e.Graphics.FillPath(b, topEdge);
            e.Graphics.FillPath(b, rightEdge);
            e.Graphics.FillPath(b, bottomEdge);
            e.Graphics.FillPath(b, titlebottomEdge);
            e.Graphics.FillPath(b, topLeftEdge);
            e.Graphics.FillPath(b, topRightEdge);
            e.Graphics.FillPath(b, bottomLeftEdge);
            e.Graphics.FillPath(b, bottomRightEdge);

            // Paint the title
            RectangleF rect = titleBar.GetBounds();
            // The text rectangle starts at X 0 and keeps the title bar's Y, width and height; a
            // long title ends in an ellipsis.
            rect.X = 0;

            Color c = IsActive ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
            TextRenderer.DrawText(e.Graphics, Text, SystemFonts.SmallCaptionFont, Rectangle.Round(rect), c, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// The paths depend on Width and Height, so they are rebuilt on each resize once the window
        /// exists; the constructor has already built them for the initial size.
        /// </summary>
        private void DataWindow_Resize(object sender, EventArgs e)
        {
            if (Created)
            {
                BuildPaths();
                Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds every outline for the current size. The edges are 1-pixel strips; each corner
        /// path adds a 22-pixel square plus a second square offset by one pixel, and since a
        /// GraphicsPath fills in alternate mode by default the overlap cancels, leaving an L of the
        /// two outer edge strips, 22 pixels long. For a 100 by 80 window the right edge is (99, 0,
        /// 1, 80) and the title bar is (1, 1, 98, 20).
        /// </summary>
        private void BuildPaths()
        {
            // 22 matches the form's top padding of 22 set in the designer, which places the list
            // below the caption.
            int iHeight = 22;
            int iBorder = 1;
            int sHeight = SystemFonts.CaptionFont.Height;
            int iDelta = (iHeight - sHeight) / 2;

            leftEdge.Reset();
            leftEdge.AddRectangle(new Rectangle(0, 0, iBorder, Height));
            topEdge.Reset();
            topEdge.AddRectangle(new Rectangle(0, 0, Width, iBorder));
            rightEdge.Reset();
            rightEdge.AddRectangle(new Rectangle(Width - iBorder, 0, iBorder, Height));
            titlebottomEdge.Reset();
            titlebottomEdge.AddRectangle(new Rectangle(iBorder, iHeight - iBorder, Width - iBorder, iBorder));
            bottomEdge.Reset();
            bottomEdge.AddRectangle(new Rectangle(0, Height - iBorder, Width, iBorder));

            topLeftEdge.Reset();
            topLeftEdge.AddRectangle(new Rectangle(0, 0, iHeight, iHeight));
            topLeftEdge.AddRectangle(new Rectangle(iBorder, iBorder, iHeight - iBorder, iHeight - iBorder));

            topRightEdge.Reset();
            topRightEdge.AddRectangle(new Rectangle(Width - iHeight, 0, iHeight, iHeight));
            topRightEdge.AddRectangle(new Rectangle(Width - iHeight, iBorder, iHeight - iBorder, iHeight - iBorder));

            bottomLeftEdge.Reset();
            bottomLeftEdge.AddRectangle(new Rectangle(0, Height - iHeight, iHeight, iHeight));
            bottomLeftEdge.AddRectangle(new Rectangle(iBorder, Height - iHeight, iHeight - iBorder, iHeight - iBorder));

            bottomRightEdge.Reset();
            bottomRightEdge.AddRectangle(new Rectangle(Width - iHeight, Height - iHeight, iHeight, iHeight));
            bottomRightEdge.AddRectangle(new Rectangle(Width - iHeight, Height - iHeight, iHeight - iBorder, iHeight - iBorder));

            titleBar.Reset();
            titleBar.AddRectangle(new Rectangle(iBorder, iBorder, Width - 2 * iBorder, CAPTION_HEIGHT));
        }


        /// <summary>
        /// Client clicks outside the list activate the window the same way as list clicks.
        /// </summary>
        private void DataWindow_MouseClick(object sender, MouseEventArgs e)
        {
            ActivateWindow(true, !IsCtrlPressed());
        }

        private void DataWindow_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ActivateWindow(true, !IsCtrlPressed());
        }
        #endregion

        /// <summary>
        /// Chooses singular or plural menu text from the translations, depending on how many tables
        /// the container has selected; with no container the count is taken as one.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            DiagramContainer dc = this.Parent as DiagramContainer;
            int selectedTables = 1;
            if (dc != null)
            {
                selectedTables = dc.SelectedTablesCount;
            }
            
            if (selectedTables > 1)
            {
                mnuHideTableItem.Text = (string)_OMWrapper.Translations.GetString("RELATIONSHIPS_HIDE_TABLES");
            }
            else
            {
                mnuHideTableItem.Text = (string)_OMWrapper.Translations.GetString("RELATIONSHIPS_HIDE_TABLE");
            }
        }
    }
}
