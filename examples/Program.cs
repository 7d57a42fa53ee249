// Does the host's part for its entry points: builds the host stand-in from a project description (project.xml
// beside the program unless another is named) and, by the first argument, opens the data dictionary dialog ("dd")
// or prints the HTML of the description's first page ("page").
using System;
using System.IO;

namespace Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.xml");
            if (args.Length == 0 || (args[0] != "dd" && args[0] != "page"))
            {
                Console.Error.WriteLine("usage: Example.exe dd|page [project.xml]");
                return 1;
            }
            Host.HostProject project = Host.HostModel.Load(file);
            if (args[0] == "dd")
            {
                new DDDlg.CDDDlg().ShowDialogPtr(0, project.Proxy);
                return 0;
            }
            HTMLReplacerNamespace.HTMLReplacer replacer = new HTMLReplacerNamespace.HTMLReplacer();
            Console.WriteLine(replacer.GetPageHTML(project.Page(project.pages[1].Name)));
            Console.Error.Write(replacer.GetErrorMessage() + replacer.GetWarningMessage());
            return 0;
        }
    }
}
