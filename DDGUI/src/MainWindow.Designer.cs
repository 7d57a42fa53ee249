namespace DD.GUI
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;
        public AxXtremeCommandBars.AxCommandBars axCommandBars;
        public AxXtremeCommandBars.AxImageManager _ImageManager;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.axCommandBars = new AxXtremeCommandBars.AxCommandBars();
            this._ImageManager = new AxXtremeCommandBars.AxImageManager();
            ((System.ComponentModel.ISupportInitialize)(this.axCommandBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ImageManager)).BeginInit();
            this.SuspendLayout();
            // 
            // axCommandBars
            // 
            this.axCommandBars.Enabled = true;
            this.axCommandBars.Location = new System.Drawing.Point(0, 0);
            this.axCommandBars.Name = "axCommandBars";
            this.axCommandBars.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCommandBars.OcxState")));
            this.axCommandBars.Size = new System.Drawing.Size(24, 24);
            this.axCommandBars.TabIndex = 3;
            this.axCommandBars.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.CommandBars_Execute);
            // 
            // _ImageManager
            // 
            this._ImageManager.Enabled = true;
            this._ImageManager.Location = new System.Drawing.Point(557, 231);
            this._ImageManager.Name = "_ImageManager";
            this._ImageManager.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_ImageManager.OcxState")));
            this._ImageManager.Size = new System.Drawing.Size(24, 24);
            this._ImageManager.TabIndex = 7;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(837, 564);
            this.ControlBox = false;
            this.Controls.Add(this._ImageManager);
            this.Controls.Add(this.axCommandBars);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.mainFor_OnLoad);
            this.MdiChildActivate += new System.EventHandler(this.MainWindow_MdiChildActivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.axCommandBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ImageManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
