namespace DD.GUI
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    #endregion Using Directives

    /// <summary>
    /// A Class that handle CodeEditor ActiveX object instances for the events
    /// </summary>
    [ComVisible(false)]
    public class CodeEditorController : UserControl
    {
        private object _project = null;
        private CodeEditor _currentEditor = null;
        private System.ComponentModel.IContainer components = null;
        public List<CodeEditor> _customCodeEditors = new List<CodeEditor>();
        /// <summary>
        /// Initializes a new instance of the CodeEditorController class.
        /// </summary>
        public CodeEditorController()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Select an instance of a CodeEditor
        /// If this instance exist the selection is made. 
        /// If not a new instance will be create and linked to the action.
        /// </summary>
        /// <param name="action">Action associated to CodeEditor</param>
        public void SelectCodeEditor(DDAction action)
        {
            bool codeEditorExist = false;
            foreach (CodeEditor editor in _customCodeEditors)
            {
                // Editors are matched by reference to the action object stored in Tag.
                if (editor.Tag == action)
                {
                    _currentEditor = editor;
                    if (!editor.Visible) editor.Visible = true;
                    codeEditorExist = true;
                    break;
                }
            }
            if (!codeEditorExist)
            {
                // An unknown action gets its own editor, which is kept in the list and reused when
                // the action is selected again.
                _currentEditor = InsertCodeEditor();
                _currentEditor.Tag = action;
            }
            // All editors except the selected one are hidden, so only one fills the control at a
            // time.
            foreach (CodeEditor codeEditor in _customCodeEditors)
            {
                if (codeEditor.Tag != action)
                {
                    codeEditor.Visible = false;
                }
            }
        }

        /// <summary>
        /// Create and insert a Codeditor instance
        /// </summary>
        /// <returns>Created Instance</returns>
        private CodeEditor InsertCodeEditor()
        {
            this.SuspendLayout();
            CodeEditor newEditor = new CodeEditor();
            newEditor.Dock = DockStyle.Fill;
            newEditor.Location = new System.Drawing.Point(0, 0);
            newEditor.Margin = new Padding(0);
            newEditor.Name = "eventsTab";
            // Each new editor takes the next tab index, equal to the number of editors created
            // before it.
            newEditor.TabIndex = _customCodeEditors.Count;
            this.Controls.Add(newEditor);
            this.ResumeLayout(false);
            _customCodeEditors.Add(newEditor);
            // The editor receives the project stored at this point; SetCodeCharge later pushes a
            // new project to every existing editor.
            newEditor.SetCodeCharge(_project);
            return newEditor;
        }

        /// <summary>
        /// Gets the editor Handle
        /// </summary>
        public uint EditorHandle
        {
            get
            {
                CodeEditor editor = ActiveEditor;
                if (editor == null)
                {
                    // With no editor selected, the handle of this control is returned instead.
                    return (uint)this.Handle.ToInt32();
                }
                return editor.EditorHandle;
            }
        }

        /// <summary>
        /// Gets the acive CodeEditor instance
        /// </summary>
        private CodeEditor ActiveEditor
        {
            get { return _currentEditor; }
        }

        /// <summary>
        /// Get or set actions script.
        /// </summary>
        public string CodeText
        {
            get
            {
                CodeEditor editor = ActiveEditor;
                if (editor == null)
                {
                    // Without an active editor the getter yields an empty string and the setter
                    // discards the value.
                    return "";
                }
                return editor.Ctltext;
            }
            set
            {
                CodeEditor editor = ActiveEditor;
                if (editor == null) return;
                editor.Ctltext = value;
            }
        }

        /// <summary>
        /// Set the Project to get information from it.
        /// This can't be null and must be a ICCProject
        /// </summary>
        /// <param name="project">Project instance</param>
        public void SetCodeCharge(object project)
        {
            _project = project;
            foreach (CodeEditor editor in _customCodeEditors)
            {
                editor.SetCodeCharge(_project);
            }
        }

        /// <summary>
        /// Used to set or get the action linked to current CodeEditor.
        /// </summary>
        public object TagAction
        {
            get
            {
                if (_currentEditor != null)
                    return _currentEditor.Tag;
                return null;
            }
            set
            {
                // Retagging the current editor changes which action SelectCodeEditor will match it
                // to.
                if (_currentEditor != null)
                    _currentEditor.Tag = (object)value;
            }
        }

        /// <summary>
        /// Clean CodeEditor instances
        /// </summary>
        public void Clean()
        {
            // Selecting a null action hides any editor whose Tag is not null and creates a new
            // untagged editor when none exists, so editors are kept rather than removed.
            SelectCodeEditor(null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CodeEditorController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CodeEditorController";
            this.Size = new System.Drawing.Size(670, 514);
            this.ResumeLayout(false);
        }
    }
}
