// Stand-in for the host's code editor ActiveX control (AxCCEDITORLib.AxCCEditor): a multi-line text box with
// selection, cursor, modified flag, copy/cut/delete/paste/undo/select-all commands and its context-menu event.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxCCEDITORLib
{
    public class _DCCEditorEvents_OnContextMenuEvent
    {
        public int hWnd, xPos, yPos;
        public _DCCEditorEvents_OnContextMenuEvent(int hWnd, int xPos, int yPos) { this.hWnd = hWnd; this.xPos = xPos; this.yPos = yPos; }
    }

    public delegate void _DCCEditorEvents_OnContextMenuEventHandler(object sender, _DCCEditorEvents_OnContextMenuEvent e);

    public class AxCCEditor : UserControl, ISupportInitialize
    {
        private const int COPY = 5002, CUT = 5003, DELETE = 5004, PASTE = 5032, UNDO = 5049, SELECTALL = 5035;
        private readonly TextBox _box = new TextBox { Multiline = true, AcceptsTab = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

        public event _DCCEditorEvents_OnContextMenuEventHandler OnContextMenu;

        public AxCCEditor()
        {
            Controls.Add(_box);
            _box.ContextMenu = new ContextMenu();  // the control's own menu is replaced by OnContextMenu
            _box.MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right || OnContextMenu == null) return;
                var p = _box.PointToScreen(e.Location);
                OnContextMenu(this, new _DCCEditorEvents_OnContextMenuEvent((int)_box.Handle, p.X, p.Y));
            };
        }

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public string Ctltext { get { return _box.Text; } set { _box.Text = value; _box.Modified = false; } }
        public bool modified { get { return _box.Modified; } set { _box.Modified = value; } }

        // The text box has no syntax colouring, so the application, language and standalone mode change nothing.
        public void SetCodeCharge(object application) { }
        public bool SetLang(string lang) { return true; }
        public void UseStandalone(bool standalone) { }

        public void SetSel(int start, int end, bool noScroll)
        {
            start = Math.Min(start, _box.TextLength);
            _box.Select(start, Math.Max(0, Math.Min(end, _box.TextLength) - start));
            if (!noScroll) _box.ScrollToCaret();
        }

        /// <summary>Moves the caret to the zero-based line and column; false if the line does not exist.</summary>
        public bool SetCursorPosition(int line, int column)
        {
            if (line >= Math.Max(1, _box.Lines.Length)) return false;
            int index = line < _box.Lines.Length ? _box.GetFirstCharIndexFromLine(line) : 0;
            _box.Select(index + Math.Min(column, line < _box.Lines.Length ? _box.Lines[line].Length : 0), 0);
            return true;
        }

        /// <summary>3 when the command can run now, 1 when it is known but not possible, 0 when unknown.</summary>
        public int QueryStatus(int cmd)
        {
            bool can;
            switch (cmd)
            {
                case COPY: case CUT: case DELETE: can = _box.SelectionLength > 0; break;
                case PASTE: can = Clipboard.ContainsText(); break;
                case UNDO: can = _box.CanUndo; break;
                case SELECTALL: can = _box.TextLength > 0; break;
                default: return 0;
            }
            return can ? 3 : 1;
        }

        public object ExecCommand(int cmd, int option, ref object arg)
        {
            switch (cmd)
            {
                case COPY: _box.Copy(); break;
                case CUT: _box.Cut(); break;
                case DELETE: _box.SelectedText = ""; break;
                case PASTE: _box.Paste(); break;
                case UNDO: _box.Undo(); break;
                case SELECTALL: _box.SelectAll(); break;
            }
            return null;
        }
    }
}
