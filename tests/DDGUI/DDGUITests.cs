/*
 * Tests the data dictionary editor directly. Each xUnit test gets a new instance, so each builds
 * its own host project, opens its connections, selects the Pg base in a model wrapper, and places
 * an editor on a shown form. The tree's answers are stubbed with delegates. Tests add tables to
 * the model as the tree would, open them in document forms, and drive the grids by invoking their
 * protected input handlers. They then read the model's entries back. Modal dialogs are handled by
 * WhenShown, which must be set up before the call that shows the dialog, and Dispose disposes
 * every open form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DD.GUI;
using DD.GUI.Dialogs;
using Host;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The data dictionary editor (AxContainer with its MainWindow) over a model wrapper on the PostgreSQL test
    /// database, driven the way the tree and a user drive it.
    /// </summary>
    public class DDGUITests : IDisposable
    {
        private readonly HostProject _host = TestProject.Load("<application><project path=\"test.ccs\">" + TestProject.Connections + "</project></application>");
        private readonly COblectModelWrapper _om = new COblectModelWrapper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "components"), "", "");
        private readonly Form _form = new Form();
        private readonly DD.AxContainer _editor = new DD.AxContainer();
        /// <summary>
        /// Model paths run catalog, schema, table. A field's path is the table path with the column
        /// name added.
        /// </summary>
        private static readonly List<string> Customers = new List<string> { TestDb.Database, "public", "customers" };
        private static readonly List<string> Orders = new List<string> { TestDb.Database, "public", "orders" };

        public DDGUITests()
        {
            // The host project is wrapped before anything else, since the later calls go through
            // _om.Project.
            _om.Project.WrapProject((CCPROJECTLib.ICCProject)_host.Proxy);
            _om.GetProjectObj = () => _host.Proxy;
            // The project's connection is set to Pg before the connections are opened and the base
            // is selected.
            _host.putProperty("connection", "Pg");
            ((CCDB.IConnections)_host.connections).Open(_host.Proxy);
            _om.SelectBase("Pg");
            // The editor gets its wrapper before it is added to the form and shown.
            _editor.OMWrapper = _om;
            // The tree's answers: the dictionary's tables, and a column's foreign key (referenced table and column).
            _om.GetAllTablesList = filter => new List<TableInfo> { new TableInfo("customers", TestDb.Database, "public", "TABLE"), new TableInfo("orders", TestDb.Database, "public", "TABLE") };
            // Reads the table's foreign keys from the live connection. The first key whose
            // FkColumnName equals the field gives [referenced table, referenced column], and an
            // empty list means no key.
            _om.GetFKInfo = (table, field, all) => _om.Project.Connections["Pg"].GetForeignKeys(table[0], table[1], table[2])
                .Where(k => k.FkColumnName == field).Select(k => new List<string> { k.FkTableName, k.PkColumnName }).FirstOrDefault() ?? new List<string>();
            _form.Controls.Add(_editor);
            _form.Show();
            // DoEvents lets the form finish showing before a test starts.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The forms are copied with ToList first, because disposing a form removes it from
            // OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }

        /// <summary>What the tree does when a table joins the dictionary: its path, then each column with its defaults.</summary>
        private void AddTable(List<string> table)
        {
            for (int i = 0; i < table.Count; i++)
            {
                // A path prefix is created only when GetEntry finds nothing, so shared levels are
                // not added twice. For Orders after Customers, the prefixes [db] and [db, public]
                // exist, and only "orders" is added under [db, public].
                if (_om.GetEntry(table.GetRange(0, i + 1)) == null)
                {
                    _om.AddNewEntry(table.GetRange(0, i), table[i], false);
                }
            }
            // Columns come from the live database in table order. FillDefaults then gives each one
            // its default properties for connection Pg.
            foreach (string column in _om.Project.Connections["Pg"].GetColumns(table[0], table[1], table[2]))
            {
                _om.AddNewEntry(table, column, false);
                _om.FillDefaults(new List<string>(table) { column }, "Pg", false);
            }
        }

        private frmDocument Open(List<string> table)
        {
            _om.OpenItemInForm(table, true);
            Application.DoEvents();
            // The view form is found by its caption, the table name, and Frm is its document.
            return Application.OpenForms.OfType<DDViewForm>().Single(view => view.Text == table[2]).Frm;
        }

        /// <summary>The grid column of a field property.</summary>
        private static int ColumnOf(frmDocument document, string key)
        {
            // Matches the key against the name in each column's ColumnTag. First throws if no
            // column has that key.
            return Enumerable.Range(0, document.ReportControl.Columns.Count).First(i => key == (document.ReportControl.Columns[i].Tag as ColumnTag)?.name);
        }

        private static List<string> Column(frmDocument document, string key)
        {
            int column = ColumnOf(document, key);
            // Reads records in the order they were added, including the empty last row. Shown, by
            // contrast, follows the displayed order.
            return document.ReportControl.Records.Cast<XtremeReportControl.ReportRecord>().Select(r => Convert.ToString(r[column].Value)).ToList();
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T found in Find<T>(child))
                {
                    yield return found;
                }
            }
        }

        /// <summary>Types a value into a grid cell the way a user does: edit, text, Enter (which moves to the row below).</summary>
        private static void Type(DataGridViewCell cell, string text)
        {
            DataGridView view = cell.DataGridView;
            // The cell is made current and put in edit mode, its editing control's text is set,
            // and Enter is raised through the protected OnKeyDown, which commits the value.
            view.CurrentCell = cell;
            view.BeginEdit(true);
            view.EditingControl.Text = text;
            Raise(view, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        }

        /// <summary>The value cell of a property grid's item, found by the item's tag.</summary>
        private static DataGridViewCell Property(AxXtremePropertyGrid.AxPropertyGrid grid, string tag)
        {
            DataGridView view = grid.Controls.OfType<DataGridView>().Single();
            // Rows of the grid's inner DataGridView carry a PropertyGridItem tag. Cells[1] is the
            // value cell.
            return view.Rows.Cast<DataGridViewRow>().Single(r => tag.Equals((r.Tag as XtremePropertyGrid.PropertyGridItem)?.Tag)).Cells[1];
        }

        /// <summary>Selects a field's row in the document, so the property tabs show that field.</summary>
        private static void Select(frmDocument document, string field)
        {
            DataGridView view = Grid(document);
            // The row index comes from Column's record order, so this holds only while the rows
            // are unsorted.
            view.CurrentCell = view.Rows[Column(document, "name").IndexOf(field)].Cells[1];
            Application.DoEvents();
        }

        private static DataGridView Grid(frmDocument document)
        {
            return document.ReportControl.Controls.OfType<DataGridView>().Single();
        }

        /// <summary>Raises a control's input event (a key or a click) as Windows would.</summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up among non-public instance methods by name and exact argument
            // type, because handlers such as OnKeyDown are protected. DoEvents lets queued
            // follow-up work finish before the test reads state.
            control.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        private static List<string> Shown(frmDocument document)
        {
            // Each record's Tag holds the field name, read in displayed row order.
            return document.ReportControl.Rows.Cast<XtremeReportControl.ReportRow>().Select(r => Convert.ToString(r.Record.Tag)).ToList();
        }

        /// <summary>
        /// Collects exceptions from WhenShown actions. Those run inside a dialog's modal loop and
        /// cannot reach the test, so the test asserts the list is empty.
        /// </summary>
        private readonly List<Exception> _failures = new List<Exception>();

        /// <summary>Runs the action on the dialog once it is shown (inside its ShowDialog); a failure closes it.</summary>
        private void WhenShown<T>(Action<T> action) where T : Form
        {
            // The handler is declared as null first so that the lambda can unsubscribe itself.
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // The Visible check waits until ShowDialog has actually shown the form.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    // The handler unsubscribes before running the action, so later idle events
                    // cannot run it again while the dialog is still open.
                    Application.Idle -= idle;
                    try
                    {
                        action(dialog);
                    }
                    catch (Exception ex)
                    {
                        _failures.Add(ex);
                        // Closing the dialog ends its ShowDialog, so the test goes on and the
                        // recorded failure is reported.
                        dialog.Close();
                    }
                }
            };
            Application.Idle += idle;
        }

        private static AxXtremePropertyGrid.AxPropertyGrid Tab(frmDocument document, string category)
        {
            // Each property tab is a PropertiesControl named by _categoryName, holding a single
            // property grid.
            return Find<PropertiesControl>(document).Single(tab => tab._categoryName == category).Controls.OfType<AxXtremePropertyGrid.AxPropertyGrid>().Single();
        }

        [Fact]
        public void OpeningATableShowsATabWithItsFields()
        {
            AddTable(Customers);
            frmDocument document = Open(Customers);

            // The last row is the one that adds a field.
            Assert.Equal(new[] { "customer_id", "name", "email", "created", "" }, Column(document, "name"));
            // The defaults give captions such as "Customer Id" for customer_id and the types
            // Integer, Text and Date.
            Assert.Equal(new[] { "Customer Id", "Name", "Email", "Created", "" }, Column(document, "ddcaption"));
            Assert.Equal(new[] { "Integer", "Text", "Text", "Date", "" }, Column(document, "ddtype"));
            Assert.Equal("TextBox", Column(document, "ddeditcontrol")[1]);
        }

        [Fact]
        public void EditingFieldPropertiesChangesTheModelAndTellsTheTree()
        {
            AddTable(Customers);
            frmDocument document = Open(Customers);
            var told = new List<string>();
            // Each change is recorded as field.property=value.
            _om.AttributeChanged += (path, name, value, baseName) => told.Add(path.Last() + "." + name + "=" + value);
            Select(document, "email");

            Type(Property(Tab(document, "input"), "input_caption"), "E-mail address");
            Type(Property(Tab(document, "input"), "ddeditcontrol"), "TextArea");
            Type(Property(Tab(document, "display"), "display_format"), "lower");
            // Space on a check column of the field grid toggles it.
            Grid(document).CurrentCell = Grid(document).Rows[2].Cells[ColumnOf(document, "ddisrequired")];
            Raise(Grid(document), "OnKeyDown", new KeyEventArgs(Keys.Space));

            BaseEntry email = _om.GetEntry(new List<string>(Customers) { "email" });
            Assert.Equal("E-mail address", email.Properties["input_caption"].value);
            Assert.Equal("TextArea", email.Properties["ddeditcontrol"].value);
            Assert.Equal("lower", email.Properties["display_format"].value);
            // The value is converted to lower-case text, whatever its stored form, before
            // comparing.
            Assert.Equal("true", email.Properties["ddisrequired"].value.ToString().ToLower());
            Assert.Contains("email.input_caption=E-mail address", told);
            Assert.Contains("email.ddeditcontrol=TextArea", told);
        }

        [Fact]
        public void ACheckedFieldPropertyTogglesOffAndARefreshKeepsTheRowThatAddsAField()
        {
            AddTable(Customers);
            List<string> email = new List<string>(Customers) { "email" };
            // The property is set in the model before the document opens, so the check cell loads
            // checked.
            _om.ChangeProperty("ddisrequired", email, "true");
            frmDocument document = Open(Customers);

            // Space on a check column that loaded checked unchecks it.
            Grid(document).CurrentCell = Grid(document).Rows[2].Cells[ColumnOf(document, "ddisrequired")];
            Raise(Grid(document), "OnKeyDown", new KeyEventArgs(Keys.Space));
            Assert.Equal("false", _om.GetEntry(email).Properties["ddisrequired"].value.ToString().ToLower());

            // The refresh hooks are called as a pair, as around a connection refresh. The document
            // keeps its rows, including the trailing one.
            _om.BeforeConnectionRefresh();
            _om.AfterConnectionRefresh();
            Assert.Equal(new[] { "customer_id", "name", "email", "created", "" }, Column(document, "name"));

            // The tree's Reset on a field of the same name in another table leaves this table's row as it is; on this
            // table's field it shows the defaults again.
            AddTable(Orders);
            Type(Grid(document).Rows[0].Cells[ColumnOf(document, "ddcaption")], "Number");
            // orders also has a customer_id column, so only the table part of the path separates
            // the two resets.
            _om.ResetField(new List<string>(Orders) { "customer_id" });
            Assert.Equal("Number", Column(document, "ddcaption")[0]);
            _om.ResetField(new List<string>(Customers) { "customer_id" });
            Assert.Equal("Customer Id", Column(document, "ddcaption")[0]);
        }

        [Fact]
        public void FieldsAreAddedRenamedSortedDeletedAndKeyed()
        {
            AddTable(Customers);
            frmDocument document = Open(Customers);
            DataGridView view = Grid(document);
            int name = ColumnOf(document, "name");

            // Row 4 is the empty row that adds a field, so typing there appends phone. The next
            // line renames name in place.
            Type(view.Rows[4].Cells[name], "phone");
            Type(view.Rows[1].Cells[name], "full_name");
            Assert.Equal(new[] { "customer_id", "full_name", "email", "created", "phone", "" }, Column(document, "name"));
            Assert.Equal(new[] { "customer_id", "full_name", "email", "created", "phone" }, _om.GetChildNames(Customers));

            List<string> phone = new List<string>(Customers) { "phone" };
            // CheckNewName returns 1 for an empty name, 2 for "EMAIL" (case differs from the
            // existing email), 3 for "2nd phone", and 0 for "mobile".
            Assert.Equal(1, _om.CheckNewName(phone, "", true));
            Assert.Equal(2, _om.CheckNewName(phone, "EMAIL", true));
            Assert.Equal(3, _om.CheckNewName(phone, "2nd phone", true));
            Assert.Equal(0, _om.CheckNewName(phone, "mobile", true));

            // A click on the name header sorts the rows; the row that adds a field stays last.
            Raise(view, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(name, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            Assert.Equal(new[] { "created", "customer_id", "email", "full_name", "phone", "" }, Shown(document));

            // The rows are sorted by now, so the row index comes from Shown.
            view.CurrentCell = view.Rows[Shown(document).IndexOf("phone")].Cells[name];
            Raise(view, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.DoesNotContain("phone", _om.GetChildNames(Customers));
            Assert.DoesNotContain("phone", Shown(document));

            // The field menu (a right click on a row, after the last click ended) toggles the primary key.
            System.Drawing.Rectangle cell = view.GetCellDisplayRectangle(name, Shown(document).IndexOf("email"), false);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0);
            Raise(view, "OnMouseUp", click);
            Raise(view, "OnMouseDown", click);
            // The field menu is a private field read by reflection. Its first item is the primary
            // key toggle, unchecked for email.
            ContextMenuStrip menu = (ContextMenuStrip)typeof(frmDocument).GetField("cmnuFieldProps", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(document);
            Assert.False(((ToolStripMenuItem)menu.Items[0]).Checked);
            menu.Items[0].PerformClick();
            BaseEntry email = _om.GetEntry(new List<string>(Customers) { "email" });
            // Toggling the key sets both ddprimarykey and dduserdefinedprimarykey.
            Assert.Equal("true", email.Properties["ddprimarykey"].value);
            Assert.Equal("true", email.Properties["dduserdefinedprimarykey"].value);
        }

        [Fact]
        public void TheEventsDialogAssignsAnActionWithCode()
        {
            AddTable(Customers);
            frmDocument document = Open(Customers);
            Select(document, "email");
            // ShowDialog blocks, so each WhenShown is set up before the click that opens its
            // dialog. This includes the inner one for the action picker, set up before the
            // add-action button is clicked.
            WhenShown<EventsDialog>(dialog =>
            {
                TreeView events = Find<TreeView>(dialog).Single();
                // The first root node's children are the events. Each node's Tag is its DDEvent.
                events.SelectedNode = events.Nodes[0].Nodes.Cast<TreeNode>().Single(n => ((DDEvent)n.Tag).Name == "OnValidate");
                WhenShown<SelectActionDlg>(select =>
                {
                    // Picks the first listed action. The assertions below expect it to be Custom
                    // Code.
                    Find<ListBox>(select).Single().SelectedIndex = 0;
                    Find<AxXtremeSuiteControls.AxPushButton>(select).Single(b => b.Name == "_buttonOk").PerformClick();
                });
                Find<ToolStrip>(dialog).SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == "EVENTS_TOOLBAR_ADD_ACTION").PerformClick();
                // The code is typed into the TextBox inside the visible code editor.
                Find<TextBox>(Find<AxCCEDITORLib.AxCCEditor>(dialog).Single(e => e.Visible)).Single().Text = "$Component->SetValue(1);";
                Find<AxXtremeSuiteControls.AxPushButton>(dialog).Single(b => b.Name == "buttonOk").PerformClick();
            });
            // The button of the input events property opens the dialog.
            DataGridViewCell events = Property(Tab(document, "input"), "ddinputevents");
            // Column 2 holds the property's button. A content click on it opens the events dialog.
            Raise(events.DataGridView, "OnCellContentClick", new DataGridViewCellEventArgs(2, events.RowIndex));

            Assert.Empty(_failures);
            BaseEntry email = _om.GetEntry(new List<string>(Customers) { "email" });
            // The property shows "(assigned)" once events exist.
            Assert.Equal("(assigned)", email.Properties["ddinputevents"].value);
            System.Xml.XmlNode action = email.GetEvent("InputControl").SelectSingleNode("Event[@name='OnValidate']/Actions/Action");
            Assert.Equal("Custom Code", action.Attributes["actionName"].Value);
            // The Code attribute is stored HTML-encoded, so it is decoded before comparing.
            Assert.Equal("$Component->SetValue(1);", ID.ConvertFromHTML(action.Attributes["Code"].Value));
        }

        private static string Flags(DataWindow table)
        {
            // Gives, for example, "order_id(pk),customer_id(fk)".
            return string.Join(",", table.DataView.Items.Cast<ListBoxItem>().Select(i => i.Text + (i.IsPrimaryKey ? "(pk)" : "") + (i.IsForeignKey ? "(fk)" : "")));
        }

        private List<string> Relations()
        {
            // Gives "left.field>right.field", with " user" and " removed" added when those flags
            // are set.
            return _om.GetRelations(false).Values.Select(r => r.LeftItem.TableName + "." + r.LeftItem.Fields[0] + ">" + r.RightItem.TableName + "." + r.RightItem.Fields[0]
                + (r.UserDefined ? " user" : "") + (r.Removed ? " removed" : "")).ToList();
        }

        [Fact]
        public void TheRelationsDiagramShowsForeignKeysAndEditsJoins()
        {
            AddTable(Customers);
            AddTable(Orders);
            // Refresh runs after both tables are added and before the diagram opens.
            _om.Refresh();
            _editor.OpenDataRelationsDiagram();
            Application.DoEvents();
            DataSchemeForm diagram = Application.OpenForms.OfType<DataSchemeForm>().Single();
            // mnuAddAll places every table in the diagram.
            diagram.DiagramContainer.ContextMenuStrip.Items["mnuAddAll"].PerformClick();
            Application.DoEvents();
            DataWindow orders = Find<DataWindow>(diagram).Single(w => w.Text == "orders");
            DataWindow customers = Find<DataWindow>(diagram).Single(w => w.Text == "customers");
            // customer_id is marked as a foreign key from the database's own key.
            Assert.Equal("order_id(pk),customer_id(fk),amount,note", Flags(orders));
            Assert.Equal(new[] { "orders.customer_id>customers.customer_id" }, Relations());

            // A join dragged from a field to another table's field; suggestions add nothing already related.
            diagram.DiagramContainer.AddJoinLink(null, orders.DataView.Items.Cast<ListBoxItem>().Single(i => i.Text == "note"),
                customers.DataView.Items.Cast<ListBoxItem>().Single(i => i.Text == "name"), true, true);
            // Suggesting relations adds nothing here, because both pairs are already related.
            _editor.RelationsSuggest();
            Assert.Equal(new[] { "orders.customer_id>customers.customer_id", "orders.note>customers.name user" }, Relations());
            Assert.Equal("order_id(pk),customer_id(fk),amount,note(fk)", Flags(orders));

            // Reset keeps the user-defined join but marks it removed, and note loses its key mark.
            // The database join is unchanged.
            _editor.RelationsReset();
            Application.DoEvents();
            Assert.Equal(new[] { "orders.customer_id>customers.customer_id", "orders.note>customers.name user removed" }, Relations());
            Assert.Equal("order_id(pk),customer_id(fk),amount,note", Flags(orders));

            // Delete on a selected link removes its join.
            _om.RemoveJoin(_om.GetRelations(false).First().Key, "");
            Application.DoEvents();
            Assert.Equal("orders.customer_id>customers.customer_id removed", Relations()[0]);
        }

        [Fact]
        public void TheSchemaListIsReadAgainOnceTheConnectionIsOpen()
        {
            DD.GUI.CcsOM.CcdbConnection pg = _om.Project.Connections["Pg"];
            pg.Close();
            pg.GetSchemas(null);  // read while closed
            pg.Open();
            // GetSchemaList after Open must not keep the result of the read made while closed.
            pg.GetSchemaList(null);
            Assert.Contains("public", pg.Schemes.Select(s => s.SchemaName));
        }

        [Fact]
        public void SynchronisingAndSavingWriteTheEditsToTheDictionaryFile()
        {
            // A dictionary file that opens with an XML declaration loads like one that doesn't.
            _om.LoadXML("<?xml version=\"1.0\" encoding=\"utf-8\"?><DataDictionary name=\"Pg\"><catalogs><catalog name=\"" + TestDb.Database + "\"/></catalogs></DataDictionary>");
            // The root's children are the catalogs.
            Assert.Equal(new[] { TestDb.Database }, _om.GetChildNames(new List<string>()));

            // A dictionary file from before: customers without most of its columns but with a dropped one, and a
            // catalog the database no longer has.
            _om.LoadXML("<DataDictionary name=\"Pg\"><catalogs><catalog name=\"" + TestDb.Database + "\"><schemas><schema name=\"public\"><tables>"
                + "<table name=\"customers\"><column name=\"customer_id\" ddcaption=\"Id\"/><column name=\"fax\" ddcaption=\"Fax\"/></table>"
                + "</tables></schema></schemas></catalog><catalog name=\"gone\"/></catalogs></DataDictionary>");
            // Synchronising with the live connection drops the catalog "gone" and the column fax,
            // and adds the missing customer columns in table order.
            _om.UpdateDatabase("Pg", ((CCDB.IConnections)_host.connections)["Pg"]);
            _om.Refresh();
            Assert.Equal(new[] { TestDb.Database }, _om.GetChildNames(new List<string>()));
            Assert.Equal(new[] { "customer_id", "name", "email", "created" }, _om.GetChildNames(Customers));

            frmDocument document = Open(Customers);
            Type(Grid(document).Rows[0].Cells[ColumnOf(document, "ddcaption")], "Customer number");
            // A unique temporary name, deleted once the file is loaded back.
            string file = Path.Combine(Path.GetTempPath(), "ddgui-" + Guid.NewGuid().ToString("N") + ".xml");
            _om.SaveClick += () => File.WriteAllText(file, _om.Save());  // what the tree does on save
            // The editor's Save raises SaveClick, which writes the model's Save output to the
            // file.
            _editor.Save();

            System.Xml.XmlDocument saved = new System.Xml.XmlDocument();
            saved.Load(file);
            File.Delete(file);
            // The caption is on the edited field, not on the row below it.
            Assert.Equal(new[] { "customer_id" }, saved.SelectNodes("//table[@name='customers']/column[@ddcaption='Customer number']/@name").Cast<System.Xml.XmlNode>().Select(n => n.Value));
            // email, added by the synchronisation, is written to the file.
            Assert.NotNull(saved.SelectSingleNode("//table[@name='customers']/column[@name='email']"));
            Assert.Null(saved.SelectSingleNode("//column[@name='fax']"));
        }
    }
}
