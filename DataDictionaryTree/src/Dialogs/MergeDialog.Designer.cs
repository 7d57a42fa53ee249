namespace DataDictionaryTree.Dialogs
{
    partial class MergeDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeDialog));
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnAssosiate = new AxXtremeSuiteControls.AxPushButton();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelOld = new System.Windows.Forms.Label();
            this.chlbOld = new System.Windows.Forms.ListView();
            this.hdrTableName = new System.Windows.Forms.ColumnHeader();
            this.hdrTableCatalog = new System.Windows.Forms.ColumnHeader();
            this.hdrTableSchema = new System.Windows.Forms.ColumnHeader();
            this.chlbNew = new System.Windows.Forms.ListView();
            this.hdrNewName = new System.Windows.Forms.ColumnHeader();
            this.hdrNewCatalog = new System.Windows.Forms.ColumnHeader();
            this.hdrNewSchema = new System.Windows.Forms.ColumnHeader();
            this.panelPanels = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelNew = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDeassosiate = new AxXtremeSuiteControls.AxPushButton();
            this.buttonOk = new AxXtremeSuiteControls.AxPushButton();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnAssosiate)).BeginInit();
            this.panelPanels.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeassosiate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.btnDeassosiate);
            this.panelButtons.Controls.Add(this.btnAssosiate);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 374);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(621, 33);
            this.panelButtons.TabIndex = 0;
            // 
            // btnAssosiate
            // 
            this.btnAssosiate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAssosiate.Location = new System.Drawing.Point(3, 6);
            this.btnAssosiate.Name = "btnAssosiate";
            this.btnAssosiate.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("btnAssosiate.OcxState")));
            this.btnAssosiate.Size = new System.Drawing.Size(75, 23);
            this.btnAssosiate.TabIndex = 2;
            this.btnAssosiate.Text = "Assosiate";
            this.btnAssosiate.ClickEvent += new System.EventHandler(this.btnAssosiate_Click);
            // 
            // btnDeassosiate
            // 
            this.btnDeassosiate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeassosiate.Location = new System.Drawing.Point(84, 6);
            this.btnDeassosiate.Name = "btnDeassosiate";
            this.btnDeassosiate.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("btnDeassosiate.OcxState")));
            this.btnDeassosiate.Size = new System.Drawing.Size(75, 23);
            this.btnDeassosiate.TabIndex = 3;
            this.btnDeassosiate.Text = "Reset";
            this.btnDeassosiate.ClickEvent += new System.EventHandler(this.btnDeassosiate_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(543, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("buttonOk.OcxState")));
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.ClickEvent += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(127, 13);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "Select old table from list...";
            // 
            // labelOld
            // 
            this.labelOld.AutoSize = true;
            this.labelOld.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOld.Location = new System.Drawing.Point(0, 0);
            this.labelOld.Name = "labelOld";
            this.labelOld.Size = new System.Drawing.Size(45, 13);
            this.labelOld.TabIndex = 3;
            this.labelOld.Text = "labelOld";
            // 
            // chlbOld
            // 
            this.chlbOld.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.hdrTableName,
            this.hdrTableCatalog,
            this.hdrTableSchema});
            this.chlbOld.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chlbOld.FullRowSelect = true;
            this.chlbOld.HideSelection = false;
            this.chlbOld.Location = new System.Drawing.Point(0, 13);
            this.chlbOld.Name = "chlbOld";
            this.chlbOld.Size = new System.Drawing.Size(300, 348);
            this.chlbOld.TabIndex = 0;
            this.chlbOld.UseCompatibleStateImageBehavior = false;
            this.chlbOld.View = System.Windows.Forms.View.Details;
            this.chlbOld.SelectedIndexChanged += new System.EventHandler(this.chlbOld_SelectedIndexChanged);
            // 
            // hdrTableName
            // 
            this.hdrTableName.Text = "Name";
            this.hdrTableName.Width = 96;
            // 
            // hdrTableCatalog
            // 
            this.hdrTableCatalog.Text = "Catalog";
            this.hdrTableCatalog.Width = 63;
            // 
            // hdrTableSchema
            // 
            this.hdrTableSchema.Text = "Schema";
            this.hdrTableSchema.Width = 63;
            // 
            // chlbNew
            // 
            this.chlbNew.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.hdrNewName,
            this.hdrNewCatalog,
            this.hdrNewSchema});
            this.chlbNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chlbNew.FullRowSelect = true;
            this.chlbNew.HideSelection = false;
            this.chlbNew.Location = new System.Drawing.Point(0, 13);
            this.chlbNew.Name = "chlbNew";
            this.chlbNew.Size = new System.Drawing.Size(318, 348);
            this.chlbNew.TabIndex = 2;
            this.chlbNew.UseCompatibleStateImageBehavior = false;
            this.chlbNew.View = System.Windows.Forms.View.Details;
            this.chlbNew.SelectedIndexChanged += new System.EventHandler(this.chlbNew_SelectedIndexChanged);
            // 
            // hdrNewName
            // 
            this.hdrNewName.Text = "Name";
            this.hdrNewName.Width = 92;
            // 
            // hdrNewCatalog
            // 
            this.hdrNewCatalog.Text = "Catalog";
            this.hdrNewCatalog.Width = 66;
            // 
            // hdrNewSchema
            // 
            this.hdrNewSchema.Text = "Schema";
            this.hdrNewSchema.Width = 64;
            // 
            // panelPanels
            // 
            this.panelPanels.Controls.Add(this.panel2);
            this.panelPanels.Controls.Add(this.splitter1);
            this.panelPanels.Controls.Add(this.panel1);
            this.panelPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPanels.Location = new System.Drawing.Point(0, 13);
            this.panelPanels.Name = "panelPanels";
            this.panelPanels.Size = new System.Drawing.Size(621, 361);
            this.panelPanels.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chlbNew);
            this.panel2.Controls.Add(this.labelNew);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(303, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(318, 361);
            this.panel2.TabIndex = 6;
            // 
            // labelNew
            // 
            this.labelNew.AutoSize = true;
            this.labelNew.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNew.Location = new System.Drawing.Point(0, 0);
            this.labelNew.Name = "labelNew";
            this.labelNew.Size = new System.Drawing.Size(51, 13);
            this.labelNew.TabIndex = 3;
            this.labelNew.Text = "labelNew";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(300, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 361);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chlbOld);
            this.panel1.Controls.Add(this.labelOld);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 361);
            this.panel1.TabIndex = 4;
            // 
            // MergeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 407);
            this.Controls.Add(this.panelPanels);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.panelButtons);
            this.Name = "MergeDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MergeDialog";
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnAssosiate)).EndInit();
            this.panelPanels.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.KeyPreview = true;
            ((System.ComponentModel.ISupportInitialize)(this.btnDeassosiate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelOld;
        private System.Windows.Forms.ListView chlbOld;
        private System.Windows.Forms.ListView chlbNew;
        private System.Windows.Forms.Panel panelPanels;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelNew;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ColumnHeader hdrTableName;
        private System.Windows.Forms.ColumnHeader hdrTableCatalog;
        private System.Windows.Forms.ColumnHeader hdrTableSchema;
        private System.Windows.Forms.ColumnHeader hdrNewName;
        private System.Windows.Forms.ColumnHeader hdrNewCatalog;
        private System.Windows.Forms.ColumnHeader hdrNewSchema;
        private AxXtremeSuiteControls.AxPushButton btnAssosiate;
        private AxXtremeSuiteControls.AxPushButton buttonOk;
        private AxXtremeSuiteControls.AxPushButton btnDeassosiate;
    }
}
