/*
 * Exposes to COM clients, under a fixed GUID as a dual interface, a dialog call plus four string
 * properties passed in and out of it.
 */
using System;
using System.Runtime.InteropServices;

namespace ValvoNex
{
    [Guid("E6D27B70-3842-434c-9F71-36C9FD5A522D"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IVQBExDlg
    {
      bool ShowDialog(String name, object obj);
      bool ShowDialogPtr(System.Int32 handle, object obj);
      string query { get; set; }
      string connection { get; set; }
      string sourceType { get; set; }
      string dataSource { get; set; }
    }
}
