/*
 * Answers a procedure-parameter lookup by walking the cache tree from root through catalog, schema
 * and procedure down to parameter nodes, using requestPath[0..3] as one name filter per level,
 * where null means every child. At each level a node's AllProcedureParameters flag says whether
 * the cache can answer a wildcard or a missing name; when it can't, Status becomes NoRecord.
 * Parameter leaves that aren't Full set NoData instead; full ones each add one row to Data. Status
 * is never reset here, so one failing branch marks the whole request even if other branches added
 * rows.
 */
namespace ELRINEX.Cache
{
  internal class CacheRequestGetProcedureParameters : CacheRequest
  {
    private ElrinexCache parent;
    private DataTableEx data;
    private RequestStatus status;
    /// <summary>
    /// One name filter per tree level: [0] catalog, [1] schema, [2] procedure, [3] parameter. Path
    /// returns this same array, so callers fill the filters by writing into it before visiting.
    /// </summary>
    private string[] requestPath = new string[4];

    public CacheRequestGetProcedureParameters(ElrinexCache cache)
    {
      // Data starts as an empty table with the procedure-parameter layout, so leaf visits can add
      // rows without a null check failing.
      this.data = DataTablesTemplates.CreateProcedureParameters();
      this.parent = cache;
    }

    public override ElrinexCache Parent { get { return this.parent; } }

    public override string[] Path { get { return this.requestPath; } }

    public override DataTableEx Data
    {
      get { return this.data; }
      set { this.data = value; }
    }

    public override RequestStatus Status { get { return this.status; } }


    public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
    {
      if (nodeCatalog == null) return;
      if (this.data == null) return;

      string s = this.requestPath[1];
      // With no schema filter, every schema is visited only if the catalog is flagged as fully
      // loaded; otherwise the cache can't prove it has all schemas and reports NoRecord.
      if (s == null)
      {
        if (nodeCatalog.AllProcedureParameters)
          foreach (CacheNode curNode in nodeCatalog.Children)
            curNode.AcceptRequest(this, path);
        else
          this.status = RequestStatus.NoRecord;
      }
      else
        if (nodeCatalog.DictionarySchemes.ContainsKey(s))
          nodeCatalog.DictionarySchemes[s].AcceptRequest(this, path);
        else
          if (!nodeCatalog.AllProcedureParameters)
            this.status = RequestStatus.NoRecord;
    }

    public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
    {
      if (nodeProcedure == null) return;
      if (this.data == null) return;

      string s = this.requestPath[3];
      if (s == null)
      {
        if (nodeProcedure.AllProcedureParameters)
          foreach (CacheNode curNode in nodeProcedure.Children)
            curNode.AcceptRequest(this, path);
        else
          this.status = RequestStatus.NoRecord;
      }
      else
        if (nodeProcedure.DictionaryProcedureParameters.ContainsKey(s))
          nodeProcedure.DictionaryProcedureParameters[s].AcceptRequest(this, path);
        else
          if (!nodeProcedure.AllProcedureParameters)
            this.status = RequestStatus.NoRecord;
    }

    public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
    {
      if (nodeProcedureParameter == null) return;
      if (this.data == null) return;

      // A parameter node that exists but was never filled means only its name is known; NoData
      // tells the caller to fetch the details rather than treat it as absent.
      if (!nodeProcedureParameter.Full) { this.status = RequestStatus.NoData; return; }

      DataRowEx newRow = this.data.NewRow();

      // The row is filled and added before the name columns are set, so it is already in Data when
      // they are written.
      nodeProcedureParameter.LoadRow(newRow);
      this.data.Rows.Add(newRow);

      // The names come from the path argument as received, not from requestPath; a path of length
      // 2, for example, leaves PROCEDURE_NAME as LoadRow set it.
      if (path.Length > 0) newRow["CATALOG_NAME"] = path[0];
      if (path.Length > 1) newRow["SCHEMA_NAME"] = path[1];
      if (path.Length > 2) newRow["PROCEDURE_NAME"] = path[2];



    }

    public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
    {
      if (nodeRoot == null) return;
      if (this.data == null) return;

      string s = this.requestPath[0];
      if (s == null)
      {
        if (nodeRoot.AllProcedureParameters)
          foreach (CacheNode curNode in nodeRoot.Children)
            curNode.AcceptRequest(this, path);
        else
          this.status = RequestStatus.NoRecord;
      }
      else
        if (nodeRoot.DictionaryCatalogs.ContainsKey(s))
          nodeRoot.DictionaryCatalogs[s].AcceptRequest(this, path);
        else
          if (!nodeRoot.AllProcedureParameters)
            this.status = RequestStatus.NoRecord;
    }

    public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
    {
      if (nodeSchema == null) return;
      if (this.data == null) return;

      string s = this.requestPath[2];
      if (s == null)
      {
        if (nodeSchema.AllProcedureParameters)
          foreach (CacheNode curNode in nodeSchema.Children)
            curNode.AcceptRequest(this, path);
        else
          this.status = RequestStatus.NoRecord;
      }
      else
        if (nodeSchema.DictionaryProcedures.ContainsKey(s))
          nodeSchema.DictionaryProcedures[s].AcceptRequest(this, path);
        else
          if (!nodeSchema.AllProcedureParameters && !nodeSchema.AllProcedures)
            this.status = RequestStatus.NoRecord;
    }

    #region Не используемые узлы

    public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path) { }
    public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) { }
    public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) { }
    public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path) { }
    public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path) { }
    public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path) { }
    public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path) { }

    #endregion
  }
}
