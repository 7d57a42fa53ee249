/*
 * Shows one table's fields as rows of an ActiveX report grid, with tabs of per-field property
 * grids and a table-properties panel, and keeps the grid in step with the object-model wrapper in
 * both directions. The constructor subscribes to the wrapper's events and Dispose removes those
 * handlers. Load builds one grid column per field-property definition, then the tabs and settings;
 * LoadTables fills the rows and appends an empty edit row, and editing that row creates a new
 * field through AddNewField. Grid edits go to the wrapper through ChangeProperty and RenameEntry,
 * and wrapper events update rows in place. The shared flags _stopEventsHandling, _byHook and
 * _refreshingConnection suppress re-entrant grid events during programmatic moves, and defer
 * Populate while a connection refresh runs. OnNotifyMessage routes keystrokes carried by message
 * 2000 to the in-place editor or to a focused property grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using XtremeReportControl;

namespace DD.GUI.Dialogs
{
    /// <summary>
    /// Document that shows the fields and the properties of a table.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class frmDocument : UserControl
    {
        // local constants
        private const int EMPTY_COLLECTION = 0; // useful when retrieving a collection or array's first & last element
        private const int FIRST_ELEMENT = 0;    // useful when retrieving a collection or array's first & last element

        // report icons
        private const int cNO_ICON = -1;
        /// <summary>
        /// Icon ids registered with the grid's icon list in frmDocument_Load; an item shows the
        /// image whose id equals its Icon value. The checked and unchecked ids are also copied into
        /// SortPriority for boolean cells, so a boolean column sorts 103 before 104.
        /// </summary>
        private const int cPRIMARY_KEY_ICON = 100;
        private const int cCOLUMN_CHECKED = 103;
        private const int cCOLUMN_UNCHECKED = 104;
        private const int cFOREIGN_KEY_ICON = 105;

        // sort priorities
        private const int cPRIMARY_KEY_COLUMN_SORT_PRIORITY = 1;
        /// <summary>
        /// Key-column priorities put primary keys at 1, foreign keys at 2 and other fields at 3.
        /// Field cells get -1. The edit row's cells get 200 under an ascending sort and -2 under a
        /// descending one, as chosen by GetSortPriorityForEditRow.
        /// </summary>
        private const int cFOREIGN_KEY_COLUMN_SORT_PRIORITY = 2;
        private const int cNO_ICON_COLUMN_SORT_PRIORITY = 3;
        private const int cFIELD_COLUMN_SORT_PRIORITY = -1;
        private const int cEDIT_ROW_SORT_PRIORITY_ON_ASC_SORT = 200;
        private const int cEDIT_ROW_SORT_PRIORITY_ON_DESC_SORT = -2;

        // key codes
        private const int cENTER_KEY = 13;
        /// <summary>
        /// Virtual-key codes compared with m.WParam in OnNotifyMessage and with e.keyCode in
        /// reportControl_KeyDownEvent; cDELETE_KEY and cDELETE_KEY_CODE both hold 46 and are read
        /// by different handlers.
        /// </summary>
        private const int cSPACE_KEY_CODE = 32;
        private const int cLEFT_ARROW_KEY = 37;
        private const int cUP_ARROW_KEY = 38;
        private const int cRIGHT_ARROW_KEY = 39;
        private const int cDOWN_ARROW_KEY = 40;
        private const int cINSERT_KEY = 45;
        private const int cDELETE_KEY = 46;
        private const int cDELETE_KEY_CODE = 46;
        private const int cC_KEY = 67;
        private const int cV_KEY = 86;
        private const int cX_KEY = 88;
        private const int cZ_KEY = 90;

        // window messages
        private const uint cWM_CUT = 0x300;
        /// <summary>
        /// Standard Win32 cut, copy, paste and undo message numbers, sent to an in-place editor or
        /// property-grid window in OnNotifyMessage; GW_CHILD is the standard Win32 GetWindow
        /// command value for a child window and is passed to ID.GetWindow.
        /// </summary>
        private const uint cWM_COPY = 0x301;
        private const uint cWM_PASTE = 0x302;
        private const uint cWM_UNDO = 0x304;
        private const uint GW_CHILD = 5;

        /// <summary>
        /// Static, so one value is shared by every frmDocument; reportControl_SelectionChanged
        /// reads it when the same row is reselected, clears it and begins editing.
        /// </summary>
        public static bool TabPressed;
        /// <summary>
        /// Set in the constructor when the table entry's ddtabletype is "Query". It blocks adding
        /// and deleting fields, and makes Report_ValueChanged take the key from the edited record
        /// instead of the selection.
        /// </summary>
        public bool IsQuery;
        /// <summary>
        /// Set by _reportControl_ValueChanging when a typed name is rejected; the next
        /// Report_ValueChanged reopens the editor on that cell (unless the mouse is down), clears
        /// the flag and saves nothing.
        /// </summary>
        private bool _leftEdit;
        /// <summary>
        /// Set when the wrapper reports a style change; frmDocument_Activated redraws and
        /// RedrawReport clears it.
        /// </summary>
        private bool _needRedraw;
        /// <summary>
        /// Set true in frmDocument_Activated; while true, a style change redraws the grid at once
        /// instead of waiting for the next activation.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Set by Report_ValueChanged after a value is saved; OnNotifyMessage clears it before
        /// moving rows and checks it afterwards to decide whether the grid must be steered back to
        /// the row with the remembered tag.
        /// </summary>
        private bool _reportChanged;
        /// <summary>
        /// True from a grid mouse-down until the mouse-up; while it is set, a selection change does
        /// not start the in-place editor on its own.
        /// </summary>
        private bool _mousePressed;
        /// <summary>
        /// Set in _reportControl_RequestEdit when the focused column has edit constraints, i.e. a
        /// drop-down list; it gates forwarding of V, Z and X to the editor as paste, undo and cut.
        /// </summary>
        private bool _hasComboBox;
        /// <summary>
        /// Re-entrance guard for reportControl_SelectionChanged; report_onSelectionChanging resets
        /// it before each focus change.
        /// </summary>
        private bool _selectionShanging;
        /// <summary>
        /// Raised around programmatic selection and focus moves, so SelectionChanged and
        /// ValueChanging return early and attribute updates skip the grid refresh. It is cleared by
        /// ValueChanged or RequestEdit unless _byHook is set.
        /// </summary>
        private bool _stopEventsHandling;
        /// <summary>
        /// True while OnNotifyMessage commits the last row itself; it keeps Report_ValueChanged and
        /// RequestEdit from clearing _stopEventsHandling in the middle of that sequence.
        /// </summary>
        private bool _byHook;
        /// <summary>
        /// OLE color taken from the grid's highlight before the highlight colors are overwritten
        /// with the normal ones; _reportControl_DrawItem clears the selected row's icon cell with
        /// it.
        /// </summary>
        private int _highlightColor;
        /// <summary>
        /// Last mouse-down point in this control's coordinates; a column-header click shows the
        /// column context menu there.
        /// </summary>
        private Point _currentMousePosition;
        /// <summary>
        /// Table path of three parts, the last one being the table name that becomes the control's
        /// Text; a field path is this plus the field name.
        /// </summary>
        private List<string> _accessPath;
        /// <summary>
        /// The icon column at index 0, created without a Tag; FindColumn returns it when no other
        /// column matches.
        /// </summary>
        private ReportColumn _column;
        /// <summary>
        /// Created in FillTabControl and disposed explicitly in Dispose, because it is not
        /// registered in components.
        /// </summary>
        private PropertiesDialog _tablePropsControl;
        private readonly COblectModelWrapper _OMWrapper;
        /// <summary>
        /// One PropertiesControl per tab; each gets setData and displayData whenever the current
        /// field changes.
        /// </summary>
        private readonly List<PropertiesControl> _tabs;
        private readonly MainWindow _parentForm;
        /// <summary>
        /// True while LoadSettings applies widths and visibility, so that
        /// _reportControl_ColumnOrderChanged does not write the half-applied state back.
        /// </summary>
        private bool loadingFrmDocumentConfiguration;
        /// <summary>
        /// Set instead of calling Populate while a connection refresh is running;
        /// _OMWrapper_ConnectionRefreshEnd populates once and clears it.
        /// </summary>
        private bool _populateAfterRefresh;
        /// <summary>
        /// True between the ConnectionRefreshBegin and ConnectionRefreshEnd events; PopulateReport
        /// and UpdateRecord only set _populateAfterRefresh while it holds.
        /// </summary>
        private bool _refreshingConnection;
        /// <summary>
        /// Settings object assigned through the Settings property, which also registers this
        /// document with it; null until assigned.
        /// </summary>
        private DD.GUI.Settings.FrmDocumentSettings settings;

        /// <summary>
        /// Grid column index of the "name" property, found in frmDocument_Load; name checks and
        /// name edits use it.
        /// </summary>
        private int _name_column_id = 1;
        /// <summary>
        /// Row index captured in report_onSelectionChanging; reportControl_SelectionChanged
        /// compares it with the new row to detect a real row change and resets it to -1 afterwards.
        /// </summary>
        private int _oldFocusedRow = -1;
        /// <summary>
        /// Field name received from SelectedItemChanged; LoadTables selects that field once rows
        /// exist and then clears it.
        /// </summary>
        private string _selectedFieldName = "";
        /// <summary>
        /// ColumnTag objects keyed by lower-case field name, the same instances stored in the
        /// column Tags.
        /// </summary>
        private Dictionary<string, ColumnTag> _columnTags = new Dictionary<string, ColumnTag>();
        /// <summary>
        /// Property key to grid column index; LoadSettings uses it to match context-menu items to
        /// columns.
        /// </summary>
        private Dictionary<string, int> columnKeys = new Dictionary<string, int>();
        private ReportControlGlobalSettings _reportSettings = new ReportControlGlobalSettingsClass();
        private XtremeSuiteControls.SuiteControlsGlobalSettings _tabControlSettings = new XtremeSuiteControls.SuiteControlsGlobalSettingsClass();

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The wrapper keeps a delegate to each subscribed handler, so without these removals
            // it would keep this control reachable and keep calling into it after disposal; they
            // run whatever the value of disposing is.
            _OMWrapper.FieldNameChanged -= OMW_OnEntryNameChanged;
            _OMWrapper.EntryRemoved -= OMW_OnEntryRemoved;
            _OMWrapper.AttributeChanged -= OMW_OnAttributeChanged;
            _OMWrapper.AddEntry -= OMW_AddEntry;
            _OMWrapper.SelectedItemChanged -= _OMWrapper_SelectedItemChanged;
            // Removing with a freshly created delegate works because delegates compare equal when
            // target and method are equal.
            _OMWrapper.RedrawForms -= new RetValVoidString2Param(_OMWrapper_RedrawForms);
            _OMWrapper.ConnectionRefreshBegin -= new VoidCall(_OMWrapper_ConnectionRefreshBegin);
            _OMWrapper.ConnectionRefreshEnd -= new VoidCall(_OMWrapper_ConnectionRefreshEnd);
            // Added in the constructor after InitializeComponent, so it is removed here along with
            // the wrapper handlers.
            _tabControl.GotFocus -= _tabControl_GotFocus;
            _OMWrapper.UpdateOMEvent -= _OMWrapper_HandleUpdateOMEvent;

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The table-properties dialog is created in FillTabControl outside the components
            // container and needs its own Dispose.
            if (_tablePropsControl != null)
            {
                _tablePropsControl.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Table properties dialog of this document
        /// </summary>
        public PropertiesDialog PropertiesDlg
        {
            get { return _tablePropsControl; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="prntFrm">Value</param>
        /// <param name="accessPath">Value</param>
        /// <param name="OMWrapper">Value</param>
        public frmDocument(MainWindow prntFrm, List<string> accessPath, COblectModelWrapper OMWrapper)
        {
            // Order matters: wrapper handlers are attached first, the global control settings and
            // theme are set before InitializeComponent creates the ActiveX controls, and the tab
            // and grid options are applied only after the controls exist.
            Logger.Log("frmDocument::begin");
            _OMWrapper = OMWrapper;
            _OMWrapper.FieldNameChanged += new RetValVoidListStringParams(OMW_OnEntryNameChanged);
            _OMWrapper.EntryRemoved += new RetValVoidListStringParams(OMW_OnEntryRemoved);
            _OMWrapper.AttributeChanged += new OnAttributeChanged(OMW_OnAttributeChanged);
            _OMWrapper.AddEntry += new RetValVoidListString2Params(OMW_AddEntry);
            _OMWrapper.RedrawForms += new RetValVoidString2Param(_OMWrapper_RedrawForms);
            _OMWrapper.ConnectionRefreshBegin += new VoidCall(_OMWrapper_ConnectionRefreshBegin);
            _OMWrapper.ConnectionRefreshEnd += new VoidCall(_OMWrapper_ConnectionRefreshEnd);

            _parentForm = prntFrm;
            _OMWrapper.SelectedItemChanged += _OMWrapper_SelectedItemChanged;
            _OMWrapper.UpdateOMEvent += new UpdateOMEventHandler(_OMWrapper_HandleUpdateOMEvent);

            // The caller's list is copied, so later table renames written into _accessPath do not
            // reach it. A four-part path (table plus field) is cut back to the table, e.g. [a, b,
            // Orders, Id] becomes [a, b, Orders].
            _accessPath = new List<string>(accessPath);
            if (_accessPath.Count == 4)
            {
                _accessPath.RemoveAt(_accessPath.Count - 1);
            }

            _tabs = new List<PropertiesControl>();

            Logger.Log("frmDocument::before register");
            // License text for the report-control and tab-control global settings, assigned before
            // InitializeComponent creates those controls.
            _reportSettings.License = "Report Control Copyright (c) 2003-2011 Codejock Software\r\nPRODUCT-ID: Codejock" +
                ".ReportControl.ActiveX.v15.1\r\nVALIDATE-CODE: XXX-XXX-XXX-XXX";
            _tabControlSettings.License = "Suite Controls Copyright (c) 2003-2011 Codejock Software\r\nPRODUCT-ID: Codejock" +
                ".Controls.ActiveX.v15.1\r\nVALIDATE-CODE: XXX-XXX-XXX-XXX";

            Logger.Log("frmDocument::before theme apply");
            // Theme resources are loaded from the wrapper's style path and ini before the tab
            // control is created; _OMWrapper_RedrawForms reloads them on a style change.
            _tabControlSettings.ResourceFile = _OMWrapper.ThemeStylePath;
            _tabControlSettings.ResourceImages.LoadFromFile(_OMWrapper.ThemeStylePath, _OMWrapper.ThemeStyleIni);
            Logger.Log("frmDocument::before initialize");
            InitializeComponent();
            Logger.Log("frmDocument::after initialize");

            // These options change objects created by InitializeComponent and would fail before it
            // ran.
            _tabControl.DrawFocusRect = false;
            _tabControl.PaintManager.BoldSelected = true;
            _tabControl.PaintManager.HotTracking = true;
            _tabControl.PaintManager.ButtonMargin.Bottom += 3;
            _tabControl.PaintManager.ButtonMargin.Top += 3;

            this._tabControl.GotFocus += new System.EventHandler(this._tabControl_GotFocus);
            // Single-row selection; many handlers read only SelectedRows[0] or FocusedRow.
            _reportControl.MultipleSelection = false;
            _reportControl.MultiSelectionMode = false;
            // InitializeComponent subscribes the same handler, so it runs twice per mouse-up; it
            // only clears two flags, so the second run changes nothing.
            _reportControl.MouseUpEvent += new AxXtremeReportControl._DReportControlEvents_MouseUpEventHandler(_reportControl_MouseUpEvent);
            this.GotFocus += new System.EventHandler(this.frmDocument_GotFocus);


            // IsQuery stays false when the entry, the ddtabletype property or its value is
            // missing; only the exact text "Query" sets it.
            BaseEntry obj = _OMWrapper.GetEntry(_accessPath);
            if (obj != null && obj.Properties.ContainsKey("ddtabletype") && obj.Properties["ddtabletype"].value != null)
            {
                IsQuery = obj.Properties["ddtabletype"].value.ToString() == "Query";
            }

            // The fields caption uses the designer text as its translation key, so that text must
            // stay a valid key.
            labelTablePropertiesHead.Text = _parentForm._transl.GetString("TABLE_PROPERTIES_CAPTION").ToString();
            lblFieldsPropertiesCaption.Text = _parentForm._transl.GetString(lblFieldsPropertiesCaption.Text).ToString();
            // Settings is null until a caller assigns it, so LoadSettings during Load applies
            // nothing unless the property was set before the control loaded.
            settings = null;
            Logger.Log("frmDocument::end");

        }

        /// <summary>
        /// The finalizer only drops the settings reference; handler removal happens in Dispose.
        /// </summary>
        ~frmDocument() {
            settings = null;
        }

        /// <summary>
        /// Check if the specified subtreePath is in the form's current access path
        /// </summary>
        /// <param name="subtreePath"> The specified path </param>
        /// <returns>True, if given subtree path is inside the access path</returns>
        private bool IsInSubtree(string[] subtreePath)
        {
            if (subtreePath == null) // Is in subtree in this case - most probably there is a single argument (table name)
            {
                return true;
            }

            if (subtreePath.Length > AccessPath.Count) // Can't be in document
            {
                return false;
            }

            bool bIsInSubtree = true; // Set to false as soon as the strings have a mismatch

            // Null parts act as wildcards and are skipped. With the table path [a, b, T]: [a,
            // null, T] matches, [a, b, U] fails at index 2 and stops the loop, and [a, b, T, F]
            // was already rejected for being longer.
            for (int i = 0; ((i < subtreePath.Length) && (bIsInSubtree != false)); i++)
            {
                if (subtreePath[i] != null)
                {
                    bIsInSubtree = String.Equals(subtreePath[i], AccessPath[i]);
                }
            }

            return bIsInSubtree;
        }

        /// <summary>
        /// Handler for update-OM-event.
        /// The object model notifies its interested clients about possible changes in the object model.
        /// </summary>
        /// <param name="sender"> The object model sends this message </param>
        /// <param name="a"> Event Arguments </param>
        void _OMWrapper_HandleUpdateOMEvent(object sender, UpdateOMEventArgs a)
        {
            // check there is a sender and it is the object model wrapper
            if ((sender == null) || (!_OMWrapper.Equals(sender)))
            {
                // Only updates from this document's own wrapper instance are handled.
                return;
            }

            if (a == null)
            {
                return;
            }

            // A four-part (field) path is longer than this document's path, so it never counts as
            // inside it here. UpdateField refreshes the grid row only for a field of this table.
            if (!IsInSubtree(a.AccessPath) && (a.AccessPath.Length == 4))
            {
                UpdateField(a.AccessPath);
                return;
            }

            if (a.AccessPath == null)
            {
                return;
            }

            // A table-level path makes the control walk up its parents to the nearest DDViewForm
            // and close it; this branch does not compare the path with this document's table, and
            // nothing happens if no such ancestor exists.
            if (a.AccessPath.Length == 3)
            {
                Control con = this;
                while ((con != null) && !(con is DDViewForm))
                {
                    con = con.Parent;
                }

                if ((con != null) && (con is DDViewForm))
                {
                    ((DDViewForm)con).Close();
                }
            }
            else
            {
                // Other lengths go to UpdateField, which drops paths longer than four parts.
                UpdateField(a.AccessPath);
            }
        }

        /// <summary>
        /// Update the field with the specified accessPath in all of the user-controls associated with the form
        /// (the report-control only when the field's table is this document's table).
        /// </summary>
        /// <param name="accessPath"> The path to be updated </param>
        protected void UpdateField(string[] accessPath)
        {
            // deeper than a field path
            if (accessPath.Length > 4)
            {
                return;
            }

            // Every tab reloads its data for any accepted path, before the table check below.
            foreach (PropertiesControl pc in _tabs)
            {
                pc.displayData();
            }

            // Rows are matched on the field name alone, so a field of another table is left out.
            string[] tablePath = new string[accessPath.Length - 1];
            // The parent path is the update path minus its last part; [a, b, T, F] gives [a, b,
            // T], which must lie on this document's path for the grid to be touched.
            Array.Copy(accessPath, tablePath, tablePath.Length);
            if (IsInSubtree(tablePath))
            {
                UpdateFieldInReportControl(accessPath);
            }
        }

        /// <summary>
        /// Update the report-control element indicated by the given accessPath from the object model,
        /// and update the members of the list by the new values
        /// </summary>
        /// <param name="accessPath"> The path to be updated </param>
        private void UpdateFieldInReportControl(string[] accessPath)
        {
            // Rows are matched by record Tag, which holds the field name, and the properties are
            // read fresh from the wrapper for that field.
            ReportRecords records = _reportControl.Records;

            for (int i = 0; i < records.Count; i++)
            {
                ReportRecord record = records[i];

                // the element we want to update
                if (((record.Tag)).Equals(accessPath[3]))
                {
                    Dictionary<string, FieldEntry> properties = _OMWrapper.GetEntryProperties(new List<string>(accessPath));

                    bool isFK = false;
                    bool isPK = false;

                    ReportRecordItem item = record[0];

                    // A true foreign key wins over a primary key. When neither is true the icon is
                    // left as it was; OMW_OnAttributeChanged is where it is reset to cNO_ICON.
                    if (properties.ContainsKey("ddforeignkey") && (properties["ddforeignkey"].FieldValue != null) && Boolean.TryParse(properties["ddforeignkey"].FieldValue.ToString(), out isFK)
                        && (isFK != false))
                    {
                        item.Icon = cFOREIGN_KEY_ICON;
                    }
                    else if (properties.ContainsKey("ddprimarykey") && (properties["ddprimarykey"].FieldValue != null) && Boolean.TryParse(properties["ddprimarykey"].FieldValue.ToString(), out isPK))
                    {
                        if (isPK)
                        {
                            item.Icon = cPRIMARY_KEY_ICON;
                        }
                    }

                    // Definition j lives in grid column j + 1, because column 0 is the icon column
                    // and frmDocument_Load created the columns in FieldDefProperties order; the
                    // third definition (j = 2) fills item 3.
                    for (int j = 0; j < _OMWrapper.FieldDefProperties.Count; j++)
                    {
                        string propName = _OMWrapper.FieldDefProperties[j].Key;

                        if (!properties.ContainsKey(propName))
                        {
                            continue;
                        }

                        FieldEntry entry = properties[propName];

                        if (entry.FieldValue == null)
                        {
                            continue;
                        }

                        // Booleans are shown only as a checked or unchecked icon. "name" is
                        // normalised for display, list-typed values stay as strings, and other
                        // values go through ParseValue, so "12" is stored as the integer 12.
                        if (entry.FieldType.Equals("Boolean", StringComparison.OrdinalIgnoreCase))
                        {
                            bool entryValue;

                            if (Boolean.TryParse(entry.FieldValue.ToString(), out entryValue))
                            {
                                record[j + 1].Icon = entryValue ? cCOLUMN_CHECKED :                        // Checked
                                                                  cCOLUMN_UNCHECKED;                       // UnChecked
                            }
                        }
                        else if (entry.FieldName.ToLower() == "name")
                        {
                            // name normalisation before showing
                            record[j + 1].Value = _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name,
                                                                           entry.FieldValue.ToString(), false);
                        }
                        else if (TypesController.IsLoaded(entry.FieldType))
                        {
                            record[j + 1].Value = entry.FieldValue.ToString();
                        }
                        else
                        {
                            record[j + 1].Value = ParseValue(entry.FieldValue.ToString());
                        }
                    }

                    // The local UpdateRecord keeps the selection on the same field if the refresh
                    // re-sorts the rows.
                    UpdateRecord(record);
                }
            }
        }

        /// <summary>
        /// Handler of the connection-refreshed event - updates the displayed list
        /// </summary>
        void _OMWrapper_ConnectionRefreshEnd()
        {
            // UpdateReportControl runs while _refreshingConnection is still true, so its
            // PopulateReport calls only set the flag and the single Populate below does the work.
            UpdateReportControl();

            // UpdateReportControl sets the flag at its end, so this populate runs after each
            // refresh.
            if (_populateAfterRefresh)
            {
                _reportControl.Populate();
            }

            _populateAfterRefresh = false;
            _refreshingConnection = false;
        }

        /// <summary>
        /// Handler of the connection-refreshing event
        /// </summary>
        void _OMWrapper_ConnectionRefreshBegin()
        {
            // Store flags
            _populateAfterRefresh = false;
            // While this is true, PopulateReport and UpdateRecord defer their work to
            // _OMWrapper_ConnectionRefreshEnd.
            _refreshingConnection = true;
        }

        /// <summary>
        /// Checks if report is empty
        /// </summary>
        bool IsReportEmpty
        {
            get
            {
                // Counts rows, i.e. what the last Populate produced, not records; it guards each
                // Navigator call, which needs at least one row.
                return _reportControl.Rows.Count == 0;
            }
        }

        public List<string> AccessPath
        {
            get { return _accessPath; }
        }

        /// <summary>
        /// Read and write size and column width of this document
        /// </summary>
        public DD.GUI.Settings.FrmDocumentSettings Settings
        {
            get { return settings; }
            // UseSettings detaches this document from the old settings and attaches it to the new
            // ones before the field is replaced.
            set { UseSettings(value); settings = value; }
        }

        /// <summary>
        /// Read report control of this document
        /// </summary>
        public AxXtremeReportControl.AxReportControl ReportControl
        {
            get { return _reportControl; }
        }

        /// <summary>
        /// Parse value to object. An integer if possible else string 
        /// </summary>
        /// <param name="value">Object to parse</param>
        /// <returns>Converted object</returns>
        public static object ParseValue(object value)
        {
            if (value == null)
            {
                return null;
            }

            // Non-null objects are parsed through their string form; null stays null.
            return ParseValue(value.ToString());
        }

        /// <summary>
        /// Parse value to object. An integer if possible else string 
        /// </summary>
        /// <param name="value">String to parse</param>
        /// <returns>Converted object</returns>
        public static object ParseValue(string value)
        {
            if (value == null)
            {
                return null;
            }

            int intValue;

            // int.TryParse accepts surrounding spaces and a sign, so " 42" gives 42 and "-7" gives
            // -7, while "4.2", "abc" or a value beyond the int range come back as the original
            // string.
            if (int.TryParse(value, out intValue))
            {
                return intValue;
            }

            return value;
        }

        /// <summary>
        /// Handler for focus entering user control this document appears on
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event to call</param>
        private void frmDocument_GotFocus(object sender, System.EventArgs e)
        {
            // Focus given to the user control is passed straight on to the grid.
            _reportControl.Focus();
            _reportControl.Select();
        }

        /// <summary>
        /// Mouse up event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_MouseUpEvent(object sender, AxXtremeReportControl._DReportControlEvents_MouseUpEvent e)
        {
            // Ends the pressed state set in report_onMouseClick and disarms click-to-edit until
            // reportControl_SelectionChanged or _reportControl_EditCanceled sets it again.
            _mousePressed = false;
            _reportControl.EditOnClick = false;
        }

        private void frmDocument_Load(object sender, System.EventArgs e)
        {
            // The third path part is the table name; OMW_OnEntryNameChanged updates Text when the
            // table is renamed.
            this.Text = _accessPath[2];

            if (this.Parent != null)
            {
                // Fills the parent's client area when there is a parent.
                this.Size = this.Parent.ClientSize;
            }

            _reportControl.PaintManager.ColumnStyle = XTPReportColumnStyle.xtpColumnExplorer;
            _reportControl.PaintManager.VerticalGridStyle = XTPReportGridStyle.xtpGridSmallDots;  //Grid vertical small dots
            _reportControl.PaintManager.HorizontalGridStyle = XTPReportGridStyle.xtpGridSmallDots;  //Grid horizontal small dots
            _reportControl.PaintManager.DrawGridForEmptySpace = true;
            _reportControl.ShowRowFocus = false;
            _reportControl.SetCustomDraw(XTPReportCustomDraw.xtpCustomDrawItem);
            // The highlight color is saved and then the highlight is made equal to the normal
            // colors, with HideSelection on; the selected row stays unmarked except for the icon
            // cell that _reportControl_DrawItem paints with the saved color.
            _highlightColor = (int)_reportControl.PaintManager.HighlightBackColor;
            _reportControl.PaintManager.HighlightForeColor = _reportControl.PaintManager.ForeColor;
            _reportControl.PaintManager.HighlightBackColor = _reportControl.PaintManager.BackColor;
            _reportControl.PaintManager.HideSelection = true;
            // Shown while the grid is empty during loading; LoadTables replaces it with the "no
            // items" text.
            _reportControl.PaintManager.NoItemsText = (string)_OMWrapper.Translations.GetString("REPORT_CONTROL_LOADING");

            // Icons are registered under the ids that items store in Icon; cNO_ICON (-1) maps to
            // an empty image.
            _reportControl.Icons.AddIcon(DD.GUI.Properties.Resources.key.Handle.ToInt32(), cPRIMARY_KEY_ICON, XTPImageState.xtpImageNormal);
            _reportControl.Icons.AddIcon(DD.GUI.Properties.Resources.key.Handle.ToInt32(), cPRIMARY_KEY_ICON, XTPImageState.xtpImageNormal);
            _reportControl.Icons.AddIcon(DD.GUI.Properties.Resources.Empty.Handle.ToInt32(), cNO_ICON, XTPImageState.xtpImageNormal);
            _reportControl.Icons.AddIcon(DD.GUI.Properties.Resources.Checked.Handle.ToInt32(), cCOLUMN_CHECKED, XTPImageState.xtpImageNormal);
            _reportControl.Icons.AddIcon(DD.GUI.Properties.Resources.UnChecked.Handle.ToInt32(), cCOLUMN_UNCHECKED, XTPImageState.xtpImageNormal);
            _reportControl.Icons.AddIcon(DD.GUI.Properties.Resources.ForeignKey.Handle.ToInt32(), cFOREIGN_KEY_ICON, XTPImageState.xtpImageNormal);
            _reportControl.Icons.AddIcon(DD.GUI.Properties.Resources.ForeignKey.Handle.ToInt32(), cFOREIGN_KEY_ICON, XTPImageState.xtpImageNormal);


            // Column 0 is a 20-pixel, non-editable icon column for the key marks; its index is
            // EMPTY_COLLECTION, i.e. 0.
            _column = _reportControl.Columns.Add(EMPTY_COLLECTION, "", 20, false);
            _column.EditOptions.AllowEdit = false;
            _column.Alignment = XTPColumnAlignment.xtpAlignmentIconRight | XTPColumnAlignment.xtpAlignmentIconVCenter;

            // creating columns for need fields
            int columnNumber = 1;

            // One column per property definition, numbered from 1, so column index equals
            // definition position plus one; records built in FillReportRows, AddDefaultRecord and
            // UpdateReportControl follow the same order.
            foreach (FieldEntry fieldDef in _OMWrapper.FieldDefProperties)
            {
                FieldEntry tmpFieldDef = fieldDef;

                // The caption comes from a grid-specific translation key, with the general
                // property caption key as the fallback.
                ReportColumn tmpColumn = _reportControl.Columns.Add(columnNumber,
                                 _parentForm._transl.GetStringAlternative("PROPERTIES_CAPTION_IN_GRID_" + fieldDef.Key, "PROPERTIES_CAPTION_" + fieldDef.Key).ToString(),
                                                       GetDefColumnWidth(fieldDef.Key), true);

                // For a repeated key the first column index is kept.
                if (!columnKeys.ContainsKey(fieldDef.Key))
                {
                    columnKeys.Add(fieldDef.Key, columnNumber);
                }

                // SetColumnInfo replaces this string with a ColumnTag; the handlers cast column
                // Tags to ColumnTag.
                tmpColumn.Tag = fieldDef.Key;

                SetColumnInfo(tmpColumn, tmpFieldDef);

                if (fieldDef.Key.ToLower() == "name")
                {
                    _name_column_id = columnNumber;
                }

                // Definitions not marked ShowInGrid still get a column, so indexes stay aligned,
                // but it starts hidden.
                if (!tmpFieldDef.ShowInGrid)
                {
                    tmpColumn.Visible = false;
                }

                columnNumber++;
            }

            // Tabs need the columns in place first; LoadSettings then applies saved widths and
            // visibility to the columns that now exist.
            FillTabControl();

            // Makes WinForms call OnNotifyMessage for this control's messages, which the keystroke
            // routing depends on.
            SetStyle(ControlStyles.EnableNotifyMessage, true);

            //init report column context menu
            InitReportColumnContextMenu();

            //init control settings
            LoadSettings();

            // Attached only after columns and settings are set up, so building them does not
            // trigger SaveReportControlConfig.
            _reportControl.ColumnOrderChanged += new System.EventHandler(this._reportControl_ColumnOrderChanged);
        }

        /// <summary>
        /// Initializes column context menu.
        /// </summary>
        private void InitReportColumnContextMenu()
        {
            // "name" gets no menu item, so the name column cannot be hidden from this menu. Each
            // item is named after its property key so that FindColumn can find the column.
            foreach (KeyValuePair<string, bool> item in _OMWrapper.PropertiesInGrid)
            {
                if (item.Key.Equals("name"))
                {
                    continue;
                }

                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.CheckOnClick = true;
                // A menu item starts checked when the PropertiesInGrid value is false.
                menuItem.Checked = !item.Value;
                menuItem.Name = item.Key;
                menuItem.Text = _parentForm._transl.GetStringAlternative(
                    "PROPERTIES_CAPTION_IN_GRID_" + item.Key, "PROPERTIES_CAPTION_" + item.Key).ToString();
                // The handler is attached after Checked is set, so building the menu changes no
                // column's visibility.
                menuItem.CheckStateChanged += menuItem_CheckStateChanged;
                columnProperties.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Called when the document gets activated
        /// </summary>
        public void frmDocument_Activated()
        {
            // Marks the document active, so style changes redraw at once, and runs any redraw
            // deferred while it was inactive.
            _isActive = true;

            ResizeControls();

            if (_needRedraw == true)
            {
                RedrawReport();
            }

            // The focused field is appended only when the row has a string tag; the edit row's
            // empty string tag also counts, giving an empty field name.
            List<string> accessPath = new List<string>(AccessPath);

            if ((_reportControl.FocusedRow != null) && (_reportControl.FocusedRow.Index != -1) &&
                (_reportControl.FocusedRow.Record.Tag is string))
            {
                accessPath.Add(_reportControl.FocusedRow.Record.Tag.ToString());
            }

            // Announces the current table or field to the wrapper with the grid as sender.
            _OMWrapper.FireSelectionChanged(_reportControl, accessPath, false, false);

            _reportControl.Select();
            _reportControl.Focus();

        }

        /// <summary>
        /// Event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void Report_ValueChanged(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangedEvent e)
        {
            Logger.Log("Report_ValueChanged");

            // After a rejected name the grid still raises ValueChanged; the editor is reopened on
            // the same cell (unless the mouse is down) and nothing is saved.
            if (_leftEdit == true)
            {
                if (!_mousePressed)
                {
                    _reportControl.EditItem(e.row, e.column);
                }

                _leftEdit = false;
                return;
            }

            int rowIndex = e.row.Record.Index;

            // Editing the last record, which is the edit row when adding is allowed, first turns
            // it into a real field and then appends a new empty edit row.
            if (rowIndex == _reportControl.Rows.Count - 1
                && !IsQuery                                 //  Cannot add new field if this is a SQL-query!
                && !ID.IsAddingFieldsDisabled               //  Cannot add new field if this is "read only"
                )
            {
                AddNewField();
                AddEditRow();
            }

            // For queries and read-only tables the key is the edited record's tag; otherwise it is
            // the selected row's tag, or the focused row's. After AddNewField that tag is the new
            // field's name.
            string key = (IsQuery || ID.IsAddingFieldsDisabled) ? (string)(e.row.Record.Tag) :
                         _reportControl.SelectedRows.Count != 0 ? (string)_reportControl.SelectedRows[0].Record.Tag :
                                                                  (string)_reportControl.FocusedRow.Record.Tag;

            // Column Tags are ColumnTag objects set in SetColumnInfo; the name is lower-cased
            // before property lookup.
            string columnTag = ((ColumnTag)e.column.Tag).name.ToLower();
            List<string> accessPath = COblectModelWrapper.AccessPath(_accessPath, key);

            // A name edit becomes a rename of the whole entry in the wrapper; other columns become
            // property changes.
            if (columnTag.Equals("name", StringComparison.OrdinalIgnoreCase))
            {
                _OMWrapper.RenameEntry(accessPath, _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name,
                                                                            e.item.Value.ToString(), true));
            }
            else
            {
                //type of value
                string type = _OMWrapper.GetFieldProperty(columnTag).FieldType;
                //value
                object val = (type.Equals("boolean", StringComparison.OrdinalIgnoreCase)) ? (object)e.item.Checked : e.item.Value;

                // An empty key or a null value saves nothing. For booleans the value is the item's
                // Checked state; otherwise it is the cell value.
                if (!string.IsNullOrEmpty(key) && val != null)
                {
                    //if this type has a list of values
                    if (TypesController.IsLoaded(type))
                    {
                        // For list-typed columns the cell holds a constraint index. A parseable
                        // index other than -1 is turned into that constraint's caption and then
                        // into the stored value by GetValueByName; e.g. picking the second entry
                        // gives "1", then its caption, then that caption's value.
                        int val_int = -1;
                        if (int.TryParse(val.ToString(), out val_int) && (val_int != -1))
                        {
                            val = TypesController.GetCCSType(type).GetValueByName(
                                    e.column.EditOptions.Constraints.get_Constraint(val_int).Caption);
                        }

                    }
                    // Every property value is sent to the wrapper as text.
                    _OMWrapper.ChangeProperty(columnTag, accessPath, val.ToString());
                }
            }

            // OnNotifyMessage checks this flag to learn that a save happened during its
            // navigation.
            _reportChanged = true;

            // Outside the OnNotifyMessage commit, event handling is re-enabled and the in-place
            // editor is reopened, so that keyboard users stay in edit mode.
            if (!_byHook)
            {
                _stopEventsHandling = false;

                if (!_reportControl.EditMode && !IsReportEmpty)
                {
                    _reportControl.Navigator.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Selection changed event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void reportControl_SelectionChanged(object sender, System.EventArgs e)
        {
            Logger.Log("reportControl_SelectionChanged_1");
            
            // Ignored during programmatic moves and while an earlier call is still running.
            if (_stopEventsHandling)
            {
                return;
            }

            if (_selectionShanging)
            {
                return;
            }

            Logger.Log("reportControl_SelectionChanged");

            // If no row is found below, the method returns with this guard still set;
            // report_onSelectionChanging clears it before the next focus change.
            _selectionShanging = true;

            ReportRow row = (_reportControl.SelectedRows.Count == 0) ? _reportControl.FocusedRow :
                                                                     _reportControl.SelectedRows[0];

            // Selected row first, then the focused row.
            if (row == null)
            {
                return;
            }

            int recordIndex = row.Record.Index;
            int rowIndex = row.Index;

            // The row index captured in report_onSelectionChanging differs, so the user moved to
            // another row.
            if (_oldFocusedRow != rowIndex)
            {
                // Landing on the last record, which is the edit row when adding is allowed, clears
                // every tab because no field exists yet.
                if ((recordIndex == _reportControl.Rows.Count - 1) &&
                    !IsQuery                            //  Cannot add new field if this is a SQL-query!
                    &&
                    !ID.IsAddingFieldsDisabled          //  Cannot add new field if this is "read only"
                    )
                {
                    foreach (PropertiesControl item in _tabs)
                    {
                        item.setData(null, item._categoryName);
                        item.displayData();
                    }
                }

                // The wrapper is told the field from the name cell's value, not the tag; a null
                // name cell sends nothing.
                if (_reportControl.Records[recordIndex][_name_column_id].Value != null)
                {
                    List<string> accessPath = new List<string>(AccessPath);
                    accessPath.Add(_reportControl.Records[recordIndex][_name_column_id].Value.ToString());
                    _OMWrapper.FireSelectionChanged(_reportControl, accessPath, false, false);
                }

                // Keyboard moves start the editor at once; mouse moves leave editing to the click
                // handler.
                if (!_mousePressed && !_reportControl.EditMode && !IsReportEmpty)
                {
                    _reportControl.Navigator.BeginEdit();
                }

                _oldFocusedRow = rowIndex;
            }
            else
            {
                // Same row again: a pending Tab starts the editor. Otherwise EditOnClick is armed,
                // which makes report_onMouseClick return early and leaves the next click to the
                // grid itself.
                if (!_mousePressed && TabPressed)
                {
                    TabPressed = false;
                    if (!_reportControl.EditMode && !IsReportEmpty)
                    {
                        _reportControl.Navigator.BeginEdit();
                    }
                }
                else
                {
                    _reportControl.EditOnClick = true;
                }
            }
            // Reset on every run, so the next comparison depends on report_onSelectionChanging
            // capturing the row again; without that capture, -1 never equals a row index and the
            // change counts as a new row.
            _oldFocusedRow = -1;
            _selectionShanging = false;
        }

        /// <summary>
        /// Handler for onEntryRemoved event: when remove some entry, close this form if this entry is selected
        /// </summary>
        /// <param name="accessPath">Access path to entry names</param>
        /// <param name="baseName">Base name</param>
        private void OMW_OnEntryRemoved(List<string> accessPath, string baseName)
        {
            // Removals in another data-dictionary base are ignored.
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            if (accessPath.Count >= 3)
            {
                // The first three parts must equal this table's path, compared case-sensitively.
                for (int i = 0; i < 3; i++) // 3 categories, 3 strings
                {
                    if (accessPath[i] != AccessPath[i]) // Not the entry we are looking for, checked whole access path (3 places)
                    {
                        return;
                    }
                }

                // A four-part path is a field of this table, so only its row is removed.
                if (accessPath.Count == 4)
                {
                    // field removed, deleting from report
                    DeleteField(accessPath[accessPath.Count - 1]);
                    return;
                }

                // Any other matching path of three or more parts closes the parent form, provided
                // the direct parent is a Form.
                if ((Parent != null) && (Parent is System.Windows.Forms.Form))
                {
                    ((Form)Parent).Close();
                }
            }
        }

        /// <summary>
        /// Focus changing event handler. Saving old focus rownumber
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void report_onSelectionChanging(object sender, AxXtremeReportControl._DReportControlEvents_FocusChangingEvent e)
        {
            Logger.Log("report_onSelectionChanging");
            // Clears the SelectionChanged re-entrance guard before each focus change.
            _selectionShanging = false;
            ReportRow row = null;

            // The row about to lose focus: the selected row, otherwise the focused row, otherwise
            // the first row.
            if (_reportControl.SelectedRows.Count != 0)
            {
                row = _reportControl.SelectedRows[0];
            }
            else if (_reportControl.FocusedRow != null)
            {
                row = _reportControl.FocusedRow;
            }
            else if (_reportControl.Rows.Count > 0)
            {
                row = _reportControl.Rows[0];
            }

            if (row != null)
            {
                _oldFocusedRow = row.Index;
            }
        }

        /// <summary>
        /// Mouse click event handler: edits or toggles the clicked item, or shows the field context menu
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void report_onMouseClick(object sender, AxXtremeReportControl._DReportControlEvents_MouseDownEvent e)
        {
            // changing mouse coordinates to be the coordinates relative to frmDocument
            _currentMousePosition.X = e.x;
            _currentMousePosition.Y = e.y;
            // The stored point is shifted by the grid's position into this control's coordinates,
            // which _reportControl_ColumnClick uses for the menu.
            _currentMousePosition = new Point(e.x + _reportControl.Left, e.y + _reportControl.Top);

            // When click-to-edit is armed the grid handles the click itself.
            if (_reportControl.EditOnClick)
            {
                return;
            }

            // Cleared again in _reportControl_MouseUpEvent; while set, SelectionChanged does not
            // start editing.
            _mousePressed = true;

            int headerID = 0, columnX = 0, columnWidth = 0;
            int headerHeight = 0;

            // The header rectangle's height comes back in the last ref argument; a click at or
            // above that y is on the header.
            _reportControl.GetElementRect(XTPReportElementRect.xtpReportRectHeader, ref headerID, ref columnX, ref columnWidth, ref headerHeight);

            if (e.y <= headerHeight)
            {
                //mouse is over header
                return;
            }

            // Clicks on empty space hit no item and are ignored.
            ReportHitTestInfo hitTest = _reportControl.HitTest(e.x, e.y);

            if (hitTest.Item == null)
            {
                //hit test is fail
                return;
            }

            // Button value 1 is the left button; any other button moves to the row and shows the
            // primary-key menu.
            if (e.button == 1)
            {
                Logger.Log("report_onMouseClick");
                int clickPositionOfX = e.x;
                int columnID = 0;

                // Selected row first, then the focused row.
                int row = (_reportControl.SelectedRows.Count != 0) ? _reportControl.SelectedRows[0].Index :
                                                                     _reportControl.FocusedRow.Index;

                int recordIndex = _reportControl.FocusedRow.Record.Index;

                // Clicking the edit row while the field above it has no name shows an alert and
                // opens that name for editing instead. With five rows, a click on row 4 checks
                // record 3.
                if (_reportControl.Rows.Count > 1 && row == _reportControl.Rows.Count - 1)
                {
                    if ((_reportControl.Records[_reportControl.Rows.Count - 2][_name_column_id].Value == null) ||
                        (_reportControl.Records[_reportControl.Rows.Count - 2][_name_column_id].Value.Equals("")))
                    {
                        MessageBox.Show(_parentForm._transl.GetString("ALERT_PREVIOUS_ENTRY_NAME_WAS_NOT_SET").ToString());
                        _reportControl.EditItem(_reportControl.Rows[_reportControl.Rows.Count - 2],
                                                _reportControl.Columns[_name_column_id]);
                        return;
                    }
                }

                // The column is found by subtracting visible column widths, in collection order,
                // from the click x. Widths 20, 100, 80 and x = 150 give 130, then 30, then -50,
                // which picks the third column.
                foreach (ReportColumn column in _reportControl.Columns)
                {
                    if (column.Visible)
                    {
                        clickPositionOfX -= column.Width;
                        if (clickPositionOfX <= 0)
                        {
                            columnID = column.Index;
                            break;
                        }
                    }
                }

                // The item is taken from the focused row's record.
                ReportRecordItem item = _reportControl.Records[recordIndex][columnID];

                // Boolean cells are not editable, so a click flips the value directly, updates
                // icon and sort priority, and saves through a synthetic ValueChanged event.
                if ((item.Icon == cCOLUMN_CHECKED) || (item.Icon == cCOLUMN_UNCHECKED))
                {
                    item.Checked = !item.Checked;
                    item.Icon = item.Checked ? cCOLUMN_CHECKED : cCOLUMN_UNCHECKED;
                    item.SortPriority = item.Icon;
                    AxXtremeReportControl._DReportControlEvents_ValueChangedEvent valEvent = new AxXtremeReportControl._DReportControlEvents_ValueChangedEvent
                                                                                                       (_reportControl.Rows[row], _reportControl.Columns[columnID], item);
                    Report_ValueChanged(sender, valEvent);
                }
                else
                {
                    // Other cells open the in-place editor.
                    _reportControl.EditItem(_reportControl.Rows[row], _reportControl.Columns[columnID]);
                }

                return;
            }
            else
            {
                // will receive multiple mouse-clicks at first column if 'EditOnClick" is true (and if None-empty-table)
                if (!IsReportEmpty)
                {
                    // Moves to the clicked row before the menu is shown.
                    _reportControl.Navigator.MoveToRow(hitTest.Row.Index, false, false);
                }
            }

            // The menu item carries the field name, which tmnuIsPK_CheckedChanged reads.
            tmnuIsPK.Tag = hitTest.Row.Record.Tag;

            bool isPK = false;
            string value = "false";

            BaseEntry entry = _OMWrapper.GetEntry(COblectModelWrapper.AccessPath(_accessPath, (string)hitTest.Row.Record.Tag));

            if ((entry != null) && entry.Properties.ContainsKey("ddprimarykey") && (entry.Properties["ddprimarykey"].value != null))
            {
                value = entry.Properties["ddprimarykey"].value.ToString();
            }

            // Missing or unparseable values leave isPK false.
            Boolean.TryParse(value, out isPK);

            // When this differs from the item's previous state, CheckedChanged runs
            // tmnuIsPK_CheckedChanged, which writes the model's current primary-key value back and
            // sets dduserdefinedprimarykey.
            tmnuIsPK.Checked = isPK;

            // The menu is shown at the click point in grid coordinates.
            cmnuFieldProps.Show((Control)_reportControl, e.x, e.y);
        }

        /// <summary>
        /// Event handler: Updates the nessecary things if the entry name was changed
        /// </summary>
        /// <param name="accessPath">Access path to entry name</param>
        /// <param name="newName">New name</param>
        public void OMW_OnEntryNameChanged(List<string> accessPath, string newName)
        {
            // Paths shorter than a table path are ignored.
            if (accessPath.Count < 3)
            {
                return;
            }

            // Paths for which ID.CompareTablePaths returns false are ignored.
            if (!ID.CompareTablePaths(_accessPath, accessPath, true))
            {
                // the entry with the old name is not in our subtree
                return;
            }

            // Only names under this document's own table are handled.
            if (accessPath[2].Equals(_accessPath[2]))
            {
                // table name changed
                if (accessPath.Count == 3)
                {
                    // _accessPath and AccessPath are the same list, so both assignments write the
                    // same element; Text shows the new name.
                    _accessPath[2] = newName;
                    this.Text = newName;
                    AccessPath[2] = newName;
                }

                // field name changed
                if (accessPath.Count == 4)
                {
                    RenameField(accessPath[3], newName);
                }
            }
        }

        /// <summary>
        /// Event handler: Updates the report row of a field whose attribute was changed
        /// </summary>
        /// <param name="accessPath">Access path to attribute name</param>
        /// <param name="strPropertyName">Name of changed attribute</param>
        /// <param name="strPropertyValue">New value</param>
        /// <param name="baseName">Base name</param>
        private void OMW_OnAttributeChanged(List<string> accessPath, string strPropertyName, string strPropertyValue, string baseName)
        {
            // Changes in another base, on tables rather than fields, or under another table are
            // ignored.
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            if (accessPath.Count < 4)
            {
                return;
            }

            if (!ID.CompareTablePaths(_accessPath, accessPath, true))
            {
                return;
            }

            if (!_accessPath[2].Equals(accessPath[2]))
            {
                return;
            }
            string tag = accessPath[3];

            // The field is found by tag, case-insensitively; only the first match is updated.
            foreach (ReportRecord record in _reportControl.Records)
            {
                string recordTag = (string)record.Tag;

                if (recordTag.Equals(tag, StringComparison.OrdinalIgnoreCase))
                {
                    // A rename also changes the tag, so later lookups by the new name succeed.
                    if (strPropertyName == "name")
                    {
                        record.Tag = strPropertyValue;
                    }

                    // Key changes re-read both key properties from the model, since either one
                    // decides the icon.
                    if (strPropertyName.Equals("ddprimarykey", StringComparison.OrdinalIgnoreCase) ||
                        strPropertyName.Equals("ddforeignkey", StringComparison.OrdinalIgnoreCase))
                    {
                        BaseEntry entry = _OMWrapper.GetEntry(accessPath);

                        string isPK = "false"; string isFK = "false";
                        if (entry.Properties.ContainsKey("ddprimarykey") && (entry.Properties["ddprimarykey"].value != null))
                        {
                            isPK = entry.Properties["ddprimarykey"].value.ToString();
                        }
                        if (entry.Properties.ContainsKey("ddforeignkey") && (entry.Properties["ddforeignkey"].value != null))
                        {
                            isFK = entry.Properties["ddforeignkey"].value.ToString();
                        }

                        bool isPKVal, isFKVal;
                        bool.TryParse(isPK, out isPKVal);
                        bool.TryParse(isFK, out isFKVal);

                        // Here a primary key outranks a foreign key, whereas FillReportRows and
                        // UpdateReportControl check the foreign key first.
                        int val = isPKVal ? cPRIMARY_KEY_ICON :
                                  isFKVal ? cFOREIGN_KEY_ICON :
                                            cNO_ICON;

                        // Icon and sort priority change only when the icon differs; the refresh is
                        // skipped during programmatic moves.
                        if (record[0].Icon != val)
                        {
                            record[0].Icon = val;
                            record[0].SortPriority = isPKVal ? cPRIMARY_KEY_COLUMN_SORT_PRIORITY :
                                                     isFKVal ? cFOREIGN_KEY_COLUMN_SORT_PRIORITY :
                                                               cNO_ICON_COLUMN_SORT_PRIORITY;
                            if (!_stopEventsHandling)
                            {
                                _reportControl.UpdateRecord(record, true);
                            }
                        }
                    }

                    // Starts at 1 to skip the icon column, whose Tag is not a ColumnTag.
                    for (int col = 1; col < _reportControl.Columns.Count; col++)
                    {
                        string columnTag = ((ColumnTag)_reportControl.Columns[col].Tag).name;

                        if (columnTag.Equals(strPropertyName, StringComparison.OrdinalIgnoreCase))
                        {
                            ReportRecordItem item = record[col];
                            string type = _OMWrapper.GetFieldProperty(strPropertyName).FieldType;
                            bool updated = false;

                            if (type.Equals("boolean", StringComparison.OrdinalIgnoreCase))
                            {
                                // bool.Parse needs a boolean literal such as "True" or "false" and
                                // throws on other text.
                                bool val = bool.Parse(strPropertyValue);

                                if (item.Checked != val)
                                {
                                    item.Checked = val;
                                    item.Icon = item.Checked ? cCOLUMN_CHECKED : cCOLUMN_UNCHECKED;
                                    item.SortPriority = item.Icon;
                                    updated = true;
                                }
                            }
                            else
                            {
                                string val = strPropertyValue;

                                // Normalise ?
                                if (strPropertyName.ToLower() == "name")
                                {
                                    val = _OMWrapper.NormaliseName(strPropertyValue, false);
                                }
                                // Normalise ?
                                else if (TypesController.IsLoaded(type) && _OMWrapper.GetFieldProperty(strPropertyName).FromListOnly)
                                {
                                    // For list-only types the grid shows the list name that
                                    // belongs to the stored value.
                                    val = TypesController.GetCCSType(type).GetNameByValue(strPropertyValue);
                                }

                                // Unchanged values skip the refresh.
                                if ((item.Value == null) || (item.Value.ToString() != val))
                                {
                                    item.Value = val;
                                    updated = true;
                                }
                            }

                            if (updated && !_stopEventsHandling)
                            {
                                UpdateRecord(record);
                            }

                            break;
                        }
                    }

                    // Only the first record with the tag is handled.
                    break;
                }
            }
        }

        /// <summary>
        /// Event handler for changing value. If tries to normalise name when enters new name.
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_ValueChanging(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangingEvent e)
        {
            // Skipped during programmatic moves, so their values are not rechecked.
            if (_stopEventsHandling)
            {
                return;
            }

            Logger.Log("_reportControl_ValueChanging::Begin");

            ColumnTag columnTag = (ColumnTag)e.column.Tag;

            // Name edits are validated before the grid accepts them.
            if (columnTag.name.Equals("name", StringComparison.OrdinalIgnoreCase))
            {
                // The old path is built from the cell's current, displayed name.
                List<string> accessPath = new List<string>(AccessPath);
                accessPath.Add((string)(e.item.Value ?? ""));

                // 0 accepts the name; 1 shows the empty-label alert, 2 the name-exists alert, and
                // any other code the invalid-name alert.
                int checkResult = _OMWrapper.CheckNewName(accessPath, (string)(e.newValue ?? ""));

                if (checkResult != 0)
                {
                    // Cancelling keeps the old value; _leftEdit makes the ValueChanged event that
                    // follows reopen the editor instead of saving.
                    e.cancel = true;
                    _leftEdit = true;

                    switch (checkResult)
                    {
                        case 1:
                            MessageBox.Show(_parentForm._transl.GetString("ALERT_EMPTY_LABEL").ToString(),
                                            _parentForm._transl.GetString("ALERT_CAPTION").ToString());
                            break;

                        case 2:
                            MessageBox.Show(_parentForm._transl.GetString("ALERT_NAME_EXISTS").ToString(),
                                            _parentForm._transl.GetString("ALERT_CAPTION").ToString());
                            break;

                        default:
                            MessageBox.Show(_parentForm._transl.GetString("ALERT_INVALID_NAME").ToString(),
                                            _parentForm._transl.GetString("ALERT_CAPTION").ToString());
                            break;
                    }
                    return;
                }
                else
                {
                    // name normalisation before showing
                    _reportControl.Records[e.row.Record.Index][e.column.Index].Value = _OMWrapper.NormaliseName((string)(e.newValue ?? ""), false);
                }
            }
            else
            {
                // Other columns take the new value at once and the record is refreshed and redrawn
                // before ValueChanged saves it.
                _reportControl.Records[e.row.Record.Index][e.column.Index].Value = e.newValue;
                _reportControl.UpdateRecord(_reportControl.Records[e.row.Record.Index], true);
                _reportControl.Redraw();
            }
        }

        /// <summary>
        /// Event-handler for interested clients, notifies the clients after changing the object model
        /// </summary>
        /// <param name="sender"> Sender of the call </param>
        /// <param name="accessPath"> Specifies the object being currently accessed </param>
        /// <param name="forse"> Whether the action should be forced unconditionally </param>
        /// <param name="byKey"> Whether the action is the result of the combination alt-a is pressed in the report control </param>
        private void _OMWrapper_SelectedItemChanged(object sender, System.Collections.Generic.List<string> accessPath, bool forse, bool byKey)
        {
            // Selections whose sender is a ReportControl are ignored, as are paths shorter than a
            // table or outside this table.
            if (sender is XtremeReportControl.ReportControl)
            {
                return;
            }

            if (accessPath.Count < 3)
            {
                return;
            }

            if (!ID.CompareTablePaths(_accessPath, accessPath, true))
            {
                return;
            }

            // A table path brings this document's form forward.
            if (accessPath.Count == 3)
            {
                if ((Parent != null) && (Parent is System.Windows.Forms.Form))
                {
                    ((Form)Parent).Activate();
                }
            }
            else
            {
                // A field path is remembered for LoadTables, in case rows are not loaded yet, and
                // selected now.
                _selectedFieldName = accessPath[accessPath.Count - 1];
                SelectLine(accessPath[accessPath.Count - 1], forse, byKey);
            }
        }

        /// <summary>
        /// Begin edit event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_BeginEdit(object sender, AxXtremeReportControl._DReportControlEvents_BeginEditEvent e)
        {
        }

        /// <summary>
        /// Key down event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void reportControl_KeyDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_KeyDownEvent e)
        {
            // Delete removes the focused field from the wrapper, except in queries and read-only
            // tables. The row itself is removed by DeleteField, which OMW_OnEntryRemoved calls.
            if (e.keyCode == cDELETE_KEY_CODE)
            {
                if (IsQuery || ID.IsAddingFieldsDisabled)
                {
                    return;
                }

                string key = (string)_reportControl.FocusedRow.Record.Tag;

                // The edit row's tag is empty, so it cannot be deleted.
                if (!string.IsNullOrEmpty(key))
                {
                    List<string> accessPath = new List<string>(AccessPath);
                    accessPath.Add(key);
                    // remove field
                    _OMWrapper.DeleteEntry(accessPath);
                }
            }

            // Space toggles a boolean cell like a left click, including the check that the field
            // above the edit row has a name.
            if (e.keyCode == cSPACE_KEY_CODE)
            {
                int columnID = _reportControl.FocusedColumn.Index;
                int recordIndex = _reportControl.FocusedRow.Record.Index;

                // With five rows, pressing Space on record 4 checks the name of record 3.
                if (_reportControl.Rows.Count > 1 && recordIndex == _reportControl.Rows.Count - 1)
                {
                    if ((_reportControl.Records[_reportControl.Rows.Count - 2][_name_column_id].Value == null) ||
                        (_reportControl.Records[_reportControl.Rows.Count - 2][_name_column_id].Value.Equals("")))
                    {
                        MessageBox.Show(_parentForm._transl.GetString("ALERT_PREVIOUS_ENTRY_NAME_WAS_NOT_SET").ToString());
                        _reportControl.EditItem(_reportControl.Rows[_reportControl.Rows.Count - 2],
                                                _reportControl.Columns[_name_column_id]);
                        return;
                    }
                }

                ReportRecordItem item = _reportControl.Records[recordIndex][columnID];

                // Only boolean cells react; their value is flipped, refreshed and saved through a
                // synthetic ValueChanged event.
                if ((item.Icon == cCOLUMN_CHECKED) || (item.Icon == cCOLUMN_UNCHECKED))
                {
                    item.Checked = !item.Checked;
                    item.Icon = item.Checked ? cCOLUMN_CHECKED : cCOLUMN_UNCHECKED;
                    item.SortPriority = item.Icon;
                    _reportControl.UpdateRecord(_reportControl.Records[recordIndex], true);
                    AxXtremeReportControl._DReportControlEvents_ValueChangedEvent valEvent = new AxXtremeReportControl._DReportControlEvents_ValueChangedEvent
                                                                                                       (_reportControl.FocusedRow, _reportControl.Columns[columnID], item);
                    Report_ValueChanged(sender, valEvent);
                }
            }
        }

        /// <summary>
        /// Sort order event handler: Always show a currently edited line at the same position
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_SortOrderChanged(object sender, System.EventArgs e)
        {
            // Queries and read-only tables have no edit row to reposition.
            if (ID.IsAddingFieldsDisabled || IsQuery)
            {
                return; // Readony or query
            }

            // The edit row, which is the last record, gets the priority for the new sort direction
            // in the sorted column.
            if ((_reportControl.SortOrder != null) && (_reportControl.SortOrder.Count != 0))
            {
                int columnId = _reportControl.SortOrder[0].Index;
                _reportControl.Records[_reportControl.Records.Count - 1][columnId].SortPriority = GetSortPriorityForEditRow();
                _reportControl.UpdateRecord(_reportControl.Records[_reportControl.Records.Count - 1], true);
            }
        }

        private void _tabControl_SelectedChanged(object sender, AxXtremeSuiteControls._DTabControlEvents_SelectedChangedEvent e)
        {
            // The same three steps run on selection change, mouse-up and focus: the tab control
            // becomes the active control and the selected tab's control is activated.
            ActiveControl = _tabControl;

            XtremeSuiteControls.TabControlItem item = _tabControl.Item(_tabControl.SelectedItem);

            if (item == null)
            {
                return;
            }

            if (item.Tag is ITabProperty)
            {
                ((ITabProperty)item.Tag).ActivateControlOnTab();
            }
        }

        private void _tabControl_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Tab mouse up event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _tabControl_MouseUpEvent(object sender, AxXtremeSuiteControls._DTabControlEvents_MouseUpEvent e)
        {
            ActiveControl = _tabControl;

            XtremeSuiteControls.TabControlItem item = _tabControl.Item(_tabControl.SelectedItem);

            if (item == null)
            {
                return;
            }

            if (item.Tag is ITabProperty)
            {
                ((ITabProperty)item.Tag).ActivateControlOnTab();
            }
        }

        private void _tabControl_GotFocus(object sender, System.EventArgs e)
        {
            ActiveControl = _tabControl;

            XtremeSuiteControls.TabControlItem item = _tabControl.Item(_tabControl.SelectedItem);

            if (item == null)
            {
                return;
            }

            if (item.Tag is ITabProperty)
            {
                ((ITabProperty)item.Tag).ActivateControlOnTab();
            }
        }

        /// <summary>
        /// Request edit event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_RequestEdit(object sender, AxXtremeReportControl._DReportControlEvents_RequestEditEvent e)
        {
            // While editing, this control's handle is published through MainWindow.EditHandle.
            if (_reportControl.EditMode)
            {
                MainWindow.EditHandle = Handle.ToInt32();
            }

            // A column with constraints edits through a drop-down list.
            _hasComboBox = _reportControl.FocusedColumn.EditOptions.Constraints.Count != 0;

            // The editor opened normally, so programmatic-move suppression ends; during
            // OnNotifyMessage's own commit it stays on.
            if (!_byHook)
            {
                _stopEventsHandling = false;
            }
        }

        /// <summary>
        /// Allows interaction between a control and its container
        /// </summary>
        /// <param name="m"> Interface to control allowing interaction with the window class </param> 
        protected override void OnNotifyMessage(Message m)
        {
            try
            {
                // Only message 2000 is handled, with the key code in WParam; every message still
                // reaches the base through the finally block.
                if (m.Msg == 2000)
                {
                    // The key is handled only when the foreground window and the grid give the
                    // same ID.GetWindowThreadProcessId result; otherwise it is passed on.
                    int hwnd = (int)ID.GetForegroundWindow();

                    IntPtr threadId1 = ID.GetWindowThreadProcessId(new IntPtr(hwnd), IntPtr.Zero);

                    IntPtr threadId2 = ID.GetWindowThreadProcessId(new IntPtr(_reportControl.hWnd), IntPtr.Zero);

                    if (threadId1 != threadId2)
                    {
                        base.OnNotifyMessage(m);
                        return;
                    }

                    // The focused window is compared with the grid, its in-place editor and the
                    // window ID.GetWindow returns for the grid with GW_CHILD.
                    int handle = (int)ID.GetFocus();
                    uint childrenHandle = ID.GetWindow((uint)_reportControl.hWnd, GW_CHILD);

                    // -1 when the selected tab has no property grid.
                    int propertiesHandle = -1;

                    XtremeSuiteControls.TabControlItem item = _tabControl.Item(_tabControl.SelectedItem);

                    if ((item != null) && (item.Tag is ITabProperty))
                    {
                        propertiesHandle = ((ITabProperty)item.Tag).PropertyGridHWND;
                    }

                    // First branch: focus is on the grid or its editor.
                    if (handle == _reportControl.InplaceEditHwnd || _reportControl.hWnd == handle ||
                        handle == childrenHandle)
                    {
                        // With an in-place editor open, keys become messages to that editor.
                        if (_reportControl.InplaceEditHwnd != 0)
                        {
                            int edit = _reportControl.InplaceEditHwnd;

                            switch ((int)m.WParam)
                            {
                                case cLEFT_ARROW_KEY:
                                case cRIGHT_ARROW_KEY:
                                    // lParam 1 sets a repeat count of one, so
                                    // the editor moves its caret by a single character.
                                    ID.SendMessage(edit, API.WM_KEYDOWN, (int)m.WParam, 1);
                                    break;

                                // C copies; Insert pastes.
                                case cC_KEY:
                                    ID.SendMessage(edit, cWM_COPY, 0, 0);
                                    break;

                                case cINSERT_KEY:
                                    ID.SendMessage(edit, cWM_PASTE, 0, 0);
                                    break;

                                // V, Z and X map to paste, undo and cut only for drop-down
                                // columns.
                                case cV_KEY:
                                    if (_hasComboBox)
                                    {
                                        ID.SendMessage(edit, cWM_PASTE, 0, 0);
                                    }

                                    break;

                                case cZ_KEY:
                                    if (_hasComboBox)
                                    {
                                        ID.SendMessage(edit, cWM_UNDO, 0, 0);
                                    }

                                    break;

                                case cX_KEY:
                                    if (_hasComboBox)
                                    {
                                        ID.SendMessage(edit, cWM_CUT, 0, 0);
                                    }

                                    break;

                                // Delete is sent to the editor as a cut.
                                case cDELETE_KEY:
                                    ID.SendMessage(edit, cWM_CUT, 0, 0);
                                    break;

                                case cENTER_KEY:
                                case cUP_ARROW_KEY:
                                case cDOWN_ARROW_KEY:
                                    // With MainWindow.SendMsg set, Enter is reposted to this
                                    // control as message 0x7D0, which is 2000, and the flag is
                                    // cleared, so the move happens when the reposted message
                                    // arrives.
                                    if ((int)m.WParam == cENTER_KEY && MainWindow.SendMsg == true)
                                    {
                                        ID.PostMessage(this.Handle.ToInt32(), 0x7D0, (int)m.WParam, 0);
                                        MainWindow.SendMsg = false;
                                        base.OnNotifyMessage(m);
                                        return;
                                    }

                                    // With no rows there is nothing to move to.
                                    if (_reportControl.Rows.Count == 0)
                                    {
                                        break;
                                    }

                                    // Current row: selected, then focused, then the first row.
                                    ReportRow row = (_reportControl.SelectedRows.Count != 0) ? _reportControl.SelectedRows[0] : _reportControl.FocusedRow;

                                    if (row == null)
                                    {
                                        row = _reportControl.Rows[0];
                                    }

                                    // The target index is clamped. With five rows, Down or Enter
                                    // on row 4 stays at 4, and Up on row 0 stays at 0.
                                    int rowCount = row.Index;
                                    int oldRow = rowCount;
                                    int recID = row.Record.Index;

                                    if ((int)m.WParam == cUP_ARROW_KEY)
                                    {
                                        if (rowCount > 0)
                                        {
                                            rowCount--;
                                        }
                                    }
                                    else if (((int)m.WParam == cDOWN_ARROW_KEY) || ((int)m.WParam == cENTER_KEY))
                                    {
                                        if (rowCount < _reportControl.Rows.Count - 1)
                                        {
                                            rowCount++;
                                        }
                                    }

                                    // oldTag and oldIndex describe the row at the target index,
                                    // not the starting row.
                                    row = _reportControl.Rows[rowCount];
                                    string oldTag = null;
                                    int oldIndex = 0;

                                    if (row != null)
                                    {
                                        oldTag = (string)(row.Record.Tag ?? "");
                                        oldIndex = row.Record.Index;
                                    }

                                    // Cleared so that after the moves it shows whether
                                    // Report_ValueChanged saved something.
                                    _reportChanged = false;
                                    bool newField = false;

                                    // Up moves focus through the grid's navigator.
                                    if (((int)m.WParam) == cUP_ARROW_KEY && !IsReportEmpty)
                                    {
                                        _reportControl.Navigator.MoveUp(false, false);
                                    }

                                    if (((int)m.WParam == cDOWN_ARROW_KEY) || ((int)m.WParam == cENTER_KEY))
                                    {
                                        // When the target row's record is the last one, i.e. the
                                        // edit row, and adding is allowed, a new field is
                                        // expected; focus moves left and back right within the row
                                        // before the later MoveDown.
                                        if ((_reportControl.Rows.Count - 1 == oldIndex) &&
                                            !IsQuery                                                                        //  Cannot add new field if this is a SQL-query!
                                            &&
                                            !ID.IsAddingFieldsDisabled                                                      //  Cannot add new field if this is "read only"
                                            )
                                        {
                                            newField = true;
                                            if (!IsReportEmpty)
                                            {
                                                _reportControl.Navigator.MoveLeft(false, false);
                                                _reportControl.Navigator.MoveRight(false, false);
                                            }
                                        }
                                        else
                                        {
                                            // When already on the last row, the focused cell is
                                            // committed by a synthetic ValueChanged;
                                            // _stopEventsHandling and _byHook keep the resulting
                                            // grid events from re-entering during this sequence.
                                            if (_reportControl.Rows.Count - 1 == oldRow)
                                            {
                                                _stopEventsHandling = true;
                                                _byHook = true;
                                                _reportControl.FocusedRow = _reportControl.Rows[oldRow];

                                                int colID = _reportControl.FocusedColumn.Index;

                                                ReportRecordItem item2 = _reportControl.Records[recID][colID];

                                                _reportControl.UpdateRecord(_reportControl.Records[recID], true);
                                                AxXtremeReportControl._DReportControlEvents_ValueChangedEvent valEvent = new AxXtremeReportControl
                                                                        ._DReportControlEvents_ValueChangedEvent(_reportControl.Rows[oldRow],
                                                                        _reportControl.Columns[colID], item2);

                                                Report_ValueChanged(this, valEvent);
                                            }

                                            // A failing MoveDown is logged and focus returns to
                                            // the row with oldTag, if it still exists.
                                            try
                                            {
                                                if (!IsReportEmpty)
                                                {
                                                    _reportControl.Navigator.MoveDown(false, false);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                _stopEventsHandling = false;
                                                Logger.Log("OnNotifyMessage::_reportControl.Navigator.MoveDown::Fatal Error::" + ex.Message + " CallStack:" + ex.StackTrace);
                                                int indx = GetRowIndexByTag(oldTag);
                                                if (indx != -1 && !IsReportEmpty)
                                                {
                                                    _reportControl.Navigator.MoveToRow(indx, false, false);
                                                }
                                            }

                                            // Suppression ends and the editor is reopened when
                                            // none is open.
                                            _stopEventsHandling = false;
                                            _byHook = false;

                                            if (_reportControl.InplaceEditHwnd == 0 && !IsReportEmpty)
                                            {
                                                _reportControl.Navigator.BeginEdit();
                                            }
                                        }
                                    }

                                    // A save may have re-sorted the grid, so focus returns to the
                                    // row whose tag is oldTag, or the first row if none matches,
                                    // and then moves down when a new field was created.
                                    if (_reportChanged)
                                    {
                                        if (!ID.IsAddingFieldsDisabled)
                                        {
                                            row = _reportControl.Rows[0];

                                            foreach (ReportRow r in _reportControl.Rows)
                                            {
                                                string tagTmp = (string)(r.Record.Tag ?? "");

                                                if (tagTmp == oldTag)
                                                {
                                                    row = r;
                                                    break;
                                                }
                                            }

                                            if (!IsReportEmpty)
                                            {
                                                _reportControl.Navigator.MoveToRow(row.Index, false, false);
                                            }
                                        }

                                        if (newField && !IsReportEmpty)
                                        {
                                            _reportControl.Navigator.MoveDown(false, false);
                                        }

                                        _reportChanged = false;
                                    }
                                    else if (newField && !IsReportEmpty)
                                    {
                                        _reportControl.Navigator.MoveDown(false, false);
                                    }

                                    break;
                            }
                        }
                        else
                        {
                            // Without an open editor, Left and Right move between cells.
                            if ((int)m.WParam == cLEFT_ARROW_KEY && !IsReportEmpty)
                            {
                                _reportControl.Navigator.MoveLeft(false, false);
                            }

                            if ((int)m.WParam == cRIGHT_ARROW_KEY && !IsReportEmpty)
                            {
                                _reportControl.Navigator.MoveRight(false, false);
                            }
                        }
                    }
                    else
                    {
                        // Second branch: focus is outside the grid. The key is forwarded only when
                        // focus sits three ID.GetWindow child steps below the selected tab's
                        // property grid or below the table-properties grid.
                        bool getFocus = false;
                        bool goodFocus = false;

                        uint baseHandle = ID.GetFocus();

                        uint baseChildHandle = ID.GetWindow((uint)propertiesHandle, GW_CHILD);

                        uint propertiesGridChildHandle = ID.GetWindow(baseChildHandle, GW_CHILD);

                        uint basePropertiesGridHandle = ID.GetWindow(propertiesGridChildHandle, GW_CHILD);

                        goodFocus = basePropertiesGridHandle == baseHandle;

                        // The table-properties grid is expected as panel, then PropertiesDialog,
                        // then AxPropertyGrid, each holding one control.
                        if ((this.tablePropertiesPanel.Controls.Count == 1) &&
                            (this.tablePropertiesPanel.Controls[0].Controls.Count == 1) &&
                            (this.tablePropertiesPanel.Controls[0].Controls[0] is AxXtremePropertyGrid.AxPropertyGrid))
                        {
                            AxXtremePropertyGrid.AxPropertyGrid prGrid = (AxXtremePropertyGrid.AxPropertyGrid)
                                                                          (this.tablePropertiesPanel.Controls[0].Controls[0]);

                            uint baseHandle2 = ID.GetWindow((uint)prGrid.hWnd, GW_CHILD);
                            uint baseChildHandle2 = ID.GetWindow(baseHandle2, GW_CHILD);
                            uint basePropertiesGridHandle2 = ID.GetWindow(baseChildHandle2, GW_CHILD);

                            getFocus = basePropertiesGridHandle2 == baseHandle;
                        }

                        uint focusHWND = baseHandle;

                        if ((getFocus == true) || (goodFocus == true))
                        {
                            switch ((int)m.WParam)
                            {
                                // Insert, V and Z are not forwarded; C copies, Delete and X cut,
                                // and every other key is resent as a key-down with a repeat count
                                // of one.
                                case cINSERT_KEY:
                                case cV_KEY:
                                case cZ_KEY:
                                    break;

                                case cC_KEY:
                                    ID.SendMessage((int)focusHWND, cWM_COPY, 0, 0);
                                    break;

                                case cDELETE_KEY:
                                case cX_KEY:
                                    ID.SendMessage((int)focusHWND, cWM_CUT, 0, 0);
                                    break;

                                default:
                                    ID.SendMessage((int)focusHWND, API.WM_KEYDOWN, (int)m.WParam, 1);
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                base.OnNotifyMessage(m);
            }
        }

        /// <summary>
        /// Draw item event handler for inline report-control
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_DrawItem(object sender, AxXtremeReportControl._DReportControlEvents_DrawItemEvent e)
        {
            // Only the icon column is custom-drawn, and only in the selected (or else focused)
            // row; other cells use default drawing.
            if (e.column.Index == 0)
            {
                string tag = null;
                if (_reportControl.SelectedRows.Count != 0)
                {
                    tag = (string)_reportControl.SelectedRows[0].Record.Tag;
                }
                else if (_reportControl.FocusedRow != null)
                {
                    tag = (string)_reportControl.FocusedRow.Record.Tag;
                }
                else
                {
                    return;
                }

                // The edit row's empty tag also matches when it is the selected row.
                bool isSelect = ((e.row.Record.Tag).ToString() == tag);

                if (!isSelect)
                {
                    return;
                }

                // Default drawing is turned off for this cell, so it must be painted completely
                // here.
                e.doDefault = false;

                System.Drawing.Graphics g = System.Drawing.Graphics.FromHdc(new IntPtr(e.hDC));

                // The saved highlight color fills the cell, marking the selection that the hidden
                // highlight no longer shows.
                g.Clear(ColorTranslator.FromOle(_highlightColor));

                if (e.item.Icon != cNO_ICON)
                {
                    Icon imageForDraw = null;

                    // Only key and foreign-key icons are redrawn; checkbox ids draw nothing here.
                    switch (e.item.Icon)
                    {
                        case cPRIMARY_KEY_ICON:
                            imageForDraw = DD.GUI.Properties.Resources.key;
                            break;

                        case cFOREIGN_KEY_ICON:
                            imageForDraw = DD.GUI.Properties.Resources.ForeignKey;
                            break;
                    }

                    if (imageForDraw != null)
                    {
                        g.DrawIcon(imageForDraw, e.left + 2, e.top);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the "is primary key" menu item
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void tmnuIsPK_CheckedChanged(object sender, System.EventArgs e)
        {
            // The tag holds the field name set in report_onMouseClick.
            if (tmnuIsPK.Tag != null)
            {
                string key = (string)tmnuIsPK.Tag;

                string value = key;

                if (!string.IsNullOrEmpty(value))
                {
                    // Writes "true" or "false" in lower case, and marks the primary key as
                    // user-defined in every case.
                    _OMWrapper.ChangeProperty("ddprimarykey", COblectModelWrapper.AccessPath(_accessPath, value),
                                              tmnuIsPK.Checked.ToString().ToLower());
                    _OMWrapper.ChangeProperty("dduserdefinedprimarykey", COblectModelWrapper.AccessPath(_accessPath, value),
                                              Boolean.TrueString.ToLower());

                    // Returns focus to the field's row and reopens the editor.
                    if (!IsReportEmpty)
                    {
                        _reportControl.Navigator.MoveToRow(GetRowIndexByTag(key), false, false);
                        _reportControl.Navigator.BeginEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Button down event handler for inline edit control
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_InplaceButtonDown(object sender, AxXtremeReportControl._DReportControlEvents_InplaceButtonDownEvent e)
        {
            // Current row: selected, then focused, then the first row.
            ReportRow row = (_reportControl.SelectedRows.Count != 0) ? _reportControl.SelectedRows[0] :
                                                                       _reportControl.FocusedRow;

            if (row == null)
            {
                row = _reportControl.Rows[0];
            }

            // A drop-down button on the last row raises _stopEventsHandling, which stays on until
            // ValueChanged or RequestEdit clears it outside OnNotifyMessage's own commit.
            if ((row != null) && (row.Index == _reportControl.Rows.Count - 1))
            {
                _stopEventsHandling = true;
            }
        }

        /// <summary>
        /// Edit cancellation event handler
        /// </summary>
        /// <param name="sender">Sender of the call</param>
        /// <param name="e">Event with parameters</param>
        private void _reportControl_EditCanceled(object sender, AxXtremeReportControl._DReportControlEvents_EditCanceledEvent e)
        {
            // After a cancelled edit the next click edits directly.
            _reportControl.EditOnClick = true;
        }

        // ========================== BASE TABLE / FIELDS

        /// <summary>
        /// Called when GUI information about table structure is getting reset
        /// </summary>
        public void LoadTables()
        {
            // Stays null when no row ends up selected, so the tabs then show no field.
            List<string> accessPath = null;

            // prevents editing base (and numerous saves to bas) when loading fields
            _OMWrapper.LockSaves(true);

            // Fields are loaded with wrapper saves locked, then the edit row is added and the grid
            // sorted by the primary-key column before populating.
            FillReportRows();
            AddEditRow();

            // FindColumn lower-cases column names, so the key must be given in lower case; if no
            // column matches, the icon column is used.
            _reportControl.SortOrder.Add(FindColumn("ddprimarykey"));

            PopulateReport();

            // Starts on the name column of the first visible row.
            if (!IsReportEmpty)
            {
                _reportControl.Navigator.MoveToColumn(_name_column_id, false);
                _reportControl.Navigator.MoveFirstVisibleRow();
            }

            // The tabs show the selected field, or nothing when no row is selected.
            if ((_reportControl.SelectedRows.Count > 0) && _reportControl.SelectedRows[0].Record.Tag is string)
            {
                string name = ((string)_reportControl.SelectedRows[0].Record.Tag).ToString();
                accessPath = COblectModelWrapper.AccessPath(_accessPath, name);
            }

            foreach (PropertiesControl pc in _tabs)
            {
                pc.setData(accessPath, pc._categoryName);
                pc.displayData();
            }

            // Saves are unlocked only after the rows and tabs are filled.
            _OMWrapper.LockSaves(false);

            // Replaces the loading text, so an empty table now shows the "no items" text.
            _reportControl.PaintManager.NoItemsText = (string)_OMWrapper.Translations.GetString("REPORT_CONTROL_THERE_ARE_NO_ITEMS_TO_SHOW");

            if (!IsReportEmpty)
            {
                _reportControl.Navigator.BeginEdit();
            }

            // A field requested before loading finished is selected now and then forgotten.
            if (!string.IsNullOrEmpty(_selectedFieldName))
            {
                SelectLine(_selectedFieldName, true, true);
            }

            _selectedFieldName = "";
        }

        /// <summary>
        /// Finds the column with the given name, the first column if there is none
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <returns>Found column</returns>
        private ReportColumn FindColumn(string columnName)
        {
            // The icon column has no Tag and is skipped.
            foreach (ReportColumn column in _reportControl.Columns)
            {
                if (column.Tag != null)
                {
                    ColumnTag tag = (ColumnTag)column.Tag;

                    // Only the column's name is lower-cased, so columnName must already be lower
                    // case.
                    if (tag.name.ToLower() == columnName)
                    {
                        return column;
                    }
                }
            }

            // Unknown names fall back to the icon column, so callers always get a column.
            return _column;
        }

        private int GetDefColumnWidth(string columnName)
        {
            // w is one percent of the width left after the 20-pixel icon column, with integer
            // division. A 1020-pixel grid gives w = 10: name and caption 380, type 150, required
            // 90; other columns get a fixed 48.
            int w = (_reportControl.Width - 20) / 100;
            switch (columnName)
            {
                case "ddcaption":
                case "name":
                    return w * 38;

                case "ddtype":
                    return w * 15;

                case "ddisrequired":
                    return w * 9;

                default:
                    return 48;
            }
        }

        /// <summary>
        /// Fill all records of report control
        /// </summary>
        private void FillReportRows()
        {
            // Icon cells take the caption background color; RedrawReport resets it after style
            // changes.
            uint backColor = _reportControl.PaintManager.CaptionBackColor;

            ReportRecords records = _reportControl.Records;

            // Fill report
            List<string> names = _OMWrapper.GetChildNames(_accessPath);

            // One record per child of the table, tagged with the field name that every later
            // lookup uses.
            foreach (string fieldName in names)
            {
                List<string> path = COblectModelWrapper.AccessPath(_accessPath, fieldName);
                Dictionary<string, FieldEntry> columnDic = _OMWrapper.GetEntryProperties(path);

                // Item 0 is the key-icon cell, not focusable, and items 1..n follow
                // FieldDefProperties in column order.
                ReportRecord currentReportRecord = records.Add();
                currentReportRecord.Tag = fieldName;

                // primary and foreign keys columns
                ReportRecordItem orderItem = currentReportRecord.AddItem("");
                orderItem.Focusable = false;

                FieldEntry pk = columnDic.ContainsKey("ddprimarykey") ? columnDic["ddprimarykey"] : null;
                FieldEntry fk = columnDic.ContainsKey("ddforeignkey") ? columnDic["ddforeignkey"] : null;

                // A true foreign key wins over a primary key. A non-empty value must be a boolean
                // literal, since bool.Parse throws on other text.
                if ((fk != null) && (fk.FieldValue != null) && !fk.FieldValue.Equals(string.Empty) &&
                    bool.Parse(fk.FieldValue.ToString()))
                {
                    orderItem.Icon = cFOREIGN_KEY_ICON;
                    orderItem.SortPriority = cFOREIGN_KEY_COLUMN_SORT_PRIORITY;
                }
                else if ((pk != null) && (pk.FieldValue != null) && !pk.FieldValue.Equals(string.Empty) &&
                         bool.Parse(pk.FieldValue.ToString()))
                {
                    orderItem.Icon = cPRIMARY_KEY_ICON;
                    orderItem.SortPriority = cPRIMARY_KEY_COLUMN_SORT_PRIORITY;
                }
                else
                {
                    orderItem.SortPriority = cNO_ICON_COLUMN_SORT_PRIORITY;
                }

                orderItem.BackColor = backColor;

                // filling columns
                foreach (FieldEntry fieldDef in _OMWrapper.FieldDefProperties)
                {
                    // A property missing from the field falls back to the definition entry itself,
                    // so its FieldValue acts as the default.
                    FieldEntry fieldValue = columnDic.ContainsKey(fieldDef.Key) ? columnDic[fieldDef.Key] : fieldDef;
                    ReportRecordItem item = currentReportRecord.AddItem("");
                    item.SortPriority = cFIELD_COLUMN_SORT_PRIORITY;

                    // Booleans get icon, Checked and a sort priority of 103 or 104; a null value
                    // counts as unchecked.
                    if (fieldValue.FieldType.Equals("Boolean", StringComparison.OrdinalIgnoreCase))
                    {
                        if (fieldValue.FieldValue != null)
                        {
                            item.Checked = bool.Parse(fieldValue.FieldValue.ToString());
                            item.Icon = item.Checked ? cCOLUMN_CHECKED : cCOLUMN_UNCHECKED;
                        }
                        else
                        {
                            item.Icon = cCOLUMN_UNCHECKED;
                            item.Checked = false;
                        }

                        item.SortPriority = item.Icon;
                    }
                    else if (fieldValue.FieldValue != null)
                    {
                        if (fieldValue.FieldName.ToLower() == "name")
                        {
                            item.Value = _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, fieldValue.FieldValue.ToString(), false);
                        }
                        else if (TypesController.IsLoaded(fieldValue.FieldType))
                        {
                            item.Value = fieldValue.FieldValue.ToString();
                        }
                        else
                        {
                            item.Value = ParseValue(fieldValue.FieldValue.ToString());
                        }
                    }
                    else if (_columnTags.ContainsKey(fieldDef.Key))
                    {
                        // With no value at all, the ColumnTag value stored for the column is
                        // parsed, if there is one.
                        item.Value = ParseValue(_columnTags[fieldDef.Key].value);
                    }
                }
            }
        }

        /// <summary>
        /// Bind column information of inline editable report control
        /// </summary>
        /// <param name="column">Column to be bound</param>
        /// <param name="fldEntry">Information about column</param>
        private void SetColumnInfo(ReportColumn column, FieldEntry fldEntry)
        {
            // The ColumnTag holds the field name that handlers use to map a column back to its
            // property.
            ColumnTag info = new ColumnTag();
            info.name = fldEntry.FieldName;
            column.EditOptions.SelectTextOnEdit = true;
            column.EditOptions.EditControlStyle = XTPReportEditStyle.xtpEditStyleReadOnly;
            column.EditOptions.AllowEdit = true;

            // Integer columns align right. Boolean columns center their icon and are not editable,
            // since clicks and Space toggle them.
            if (fldEntry.FieldType.Equals("integer", StringComparison.OrdinalIgnoreCase))
            {
                column.Alignment = XTPColumnAlignment.xtpAlignmentRight;
            }
            else if (fldEntry.FieldType.Equals("boolean", StringComparison.OrdinalIgnoreCase))
            {
                column.Alignment = XTPColumnAlignment.xtpAlignmentIconCenter;
                column.Editable = false;
            }

            // AlignInGrid overrides this only when it exactly names an XTPColumnAlignment member
            // such as "xtpAlignmentRight"; Enum.IsDefined matches names case-sensitively.
            if (!string.IsNullOrEmpty(fldEntry.AlignInGrid) &&
                Enum.IsDefined(typeof(XTPColumnAlignment), fldEntry.AlignInGrid))
            {
                column.Alignment = (XTPColumnAlignment)Enum.Parse(
                    typeof(XTPColumnAlignment), fldEntry.AlignInGrid);
            }

            column.Tag = info;

            // Only the first column per lower-case name is stored.
            if (!_columnTags.ContainsKey(fldEntry.FieldName.ToLower()))
            {
                _columnTags.Add(fldEntry.FieldName.ToLower(), info);
            }
        }

        /// <summary>
        /// Fill tab pane category defined by structure of "property set"-object
        /// </summary>
        private void FillTabControl()
        {
            // accessPath is a copy of the table path handed to the table-properties dialog.
            int itemId = 0;
            List<string> accessPath = new List<string>(AccessPath);

            TypeItem list = TypesController.GetCCSType("GroupList");

            // One tab per value in the GroupList type; each holds a PropertiesControl that starts
            // with no field.
            foreach (KeyValuePair<string, TypeValueItem> item in list.ListOfValues)
            {
                PropertiesControl properties = new PropertiesControl();

                properties.Parent = _tabControl;
                properties.init(_OMWrapper, _parentForm._transl, AccessPath, this);

                // The caption key is the group key in upper case plus "_PROPERTIES_TAB_CAPTION",
                // so "misc" looks up "MISC_PROPERTIES_TAB_CAPTION"; the tab shows the control
                // through its window handle.
                XtremeSuiteControls.TabControlItem tabControlitem = _tabControl.InsertItem(itemId, _parentForm._transl.GetString(
                    item.Key.ToUpper() + "_PROPERTIES_TAB_CAPTION").ToString(), properties.Handle.ToInt32(), 0);
                // The tab item's Tag holds the control, which the tab handlers and ResizeControls
                // cast back.
                properties.setData(null, item.Key);
                properties.displayData();
                tabControlitem.Tag = properties;

                _tabs.Add(properties);

                itemId++;
            }

            // The table-properties dialog fills the panel at the top of the control.
            _tablePropsControl = new PropertiesDialog(_OMWrapper, accessPath, _parentForm._transl);

            _tablePropsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _tablePropsControl.HelpVisible = false;
            _tablePropsControl.Parent = tablePropertiesPanel;
            tablePropertiesPanel.Controls.Add(_tablePropsControl);

            // The first tab starts selected.
            _tabControl.SelectedItem = 0;
        }

        /// <summary>
        /// Adds new row to the report that can be edited by clicking "Clicking to add new field" (if not disabled
        /// (e.g. "RO" or query)...)
        /// </summary>
        private void AddEditRow()
        {
            // Queries and read-only tables get no edit row.
            if (ID.IsAddingFieldsDisabled || IsQuery)
            {
                return; // Readony, query or fields are read-only
            }

            ReportRecord record = AddDefaultRecord();
            record.Visible = !(IsQuery || ID.IsAddingFieldsDisabled);
            if (!ID.IsAddingFieldsDisabled)
            {
                // Populates so the new row appears at once.
                PopulateReport();
            }
        }

        /// <summary>
        /// Fills the grid with the default "last empty line that can be edited to add a new field (using internal
        /// editor)" (if not disable - RO or query)...)
        /// </summary>
        /// <returns>Added record</returns>
        private ReportRecord AddDefaultRecord()
        {
            ReportRecords records = _reportControl.Records;
            ReportRecord record = records.Add();

            // record tag is an empty string so as row can be recognized as one that creates a new field
            record.Tag = "";

            // adding icon column that is not used
            ReportRecordItem item = record.AddItem("");
            // The icon cell is styled like the field rows' key cells.
            item.BackColor = _reportControl.PaintManager.CaptionBackColor;
            item.SortPriority = GetSortPriorityForEditRow();
            item.Focusable = false;

            foreach (FieldEntry rec in _OMWrapper.FieldDefProperties)
            {
                item = record.AddItem("");

                // Boolean cells start unchecked and are toggled, not typed into.
                if (rec.FieldType.Equals("boolean", StringComparison.OrdinalIgnoreCase))
                {
                    item.Icon = cCOLUMN_UNCHECKED;
                    item.Editable = false;
                    item.Alignment = XTPColumnAlignment.xtpAlignmentIconCenter;
                }

                // Each cell gets the edit-row priority for the current sort direction.
                item.SortPriority = GetSortPriorityForEditRow();
            }

            return record;
        }

        /// <summary>
        /// Add new field
        /// </summary>
        private void AddNewField()
        {
            // The last record is the edit row being turned into a field.
            AddNewField(_reportControl.Records.Count - 1, null);
        }

        /// <summary>
        /// Add new field
        /// </summary>
        /// <param name="fieldName">New field name</param>
        private void AddNewField(string fieldName)
        {
            AddNewField(_reportControl.Records.Count - 1, fieldName);
        }

        /// <summary>
        /// Add new field
        /// </summary>
        /// <param name="rowID">New field row</param>
        /// <param name="fieldName">New field name</param>
        private void AddNewField(int rowID, string fieldName)
        {
            // Without a name, the wrapper supplies one that is not yet taken in the table.
            if ((fieldName == null) || (fieldName.Equals("")))
            {
                List<string> accessPath = new List<string>(AccessPath);
                fieldName = _OMWrapper.GetExclusiveName(accessPath);
            }

            // With adding enabled the existing edit row is reused; otherwise a new default record
            // is appended.
            ReportRecord record = !ID.IsAddingFieldsDisabled ? _reportControl.Records[rowID] : AddDefaultRecord();
            record.Visible = true;
            record.Tag = fieldName;
            // The row now sorts as an ordinary field without a key icon.
            record[0].SortPriority = cNO_ICON_COLUMN_SORT_PRIORITY;

            int j = 1;
            TableField fieldInfo = new TableField();

            // j walks columns 1..n alongside the definitions, reading each column's default from
            // its ColumnTag value; an empty default becomes null.
            foreach (FieldEntry fieldDef in _OMWrapper.FieldDefProperties)
            {
                string caption = ((ColumnTag)_reportControl.Columns[j].Tag).value;
                caption = caption.Equals(string.Empty) ? null : caption;
                FieldEntry fldInfo = new FieldEntry();

                ReportRecordItem item = record[j];
                fldInfo.FieldName = fieldDef.FieldName;
                fldInfo.FieldType = fieldDef.FieldType;
                fldInfo.ShowInGrid = fieldDef.ShowInGrid;
                fldInfo.FromListOnly = fieldDef.FromListOnly;

                item.SortPriority = cFIELD_COLUMN_SORT_PRIORITY;

                // Only blank cells get defaults, so values typed into the edit row are kept; a
                // boolean stays checked if it already was, else takes the parsed default.
                if (string.IsNullOrEmpty(item.Value as string))
                {
                    if (fldInfo.FieldType.Equals("boolean", StringComparison.OrdinalIgnoreCase))
                    {
                        item.Checked = item.Checked || bool.Parse(caption ?? "false");
                        item.SortPriority = item.Checked ? cCOLUMN_CHECKED : cCOLUMN_UNCHECKED;
                    }
                    else
                    {
                        item.Value = ParseValue(caption);
                    }
                }

                // The FieldEntry records what the cell now holds: Checked for booleans, Value
                // otherwise.
                if (fldInfo.FieldType.Equals("boolean", StringComparison.OrdinalIgnoreCase))
                {
                    fldInfo.FieldValue = item.Checked;
                }
                else
                {
                    fldInfo.FieldValue = item.Value;
                }

                fldInfo.Group = fieldDef.Group;
                // Adding throws if two definitions share a key, so keys must be unique.
                fieldInfo._fieldProperties.Add(fieldDef.Key, fldInfo);

                j++;
            }

            // A "name" definition is required. Without a typed name the generated one is used and
            // shown in normalised form.
            if (fieldInfo._fieldProperties["name"].FieldValue == null)
            {
                fieldInfo._fieldProperties["name"].FieldValue = fieldName;
                record[_name_column_id].Value = _OMWrapper.NormaliseName(fieldName, true);
            }
            // A typed name is the one the entry gets, so the record's tag follows it.
            record.Tag = fieldInfo._fieldProperties["name"].FieldValue.ToString();

            // Update the property window with the selected row
            ReportRow addedRow = _reportControl.SelectedRows.Count == 0 ? _reportControl.FocusedRow :
                                                                        _reportControl.SelectedRows[0];

            // The tabs switch to the selected or focused row's field.
            if (addedRow != null)
            {
                string recordTag = addedRow.Record.Tag as string;
                List<string> accessPath = COblectModelWrapper.AccessPath(_accessPath, recordTag);

                foreach (PropertiesControl pc in _tabs)
                {
                    pc.setData(accessPath, pc._categoryName);
                    pc.displayData();
                }
            }

            string caption1 = "";

            if (fieldInfo._fieldProperties.ContainsKey("ddcaption") && (fieldInfo._fieldProperties["ddcaption"].FieldValue != null))
            {
                caption1 = fieldInfo._fieldProperties["ddcaption"].FieldValue.ToString();
            }

            List<string> tabelAccessPath = new List<string>(AccessPath);

            // The entry is created in the wrapper first; the caption can only be set on an
            // existing entry.
            _OMWrapper.AddNewEntry(tabelAccessPath, fieldInfo._fieldProperties["name"].FieldValue.ToString());

            if (!string.IsNullOrEmpty(caption1))
            {
                _OMWrapper.ChangeProperty("ddcaption", COblectModelWrapper.AccessPath(tabelAccessPath, fieldInfo._fieldProperties["name"].FieldValue.ToString()), caption1);
            }

            // Populates so the new field takes its sorted place.
            PopulateReport();
        }

        /// <summary>
        /// Applies the changes of the table properties
        /// </summary>
        public void ApplyChange()
        {
            // Applies pending table-property changes when the dialog exists.
            if (_tablePropsControl != null)
            {
                _tablePropsControl.ApplyChange();
            }
        }

        /// <summary>
        /// Begins load configuration of frmDocument - ignore reordering of columns during this time
        /// </summary>
        private void BeginLoadFrmDocumentConfig()
        {
            // Lets _reportControl_ColumnOrderChanged ignore changes while settings are applied.
            loadingFrmDocumentConfiguration = true;
        }

        /// <summary>
        /// Sorts report control records according to the current sort-order
        /// </summary>
        private void PopulateReport()
        {
            // During a connection refresh the populate is deferred to
            // _OMWrapper_ConnectionRefreshEnd.
            if (_refreshingConnection)
            {
                _populateAfterRefresh = true;
                return;
            }

            _reportControl.Populate();
        }

        /// <summary>
        /// Select report field input line of given fields from structure of known objects
        /// </summary>
        /// <param name="fieldName">Name of field</param>
        /// <param name="forse">Try to change focus</param>
        /// <param name="byKey">Begin editing after selecting</param>
        public void SelectLine(string fieldName, bool forse, bool byKey)
        {
            Logger.Log("selectLine::begin");

            // forse moves focus to the grid first; byKey with forse also opens the editor.
            if (forse)
            {
                _reportControl.Focus();
            }

            int currentRow = -1;

            if (_reportControl.SelectedRows.Count != 0)
            {
                currentRow = _reportControl.SelectedRows[0].Index;
            }

            // Records are compared by tag with the normalised form of the name.
            string name = _OMWrapper.NormaliseName(fieldName, false);

            foreach (ReportRecord record in _reportControl.Records)
            {
                string recordName = (string)record.Tag;

                if (recordName == name)
                {
                    // A record that has no row, e.g. before the next populate, gives -1 and ends
                    // the search.
                    int i = GetRowIndexByTag(recordName);

                    if (i == -1)
                    {
                        Logger.Log("selectLine::end2 - row not found");
                        return;
                    }

                    // Selection is changed only when the row differs from the current selection.
                    if (currentRow != i)
                    {
                        // Events are suppressed so this programmatic selection does not run
                        // SelectionChanged and notify the wrapper again.
                        _stopEventsHandling = true;
                        _reportControl.SelectedRows.Add(_reportControl.Rows[i]);
                        _reportControl.FocusedRow = _reportControl.Rows[i];
                        _stopEventsHandling = false;

                        if (forse)
                        {
                            if (byKey && !IsReportEmpty)
                            {
                                _reportControl.Navigator.BeginEdit();
                            }
                        }
                    }
                    else if (forse && !IsReportEmpty)
                    {
                        _reportControl.Navigator.BeginEdit();
                    }

                    Logger.Log("selectLine::end1::" + recordName);
                    return;
                }
            }

            Logger.Log("selectLine::end");
        }
        private int GetRowIndexByTag(string tag)
        {
            // First row whose tag equals the given one, or -1.
            foreach (ReportRow row in _reportControl.Rows)
            {
                if ((string)row.Record.Tag == tag)
                {
                    return row.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Delete definifed field
        /// </summary>
        /// <param name="fieldName">Name of field</param>
        public void DeleteField(string fieldName)
        {
            int i = 0;
            string name = _OMWrapper.NormaliseName(fieldName, false);

            // Matches the name cell against the normalised name, not the tag, and removes only the
            // first match; each record's name cell must hold a value, or Equals is called on null.
            foreach (ReportRecord record in _reportControl.Records)
            {
                // i counts records, so RemoveAt gets the record index.
                if (((ReportRecordItem)record[_name_column_id]).Value.Equals(name))
                {
                    _reportControl.Records.RemoveAt(i);
                    PopulateReport();
                    break;
                }

                i++;
            }
        }

        /// <summary>
        /// Finishes load configuration of frmDocument
        /// </summary>
        private void EndLoadFrmDocumentConfig()
        {
            // Column changes are saved again from here on.
            loadingFrmDocumentConfiguration = false;
        }

        /// <summary>
        /// Called when a field was renamed.
        /// </summary>
        /// <param name="oldFieldName">Old field name</param>
        /// <param name="newFieldName">New field name</param>
        public void RenameField(string oldFieldName, string newFieldName)
        {
            // The record's tag names the field for later edits, deletes and selection.
            foreach (ReportRecord record in _reportControl.Records)
            {
                // Only the tag changes here; the visible name cell is updated separately, e.g. by
                // OMW_OnAttributeChanged for "name".
                if (oldFieldName.Equals(record.Tag))
                {
                    record.Tag = newFieldName;
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the record and restores the selected row if the order changed
        /// </summary>
        private void UpdateRecord(ReportRecord rec)
        {
            // During a connection refresh nothing is updated and a full populate is scheduled
            // instead.
            if (_refreshingConnection)
            {
                _populateAfterRefresh = true;
                return;
            }

            // The current row is selected, then focused, then the first row; without rows there is
            // nothing to update.
            ReportRow currentRow = null;

            // Storing current tag
            if (_reportControl.SelectedRows.Count != 0)
            {
                currentRow = _reportControl.SelectedRows[0];
            }
            else if (_reportControl.FocusedRow != null)
            {
                currentRow = _reportControl.FocusedRow;
            }
            else if (_reportControl.Rows.Count > 0)
            {
                currentRow = _reportControl.Rows[0];
            }

            if (currentRow == null)
            {
                return;
            }

            // The current row's tag is remembered, because the update can re-sort the grid.
            string storedTag = currentRow.Record.Tag as string;

            // update record
            _reportControl.UpdateRecord(rec, false);

            // restoring row if sorting changed order

            if (_reportControl.SelectedRows.Count != 0)
            {
                currentRow = _reportControl.SelectedRows[0];
            }
            else if (_reportControl.FocusedRow != null)
            {
                currentRow = _reportControl.FocusedRow;
            }
            else if (_reportControl.Rows.Count > 0)
            {
                currentRow = _reportControl.Rows[0];
            }

            if (currentRow != null)
            {
                string tag = currentRow.Record.Tag as string;

                // If a different row is current after the update, selection returns to the
                // remembered tag. A field at row 2 that re-sorts to row 5 is reselected at row 5.
                if (storedTag != tag)
                {
                    int index = GetRowIndexByTag(storedTag);

                    if (index != -1)
                    {
                        _reportControl.SelectedRows.DeleteAll();
                        _reportControl.SelectedRows.Add(_reportControl.Rows[index]);
                        _reportControl.Redraw();
                    }
                }
            }
        }

        /// <summary>
        /// Wrapper method for on-entry added event
        /// </summary>
        /// <param name="parentAccessPath">Parent access path of added entry</param>
        /// <param name="newEntryName">New entry name</param>
        /// <param name="baseName">Base name</param>
        private void OMW_AddEntry(List<string> parentAccessPath, string newEntryName, string baseName)
        {
            // Only additions in this base, directly under this table, are handled.
            if (!_OMWrapper.BaseIsCurrent(baseName))
            {
                return;
            }

            // The parent must be a three-part table path.
            if (parentAccessPath.Count != 3)
            {
                return;
            }

            // check on access path which is sent when a field is added
            if (!ID.CompareTablePaths(_accessPath, parentAccessPath, true))
            {
                return;
            }

            // Table names are compared case-insensitively here.
            if (!_accessPath[2].Equals(parentAccessPath[2], StringComparison.OrdinalIgnoreCase)) //	compare field and base table names
            {
                return;
            }

            // The new field takes the edit row, a fresh edit row follows, and the current row is
            // refreshed from the model.
            AddNewField(newEntryName);
            AddEditRow();
            UpdateReport();
        }

        /// <summary>
        /// Update all columns and field icons
        /// </summary>
        public void UpdateReport()
        {
            // Current row: selected, then focused, then the first row; without rows nothing
            // happens.
            ReportRow row = null;

            // Storing current tag
            if (_reportControl.SelectedRows.Count != 0)
            {
                row = _reportControl.SelectedRows[0];
            }
            else if (_reportControl.FocusedRow != null)
            {
                row = _reportControl.FocusedRow;
            }
            else if (_reportControl.Rows.Count > 0)
            {
                row = _reportControl.Rows[0];
            }

            if (row == null)
            {
                return;
            }

            string tag = row.Record.Tag as string;
            int index = row.Record.Index;

            // The row's properties are read from the wrapper using its tag.
            Dictionary<string, FieldEntry> fieldsToChange = _OMWrapper.GetEntryProperties(COblectModelWrapper.AccessPath(_accessPath, tag));

            foreach (KeyValuePair<string, FieldEntry> item in fieldsToChange)
            {
                FieldEntry field = item.Value;

                // Only the primary-key property sets the icon cell here; a foreign key is not
                // considered.
                if (field.FieldName.Equals("ddprimarykey", StringComparison.OrdinalIgnoreCase))
                {
                    _reportControl.Records[index][0].Icon = (field.FieldValue != null) && Boolean.Parse(field.FieldValue.ToString()) ? cPRIMARY_KEY_ICON : cNO_ICON;
                    _reportControl.Records[index][0].SortPriority = _reportControl.Records[index][0].Icon == cPRIMARY_KEY_ICON ? cPRIMARY_KEY_COLUMN_SORT_PRIORITY : cNO_ICON_COLUMN_SORT_PRIORITY;
                }

                // Starts at 1 to skip the icon column and stops at the first column whose
                // ColumnTag name matches the property.
                for (int j = 1; j < _reportControl.Columns.Count; j++)
                {
                    string tag1 = ((ColumnTag)_reportControl.Columns[j].Tag).name;

                    if (tag1.Equals(field.FieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        ReportRecordItem currentItem = _reportControl.Records[index][j];

                        if (field.FieldType.Equals("boolean", StringComparison.OrdinalIgnoreCase))
                        {
                            currentItem.Checked = (field.FieldValue != null) ? bool.Parse(field.FieldValue.ToString()) : false;
                            currentItem.Icon = currentItem.Checked ? cCOLUMN_CHECKED : cCOLUMN_UNCHECKED;
                            currentItem.SortPriority = currentItem.Icon;
                        }
                        else
                        {
                            // A value the cell refuses is skipped and the update goes on.
                            try
                            {
                                currentItem.Value = field.FieldValue ?? "";
                            }
                            catch (Exception)
                            {
                            }
                        }

                        break;
                    }
                }

                // Refresh record
                _reportControl.UpdateRecord(_reportControl.Records[index], true);
            }
        }

        /// <summary>
        /// Attach/dettach document to settings
        /// </summary>
        /// <param name="value">Value of settings to use</param>
        private void UseSettings(DD.GUI.Settings.FrmDocumentSettings value)
        {
            // Detaches from the old settings before attaching to the new ones, so a document is
            // registered with one settings object at a time.
            if (settings != null)
            {
                settings.RemoveFrmDocument(this);
            }

            if (value != null)
            {
                value.AddFrmDocument(this);
            }
        }

        /// <summary>
        /// Event handler: Executes if the styles changed. The grid is redrawn.
        /// </summary>
        /// <param name="stylePath">Path of new style</param>
        /// <param name="styleIni">Path of new ini-style</param>
        void _OMWrapper_RedrawForms(string stylePath, string styleIni)
        {
            // Redraws now when active; otherwise frmDocument_Activated does it later.
            _needRedraw = true;

            if (_isActive)
            {
                RedrawReport();
            }

            // The tab control reloads the new theme's resources.
            _tabControlSettings.ResourceFile = stylePath;
            _tabControlSettings.ResourceImages.LoadFromFile(stylePath, styleIni);
            // The highlight color is read again from the report settings' color manager, and the
            // highlight is hidden again by copying the normal colors.
            _highlightColor = (int)_reportSettings.ColorManager.get_Color(XTPColorManagerColor.xtpColorHighlight);
            _reportControl.PaintManager.HighlightForeColor = _reportControl.PaintManager.ForeColor;
            _reportControl.PaintManager.HighlightBackColor = _reportControl.PaintManager.BackColor;
        }

        /// <summary>
        /// Redraws the report.
        /// </summary>
        private void RedrawReport()
        {
            // Metrics are refreshed first, so CaptionBackColor reflects the new style.
            _needRedraw = false;
            _reportControl.PaintManager.RefreshMetrics();

            foreach (ReportRecord record in _reportControl.Records)
            {
                // Icon cells take the new caption color; only visible records are refreshed.
                record[0].BackColor = _reportControl.PaintManager.CaptionBackColor;

                if (record.Visible == true)
                {
                    _reportControl.UpdateRecord(record, true);
                }
            }
        }

        /// <summary>
        /// Get the sort priority for an edit row
        /// </summary>
        /// <returns>Edit sort priority value</returns>
        private int GetSortPriorityForEditRow()
        {
            // No sort order counts as ascending, giving 200; a descending first sort column gives
            // -2.
            if ((_reportControl.SortOrder != null) && (_reportControl.SortOrder.Count != 0))
            {
                if (_reportControl.SortOrder[0].SortAscending)
                {
                    return cEDIT_ROW_SORT_PRIORITY_ON_ASC_SORT;
                }

                return cEDIT_ROW_SORT_PRIORITY_ON_DESC_SORT;
            }

            return cEDIT_ROW_SORT_PRIORITY_ON_ASC_SORT;
        }

        /// <summary>
        /// Moves selected tab to next or previous tab.
        /// </summary>
        /// <param name="direction">Direction of moving selection (-1, 1)</param>
        public void SelecteNextTab(int direction)
        {
            // Selection wraps around. With three tabs, +1 from tab 2 gives 0 and -1 from tab 0
            // gives 2.
            int i = _tabControl.SelectedItem;
            i += direction;

            if (i < 0)
            {
                i = _tabControl.ItemCount - 1;
            }
            else if (i >= _tabControl.ItemCount)
            {
                i = 0;
            }

            _tabControl.SelectedItem = i;
        }

        private void label1_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Resizes objects in document
        /// </summary>
        void ResizeControls()
        {
            // Skipped until FillTabControl has run and the grid exists.
            if (_tablePropsControl == null)
            {
                return;
            }

            if (_reportControl == null)
            {
                return;
            }

            // The grid's child window is sized to the grid's client area.
            uint hGrid = ID.GetWindow((uint)_reportControl.Handle.ToInt32(), GW_CHILD);

            if (hGrid != 0)
            {
                // It is sized one pixel narrower first and then to full width, so the second call
                // always changes its size.
                ID.MoveWindow(hGrid, 0, 0, _reportControl.ClientSize.Width - 1, _reportControl.ClientSize.Height, true);
                ID.MoveWindow(hGrid, 0, 0, _reportControl.ClientSize.Width, _reportControl.ClientSize.Height, true);
            }

            // The selected tab's property grid is sized to the tab control's client area.
            PropertiesControl properties = _tabControl.Selected.Tag as PropertiesControl;

            if (properties != null)
            {
                ID.MoveWindow((uint)properties.PropertyGridHWND, 0, 0, _tabControl.ClientSize.Width, _tabControl.ClientSize.Height, true);
            }
        }

        private void frmDocument_Resize(object sender, EventArgs e)
        {
            ResizeControls();
        }

        protected void MovePropertyGrid(uint hGrid, System.Drawing.Size sz)
        {
            // Resizes the first and second child levels below the given window, stopping where no
            // child exists.
            uint hChild = ID.GetWindow(hGrid, GW_CHILD);

            if (hChild == 0)
            {
                return;
            }

            ID.MoveWindow(hChild, 0, 0, sz.Width, sz.Height, true);

            uint hChild2 = ID.GetWindow(hChild, GW_CHILD);

            if (hChild2 == 0)
            {
                return;
            }

            ID.MoveWindow(hChild2, 0, 0, sz.Width, sz.Height, true);
        }

        private void _reportControl_ColumnClick(object sender, AxXtremeReportControl._DReportControlEvents_ColumnClickEvent e)
        {
            // Any column-header click opens the column-visibility menu at the last mouse-down
            // point.
            columnProperties.Show(this, _currentMousePosition);
        }

        void menuItem_CheckStateChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu == null)
            {
                return;
            }

            // The menu item's name is the property key; a key with no column falls back to the
            // icon column.
            ReportColumn rptcol = FindColumn(menu.Name);

            rptcol.Visible = menu.Checked;
        }

        void _reportControl_ColumnOrderChanged(object sender, EventArgs e)
        {
            // Changes made while LoadSettings applies the configuration are not saved.
            if (loadingFrmDocumentConfiguration)
            {
                return;
            }
            SaveReportControlConfig();
        }

        private void SaveReportControlConfig()
        {
            // Write document-visibility and width of columns into settings
            if (settings != null)
            {
                // Width and visibility are stored per column under the column index as text.
                foreach (ReportColumn c in _reportControl.Columns)
                {
                    settings.SetVisible(c.Index.ToString(), c.Visible);
                    settings.SetWidth(c.Index.ToString(), c.Width);
                }

                // The settings object is told which document changed it.
                settings.OnConfigChanged(this);
            }
        }

        private void LoadSettings()
        {
            // Prevent saving
            BeginLoadFrmDocumentConfig();
            // The stored distance is the right panel's width; it is turned back into a splitter
            // position, e.g. width 495 minus stored 155 gives 340. Zero or negative results are
            // not applied.
            if (Settings != null)
            {
                int splDist = splitContainer1.Width - Settings.SplitterDistance;
                if (splDist > 0) { splitContainer1.SplitterDistance = splDist; }

                // Set document-visibility and width of columns from settings
                foreach (ReportColumn c in _reportControl.Columns)
                {
                    // Widths and visibility apply only to indexes that have stored values.
                    if (settings.ContainsWidth(c.Index.ToString()))
                    {
                        c.Width = settings.GetWidth(c.Index.ToString());
                    }

                    if (settings.ContainsVisible(c.Index.ToString()))
                    {
                        bool visible = settings.GetVisible(c.Index.ToString());
                        c.Visible = visible;
                        //get item from context menu
                        foreach (ToolStripItem item in columnProperties.Items)
                        {
                            // columnKeys maps the menu item's key to its column index, so the
                            // check mark follows the stored visibility.
                            if (columnKeys.ContainsKey(item.Name))
                            {
                                int key = columnKeys[item.Name];
                                if (key == c.Index && item is ToolStripMenuItem)
                                {
                                    ToolStripMenuItem tsmi = (ToolStripMenuItem)item;
                                    tsmi.Checked = visible;
                                }
                            }
                        }
                    }
                }
            }
            // Reallow saving
            EndLoadFrmDocumentConfig();

        }

        /// <summary>
        /// Reloads document settings - used when confguration changed this document is not chief
        /// </summary>
        public void UpdateSettings()
        {
            // Re-applies the shared settings, with saving suppressed while they load.
            LoadSettings();
        }

        /// <summary>
        /// Update the ReportControl-records according to the current state of report
        /// </summary>
        private void UpdateReportControl()
        {
            // Syncs the records with the wrapper's current field names: first removes records
            // whose tag is not a current name, then updates or creates one record per name.
            uint backColor = _reportControl.PaintManager.CaptionBackColor;

            ReportRecords records = _reportControl.Records;
            int cnt = records.Count;

            List<string> names = _OMWrapper.GetChildNames(_accessPath);

            // Removing a record shifts the rest down, so i and cnt are stepped back. The edit
            // row's empty tag matches no name and is removed here as well.
            for (int i = 0; i < cnt; i++) // deleting unnecessary ones
            {
                ReportRecord rec = _reportControl.Records[i];

                bool recordNotFound = false;

                foreach (string fieldName in names)
                {
                    // recordNotFound is true when the tag matches a name, so a false value marks
                    // the record for removal.
                    recordNotFound = object.Equals(fieldName, rec.Tag);
                    if (recordNotFound) { break; }
                }

                if (!recordNotFound)
                {
                    _reportControl.Records.RemoveAt(i);
                    cnt -= 1;
                    i -= 1;
                }
            }

            foreach (string fieldName in names) // and updating & creating the rest...
            {
                ReportRecord currentReportRecord = null;

                // If we find the record - we update it
                for (int i = 0; i < cnt; i++)
                {
                    // Only the first cnt records, the survivors, are searched; records added in
                    // this loop come after them.
                    if (object.Equals(fieldName, records[i].Tag))
                    {
                        currentReportRecord = records[i];
                        break;
                    }
                }

                // not exist - creating new one...
                if (currentReportRecord == null)
                {
                    currentReportRecord = records.Add();
                    currentReportRecord.Tag = fieldName;
                }

                List<string> path = COblectModelWrapper.AccessPath(_accessPath, fieldName);
                Dictionary<string, FieldEntry> columnDic = _OMWrapper.GetEntryProperties(path);

                int j = 0;
                ReportRecordItem item;

                // Existing items are reused and missing ones are added, so records from either
                // pass end with the same item layout.
                if (currentReportRecord.ItemCount > j)
                {
                    item = currentReportRecord[j];
                }
                else
                {
                    item = currentReportRecord.AddItem("");
                    item.Focusable = false;
                }

                FieldEntry pk = columnDic.ContainsKey("ddprimarykey") ? columnDic["ddprimarykey"] : null;
                FieldEntry fk = columnDic.ContainsKey("ddforeignkey") ? columnDic["ddforeignkey"] : null;

                item.BackColor = backColor;

                // A true foreign key wins over a primary key, as in FillReportRows; non-empty
                // values must be boolean literals for bool.Parse.
                if ((fk != null) && (fk.FieldValue != null) && !fk.FieldValue.Equals(string.Empty) &&
                     bool.Parse(fk.FieldValue.ToString()))
                {
                    item.Icon = cFOREIGN_KEY_ICON;
                    item.SortPriority = cFOREIGN_KEY_COLUMN_SORT_PRIORITY;
                }
                else if ((pk != null) && (pk.FieldValue != null) && !pk.FieldValue.Equals(string.Empty) &&
                    bool.Parse(pk.FieldValue.ToString()))
                {
                    item.Icon = cPRIMARY_KEY_ICON;
                    item.SortPriority = cPRIMARY_KEY_COLUMN_SORT_PRIORITY;
                }
                else
                {
                    item.SortPriority = cNO_ICON_COLUMN_SORT_PRIORITY;
                }

                // Item 0 is the icon cell; property items follow in FieldDefProperties order.
                foreach (FieldEntry rec1 in _OMWrapper.FieldDefProperties)
                {
                    FieldEntry fieldValue = columnDic.ContainsKey(rec1.Key) ? columnDic[rec1.Key] : rec1;

                    // j is incremented before use, so the first definition fills item 1.
                    j++;

                    if (currentReportRecord.ItemCount > j)
                    {
                        item = currentReportRecord[j];
                    }
                    else
                    {
                        item = currentReportRecord.AddItem("");
                        item.SortPriority = cFIELD_COLUMN_SORT_PRIORITY;
                    }

                    if (fieldValue.FieldType.Equals("Boolean", StringComparison.OrdinalIgnoreCase))
                    {
                        if (fieldValue.FieldValue != null)
                        {
                            item.Checked = bool.Parse(fieldValue.FieldValue.ToString());
                            item.Icon = item.Checked ? cCOLUMN_CHECKED : cCOLUMN_UNCHECKED;
                        }
                        else
                        {
                            item.Icon = cCOLUMN_UNCHECKED;
                            item.Checked = false;
                        }

                        item.SortPriority = item.Icon;
                    }
                    else if (fieldValue.FieldValue != null)
                    {
                        if (fieldValue.FieldName.ToLower() == "name")
                        {
                            item.Value = _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, fieldValue.FieldValue.ToString(), false);
                        }
                        else if (TypesController.IsLoaded(fieldValue.FieldType))
                        {
                            item.Value = fieldValue.FieldValue.ToString();
                        }
                        else
                        {
                            item.Value = ParseValue(fieldValue.FieldValue.ToString());
                        }
                    }
                    else if (_columnTags.ContainsKey(rec1.Key))
                    {
                        item.Value = ParseValue(_columnTags[rec1.Key].value);
                    }
                }
            }

            // The edit row, removed above with the other unknown tags, is appended again as the
            // last record.
            AddEditRow();

            // Makes _OMWrapper_ConnectionRefreshEnd populate the grid.
            _populateAfterRefresh = true;
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The right panel's width is stored, the value LoadSettings turns back into a splitter
            // position.
            if (sender is SplitContainer && Settings != null)
            {
                Settings.SplitterDistance = ((SplitContainer)sender).Panel2.Width;
            }
        }
    }
}
