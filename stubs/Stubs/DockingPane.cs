// Stand-in for the third-party docking pane control (AxXtremeDockingPane / XtremeDockingPane): CreatePane adds a
// pane to the parent's client area, raises AttachPaneEvent, and the pane shows the window whose handle the handler sets.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace XtremeDockingPane
{
    public enum DockingDirection { DockLeftOf = 0, DockRightOf = 1, DockTopOf = 2, DockBottomOf = 3 }
    [Flags] public enum PaneOptions { PaneNoCaption = 4, PaneNoCloseable = 16, PaneNoHideable = 32 }

    public interface DockingPaneGlobalSettings { string License { get; set; } }
    public class DockingPaneGlobalSettingsClass : DockingPaneGlobalSettings { public string License { get; set; } }

    public class DockingPaneOptions { public bool HideClient { get; set; } }

    public class Pane
    {
        internal readonly Panel Panel = new Panel();
        public int Id { get; internal set; }
        public PaneOptions Options { get; set; }

        private Control _window;

        /// <summary>The hosted window: setting it moves that window into the pane. A form is made a child; an MDI
        /// parent form (which must stay top level) is kept borderless over the pane's area, following it, and takes input
        /// under a modal host.</summary>
        public int Handle
        {
            get { return _window?.Handle.ToInt32() ?? 0; }
            set
            {
                Control window = Control.FromHandle((IntPtr)value);
                if (window == null) return;
                _window = window;
                var form = window as Form;
                if (form != null && form.IsMdiContainer) { Float(form); return; }
                if (form != null) { form.TopLevel = false; form.FormBorderStyle = FormBorderStyle.None; }
                Panel.Controls.Clear();
                window.Dock = DockStyle.Fill;
                Panel.Controls.Add(window);
                window.Show();
            }
        }

        private void Float(Form window)
        {
            window.FormBorderStyle = FormBorderStyle.None;
            window.ShowInTaskbar = false;
            window.StartPosition = FormStartPosition.Manual;
            Form host = Panel.FindForm();
            EventHandler place = (s, e) => { if (!window.IsDisposed) window.Bounds = Panel.RectangleToScreen(Panel.ClientRectangle); };
            // A modal host's loop disables every other top-level window in the window system (Enabled still reads true).
            EventHandler enable = (s, e) => { if (!window.IsDisposed && host.Modal) { window.Enabled = false; window.Enabled = true; } };
            // Placed and enabled again after the pending events, once a modal loop runs: under X the host's client area may
            // still shift on screen, with no Move.
            EventHandler show = (s, e) => { if (!window.IsDisposed) { window.Owner = host; place(s, e); window.Show(); host.BeginInvoke(place + enable, host, e); } };
            EventHandler visible = (s, e) => { if (!window.IsDisposed) window.Visible = Panel.Visible; };
            Panel.SizeChanged += place;
            // The pane and its ancestors below the form: a move or hide of any of them moves or hides the window.
            for (Control c = Panel; c != null && c != host; c = c.Parent) { c.LocationChanged += place; c.VisibleChanged += visible; }
            if (host == null) return;
            host.Move += place;
            host.Resize += place;
            host.FormClosed += (s, e) => window.Close();
            if (host.Visible) show(host, EventArgs.Empty); else host.Shown += show;
        }
    }
}

namespace AxXtremeDockingPane
{
    using XtremeDockingPane;

    public class _DDockingPaneEvents_AttachPaneEvent
    {
        public Pane item;
        public _DDockingPaneEvents_AttachPaneEvent(Pane item) { this.item = item; }
    }

    public delegate void _DDockingPaneEvents_AttachPaneEventHandler(object sender, _DDockingPaneEvents_AttachPaneEvent e);

    public class AxDockingPane : UserControl, ISupportInitialize
    {
        public event _DDockingPaneEvents_AttachPaneEventHandler AttachPaneEvent;
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public DockingPaneOptions Options { get; } = new DockingPaneOptions();

        /// <summary>The panes take the parent's client area (all of it when HideClient is set).</summary>
        public Pane CreatePane(int id, int width, int height, DockingDirection direction, object neighbour)
        {
            var pane = new Pane { Id = id };
            Dock = Options.HideClient ? DockStyle.Fill : direction == DockingDirection.DockRightOf ? DockStyle.Right
                : direction == DockingDirection.DockTopOf ? DockStyle.Top : direction == DockingDirection.DockBottomOf ? DockStyle.Bottom : DockStyle.Left;
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = width; else if (Dock != DockStyle.Fill) Height = height;
            pane.Panel.Dock = DockStyle.Fill;
            Controls.Add(pane.Panel);
            AttachPaneEvent?.Invoke(this, new _DDockingPaneEvents_AttachPaneEvent(pane));
            return pane;
        }
    }
}
