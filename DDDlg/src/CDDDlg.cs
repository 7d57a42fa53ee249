/*
 * Entry point a host calls to show the data dictionary dialog modally. ShowDialog parses a decimal
 * window handle from text and passes it to ShowDialogPtr. ShowDialogPtr wraps a nonzero handle as
 * the owner window, builds a DDWrapForm around the host object and gives it the stored connection
 * name before showing it. The connection property therefore has to be set before either show call
 * for the form to receive it.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CCPROJECTLib;
using DD;


namespace DDDlg
{
    [ProgId("ValvoNex.DDDlg")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FE6C9D04-792C-441a-8988-9A95D71630CC")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IDDDlg))]
    public class CDDDlg : IDDDlg
    {
        #region IDDDlg interface

        public bool ShowDialog(string name, object obj)
        {
            // Convert.ToInt32 throws FormatException on non-numeric text, while a null string
            // gives 0, which opens the dialog without an owner.
            int hwnd = Convert.ToInt32(name);

            return ShowDialogPtr(hwnd, obj);
        }

        public bool ShowDialogPtr(int handle, object obj)
        {
            WindowWrapper window = null;
            if (handle != 0) {
                window = new WindowWrapper((System.IntPtr)handle);
            }

            DDWrapForm dlg = new DDWrapForm(obj);


            // This runs after the form's constructor has already built its connections popup, so
            // the setter is what checks the matching popup item.
            dlg.connection = _connection;
            if (window != null) {
                dlg.ShowDialog(window);
            } else {
                dlg.ShowDialog();
            }

            // The result is true whether the user saved or cancelled.
            return true;
        }

        public string connection
        {
            get
            {
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

        /// <summary>
        /// An empty name makes the form fall back to the tree's current connection when it imports,
        /// exports or saves.
        /// </summary>
        private string _connection = "";

        #endregion
    }
}
