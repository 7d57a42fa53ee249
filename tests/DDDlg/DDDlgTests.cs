using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DDDlg;
using Host;
using XtremeCommandBars;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The data dictionary dialog as the host opens it (CDDDlg.ShowDialogPtr) over a described project; each test
    /// acts on the shown form from a timer, then closes it.
    /// </summary>
    public class DDDlgTests
    {
        private static HostProject Project()
        {
            return TestProject.Load("<application translations=\"texts.txt\"><project path=\"test.ccs\">" + TestProject.Connections + "</project></application>",
                "texts.txt", "IDE_MU_DDFileFilter=Data dictionary (*.xml)|*.xml|");
        }

        /// <summary>
        /// Shows the dialog, runs the job on it once it is up (answering the file dialogs with the given file), closes it.
        /// </summary>
        private static void Show(object host, Action<Form> job, string file = null)
        {
            Exception error = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.OfType<DDWrapForm>().FirstOrDefault();
                Form other = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is DDWrapForm));
                if (other != null)
                {
                    Answer(other, file);
                    return;
                }
                timer.Stop();
                try
                {
                    job(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (!form.IsDisposed)
                {
                    form.Close();
                }
            };
            timer.Start();
            Assert.True(new CDDDlg().ShowDialogPtr(0, host));
            timer.Dispose();
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// A message box is closed; a file dialog gets the file name and its OK button.
        /// </summary>
        private static void Answer(Form dialog, string file)
        {
            ComboBox name = All<ComboBox>(dialog).FirstOrDefault();
            if (file != null && name != null)
            {
                name.Text = file;
            }
            All<Button>(dialog).First().PerformClick();
        }

        private static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T found in All<T>(child))
                {
                    yield return found;
                }
            }
        }

        private static CommandBarControl Ribbon(Form form, int id)
        {
            return All<AxXtremeCommandBars.AxCommandBars>(form).First().FindControl(null, id);
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        private static TreeView Tree(Form form)
        {
            return All<TreeView>(form).First();
        }

        private static DD.AxContainer Editor(Form form)
        {
            return All<DD.AxContainer>(form).First();
        }

        [Fact]
        public void OpensWithTheRibbonAndTheTreeListsTheConnections()
        {
            Show(Project().Proxy, form =>
            {
                Assert.Equal("IDE_MU_VQBSaveAndClose", Ribbon(form, ID.ID_SAVE_AND_CLOSE).Caption);
                Assert.Equal("Maria", Ribbon(form, ID.ID_CONNECTION_FIRST + 1).Caption);
                Assert.Equal(new[] { "Pg", "Maria" }, All<DataDictionaryTree.DDTreeControl.DDTreeControl>(form).First().Connections);
            });
        }
    }
}
