using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#if CCVISOR
using AxCCEDITORLib;
#elif CCREPORTER
using AxCCVQBLib;
#endif

namespace DD.GUI
{
  [ComVisible(false)]
  public class DataSchemeForm : Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.SplitContainer splitContainer;
    private System.Windows.Forms.ComboBox comboBoxRightTable;
    private System.Windows.Forms.ComboBox comboBoxLeftTable;
    public DiagramContainer DiagramContainer;
    private System.Windows.Forms.Label labelRightTable;
    private System.Windows.Forms.Label labelLeftTable;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private AxXtremeReportControl.AxReportControl reportControl;

    #region Fields (4)

    private readonly COblectModelWrapper _OMWrapper;
    private Relation _selectedJoin;
    private bool _isLoading;
    bool m_bInitReportControl = false;

    #endregion Fields

    #region Constructors (1)

    public DataSchemeForm(COblectModelWrapper OMWrapper, Translations transl)
    {
      InitializeComponent();
      _isLoading = false;
      _OMWrapper = OMWrapper;
      _OMWrapper.AddEntry += _OMWrapper_AddEntry;
      _OMWrapper.EntryRemoved += _OMWrapper_EntryRemoved;
      _OMWrapper.FieldNameChanged += _OMWrapper_FieldNameChanged;
      _OMWrapper.RefreshTableConstraints += _OMWrapper_RefreshTableConstraints;
      _OMWrapper.RemoveRelation += _OMWrapper_RemoveRelation;
      DiagramContainer.Init(OMWrapper);
      DiagramContainer.ClickRelation += DiagramContainer_ClickRelation;
      labelLeftTable.Text = transl.GetString("LEFT_TABLE").ToString();
      labelRightTable.Text = transl.GetString("RIGHT_LINKED_TABLE").ToString();
    }

    #endregion Constructors

