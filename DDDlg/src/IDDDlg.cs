using System;
using System.Runtime.InteropServices;

namespace DDDlg
{
    /// <summary>
    /// Defines base interface for Visual Query Builder class
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("C2D2F5DB-D4FD-4d9d-8F05-8B4114563AB2")]
    public interface IDDDlg
    {
        /// <summary>
        /// The name argument carries the owner window handle as decimal text.
        /// </summary>
        bool ShowDialog(string name, object obj);

        /// <summary>
        /// Zero means the dialog opens with no owner.
        /// </summary>
        bool ShowDialogPtr(int handle, object obj);

        string connection { get; set; }
    }
}
