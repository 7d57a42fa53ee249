using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using CCVQBLib;

namespace DD
{
    [Guid("7C9E1CFA-86BB-4c01-8B6A-D942A1121E59")]
    [ProgId("DD.Container")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AxContainer : UserControl
    {
        private AxXtremeDockingPane.AxDockingPane axDockingPaneContainer;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private System.ComponentModel.Container components = null;
        private XtremeDockingPane.DockingPaneGlobalSettings _dockSettings = new XtremeDockingPane.DockingPaneGlobalSettingsClass();

        public AxContainer()
        {
            _dockSettings.License = "<codejock-docking-pane-license>";
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxContainer));
            this.axDockingPaneContainer = new AxXtremeDockingPane.AxDockingPane();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.axDockingPaneContainer)).BeginInit();
            this.SuspendLayout();
            // 
            // axDockingPaneContainer
            // 
            this.axDockingPaneContainer.Enabled = true;
            this.axDockingPaneContainer.Location = new System.Drawing.Point(80, 60);
            this.axDockingPaneContainer.Name = "axDockingPaneContainer";
            this.axDockingPaneContainer.OcxState = ((AxHost.State)(resources.GetObject("axDockingPaneContainer.OcxState")));
            this.axDockingPaneContainer.Size = new System.Drawing.Size(24, 24);
            this.axDockingPaneContainer.TabIndex = 0;
            this.axDockingPaneContainer.AttachPaneEvent += new AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEventHandler(this.axDockingPaneContainer_AttachPaneEvent);
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(344, 1);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 183);
            this.panel2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Dock = DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(343, 1);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 183);
            this.panel3.TabIndex = 3;
            // 
            // panel4
            // 
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(1, 183);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(342, 1);
            this.panel4.TabIndex = 4;
            // 
            // AxContainer
            // 
            this.AccessibleRole = AccessibleRole.Window;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.axDockingPaneContainer);
            this.Name = "AxContainer";
            this.Size = new System.Drawing.Size(344, 184);
            this.Load += new EventHandler(this.AxContainer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axDockingPaneContainer)).EndInit();
            this.ResumeLayout(false);
        }

        #region COM Registration Functions

        /// <summary>
        /// This function will register all ActiveXs with Xtreme Docking Pane prperly,
        /// if don't register with it, DataDictionaryEditor will not work properly.
        /// please executed this function before use DataDictionaryEditor
        /// </summary>
        /// <param name="key">The Register key.e.g HKEY_CLASSES_ROOT\CLSID\{7C9E1CFA-86BB-4c01-8B6A-D942A1121E59}</param>
        [ComRegisterFunction()]
        public static void RegisterClass(string key)
        {
            // Strip off HKEY_CLASSES_ROOT\ from the passed key as I don't need it
            StringBuilder sb = new StringBuilder(key);
            // The registration key arrives as a full path, but OpenSubKey on ClassesRoot needs a
            // path relative to that hive.
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open the CLSID\{guid} key for write access
            Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);
            if (k == null) return;

            // And create the 'Control' sub keys
            Microsoft.Win32.RegistryKey ctrl = k.CreateSubKey("Control");
            if (ctrl != null) ctrl.Close();

            // Next open up InprocServer32
            Microsoft.Win32.RegistryKey inprocServer32 = k.OpenSubKey("InprocServer32", true);

            if (inprocServer32 != null)
            {
                // And change the default value
                inprocServer32.SetValue("CodeBase", Assembly.GetExecutingAssembly().CodeBase);
                inprocServer32.Close();
            }

            k.Close();
        }
        /// <summary>
        /// This function performs all the cleanup necessary for this 
        /// control to be unregistered successfully
        /// </summary>
        /// <param name="key">key The registry key.e.g HKEY_CLASSES_ROOT\CLSID\{7C9E1CFA-86BB-4c01-8B6A-D942A1121E59}</param>
        [ComUnregisterFunction()]
        public static void UnregisterClass(string key)
        {
            // Again strip off HKEY_CLASSES_ROOT\ as I don't need it
            StringBuilder sb = new StringBuilder(key);
            sb.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Open HKCR\CLSID\{guid} for write access
            Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(sb.ToString(), true);
            if (k == null) return;

            // Delete the 'Control' key, but don't throw an exception if it does not exist
            k.DeleteSubKey("Control", false);

            // Next open up InprocServer32
            k.OpenSubKey("InprocServer32", true);

            // And delete the CodeBase key, again not throwing if missing
            k.DeleteSubKey("CodeBase", false);

            k.Close();
        }
        #endregion

        #region Docking pane hosting

        /// <summary>
        /// Fills the host and creates the single docking pane. Turning off Selectable and TabStop
        /// keeps focus away from this wrapper control, so focus stays inside the editor window.
        /// </summary>
        private void AxContainer_Load(object sender, EventArgs e)
        {
            this.Dock = DockStyle.Fill;
            axDockingPaneContainer.Options.HideClient = true;
            // Pane id 101 is the only one the attach handler wires to the editor window, so this
            // id and the check there must stay equal. The pane starts at the control's current
            // size, and HideClient leaves the pane as the only visible content.
            XtremeDockingPane.Pane pane = axDockingPaneContainer.CreatePane(101, this.Width, this.Height, XtremeDockingPane.DockingDirection.DockLeftOf, null);
            // PaneNoCaption hides the title bar so the pane looks like part of the host.
            pane.Options = XtremeDockingPane.PaneOptions.PaneNoCaption;
            this.SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;
        }

        /// <summary>
        /// Runs when the docking pane asks for a window to attach. A new editor window is created
        /// on every call, before the id check, so ddWnd always refers to the most recent one even
        /// for other pane ids.
        /// </summary>
        private void axDockingPaneContainer_AttachPaneEvent(object sender, AxXtremeDockingPane._DDockingPaneEvents_AttachPaneEvent e)
        {
            ddWnd = new GUI.MainWindow();
            // The static parent handle is set before the editor window's handle is handed to the
            // pane.
            GUI.MainWindow.ParentHwnd = this.Handle.ToInt32();
            // The object model may arrive before the editor window exists. The OMWrapper setter
            // covers the opposite order, so either order ends with the window holding the wrapper.
            if (_OMWrapper != null)
                ddWnd.OMWrapper = OMWrapper;

            if (e.item.Id != 101)
                return;

            // Giving the pane the editor's native handle is what embeds the managed window inside
            // the docking pane.
            e.item.Handle = ddWnd.Handle.ToInt32();
        }
        #endregion

        #region IContainer interface

        GUI.MainWindow ddWnd = null;

        /// <summary>
        /// This method was used by outside system to send object model to DD editor.
        /// we have to use this entry point to simulate OM model in the different thread.
        /// </summary>
        [DispId(1610744174)]
        public GUI.COblectModelWrapper OMWrapper
        {
            get
            {
                return _OMWrapper;
            }
            // Registers this control back on the wrapper, then forwards the wrapper to the editor
            // window if it already exists. Assigning null clears the window's wrapper but leaves
            // the old wrapper's DDEditor as it was.
            set
            {
                _OMWrapper = value;
                if (_OMWrapper != null)
                    _OMWrapper.DDEditor = this;

                if (ddWnd != null)
                    ddWnd.OMWrapper = _OMWrapper;
            }
        }

        /// <summary>
        /// CCStudio(native code) call it to switch to the next tab page.
        /// </summary>
        [DispId(1610744176)]
        public void MoveNextTab()
        {
            if (ddWnd != null)
                ddWnd.MoveTab(true);
        }

        /// <summary>
        /// CCStudio(native code) call it to switch to the previous tab page.
        /// </summary>
        [DispId(1610744177)]
        public void MovePreviousTab()
        {
            if (ddWnd != null)
                ddWnd.MoveTab(false);
        }

        /// <summary>
        /// CCStudio(native code) call it to close the active tab page.
        /// </summary>
        [DispId(1610744178)]
        public void CloseActiveTab()
        {
            if (ddWnd != null)
                ddWnd.CloseActiveTab();
        }

        /// <summary>
        /// open data relations diagram
        /// </summary>
        [DispId(1610744179)]
        public void OpenDataRelationsDiagram()
        {
            if (ddWnd != null)
                ddWnd.OpenDataRelationsDiagram();
        }

        /// <summary>
        /// CCStudio call this function with the callback function(assocated with DD.Container control) to ask whether the current active tab page
        /// was modified and not saved.
        /// </summary>
        [DispId(1610744180)]
        public bool IsDirty()
        {
            // With no object model there is nothing to save, so the answer is not dirty.
            bool isDirty = false;

            if (_OMWrapper != null)
                isDirty = _OMWrapper.IsDirty();

            return isDirty;
        }

        /// <summary>
        /// notification to the DD editor about which DataDictionary Tab was selected
        /// </summary>
        /// <param name="isActive"></param>
        [DispId(1610744181)]
        public void DataDictionaryTabStateChanged(bool isActive)
        {
            // Does nothing when no object model has been set, not even focusing the window. When
            // the tab becomes active the editor gets focus; when it is left, the pending edits are
            // applied.
            if (_OMWrapper != null)
            {
                _OMWrapper.TabHidden(isActive);
                if (isActive && ddWnd != null)
                    ddWnd.ApplyFocus();

                if(!isActive && ddWnd != null)
                    ddWnd.ApplyChange();
            }
        }

        [DispId(1610744182)]
        public void Save()
        {
            // Pending edits in the window are pushed into the model first, so the save event sees
            // them. With no object model, nothing is saved.
            if (_OMWrapper != null)
            {
                if (ddWnd != null)
                    ddWnd.SetChanges();

                _OMWrapper.FireSaveClicked();
            }
        }

        //Get DD file name
        [DispId(1610744183)]
        public String GetFilePath()
        {
            if (_OMWrapper != null)
                return _OMWrapper.GetFileName();

            // An empty string means no object model is set, not an unsaved file.
            return "";
        }

        //Ask DD(C#) if the DD Tab is ok to close
        [DispId(1610744184)]
        public bool OnBeforeCloseDDTab()
        {
            if (_OMWrapper != null)
                return _OMWrapper.CloseDDTab();

            // With no object model the tab may always close.
            return true;
        }
        #endregion

        #region IContainer Implementation

        private GUI.COblectModelWrapper _OMWrapper;

        [DispId(1610744185)]
        public bool UseVQBMode
        {
            get
            {
                if (_OMWrapper != null)
                    return _OMWrapper.UseVQBMode;

                return false;
            }
            set
            {
                if (_OMWrapper != null)
                    _OMWrapper.UseVQBMode = value;
            }
        }
        [DispId(1610744187)]
        public bool IsSwitchModesEnabled
        {
            get
            {
                if (_OMWrapper != null)
                    return _OMWrapper.IsRibbonButtonEnabled;
                // Switching stays enabled by default when no object model is set.
                return true;
            }
        }
        [DispId(1610744188)]
        public int VQBEditMode
        {
            get
            {
                if (_OMWrapper != null)
                    return _OMWrapper.VQBEditMode;

                return 0;
            }
            set
            {
                if (_OMWrapper != null) _OMWrapper.VQBEditMode = value;
            }
        }

        [DispId(1610744190)]
        public bool executeCmd(CCVQBCMDID commandID, string param)
        {
            // GetCurVQB is a delegate that may be unassigned, so it is checked before the call.
            // Any result that is not the query-builder ActiveX gives false rather than throwing.
            if (_OMWrapper == null || _OMWrapper.GetCurVQB == null) return false;
            object objVQB = _OMWrapper.GetCurVQB();
            if (objVQB is AxCCVQBLib.AxCCVQB)
            {
                AxCCVQBLib.AxCCVQB vqb = objVQB as AxCCVQBLib.AxCCVQB;
                return vqb.executeCommand(commandID, param);
            }
            return false;
        }

        [DispId(1610744191)]
        public bool queryCommand(CCVQBCMDID commandID)
        {
            if (_OMWrapper == null || _OMWrapper.GetCurVQB == null) return false;
            object objVQB = _OMWrapper.GetCurVQB();
            if (objVQB is AxCCVQBLib.AxCCVQB)
            {
                AxCCVQBLib.AxCCVQB vqb = objVQB as AxCCVQBLib.AxCCVQB;
                return vqb.queryCommand(commandID);
            }
            return false;
        }

        //The following function are called in VQB
        [DispId(1610744192)]
        public void NextTab()
        {
            if (_OMWrapper != null)
                _OMWrapper.FireNextTab(1);
        }
        [DispId(1610744193)]
        public void PrevTab()
        {
            if (_OMWrapper != null)
                _OMWrapper.FireNextTab(-1);
        }
        [DispId(1610744194)]
        public int GetFocusedControlHWND()
        {
            if (ddWnd != null)
                return ddWnd.GetFocusedWnd();

            // Zero is the null window handle, meaning no focused control.
            return 0;
        }
        #endregion

        #region Occupy Ctrl+C and Ctrl+V for DataScheme

        /// <summary>
        /// Get whether one data scheme was opened
        /// </summary>
        /// <returns></returns>
        [DispId(1610744195)]
        public bool IsDataSchemeOpened()
        {
            return ddWnd != null && ddWnd.IsDataSchemeOpened();
        }
        #endregion

        #region Close Data Scheme
        /// <summary>
        /// Close the current data scheme
        /// </summary>
        [DispId(1610744196)]
        public void CloseDataScheme()
        {
            if (ddWnd != null)
                ddWnd.CloseDataScheme();
        }
        #endregion

        #region Import & Export
        /// <summary>
        /// Import DD file
        /// </summary>
        /// <param name="fileName"></param>
        [DispId(1610744197)]
        public void ImportDDFile(string fileName, String connectionName)
        {
            if (_OMWrapper != null)
                _OMWrapper.ImportDDFile(fileName, connectionName);
        }
        /// <summary>
        /// Export DD file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="connectionName"></param>
        [DispId(1610744198)]
        public void ExportDDFile(string fileName, String connectionName)
        {
            if (_OMWrapper != null)
                _OMWrapper.ExportDDFile(fileName, connectionName);
        }

        /// <summary>
        /// Has no DispId, unlike its neighbours. It returns an empty string when no object model is
        /// set.
        /// </summary>
        public string ExportDDToString(String connectionName)
        {
            string xml = string.Empty;
            if (_OMWrapper != null)
                xml = _OMWrapper.ExportDD(connectionName);
            return xml;
        }

        /// <summary>
        /// Add one query
        /// </summary>
        [DispId(1610744199)]
        public void AddQuery()
        {
            if (_OMWrapper != null)
                _OMWrapper.CreateQuery();
        }
        [DispId(1610744200)]
        public bool IsFileEditable(string connectionName)
        {
            if (_OMWrapper == null) return false;
            // IsFileEditable is a delegate field, so it is checked for null first. Without a model
            // or a handler the file counts as not editable.
            return _OMWrapper.IsFileEditable != null && _OMWrapper.IsFileEditable(connectionName);
        }
        #endregion

        #region IsTabEmpty
        [DispId(1610744201)]
        public bool IsTabEmpty()
        {
            // A missing editor window counts as an empty tab.
            if (ddWnd == null) return true;
            return ddWnd.IsTabEmpty();
        }
        #endregion

        #region Relations
        [DispId(1610744202)]
        public void RelationsSuggest()
        {
            if (ddWnd != null)
                ddWnd.DataScheme.DiagramContainer.BuildSuggestRelations();
        }
        [DispId(1610744203)]
        public void RelationsReset()
        {
            if (ddWnd != null)
                ddWnd.DataScheme.DiagramContainer.ResetRelations();
        }
        #endregion
    }
}
