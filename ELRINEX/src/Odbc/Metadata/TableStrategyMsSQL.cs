/*
 * Lists SQL Server tables, and optionally views, from the ODBC Tables and Views schema
 * collections, mapping each row into the table template with a classified table type. GetTables
 * always loads tables, adds views when either view flag is set, and on any exception returns a
 * fresh empty template, discarding rows already loaded. ParseTable sets each row's type from
 * TABLE_TYPE and from whether its schema is INFORMATION_SCHEMA or sys, then keeps rows according
 * to ShowViews and ShowSystemViews.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
  // Concrete Strategy pattern.
  // Определяет список таблиц для провайдера MS SQL Server
  internal class TableStrategyMsSQL : OdbcTableStrategy
  {
    private const string Undefined = "undefined";
    private const string CatalogName = "TABLE_CAT";
    private const string SchemaName = "TABLE_SCHEM";
    private const string TableName = "TABLE_NAME";
    private const string TableType = "TABLE_TYPE";
    private const string Remarks = "REMARKS";
    private const string TypeTable = "TABLE";
    private const string TypeView = "VIEW";

    /// <summary>
    /// Views in these schemas are classed as system views. The match is exact and case-sensitive,
    /// so a view in schema "SYS" counts as a user view.
    /// </summary>
    private string[] SystemViewSchemes = { "INFORMATION_SCHEMA", "sys" };

    public TableStrategyMsSQL(OdbcElrinexProvider provider, OdbcConnection connection) : base(provider, connection)
    {
    }

    /// <summary>
    /// Реализация определения списка таблиц источника данных
    /// </summary>
    public override DataTableEx GetTables(string catalog, string schema)
    {
      DataTableEx result = DataTablesTemplates.CreateTables();
      // An absent or closed connection gives an empty table, and so does a query failure below.
      if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
        return result;

      // A lowercase "undefined" catalog or schema means no restriction and is passed on as null.
      string restCatalog = Undefined.Equals(catalog) ? null : catalog;
      string restSchema = Undefined.Equals(schema) ? null : schema;
      try
      {
        LoadTables(result, restCatalog, restSchema);
        // Either flag triggers the Views query; ParseTable then keeps only the kinds whose own
        // flag is set.
        if (ShowViews || ShowSystemViews)
          LoadViews(result, restCatalog, restSchema);
        return result;
      }
      catch (Exception e)
      {
        return DataTablesTemplates.CreateTables();
      }
    }

    private void LoadViews(DataTableEx destTable, string catalog, string schema)
    {
      // Views are restricted by catalog and schema only, not by name.
      DataTable buffer = this.Connection.GetSchema(OdbcMetaDataCollectionNames.Views, new string[] {catalog, schema});
      ParseTable(destTable, buffer);
    }

    private void LoadTables(DataTableEx destTable, string catalog, string schema)
    {
      DataTable buffer = this.Connection.GetSchema(OdbcMetaDataCollectionNames.Tables, new string[] {catalog, schema});
      ParseTable(destTable, buffer);
    }
    private void ParseTable(DataTableEx destTable, DataTable sourceTable)
    {
      // A source with no TABLE_NAME column adds nothing.
      if (!sourceTable.Columns.Contains(TableName))
        return;

      foreach (DataRow row in sourceTable.Rows)
      {
        // Rows with a null name are still classified but never added.
        bool valid = !DBNull.Value.Equals(row[TableName]);

        // determine table schema system/user-defined
        string tableSchema = null;
        if (sourceTable.Columns.Contains(SchemaName) &&
          !DBNull.Value.Equals(row[SchemaName]))
        {
          tableSchema = (string) row[SchemaName];
        }
        bool poolContainsTableSchema = false;
        // The loop stops at the first match; a null schema never matches.
        for (int i = 0; i < SystemViewSchemes.Length && !poolContainsTableSchema; i++)
          poolContainsTableSchema = string.Equals(tableSchema, SystemViewSchemes[i]);

        // Rows without a TABLE_TYPE value default to Table and so are always kept.
        ElrinexTableTypes tableType = ElrinexTableTypes.Table;
        if (sourceTable.Columns.Contains(TableType) &&
          !DBNull.Value.Equals(row[TableType]))
        {
          string buffer = row[TableType].ToString();
          // Any type string other than exactly "TABLE" is treated as a view: a "VIEW" row in
          // schema sys becomes SystemView, and one in dbo becomes View.
          if (TypeTable.Equals(buffer))
            tableType = ElrinexTableTypes.Table;
          else
          {
            if (poolContainsTableSchema)
              tableType = ElrinexTableTypes.SystemView;
            else
              tableType = ElrinexTableTypes.View;
          }
        }
        // Table rows always pass, while View and SystemView rows pass only with their own flag.
        // For example, ShowSystemViews alone keeps views in sys but drops those in dbo.
        bool type = (tableType == ElrinexTableTypes.Table)
                ||
                (tableType == ElrinexTableTypes.Alias)
                ||
                (tableType == ElrinexTableTypes.Query)
                ||
                (tableType == ElrinexTableTypes.Synonym)
                ||
                (tableType == ElrinexTableTypes.SystemTable)
                 ||
                (tableType == ElrinexTableTypes.SystemView && ShowSystemViews)
                ||
                (tableType == ElrinexTableTypes.View && ShowViews);
        if (valid && type)
        {
          DataRowEx newRow = destTable.NewRow();
          newRow[TableName] = row[TableName];
          // The type is stored as the enum value, not as the source string.
          newRow[TableType] = tableType;
          if (sourceTable.Columns.Contains(CatalogName) &&
            !DBNull.Value.Equals(row[CatalogName]))
            newRow["CATALOG_NAME"] = row[CatalogName];
          if (sourceTable.Columns.Contains(SchemaName) &&
            !DBNull.Value.Equals(row[SchemaName]))
            newRow["SCHEMA_NAME"] = row[SchemaName];
          if (sourceTable.Columns.Contains(Remarks) &&
            !DBNull.Value.Equals(row[Remarks]))
            newRow["DESCRIPTION"] = row[Remarks];
          destTable.Rows.Add(newRow);
        }
      }
    }
  }
}
