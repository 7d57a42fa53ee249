using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataDictionaryTree.DDTreeControl;
using Host;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The data dictionary tree as the dialog (008) sets it up: CCSProject of a described project, LoadConnections,
    /// the editor on the same object model wrapper; shown on a form.
    /// </summary>
    public class DDTreeTests
    {
        private static DDTreeControl Tree(out HostProject project)
        {
            project = TestProject.Load("<application><project path=\"test.ccs\">" + TestProject.Connections + "</project></application>");
            Form form = new Form();
            DDTreeControl tree = new DDTreeControl { Dock = DockStyle.Fill };
            form.Controls.Add(tree);
            tree.CCSProject = (CCPROJECTLib.CCProject)project.Proxy;
            tree.LoadConnections();
            form.Show();
            return tree;
        }

        private static TreeNode Node(DDTreeControl tree, string name)
        {
            return tree.Controls.OfType<TreeView>().Single().Nodes.Find(name, true).FirstOrDefault();
        }

        private static string Dump(TreeNodeCollection nodes, string indent = "")
        {
            return string.Concat(nodes.Cast<TreeNode>().Select(n => indent + n.Name + " [" + n.Text + "]\n" + Dump(n.Nodes, indent + "  ")));
        }

        [Fact]
        public void LoadConnectionsListsConnectionsAndExpandsToColumns()
        {
            HostProject project;
            DDTreeControl tree = Tree(out project);
            Console.WriteLine(string.Join(",", tree.Controls.OfType<ComboBox>().Single().Items.Cast<object>()));
            tree.CurrentConnection = "Pg";
            TreeNode customers = Node(tree, "customers");
            Console.WriteLine(Dump(tree.Controls.OfType<TreeView>().Single().Nodes));
            customers.Expand();
            Console.WriteLine(Dump(customers.Nodes));
        }
    }
}
