/*
 * Declares a COM-hidden callback type taking one integer handle.
 */
using System.Runtime.InteropServices;

namespace DD.GUI.Dialogs
{
    [ComVisible(false)]
    public delegate void OnEditChanged(int handle);
}
