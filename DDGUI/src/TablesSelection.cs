/*
 * Modal dialog that lists the tables from the object-model wrapper, leaving out any table already
 * open in a DataWindow and any of type "Query", and lets the user pick several. On OK, the access
 * path of each picked table is appended to the list the caller passed in. The two check boxes
 * store view and synonym settings on the connection and in the project, reopen the schema and
 * rebuild the list. The More button shows an HTML connection dialog and, when it returns a result,
 * reloads the settings and the list. _lockUpdating keeps programmatic check-box changes from being
 * written back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel; 
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TablesSelection : System.Windows.Forms.Form
    {
        #region controls
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Nesting depth of SetWaitCursor calls, each paired with a later SetDefaultCursor.
        /// </summary>
        private int _cursors;
        #endregion

        #region dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TablesSelection));
			this.listBoxTables = new System.Windows.Forms.ListBox();
			this.lblTable = new System.Windows.Forms.Label();
			this.btnMore = new AxXtremeSuiteControls.AxPushButton();
			this.chkbShowSyn = new AxXtremeSuiteControls.AxCheckBox();
			this.chkbShowViews = new AxXtremeSuiteControls.AxCheckBox();
			this.btnCancel = new AxXtremeSuiteControls.AxPushButton();
			this.btnOk = new AxXtremeSuiteControls.AxPushButton();
			((System.ComponentModel.ISupportInitialize)(this.btnMore)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkbShowSyn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkbShowViews)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
			this.SuspendLayout();
			// 
			// listBoxTables
			// 
			this.listBoxTables.FormattingEnabled = true;
            this.listBoxTables.IntegralHeight = false;
			this.listBoxTables.Location = new System.Drawing.Point(11, 78);
			this.listBoxTables.Name = "listBoxTables";
			this.listBoxTables.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxTables.Size = new System.Drawing.Size(345, 298);
			this.listBoxTables.TabIndex = 0;
			this.listBoxTables.DoubleClick += new System.EventHandler(this.listBoxTables_DoubleClick);
			// 
			// lblTable
			// 
			this.lblTable.AutoSize = true;
			this.lblTable.Location = new System.Drawing.Point(10, 58);
			this.lblTable.Name = "lblTable";
			this.lblTable.Size = new System.Drawing.Size(39, 13);
			this.lblTable.TabIndex = 3;
			this.lblTable.Text = "&Tables";
			// 
			// btnMore
			// 
			this.btnMore.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.btnMore.Location = new System.Drawing.Point(278, 12);
			this.btnMore.Name = "btnMore";
			this.btnMore.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("btnMore.OcxState")));
			this.btnMore.Size = new System.Drawing.Size(80, 23);
			this.btnMore.TabIndex = 7;
			this.btnMore.ClickEvent += new System.EventHandler(this.btnMore_ClickEvent);
			// 
			// chkbShowSyn
			// 
			this.chkbShowSyn.Location = new System.Drawing.Point(11, 34);
			this.chkbShowSyn.Name = "chkbShowSyn";
			this.chkbShowSyn.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("chkbShowSyn.OcxState")));
			this.chkbShowSyn.Size = new System.Drawing.Size(98, 18);
			this.chkbShowSyn.TabIndex = 8;
			this.chkbShowSyn.ClickEvent += new System.EventHandler(this.chkbShowSyn_ClickEvent);
			// 
			// chkbShowViews
			// 
			this.chkbShowViews.Location = new System.Drawing.Point(11, 11);
			this.chkbShowViews.Name = "chkbShowViews";
			this.chkbShowViews.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("chkbShowViews.OcxState")));
			this.chkbShowViews.Size = new System.Drawing.Size(100, 18);
			this.chkbShowViews.TabIndex = 9;
			this.chkbShowViews.ClickEvent += new System.EventHandler(this.chkbShowViews_ClickEvent);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnCancel.Location = new System.Drawing.Point(175, 416);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("btnCancel.OcxState")));
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.ClickEvent += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnOk.Location = new System.Drawing.Point(89, 416);
			this.btnOk.Name = "btnOk";
			this.btnOk.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("btnOk.OcxState")));
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 11;
			this.btnOk.ClickEvent += new System.EventHandler(this.btnOk_Click);
			// 
			// TablesSelection
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(385, 492);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.chkbShowViews);
			this.Controls.Add(this.chkbShowSyn);
			this.Controls.Add(this.btnMore);
			this.Controls.Add(this.lblTable);
			this.Controls.Add(this.listBoxTables);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "TablesSelection";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Adding Table";
			this.Load += new System.EventHandler(this._tablesSelectionForm_Load);
			this.Resize += new System.EventHandler(this.TablesSelection_Resize);
			((System.ComponentModel.ISupportInitialize)(this.btnMore)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkbShowSyn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkbShowViews)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion 

        #region construction and destruction

        /// <summary>
        /// Keeps references to the caller's lists rather than copies; selectedTables receives the
        /// result. The settings license is assigned before InitializeComponent creates the ActiveX
        /// controls. Captions are set after it, because the controls must exist by then.
        /// </summary>
        public TablesSelection(List<DataWindow> openedTables,
            List<List<string>> selectedTables, COblectModelWrapper OMWrapper)
		{
            this._kaliDialog = new KALIHTMLDIALOGLib.HTMLDialog2Class();
            this._tabControlSettings = new XtremeSuiteControls.SuiteControlsGlobalSettingsClass();
            this._tabControlSettings.License =
                "Suite Controls Copyright (c) 2003-2011 Codejock Software\r\nPRODUCT-ID: Codejock.Controls.ActiveX.v15.1\r\nVALIDATE-CODE: <VALIDATE-CODE>";
           
            InitializeComponent();

            _selectedItems = selectedTables;
            _openedTables = openedTables;
			_OMWrapper = OMWrapper;

			this.Text = OMWrapper.CCSTranslations.get_resourceString("VQB_Dialogs_AddTables");
            this.btnOk.Caption = OMWrapper.CCSTranslations.get_resourceString("VQB_Dialogs_AddTablesCapAdd");
            this.btnMore.Caption = OMWrapper.CCSTranslations.get_resourceString("VQB_Dialogs_AddTablesCapMore");
            this.btnCancel.Caption = OMWrapper.CCSTranslations.get_resourceString("VQB_Dialogs_CloseButton");
            this.chkbShowSyn.Caption = OMWrapper.CCSTranslations.get_resourceString("VQB_Dialogs_ShowSynonyms");
            this.chkbShowViews.Caption = OMWrapper.CCSTranslations.get_resourceString("VQB_Dialogs_ShowViews");
			this.lblTable.Text = OMWrapper.CCSTranslations.get_resourceString("VQB_Dialogs_AddTablesCap");

        }
	
        /// <summary>
        /// The list is filled when the form loads, not in the constructor.
        /// </summary>
        private void _tablesSelectionForm_Load(object sender, System.EventArgs e)
		{
			this.listBoxData = new System.Collections.ArrayList();

            //fill list with data
            UpdateValues();
        }
        #endregion


        #region EventHandlers
        /// <summary>
        /// Appends in selection order and does not check for paths already in the caller's list.
        /// DialogResult is set before Close, so the caller of ShowDialog sees OK.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
			// add selected items to result array
			foreach (TablesItem item in listBoxTables.SelectedItems)
				this._selectedItems.Add(item.AccessPath);
			
			// close dialog
			this.DialogResult = DialogResult.OK;
			this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The EventArgs is cast to MouseEventArgs to find the clicked point. A double-click on
        /// empty space (index -1) does nothing; on an item, it accepts the whole current selection,
        /// not only that item.
        /// </summary>
        private void listBoxTables_DoubleClick(object sender, System.EventArgs e)
        {
            System.Windows.Forms.MouseEventArgs mouseEvent = (System.Windows.Forms.MouseEventArgs)e;
            Point xyCoordinates = new Point(mouseEvent.X, mouseEvent.Y);
            int xyIndex = listBoxTables.IndexFromPoint(xyCoordinates);
            if(xyIndex != -1)
                btnOk_Click(null, null);
        }

        private void chkbShowSyn_ClickEvent(object sender, System.EventArgs e)
        {
            SetValuesInBase();
        }

        /// <summary>
        /// Centers OK and Cancel around the middle of the outer width with a 4-pixel gap. Example:
        /// Width 385 gives middle 192, so OK goes to x=110 and Cancel to x=194. The list height is
        /// Height minus 56, 76 and the button height: Height 500 with a 23-pixel button gives 345.
        /// </summary>
        private void TablesSelection_Resize(object sender, System.EventArgs e)
        {
            int middle = this.Width / 2;
            int hPadding = 20;
            int vPadding = 14;
            int pkFkImageHeight = 76;
            this.btnOk.Location = new System.Drawing.Point(middle - this.btnOk.Width - 2, 
                this.Height - this.btnOk.Height - vPadding - 30);
            this.btnCancel.Location = new System.Drawing.Point(middle + 2, 
                this.Height - this.btnCancel.Height - vPadding - 30);
            this.btnMore.Location = new System.Drawing.Point(this.Width - this.btnMore.Width - hPadding, vPadding);
            this.listBoxTables.Size = new System.Drawing.Size(
                this.Width - this.listBoxTables.Location.X - hPadding, 
                this.Height - vPadding * 4 - pkFkImageHeight - this.btnOk.Height);
        }

        private void chkbShowViews_ClickEvent(object sender, System.EventArgs e)
        {
            SetValuesInBase();
        }

        /// <summary>
        /// Passes the project, the connection name and the mode "advanced" by ref to the HTML page
        /// under ComponentsPath; a null result counts as cancelled.
        /// </summary>
        private bool ShowMoreDialog()
        {
            object project = _OMWrapper.GetProjectObject() as Object;
            object connection = ConnectionName;
            object mode = "advanced";
            object dialogResult = _kaliDialog.ShowHTMLDialog2(
                Path.Combine(_OMWrapper.ComponentsPath, @"Dialogs\Connections\MysqlConnection.html"), ref project, ref connection, ref mode);
            if (dialogResult == null)
                return false;
            return true;
        }

        private void btnMore_ClickEvent(object sender, System.EventArgs e)
        {
            if(ShowMoreDialog())
                UpdateValues();
        }
        #endregion

        #region controls methods

        private string ConnectionName { get { return _OMWrapper.DataDictionaryBase.Name; } }
        
        /// <summary>
        /// While the lock is set, SetValuesInBase returns at once, so these assignments cannot
        /// write back to the connection. A nonzero flag means checked. The list is rebuilt even
        /// when no connection opens.
        /// </summary>
        private void UpdateValues()
        {
            CCDB.IConnection conn = this.GetConnection();
            if (conn != null)
            {
                this._lockUpdating = true;
                chkbShowViews.Value = (conn.IsVeiw != 0) ? XtremeSuiteControls.CheckBoxValue.xtpChecked : XtremeSuiteControls.CheckBoxValue.xtpUnchecked;
                chkbShowSyn.Value = (conn.IsSynonym != 0) ? XtremeSuiteControls.CheckBoxValue.xtpChecked : XtremeSuiteControls.CheckBoxValue.xtpUnchecked;
                this._lockUpdating = false;
            }
            RefreshTablesList();
        }

        /// <summary>
        /// Rebuilds the list from scratch; the "Query" type test ignores case.
        /// </summary>
        private void RefreshTablesList()
        {
            listBoxTables.Items.Clear();
            List<TableInfo> tables = _OMWrapper.GetAllTables(true);
            foreach (TableInfo info in tables)
                if (!TableIsOpened(info.AccessPath) && 
                    !info.TableType.Equals("Query", StringComparison.CurrentCultureIgnoreCase))
                    listBoxTables.Items.Add(new TablesItem(info.AccessPath, _OMWrapper));
        }

        private bool TableIsOpened(List<string> tablePath)
        {
            foreach (DataWindow window in _openedTables)
                if (window.MatchesTable(tablePath))
                    return true;
            return false;
        }

        /// <summary>
        /// Saves the flags in the project first, then sets them on the connection and reopens the
        /// schema, so the refreshed list reflects the new view and synonym settings. With no
        /// connection the list is left unchanged.
        /// </summary>
        private void SetValuesInBase()
       {
            if (this._lockUpdating) return;
            SetWaitCursor();
            bool showSyn = chkbShowSyn.Value == XtremeSuiteControls.CheckBoxValue.xtpChecked;
            bool showViews = chkbShowViews.Value == XtremeSuiteControls.CheckBoxValue.xtpChecked;
            CCDB.IConnection conn = this.GetConnection();
            if (conn != null)
            {
                SaveInProject(showViews, showSyn);
                conn.IsVeiw = (showViews) ? 1 : 0;
                conn.IsSynonym = (showSyn) ? 1 : 0;
                conn.ReOpenSchema();
                RefreshTablesList();
            }
            SetDefaultCursor();
        }

        /// <summary>
        /// Sets the project's "connection" property to this dictionary's name before opening, which
        /// changes project state as a side effect. Returns null if there is no project or no
        /// connections collection.
        /// </summary>
        private CCDB.IConnection GetConnection()
        {
            CCPROJECTLib.ICCProject project = _OMWrapper.GetProjectObject() as CCPROJECTLib.ICCProject;
            if (project != null)
            {
                project.putProperty("connection", ConnectionName);
                CCDB.IConnections connections = project.connections as CCDB.IConnections;
                if (connections == null)
                    return null;
                return connections.Open(project);
            }
            return null;    
        }

        /// <summary>
        /// The collection is indexed from 1 to Count. Only the first connection whose name matches
        /// is updated, with values "True" or "False" from bool.ToString.
        /// </summary>
        private void SaveInProject(bool showViews, bool showSyn)
        {
            CCPROJECTLib.ICCProject project = _OMWrapper.GetProjectObject() as CCPROJECTLib.ICCProject;
            if (project != null)
            {
                CCPROJECTLib.ICCCollection collection = project.get_Collection("Connections");
                if (collection == null) return;
                for (int i = 1; i <= collection.Count; i++)
                {
                    CCPROJECTLib.ICCBase objBase = collection[i] as CCPROJECTLib.ICCBase;
                    if (objBase != null)
                    {
                        string cname = objBase.getProperty("name");
                        if (cname == ConnectionName)
                        {
                            objBase.putProperty("showViews", showViews.ToString());
                            objBase.putProperty("showSynonyms", showSyn.ToString());
                            return;
                        }
                    }
                }
            }
        }

        private void SetWaitCursor()
        {
            this._cursors++;
            if (this.Cursor != Cursors.WaitCursor)
                this.Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// The default cursor comes back only when the counter reaches zero, and it is clamped
        /// there so an extra call cannot drive it negative.
        /// </summary>
        private void SetDefaultCursor()
        {
            this._cursors--;
            if (this._cursors <= 0)
            {
                this.Cursor = this.DefaultCursor;
                this._cursors = 0;
            }
        }

        private System.Windows.Forms.Label lblTable;
        #endregion

        #region data
        private System.Windows.Forms.ListBox listBoxTables;
        private AxXtremeSuiteControls.AxPushButton btnMore;
        private AxXtremeSuiteControls.AxCheckBox chkbShowSyn;
        private AxXtremeSuiteControls.AxCheckBox chkbShowViews;
        private AxXtremeSuiteControls.AxPushButton btnCancel;
        private AxXtremeSuiteControls.AxPushButton btnOk;
        private ArrayList listBoxData = null;
        private List<List<string>> _selectedItems;
        private COblectModelWrapper _OMWrapper;
        private KALIHTMLDIALOGLib.HTMLDialog2Class _kaliDialog;
        private List<DataWindow> _openedTables;
        /// <summary>
        /// Set by UpdateValues while it assigns check-box values, so that SetValuesInBase returns
        /// without acting.
        /// </summary>
        private bool _lockUpdating;
        XtremeSuiteControls.SuiteControlsGlobalSettings _tabControlSettings;
        #endregion
    }
}
