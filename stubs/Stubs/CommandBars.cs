// Stand-in for the third-party command bars control (AxXtremeCommandBars / XtremeCommandBars): tool bars, popups and
// ribbon tabs/groups shown as tool strips above the parent's client area, raising Execute with the clicked control
// (its Id); an icon list by id; the MDI tab workspace as a tab strip over the MDI children, which fill the client area.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XtremeSuiteControls;

namespace XtremeCommandBars
{
    public enum XTPBarPosition { xtpBarTop = 0, xtpBarBottom = 1, xtpBarLeft = 2, xtpBarRight = 3 }
    public enum XTPButtonStyle { xtpButtonAutomatic = 0, xtpButtonCaption = 1, xtpButtonIcon = 2, xtpButtonIconAndCaption = 3, xtpButtonIconAndCaptionBelow = 4 }
    public enum XTPCommandBarStyle { XTP_CBRS_GRIPPER = 0x400000 }
    [Flags] public enum XTPControlFlags { xtpFlagNoMovable = 0x100 }
    public enum XTPControlType { xtpControlButton = 1, xtpControlPopup = 2, xtpControlButtonPopup = 3 }
    public enum XTPImageState { xtpImageNormal = 0, xtpImageDisabled = 1, xtpImageHot = 2, xtpImageChecked = 3 }
    public enum XTPTabColorStyle { xtpTabColorDefault = 0, xtpTabColorWinNative = 0x200 }
    [Flags] public enum XTPToolBarFlags { xtpFlagAlignTop = 1, xtpFlagStretched = 0x100 }
    public enum XTPWorkspaceNewTabPosition { xtpWorkspaceNewTabRightMost = 0, xtpWorkspaceNewTabLeftMost = 1, xtpWorkspaceNewTabNextToActive = 2 }

    [ComImport, Guid("6F1A0E51-3C6B-4C1E-9D1B-6A1E00000002"), CoClass(typeof(CommandBarsGlobalSettingsClass))]
    public interface CommandBarsGlobalSettings
    {
        string License { get; set; }
        string ResourceFile { get; set; }
    }
    public class CommandBarsGlobalSettingsClass : CommandBarsGlobalSettings
    {
        public string License { get; set; }
        public string ResourceFile { get; set; }
    }

    public class CommandBarsOptions { public bool AlwaysShowFullMenus, IconsWithShadow, ShowKeyboardTips; }
    public class PaintManager { public void RefreshMetrics() { } }

    /// <summary>Icons by command id, taken from icon handles.</summary>
    public class ImageManagerIcons
    {
        internal readonly Dictionary<int, Image> Images = new Dictionary<int, Image>();
        internal event Action Changed;
        public void AddIcon(int handle, int id, XTPImageState state)
        {
            // Only the normal state keeps an image in this stub, so icons passed for the disabled,
            // hot or checked state are dropped, while the real image manager keeps a separate
            // image for each state.
            if (state != XTPImageState.xtpImageNormal) return;
            // Only Windows icon handles fit an int; elsewhere (64-bit pointers) the id is kept without an image.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            try { Images[id] = Icon.FromHandle((IntPtr)handle).ToBitmap(); } catch (Exception) { return; }
            Changed?.Invoke();
        }
        public void RemoveIcon(int id) { Images.Remove(id); Changed?.Invoke(); }
    }

