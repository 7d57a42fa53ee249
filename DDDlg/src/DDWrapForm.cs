/*
 * Modal ribbon dialog with a data dictionary tree in the left split panel and an editor in the
 * right. Both controls share the tree's object-model wrapper. The constructor builds the controls
 * and a ribbon tab with save, connection and relation groups, and every ribbon command returns
 * through axCommandBars1_Execute, keyed by the ID constants. _connection is shared state: when it
 * is empty, Import, Export and ExportDD fill it from the tree's CurrentConnection. Two 250 ms
 * timers poll the editor, one keeping the relation buttons in step with the diagram and one hiding
 * the editor while it has no tab. On closing, the form detaches both controls from the wrapper
 * before disposing them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XtremeCommandBars;
using CCPROJECTLib;
using CCLANGLib;
using CCOPTIONSLib;
using System.IO;
using DD;
using CCVQBLib;

namespace DDDlg
{
    #region class ID

    /// <summary>
    /// Command ids shared by ribbon controls and icons. AddIconHandle registers an icon under the
    /// same id as its button, and that shared id is how the button shows the icon.
    /// </summary>
    public class ID
	{
		#region Command ID

		public const int  ID_SAVE_AND_CLOSE  = 1;
		public const int  ID_OPEN_CONNECTION = 2;
		public const int  ID_REFRESH         = 3;
		public const int  ID_IMPORT          = 4;
		public const int  ID_EXPORT          = 5;
		public const int  ID_RELATIONSHIP    = 6; 
		public const int  ID_RELATION_SUGGEST= 7;
		public const int  ID_RELATION_RESET  = 8; 
		public const int  ID_CONNECTIONS_POPUP  = 50; 

		public const int  ID_GROUP_SAVE     = 100;
		public const int  ID_GROUP_CONNECTIONS = 200; 
		/// <summary>
		/// Each connection gets its own id counted up from here: connection i of the 1-based
		/// collection gets 300 + i - 1, so the third connection is 302.
		/// </summary>
		public const int  ID_CONNECTION_FIRST  = 300; 
		public const int  ID_GROUP_RELATION = 400; 
		public const int  ID_TAB        = 1000;

		#endregion

		[System.Runtime.InteropServices.DllImport("User32.dll")] 
		public static extern bool MoveWindow(int hwnd, int x, int y, int width, int height, bool reapaint); 

	}

	#endregion


	

	/// <summary>
	/// Summary description for DDWrapForm.
	/// </summary>
	public class DDWrapForm : System.Windows.Forms.Form
	{
		[System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
		internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
		#region Private members

		/// <summary>
		/// Host object cast from the COM argument; the project, application options, translations
		/// and connection collection are all reached through it.
		/// </summary>
		private ICCBase _object = null;
		private System.Windows.Forms.SplitContainer splitContainer1;

		private AxXtremeCommandBars.AxCommandBars axCommandBars1;
		private DataDictionaryTree.DDTreeControl.DDTreeControl ddTreeControl1;
		private DD.AxContainer ddEditor;

		private RibbonBar ribbonBar = null;
		private CommandBarPopup _connectionPopupButton = null;
		private System.Windows.Forms.Timer timer1;
		private ICCTranslations _translation = null;
		/// <summary>
		/// Taken from the tree once it exists and kept only so that closing can turn DialogMode
		/// off.
		/// </summary>
		private DD.GUI.COblectModelWrapper _OMW = null;

		private CommandBarButton _relation = null;
		private CommandBarButton _rel_suggest = null;
		private CommandBarButton _rel_reset = null;

		private System.Windows.Forms.Timer timer2;
		#endregion

		/// <summary>
		/// Popup buttons are matched to the name by exact caption. This compare is case-sensitive,
		/// unlike the case-insensitive check in BuildConnectionsPopup.
		/// </summary>
		public string connection
		{
			set
			{
				// The popup is null until the constructor creates it, so a set before then only
				// stores the name.
				if (_connectionPopupButton != null) 
				{
					foreach (XtremeCommandBars.CommandBarButton button in _connectionPopupButton.CommandBar.Controls) {
						if (button.Caption == value) {
							button.Checked = true;
						}
						if (button.Caption == _connection)
						{
							button.Checked = false;
						}
					}
				}
				_connection = value;
			}
			get
			{
				return _connection;
			}
		}
		private string _connection;
		#region Constructors and destructors

		public DDWrapForm(object obj)
		{
			InitializeComponent();
			try  
			{
				// If obj does not implement ICCBase the cast throws, the catch below shows the
				// message, and the form opens with only its designer controls.
				_object = (ICCBase)obj;
                SuspendLayout();




                this.ddTreeControl1 = new DataDictionaryTree.DDTreeControl.DDTreeControl();
				this.splitContainer1.Panel1.Controls.Add(this.ddTreeControl1);
				// The tree gets its project before LoadConnections, which reads the project's
				// connections.
				this.ddTreeControl1.CCSProject = _object.project;
				this.ddTreeControl1.Name = "ddTreeControl1";
				this.ddTreeControl1.TabIndex = 0;
				this.ddTreeControl1.Dock = DockStyle.Fill;

				this.ddTreeControl1.LoadConnections();

				ddTreeControl1.Parent = this.splitContainer1.Panel1;
				ddTreeControl1.AutoSize = true;
				ddTreeControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
				ddTreeControl1.Visible = true;
				ddTreeControl1.Size = splitContainer1.Panel1.ClientSize;
				this.ddTreeControl1.Invalidate(true);

                // The editor is given this same wrapper instance below, so tree and editor work on
                // one object model.
                this._OMW = ddTreeControl1.OMWrapper;


                this.ddEditor = new DD.AxContainer();
                this.ddEditor.OMWrapper = this.ddTreeControl1.OMWrapper;
                this.splitContainer1.Panel2.Controls.Add(this.ddEditor);
                this.ddEditor.Name = "ddEditor";
                this.ddEditor.TabIndex = 1;
                this.ddEditor.Dock = DockStyle.Fill;

                this.ddEditor.AutoSize = true;
                this.ddEditor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                // The editor is left visible so that it is created with the form and makes its
                // editor window (a hidden control never loads); timer2 then hides it while it has
                // no open tab and shows it again when one opens.



                // set theme
                IOptionsData optData = (IOptionsData)_object.Application.options;
				string skin = optData.get_item("General", "Theme");

				XtremeCommandBars.CommandBarsGlobalSettings global = new XtremeCommandBars.CommandBarsGlobalSettingsClass();

				// The trailing backslash is needed because the resource file name is appended
				// directly to the executable's folder.
				string path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\";

				// set skin
				global.ResourceFile = path + @"Office2007.dll";



				// Refresh paint style
				this.axCommandBars1.PaintManager.RefreshMetrics();
				this.axCommandBars1.RecalcLayout();


	
				// Icons are registered under the command ids before the buttons with those ids are
				// added to the ribbon.
				axCommandBars1.AddIconHandle((int)Resource.Save.Handle, ID.ID_SAVE_AND_CLOSE, 0, true);
				axCommandBars1.AddIconHandle((int)Resource.VQB_OpenConnetions.Handle, ID.ID_OPEN_CONNECTION, 0, true);
				axCommandBars1.AddIconHandle((int)Resource.VQB_RefreshConnection.Handle, ID.ID_REFRESH, 0, true);
				axCommandBars1.AddIconHandle((int)Resource.LoadDDFrom.Handle, ID.ID_IMPORT, 0, true);
				axCommandBars1.AddIconHandle((int)Resource.SaveDDAs.Handle, ID.ID_EXPORT, 0, true);
				axCommandBars1.AddIconHandle((int)Resource.DataScheme.Handle, ID.ID_RELATIONSHIP, 0, true);
				axCommandBars1.AddIconHandle((int)Resource.relations_reset.Handle, ID.ID_RELATION_RESET, 0, true);
				axCommandBars1.AddIconHandle((int)Resource.suggest.Handle, ID.ID_RELATION_SUGGEST, 0, true);


				this.axCommandBars1.PaintManager.RefreshMetrics();
				this.axCommandBars1.RecalcLayout();

				// set ribbon
				ribbonBar = this.axCommandBars1.AddRibbonBar("The Ribbon");

				ribbonBar.EnableDocking(XTPToolBarFlags.xtpFlagStretched);
				ribbonBar.Customizable = false;
				ribbonBar.ShowQuickAccess = false;
				ribbonBar.AllowQuickAccessCustomization = false;
				ribbonBar.AllowMinimize = false;

				ribbonBar.CommandBars.Options.ShowKeyboardTips = true;

				ribbonBar.EnableFrameTheme();

				// Translate returns the key unchanged when no translation service is available, so
				// captions then show the raw keys.
				XtremeCommandBars.RibbonTab tabMain = ribbonBar.InsertTab(0, Translate("IDE_MU_TabVQB"));
				tabMain.Id = ID.ID_TAB;

				// save group
				XtremeCommandBars.RibbonGroup groupMain = tabMain.Groups.AddGroup(Translate("IDE_MU_GroupVQBSave"), ID.ID_GROUP_SAVE);

				CommandBarButton button = (CommandBarButton)groupMain.Add(XTPControlType.xtpControlButton, ID.ID_SAVE_AND_CLOSE, Translate("IDE_MU_VQBSaveAndClose"), false, false);
				button.Style = XTPButtonStyle.xtpButtonIconAndCaptionBelow;

				// connections group
				XtremeCommandBars.RibbonGroup groupConnections = tabMain.Groups.AddGroup(Translate("IDE_MU_GroupDDConnection"), ID.ID_GROUP_CONNECTIONS);

				this._connectionPopupButton = (CommandBarPopup)groupConnections.Add(XTPControlType.xtpControlButtonPopup, ID.ID_OPEN_CONNECTION, Translate("IDE_MU_VQBConnections"), false, false);
				// At this point no connection name has been set yet, so no popup item is checked;
				// the connection setter checks one later.
				BuildConnectionsPopup();

				button = (CommandBarButton)groupConnections.Add(XTPControlType.xtpControlButton, ID.ID_REFRESH, Translate("IDE_MU_VQBRefreshConnection"), false, false);
				button.Style = XTPButtonStyle.xtpButtonIconAndCaptionBelow;

				button = (CommandBarButton)groupConnections.Add(XTPControlType.xtpControlButton, ID.ID_IMPORT, Translate("IDE_MU_LoadDDFrom"), false, false);
				button.Style = XTPButtonStyle.xtpButtonIconAndCaptionBelow;

				button = (CommandBarButton)groupConnections.Add(XTPControlType.xtpControlButton, ID.ID_EXPORT, Translate("IDE_MU_SaveDDAs"), false, false);
				button.Style = XTPButtonStyle.xtpButtonIconAndCaptionBelow;

				this._relation = (CommandBarButton)groupConnections.Add(XTPControlType.xtpControlButton, ID.ID_RELATIONSHIP, Translate("IDE_MU_DataScheme"), false, false);
				_relation.Style = XTPButtonStyle.xtpButtonIconAndCaptionBelow;

                // relation
                XtremeCommandBars.RibbonGroup groupRelation = tabMain.Groups.AddGroup(Translate("IDE_MU_GroupRelation"), ID.ID_GROUP_RELATION);

				this._rel_suggest = (CommandBarButton)groupRelation.Add(XTPControlType.xtpControlButton, ID.ID_RELATION_SUGGEST, Translate("IDE_MU_GroupRelationSuggest"), false, false);
				// The suggest and reset buttons stay disabled until ID_RELATIONSHIP opens the
				// relations diagram.
				_rel_suggest.Enabled = false;

				this._rel_reset = (CommandBarButton)groupRelation.Add(XTPControlType.xtpControlButton, ID.ID_RELATION_RESET, Translate("IDE_MU_GroupRelationReset"), false, false);
				_rel_reset.Enabled = false;




				// The designer sets Text to the key "IDE_MU_DDViewTab", which is translated here.
				Text = Translate(Text);

                ResumeLayout(false);

                ddEditor.Save();
            }
            catch (Exception ex)
			{
				// Any failure during construction is only shown to the user. The constructor still
				// returns, which is why the handlers test ddEditor and ddTreeControl1 for null.
				MessageBox.Show(ex.Message);
			}
		}
		#endregion
		/// <summary>
		/// Produces the editor's data dictionary as a string for the chosen connection;
		/// save-and-close passes the result to the application's object model.
		/// </summary>
		public string ExportDD()
		{
			if (string.IsNullOrEmpty(_connection))
			{
				_connection = ddTreeControl1.CurrentConnection;
			}
			return ddEditor.ExportDDToString(_connection);
		}



		#region Helpers
		/// <summary>
		/// Configures available connections in comand bar popup
		/// </summary>
		private void BuildConnectionsPopup()
		{
			// Clearing first lets the popup be rebuilt without duplicate items.
			_connectionPopupButton.CommandBar.Controls.DeleteAll();

			ICCCollection connectionsArray = _object.Application.project.get_Collection("Connections");

			if (connectionsArray != null)
			{
				int count = connectionsArray.Count;
				// The collection is 1-based. For i = 1 the icon and command id is 300, for i = 2
				// it is 301.
				for (int i = 1; i <= connectionsArray.Count; i++)
				{
					int iconID = ID.ID_CONNECTION_FIRST+(i-1);

					// The old icon is removed before the new handle is added under the same id.
					axCommandBars1.Icons.RemoveIcon(iconID); // clean icon before populate it

					XtremeCommandBars.CommandBarButton button;

					ICCBase connection = (ICCBase)connectionsArray[i];
					string name = connection.getProperty("name");

					button = (CommandBarButton)_connectionPopupButton.CommandBar.Controls.Add(XTPControlType.xtpControlButton, iconID, name, false, false);
					axCommandBars1.AddIconHandle((int)Resource.VQB_OpenConnetions.Handle, iconID, 0, true);

					// The case-insensitive match means "Sales" checks the item for a stored name
					// of "sales".
					if (string.Compare(name, _connection, true) == 0)
					{
						button.Checked = true;
					}

				}
			}
		}

		/// <summary>
		/// Translates passed engstr to local langauge
		/// </summary>
		/// <param name="s">English based string</param>
		/// <returns>translated string</returns>
		private string Translate(string s)
		{
			// The translation service is fetched lazily. A failure is swallowed and _translation
			// stays null, so the next call tries again.
			if (_translation == null)
			{
				try 
				{
					_translation = (ICCTranslations)_object.Application.Translations;
				} 
				catch (Exception)
				{
				}
			}

			if (_translation==null)
			{
				return s;
			}

			return _translation.get_resourceString(s);
		}


		#endregion
		#region Events
		/// <summary>
		/// Resize the dialog
		/// </summary>
		private void axCommandBars1_ResizeEvent(object sender, EventArgs e)
		{
			int left = 0, right = 0, top = 0, bottom = 0;
			// GetClientRect returns the area left below the ribbon. With top 120 and bottom 573,
			// the split container starts at 120 and is 453 high.
			this.axCommandBars1.GetClientRect(ref left, ref top, ref right, ref bottom);

			this.splitContainer1.Left = 0;
			this.splitContainer1.Top = top;
			this.splitContainer1.Width = this.ClientRectangle.Width;
			this.splitContainer1.Height = bottom - top;

			if (this.ddEditor != null)
			{
				this.ddEditor.Invalidate(true);
			}
			if (this.ddTreeControl1 != null)
			{
				ddTreeControl1.Size = splitContainer1.Panel1.ClientSize;
				this.ddTreeControl1.Invalidate(true);
			}
		}




		/// <summary>
		/// Starting folder and file for the import and export dialogs. If the project's lastDDFile
		/// is set, "C:\dd\a.xml" gives path "C:\dd" and file "a.xml". Otherwise the folder comes
		/// from the project's Path and the file is empty. Returns false only when there is no host
		/// object.
		/// </summary>
		private bool GetPathAndFile(out string retPath, out string retFile)
		{
			retPath = retFile = null;

			if (_object == null)
			{
				return false;
			}

			string file = "";
			string path = _object.Application.project.getProperty("lastDDFile");
			if (path.Length != 0)
			{ 
				// get file name 
				file = System.IO.Path.GetFileName(path);
			}
			else
			{
				// get project path
				path = _object.Application.project.Path;
			}



			retPath = System.IO.Path.GetDirectoryName(path);
			retFile = file;

			return true;
		}

		private void Import()
		{
			try 
			{
				string filter = Translate("IDE_MU_DDFileFilter");

				string path, file;
				if (!GetPathAndFile(out path, out file))
				{
					return;
				}



				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Title = Translate("IDE_MU_ImportDDFile");
				dlg.FileName = file; 
				dlg.DefaultExt = "xml";
				// The last character of the translated filter string is dropped before it is
				// assigned as the dialog filter.
				dlg.Filter = filter.Substring(0, filter.Length - 1);
				dlg.InitialDirectory = path;
				dlg.RestoreDirectory = true;
				dlg.CheckFileExists = true;
				dlg.ShowReadOnly = false;

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// Storing the chosen file in lastDDFile makes the next import or export dialog
					// start there.
					_object.Application.project.putProperty("lastDDFile", dlg.FileName);

                    if (string.IsNullOrEmpty(_connection))
                    {
                        _connection = ddTreeControl1.CurrentConnection;
                    }
                    // The data dictionary file is loaded into the editor for the current
                    // connection, filled from the tree first if the name is empty.
                    ddEditor.ImportDDFile(dlg.FileName, _connection);
				}
			}
			catch (System.Exception ex) 
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}



		private void Export()
		{
			string filter = Translate("IDE_MU_DDFileFilter");

			string path, file;
			if (!GetPathAndFile(out path, out file))
			{
				return;
			}



			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Title = Translate("IDE_MU_ExportDDFile");
			dlg.FileName = file; 
			dlg.DefaultExt = "xml";
			dlg.Filter = filter.Substring(0, filter.Length - 1);
			dlg.InitialDirectory = path;
			dlg.RestoreDirectory = true;

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
                if (string.IsNullOrEmpty(_connection))
                {
                    _connection = ddTreeControl1.CurrentConnection;
                }
                // The editor writes the data dictionary for the resolved connection to the chosen
                // file.
                ddEditor.ExportDDFile(dlg.FileName, _connection);
			}
		}
		/// <summary>
		/// Dispatches every ribbon command by control id. Connection popup items have no case of
		/// their own and reach the default branch.
		/// </summary>
		private void axCommandBars1_Execute (object sender, AxXtremeCommandBars._DCommandBarsEvents_ExecuteEvent e)
		{
			switch(e.control.Id)
			{
				case ID.ID_REFRESH:
                    if (ddEditor != null)
                    {
                        // Only an open query builder takes the command. Otherwise the connection
                        // itself is refreshed through the project, as the query builder's refresh
                        // does; its ConnectionRefreshed event reloads the tree and the editor.
                        string name = !string.IsNullOrEmpty(_connection) ? _connection : ddTreeControl1.CurrentConnection;
                        if (!ddEditor.executeCmd(CCVQBCMDID.CMD_REFRESHCONNECTION, "") && name != null)
                        {
                            _object.project.putProperty("connection", name);
                            ((CCDB.IConnections)_object.project.connections).Refresh(_object.project);
                        }
                    }
					break;
				case ID.ID_IMPORT:
					this.Import();
					break;
				case ID.ID_EXPORT:
					this.Export();
					break;
				case ID.ID_RELATIONSHIP:
					// Toggles the relations diagram. timer1 runs while the diagram is open, so the
					// button state is reset if the diagram is closed inside the editor.
					if (ddEditor != null)
					{
						if (!ddEditor.IsDataSchemeOpened())
						{
							ddEditor.OpenDataRelationsDiagram();
							e.control.Checked = true;
							_rel_reset.Enabled = true;
							_rel_suggest.Enabled = true;
							timer1.Enabled = true;
						}
						else
						{
							ddEditor.CloseDataScheme();
							e.control.Checked = false;
							_rel_reset.Enabled = false;
							_rel_suggest.Enabled = false;
							timer1.Enabled = false;
						}
					}
					break;
				case ID.ID_SAVE_AND_CLOSE:
                    // The editor is saved only when the shared wrapper reports changes. Its
                    // exported string is then loaded into the application's object model under the
                    // same connection before the form closes.
                    if (ddTreeControl1.OMWrapper.IsDirty())
                    {
                        ddEditor.Save();
                    }
					if (_object.Application.DDObjectModel != null)
					{
                        string s = ExportDD();
						((DD.GUI.COblectModelWrapper)_object.Application.DDObjectModel).ImportFromStringHandler(s, _connection);
                    }
					Close();
					break;
				case ID.ID_RELATION_SUGGEST:
					// The diagram is opened first so suggest and reset always act on an open
					// diagram.
					ddEditor.OpenDataRelationsDiagram();
					ddEditor.RelationsSuggest();	
					break;
				case ID.ID_RELATION_RESET:
					ddEditor.OpenDataRelationsDiagram();
					ddEditor.RelationsReset();	
					break;
				default:
#region ID_CONNECTION_FIRST
                    // The id maps back to a collection position: id 302 gives index 2, which reads
                    // collection item 3.
                    if ((e.control.Id >= ID.ID_CONNECTION_FIRST)&& (e.control.Id <= ID.ID_TAB))
				{
                        int index = e.control.Id - ID.ID_CONNECTION_FIRST;

					if (_object == null)
					{
						return;
					}

					// The collection is read again at click time, so the index refers to its
					// current order.
					CCCollection connectionsArray = _object.Application.project.get_Collection("Connections");

                    ICCBase connection = (ICCBase)connectionsArray[index + 1]; // NOTE: count from collection form 1
					if (connection != null)
					{
						// The tree switches first; the property setter then moves the check mark
						// in the popup.
						ddTreeControl1.CurrentConnection = connection.Name;
						this.connection = connection.Name;
					}
				}
#endregion
					break;
			}
		}

		/// <summary>
		/// Runs every 250 ms while the diagram is open. When the editor no longer reports an open
		/// diagram, the button is unchecked, the relation buttons are disabled and the timer stops
		/// itself.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (_relation.Checked && !ddEditor.IsDataSchemeOpened())
			{
				_relation.Checked = false;
				_rel_reset.Enabled = false;
				_rel_suggest.Enabled = false;
				timer1.Enabled = false;
			}
		}

		private void DDWrapForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            // The shared wrapper leaves dialog mode before the controls are disposed. Both
            // controls drop their reference to it so that disposing them does not affect the
            // wrapper. Without a host object the form opened empty and has no wrapper.
            if (_OMW != null)
            {
                _OMW.DialogMode = false;
            }

			// timer2 is stopped before the editor is disposed, so its tick does not run against a
			// disposed editor.
			timer2.Enabled = false;
			if (ddEditor != null)
			{
				ddEditor.OMWrapper = null;
				ddEditor.Dispose();
			}
			if (ddTreeControl1 != null)
			{
				ddTreeControl1.OMWrapper = null;
				ddTreeControl1.CCSProject = null;
				ddTreeControl1.Dispose();
			}
		}

		/// <summary>
		/// Runs every 250 ms for the form's whole life. It changes Visible only when the state
		/// differs, hiding the editor while it has no open tab.
		/// </summary>
		private void timer2_Tick(object sender, EventArgs e)
		{
			if (ddEditor != null)
			{
				if (ddEditor.IsTabEmpty())
				{
					// show tree
					if (ddEditor.Visible)
					{
						ddEditor.Visible = false;
					}
				}
				else
				{
					// show work area and splitter
					if (!ddEditor.Visible)
					{
						ddEditor.Visible = true;
					}
				}
			}
		}

		/// <summary>
		/// Repeats the ribbon-resize layout when the form resizes. It returns early while the
		/// command bar or the tree does not exist.
		/// </summary>
		private void DDWrapForm_Resize(object sender, EventArgs e)
		{
			if (axCommandBars1 == null)
			{
				return;
			}
			if (ddTreeControl1 == null)
			{
				return;
			}



			int left = 0, right = 0, top = 0, bottom = 0;
			axCommandBars1.GetClientRect(ref left, ref top, ref right, ref bottom);

			this.splitContainer1.Left = 0;
			this.splitContainer1.Top = top;
			this.splitContainer1.Width = this.ClientRectangle.Width;
			this.splitContainer1.Height = bottom - top;

			this.splitContainer1.Invalidate();
			if (ddEditor != null)
			{
				this.ddEditor.Invalidate(true);
			}

		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container owns both timers, so they are disposed here along with it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DDWrapForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.axCommandBars1 = new AxXtremeCommandBars.AxCommandBars();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axCommandBars1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.splitContainer1.Location = new System.Drawing.Point(131, 183);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new System.Drawing.Size(481, 242);
            this.splitContainer1.SplitterDistance = 127;
            this.splitContainer1.TabIndex = 2;
            // 
            // axCommandBars1
            // 
            this.axCommandBars1.Enabled = true;
            this.axCommandBars1.Location = new System.Drawing.Point(70, 21);
            this.axCommandBars1.Name = "axCommandBars1";
            this.axCommandBars1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCommandBars1.OcxState")));
            this.axCommandBars1.Size = new System.Drawing.Size(24, 24);
            this.axCommandBars1.TabIndex = 3;
            this.axCommandBars1.TabStop = false;
            this.axCommandBars1.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.axCommandBars1_Execute);
            this.axCommandBars1.ResizeEvent += new System.EventHandler(this.axCommandBars1_ResizeEvent);
            // 
            // timer1
            // 
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Interval = 250;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // DDWrapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.axCommandBars1);
            this.Controls.Add(this.splitContainer1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "DDWrapForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "IDE_MU_DDViewTab";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DDWrapForm_FormClosing);
            this.Resize += new System.EventHandler(this.DDWrapForm_Resize);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axCommandBars1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}

 

}
