using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace DD.GUI
{
    /// <summary>
    /// Helpers shared by the editor (DDGUI) and the tree (DataDictionaryTree). The window helpers stood for user32
    /// calls. There is no user32 under Mono, so they do what WinForms can (focus, key state, the
    /// clipboard commands sent to a focused text box, child/parent lookup, moving a window) and
    /// otherwise nothing.
    /// </summary>
    public static class ID
    {
        public const int WM_HELP = 0x53;

        public enum GWINDOW
        {
            // Walks to the parent window (the Win32 GW_OWNER number).
            GW_PARENT = 4
        }

        public enum VKeys
        {
            VK_SHIFT = 0x10,
            VK_CONTROL = 0x11,
            VK_MENU = 0x12,
            VK_LWIN = 0x5B,
            VK_RWIN = 0x5C
        }

        /// <summary>When true, the data dictionary takes no new fields. Nothing turns it on.</summary>
        public static bool IsAddingFieldsDisabled
        {
            get { return false; }
        }

        /// <summary>Queries (the query builder and the tree's query group) are available.</summary>
        public static bool IsQueryEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// The project's connectionType text for a CCDB.DBConnectionType number; anything other
        /// than ODBC or MySQL is a plain connection string.
        /// </summary>
        public static string GetConnectionType(int connectionType)
        {
            switch (connectionType)
            {
                case (int)CCDB.DBConnectionType.ctODBC:
                    return "ODBC";
                case (int)CCDB.DBConnectionType.ctMySQL:
                    return "mysql_native";
                default:
                    return "String";
            }
        }

        /// <summary>
        /// True when both paths name the same table: catalog, schema and table are equal.
        /// </summary>
        public static bool CompareTablePaths(List<string> path1, List<string> path2, bool ignoreCase)
        {
            if (path1 == null || path2 == null || path1.Count < 3 || path2.Count < 3)
            {
                return false;
            }

            for (int i = 0; i < 3; i++)
            {
                if (string.Compare(path1[i], path2[i], ignoreCase) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The key under which BaseEntry keeps the events of an events property:
        /// "ddinputevents" - InputControl, "dddisplayevents" - DisplayControl,
        /// "ddtableevents_grid" - GridControl.
        /// </summary>
        public static string GetEventNameByPropertyName(string propertyName)
        {
            string name = propertyName.ToLower();
            if (name == "ddinputevents")
            {
                return "InputControl";
            }
            if (name == "dddisplayevents")
            {
                return "DisplayControl";
            }
            if (name.StartsWith("ddtableevents_"))
            {
                name = name.Substring("ddtableevents_".Length);
                return Char.ToUpper(name[0]) + name.Substring(1) + "Control";
            }
            return propertyName;
        }

        /// <summary>
        /// The property that holds the control type of an events key: InputControl -
        /// "ddeditcontrol", DisplayControl - "dddisplaycontrol". Table events have none, and the
        /// key itself is returned.
        /// </summary>
        public static string GetPropertyNameByEventName(string eventName)
        {
            switch (eventName)
            {
                case "InputControl":
                    return "ddeditcontrol";
                case "DisplayControl":
                    return "dddisplaycontrol";
                default:
                    return eventName;
            }
        }

        public static string ConvertToHTML(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        public static string ConvertFromHTML(string text)
        {
            return WebUtility.HtmlDecode(text);
        }

        /// <summary>Runs the XSL text over the XML text and returns the output.</summary>
        public static string ExecuteXSL(string xsl, string xml)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            using (XmlReader xslReader = XmlReader.Create(new StringReader(xsl)))
            {
                transform.Load(xslReader);
            }
            using (XmlReader xmlReader = XmlReader.Create(new StringReader(xml)))
            using (StringWriter result = new StringWriter())
            {
                transform.Transform(xmlReader, null, result);
                return result.ToString();
            }
        }

        private static Control FromHandle(long hwnd)
        {
            return hwnd == 0 ? null : Control.FromHandle(new IntPtr(hwnd));
        }

        private static uint HandleOf(Control control)
        {
            return control != null && control.IsHandleCreated ? (uint)control.Handle.ToInt64() : 0;
        }

        /// <summary>Command 5 (GW_CHILD) gives the first child, 4 the parent; others give 0.</summary>
        public static uint GetWindow(uint hwnd, uint cmd)
        {
            Control control = FromHandle(hwnd);
            if (control == null)
            {
                return 0;
            }
            if (cmd == 5)
            {
                return control.Controls.Count > 0 ? HandleOf(control.Controls[0]) : 0;
            }
            if (cmd == 4)
            {
                Form form = control as Form;
                return HandleOf(form != null && form.Owner != null ? form.Owner : control.Parent);
            }
            return 0;
        }

        /// <summary>The focused control of the active form.</summary>
        public static uint GetFocus()
        {
            Control control = Form.ActiveForm;
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
            {
                control = ((ContainerControl)control).ActiveControl;
            }
            return HandleOf(control);
        }

        public static void SetFocus(uint hwnd)
        {
            Control control = FromHandle(hwnd);
            if (control != null)
            {
                control.Focus();
            }
        }

        public static IntPtr GetForegroundWindow()
        {
            return new IntPtr(HandleOf(Form.ActiveForm));
        }

        /// <summary>All windows share the one WinForms UI thread here, so every handle gives 0.</summary>
        public static IntPtr GetWindowThreadProcessId(IntPtr hwnd, IntPtr processId)
        {
            return IntPtr.Zero;
        }

        /// <summary>Key state from Control.ModifierKeys (0x8000 while down); the Win keys read as up.</summary>
        public static short GetKeyState(int virtualKey)
        {
            Keys modifier = virtualKey == (int)VKeys.VK_SHIFT ? Keys.Shift :
                virtualKey == (int)VKeys.VK_CONTROL ? Keys.Control :
                virtualKey == (int)VKeys.VK_MENU ? Keys.Alt : Keys.None;
            return modifier != Keys.None && (Control.ModifierKeys & modifier) != 0 ? unchecked((short)0x8000) : (short)0;
        }

        /// <summary>
        /// WM_CUT, WM_COPY, WM_PASTE and WM_UNDO reach a text box as its clipboard commands; other
        /// messages do nothing.
        /// </summary>
        public static int SendMessage(int hwnd, uint msg, int wParam, int lParam)
        {
            TextBoxBase edit = FromHandle(hwnd) as TextBoxBase;
            if (edit != null)
            {
                switch (msg)
                {
                    case API.WM_CUT:
                        edit.Cut();
                        break;
                    case API.WM_COPY:
                        edit.Copy();
                        break;
                    case API.WM_PASTE:
                        edit.Paste();
                        break;
                    case API.WM_UNDO:
                        edit.Undo();
                        break;
                }
            }
            return 0;
        }

        /// <summary>Posting a message to a window does nothing.</summary>
        public static bool PostMessage(int hwnd, uint msg, int wParam, int lParam)
        {
            return false;
        }

        public static bool MoveWindow(uint hwnd, int x, int y, int width, int height, bool repaint)
        {
            Control control = FromHandle(hwnd);
            if (control != null)
            {
                control.SetBounds(x, y, width, height);
            }
            return control != null;
        }
    }

    /// <summary>Answers of COblectModelWrapper.CheckNewName (3 and above: not a valid name).</summary>
    public enum NewNameCheckResult
    {
        nonChangeName = 0,
        emptyLabel = 1,
        nameExists = 2
    }
}