    public class CommandBarControl
    {
        internal readonly ToolStripItem Item;
        internal AxXtremeCommandBars.AxCommandBars Owner;
        internal CommandBarControl(ToolStripItem item, int id) { Item = item; Id = id; item.Tag = this; }
        /// <summary>Runs the control as a click does: raises Execute when it is enabled.</summary>
        public void Execute() { if (Enabled) Owner?.RaiseExecute(this); }
        public int Id { get; set; }
        public string Caption { get { return Item.Text; } set { Item.Text = value; } }
        public bool Enabled { get { return Item.Enabled; } set { Item.Enabled = value; } }
        public bool Checked
        {
            get { return (Item as ToolStripButton)?.Checked ?? (Item as ToolStripMenuItem)?.Checked ?? false; }
            set { if (Item is ToolStripButton b) b.Checked = value; else if (Item is ToolStripMenuItem m) m.Checked = value; }
        }
        public bool BeginGroup { get; set; }
        public XTPControlFlags Flags { get; set; }
        public string Parameter { get; set; }
        public XTPButtonStyle Style
        {
            get { return Item.TextImageRelation == TextImageRelation.ImageAboveText ? XTPButtonStyle.xtpButtonIconAndCaptionBelow : XTPButtonStyle.xtpButtonAutomatic; }
            set
            {
                Item.DisplayStyle = value == XTPButtonStyle.xtpButtonCaption ? ToolStripItemDisplayStyle.Text : value == XTPButtonStyle.xtpButtonIcon ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
                Item.TextImageRelation = value == XTPButtonStyle.xtpButtonIconAndCaptionBelow ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            }
        }
    }

    public class CommandBarButton : CommandBarControl { internal CommandBarButton(ToolStripItem item, int id) : base(item, id) { } }

    public class CommandBarPopup : CommandBarControl
    {
        internal CommandBarPopup(ToolStripDropDownItem item, int id, AxXtremeCommandBars.AxCommandBars owner) : base(item, id)
        {
            CommandBar = new CommandBar(item.DropDown, owner);
        }
        public CommandBar CommandBar { get; }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly ToolStrip _strip;
        private readonly AxXtremeCommandBars.AxCommandBars _owner;
        internal CommandBarControls(ToolStrip strip, AxXtremeCommandBars.AxCommandBars owner) { _strip = strip; _owner = owner; }

        /// <summary>Appends a button or a popup button; before (an index from 1) inserts it there.</summary>
        public CommandBarControl Add(XTPControlType type, int id, string caption, object before = null, object temporary = null)
        {
            bool menu = _strip is ToolStripDropDown;
            ToolStripItem item = type == XTPControlType.xtpControlButton
                ? (menu ? (ToolStripItem)new ToolStripMenuItem(caption) : new ToolStripButton(caption))
                : menu ? (ToolStripItem)new ToolStripMenuItem(caption) : new ToolStripDropDownButton(caption);
            CommandBarControl control = type == XTPControlType.xtpControlButton ? new CommandBarButton(item, id)
                : (CommandBarControl)new CommandBarPopup((ToolStripDropDownItem)item, id, _owner);
            control.Owner = _owner;
            if (type == XTPControlType.xtpControlButton) item.Click += (s, e) => control.Execute();
            int at = before is int i && i > 0 && i <= _strip.Items.Count ? i - 1 : _strip.Items.Count;
            _strip.Items.Insert(at, item);
            _owner.ApplyIcon(control);
            return control;
        }

        public void DeleteAll() => _strip.Items.Clear();

        internal List<CommandBarControl> ToList()
        {
            var list = new List<CommandBarControl>();
            foreach (ToolStripItem item in _strip.Items) if (item.Tag is CommandBarControl c) list.Add(c);
            return list;
        }
        public IEnumerator GetEnumerator() => ToList().GetEnumerator();
    }

    public class CommandBar
    {
        internal readonly ToolStrip Strip;
        internal CommandBar(ToolStrip strip, AxXtremeCommandBars.AxCommandBars owner) { Strip = strip; Controls = new CommandBarControls(strip, owner); }
        public CommandBarControls Controls { get; }
        private bool _visible = true;
        public bool Visible { get { return _visible; } set { _visible = value; Strip.Visible = value; (Strip.Parent as AxXtremeCommandBars.AxCommandBars)?.RecalcLayout(); } }
        public bool Closeable { get; set; }
        public bool Customizable { get; set; }
        public bool ShowExpandButton { get { return Strip.CanOverflow; } set { Strip.CanOverflow = value; } }
        public bool ShowGripper { get { return Strip.GripStyle == ToolStripGripStyle.Visible; } set { Strip.GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden; } }
        /// <summary>
        /// Only the stretched flag has an effect here, and the bar can't be dragged to another
        /// side, unlike the real control, where this lets the user dock the bar.
        /// </summary>
        public void EnableDocking(XTPToolBarFlags flags) { Strip.Stretch = (flags & XTPToolBarFlags.xtpFlagStretched) != 0; }
        public void ModifyStyle(XTPCommandBarStyle remove, XTPCommandBarStyle add)
        {
            if (remove == XTPCommandBarStyle.XTP_CBRS_GRIPPER) ShowGripper = false;
            if (add == XTPCommandBarStyle.XTP_CBRS_GRIPPER) ShowGripper = true;
        }
    }

