// Stand-in for the host's HTML dialog library (KALIHTMLDIALOGLib): shows the dialog page's text and the
// arguments, and returns the value the user enters (null on cancel) as the page's result.
using System;
using System.IO;

namespace KALIHTMLDIALOGLib
{
    public class HTMLDialog2Class
    {
        public object ShowHTMLDialog2(string path, ref object arg1, ref object arg2, ref object arg3)
        {
            string page = File.ReadAllText(path.Replace('\\', Path.DirectorySeparatorChar));
            return Stubs.Prompt.Show(Path.GetFileNameWithoutExtension(path),
                string.Format("Arguments: {0}, {1}, {2}{3}{3}{4}", arg1, arg2, arg3, Environment.NewLine, page), Convert.ToString(arg2));
        }

        public object ShowHTMLDialogRS(string path, ref object arg1, ref object arg2, ref object arg3)
        {
            return ShowHTMLDialog2(path, ref arg1, ref arg2, ref arg3);
        }
    }
}
