using System;
using System.ComponentModel;
using System.Windows.Forms;
using CCVQBLib;

namespace ValvoNex
{
  /// <summary>
  /// The query builder dialog. It hosts the query builder control over the host object, loads the
  /// query into it on open and reads the query and its connection back on Save and close; closing
  /// it any other way leaves cancelState set.
  /// </summary>
  public class RibbonForm : Form
  {
    private object _obj;
    private AxCCVQBLib.AxCCVQB axCCVQB;
    private Button btnSaveClose;

    public string query = "";
    public string connection = "";
    public string sourceType;
    public string dataSource;
    public bool cancelState = true;

    public RibbonForm(object obj)
    {
      _obj = obj;
      axCCVQB = new AxCCVQBLib.AxCCVQB();
      btnSaveClose = new Button();
      ((ISupportInitialize)axCCVQB).BeginInit();
      SuspendLayout();
      axCCVQB.Dock = DockStyle.Fill;
      btnSaveClose.Dock = DockStyle.Bottom;
      btnSaveClose.Text = "Save and close";
      btnSaveClose.Click += new EventHandler(btnSaveClose_Click);
      ClientSize = new System.Drawing.Size(800, 600);
      Controls.Add(axCCVQB);
      Controls.Add(btnSaveClose);
      Load += new EventHandler(RibbonForm_Load);
      ((ISupportInitialize)axCCVQB).EndInit();
      ResumeLayout(false);
    }

    private void RibbonForm_Load(object sender, EventArgs e)
    {
      axCCVQB.setXml(_obj, connection, query);
      // The source type and data source go to the builder as its own commands.
      if (!string.IsNullOrEmpty(sourceType)) axCCVQB.executeCommand(CCVQBCMDID.CMD_SOURCETYPE, sourceType);
      if (!string.IsNullOrEmpty(dataSource)) axCCVQB.executeCommand(CCVQBCMDID.CMD_DATASOURCE, dataSource);
    }

    private void btnSaveClose_Click(object sender, EventArgs e)
    {
      query = axCCVQB.getXml();
      connection = axCCVQB.getConnection();
      cancelState = false;
      Close();
    }
  }
}
