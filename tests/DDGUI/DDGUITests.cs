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
        private static readonly List<string> Customers = new List<string> { TestDb.Database, "public", "customers" };

        public DDGUITests()
        {
            _om.Project.WrapProject((CCPROJECTLib.ICCProject)_host.Proxy);
            _om.GetProjectObj = () => _host.Proxy;
            _host.putProperty("connection", "Pg");
            ((CCDB.IConnections)_host.connections).Open(_host.Proxy);
            _om.SelectBase("Pg");
            _form.Controls.Add(new DD.AxContainer { OMWrapper = _om });
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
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
                if (_om.GetEntry(table.GetRange(0, i + 1)) == null)
                {
                    _om.AddNewEntry(table.GetRange(0, i), table[i], false);
                }
            }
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
            return Application.OpenForms.OfType<DDViewForm>().Single(view => view.Text == table[2]).Frm;
        }

        private static List<string> Column(frmDocument document, string key)
        {
            AxXtremeReportControl.AxReportControl report = document.ReportControl;
            int column = Enumerable.Range(0, report.Columns.Count).First(i => key == (report.Columns[i].Tag as ColumnTag)?.name);
            return report.Records.Cast<XtremeReportControl.ReportRecord>().Select(r => Convert.ToString(r[column].Value)).ToList();
        }

        [Fact]
        public void OpeningATableShowsATabWithItsFields()
        {
            AddTable(Customers);
            frmDocument document = Open(Customers);

            // The last row is the one that adds a field.
            Assert.Equal(new[] { "customer_id", "name", "email", "created", "" }, Column(document, "name"));
            Assert.Equal(new[] { "Customer Id", "Name", "Email", "Created", "" }, Column(document, "ddcaption"));
            Assert.Equal(new[] { "Integer", "Text", "Text", "Date", "" }, Column(document, "ddtype"));
            Assert.Equal("TextBox", Column(document, "ddeditcontrol")[1]);
        }
    }
}
