/*
 * User control that hosts the AxCCVQB ActiveX control to edit one query. The query is identified
 * by an access path: its last segment is the query name, and the segments before it locate the
 * owning entry in the object-model wrapper. The constructor looks up the Query element under that
 * entry's QueriesXml and keeps its XML, or a new empty Query. The Load handler passes that XML to
 * the control; XmlVQB reads it back, and RefreshXml reloads it. Handlers attached to the wrapper
 * in the constructor are detached again in Dispose.
 */
namespace DD.GUI
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using CCDB;
    using DD.GUI.CcsOM;
    using System.Collections.Generic;
    using DD.GUI.Dialogs;
    using AxCCVQBLib;

    //The class to represent parent visual control of qbe ccapplication.
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VQBContainerForm : UserControl
    {
        /// <summary>
        /// Passed to setXml only in the Load handler; RefreshXml asks the wrapper for the project
        /// object instead.
        /// </summary>
        private object _cProject;
        private String _connectionName;
        /// <summary>
        /// Private copy of the path; OMW_OnEntryNameChanged replaces its last segment when the
        /// query is renamed.
        /// </summary>
        private List<String> _accessPath;
        private COblectModelWrapper OMWrapper;
        public event OnEditChanged EditChanged;
        public bool IsNew;
        /// <summary>
        /// XML passed to the control. The XmlVQB getter overwrites it with the control's current
        /// XML.
        /// </summary>
        private String _xmlVQB = "";
        /// <summary>
        /// 0 unless the constructor finds sourceType "Procedure" (1) or "SQL" (2). SetEditMode
        /// later replaces it with whatever index it is given.
        /// </summary>
        private int _editMode = 0;

        public VQBContainerForm(
            object cProject,
            String connectionName,
            COblectModelWrapper oblectModelWrapper,
            List<string> accessPath)
        {
            InitializeComponent();
            Visible = false;
            _connectionName = connectionName;
            _cProject = cProject;
            OMWrapper = oblectModelWrapper;
            
            OMWrapper.FieldNameChanged += new RetValVoidListStringParams(OMW_OnEntryNameChanged);
            OMWrapper.AttributeChanged += new OnAttributeChanged(OMWrapper_AttributeChanged);
            
            // For example, ["cat","sch","orders","Q1"] gives the owner path ["cat","sch","orders"]
            // and the query name "Q1". An empty path throws ArgumentOutOfRangeException at
            // RemoveAt.
            _accessPath = new List<string>(accessPath);
            List<String> queryAccessPath = new List<string>(accessPath);
            queryAccessPath.RemoveAt(queryAccessPath.Count - 1);
            BaseEntry tableSchema = OMWrapper.GetEntry(queryAccessPath);
            String queryName = _accessPath[_accessPath.Count - 1];
            if (tableSchema != null && tableSchema.QueriesXml != null)
            {
                String query = "Query[@name='" + queryName + "']";
                XmlNode queryNode = tableSchema.QueriesXml.SelectSingleNode(query);
                if (queryNode != null)
                {
                    if (queryNode.Attributes != null && queryNode.Attributes.GetNamedItem("sourceType") != null)
                    {
                        string sourceType = queryNode.Attributes.GetNamedItem("sourceType").Value;
                        if (!string.IsNullOrEmpty(sourceType))
                        {
                            // Any other sourceType value leaves the mode at 0.
                            switch (sourceType)
                            {
                                case "Procedure":
                                    {
                                        this._editMode = 1;
                                        break;
                                    }
                                case "SQL":
                                    {
                                        this._editMode = 2;
                                        break;
                                    }
                            }
                        }
                    }
                    _xmlVQB = queryNode.OuterXml;
                }
                else
                {
                    // No stored query was found, so the form starts from an empty Query element
                    // carrying only the name and is marked new.
                    _xmlVQB = "<Query name=\"" + queryName + "\"></Query>";
                    IsNew = true;
                }
            }
            else
            {
                _xmlVQB = "<Query name=\"" + queryName + "\"></Query>";
                IsNew = true;
            }
            OMWrapper.CollapseTreeNode(_accessPath);
        }

        /// <summary>
        /// Handles changes of attributes
        /// </summary>
        /// <param name="accessPath">Path</param>
        /// <param name="strPropertyName">Attribute</param>
        /// <param name="strPropertyValue">Value</param>
        /// <param name="baseName">Source connection</param>
        void OMWrapper_AttributeChanged(List<string> accessPath,
            string strPropertyName, string strPropertyValue, string baseName)
        {
            if (accessPath.Count < 4)
            {
                return;
            }
            if (!ID.CompareTablePaths(accessPath, _accessPath, true))
            {
                return;
            }
        }

        public int TabsCount
        {
            get
            {
                return axCCVQB.getModeCount();
            }
        }

        public String GetTabCaption(int index)
        {
            return axCCVQB.getModeCaption(index);
        }

        /// <summary>
        /// Returns the control's result directly; _editMode is not changed here.
        /// </summary>
        public bool SetMode(int index)
        {
            return axCCVQB.activateMode(index);
        }

        /// <summary>
        /// Records the index after activating it, so GetEditMode reports the last mode that was
        /// set.
        /// </summary>
        public void SetEditMode(int index)
        {
            axCCVQB.activateEditMode(index);
            _editMode = index;
        }

        public int GetEditMode()
        {
            return this._editMode;
        }

        public Object GetVQBAx()
        {
            return axCCVQB;
        }
        public void Save()
        {
            axCCVQB.save();
        }

        /// <summary>
        /// The control's value is cast to uint before it is passed on, then returned unchanged as
        /// an int.
        /// </summary>
        public int ApplyFocus()
        {
            int fc = axCCVQB.applyFocus();
            ID.SetFocus((uint)fc);
            return fc;
        }

        public void OMW_OnEntryNameChanged(
            List<string> accessPath,
            String newName)
        {
            Logger.Log("OMW_OnEntryNameChanged::begin");
            // Acts only when the renamed path matches this query's full path segment by segment,
            // ignoring case. A rename of an ancestor, which has a shorter path, does not match. On
            // a match, both the stored name and the form caption follow the new name.
            if (accessPath.Count == _accessPath.Count)
            {
                bool eq = true;
                for (int i = 0; i < accessPath.Count; i++)
                {
                    if (!accessPath[i].Equals(_accessPath[i],
                        StringComparison.OrdinalIgnoreCase))
                    {
                        eq = false;
                        break;
                    }
                }
                if (eq)
                {
                    _accessPath[_accessPath.Count - 1] = newName;
                    this.Text = newName;
                }
            }
            Logger.Log("OMW_OnEntryNameChanged::end");
        }

        /// <summary>
        /// get and set for xml
        /// </summary>
        public String XmlVQB
        {
            // Each read fetches the control's current XML and stores it in _xmlVQB. The first
            // node's "name" attribute is then reset to the current query name, so a rename that
            // has not yet reached the control still appears in the result.
            get {
                _xmlVQB = axCCVQB.getXml();
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(_xmlVQB);
                XmlNode qbNode = xDoc.FirstChild;
                if (qbNode != null)
                {
                    if (qbNode.Attributes.GetNamedItem("name") != null)
                    {
                        qbNode.Attributes.GetNamedItem("name").Value = _accessPath[_accessPath.Count - 1];
                    }
                    _xmlVQB = qbNode.OuterXml;
                }
                return _xmlVQB;
            }

            // Only stores the value; the Load handler is the code here that passes _xmlVQB to the
            // control.
            set {
                _xmlVQB = value;
            }
        }

        /// <summary>
        /// Runs ApplyDDChanges first, so the wrapper's entries hold pending changes before the
        /// query is looked up again. Unlike the constructor, this does not re-read sourceType, so
        /// _editMode is kept.
        /// </summary>
        public void RefreshXml()
        {
            if (OMWrapper.ApplyDDChanges != null)
                OMWrapper.ApplyDDChanges.Invoke();
            List<String> queryAccessPath = new List<string>(_accessPath);
            queryAccessPath.RemoveAt(queryAccessPath.Count - 1);
            BaseEntry tableSchema = OMWrapper.GetEntry(queryAccessPath);
            String queryName = _accessPath[_accessPath.Count - 1];
            if (tableSchema != null && tableSchema.QueriesXml != null)
            {
                String query = "Query[@name='" + queryName + "']";
                XmlNode queryNode = tableSchema.QueriesXml.SelectSingleNode(query);
                if (queryNode != null)
                {
                    _xmlVQB = queryNode.OuterXml;
                }
                else
                {
                    _xmlVQB = "<Query name=\"" + queryName + "\"></Query>";
                    IsNew = true;
                }
            }
            else
            {
                _xmlVQB = "<Query name=\"" + queryName + "\"></Query>";
                IsNew = true;
            }
            
            // The dirty flag is saved before setXml and restored after it, so reloading does not
            // change what IsDirty reports.
            bool rememberDirty = axCCVQB.dirty;
            axCCVQB.setXml(OMWrapper.GetProjectObject(), _connectionName, _xmlVQB);
            axCCVQB.dirty = rememberDirty;
        }

        public bool IsDirty
        {
            get
            {
                return axCCVQB.dirty;
            }

            set
            {
                axCCVQB.dirty = value;
            }
        }

        /// <summary>
        /// Called when the form is loaded
        /// </summary>
        /// <param name="sender">object representation of current instance</param>
        /// <param name="e"></param>
        private void VQBContainerForm_Load(object sender, EventArgs e)
        {
            Logger.Log("VQBContainerForm_Load::begin");
            Logger.Log("xml = " + _xmlVQB);
            // Fills the parent's client area when the control is hosted in a parent.
            if (this.Parent != null)
            {
                this.Size = this.Parent.ClientSize;
            }
            this.Text = _accessPath[_accessPath.Count - 1];
            try
            {
                // An exception from setXml is caught and ignored, so loading continues and the
                // dirty flag is still set.
                axCCVQB.setXml(_cProject, _connectionName, _xmlVQB);
            }
            catch (Exception ex)
            {

            }
            // First set to false, then to the wrapper's dirty state, so the control's flag ends
            // equal to the wrapper's.
            axCCVQB.dirty = false;
            axCCVQB.dirty = OMWrapper.IsDirty();
            Logger.Log("VQBContainerForm_Load::end");
        }

        public void ShowAddTablesDialog()
        {
            axCCVQB.showTableDialog();
        }

        public List<string> AccessPath
        {
            get
            {
                return _accessPath;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing a new delegate instance works, because delegates compare equal by target
            // and method.
            OMWrapper.FieldNameChanged -= new RetValVoidListStringParams(OMW_OnEntryNameChanged);
            OMWrapper.AttributeChanged -= new OnAttributeChanged(OMWrapper_AttributeChanged);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Init all the designer objects.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(VQBContainerForm));
            this.axCCVQB = new AxCCVQBLib.AxCCVQB();
            this.SuspendLayout();
            // 
            // axCCVQB
            // 
            this.axCCVQB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axCCVQB.Enabled = true;
            this.axCCVQB.Location = new System.Drawing.Point(0, 0);
            this.axCCVQB.Name = "axCCVQB";
            this.axCCVQB.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCCVQB.OcxState")));
            this.axCCVQB.Size = new System.Drawing.Size(292, 266);
            this.axCCVQB.TabIndex = 0;
            // 
            // VQBContainerForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.axCCVQB);
            this.Name = "VQBContainerForm";
            this.Text = "VQBContainerForm";
            this.Load += new System.EventHandler(this.VQBContainerForm_Load);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private AxCCVQBLib.AxCCVQB axCCVQB;

        #endregion
    }
}
