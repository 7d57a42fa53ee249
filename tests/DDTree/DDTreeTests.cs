/*
 * Drives the data dictionary tree control end to end on a real form against the test databases.
 * Each test builds a project from connection XML and binds the tree to it. The tree then loads its
 * connections and hands its object model wrapper to the editor before the form is shown. Helpers
 * find nodes by key, expand tables to read their column nodes and look up dictionary entries by a
 * catalog, schema and name path. The tests cover double-click, rename and save, export and import,
 * refresh after schema changes, and property reads, and they undo database changes in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataDictionaryTree.DDTreeControl;
using Host;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The data dictionary tree as the dialog (DDDlg) sets it up: CCSProject of a described project, LoadConnections, the
    /// editor on the same object model wrapper; shown on a form.
    /// </summary>
    public class DDTreeTests : IDisposable
    {
        /// <summary>
        /// Kept so a nested instance can be built over the same project, and so File can resolve
        /// names under the project's directory.
        /// </summary>
        private readonly HostProject _project;
        private readonly Form _form = new Form { Width = 1000, Height = 700 };
        private readonly DDTreeControl _tree = new DDTreeControl { Dock = DockStyle.Left };
        private readonly DD.AxContainer _editor = new DD.AxContainer { Dock = DockStyle.Fill };

        /// <summary>
        /// This is the default fixture: a project whose XML holds only the test connections. xUnit
        /// runs this for each test, so every test gets a fresh form and tree.
        /// </summary>
        public DDTreeTests() : this(TestProject.Load("<application><project path=\"test.ccs\">" + TestProject.Connections + "</project></application>"))
        {
        }

        /// <summary>
        /// The order matters. The tree gets its project before LoadConnections, and the editor is
        /// given the tree's OMWrapper only after loading. That way edits made in either one land in
        /// the entries the tests read through Entry.
        /// </summary>
        private DDTreeTests(HostProject project)
        {
            _project = project;
            _form.Controls.Add(_editor);
            _form.Controls.Add(_tree);
            _tree.CCSProject = (CCPROJECTLib.CCProject)_project.Proxy;
            _tree.LoadConnections();
            _editor.OMWrapper = _tree.OMWrapper;
            // Showing the form creates the window handles that node bounds and label editing use.
            _form.Show();
        }

        public void Dispose()
        {
            // Disposing the form also disposes the tree and the editor it contains.
            _form.Dispose();
        }

        /// <summary>
        /// The tree control holds exactly one TreeView; Single throws if it finds none or more than
        /// one.
        /// </summary>
        private TreeView View { get { return _tree.Controls.OfType<TreeView>().Single(); } }

        private TreeNode Node(string name)
        {
            // Searches every level by node key (Name), not by display text. It gives null when
            // nothing matches, and the first match in Find's order when several do.
            return View.Nodes.Find(name, true).FirstOrDefault();
        }

        private List<string> Columns(string table)
        {
            TreeNode node = Node(table);
            // Expanding comes before reading the children, so column nodes exist when they are
            // listed. The keys come back in tree order, for example customer_id, name, email,
            // created for customers.
            node.Expand();
            return node.Nodes.Cast<TreeNode>().Select(n => n.Name).ToList();
        }

        private static List<string> Path(params string[] names)
        {
            // For example, Path("orders", "customer_id") gives backend_test, public, orders,
            // customer_id, which is the form GetEntry and GetProperties take.
            return new[] { "backend_test", "public" }.Concat(names).ToList();
        }

        private DD.GUI.BaseEntry Entry(List<string> path)
        {
            // Null when the dictionary has no entry at that path, which the tests use to check
            // moves and deletions.
            return _tree.OMWrapper.GetEntry(path);
        }

        private string File(string name)
        {
            // Dictionary files such as Pg_DataDictionary.xml live in this directory.
            return System.IO.Path.Combine(_project.directory.Path, name);
        }

        [Fact]
        public void LoadConnectionsListsConnectionsAndExpandsToColumns()
        {
            // Both test connections are listed, Pg first, and Pg is the current one after loading.
            Assert.Equal(new object[] { "Pg", "Maria" }, _tree.Controls.OfType<ComboBox>().Single().Items.Cast<object>());
            Assert.Equal("Pg", _tree.CurrentConnection);
            Assert.Equal("public", Node("backend_test").Nodes[0].Name);
            Assert.Equal(new[] { "customer_id", "name", "email", "created" }, Columns("customers"));
            // customer_id is the first column of customers, so the first child node shows the
            // primary key image.
            Assert.Equal("primarykey", Node("customers").Nodes[0].ImageKey);
        }

        [Fact]
        public void DoubleClickRaisesOnClickItemAndOpensTheTable()
        {
            int clicks = 0;
            _tree.OnClickItem += () => clicks++;
            TreeNode orders = Node("orders");
            // OnNodeMouseDoubleClick is protected, so it is invoked by reflection with two clicks
            // at a point just inside the node's bounds, as a real double-click would be.
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(View, new object[] { new TreeNodeMouseClickEventArgs(orders, MouseButtons.Left, 2, orders.Bounds.X + 1, orders.Bounds.Y + 1) });
            Assert.Equal(1, clicks);
            // The double-click both opened a tab in the editor and created a dictionary entry for
            // the table.
            Assert.False(_editor.IsTabEmpty());
            Assert.NotNull(Entry(Path("orders")));
        }

        /// <summary>The host refreshes the connection as the IDE does; the tree syncs on its ConnectionRefreshed.</summary>
        [Fact]
        public void RefreshSyncsAnAddedAndADroppedColumn()
        {
            // Expanded first, so the refresh has to change column nodes that are already on
            // display.
            Node("customers").Expand();
            // Selects which connection the host opens and refreshes.
            _project.putProperty("connection", "Pg");
            CCDB.IConnection connection = ((CCDB.IConnections)_project.connections).Open(_project.Proxy);
            try
            {
                TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE customers ADD COLUMN ddtree_note varchar(20)");
                // Refresh raises ConnectionRefreshed, and on that event the tree adds the new
                // column as a node and as an entry.
                connection.Refresh();
                Assert.Contains("ddtree_note", Columns("customers"));
                Assert.NotNull(Entry(Path("customers", "ddtree_note")));
            }
            finally
            {
                // The column is dropped even when an assertion fails, keeping the shared database
                // as the other tests expect. IF EXISTS stops this from failing when the ADD never
                // ran.
                TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE customers DROP COLUMN IF EXISTS ddtree_note");
            }
            // A second refresh after the drop must remove both the node and the entry.
            connection.Refresh();
            Assert.DoesNotContain("ddtree_note", Columns("customers"));
            Assert.Null(Entry(Path("customers", "ddtree_note")));
        }

        [Fact]
        public void RenameSaveLoadBackExportAndImportMovedAndDeletedEntries()
        {
            Node("customers").Expand();
            TreeNode orders = Node("orders");
            orders.Expand();
            // The rename goes through the TreeView's own label editor: BeginEdit shows a TextBox,
            // and EndEdit(false) commits its text instead of cancelling.
            orders.BeginEdit();
            View.Controls.OfType<TextBox>().Single().Text = "bills";
            orders.EndEdit(false);
            Assert.Equal("bills", orders.Text);
            Assert.NotNull(Entry(Path("bills")));
            // Saving writes the connection's dictionary to Pg_DataDictionary.xml in the project
            // directory.
            _editor.Save();
            Assert.Contains("<table name=\"bills\"", System.IO.File.ReadAllText(File("Pg_DataDictionary.xml")));

            // Loaded back, the sync finds the table by its columns and names the entry after it again.
            using (DDTreeTests again = new DDTreeTests(_project))
            {
                Assert.NotNull(again.Entry(Path("customers")));
                Assert.NotNull(again.Entry(Path("orders")));
            }

            // Imported under a schema the database lacks, customers moves back to public; a table the database lacks goes.
            _editor.ExportDDFile(File("export.xml"), "Pg");
            // Rewrites the export so its tables sit under a schema named moved. It also adds a
            // table gone with one column x, which the database does not have.
            string xml = System.IO.File.ReadAllText(File("export.xml")).Replace("<schema name=\"public\">", "<schema name=\"moved\">")
                .Replace("<tables>", "<tables><table name=\"gone\" ddoriginname=\"gone\"><column name=\"x\" ddoriginname=\"x\"/></table>");
            System.IO.File.WriteAllText(File("export.xml"), xml);
            _editor.ImportDDFile(File("export.xml"), "Pg");
            Assert.NotNull(Entry(Path("customers")));
            Assert.Null(Entry(new List<string> { "backend_test", "moved", "customers" }));
            Assert.Null(Entry(new List<string> { "backend_test", "moved", "gone" }));
            // The removal reaches the saved dictionary file as well, not just the in-memory
            // entries.
            Assert.DoesNotContain("\"gone\"", System.IO.File.ReadAllText(File("Pg_DataDictionary.xml")));
        }

        /// <summary>The editor asks the tree for the database properties of a column not yet in the dictionary.</summary>
        [Fact]
        public void GetPropertiesReadsAColumnFromTheDatabase()
        {
            // Adds a second key column whose name differs from its target, so both naming cases
            // are checked. The column is dropped in finally.
            TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE orders ADD COLUMN ddtree_ref integer REFERENCES customers (customer_id)");
            try
            {
                // customer_id in orders is read from the database: its type maps to Integer, it is
                // required, it references customers, and it is not the table's key.
                Dictionary<string, string> props = _tree.OMWrapper.GetProperties(Path("orders", "customer_id"), "Pg");
                Assert.Equal("Integer", props["ddtype"]);
                Assert.Equal("true", props["ddisrequired"]);
                Assert.Equal("true", props["ddforeignkey"]);
                Assert.Equal("false", props["ddprimarykey"]);
                // A key column named unlike the column it refers to.
                Assert.Equal("true", _tree.OMWrapper.GetProperties(Path("orders", "ddtree_ref"), "Pg")["ddforeignkey"]);
            }
            finally
            {
                TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE orders DROP COLUMN IF EXISTS ddtree_ref");
            }
        }

        /// <summary>A table cached with its columns is merged with the database as LoadBase does; keys go by column.</summary>
        [Fact]
        public void MergeOfACachedTableFlagsAForeignKeyColumn()
        {
            TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE orders ADD COLUMN ddtree_ref integer REFERENCES customers (customer_id)");
            try
            {
                // Caches the table's columns (but not its keys): the column asked for is not in the table.
                _tree.OMWrapper.GetProperties(Path("orders", "ddtree_none"), "Pg");
                // The tree's private cache is read by reflection, and its current base is passed
                // with false to AddNewTablesFromBase, as LoadBase does.
                object cache = typeof(DDTreeControl).GetField("_baseChache", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_tree);
                typeof(DDTreeControl).GetMethod("AddNewTablesFromBase", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(_tree, new[] { cache.GetType().GetProperty("CurrentBase").GetValue(cache), false });
                // After the merge, the differently named key column still reports ddforeignkey
                // true, because keys are matched per column.
                Assert.Equal("true", _tree.OMWrapper.GetProperties(Path("orders", "ddtree_ref"), "Pg")["ddforeignkey"]);
            }
            finally
            {
                TestDb.Execute(TestDb.PgOdbc, "ALTER TABLE orders DROP COLUMN IF EXISTS ddtree_ref");
            }
        }

        /// <summary>
        /// Pg2 (same database) is not on display when its dictionary, changed outside, is refreshed: the sync moves
        /// and removes tables in Pg2's own dictionary.
        /// </summary>
        [Fact]
        public void RefreshOfAConnectionNotOnDisplaySyncsItsOwnDictionary()
        {
            // Pg2's dictionary puts customers and a table named gone under a schema, moved, that
            // the database lacks.
            string dd = "<DataDictionary name=\"Pg2\"><catalogs><catalog name=\"backend_test\"><schemas><schema name=\"moved\"><tables>"
                + "<table name=\"customers\" ddoriginname=\"customers\"/><table name=\"gone\" ddoriginname=\"gone\"/>"
                + "</tables></schema></schemas></catalog></catalogs></DataDictionary>";
            // The second connection is renamed Pg2 and pointed at the PostgreSQL DSN, so it reads
            // the same database as Pg.
            HostProject project = TestProject.Load("<application><project path=\"test.ccs\">"
                + TestProject.Connections.Replace("\"Maria\"", "\"Pg2\"").Replace(TestDb.MariaDsn, TestDb.PgDsn) + "</project></application>");
            using (DDTreeTests tree = new DDTreeTests(project))
            {
                string file = tree.File("Pg2_DataDictionary.xml");
                System.IO.File.WriteAllText(file, dd);
                // Dated a minute ahead, so the file is newer than anything written while the tree
                // loaded.
                System.IO.File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1));
                project.putProperty("connection", "Pg2");
                ((CCDB.IConnections)project.connections).Open(project.Proxy).Refresh();
                // The displayed connection stays Pg; the checks read Pg2's dictionary through
                // GetEntry with a connection name.
                Assert.Equal("Pg", tree._tree.CurrentConnection);
                Assert.NotNull(tree._tree.OMWrapper.GetEntry("Pg2", Path("customers")));
                Assert.Null(tree._tree.OMWrapper.GetEntry("Pg2", new List<string> { "backend_test", "moved", "customers" }));
                Assert.Null(tree._tree.OMWrapper.GetEntry("Pg2", new List<string> { "backend_test", "moved", "gone" }));
            }
        }
    }
}
