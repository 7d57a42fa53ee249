namespace DD.GUI.Dialogs
{
    partial class SelectActionDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectActionDlg));
            this._labelCategories = new System.Windows.Forms.Label();
            this._labelActions = new System.Windows.Forms.Label();
            this._listBox = new System.Windows.Forms.ListBox();
            this._comboBox = new System.Windows.Forms.ComboBox();
            this._buttonOk = new AxXtremeSuiteControls.AxPushButton();
            this._buttonCancel = new AxXtremeSuiteControls.AxPushButton();
            ((System.ComponentModel.ISupportInitialize)(this._buttonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._buttonCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // _labelCategories
            // 
            this._labelCategories.AutoSize = true;
            this._labelCategories.Location = new System.Drawing.Point(12, 23);
            this._labelCategories.Name = "_labelCategories";
            this._labelCategories.Size = new System.Drawing.Size(49, 13);
            this._labelCategories.TabIndex = 1;
            this._labelCategories.Text = "Ca&tegory";
            // 
            // _labelActions
            // 
            this._labelActions.AutoSize = true;
            this._labelActions.Location = new System.Drawing.Point(12, 54);
            this._labelActions.Name = "_labelActions";
            this._labelActions.Size = new System.Drawing.Size(42, 13);
            this._labelActions.TabIndex = 2;
            this._labelActions.Text = "&Actions";
            // 
            // _listBox
            // 
            this._listBox.FormattingEnabled = true;
            this._listBox.Location = new System.Drawing.Point(12, 70);
            this._listBox.Name = "_listBox";
            this._listBox.Size = new System.Drawing.Size(332, 238);
            this._listBox.TabIndex = 3;
            this._listBox.DoubleClick += new System.EventHandler(this._listBox_DoubleClick);
            // 
            // _comboBox
            // 
            this._comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBox.FormattingEnabled = true;
            this._comboBox.Location = new System.Drawing.Point(84, 23);
            this._comboBox.Name = "_comboBox";
            this._comboBox.Size = new System.Drawing.Size(260, 21);
            this._comboBox.TabIndex = 6;
            this._comboBox.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(184, 316);
            this._buttonOk.Name = "_buttonOk";
            this._buttonOk.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_buttonOk.OcxState")));
            this._buttonOk.Size = new System.Drawing.Size(75, 23);
            this._buttonOk.TabIndex = 4;
            this._buttonOk.Text = "&Ok";
            this._buttonOk.ClickEvent += new System.EventHandler(this._buttonOk_Click);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(269, 316);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_buttonCancel.OcxState")));
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 5;
            this._buttonCancel.Text = "&Cancel";
            this._buttonCancel.ClickEvent += new System.EventHandler(this._buttonCancel_ClickEvent);
            // 
            // SelectActionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 349);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonOk);
            this.Controls.Add(this._comboBox);
            this.Controls.Add(this._listBox);
            this.Controls.Add(this._labelActions);
            this.Controls.Add(this._labelCategories);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectActionDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Action";
            this.KeyPreview = true;
            this.Load += new System.EventHandler(this.SelectActionDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this._buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._buttonCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _labelCategories;
        private System.Windows.Forms.Label _labelActions;
        private System.Windows.Forms.ListBox _listBox;
        private System.Windows.Forms.ComboBox _comboBox;
        private AxXtremeSuiteControls.AxPushButton _buttonOk;
        private AxXtremeSuiteControls.AxPushButton _buttonCancel;
    }
}
