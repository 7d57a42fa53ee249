using System;
using System.Windows.Forms;
namespace DDDlg
{
    /// <summary>
    /// Helper class for setting the parent window.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// Initializes a new instance of the WindowWrapper class, using the specified handle.
        /// </summary>
        /// <param name="handle">The handle of the window we want to wrap.</param>
        public WindowWrapper(IntPtr handle)
        {
            // The handle is stored as given; nothing checks that it names a live window, so a
            // stale handle only fails when a dialog uses it as owner.
            _hwnd = handle;
        }

        /// <summary>
        /// The wrapped window handle.
        /// </summary>
        private IntPtr _hwnd;

        /// <summary>
        /// Gets the window handle stored in this wrapper.
        /// </summary>
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