    public class RibbonGroup
    {
        private readonly CommandBarControls _controls;
        internal RibbonGroup(CommandBarControls controls) { _controls = controls; }
        public CommandBarControl Add(XTPControlType type, int id, string caption, object before = null, object temporary = null) => _controls.Add(type, id, caption, before, temporary);
    }

    /// <summary>The groups of a tab follow each other on the tab's strip, separated by a separator.</summary>
    public class RibbonGroups
    {
        private readonly ToolStrip _strip;
        private readonly AxXtremeCommandBars.AxCommandBars _owner;
        internal RibbonGroups(ToolStrip strip, AxXtremeCommandBars.AxCommandBars owner) { _strip = strip; _owner = owner; }
        /// <summary>
        /// The caption and id are ignored in this stub, so a group shows no caption and is marked
        /// only by a separator, whereas a real ribbon group shows its caption.
        /// </summary>
        public RibbonGroup AddGroup(string caption, int id)
        {
            if (_strip.Items.Count > 0) _strip.Items.Add(new ToolStripSeparator());
            return new RibbonGroup(new CommandBarControls(_strip, _owner));
        }
    }

    public class RibbonTab
    {
        internal RibbonTab(TabPage page, AxXtremeCommandBars.AxCommandBars owner)
        {
            var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, ImageScalingSize = new Size(32, 32) };
            page.Controls.Add(strip);
            Groups = new RibbonGroups(strip, owner);
        }
        public int Id { get; set; }
        public RibbonGroups Groups { get; }
    }

    /// <summary>A tab control whose pages each carry one tool strip of groups.</summary>
    public class RibbonBar : CommandBar
    {
        private readonly TabControl _tabs;
        private readonly AxXtremeCommandBars.AxCommandBars _owner;
        internal RibbonBar(TabControl tabs, AxXtremeCommandBars.AxCommandBars owner) : base(new ToolStrip(), owner) { _tabs = tabs; _owner = owner; }
        internal TabControl Tabs => _tabs;
        /// <summary>
        /// These ribbon settings are only stored in this stub and change nothing on screen; in the
        /// real ribbon they show the quick access toolbar, allow customizing it and allow
        /// minimizing the ribbon.
        /// </summary>
        public bool ShowQuickAccess { get; set; }
        public bool AllowQuickAccessCustomization { get; set; }
        public bool AllowMinimize { get; set; }
        public AxXtremeCommandBars.AxCommandBars CommandBars => _owner;
        /// <summary>
        /// This does nothing in this stub, while the real ribbon draws itself into the form's
        /// frame.
        /// </summary>
        public void EnableFrameTheme() { }
        public RibbonTab InsertTab(int index, string caption)
        {
            var page = new TabPage(caption);
            _tabs.TabPages.Insert(Math.Min(index, _tabs.TabCount), page);
            _owner.RecalcLayout();
            return new RibbonTab(page, _owner);
        }
    }

    /// <summary>Tabs for the MDI children of a form; a click activates the child.</summary>
    public class TabWorkspace
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Top, Height = 24 };
        private readonly Form _form;
        internal TabWorkspace(Form form)
        {
            _form = form;
            PaintManager = new TabPaintManager(_tabs);
            form.Controls.Add(_tabs);
            _tabs.SendToBack();
            form.MdiChildActivate += (s, e) => Sync();
            // A child fills the client area as soon as it joins it (so it lays itself out at that size) and follows it.
            foreach (Control c in form.Controls) if (c is MdiClient client) { client.ControlAdded += (s, e) => Fill(); client.Resize += (s, e) => Fill(); }
            _tabs.SelectedIndexChanged += (s, e) =>
            {
                var f = _tabs.SelectedTab == null ? null : Control.FromHandle((IntPtr)((TabControlItem)_tabs.SelectedTab.Tag).Handle) as Form;
                if (f != null && f != _form.ActiveMdiChild) f.Activate();
            };
        }
        public TabPaintManager PaintManager { get; }
        public XTPWorkspaceNewTabPosition NewTabPosition { get; set; }
        /// <summary>
        /// This does nothing in this stub, while the real workspace lets the user split the tabs
        /// into groups.
        /// </summary>
        public void EnableGroups() { }
        public int hWnd => _tabs.Handle.ToInt32();

        /// <summary>The tab at a point of the form's client area, or null.</summary>
        public TabControlItem HitTest(int x, int y)
        {
            Point p = _tabs.PointToClient(_form.PointToScreen(new Point(x, y)));
            for (int i = 0; i < _tabs.TabCount; i++)
                if (_tabs.GetTabRect(i).Contains(p)) return (TabControlItem)_tabs.TabPages[i].Tag;
            return null;
        }

        private void Sync()
        {
            var open = new List<Form>(_form.MdiChildren);
            for (int i = _tabs.TabCount - 1; i >= 0; i--)
            {
                var f = Control.FromHandle((IntPtr)((TabControlItem)_tabs.TabPages[i].Tag).Handle) as Form;
                if (f == null || !open.Contains(f) || f.IsDisposed) _tabs.TabPages.RemoveAt(i); else open.Remove(f);
            }
            foreach (Form f in open)
            {
                if (f.IsDisposed) continue;
                var page = new TabPage(f.Text);
                new TabControlItem(page) { Handle = f.Handle.ToInt32() };
                f.TextChanged += (s, e) => page.Text = f.Text;
                f.FormClosed += (s, e) => _tabs.TabPages.Remove(page);
                _tabs.TabPages.Insert(NewTabPosition == XTPWorkspaceNewTabPosition.xtpWorkspaceNewTabLeftMost ? 0 : _tabs.TabCount, page);
            }
            foreach (TabPage page in _tabs.TabPages)
                if (_form.ActiveMdiChild != null && ((TabControlItem)page.Tag).Handle == _form.ActiveMdiChild.Handle.ToInt32()) _tabs.SelectedTab = page;
            Fill();
        }

        /// <summary>The MDI children fill the MDI client area.</summary>
        private void Fill()
        {
            foreach (Control c in _form.Controls)
                if (c is MdiClient client) foreach (Form f in _form.MdiChildren) f.Bounds = client.ClientRectangle;
        }
    }
}

