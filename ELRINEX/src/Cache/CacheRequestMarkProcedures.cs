/*
 * Records in the cache tree that a level's procedure list is complete, by setting AllProcedures on
 * every node reached with a null filter. requestPath[0] and [1] pick one catalog and one schema;
 * null visits all children of that level. The flag is combined with |=, so a mark is never cleared
 * by a later request. Schema visits end the walk, since procedure nodes carry no flag here.
 * Example: filters {"db", null, null} leave the root unflagged, flag catalog "db", then flag each
 * of its schemas.
 */
namespace ELRINEX.Cache
{
  internal class CacheRequestMarkProcedures : CacheRequest
  {
    private ElrinexCache parent;

    private string[] requestPath = new string[3];

    public CacheRequestMarkProcedures(ElrinexCache cache)
    {
      this.parent = cache;
    }

    public override ElrinexCache Parent { get { return this.parent; } }

    public override string[] Path { get { return this.requestPath; } }

    /// <summary>
    /// Marking produces no table and can't fail, so Data is always null, writes are dropped and
    /// Status is always Ok.
    /// </summary>
    public override DataTableEx Data { get { return null; } set { } }

    public override RequestStatus Status { get { return RequestStatus.Ok; } }

    public override void VisitNodeCatalog(CacheNodeCatalog nodeCatalog, string[] path)
    {
      if (nodeCatalog == null) return;
      nodeCatalog.AllProcedures |= requestPath[1] == null;

      if (requestPath[1] == null)
        foreach (CacheNode child in nodeCatalog.Children)
          child.AcceptRequest(this, path);
      else
        if (nodeCatalog.DictionarySchemes.ContainsKey(requestPath[1]))
          nodeCatalog.DictionarySchemes[requestPath[1]].AcceptRequest(this, path);
    }

    public override void VisitNodeRoot(CacheNodeRoot nodeRoot, string[] path)
    {
      if (nodeRoot == null) return;
      // Only a wildcard at this level proves completeness; a named catalog marks just that branch
      // below.
      nodeRoot.AllProcedures |= requestPath[0] == null;

      if (requestPath[0] == null)
        foreach (CacheNode child in nodeRoot.Children)
          child.AcceptRequest(this, path);
      else
        if (nodeRoot.DictionaryCatalogs.ContainsKey(requestPath[0]))
          nodeRoot.DictionaryCatalogs[requestPath[0]].AcceptRequest(this, path);
    }

    public override void VisitNodeSchema(CacheNodeSchema nodeSchema, string[] path)
    {
      if (nodeSchema == null) return;
      // The walk stops here whether or not requestPath[2] is set, so procedure nodes are never
      // visited.
      nodeSchema.AllProcedures |= requestPath[2] == null;
    }

    #region Не поддерживаемые узлы

    public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path) { }
    public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path) { }
    public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path) { }
    public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path) { }
    public override void VisitNodeTable(CacheNodeTable nodeTable, string[] path) { }
    public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path) { }
    public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path) { }
    public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path) { }
    public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path) { }
    #endregion
  }

}
