/*
 * Opens the connection-selection HTML dialog and returns the caller's choice as a string. The
 * three public overloads fill a missing connection name or tab with null and call Show. Show
 * appends the dialog's relative page to the components path read from the registry. When that path
 * is null or empty, no dialog is shown and the result is null; a null dialog result also stays
 * null rather than becoming text.
 */
namespace CCDB
{
    using System;
    using CCPROJECTLib;

    internal static class CCSDialog
    {
	    private const string MysqlConnectionDialogPath = @"\Dialogs\Connections\MysqlConnection.html";
	    private const string SelectConnectionDialogPath = @"\Dialogs\Connections\ConnectionsDialog.html";

        public static string SelectConnectionShow(ICCProject ccproject)
        {
            return SelectConnectionShow(ccproject, null, null);
        }

        public static string SelectConnectionShow(ICCProject ccproject, string connectionName)
        {
            return SelectConnectionShow(ccproject, connectionName, null);
        }

        public static string SelectConnectionShow(ICCProject ccproject, string connectionName, string tabName)
        {
            object ret = Show(CCSRegistryKey.ComponentsPath + SelectConnectionDialogPath, ccproject, connectionName, tabName);
            return ret != null ? ret.ToString() : null;
        }

        private static object Show(string dialogPath, object ccproject, object connectionName, object tabName)
        {
            string componentsPath = CCSRegistryKey.ComponentsPath;
            KALIHTMLDIALOGLib.HTMLDialog2Class dialog = new KALIHTMLDIALOGLib.HTMLDialog2Class();
            if (!String.IsNullOrEmpty(componentsPath))
            {
                // The project, name and tab go by reference because the dialog's interop method
                // declares them as ref parameters.
                return dialog.ShowHTMLDialog2(dialogPath, ref ccproject, ref connectionName, ref tabName);
            }
            return null;
        }
    }
}