namespace AxXtremeCommandBars
{
    using XtremeCommandBars;

    public class _DCommandBarsEvents_ExecuteEvent
    {
        public CommandBarControl control;
        public _DCommandBarsEvents_ExecuteEvent(CommandBarControl control) { this.control = control; }
    }

    public delegate void _DCommandBarsEvents_ExecuteEventHandler(object sender, _DCommandBarsEvents_ExecuteEvent e);

    /// <summary>Holds an icon list for command bars.</summary>
    public class AxImageManager : UserControl, ISupportInitialize
    {
        public AxImageManager() { Visible = false; }
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public ImageManagerIcons Icons { get; } = new ImageManagerIcons();
    }

    /// <summary>Docks at the top of its parent and stacks its bars (and ribbon) there.</summary>
    public class AxCommandBars : UserControl, ISupportInitialize
    {
        private readonly List<CommandBar> _bars = new List<CommandBar>();
        private ImageManagerIcons _icons;
        private CommandBar _menuBar;
        private MdiClient _mdiClient;
        private TabWorkspace _workspace;

        public event _DCommandBarsEvents_ExecuteEventHandler Execute;
        public event EventHandler ResizeEvent;

        public AxCommandBars() { Icons = new ImageManagerIcons(); }

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public CommandBarsOptions Options { get; } = new CommandBarsOptions();
        public PaintManager PaintManager { get; } = new PaintManager();
        /// <summary>
        /// This does nothing in this stub, unlike the real control, where it turns the user's
        /// customization of the command bars on or off.
        /// </summary>
        public void EnableCustomization(bool enable) { }

