/*
 * A borderless form that shows one table or query, named by its access path, in the top pane of a
 * split container. That pane holds either a document editor (frmDocument) or a visual query
 * builder (VQBContainerForm). For queries, a bottom tab strip lists the query builder's tabs
 * followed by one data-dictionary tab, and selecting a tab switches panes. Opening the builder
 * disposes the document pane, while opening the document only hides the builder. Events from the
 * object-model wrapper rename the form, redraw the tabs, push pending query changes and save.
 * Dispose unsubscribes from these events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DD.GUI.CcsOM.Visitors;

namespace DD.GUI {
    #region DDViewForm
    [ComVisible (false)]
    public class DDViewForm : Form {
        #region Fields
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;

        private AxXtremeSuiteControls.AxTabControl axTabControl1;

        /// <summary>
        /// Set by Activated and cleared by Deactivate; it decides whether a tab change updates
        /// MainWindow.EditHandle.
        /// </summary>
        private bool IsActive = false;

        private VQBContainerForm _vqb;
        private DD.GUI.Dialogs.frmDocument _frm;

        private string _tableName = "";

        /// <summary>
        /// A copy of the constructor's path, cut to at most three parts; index 2 is the table name.
        /// </summary>
        private List<string> _accessPath;
        private object _cProject;
        private string _connectionName;
        private COblectModelWrapper OMWrapper;
        private readonly MainWindow _parentForm;

        private XtremeSuiteControls.SuiteControlsGlobalSettings _tabControlSettings =
                                        new XtremeSuiteControls.SuiteControlsGlobalSettingsClass();

        public bool IsQuery = false;
        /// <summary>
        /// The last tab that was accepted; the selection goes back to it when the builder refuses a
        /// mode.
        /// </summary>
        private int _selectedIndex;
        /// <summary>
        /// The handle saved by ActivateControl and returned by GetFocusedHWND.
        /// </summary>
        private int _activeControlHWND;

        /// <summary>
        /// The index of the data-dictionary tab, which always follows the builder's tabs; it stays
        /// -1 until the tabs are built, and tab changes are ignored while it is -1.
        /// </summary>
        private int DD_Tab_Index = -1;
        #endregion

      
        #region IDisposable implementation
        /// <summary>
        /// FieldNameChanged is subscribed for every form, but the other three events only for
        /// queries. For other forms the tab control has already been set to null, so the null check
        /// matches what was subscribed.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            OMWrapper.FieldNameChanged -= OMWrapper_FieldNameChanged;
            if (axTabControl1 != null) {
                OMWrapper.RedrawForms -= OMWrapper_RedrawForms;
                OMWrapper.GetQueryChanges -= OMWrapper_GetQueryChanges;
                OMWrapper.SaveClick -= OMWrapper_SaveClick;
            }
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }

            if(Frm != null) {
                Frm.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion

        #region VS Component initialization
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                                new System.ComponentModel.ComponentResourceManager(typeof(DDViewForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.axTabControl1 = new AxXtremeSuiteControls.AxTabControl();

            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(this.axTabControl1)).BeginInit();

            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.axTabControl1);
            this.splitContainer1.Panel2MinSize = 23;
            this.splitContainer1.Size = new System.Drawing.Size(292, 266);
            this.splitContainer1.SplitterDistance = 242;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // axTabControl1
            // 
            this.axTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axTabControl1.Location = new System.Drawing.Point(0, 0);
            this.axTabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.axTabControl1.Name = "axTabControl1";
            this.axTabControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axTabControl1.OcxState")));
            this.axTabControl1.Size = new System.Drawing.Size(292, 23);
            this.axTabControl1.TabIndex = 0;
            this.axTabControl1.MouseUpEvent += new AxXtremeSuiteControls._DTabControlEvents_MouseUpEventHandler(this.axTabControl1_MouseUpEvent);
            this.axTabControl1.SelectedChanged += new AxXtremeSuiteControls._DTabControlEvents_SelectedChangedEventHandler(this.axTabControl1_SelectedChanged);
            // 
            // DDViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DDViewForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "DDViewForm";
            this.Deactivate += new System.EventHandler(this.DDViewForm_Deactivate);
            this.Shown += new System.EventHandler(this.DDViewForm_Shown);
            this.Activated += new System.EventHandler(this.DDViewForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DDViewForm_FormClosing);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axTabControl1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// True once a builder has been created, even if it is now hidden.
        /// </summary>
        public bool IsVQB { get { return _vqb != null; } }
        public bool IsVQBVisible { get { return _vqb != null && _vqb.Visible; } }

        private DD.GUI.Settings.FrmDocumentSettings settings;
        /// <summary>
        /// The value is passed on to a document pane that already exists; OpenFrmDoc copies it into
        /// any document created later.
        /// </summary>
        public Settings.FrmDocumentSettings Settings {
            get { return settings; }
            set {
                settings = value;
                if(Frm != null) {
                    Frm.Settings = value;
                }
            }
        }

        public DD.GUI.Dialogs.frmDocument Frm {
            get { return _frm; }
        }

        public VQBContainerForm VQB {
            get { return _vqb; }
        }

        public List<string> AccessPath {
            get { return _accessPath; }
            set { _accessPath = value; }
        }
        #endregion

        public DDViewForm(object cProject, string connectionName,
                          COblectModelWrapper oblectModelWrapper, List<string> accessPath, MainWindow parenFrm) {

            _tabControlSettings.License = "<SUITE_CONTROLS_LICENSE>";
            _cProject = cProject;
            _connectionName = connectionName;
            OMWrapper = oblectModelWrapper;
            // Copying keeps the caller's list unchanged, and a four-part path is cut back to three
            // so that renames and Corresponds compare table-level paths.
            _accessPath = new List<string>(accessPath);
            if(_accessPath.Count == 4)
                _accessPath.RemoveAt(_accessPath.Count - 1);
            OMWrapper.FieldNameChanged += OMWrapper_FieldNameChanged;

            InitializeComponent();

            _parentForm = parenFrm;

            // A path that is not empty must have at least three parts, because index 2 is read
            // here.
            if (_accessPath.Count != 0)
            {
                _tableName = _accessPath[2];
            
                Text = OMWrapper.NormaliseName(_tableName, false);
            }

            // The entry counts as a query only when its ddtabletype property equals "Query",
            // ignoring case; a missing or null value leaves IsQuery false.
            Dictionary<string, FieldEntry> tableProp = OMWrapper.GetEntryProperties(_accessPath);
            if(tableProp.ContainsKey("ddtabletype") && (tableProp["ddtabletype"].FieldValue != null))
                IsQuery = tableProp["ddtabletype"].FieldValue.ToString().
                          Equals("Query", StringComparison.CurrentCultureIgnoreCase);

			axTabControl1.PaintManager.Position= XtremeSuiteControls.XTPTabPosition.xtpTabPositionBottom;//by default tabs are set at the "Top"
			axTabControl1.PaintManager.ClientFrame= XtremeSuiteControls.XTPTabClientFrame.xtpTabFrameSingleLine; // set a single line to frame it
			axTabControl1.Appearance = XtremeSuiteControls.XTPTabAppearanceStyle.xtpTabAppearancePropertyPage2007;
			axTabControl1.DrawFocusRect = false;
			axTabControl1.PaintManager.BoldSelected= true;

			axTabControl1.PaintManager.HotTracking = true;

			axTabControl1.PaintManager.ButtonMargin.Bottom += 3;
			axTabControl1.PaintManager.ButtonMargin.Top += 3;
			axTabControl1.PaintManager.HeaderMargin.Bottom = 0;
			axTabControl1.PaintManager.HeaderMargin.Top = -1;

            // For a table, the tab strip is removed and disposed, and the splitter is set one
            // pixel above the bottom so the top pane fills the form. The early return skips the
            // query-only subscriptions, so a null axTabControl1 marks a form that is not a query.
            if(!IsQuery) {
                splitContainer1.Panel2.Hide();
                splitContainer1.Panel2MinSize = 0;

                splitContainer1.Panel2.Controls.Remove(axTabControl1);
                axTabControl1.Dispose();
                axTabControl1 = null;

                splitContainer1.SplitterDistance = splitContainer1.Height - 1;
                return;
            }

            OMWrapper.RedrawForms += OMWrapper_RedrawForms;
            axTabControl1.GotFocus += new EventHandler( axTabControl1_GotFocus );
            OMWrapper.GetQueryChanges += OMWrapper_GetQueryChanges;

            OMWrapper.SaveClick += new VoidCall( OMWrapper_SaveClick );
        }

        private void OMWrapper_SaveClick() {
            if(_vqb != null) {
                _vqb.Save();
            }
        }

        /// <summary>
        /// Returns 0 while no builder exists, and otherwise the builder's own edit mode.
        /// </summary>
        public int VQBMode {
            get {
                if(_vqb == null) {
                    return 0;
                }
                return _vqb.GetEditMode();
            }
        }

        /// <summary>
        /// Loads the style images into the shared suite settings, then repaints the tab strip.
        /// </summary>
        private void OMWrapper_RedrawForms( string stylePath, string styleIni ) {
            _tabControlSettings.ResourceImages.LoadFromFile( stylePath, styleIni );
            axTabControl1.Update();
        }

        /// <summary>
        /// Only three-part paths that pass ID.CompareTablePaths against this form's path, and whose
        /// table name matches the current one, change the stored name, the title and element 2 of
        /// AccessPath.
        /// </summary>
        private void OMWrapper_FieldNameChanged( List<string> accessPath, string newName ) {
            if (accessPath.Count != 3)
                return;

            if (!ID.CompareTablePaths(accessPath, _accessPath, true))
                return;
            
            if(accessPath[2].Equals( _tableName )) {
                _tableName = newName;
                this.Text = OMWrapper.NormaliseName(newName, false);
                AccessPath[2] = newName;
            }
        }

        /// <summary>
        /// Returns the existing document if there is one. Otherwise it first commits any visible,
        /// dirty builder query through ApplyChanges(false), so the new document sees it, and then
        /// builds the document in the top pane.
        /// </summary>
        public UserControl OpenFrmDoc() {
            if(_frm != null) {
                return _frm;
            }

            Cursor.Current = Cursors.WaitCursor;
            ApplyChanges( false );

            _frm = new Dialogs.frmDocument( this._parentForm, _accessPath, OMWrapper );
            _frm.Settings = this.settings;

            this.SuspendLayout();
            // The control is added while hidden and inside SuspendLayout, and is shown only after
            // it has been docked.
            _frm.Visible = false;
            _frm.Margin = new Padding( 0 );
            _frm.Dock = DockStyle.Fill;
            splitContainer1.Panel1.Controls.Add( _frm );
            _frm.Visible = true;
            this.ResumeLayout(true);

            // The builder is hidden and kept, not disposed. SetMode(-1) is applied to it before
            // the document loads its tables.
            if(_vqb != null) {
                _vqb.Visible = false;
                _vqb.SetMode( -1 );
                _frm.LoadTables();
            }
            Cursor.Current = Cursors.Default;
            return _frm;
        }

        /// <summary>
        /// Creates and shows the builder the first time. A builder that already exists but is
        /// hidden is shown again and reloads its XML. Any document pane is then removed and
        /// disposed, so the next OpenFrmDoc builds a new one.
        /// </summary>
        public UserControl OpenVQB() {
            Cursor.Current = Cursors.WaitCursor;
            if(_vqb == null) {
                _vqb = new VQBContainerForm(_cProject, _connectionName, OMWrapper, _accessPath);
                _vqb.Load += new EventHandler(_vqb_Load);

                this.SuspendLayout();
                _vqb.Visible = false;
                _vqb.Margin = new Padding( 0 );
                _vqb.Dock = DockStyle.Fill;
                splitContainer1.Panel1.Controls.Add( _vqb );
                _vqb.Visible = true;
                this.ResumeLayout(true);
            }
            else if (!_vqb.Visible)
            {
                _vqb.Visible = true;
                _vqb.RefreshXml();
            }

            if(_frm != null) {
                this.SuspendLayout();
                _frm.Visible = false;
                splitContainer1.Panel1.Controls.Remove( _frm );

                _frm.Dispose();
                _frm = null;
                this.ResumeLayout(true);
            }
            Cursor.Current = Cursors.Default;
            return _vqb;
        }

        /// <summary>
        /// Creates the builder hidden, without touching the document pane, so that SetMode can be
        /// tried before any switch takes place.
        /// </summary>
        public UserControl PreOpenVQB() {
            Cursor.Current = Cursors.WaitCursor;
            if(_vqb == null) {
                _vqb = new VQBContainerForm(_cProject, _connectionName, OMWrapper, _accessPath);
                _vqb.Load += new EventHandler(_vqb_Load);
                this.SuspendLayout();
                _vqb.Visible = false;
                _vqb.Margin = new Padding( 0 );
                _vqb.Dock = DockStyle.Fill;
                splitContainer1.Panel1.Controls.Add( _vqb );

                this.ResumeLayout(true);
            }

            return _vqb;
        }

        private void _vqb_Load(object sender, EventArgs e) {
            // The dirty flag is saved here and restored at the end, so the setup in this handler
            // never changes the dirty state that is reported.
            bool dirt = OMWrapper.IsDirty();

            int editMode = _vqb.GetEditMode();
            _vqb.SetEditMode(editMode);


            // The tabs are built only once, on a query form whose strip is still empty. For
            // example, a builder with 3 tabs gives items 0 to 2 for those tabs, item 3 for the
            // data dictionary, and DD_Tab_Index = 3.
            if(axTabControl1 != null && axTabControl1.ItemCount == 0 ) {
                int vqbTabsCount = _vqb.TabsCount;
                for(int i = 0; i < vqbTabsCount; i++ ) {
                    axTabControl1.InsertItem(i, _vqb.GetTabCaption(i), 0, 0);
                }

                DD_Tab_Index = vqbTabsCount;
                axTabControl1.InsertItem(vqbTabsCount, OMWrapper.Translations.GetString("TAB_CAPTION_DATA_DICTIONARY").ToString(), 0, 0);

                axTabControl1.SelectedItem = 0;
            }
            _vqb.IsDirty = dirt;
        }

        /// <summary>
        /// The call returns early when there is no builder or its mode already equals newValue.
        /// Otherwise the mode set is OMWrapper.VQBEditMode, and the tab strip is resized so that
        /// its items are the builder's tabs plus the final data-dictionary tab.
        /// </summary>
        public void ChangeVQBEditMode( int newValue ) {
            if(_vqb == null || _vqb.GetEditMode() == newValue)
                return;

            _vqb.SetEditMode(OMWrapper.VQBEditMode);

            int vqbTabsCount = _vqb.TabsCount;
            // ItemCount minus one leaves out the data-dictionary tab; when the counts already
            // match, only the captions are updated.
            if(axTabControl1.ItemCount - 1 == vqbTabsCount) {
                for(int i = 0; i < vqbTabsCount; i++ ) {
                    axTabControl1.Item(i).Caption = _vqb.GetTabCaption(i);
                }
            }
            else {
                // n is the number of surplus builder tabs on the strip. Example with too few: 4
                // items (3 plus the data-dictionary tab) and a builder with 5 tabs give n = -2, so
                // tabs are inserted at 0 and 1 and items 2 to 4 are renamed.
                int n = axTabControl1.ItemCount - 1 - vqbTabsCount;
                if(n < 0) {
                    for(int i = n; i < 0; i++ ) {
                        axTabControl1.InsertItem(i - n, _vqb.GetTabCaption(i - n), 0, 0);
                    }
                    for(int i = -n; i < vqbTabsCount; i++ ) {
                        axTabControl1.Item(i).Caption = _vqb.GetTabCaption(i);
                    }
                }
                else {
                    // Each pass removes the item just before the data-dictionary tab, so that tab
                    // stays last. Example: 6 items and 3 builder tabs give n = 2, which removes
                    // index 4 and then index 3, leaving 4 items.
                    for(int i = 0; i < n; i++ ) {
                        if(axTabControl1.ItemCount < 1) { break; }
                        axTabControl1.RemoveItem( axTabControl1.ItemCount - 2 );
                    }
                    for(int i = 0; i < vqbTabsCount; i++ ) {
                        axTabControl1.Item(i).Caption = _vqb.GetTabCaption(i);
                    }
                }
            }

            DD_Tab_Index = vqbTabsCount;
            axTabControl1.SelectedItem = 0;

            ActivateControl();
        }

        /// <summary>
        /// Builder XML goes to the wrapper only when the builder is visible and dirty, and a
        /// visible document then applies its own change. The global flag is passed through
        /// unchanged.
        /// </summary>
        public void ApplyChanges(bool global) {
            if(_vqb != null && _vqb.Visible && _vqb.IsDirty) {
                OMWrapper.SetNewQueryXml(_vqb.AccessPath, _vqb.XmlVQB, global);
            }

            if(_frm != null && _frm.Visible) {
                _frm.ApplyChange();
            }
        }


        #region Check_Activation
        private void DDViewForm_Activated(object sender, EventArgs e) {
            IsActive = true;

            // The edit handle is the document's window while the document is visible, and 0
            // otherwise.
            MainWindow.EditHandle = _frm == null || !_frm.Visible ? 0 : _frm.Handle.ToInt32();

            if(_frm != null) {
                _frm.frmDocument_Activated();
            }
        }

        public void DDTabActivated() {
            if(_vqb != null && _vqb.Visible) {
                OMWrapper.CollapseTreeNode(AccessPath);
            }
        }

        /// <summary>
        /// A choice of the data-dictionary tab opens the document. Any other tab asks the builder
        /// to switch mode first.
        /// </summary>
        private void axTabControl1_SelectedChanged( object sender, AxXtremeSuiteControls._DTabControlEvents_SelectedChangedEvent e ) {
            if(DD_Tab_Index == -1) {
                return;
            }
            if(e.item.Index == DD_Tab_Index) {
                OpenFrmDoc();
            }
            else {
                PreOpenVQB();
                // If the builder refuses the mode, the selection goes back to the last accepted
                // tab, and _selectedIndex is left unchanged.
                if(!_vqb.SetMode(e.item.Index)) {
                    axTabControl1.SelectedItem = this._selectedIndex;
                    return;
                }
                OpenVQB();
            }

            // The edit handle is updated only while this form is the active one.
            if(IsActive) {
                MainWindow.EditHandle = _frm == null || !_frm.Visible ? 0 : _frm.Handle.ToInt32();

                if(_frm != null && _frm.Visible) {
                    _frm.frmDocument_Activated();
                }
            }
            _selectedIndex = e.item.Index;
            ActivateControl();
        }

        private void DDViewForm_Deactivate(object sender, EventArgs e) {
            IsActive = false;
        }
        #endregion

        /// <summary>
        /// On a query form the selection wraps around. For example, with 4 items, +1 from item 3
        /// goes to 0 and -1 from item 0 goes to 3. Without a tab strip, the step is passed to a
        /// visible document.
        /// </summary>
        public void SelectNextTab(int direction) {
            if(this.axTabControl1 != null && this.axTabControl1.ItemCount > 0) {
                int idx = this.axTabControl1.SelectedItem;
                idx += direction;
                if(idx < 0) {
                    idx = this.axTabControl1.ItemCount - 1;
                }
                else if(idx >= this.axTabControl1.ItemCount) {
                    idx = 0;
                }
                this.axTabControl1.SelectedItem = idx;
            }
            else if(_frm != null && _frm.Visible) {
                _frm.SelecteNextTab(direction);
            }
        }

        private void axTabControl1_GotFocus( object sender, EventArgs e ) {
            ActivateControl();
        }

        /// <summary>
        /// Focuses the visible pane and saves a handle: for the document, the handle of its active
        /// control or else its own handle; for the builder, whatever ApplyFocus returns.
        /// </summary>
        public void ActivateControl() {
            if(_frm != null && _frm.Visible) {
                _frm.Select();
                _frm.Focus();
                if(_frm.Visible) {
                    _frm.frmDocument_Activated();

                    _activeControlHWND = _frm.ActiveControl != null
                                             ? _frm.ActiveControl.Handle.ToInt32()
                                             : _frm.Handle.ToInt32();
                }
            }
            else if(_vqb != null && _vqb.Visible) {
                _activeControlHWND = _vqb.ApplyFocus();
            }
        }

        private void axTabControl1_MouseUpEvent( object sender, AxXtremeSuiteControls._DTabControlEvents_MouseUpEvent e ) {
            ActivateControl();
        }

        public int GetFocusedHWND() {
            return _activeControlHWND;
        }


        private void OMWrapper_GetQueryChanges( bool global ) {
            ApplyChanges(global);
        }

        /// <summary>
        /// Only the builder's state counts; a form with no builder is never dirty.
        /// </summary>
        public bool IsDirty() {
            if(_vqb == null)
                return false;

            return _vqb.IsDirty;
        }

        /// <summary>
        /// A new query that is shown in the builder opens the dialog for adding tables; otherwise a
        /// visible document loads its tables.
        /// </summary>
        private void DDViewForm_Shown( object sender, EventArgs e ) {
            if(_vqb != null && _vqb.Visible && _vqb.IsNew) {
                _vqb.ShowAddTablesDialog();
            }
            else if(_frm != null && _frm.Visible) {
                _frm.LoadTables();
            }
        }

        /// <summary>
        /// Compares the first three parts without regard to case and ignores any further parts. For
        /// example, ["A","b","T","F"] matches a stored ["a","B","t"], and a path with fewer than
        /// three parts never matches.
        /// </summary>
        public bool Corresponds(List<string> accessPath) {
            if(accessPath.Count < 3)
                return false;

            for(int i = 0; i < 3; i++) {
                if(accessPath[i].ToLower() != this._accessPath[i].ToLower()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cached document settings are written out when the form closes.
        /// </summary>
        private void DDViewForm_FormClosing(object sender, FormClosingEventArgs e) {
            if(this.Settings != null) {
                this.Settings.FlushCache();
            }
        }
    }
    #endregion
}
