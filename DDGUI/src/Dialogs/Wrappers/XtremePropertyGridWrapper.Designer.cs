using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DD.GUI.Dialogs.Wrappers
{
    public class XtremePropertyGridWrapper : UserControl, IDisposable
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtremePropertyGridWrapper));
            this.axPropertyGrid1 = new AxXtremePropertyGrid.AxPropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.axPropertyGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // axPropertyGrid1
            // 
            this.axPropertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axPropertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.axPropertyGrid1.Name = "axPropertyGrid1";
            this.axPropertyGrid1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPropertyGrid1.OcxState")));
            this.axPropertyGrid1.Size = new System.Drawing.Size(264, 203);
            this.axPropertyGrid1.TabIndex = 0;
            // 
            // XtremePropertyGridWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axPropertyGrid1);
            this.Name = "XtremePropertyGridWrapper";
            this.Size = new System.Drawing.Size(264, 203);
            ((System.ComponentModel.ISupportInitialize)(this.axPropertyGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructor

        public XtremePropertyGridWrapper()
        {
            InitializeComponent();
            this.InitializeEvents();
        }

        #endregion

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XtremePropertyGrid.PropertyGridItems Categories
        {
            get
            {
                return axPropertyGrid1.Categories;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool CtlRightToLeft
        {
            get
            {
                return axPropertyGrid1.CtlRightToLeft;
            }
            set
            {
                axPropertyGrid1.CtlRightToLeft = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EnableMarkup
        {
            get
            {
                return axPropertyGrid1.EnableMarkup;
            }
            set
            {
                axPropertyGrid1.EnableMarkup = value;
            }
        }
        
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.axPropertyGrid1.Font = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color HelpBackColor
        {
            get
            {
                return axPropertyGrid1.HelpBackColor;
            }
            set
            {
                axPropertyGrid1.HelpBackColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color HelpForeColor
        {
            get
            {
                return axPropertyGrid1.HelpForeColor;
            }
            set
            {
                axPropertyGrid1.HelpForeColor = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int HelpHeight
        {
            get
            {
                return axPropertyGrid1.HelpHeight;
            }
            set
            {
                axPropertyGrid1.HelpHeight = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HelpVisible
        {
            get
            {
                return axPropertyGrid1.HelpVisible;
            }
            set
            {
                axPropertyGrid1.HelpVisible = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HideSelection
        {
            get
            {
                return axPropertyGrid1.HideSelection;
            }
            set
            {
                axPropertyGrid1.HideSelection = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HighlightChangedItems
        {
            get
            {
                return axPropertyGrid1.HighlightChangedItems;
            }
            set
            {
                axPropertyGrid1.HighlightChangedItems = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual int hWnd
        {
            get
            {
                return axPropertyGrid1.hWnd;
            }
            set
            {
                axPropertyGrid1.hWnd = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XtremePropertyGrid.ImageManagerIcons Icons
        {
            get
            {
                return axPropertyGrid1.Icons;
            }
            set
            {
                axPropertyGrid1.Icons = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color LineColor
        {
            get
            {
                return axPropertyGrid1.LineColor;
            }
            set
            {
                axPropertyGrid1.LineColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool LockRedraw
        {
            get
            {
                return axPropertyGrid1.LockRedraw;
            }
            set
            {
                axPropertyGrid1.LockRedraw = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool NavigateCaptions
        {
            get
            {
                return axPropertyGrid1.NavigateCaptions;
            }
            set
            {
                axPropertyGrid1.NavigateCaptions = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool NavigateItems
        {
            get
            {
                return axPropertyGrid1.NavigateItems;
            }
            set
            {
                axPropertyGrid1.NavigateItems = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual XtremePropertyGrid.PropertyGridPaintManager PaintManager
        {
            get
            {
                return axPropertyGrid1.PaintManager;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XtremePropertyGrid.PropertySort PropertySort
        {
            get
            {
                return axPropertyGrid1.PropertySort;
            }
            set
            {
                axPropertyGrid1.PropertySort = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual XtremePropertyGrid.PropertyGridItem Selected
        {
            get
            {
                return axPropertyGrid1.Selected;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShowInplaceButtonsAlways
        {
            get
            {
                return axPropertyGrid1.ShowInplaceButtonsAlways;
            }
            set
            {
                axPropertyGrid1.ShowInplaceButtonsAlways = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual double SplitterPos
        {
            get
            {
                return axPropertyGrid1.SplitterPos;
            }
            set
            {
                axPropertyGrid1.SplitterPos = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EditMode
        {
            get
            {
                return this.axPropertyGrid1.EditMode;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ToolBarVisible
        {
            get
            {
                return axPropertyGrid1.ToolBarVisible;
            }
            set
            {
                axPropertyGrid1.ToolBarVisible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual XtremePropertyGrid.ToolTipContext ToolTipContext
        {
            get
            {
                return axPropertyGrid1.ToolTipContext;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int TopIndex
        {
            get
            {
                return axPropertyGrid1.TopIndex;
            }
            set
            {
                axPropertyGrid1.TopIndex = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool VariableHelpHeight
        {
            get
            {
                return axPropertyGrid1.VariableHelpHeight;
            }
            set
            {
                axPropertyGrid1.VariableHelpHeight = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool VariableItemsHeight
        {
            get
            {
                return axPropertyGrid1.VariableItemsHeight;
            }
            set
            {
                axPropertyGrid1.VariableItemsHeight = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool VariableSplitterPos
        {
            get
            {
                return axPropertyGrid1.VariableSplitterPos;
            }
            set
            {
                axPropertyGrid1.VariableSplitterPos = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XtremePropertyGrid.PropertyGridVerbs Verbs
        {
            get
            {
                return axPropertyGrid1.Verbs;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int VerbsHeight
        {
            get
            {
                return axPropertyGrid1.VerbsHeight;
            }
            set
            {
                axPropertyGrid1.VerbsHeight = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color ViewBackColor
        {
            get
            {
                return axPropertyGrid1.ViewBackColor;
            }
            set
            {
                axPropertyGrid1.ViewBackColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color ViewCategoryForeColor
        {
            get
            {
                return axPropertyGrid1.ViewCategoryForeColor;
            }
            set
            {
                axPropertyGrid1.ViewCategoryForeColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color ViewForeColor
        {
            get
            {
                return axPropertyGrid1.ViewForeColor;
            }
            set
            {
                axPropertyGrid1.ViewForeColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.Drawing.Color ViewReadOnlyForeColor
        {
            get
            {
                return axPropertyGrid1.ViewReadOnlyForeColor;
            }
            set
            {
                axPropertyGrid1.ViewReadOnlyForeColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XtremePropertyGrid.XTPPropertyGridVisualTheme VisualTheme
        {
            get
            {
                return axPropertyGrid1.VisualTheme;
            }
            set
            {
                axPropertyGrid1.VisualTheme = value;
            }
        }

        #endregion

        #region Events

        private AxXtremePropertyGrid._DPropertyGridEvents_AfterEditEventHandler AfterEditEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_AfterEditEventHandler AfterEdit
        {
            add { this.AfterEditEvent += value; }
            remove { this.AfterEditEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_CancelEditEventHandler CancelEditEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_CancelEditEventHandler CancelEdit
        {
            add { this.CancelEditEvent += value; }
            remove { this.CancelEditEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_DblClickEventHandler DblClickEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_DblClickEventHandler DblClick
        {
            add { this.DblClickEvent += value; }
            remove { this.DblClickEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_ExpandChangedEventHandler ExpandChangedEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_ExpandChangedEventHandler ExpandChanged
        {
            add { this.ExpandChangedEvent += value; }
            remove { this.ExpandChangedEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDownEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDown
        {
            add { this.InplaceButtonDownEvent += value; }
            remove { this.InplaceButtonDownEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_KeyDownEventHandler KeyDownWrappedEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_KeyDownEventHandler KeyDownEvent
        {
            add { this.KeyDownWrappedEvent += value; }
            remove { this.KeyDownWrappedEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_KeyUpEventHandler KeyUpWrappedEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_KeyUpEventHandler KeyUpEvent
        {
            add { this.KeyUpWrappedEvent += value; }
            remove { this.KeyUpWrappedEvent -= value; }
        }

        private EventHandler PropertySortChangedEvent;
        public event EventHandler PropertySortChanged
        {
            add { this.PropertySortChangedEvent += value; }
            remove { this.PropertySortChangedEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_RClickEventHandler RClickEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_RClickEventHandler RClick
        {
            add { this.RClickEvent += value; }
            remove { this.RClickEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_RequestEditEventHandler RequestEditEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_RequestEditEventHandler RequestEdit
        {
            add { this.RequestEditEvent += value; }
            remove { this.RequestEditEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_SelectionChangedEventHandler SelectionChangedEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_SelectionChangedEventHandler SelectionChanged
        {
            add { this.SelectionChangedEvent += value; }
            remove { this.SelectionChangedEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler ValueChangedEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler ValueChanged
        {
            add { this.ValueChangedEvent += value; }
            remove { this.ValueChangedEvent -= value; }
        }

        private AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEventHandler VerbClickEvent;
        public event AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEventHandler VerbClick
        {
            add { this.VerbClickEvent += value; }
            remove { this.VerbClickEvent -= value; }
        }

        #endregion

        #region Event Handlers
        private void InitializeEvents()
        {
            this.axPropertyGrid1.AfterEdit += new AxXtremePropertyGrid._DPropertyGridEvents_AfterEditEventHandler(this.axPropertyGrid1_AfterEdit);
            this.axPropertyGrid1.CancelEdit += new AxXtremePropertyGrid._DPropertyGridEvents_CancelEditEventHandler(this.axPropertyGrid1_CancelEdit);
            this.axPropertyGrid1.VerbClick += new AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEventHandler(this.axPropertyGrid1_VerbClick);
            this.axPropertyGrid1.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.axPropertyGrid1_ValueChanged);
            this.axPropertyGrid1.SelectionChanged += new AxXtremePropertyGrid._DPropertyGridEvents_SelectionChangedEventHandler(this.axPropertyGrid1_SelectionChanged);
            this.axPropertyGrid1.RequestEdit += new AxXtremePropertyGrid._DPropertyGridEvents_RequestEditEventHandler(this.XtremePropertyGridWrapper_RequestEdit);
            this.axPropertyGrid1.RClick += new AxXtremePropertyGrid._DPropertyGridEvents_RClickEventHandler(this.axPropertyGrid1_RClick);
            this.axPropertyGrid1.PropertySortChanged += new EventHandler(this.axPropertyGrid1_PropertySortChanged);
            this.axPropertyGrid1.KeyUpEvent += new AxXtremePropertyGrid._DPropertyGridEvents_KeyUpEventHandler(this.axPropertyGrid1_KeyUpEvent);
            this.axPropertyGrid1.KeyDownEvent += new AxXtremePropertyGrid._DPropertyGridEvents_KeyDownEventHandler(this.axPropertyGrid1_KeyDownEvent);
            this.axPropertyGrid1.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(this.axPropertyGrid1_InplaceButtonDown);
            this.axPropertyGrid1.ExpandChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ExpandChangedEventHandler(this.axPropertyGrid1_ExpandChanged);
            this.axPropertyGrid1.DblClick += new AxXtremePropertyGrid._DPropertyGridEvents_DblClickEventHandler(this.axPropertyGrid1_DblClick);
            this.EnabledChanged += new EventHandler(XtremePropertyGridWrapper_EnabledChanged);
        }

        private void DeinitializeEvents()
        {
        }

        private void XtremePropertyGridWrapper_EnabledChanged(object sender, EventArgs e)
        {
            this.axPropertyGrid1.Enabled = this.Enabled;
        }

        private void axPropertyGrid1_AfterEdit(object sender, AxXtremePropertyGrid._DPropertyGridEvents_AfterEditEvent e)
        {
            OnAfterEdit(e);
        }

        private void axPropertyGrid1_CancelEdit(object sender, AxXtremePropertyGrid._DPropertyGridEvents_CancelEditEvent e)
        {
            OnCancelEdit(e);
        }

        private void axPropertyGrid1_DblClick(object sender, AxXtremePropertyGrid._DPropertyGridEvents_DblClickEvent e)
        {
            OnDblClick(e);
        }

        private void axPropertyGrid1_ExpandChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ExpandChangedEvent e)
        {
            OnExpandChanged(e);
        }

        private void axPropertyGrid1_InplaceButtonDown(object sender, AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            OnInplaceButtonDown(e);
        }

        private void axPropertyGrid1_KeyDownEvent(object sender, AxXtremePropertyGrid._DPropertyGridEvents_KeyDownEvent e)
        {
            OnWrappedKeyDown(e);
            if (e != null)
            {
                KeyEventArgs args = new KeyEventArgs((Keys)e.keyCode | Control.ModifierKeys);
                this.OnKeyDown(args);
            }
        }

        private void axPropertyGrid1_KeyUpEvent(object sender, AxXtremePropertyGrid._DPropertyGridEvents_KeyUpEvent e)
        {
            OnWrappedKeyUp(e);
            if (e != null)
            {
                KeyEventArgs args = new KeyEventArgs((Keys)e.keyCode | Control.ModifierKeys);
                this.OnKeyUp(args);
            }
        }

        private void axPropertyGrid1_PropertySortChanged(object sender, EventArgs e)
        {
            OnPropertySortChanged(e);
        }

        private void axPropertyGrid1_RClick(object sender, AxXtremePropertyGrid._DPropertyGridEvents_RClickEvent e)
        {
            OnWrappedRClick(e);
            int clicks = 1;
            int delta = 0;
            System.Drawing.Point loc = new System.Drawing.Point();
            loc = this.PointToClient(Control.MousePosition);
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Right, clicks, loc.X, loc.Y, delta);
            this.OnMouseClick(args);
        }

        private void XtremePropertyGridWrapper_RequestEdit(object sender, AxXtremePropertyGrid._DPropertyGridEvents_RequestEditEvent e)
        {
            OnRequestEdit(e);
        }

        private void axPropertyGrid1_SelectionChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_SelectionChangedEvent e)
        {
            OnSelectionChanged(e);
        }

        private void axPropertyGrid1_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            OnValueChanged(e);
        }

        private void axPropertyGrid1_VerbClick(object sender, AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEvent e)
        {
            OnVerbClick(e);
        }

        #endregion

        #region Event Implementation

        private void OnAfterEdit(AxXtremePropertyGrid._DPropertyGridEvents_AfterEditEvent e)
        {
            if (AfterEditEvent != null)
            {
                AfterEditEvent(this, e);
            }
        }

        private void OnCancelEdit(AxXtremePropertyGrid._DPropertyGridEvents_CancelEditEvent e)
        {
            if (CancelEditEvent != null)
            {
                CancelEditEvent(this, e);
            }
        }

        private void OnDblClick(AxXtremePropertyGrid._DPropertyGridEvents_DblClickEvent e)
        {
            if (DblClickEvent != null)
            {
                DblClickEvent(this, e);
            }
        }

        private void OnExpandChanged(AxXtremePropertyGrid._DPropertyGridEvents_ExpandChangedEvent e)
        {
            if (ExpandChangedEvent != null)
            {
                ExpandChangedEvent(this, e);
            }
        }

        private void OnInplaceButtonDown(AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            if (InplaceButtonDownEvent != null)
            {
                InplaceButtonDownEvent(this, e);
            }
        }

        private void OnWrappedKeyDown(AxXtremePropertyGrid._DPropertyGridEvents_KeyDownEvent e)
        {
            if (KeyDownWrappedEvent != null)
            {
                KeyDownWrappedEvent(this, e);
            }
        }

        private void OnWrappedKeyUp(AxXtremePropertyGrid._DPropertyGridEvents_KeyUpEvent e)
        {
            if (KeyUpWrappedEvent != null)
            {
                KeyUpWrappedEvent(this, e);
            }
        }

        private void OnPropertySortChanged(System.EventArgs e)
        {
            if (PropertySortChangedEvent != null)
            {
                PropertySortChangedEvent(this, e);
            }
        }

        private void OnWrappedRClick(AxXtremePropertyGrid._DPropertyGridEvents_RClickEvent e)
        {
            if (RClickEvent != null)
            {
                RClickEvent(this, e);
            }
        }

        private void OnRequestEdit(AxXtremePropertyGrid._DPropertyGridEvents_RequestEditEvent e)
        {
            if (RequestEditEvent != null)
            {
                RequestEditEvent(this, e);
            }
        }

        private void OnSelectionChanged(AxXtremePropertyGrid._DPropertyGridEvents_SelectionChangedEvent e)
        {
            if (SelectionChangedEvent != null)
            {
                SelectionChangedEvent(this, e);
            }
        }

        private void OnValueChanged(AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            if (ValueChangedEvent != null)
            {
                ValueChangedEvent(this, e);
            }
        }

        private void OnVerbClick(AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEvent e)
        {
            if (VerbClickEvent != null)
            {
                VerbClickEvent(this, e);
            }
        }

        #endregion

        #region Methods

        public virtual void AboutBox()
        {
            this.axPropertyGrid1.AboutBox();
        }

        public virtual XtremePropertyGrid.PropertyGridItem AddCategory(string title)
        {
            return this.axPropertyGrid1.AddCategory(title);
        }

        public virtual XtremePropertyGrid.PropertyGridUpdateContext BeginUpdate()
        {
            return this.axPropertyGrid1.BeginUpdate();
        }

        public virtual void EndUpdate(XtremePropertyGrid.PropertyGridUpdateContext context)
        {
            this.axPropertyGrid1.EndUpdate(context);
        }

        public virtual XtremePropertyGrid.PropertyGridItem FindItem(object captionOrId)
        {
            return this.axPropertyGrid1.FindItem(captionOrId);
        }

        public virtual XtremePropertyGrid.PropertyGridItem InsertCategory(int index, string title)
        {
            return this.axPropertyGrid1.InsertCategory(index, title);
        }

        void IDisposable.Dispose()
        {
            this.DeinitializeEvents();
            this.axPropertyGrid1.Dispose();
            this.Dispose();
        }

        #endregion

        #region Member Variables

        private AxXtremePropertyGrid.AxPropertyGrid axPropertyGrid1;

        #endregion
    }
}
