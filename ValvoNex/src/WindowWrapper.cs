/*
 * Lets COM callers open a RibbonForm modally. CVQBExDlg copies its four strings into the form and
 * shows it owned by the caller's window handle when that handle is nonzero. After a close that is
 * not cancelled, it reads query and connection back from the form. WindowWrapper adapts the raw
 * handle to IWin32Window for ShowDialog. Callers set the properties before ShowDialogPtr and read
 * them after it returns true.
 */
using CCVQBLib;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using XtremeCommandBars;

namespace ValvoNex
{ 
  // Implement this to be an IWin32Window
  public class WindowWrapper : System.Windows.Forms.IWin32Window
  {
    private IntPtr _hwnd;

    public WindowWrapper(IntPtr handle) { _hwnd = handle; }

    #region IWin32Window Members

    public IntPtr Handle
    {
      get { return _hwnd; }
    }

    #endregion // IWin32Window

  }


    [ComVisible(true), Guid("e4c077e7-cc5b-4362-8fec-89c0fbc7d9fc"),
    ProgId("ValvoNex.VQBExDlg"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(IVQBExDlg))]
    public class CVQBExDlg : IVQBExDlg
  {
    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetFocus")]
    private static extern IntPtr SetFocus(IntPtr hWnd);

    #region IVQBExDlg Members

    public bool ShowDialog(string name, object obj)
    {
      // Convert.ToInt32 parses name as a decimal handle, so a non-numeric string throws
      // FormatException before any form is built, while null becomes 0 and yields an unowned
      // dialog.
      return ShowDialogPtr(System.Convert.ToInt32(name), obj);
    }

    private string _query = "";
    private string _connection = "";
    public bool ShowDialogPtr(System.Int32 handle, object obj)
    {
      WindowWrapper oWindow = null;
      if (handle != 0)
      {
        IntPtr h = new IntPtr(handle);
        oWindow = new WindowWrapper(h);
      }

      RibbonForm form = new RibbonForm(obj);

      form.query = this._query;
      form.connection = this._connection;
      form.sourceType = this._sourceType;
      form.dataSource = this._dataSource;

      SetFocus(new IntPtr(handle));

      try
      {
        if (oWindow != null)
        {
          form.ShowDialog(oWindow);
        }
        else
        {
          form.ShowDialog();
        }
      }
      catch (Exception)
      {
        return false;
      }
      // On cancel, or when ShowDialog throws, the stored query and connection keep their earlier
      // values; sourceType and dataSource are never copied back from the form.
      if (form.cancelState) return false;
      this._query = form.query;
      this._connection = form.connection;
      return true;
    }

    public string query
    {
      get { return _query; }
      set { _query = value;}
    }

    public string connection
    {
      get { return _connection; }
      set { _connection = value; }
    }
    private string _sourceType;

    public string sourceType
    {
      get { return _sourceType; }
      set { _sourceType = value; }
    }

    private string _dataSource;

    public string dataSource
    {
      get { return _dataSource; }
      set { _dataSource = value; }
    }

    #endregion



  }

}
