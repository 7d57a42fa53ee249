// Stand-in for the third-party suite controls (AxXtremeSuiteControls / XtremeSuiteControls): push button, check
// box and a tab strip whose items host the windows handed to InsertItem; global settings keep license and theme.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace XtremeSuiteControls
{
    public enum CheckBoxValue { xtpUnchecked = 0, xtpChecked = 1, xtpGrayed = 2 }
    public enum XTPTabAppearanceStyle { xtpTabAppearancePropertyPage = 0, xtpTabAppearanceStateButtons = 3, xtpTabAppearancePropertyPage2007 = 9 }
    public enum XTPTabClientFrame { xtpTabFrameBorder = 0, xtpTabFrameSingleLine = 1, xtpTabFrameNone = 2 }
    public enum XTPTabPosition { xtpTabPositionTop = 0, xtpTabPositionLeft = 1, xtpTabPositionBottom = 2, xtpTabPositionRight = 3 }

    public class ResourceImages
    {
        /// <summary>Theme images are not drawn by the stand-ins.</summary>
        public void LoadFromFile(string path, string ini) { }
    }

    [ComImport, Guid("6F1A0E51-3C6B-4C1E-9D1B-6A1E00000001"), CoClass(typeof(SuiteControlsGlobalSettingsClass))]
    public interface SuiteControlsGlobalSettings
    {
        string License { get; set; }
        string ResourceFile { get; set; }
        ResourceImages ResourceImages { get; }
    }

    public class SuiteControlsGlobalSettingsClass : SuiteControlsGlobalSettings
    {
        private static readonly ResourceImages _images = new ResourceImages();
        public string License { get; set; }
        public string ResourceFile { get; set; }
        public ResourceImages ResourceImages => _images;
    }

    /// <summary>Top/bottom/left/right margins of tab buttons and headers.</summary>
    public class TabManagerMargin { public int Left, Top, Right, Bottom; }

    /// <summary>Look of a tab strip; position, bold selection and hot tracking act on the strip.</summary>
    public class TabPaintManager
    {
        private readonly TabControl _tabs;
        internal TabPaintManager(TabControl tabs) { _tabs = tabs; }
        public TabManagerMargin ButtonMargin { get; } = new TabManagerMargin();
        public TabManagerMargin HeaderMargin { get; } = new TabManagerMargin();
        /// <summary>
        /// Appearance, client frame, color, icons and bold selection are only stored in this stub
        /// and change nothing on screen, unlike the suite, which draws them.
        /// </summary>
        public XTPTabAppearanceStyle Appearance { get; set; }
        public XTPTabClientFrame ClientFrame { get; set; }
        public object Color { get; set; }
        public bool ShowIcons { get; set; }
        public bool ShowTabs { get { return _tabs.Visible; } set { _tabs.Visible = value; } }
        public bool BoldSelected { get; set; }
        public bool HotTracking { get { return _tabs.HotTrack; } set { _tabs.HotTrack = value; } }
        /// <summary>
        /// Only bottom is kept here: left and right fall back to top, unlike the suite's tab
        /// control, which places tabs on all four sides.
        /// </summary>
        public XTPTabPosition Position
        {
            get { return _tabs.Alignment == TabAlignment.Bottom ? XTPTabPosition.xtpTabPositionBottom : XTPTabPosition.xtpTabPositionTop; }
            set { _tabs.Alignment = value == XTPTabPosition.xtpTabPositionBottom ? TabAlignment.Bottom : TabAlignment.Top; }
        }
    }

    public class TabControlItem
    {
        internal readonly TabPage Page;
        internal TabControlItem(TabPage page) { Page = page; page.Tag = this; }
        public string Caption { get { return Page.Text; } set { Page.Text = value; } }
        public int Index => ((TabControl)Page.Parent).TabPages.IndexOf(Page);
        public object Tag { get; set; }
        /// <summary>Handle of the window the tab shows.</summary>
        public int Handle { get; set; }
    }
}

