/*
 * Writes rows of a procedure-parameter table into the cache tree, creating catalog, schema,
 * procedure and parameter nodes that are missing. Visiting any node while currentRow is null
 * starts SaveData, which sets currentRow to each row in turn and sends it back into that same
 * node; the visit methods then route it down by the CATALOG_NAME, SCHEMA_NAME, PROCEDURE_NAME and
 * PROC_PARAMETER_NAME columns. The leaf step copies the row into the parameter node and marks it
 * Full. Starting at a lower node ignores the columns above it: entering at a procedure stores
 * every row under that procedure.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ELRINEX.Cache
{
  internal class CacheRequestSaveProcedureParameters : CacheRequest
  {
    private ElrinexCache parent;

    private DataTableEx data;
    /// <summary>
    /// Null means no save pass has begun; non-null means the visits are routing this row. It is not
    /// cleared after SaveData, so a later visit on this instance routes the last row again instead
    /// of starting a new pass.
    /// </summary>
    private DataRowEx currentRow = null;
    private string[] requestPath = new string[4];

    public CacheRequestSaveProcedureParameters(ElrinexCache cache)
    {
      this.parent = cache;
    }

    public override ElrinexCache Parent { get { return this.parent; } }

    public override string[] Path { get { return this.requestPath; } }

    public override DataTableEx Data
    {
      get { return this.data; }
      set { this.data = value; }
    }

    public override RequestStatus Status { get { return RequestStatus.Ok; } }

    public void SaveData(CacheNode target)
    {
      if (target == null) return;
      // All four name columns must exist or nothing is saved; the value checks below would
      // otherwise fail on a missing column.
      bool flag = this.data != null;
      flag = flag && this.data.Columns.Contains("CATALOG_NAME");
      flag = flag && this.data.Columns.Contains("SCHEMA_NAME");
      flag = flag && this.data.Columns.Contains("PROCEDURE_NAME");
      flag = flag && this.data.Columns.Contains("PROC_PARAMETER_NAME");
      if (!flag) return;

      foreach (DataRowEx row in this.data.Rows)
      {
        // Rows without a procedure or parameter name can't be keyed below a schema and are
        // skipped; catalog and schema names may be DBNull and go to the no-name nodes instead.
        flag = !DBNull.Value.Equals(row["PROCEDURE_NAME"]);
        flag = flag && !DBNull.Value.Equals(row["PROC_PARAMETER_NAME"]);
        this.currentRow = row;
        // The path passed on is null; routing here uses only currentRow, never the path argument.
        if (flag) target.AcceptRequest(this, null);
      }
    }

    public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
    {
      if (nodeCatalog == null) return;
      if (this.currentRow == null) { this.SaveData(nodeCatalog); return; }

      // A non-DBNull value is cast to string, so a column of another type throws
      // InvalidCastException here.
      if (!DBNull.Value.Equals(this.currentRow["SCHEMA_NAME"]))
      {
        if (nodeCatalog.DictionarySchemes.ContainsKey((string)this.currentRow["SCHEMA_NAME"]))
          nodeCatalog.DictionarySchemes[(string)this.currentRow["SCHEMA_NAME"]].AcceptRequest(this, path);
        else
          nodeCatalog.AddNodeSchema((string)this.currentRow["SCHEMA_NAME"]).AcceptRequest(this, path);
      }
      else
        nodeCatalog.GetNoNameSchema().AcceptRequest(this, path);

      return;
    }

    public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
    {
      if (nodeProcedure == null) return;
      if (this.currentRow == null) { this.SaveData(nodeProcedure); return; }

      CacheNode temp;
      // A duplicate parameter name in the same procedure reuses the existing node, so SaveRow runs
      // on it again with the later row.
      if (nodeProcedure.DictionaryProcedureParameters.ContainsKey((string)this.currentRow["PROC_PARAMETER_NAME"]))
        temp = nodeProcedure.DictionaryProcedureParameters[((string)this.currentRow["PROC_PARAMETER_NAME"])];
      else
        temp = nodeProcedure.AddNodeProcedureParameter((string)this.currentRow["PROC_PARAMETER_NAME"]);

      temp.SaveRow(this.currentRow);
      // Full is what lets the get-parameters request return this node instead of reporting NoData.
      temp.Full = true;
    }



    public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
    {
      if (nodeRoot == null) return;
      if (this.currentRow == null) { this.SaveData(nodeRoot); return; }

      // A DBNull catalog goes to the root's no-name catalog, so rows for servers without catalogs
      // still get a place in the tree.
      if (!DBNull.Value.Equals(this.currentRow["CATALOG_NAME"]))
      {
        if (nodeRoot.DictionaryCatalogs.ContainsKey((string)this.currentRow["CATALOG_NAME"]))
          nodeRoot.DictionaryCatalogs[(string)this.currentRow["CATALOG_NAME"]].AcceptRequest(this, path);
        else
          nodeRoot.AddNodeCatalog((string)this.currentRow["CATALOG_NAME"]).AcceptRequest(this, path);
      }
      else
        nodeRoot.GetNoNameCatalog().AcceptRequest(this, path);

      return;
    }

    public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
    {
      if (nodeSchema == null) return;
      if (this.currentRow == null) { this.SaveData(nodeSchema); return; }

      if (nodeSchema.DictionaryProcedures.ContainsKey(((string)this.currentRow["PROCEDURE_NAME"])))
        nodeSchema.DictionaryProcedures[((string)this.currentRow["PROCEDURE_NAME"])].AcceptRequest(this, path);
      else
        nodeSchema.AddNodeProcedures((string)this.currentRow["PROCEDURE_NAME"]).AcceptRequest(this, path);
    }


    #region Не используемые узлы

    public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path) { }
    public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) { }
    public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) { }
    public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path) { }
    public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path) { }
    public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path) { }
    public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path) { }
    public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path) { }

    #endregion
  }
}