    #region Methods (28)

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSchemeForm));
      this.splitContainer = new System.Windows.Forms.SplitContainer();
      this.DiagramContainer = new DD.GUI.DiagramContainer();
      this.reportControl = new AxXtremeReportControl.AxReportControl();
      this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.labelRightTable = new System.Windows.Forms.Label();
      this.labelLeftTable = new System.Windows.Forms.Label();
      this.comboBoxLeftTable = new System.Windows.Forms.ComboBox();
      this.comboBoxRightTable = new System.Windows.Forms.ComboBox();
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.reportControl)).BeginInit();
      this.tableLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer
      // 
      this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainer.IsSplitterFixed = true;
      this.splitContainer.Location = new System.Drawing.Point(0, 0);
      this.splitContainer.Name = "splitContainer";
      this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.Controls.Add(this.DiagramContainer);
      // 
      // splitContainer.Panel2
      // 
      this.splitContainer.Panel2.Controls.Add(this.reportControl);
      this.splitContainer.Panel2.Controls.Add(this.tableLayoutPanel);
      this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(5, 5, 5, 6);
      this.splitContainer.Size = new System.Drawing.Size(964, 495);
      this.splitContainer.SplitterDistance = 400;
      this.splitContainer.TabIndex = 0;
      // 
      // DiagramContainer
      // 
      this.DiagramContainer.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
      this.DiagramContainer.AllowDrop = true;
      this.DiagramContainer.AutoScroll = true;
      this.DiagramContainer.BackColor = System.Drawing.SystemColors.Window;
      this.DiagramContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.DiagramContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DiagramContainer.Location = new System.Drawing.Point(0, 0);
      this.DiagramContainer.Name = "DiagramContainer";
      this.DiagramContainer.Size = new System.Drawing.Size(960, 329);
      this.DiagramContainer.TabIndex = 0;
      // 
      // reportControl
      // 
      this.reportControl.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.reportControl.Dock = System.Windows.Forms.DockStyle.None;
      this.reportControl.Location = new System.Drawing.Point(5, 66);
      this.reportControl.Name = "reportControl";
      this.reportControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("reportControl.OcxState")));
      this.reportControl.Size = new System.Drawing.Size(950, 82);
      this.reportControl.TabIndex = 6;
      this.reportControl.ValueChanged += new AxXtremeReportControl._DReportControlEvents_ValueChangedEventHandler(this.reportControl_ValueChanged);
      // 
      // tableLayoutPanel
      // 
      this.tableLayoutPanel.ColumnCount = 2;
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
      this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51F));
      this.tableLayoutPanel.Controls.Add(this.labelRightTable, 1, 0);
      this.tableLayoutPanel.Controls.Add(this.labelLeftTable, 0, 0);
      this.tableLayoutPanel.Controls.Add(this.comboBoxLeftTable, 0, 1);
      this.tableLayoutPanel.Controls.Add(this.comboBoxRightTable, 1, 1);
      this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.tableLayoutPanel.Location = new System.Drawing.Point(5, 5);
      this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      this.tableLayoutPanel.RowCount = 2;
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.72464F));
      this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49.27536F));
      this.tableLayoutPanel.Size = new System.Drawing.Size(950, 58);
      this.tableLayoutPanel.TabIndex = 5;
      // 
      // labelRightTable
      // 
      this.labelRightTable.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.labelRightTable.AutoSize = true;
      this.labelRightTable.Location = new System.Drawing.Point(465, 8);
      this.labelRightTable.Margin = new System.Windows.Forms.Padding(0);
      this.labelRightTable.Name = "labelRightTable";
      this.labelRightTable.Size = new System.Drawing.Size(69, 13);
      this.labelRightTable.TabIndex = 4;
      this.labelRightTable.Text = "Linked Table";
      // 
      // labelLeftTable
      // 
      this.labelLeftTable.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.labelLeftTable.AutoSize = true;
      this.labelLeftTable.Location = new System.Drawing.Point(0, 8);
      this.labelLeftTable.Margin = new System.Windows.Forms.Padding(0);
      this.labelLeftTable.Name = "labelLeftTable";
      this.labelLeftTable.Size = new System.Drawing.Size(34, 13);
      this.labelLeftTable.TabIndex = 3;
      this.labelLeftTable.Text = "Table";
      // 
      // comboBoxLeftTable
      // 
      this.comboBoxLeftTable.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.comboBoxLeftTable.Dock = System.Windows.Forms.DockStyle.None;
      this.comboBoxLeftTable.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.comboBoxLeftTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxLeftTable.FormattingEnabled = true;
      this.comboBoxLeftTable.Location = new System.Drawing.Point(0, 29);
      this.comboBoxLeftTable.Margin = new System.Windows.Forms.Padding(0);
      this.comboBoxLeftTable.Name = "comboBoxLeftTable";
      this.comboBoxLeftTable.Size = new System.Drawing.Size(465, 21);
      this.comboBoxLeftTable.TabIndex = 0;
      this.comboBoxLeftTable.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxLeftTable_DrawItem);
      this.comboBoxLeftTable.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeftTable_SelectedIndexChanged);
      // 
      // comboBoxRightTable
      // 
      this.comboBoxRightTable.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.comboBoxRightTable.Dock = System.Windows.Forms.DockStyle.None;
      this.comboBoxRightTable.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.comboBoxRightTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxRightTable.FormattingEnabled = true;
      this.comboBoxRightTable.Location = new System.Drawing.Point(465, 29);
      this.comboBoxRightTable.Margin = new System.Windows.Forms.Padding(0);
      this.comboBoxRightTable.Name = "comboBoxRightTable";
      this.comboBoxRightTable.Size = new System.Drawing.Size(485, 21);
      this.comboBoxRightTable.TabIndex = 1;
      this.comboBoxRightTable.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxRightTable_DrawItem);
      this.comboBoxRightTable.SelectedIndexChanged += new System.EventHandler(this.comboBoxRightTable_SelectedIndexChanged);
      // 
      // DataSchemeForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(964, 495);
      this.Controls.Add(this.splitContainer);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "DataSchemeForm";
      this.Text = "DataSchemeForm";
      this.Load += new System.EventHandler(this.DataSchemeForm_Load);
      this.Activated += new System.EventHandler(this.DataSchemeForm_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataSchemeForm_FormClosing);
      this.Resize += new System.EventHandler(this.DataSchemeForm_Resize);
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.Panel2.ResumeLayout(false);
      this.splitContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.reportControl)).EndInit();
      this.tableLayoutPanel.ResumeLayout(false);
      this.tableLayoutPanel.PerformLayout();
      this.ResumeLayout(false);

    }
    private void _OMWrapper_RefreshTableConstraints()
    {
      List<TableInfo> tableList = _OMWrapper.GetAllTables(true);
      object oldLeftTableSelectedItem = comboBoxLeftTable.SelectedItem;
      object oldRightTableSelectedItem = comboBoxRightTable.SelectedItem;
      _isLoading = true;
      bool bLeftTableSelectedItemFound = false;
      bool bRightTableSelectedItemFound = false;
      string sOldLeftTableItemName = "";
      string sOldRightTableItemName = "";
      foreach (TableInfo tableInfo in tableList)
      {
        if (oldLeftTableSelectedItem != null
            && tableInfo.Name == ((TablesItem)oldLeftTableSelectedItem).TableName)
        {
          bLeftTableSelectedItemFound = true;
          sOldLeftTableItemName = tableInfo.Name;
        }
        if (oldRightTableSelectedItem != null
            && tableInfo.Name == ((TablesItem)oldRightTableSelectedItem).TableName)
        {
          bRightTableSelectedItemFound = true;
          sOldRightTableItemName = tableInfo.Name;
        }
      }
      if (bLeftTableSelectedItemFound == false || bRightTableSelectedItemFound == false)
      {
        comboBoxLeftTable.SelectedIndex = 0;
        comboBoxRightTable.SelectedIndex = 0;
      }
      comboBoxLeftTable.Items.Clear();
      comboBoxRightTable.Items.Clear();
      List<string> accessPath = new List<string>();
      accessPath.Add("undefined");
      accessPath.Add("undefined");
      accessPath.Add("");
      TablesItem item = new TablesItem(accessPath, _OMWrapper);
      comboBoxLeftTable.Items.Add(item);
      item = new TablesItem(accessPath, _OMWrapper);
      comboBoxRightTable.Items.Add(item);
      accessPath.RemoveAt(accessPath.Count - 1);

      foreach (var tableInfo in tableList)
      {
        if (bLeftTableSelectedItemFound == true
          && bRightTableSelectedItemFound != false
          && sOldLeftTableItemName == tableInfo.Name)
        {
          item = (TablesItem)oldLeftTableSelectedItem;
        }
        else
        {
          item = new TablesItem(tableInfo.AccessPath, _OMWrapper);
          item.CatalogName = tableInfo.CatalogName;
          item.SchemaName = tableInfo.SchemaName;
        }
        comboBoxLeftTable.Items.Add(item);

        if (bRightTableSelectedItemFound == true
          && bLeftTableSelectedItemFound != false
          && sOldRightTableItemName == tableInfo.Name)
        {
          item = (TablesItem)oldRightTableSelectedItem;
        }
        else
        {
          item = new TablesItem(tableInfo.AccessPath, _OMWrapper);
          item.CatalogName = tableInfo.CatalogName;
          item.SchemaName = tableInfo.SchemaName;
        }
        comboBoxRightTable.Items.Add(item);
      }

      _isLoading = false;
      if (bRightTableSelectedItemFound == false || bLeftTableSelectedItemFound == false)
      {
        comboBoxLeftTable.SelectedIndex = 0;
        comboBoxRightTable.SelectedIndex = 0;
        return;
      }
      if (bLeftTableSelectedItemFound == true)
      {
        comboBoxLeftTable.SelectedItem = oldLeftTableSelectedItem;
        comboBoxRightTable.SelectedItem = oldRightTableSelectedItem;
      }
    }
    void _OMWrapper_RemoveRelation(string relationID)
    {
      if (_selectedJoin == null || _selectedJoin.Name != relationID)
        return;

      _selectedJoin = null;
      comboBoxRightTable.SelectedIndex = comboBoxLeftTable.SelectedIndex = 0;
    }

    void _OMWrapper_FieldNameChanged(List<string> accessPath, string newName)
    {
      _OMWrapper.ExcludeRoot(accessPath);
      if (accessPath.Count <= 0)
        return;
      if (accessPath.Count == 3)
      {
        //Table names changed
        foreach (TablesItem item in comboBoxLeftTable.Items)
        {
          if (item.TableName.Equals(accessPath[accessPath.Count - 1], StringComparison.OrdinalIgnoreCase))
          {
            item.TableName = newName;
            comboBoxLeftTable.Invalidate();
            break;
          }
        }
        foreach (TablesItem item in comboBoxRightTable.Items)
        {
          if (item.TableName.Equals(accessPath[accessPath.Count - 1], StringComparison.OrdinalIgnoreCase))
          {
            item.TableName = newName;
            comboBoxRightTable.Invalidate();
            break;
          }
        }
        return;
      }

      //Constraint names changed
      string leftTableName = ((TablesItem)comboBoxLeftTable.SelectedItem).TableName;
      string rightTableName = ((TablesItem)comboBoxRightTable.SelectedItem).TableName;
      _isLoading = true;
      if (accessPath[accessPath.Count - 2].Equals(leftTableName, StringComparison.OrdinalIgnoreCase))
        RenameField(0, accessPath[accessPath.Count - 1], newName);
      if (accessPath[accessPath.Count - 2].Equals(rightTableName, StringComparison.OrdinalIgnoreCase))
        RenameField(1, accessPath[accessPath.Count - 1], newName);
      reportControl.Populate();
      _isLoading = false;
    }

    private void RenameField(int colId, string oldName, string newName)
    {
      foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
      {
        XtremeReportControl.ReportRecordItem recordInfo = oRecord[colId];
        foreach (XtremeReportControl.ReportRecordItemConstraint constraint in recordInfo.EditOptions.Constraints)
          if (constraint.Caption.Equals(oldName, StringComparison.OrdinalIgnoreCase))
          {
            constraint.Caption = _OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, newName, true);
            break;
          }
      }
    }

    void _OMWrapper_EntryRemoved(List<string> accessPath, string baseName)
    {
      if (!_OMWrapper.BaseIsCurrent(baseName))
        return;
      if (accessPath.Count == 3)
      {
        _isLoading = true;
        //Table removed
        foreach (TablesItem item in comboBoxLeftTable.Items)
        {
          if (item.TableName.Equals(accessPath[accessPath.Count - 1], StringComparison.OrdinalIgnoreCase))
          {
            if (comboBoxLeftTable.SelectedItem != null && comboBoxLeftTable.SelectedItem == item)
            {
              comboBoxLeftTable.SelectedIndex = 0;
              comboBoxRightTable.SelectedIndex = 0;
            }
            comboBoxLeftTable.Items.Remove(item);
            break;
          }
        }
        foreach (TablesItem item in comboBoxRightTable.Items)
        {
          if (item.TableName.Equals(accessPath[accessPath.Count - 1], StringComparison.OrdinalIgnoreCase))
          {
            if (comboBoxRightTable.SelectedItem != null && comboBoxRightTable.SelectedItem == item)
            {
              comboBoxLeftTable.SelectedIndex = 0;
              comboBoxRightTable.SelectedIndex = 0;
            }
            comboBoxRightTable.Items.Remove(item);
            break;
          }
        }
        _isLoading = false;
        return;
      }
      string leftTableName = ((TablesItem)comboBoxLeftTable.SelectedItem).TableName;
      string rightTableName = ((TablesItem)comboBoxRightTable.SelectedItem).TableName;
      _isLoading = true;
      //Constraint removed
      if (accessPath[accessPath.Count - 2].Equals(leftTableName, StringComparison.OrdinalIgnoreCase))
        FillConstraints(0);
      if (accessPath[accessPath.Count - 2].Equals(rightTableName, StringComparison.OrdinalIgnoreCase))
        FillConstraints(1);
      ReviewRelations();
      reportControl.Populate();
      _isLoading = false;
    }

    void _OMWrapper_AddEntry(List<string> parentAccessPath, string newEntryName, string baseName)
    {
      if (!_OMWrapper.BaseIsCurrent(baseName))
        return;
      if (parentAccessPath.Count == 0)
      {
        comboBoxLeftTable.Items.Add(new TablesItem(COblectModelWrapper.AccessPath(parentAccessPath, newEntryName), _OMWrapper));
        comboBoxRightTable.Items.Add(new TablesItem(COblectModelWrapper.AccessPath(parentAccessPath, newEntryName), _OMWrapper));
        return;
      }

      //Constraint added
      string leftTableName = ((TablesItem)comboBoxLeftTable.SelectedItem).TableName;
      string rightTableName = ((TablesItem)comboBoxRightTable.SelectedItem).TableName;
      _isLoading = true;
      if (parentAccessPath[parentAccessPath.Count - 1].Equals(leftTableName, StringComparison.OrdinalIgnoreCase))
        AddField(0, newEntryName);
      if (parentAccessPath[parentAccessPath.Count - 1].Equals(rightTableName, StringComparison.OrdinalIgnoreCase))
        AddField(1, newEntryName);
      reportControl.Populate();
      _isLoading = false;
    }

    private void AddField(int columnID, string FieldName)
    {
      foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
      {
        XtremeReportControl.ReportRecordItem recordInfo = oRecord[columnID];
        recordInfo.EditOptions.Constraints.Add(FieldName, recordInfo.EditOptions.Constraints[recordInfo.EditOptions.Constraints.Count - 1].Index + 1);
      }
    }

    void DiagramContainer_ClickRelation(Relation joinLink)
    {
      _selectedJoin = joinLink;
      if (joinLink == null)
      {
        //Click outside any relationship

        comboBoxLeftTable.SelectedIndex = 0;
        comboBoxRightTable.SelectedIndex = 0;

        foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
        {
          oRecord[0].Value = oRecord[1].Value = 0;
        }

        reportControl.Populate();

        return;
      }
      string leftItem = _selectedJoin.LeftItem.TableName;
      string rightItem = _selectedJoin.RightItem.TableName;

      comboBoxLeftTable.SelectedIndex = FindItem(comboBoxLeftTable, leftItem);
      comboBoxRightTable.SelectedIndex = FindItem(comboBoxRightTable, rightItem);
      ReviewRelations();
      reportControl.Populate();
    }

    private void ReviewRelations()
    {
      _isLoading = true;
      foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
      {
        oRecord[0].Value = oRecord[1].Value = 0;
      }
      if (_selectedJoin == null)
      {
        _isLoading = false;
        return;
      }
      TablesItem item = (TablesItem)comboBoxLeftTable.SelectedItem;
      if (item == null || comboBoxLeftTable.SelectedIndex == 0)
      {
        _isLoading = false;
        return;
      }
      string leftTableName = item.TableName;
      item = (TablesItem)comboBoxRightTable.SelectedItem;

      if (item == null || comboBoxRightTable.SelectedIndex == 0)
      {
        _isLoading = false;
        return;
      }
      string rightTableName = item.TableName;
      Dictionary<string, Relation> joins = _OMWrapper.GetRelations(true);

      foreach (KeyValuePair<string, Relation> value in joins)
      {
        Relation join = value.Value;
        if (join.Name == _selectedJoin.Name)
        {
          bool straight = join.LeftItem.TableName.Equals(leftTableName, StringComparison.OrdinalIgnoreCase) && join.RightItem.TableName.Equals(rightTableName, StringComparison.OrdinalIgnoreCase);
          bool reversed = join.LeftItem.TableName.Equals(rightTableName, StringComparison.OrdinalIgnoreCase) && join.RightItem.TableName.Equals(leftTableName, StringComparison.OrdinalIgnoreCase);
          if (!straight && !reversed)
            break;
          int counter = 0;
          if (reportControl.Records.Count < join.LeftItem.Fields.Count)
            AddRows(join.LeftItem.Fields.Count - reportControl.Records.Count);
          for (int i = 0; i < join.LeftItem.Fields.Count; i++)
          {
            if (straight)
            {
              reportControl.Records[counter][0].Value = FindItemInReport(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, join.LeftItem.Fields[i], false), 0);

              reportControl.Records[counter][1].Value = FindItemInReport(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, join.RightItem.Fields[i], false), 1);
            }
            else
            {
              reportControl.Records[counter][1].Value = FindItemInReport(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, join.LeftItem.Fields[i], false), 1);
              reportControl.Records[counter][0].Value = FindItemInReport(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, join.RightItem.Fields[i], false), 0);
            }
            counter++;
          }
          break;
        }
      }
      _isLoading = false;
    }

    private int FindItemInReport(string text, int columnID)
    {
      { //iterate on items and find the necessary.
        XtremeReportControl.ReportRecordItem recordInfo = reportControl.Records[0][columnID];
        foreach (XtremeReportControl.ReportRecordItemConstraint constraint in recordInfo.EditOptions.Constraints)
          if (constraint.Caption.Equals(text, StringComparison.OrdinalIgnoreCase))
            return constraint.Data;
      }
      return 0; //as default item
    }

    private static int FindItem(ComboBox combo, string text)
    {
      int counter = 0;
      foreach (object item in combo.Items)
      {
        if (item is TablesItem)
        {
          TablesItem name = item as TablesItem;
          if (name.TableName.Equals(text, StringComparison.OrdinalIgnoreCase))
            return counter;
          counter++;
        }
      }
      return 0; //as default item
    }

    private void DataSchemeForm_Load(object sender, EventArgs e)
    {
      reportControl.PaintManager.VerticalGridStyle = XtremeReportControl.XTPReportGridStyle.xtpGridSmallDots;
      reportControl.PaintManager.HorizontalGridStyle = XtremeReportControl.XTPReportGridStyle.xtpGridNoLines;
      FillComboBoxes();
      FillReportControl();
      SetStyle(ControlStyles.EnableNotifyMessage, true);
    }

    private void FillComboBoxes()
    {
      List<string> accessPath = new List<string>();
      accessPath.Add("undefined");
      accessPath.Add("undefined");
      accessPath.Add("");

      List<TableInfo> tableList = _OMWrapper.GetAllTables(true);
      TablesItem item = new TablesItem(accessPath, _OMWrapper);
      comboBoxLeftTable.Items.Add(item);
      item = new TablesItem(accessPath, _OMWrapper);
      comboBoxRightTable.Items.Add(item);

      foreach (var tableInfo in tableList)
      {
        if (tableInfo.TableType.Equals("Query", StringComparison.CurrentCultureIgnoreCase))
        {
          continue;
        }
        item = new TablesItem(tableInfo.AccessPath, _OMWrapper);
        item.CatalogName = tableInfo.CatalogName;
        item.SchemaName = tableInfo.SchemaName;
        comboBoxLeftTable.Items.Add(item);

        item = new TablesItem(tableInfo.AccessPath, _OMWrapper);
        item.CatalogName = tableInfo.CatalogName;
        item.SchemaName = tableInfo.SchemaName;
        comboBoxRightTable.Items.Add(item);
      }

      _isLoading = true;
      comboBoxRightTable.SelectedIndex = comboBoxLeftTable.SelectedIndex = 0;
      _isLoading = false;
    }

    private void FillReportControl()
    {
      reportControl.PaintManager.ColumnStyle = XtremeReportControl.XTPReportColumnStyle.xtpColumnExplorer;
      reportControl.PaintManager.DrawGridForEmptySpace = true;
      reportControl.Columns.Add(0, "fgh", 200, false);
      reportControl.Columns.Add(1, "fh", 200, false);
      reportControl.ShowHeader = false;
      AddRows(1);
      reportControl.Populate();
      m_bInitReportControl = true;
    }

    private void AddRows(int count)
    {
      for (int i = 0; i < count; i++)
      {
        XtremeReportControl.ReportRecord record = reportControl.Records.Add();
        XtremeReportControl.ReportRecordItem item = record.AddItem("");
        item.CreateEditOptions();
        item.EditOptions.AddComboButton(true);
        item.EditOptions.ConstraintEdit = true;
        item.EditOptions.GetInplaceButton(0).InsideCellButton = true;
        item = record.AddItem("");
        item.CreateEditOptions();
        item.EditOptions.AddComboButton(true);
        item.EditOptions.ConstraintEdit = true;
        item.EditOptions.GetInplaceButton(0).InsideCellButton = true;
      }

      FillConstraints(0);
      FillConstraints(1);
    }

    private void comboBoxLeftTable_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxRightTable.SelectedIndex != 0 && comboBoxLeftTable.SelectedIndex != 0)
      {
        reportControl.Enabled = true;
      }
      else
      {
        reportControl.Enabled = false;
      }
      FillConstraints(0);
      ReviewRelations();
      reportControl.Populate();
    }

    private void comboBoxRightTable_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (comboBoxRightTable.SelectedIndex != 0 && comboBoxLeftTable.SelectedIndex != 0)
      {
        reportControl.Enabled = true;
      }
      else
      {
        reportControl.Enabled = false;
      }
      FillConstraints(1);
      ReviewRelations();
      reportControl.Populate();
    }

    private void FillConstraints(int columnID)
    {
      TablesItem item = (TablesItem)(columnID == 0 ? comboBoxLeftTable.SelectedItem : comboBoxRightTable.SelectedItem);
      List<string> accessPath = item.AccessPath;

      List<string> fieldList = _OMWrapper.GetChildNames(accessPath);

      if (fieldList == null)
        return;//no such a table

      foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
      {
        XtremeReportControl.ReportRecordItem recordInfo = oRecord[columnID];
        recordInfo.EditOptions.Constraints.DeleteAll();
        int counter = 0;
        recordInfo.EditOptions.Constraints.Add("", counter);//As empty constraint
        foreach (string constraint in fieldList)
        {
          counter++; //cause counter is started from 0, we need it started from 1
          recordInfo.EditOptions.Constraints.Add(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, constraint, false), counter);
        }
        recordInfo.Value = 0;
      }
    }

    private void reportControl_ValueChanged(object sender, AxXtremeReportControl._DReportControlEvents_ValueChangedEvent e)
    {
      if (!_isLoading)
      {
        Relation joinLink = new Relation();
        joinLink.LeftItem = new RelationItem();
        joinLink.LeftItem.Fields = new List<string>();

        foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
        {
          int item = (int)oRecord[0].Value;
          if (item != 0)
            joinLink.LeftItem.Fields.Add(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, oRecord[0].EditOptions.Constraints[item].Caption, false));
        }
        joinLink.RightItem = new RelationItem();
        joinLink.RightItem.Fields = new List<string>();

        foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
        {
          int item = (int)oRecord[1].Value;
          if (item != 0)
            joinLink.RightItem.Fields.Add(_OMWrapper.NormaliseName(_OMWrapper.DataDictionaryBase.Name, oRecord[1].EditOptions.Constraints[item].Caption, false));
        }
        if (_selectedJoin == null)
        {
          joinLink.LeftItem.TableName = ((TablesItem)comboBoxLeftTable.SelectedItem).TableName;
          joinLink.LeftItem.Catalog = ((TablesItem)comboBoxLeftTable.SelectedItem).CatalogName;
          joinLink.LeftItem.Schema = ((TablesItem)comboBoxLeftTable.SelectedItem).SchemaName;
          joinLink.RightItem.TableName = ((TablesItem)comboBoxRightTable.SelectedItem).TableName;
          joinLink.RightItem.Catalog = ((TablesItem)comboBoxRightTable.SelectedItem).CatalogName;
          joinLink.RightItem.Schema = ((TablesItem)comboBoxRightTable.SelectedItem).SchemaName;
          joinLink.Name = _OMWrapper.GetNewRelationName();
        }
        else
        {
          joinLink.LeftItem.TableName = _selectedJoin.LeftItem.TableName;
          joinLink.LeftItem.Catalog = _selectedJoin.LeftItem.Catalog;
          joinLink.LeftItem.Schema = _selectedJoin.LeftItem.Schema;
          joinLink.RightItem.TableName = _selectedJoin.RightItem.TableName;
          joinLink.RightItem.Catalog = _selectedJoin.RightItem.Catalog;
          joinLink.RightItem.Schema = _selectedJoin.RightItem.Schema;
          joinLink.Name = _selectedJoin.Name;
        }
        if (joinLink.RightItem.Fields.Count == joinLink.LeftItem.Fields.Count)
        {
          _selectedJoin = joinLink;
          _OMWrapper.ChangeJoin(joinLink, true);
        }
      }

      if (reportControl.Records.Count - e.row.Index < 3)
      {
        List<object[]> values = new List<object[]>();
        foreach (XtremeReportControl.ReportRecord oRecord in reportControl.Records)
          values.Add(new object[] { oRecord[0].Value, oRecord[1].Value });
        AddRows(3 - (reportControl.Records.Count - e.row.Index));
        for (int i = 0; i < values.Count; i++)
        {
          reportControl.Records[i][0].Value = values[i][0];
          reportControl.Records[i][1].Value = values[i][1];
        }
      }
    }

    private void DataSchemeForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      m_bInitReportControl = false;
      DiagramContainer.ClickRelation -= DiagramContainer_ClickRelation;
      DiagramContainer.Closing();
      _OMWrapper.AddEntry -= _OMWrapper_AddEntry;
      _OMWrapper.EntryRemoved -= _OMWrapper_EntryRemoved;
      _OMWrapper.FieldNameChanged -= _OMWrapper_FieldNameChanged;
      _OMWrapper.RemoveRelation -= _OMWrapper_RemoveRelation;
      _OMWrapper.RefreshTableConstraints -= _OMWrapper_RefreshTableConstraints;
    }

    private void comboBoxLeftTable_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      if (e.Index >= 0)
      {
        e.Graphics.DrawString(comboBoxLeftTable.Items[e.Index].ToString(),
            e.Font, Brushes.Black, e.Bounds);
      }
      e.DrawFocusRectangle();
    }

    private void comboBoxRightTable_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      if (e.Index >= 0)
      {
        e.Graphics.DrawString(comboBoxRightTable.Items[e.Index].ToString(),
            e.Font, Brushes.Black, e.Bounds);
      }
      e.DrawFocusRectangle();
    }

    private void DataSchemeForm_Activated(object sender, EventArgs e)
    {
      MainWindow.EditHandle = this.Handle.ToInt32();
    }

    /// <summary>
    /// Retranslate keyboard messages received from the MainWindow
    /// </summary>
    /// <param name="m">message</param>
    protected override void OnNotifyMessage(Message m)
    {
      if (m.Msg == 2000)
      {
        Logger.Log("DataSchemeForm: WM_CUSTOM_KEYDOWN: start");
        GUITHREADINFO info = new GUITHREADINFO();
        info.cbSize = (uint)Marshal.SizeOf(info);
        API.GetGUIThreadInfo(0, out info);
        int focusHandle = (int)info.hwndFocus;
        uint hwndChildAfter = API.GetWindow((uint)reportControl.hWnd, API.GW_CHILD);
        if (focusHandle == reportControl.InplaceEditHwnd || reportControl.hWnd == focusHandle || focusHandle == hwndChildAfter)
        {
          if (reportControl.InplaceEditHwnd != 0)
          {
            int hwnd = reportControl.InplaceEditHwnd;
            switch ((int)m.WParam)
            {
              case 41:
              case 42:
              case 43:
              case 44:
              case 87: /* W */
              case 89: /* Y */
                break;

              case 37: /* left */
              case 39: /* right */
                API.SendMessage(hwnd, API.WM_KEYDOWN, (int)m.WParam, 0x00000001);
                break;

              case 67:  /* C */
                API.SendMessage(hwnd, API.WM_COPY);
                break;

              case 45:  /* insert */
              case 86:  /* V */
                API.SendMessage(hwnd, API.WM_PASTE);
                break;

              case 90:  /* Z */
                API.SendMessage(hwnd, API.WM_UNDO);
                break;

              case 88:  /* X */
                API.SendMessage(hwnd, API.WM_CUT);
                break;

              case 46:  /* delete */
                API.SendMessage(hwnd, API.WM_CUT);
                break;

              case 38:  /* up */
                reportControl.Navigator.MoveUp(false, false);
                break;

              case 40:  /* down */
                reportControl.Navigator.MoveDown(false, false);
                break;
            }
          }
          else
          {
            if ((int)m.WParam == 37)
              reportControl.Navigator.MoveLeft(false, false);
            if ((int)m.WParam == 39)
              reportControl.Navigator.MoveRight(false, false);
          }
        }
        Logger.Log("DataSchemeForm: WM_CUSTOM_KEYDOWN: finish");

      }
      base.OnNotifyMessage(m);
    }

    protected override void OnDeactivate(EventArgs e)
    {
      base.OnDeactivate(e);
    }

    private void DataSchemeForm_Resize(object sender, EventArgs e)
    {
      if (!m_bInitReportControl && reportControl != null) 
        return;
      const int leftMargin = 5;
      int columnWidth = (this.Width + (leftMargin * 2)) / reportControl.Columns.Count;
      reportControl.Left = leftMargin;
      reportControl.SetScrollBars(100,100);
      reportControl.Width = (this.Width - (leftMargin * 2));
      comboBoxLeftTable.Left = leftMargin;
      comboBoxLeftTable.Width = columnWidth;
      reportControl.Height = reportControl.Rows.Count * 18;
      reportControl.Columns[0].Width = comboBoxLeftTable.Width;
      reportControl.Columns[1].Width = reportControl.Width- comboBoxLeftTable.Width;
      comboBoxRightTable.Left = leftMargin + columnWidth;
      comboBoxRightTable.Width = columnWidth;
    }

    #endregion Methods
  }
}
