namespace DD.GUI
{
    partial class DataWindow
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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuHideTableItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DataView = new ScrolledListBox();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHideTableItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
            this.contextMenuStrip1.Text = "Hide Table";
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // mnuHideTableItem
            // 
            this.mnuHideTableItem.Name = "mnuHideTableItem";
            this.mnuHideTableItem.Size = new System.Drawing.Size(152, 22);
            this.mnuHideTableItem.Text = "Hide Table";
            this.mnuHideTableItem.Click += new System.EventHandler(this.mnuHideTableItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.DataView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(1, 22);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panel1.Size = new System.Drawing.Size(98, 57);
            this.panel1.TabIndex = 1;
            // 
            // DataView
            // 
            this.DataView.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DataView.AllowDrop = true;
            this.DataView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DataView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.DataView.IntegralHeight = false;
            this.DataView.ItemHeight = 17;
            this.DataView.Location = new System.Drawing.Point(0, 2);
            this.DataView.Name = "DataView";
            this.DataView.Size = new System.Drawing.Size(98, 55);
            this.DataView.TabIndex = 0;
            this.DataView.Scrolled += new ScrolledHandler(this.DataView_Scrolled);
            this.DataView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DataView_MouseUp);
            this.DataView.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DataView_DrawItem);
            this.DataView.DragOver += new System.Windows.Forms.DragEventHandler(this.DataView_DragOver);
            this.DataView.DragDrop += new System.Windows.Forms.DragEventHandler(this.DataView_DragDrop);
            this.DataView.DoubleClick += new System.EventHandler(this.DataView_DoubleClick);
            this.DataView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DataView_MouseMove);
            this.DataView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataView_MouseDown);
            this.DataView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataView_KeyDown);
            // 
            // DataWindow
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(100, 80);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(100, 80);
            this.Name = "DataWindow";
            this.Padding = new System.Windows.Forms.Padding(1, 22, 1, 1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "fh";
            this.Load += new System.EventHandler(this.DataWindow_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DataWindow_MouseDoubleClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DataWindow_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataWindow_MouseClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataWindow_FormClosing);
            this.Resize += new System.EventHandler(this.DataWindow_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataView_KeyDown);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.DataWindow_DragOver);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public ScrolledListBox DataView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuHideTableItem;
        private System.Windows.Forms.Panel panel1;
    }
}