namespace AxXtremeSuiteControls
{
    using XtremeSuiteControls;

    public class AxPushButton : Button, ISupportInitialize
    {
        public event EventHandler ClickEvent;
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public string Caption { get { return Text; } set { Text = value; } }
        protected override void OnClick(EventArgs e) { base.OnClick(e); ClickEvent?.Invoke(this, e); }
    }

    public class AxCheckBox : CheckBox, ISupportInitialize
    {
        public event EventHandler ClickEvent;
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public string Caption { get { return Text; } set { Text = value; } }
        public CheckBoxValue Value { get { return (CheckBoxValue)CheckState; } set { CheckState = (CheckState)value; } }
        protected override void OnClick(EventArgs e) { base.OnClick(e); ClickEvent?.Invoke(this, e); }
    }

    public class _DTabControlEvents_SelectedChangedEvent
    {
        public TabControlItem item;
        public _DTabControlEvents_SelectedChangedEvent(TabControlItem item) { this.item = item; }
    }

    public class _DTabControlEvents_MouseUpEvent
    {
        public short button, shift;
        public int x, y;
        public _DTabControlEvents_MouseUpEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; }
    }

    public delegate void _DTabControlEvents_SelectedChangedEventHandler(object sender, _DTabControlEvents_SelectedChangedEvent e);
    public delegate void _DTabControlEvents_MouseUpEventHandler(object sender, _DTabControlEvents_MouseUpEvent e);

    /// <summary>A tab strip: each item is a page showing the window given to InsertItem.</summary>
    public class AxTabControl : UserControl, ISupportInitialize
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public event _DTabControlEvents_SelectedChangedEventHandler SelectedChanged;
        public event _DTabControlEvents_MouseUpEventHandler MouseUpEvent;

        public AxTabControl()
        {
            Controls.Add(_tabs);
            PaintManager = new TabPaintManager(_tabs);
            _tabs.SelectedIndexChanged += (s, e) => { if (_tabs.SelectedTab != null) SelectedChanged?.Invoke(this, new _DTabControlEvents_SelectedChangedEvent(Selected)); };
            // Shift is always 0 in this stub, and every button but the right one is reported as 1,
            // where the suite passes the actual key state and button.
            _tabs.MouseUp += (s, e) => MouseUpEvent?.Invoke(this, new _DTabControlEvents_MouseUpEvent((short)(e.Button == MouseButtons.Right ? 2 : 1), 0, e.X, e.Y));
        }

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public TabPaintManager PaintManager { get; }
        public XTPTabAppearanceStyle Appearance { get { return PaintManager.Appearance; } set { PaintManager.Appearance = value; } }
        public bool DrawFocusRect { get; set; }
        public int ItemCount => _tabs.TabCount;
        public TabControlItem Item(int index) => index >= 0 && index < _tabs.TabCount ? (TabControlItem)_tabs.TabPages[index].Tag : null;
        public TabControlItem Selected => (TabControlItem)_tabs.SelectedTab?.Tag;

        public int SelectedItem { get { return _tabs.SelectedIndex; } set { _tabs.SelectedIndex = value; } }

        public TabControlItem InsertItem(int index, string caption, int hWnd, int image)
        {
            var page = new TabPage(caption);
            var item = new TabControlItem(page) { Handle = hWnd };
            // Only a handle of a Windows Forms control in this process is shown in the page, and
            // the image argument is ignored, unlike the suite's control, which hosts any window
            // handle and shows the image.
            Control window = hWnd != 0 ? Control.FromHandle((IntPtr)hWnd) : null;
            if (window != null) { window.Dock = DockStyle.Fill; page.Controls.Add(window); }
            _tabs.TabPages.Insert(Math.Min(index, _tabs.TabCount), page);
            return item;
        }

        public void RemoveItem(int index) => _tabs.TabPages.RemoveAt(index);
    }
}
