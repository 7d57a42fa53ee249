using System;
using System.Drawing;
using System.Windows.Forms;

namespace DD.GUI
{
    /// <summary>
    /// The keyboard, focus and mouse hooks of MainWindow. Windows hooks have no WinForms
    /// counterpart, so no hook is ever installed (SetWindowsHookEx gives IntPtr.Zero) and the hook
    /// callbacks never run; key state, focus and window checks go through WinForms as in ID.
    /// </summary>
    public static class IUser32
    {
        public const int WM_KEYDOWN = 0x100;
        public const int HCBT_SETFOCUS = 9;

        public static IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId)
        {
            return IntPtr.Zero;
        }

        public static bool UnhookWindowsHookEx(IntPtr hhk)
        {
            return hhk == IntPtr.Zero;
        }

        public static IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam)
        {
            return IntPtr.Zero;
        }

        public static IntPtr GetModuleHandle(string lpModuleName)
        {
            return IntPtr.Zero;
        }

        public static short GetKeyState(int nVirtKey)
        {
            return ID.GetKeyState(nVirtKey);
        }

        public static uint GetFocus()
        {
            return ID.GetFocus();
        }

        public static bool IsWindow(int hWnd)
        {
            return Control.FromHandle(new IntPtr(hWnd)) != null;
        }

        /// <summary>Notifications are not sent: nothing happens.</summary>
        public static bool SendNotifyMessage(int hWnd, int msg, int wParam, long lParam)
        {
            return false;
        }

        /// <summary>True when the screen point lies over the window.</summary>
        public static bool IsOverWindow(Point point, IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            return control != null && control.RectangleToScreen(control.ClientRectangle).Contains(point);
        }
    }

    public static class USER32
    {
        /// <summary>WM_NCHITTEST answers.</summary>
        public enum NCHitTestResult
        {
            HTCLIENT = 1,
            HTCAPTION = 2,
            HTLEFT = 10,
            HTRIGHT = 11,
            HTTOP = 12,
            HTTOPLEFT = 13,
            HTTOPRIGHT = 14,
            HTBOTTOM = 15,
            HTBOTTOMLEFT = 16,
            HTBOTTOMRIGHT = 17
        }
    }

    /// <summary>
    /// Forwarding of clipboard keys to the focused in-place editor (DataSchemeForm), done through
    /// ID: the focus comes from WinForms and only a text box takes the clipboard commands.
    /// </summary>
    public static class API
    {
        public const uint GW_CHILD = 5;
        public const uint WM_KEYDOWN = 0x100;
        public const uint WM_CUT = 0x300;
        public const uint WM_COPY = 0x301;
        public const uint WM_PASTE = 0x302;
        public const uint WM_UNDO = 0x304;

        public static bool GetGUIThreadInfo(uint idThread, out GUITHREADINFO info)
        {
            info = new GUITHREADINFO();
            info.hwndFocus = new IntPtr(ID.GetFocus());
            return true;
        }

        public static uint GetWindow(uint hwnd, uint cmd)
        {
            return ID.GetWindow(hwnd, cmd);
        }

        public static int SendMessage(int hwnd, uint msg, int wParam = 0, int lParam = 0)
        {
            return ID.SendMessage(hwnd, msg, wParam, lParam);
        }
    }
}
