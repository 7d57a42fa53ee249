/*
 * Drives the data dictionary dialog through the modal call the host uses. Show starts two 200 ms
 * timers. One timer answers any other modal form by recording its caption and pressing its OK,
 * Save or Open button, typing a file name first when one is given. The other timer waits for the
 * DDWrapForm, runs the test's job on it once and closes it. ShowDialogPtr blocks until the form
 * closes, so all UI assertions run inside a timer tick, and a failure there is captured and
 * rethrown after the call returns. Controls are found by walking the control tree, and ribbon
 * commands are looked up by ID and executed.
 */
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
            // Only the file filter is translated. Every other caption stays as its key, which is
            // why tests compare against keys such as IDE_MU_VQBSaveAndClose.
            return TestProject.Load("<application translations=\"texts.txt\"><project path=\"test.ccs\">" + TestProject.Connections + "</project></application>",
                "texts.txt", "IDE_MU_DDFileFilter=Data dictionary (*.xml)|*.xml|");
        }

        /// <summary>
        /// Shows the dialog, runs the job on it once it is up (answering the file dialogs with the given file), closes it.
        /// </summary>
        private static void Show(object host, Action<Form> job, string file = null)
        {
            Exception error = null;
            // Windows Forms timers tick on the UI thread, so they keep firing while
            // ShowDialogPtr's modal loop pumps messages.
            Timer answer = new Timer { Interval = 200 }, start = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                // Any modal form other than the dialog itself is treated as a prompt. The timer
                // keeps running, so each later prompt is answered too.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !(f is DDWrapForm));
                if (dialog != null)
                {
                    Answer(dialog, file);
                }
            };
            start.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.OfType<DDWrapForm>().FirstOrDefault();
                if (form == null)
                {
                    // Until the dialog is up, the tick does nothing and the timer keeps running.
                    return;
                }
                // The timer is stopped before the job starts, so the job runs once even if it
                // outlasts the interval.
                start.Stop();
                try
                {
                    job(form);
                }
                catch (Exception ex)
                {
                    // An exception cannot leave the Tick handler into the test, so it is kept and
                    // rethrown after the dialog returns.
                    error = ex;
                }
                // The form closes whether or not the job failed, which lets ShowDialogPtr return.
                form.Close();
            };
            answer.Start();
            start.Start();
            Assert.True(new CDDDlg().ShowDialogPtr(0, host));
            // Disposing the timers keeps their ticks from answering dialogs in the next test.
            answer.Dispose();
            start.Dispose();
            if (error != null)
            {
                // ExceptionDispatchInfo rethrows with the original stack trace instead of this
                // line's.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// A message box is closed; a file dialog gets the file name and its OK button.
        /// </summary>
        private static void Answer(Form dialog, string file)
        {
            // The caption is recorded before the click, so tests can check which prompts appeared
            // and in what order.
            Messages.Add(dialog.Text);
            // A file dialog's name box is the editable (DropDown) combo box. A message box has no
            // such box, so the file is ignored there.
            ComboBox name = All<ComboBox>(dialog).FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (file != null && name != null)
            {
                name.Text = file;
            }
            // Button texts are compared with the & mnemonic marker removed.
            All<Button>(dialog).First(b => new[] { "OK", "Save", "Open" }.Contains(b.Text.Replace("&", ""))).PerformClick();
        }

        /// <summary>
        /// The list is static and shared across tests, so a test that checks it clears it first.
        /// </summary>
        private static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Depth-first: each control is yielded before its own descendants.
        /// </summary>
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
            // Flattens the tree parent-first. It includes children of collapsed nodes whenever
            // those nodes already exist.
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
                // ID_CONNECTION_FIRST + 1 is the second connection, Maria, matching the tree's
                // order Pg, Maria.
                Assert.Equal("Maria", Ribbon(form, ID.ID_CONNECTION_FIRST + 1).Caption);
                Assert.Equal(new[] { "Pg", "Maria" }, All<DataDictionaryTree.DDTreeControl.DDTreeControl>(form).First().Connections);
            });
        }

        [Fact]
        public void ChoosingAConnectionLoadsItsTables()
        {
            Show(Project().Proxy, form =>
            {
                // Executing the command switches the tree to Maria, whose name then heads the root
                // node.
                Ribbon(form, ID.ID_CONNECTION_FIRST + 1).Execute();
                Assert.Equal("Maria", Tree(form).Nodes[0].Text);
                Assert.Contains(Nodes(Tree(form).Nodes), n => n.Text == "orders");
            });
        }

        [Fact]
        public void OpeningATableShowsItsFields()
        {
            Show(Project().Proxy, form =>
            {
                TreeNode table = Nodes(Tree(form).Nodes).First(n => n.Text == "customers");
                table.Expand();
                // Expanding the table node lists its columns in the table's column order.
                Assert.Equal(new[] { "customer_id", "name", "email", "created" }, table.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Open(form, table);
                Assert.False(Editor(form).IsTabEmpty());
            });
        }

        private static void Open(Form form, TreeNode table)
        {
            // The node is selected first, then the private menu item is read by reflection and
            // clicked, so Open acts on that node.
            Tree(form).SelectedNode = table;
            ((ToolStripMenuItem)typeof(DataDictionaryTree.DDTreeControl.DDTreeControl).GetField("mnuItemOpen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(All<DataDictionaryTree.DDTreeControl.DDTreeControl>(form).First())).PerformClick();
        }

        [Fact]
        public void AnOpenTableShowsItsPropertyGridsAndFollowsTheDialogsSize()
        {
            Show(Project().Proxy, form =>
            {
                Open(form, Nodes(Tree(form).Nodes).First(n => n.Text == "customers"));
                // The editor is a MainWindow owned by the dialog, with the opened table as its
                // only MDI child.
                Form editor = form.OwnedForms.OfType<DD.GUI.MainWindow>().Single(), table = editor.MdiChildren.Single();
                int right = table.RectangleToScreen(table.ClientRectangle).Right;
                // Every property grid ends within the table window's right edge.
                Assert.All(All<AxXtremePropertyGrid.AxPropertyGrid>(table), g => Assert.InRange(g.RectangleToScreen(g.ClientRectangle).Right, 0, right));
                form.Size = new System.Drawing.Size(form.Width + 300, form.Height + 200);
                // After the dialog grows, the table child fills the whole MDI client area.
                Assert.Equal(editor.Controls.OfType<MdiClient>().Single().ClientRectangle, table.Bounds);
            });
        }

        [Fact]
        public void SaveAndCloseHandsBackTheDataDictionary()
        {
            HostProject project = Project();
            string xml = null, connection = null;
            // A fresh model wrapper whose ImportFromStringHandler captures the XML and connection
            // name, so the test can check what Save and Close hands over.
            project.Application.DDObjectModel = new DD.GUI.COblectModelWrapper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "components"), null, null) { ImportFromStringHandler = (x, c) => { xml = x; connection = c; } };
            Show(project.Proxy, form =>
            {
                Ribbon(form, ID.ID_SAVE_AND_CLOSE).Execute();
                Assert.False(form.Visible);
            });
            Assert.Equal("Pg", connection);
            Assert.StartsWith("<DataDictionary name=\"Pg\"", xml);
        }

        [Fact]
        public void ExportWritesAFileAndImportReadsItBack()
        {
            HostProject project = Project();
            string file = Path.Combine(Path.GetDirectoryName(project.Path), "exported.xml");
            Messages.Clear();
            // The export's save dialog and the import's open dialog are both answered with the
            // same file path.
            Show(project.Proxy, form => Ribbon(form, ID.ID_EXPORT).Execute(), file);
            Assert.StartsWith("<DataDictionary name=\"Pg\"", File.ReadAllText(file));
            Show(project.Proxy, form => Ribbon(form, ID.ID_IMPORT).Execute(), file);
            // Importing stores the file's path in the project property lastDDFile.
            Assert.Equal(file, project.getProperty("lastDDFile"));
            // Each command shows exactly one prompt, whose caption is its untranslated key.
            Assert.Equal(new[] { "IDE_MU_ExportDDFile", "IDE_MU_ImportDDFile" }, Messages);
        }

        [Fact]
        public void RefreshPicksUpAnAddedColumn()
        {
            Show(Project().Proxy, form =>
            {
                Ribbon(form, ID.ID_CONNECTION_FIRST).Execute();
                // The table is expanded before the column is added, so its first loaded column
                // list predates the change.
                Nodes(Tree(form).Nodes).First(n => n.Text == "customers").Expand();
                TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE customers ADD COLUMN phone varchar(20)");
                try
                {
                    Ribbon(form, ID.ID_REFRESH).Execute();
                    TreeNode table = Nodes(Tree(form).Nodes).First(n => n.Text == "customers");
                    table.Expand();
                    Assert.Contains(table.Nodes.Cast<TreeNode>(), n => n.Text == "phone");
                }
                finally
                {
                    // The column is dropped in the finally block so the shared table keeps its
                    // four columns for other tests.
                    TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE customers DROP COLUMN phone");
                }
            });
        }

        [Fact]
        public void TheRelationsDiagramOpens()
        {
            Show(Project().Proxy, form =>
            {
                Ribbon(form, ID.ID_RELATIONSHIP).Execute();
                Assert.True(Editor(form).IsDataSchemeOpened());
            });
        }

        [Fact]
        public void AWrongHostObjectGivesTheDialogsMessageNotACrash()
        {
            Messages.Clear();
            // Given a string instead of a host object, the dialog still opens but without an
            // editor.
            Show("not a host object", form => Assert.Empty(All<DD.AxContainer>(form)));
            // That one message is answered by the answering timer.
            Assert.Single(Messages);
        }
    }
}
