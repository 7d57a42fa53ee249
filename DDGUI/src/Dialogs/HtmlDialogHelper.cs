/*
 * Shows HTML dialogs through a COM dialog component, building each dialog's location by prefixing
 * the given relative path with ComponentPath. The static Show and ShowRS read that prefix from a
 * per-user registry value before delegating to the instance methods. Callers of the instance
 * methods must set ComponentPath themselves.
 */
using System;
using Microsoft.Win32;
using KALIHTMLDIALOGLib;

namespace DD.GUI.Dialogs
{
    class HtmlDialogHelper
    {
        private const string componentsPathSubkey = "Software\\GarlaLio\\CodeChargeStudio5\\Options\\Paths";
        private const string componentsPathKey = "Components";

        private HTMLDialog2Class dialog;

        private string _componentPath;
        public string ComponentPath
        {
            get { return _componentPath; }
            set { _componentPath = value; }
        }

        public HtmlDialogHelper()
        {
            dialog = new HTMLDialog2Class();
            ComponentPath = null;
        }

        public object ShowDialog(string path, object arg1, object arg2, object arg3)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            // Plain concatenation with no separator added, so ComponentPath must already end with
            // one; a null ComponentPath leaves the path as given.
            string pathToDlg = ComponentPath + path;

            // The arguments are passed by reference, but they are local copies, so changes the COM
            // call makes to them do not reach the caller.
            return dialog.ShowHTMLDialog2(pathToDlg, ref arg1, ref arg2, ref arg3);
        }

        public object ShowDialogRS(string path, object arg1, object arg2, object arg3)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            string pathToDlg = ComponentPath + path;

            return dialog.ShowHTMLDialogRS(pathToDlg, ref arg1, ref arg2, ref arg3);
        }

        public static object Show(string path, object arg1, object arg2, object arg3)
        {
            HtmlDialogHelper helper = new HtmlDialogHelper();
            // OpenSubKey returns null for a missing key and GetValue returns null for a missing
            // value, so either case throws NullReferenceException here.
            helper.ComponentPath = Registry.CurrentUser.OpenSubKey(componentsPathSubkey).GetValue(componentsPathKey).ToString();

            return helper.ShowDialog(path, arg1, arg2, arg3);
        }

        public static object ShowRS(string path, object arg1, object arg2, object arg3)
        {
            HtmlDialogHelper helper = new HtmlDialogHelper();
            helper.ComponentPath = Registry.CurrentUser.OpenSubKey(componentsPathSubkey).GetValue(componentsPathKey).ToString();

            return helper.ShowDialogRS(path, arg1, arg2, arg3);
        }
    }
}
