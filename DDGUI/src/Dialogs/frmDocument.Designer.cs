#pragma warning disable 1591

namespace DD.GUI.Dialogs {
    partial class frmDocument {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AxXtremeSuiteControls.AxTabControl _tabControl;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocument));
            this.tablePropertiesPanel = new System.Windows.Forms.Panel();
            this._reportControl = new AxXtremeReportControl.AxReportControl();
            this._tabControl = new AxXtremeSuiteControls.AxTabControl();
            this.cmnuFieldProps = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmnuIsPK = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelTablePropertiesHead = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblFieldsPropertiesCaption = new System.Windows.Forms.Label();
            this.columnProperties = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._reportControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).BeginInit();
            this.cmnuFieldProps.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePropertiesPanel
            // 
            this.tablePropertiesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePropertiesPanel.Location = new System.Drawing.Point(3, 26);
            this.tablePropertiesPanel.Name = "tablePropertiesPanel";
            this.tablePropertiesPanel.Size = new System.Drawing.Size(501, 67);
            this.tablePropertiesPanel.TabIndex = 1;
            // 
            // _reportControl
            // 
            this._reportControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._reportControl.Location = new System.Drawing.Point(3, 3);
            this._reportControl.Name = "_reportControl";
            this._reportControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_reportControl.OcxState")));
            this._reportControl.Size = new System.Drawing.Size(334, 369);
            this._reportControl.TabIndex = 0;
            this._reportControl.EditCanceled += new AxXtremeReportControl._DReportControlEvents_EditCanceledEventHandler(this._reportControl_EditCanceled);
            this._reportControl.MouseDownEvent += new AxXtremeReportControl._DReportControlEvents_MouseDownEventHandler(this.report_onMouseClick);
            this._reportControl.BeginEdit += new AxXtremeReportControl._DReportControlEvents_BeginEditEventHandler(this._reportControl_BeginEdit);
            this._reportControl.SortOrderChanged += new System.EventHandler(this._reportControl_SortOrderChanged);
            this._reportControl.FocusChanging += new AxXtremeReportControl._DReportControlEvents_FocusChangingEventHandler(this.report_onSelectionChanging);
            this._reportControl.SelectionChanged += new System.EventHandler(this.reportControl_SelectionChanged);
            this._reportControl.KeyDownEvent += new AxXtremeReportControl._DReportControlEvents_KeyDownEventHandler(this.reportControl_KeyDownEvent);
            this._reportControl.MouseUpEvent += new AxXtremeReportControl._DReportControlEvents_MouseUpEventHandler(this._reportControl_MouseUpEvent);
            this._reportControl.DrawItem += new AxXtremeReportControl._DReportControlEvents_DrawItemEventHandler(this._reportControl_DrawItem);
            this._reportControl.InplaceButtonDown += new AxXtremeReportControl._DReportControlEvents_InplaceButtonDownEventHandler(this._reportControl_InplaceButtonDown);
            this._reportControl.RequestEdit += new AxXtremeReportControl._DReportControlEvents_RequestEditEventHandler(this._reportControl_RequestEdit);
            this._reportControl.ValueChanged += new AxXtremeReportControl._DReportControlEvents_ValueChangedEventHandler(this.Report_ValueChanged);
            this._reportControl.ValueChanging += new AxXtremeReportControl._DReportControlEvents_ValueChangingEventHandler(this._reportControl_ValueChanging);
            this._reportControl.ColumnClick += new AxXtremeReportControl._DReportControlEvents_ColumnClickEventHandler(this._reportControl_ColumnClick);
            //
            // _tabControl
            //
            this._tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._tabControl.Location = new System.Drawing.Point(-1, 3);
            this._tabControl.Name = "_tabControl";
            this._tabControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_tabControl.OcxState")));
            this._tabControl.Size = new System.Drawing.Size(149, 369);
            this._tabControl.TabIndex = 5;
            this._tabControl.MouseUpEvent += new AxXtremeSuiteControls._DTabControlEvents_MouseUpEventHandler(this._tabControl_MouseUpEvent);
            this._tabControl.Enter += new System.EventHandler(this._tabControl_Enter);
            this._tabControl.SelectedChanged += new AxXtremeSuiteControls._DTabControlEvents_SelectedChangedEventHandler(this._tabControl_SelectedChanged);
            // 
            // cmnuFieldProps
            // 
            this.cmnuFieldProps.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmnuIsPK});
            this.cmnuFieldProps.Name = "cmnuFieldProps";
            this.cmnuFieldProps.Size = new System.Drawing.Size(149, 26);
            // 
            // tmnuIsPK
            // 
            this.tmnuIsPK.CheckOnClick = true;
            this.tmnuIsPK.Name = "tmnuIsPK";
            this.tmnuIsPK.Size = new System.Drawing.Size(148, 22);
            this.tmnuIsPK.Text = "Is Primary Key";
            this.tmnuIsPK.CheckedChanged += new System.EventHandler(this.tmnuIsPK_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelTablePropertiesHead, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tablePropertiesPanel, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(507, 501);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // labelTablePropertiesHead
            // 
            this.labelTablePropertiesHead.AutoSize = true;
            this.labelTablePropertiesHead.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelTablePropertiesHead.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelTablePropertiesHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTablePropertiesHead.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTablePropertiesHead.Location = new System.Drawing.Point(2, 5);
            this.labelTablePropertiesHead.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTablePropertiesHead.Name = "labelTablePropertiesHead";
            this.labelTablePropertiesHead.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.labelTablePropertiesHead.Size = new System.Drawing.Size(503, 18);
            this.labelTablePropertiesHead.TabIndex = 3;
            this.labelTablePropertiesHead.Text = "TABLE_PROPERTIES_CAPTION";
            this.labelTablePropertiesHead.Click += new System.EventHandler(this.label1_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.splitContainer1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblFieldsPropertiesCaption, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 99);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(501, 399);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 21);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._reportControl);
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._tabControl);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(495, 375);
            this.splitContainer1.SplitterDistance = 340;
            this.splitContainer1.TabIndex = 2;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // lblFieldsPropertiesCaption
            // 
            this.lblFieldsPropertiesCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFieldsPropertiesCaption.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblFieldsPropertiesCaption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblFieldsPropertiesCaption.Location = new System.Drawing.Point(2, 0);
            this.lblFieldsPropertiesCaption.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblFieldsPropertiesCaption.Name = "lblFieldsPropertiesCaption";
            this.lblFieldsPropertiesCaption.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblFieldsPropertiesCaption.Size = new System.Drawing.Size(497, 18);
            this.lblFieldsPropertiesCaption.TabIndex = 3;
            this.lblFieldsPropertiesCaption.Text = "FIELD_PROPERTIES_CAPTION";
            // 
            // columnProperties
            // 
            this.columnProperties.Name = "columnProperties";
            this.columnProperties.Size = new System.Drawing.Size(61, 4);
            //
            // frmDocument
            //
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmDocument";
            this.Size = new System.Drawing.Size(513, 504);
            this.Load += new System.EventHandler(this.frmDocument_Load);
            this.Resize += new System.EventHandler(this.frmDocument_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._reportControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).EndInit();
            this.cmnuFieldProps.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cmnuFieldProps;
        private System.Windows.Forms.ToolStripMenuItem tmnuIsPK;
        private AxXtremeReportControl.AxReportControl _reportControl;
        private System.Windows.Forms.Panel tablePropertiesPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label labelTablePropertiesHead;
        private System.Windows.Forms.ContextMenuStrip columnProperties;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblFieldsPropertiesCaption;
    }
}

#pragma warning restore 1591