        public ImageManagerIcons Icons
        {
            get { return _icons; }
            set { if (_icons != null) _icons.Changed -= ApplyIcons; _icons = value; _icons.Changed += ApplyIcons; ApplyIcons(); }
        }

        public void AddIconHandle(int handle, int id, int state, bool temporary) => Icons.AddIcon(handle, id, (XTPImageState)state);

        public CommandBar ActiveMenuBar => _menuBar ?? (_menuBar = AddBar(new MenuStrip()));

        /// <summary>
        /// The position argument is ignored here: every bar is docked at the top and stacked in the
        /// order it was added, unlike the real control, which places the bar on the given side of
        /// the frame.
        /// </summary>
        public CommandBar Add(string name, XTPBarPosition position) => AddBar(new ToolStrip { Name = name });

        public RibbonBar AddRibbonBar(string name)
        {
            var tabs = new TabControl { Name = name, Dock = DockStyle.Top, Height = 90 };
            var ribbon = new RibbonBar(tabs, this);
            _bars.Add(ribbon);
            Controls.Add(tabs);
            tabs.BringToFront();
            RecalcLayout();
            return ribbon;
        }

        public void SetMDIClient(int hWnd) { _mdiClient = Control.FromHandle((IntPtr)hWnd) as MdiClient; }

        public TabWorkspace ShowTabWorkspace(bool show)
        {
            Form form = _mdiClient?.Parent as Form ?? FindForm();
            return show && form != null ? _workspace ?? (_workspace = new TabWorkspace(form)) : null;
        }

        /// <summary>The parent's client area below the bars (by their height: the parent's layout may be suspended).</summary>
        public void GetClientRect(ref int left, ref int top, ref int right, ref int bottom)
        {
            Size size = Parent?.ClientSize ?? Size;
            left = 0;
            top = Dock == DockStyle.Top ? Height : 0;
            right = size.Width;
            bottom = size.Height;
        }

        public void RecalcLayout()
        {
            int height = 0;
            foreach (CommandBar bar in _bars)
            {
                if (bar.Visible) height += bar is RibbonBar r ? r.Tabs.Height : bar.Strip.PreferredSize.Height;
            }
            Dock = DockStyle.Top;
            Height = height;
            ResizeEvent?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseExecute(CommandBarControl control) => Execute?.Invoke(this, new _DCommandBarsEvents_ExecuteEvent(control));

        internal void ApplyIcon(CommandBarControl control)
        {
            Image image;
            control.Item.Image = _icons != null && _icons.Images.TryGetValue(control.Id, out image) ? image : null;
        }

        private void ApplyIcons() { foreach (CommandBarControl c in AllControls()) ApplyIcon(c); }

        /// <summary>The first control with the id on any bar, ribbon tab or popup.</summary>
        public CommandBarControl FindControl(object type, int id, object visible = null, object recursive = null)
        {
            // The type, visible and recursive arguments are ignored here, so the first control
            // with the id matches, including controls one popup level down; the real control
            // filters its search by these arguments.
            foreach (CommandBarControl c in AllControls()) if (c.Id == id) return c;
            return null;
        }

        private IEnumerable<CommandBarControl> AllControls()
        {
            foreach (CommandBar bar in _bars)
                foreach (ToolStrip strip in bar is RibbonBar r ? Strips(r.Tabs) : new[] { bar.Strip })
                    foreach (CommandBarControl c in new CommandBarControls(strip, this).ToList())
                    {
                        yield return c;
                        if (c is CommandBarPopup p) foreach (CommandBarControl sub in p.CommandBar.Controls) yield return sub;
                    }
        }

        private static IEnumerable<ToolStrip> Strips(TabControl tabs)
        {
            foreach (TabPage page in tabs.TabPages) foreach (Control c in page.Controls) if (c is ToolStrip s) yield return s;
        }

        private CommandBar AddBar(ToolStrip strip)
        {
            strip.Dock = DockStyle.Top;
            var bar = new CommandBar(strip, this);
            _bars.Add(bar);
            Controls.Add(strip);
            strip.BringToFront();
            RecalcLayout();
            return bar;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null) Parent.Resize += (s, a) => ResizeEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
