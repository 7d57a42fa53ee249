/*
 * Windows Forms user control that hosts the CodeCharge ActiveX source editor and adds its own edit
 * context menu. SetCodeCharge binds the editor to a project's application and language. The
 * editor's context-menu event opens the menu strip. Each time the strip opens, every item is
 * enabled or disabled from the editor's QueryStatus. Each item's click sends the matching command
 * id to ExecCommand.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CodeEditor : UserControl
    {
        #region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _mnuItemAddAction;
        private System.Windows.Forms.ContextMenuStrip _cmnuAction;
        private System.Windows.Forms.ToolStripMenuItem _mnuItemRemoveAction;
        private AxCCEDITORLib.AxCCEditor _axCCEditor;
        private System.Windows.Forms.ContextMenuStrip cmnuCodeEditor;
        private System.Windows.Forms.ToolStripMenuItem mnuItemUndo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuItemCut;
        private System.Windows.Forms.ToolStripMenuItem mnuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem mnuItemDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuItemSelectAll;
        /// <summary>
        /// Last project accepted by SetCodeCharge; later calls with a non-project argument reuse
        /// it.
        /// </summary>
        private CCPROJECTLib.ICCProject _project;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code: builds the menu items, docks the ActiveX editor to fill the control,
        /// restores its saved OcxState and hooks the editor's OnContextMenu event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeEditor));
            this._mnuItemAddAction = new System.Windows.Forms.ToolStripMenuItem();
            this._cmnuAction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._mnuItemRemoveAction = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this._axCCEditor = new AxCCEDITORLib.AxCCEditor();
            this.cmnuCodeEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._axCCEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // cmnuCodeEditor
            // 
            this.cmnuCodeEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemUndo,
            this.toolStripSeparator1,
            this.mnuItemCut,
            this.mnuItemCopy,
            this.mnuItemPaste,
            this.mnuItemDelete,
            this.toolStripSeparator2,
            this.mnuItemSelectAll});
            this.cmnuCodeEditor.Name = "cmnuCodeEditor";
            this.cmnuCodeEditor.Size = new System.Drawing.Size(129, 148);
            this.cmnuCodeEditor.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuCodeEditor_Opening);
            // 
            // mnuItemUndo
            // 
            this.mnuItemUndo.Name = "mnuItemUndo";
            this.mnuItemUndo.Size = new System.Drawing.Size(128, 22);
            this.mnuItemUndo.Text = "Undo";
            this.mnuItemUndo.Click += new System.EventHandler(this.mnuItemUndo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(125, 6);
            // 
            // mnuItemCut
            // 
            this.mnuItemCut.Name = "mnuItemCut";
            this.mnuItemCut.Size = new System.Drawing.Size(128, 22);
            this.mnuItemCut.Text = "Cut";
            this.mnuItemCut.Click += new System.EventHandler(this.mnuItemCut_Click);
            // 
            // mnuItemCopy
            // 
            this.mnuItemCopy.Name = "mnuItemCopy";
            this.mnuItemCopy.Size = new System.Drawing.Size(128, 22);
            this.mnuItemCopy.Text = "Copy";
            this.mnuItemCopy.Click += new System.EventHandler(this.mnuItemCopy_Click);
            // 
            // mnuItemPaste
            // 
            this.mnuItemPaste.Name = "mnuItemPaste";
            this.mnuItemPaste.Size = new System.Drawing.Size(128, 22);
            this.mnuItemPaste.Text = "Paste";
            this.mnuItemPaste.Click += new System.EventHandler(this.mnuItemPaste_Click);
            // 
            // mnuItemDelete
            // 
            this.mnuItemDelete.Name = "mnuItemDelete";
            this.mnuItemDelete.Size = new System.Drawing.Size(128, 22);
            this.mnuItemDelete.Text = "Delete";
            this.mnuItemDelete.Click += new System.EventHandler(this.mnuItemDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(125, 6);
            // 
            // mnuItemSelectAll
            // 
            this.mnuItemSelectAll.Name = "mnuItemSelectAll";
            this.mnuItemSelectAll.Size = new System.Drawing.Size(128, 22);
            this.mnuItemSelectAll.Text = "Select All";
            this.mnuItemSelectAll.Click += new System.EventHandler(this.mnuItemSelectAll_Click);
            // 
            // _axCCEditor
            // 
            this._axCCEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._axCCEditor.Enabled = true;
            this._axCCEditor.Location = new System.Drawing.Point(0, 0);
            this._axCCEditor.Name = "_axCCEditor";
            this._axCCEditor.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_axCCEditor.OcxState")));
            this._axCCEditor.Size = new System.Drawing.Size(710, 541);
            this._axCCEditor.TabIndex = 0;
            this._axCCEditor.OnContextMenu += new AxCCEDITORLib._DCCEditorEvents_OnContextMenuEventHandler(this._axCCEditor_OnContextMenu);
            // 
            // cmnuCodeEditor
            // 
            this.cmnuCodeEditor.Name = "cmnuCodeEditor";
            this.cmnuCodeEditor.Size = new System.Drawing.Size(153, 26);
            // 
            // CodeEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._axCCEditor);
            this.Name = "CodeEditor";
            this.Size = new System.Drawing.Size(710, 541);
            ((System.ComponentModel.ISupportInitialize)(this._axCCEditor)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors

        public CodeEditor()
        {
            InitializeComponent();
        }
        #endregion

        #region Events

        /// <summary>
        /// The editor raises its own context-menu event, and its position is passed straight to
        /// Show(x, y), which treats the values as screen coordinates.
        /// </summary>
        private void _axCCEditor_OnContextMenu(object sender, AxCCEDITORLib._DCCEditorEvents_OnContextMenuEvent e)
        {
            cmnuCodeEditor.Show(e.xPos, e.yPos);
        }
        #endregion

        #region Member functions

        /// <summary>
        /// Only a CCPROJECTLib.ICCProject replaces the stored project, and any other object keeps
        /// the previous one. If no project was ever stored, the editor is left untouched.
        /// </summary>
        public void SetCodeCharge(object project)
        {
            if (project is CCPROJECTLib.ICCProject)
                _project = (CCPROJECTLib.ICCProject)project;

            if (_project == null)
                return;

            // Set the code charge application instance of the source editor
            _axCCEditor.SetCodeCharge(_project.Application);


            // Retrieve the current project language from the codecharge project
            // and set the editor accordingly
            _axCCEditor.SetLang(_project.getProperty("language"));

            // Setup the editor to be used as an 'standalone' instance
            _axCCEditor.UseStandalone(true);
            // Once the editor is bound to the project, any text it holds is cleared.
            _axCCEditor.Ctltext = "";
        }
        #endregion
        #region Clipboard utility methods

        // CodeWith.EDIT constants
        private const int CWCMD_COPY = 5002;
        private const int CWCMD_CUT = 5003;
        private const int CWCMD_DELETE = 5004;
        private const int CWCMD_PASTE = 5032;
        private const int CWCMD_UNDO = 5049;
        private const int CWCMD_SELECTALL = 5035;
        /// <summary>
        /// QueryStatus returns a status code, and a command counts as enabled only when that code
        /// is exactly this value.
        /// </summary>
        private const int CWCMDF_ENABLED = 3;

        /// <summary>
        /// Runs every time the menu opens, so the item states follow the editor's current
        /// selection, clipboard and undo history.
        /// </summary>
        private void cmnuCodeEditor_Opening(object sender, CancelEventArgs e)
        {
            mnuItemUndo.Enabled = _axCCEditor.QueryStatus(CWCMD_UNDO) == CWCMDF_ENABLED;
            mnuItemCopy.Enabled = _axCCEditor.QueryStatus(CWCMD_COPY) == CWCMDF_ENABLED;
            mnuItemCut.Enabled = _axCCEditor.QueryStatus(CWCMD_CUT) == CWCMDF_ENABLED;
            mnuItemDelete.Enabled = _axCCEditor.QueryStatus(CWCMD_DELETE) == CWCMDF_ENABLED;
            mnuItemPaste.Enabled = _axCCEditor.QueryStatus(CWCMD_PASTE) == CWCMDF_ENABLED;
            mnuItemSelectAll.Enabled = _axCCEditor.QueryStatus(CWCMD_SELECTALL) == CWCMDF_ENABLED;
        }

        /// <summary>
        /// ExecCommand takes an argument by reference that these commands do not need, so a new
        /// empty object and a zero option value are passed. The other menu handlers follow the same
        /// pattern.
        /// </summary>
        private void mnuItemUndo_Click(object sender, EventArgs e)
        {
            object o = new object();
            _axCCEditor.ExecCommand(CWCMD_UNDO, 0, ref o);
        }

        private void mnuItemCut_Click(object sender, EventArgs e)
        {
            object o = new object();
            _axCCEditor.ExecCommand(CWCMD_CUT, 0, ref o);
        }

        private void mnuItemCopy_Click(object sender, EventArgs e)
        {
            object o = new object();
            _axCCEditor.ExecCommand(CWCMD_COPY, 0, ref o);
        }

        private void mnuItemPaste_Click(object sender, EventArgs e)
        {
            object o = new object();
            _axCCEditor.ExecCommand(CWCMD_PASTE, 0, ref o);
        }

        private void mnuItemDelete_Click(object sender, EventArgs e)
        {
            object o = new object();
            _axCCEditor.ExecCommand(CWCMD_DELETE, 0, ref o);
        }

        private void mnuItemSelectAll_Click(object sender, EventArgs e)
        {
            object o = new object();
            _axCCEditor.ExecCommand(CWCMD_SELECTALL, 0, ref o);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Passes straight through to the editor's text, with no caching in this control.
        /// </summary>
        public string Ctltext
        {
            get
            {
                return _axCCEditor.Ctltext;
            }
            set
            {
                _axCCEditor.Ctltext = value;
            }
        }

        /// <summary>
        /// Collapses the selection, moves the cursor to the start and empties the text. The
        /// modified flag is reset last, so the clearing itself does not show as an unsaved change.
        /// </summary>
        public void Clean()
        {
            _axCCEditor.SetSel(0, 1, false);
            _axCCEditor.SetCursorPosition(0, 0);
            _axCCEditor.Ctltext = "";
            _axCCEditor.modified = false;
        }
        /// <summary>
        /// The window handle is converted to int and then to uint, and the second conversion keeps
        /// the bit pattern; for example, -2 becomes 4294967294.
        /// </summary>
        public uint EditorHandle
        {
            get
            {
                return (uint)(int)_axCCEditor.Handle;
            }
        }
        #endregion
    }
}
