using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
  /// <summary>
  /// Provides an access to tables for an ANSI ODBC driver.
  /// </summary>
  internal class AnsiOdbcGetTablesStrategy : IOdbcGetTablesStrategy
  {
    private const string TableDescription = "REMARKS";

    private bool useSchema;
    /// <summary>
    /// Gets or sets a value indicates that need to use a schema specified in restrictions.
    /// </summary>
    public bool UseSchema {
      get { return useSchema; }
      set { useSchema = value; }
    }

    private bool useCatalog;
    /// <summary>
    /// Gets or sets a value indicates that need to use a catalog specified in restrictions.
    /// </summary>
    public bool UseCatalog {
      get { return useCatalog; }
      set { useCatalog = value; }
    }

    private OdbcConnection connection;
    /// <summary>
    /// Gets or satets a connection for information schema access.
    /// </summary>
    public OdbcConnection Connection {
      get { return connection; }
      set { connection = value; }
    }

    private OdbcElrinexProvider context;
    /// <summary>
    /// Gets or sets a provider context.
    /// </summary>
    public OdbcElrinexProvider Context {
      get { return context; }
      set { context = value; }
    }

    private bool showViews = true;
    /// <summary>
    /// Gets or sets a value indicates that views need to be showed
    /// </summary>
    public bool ShowViews {
      get { return showViews; }
      set { showViews = value; }
    }

    private bool showSystemViews = true;
    /// <summary>
    /// Gets or sets a value indicates that system views need to be showed
    /// </summary>
    public bool ShowSystemViews {
      get { return showSystemViews; }
      set { showSystemViews = value; }
    }

    /// <summary>
    /// Gets a list of tables for provider in asked catalog and schema.
    /// </summary>
    /// <param name="catalog">A catalog name.</param>
    /// <param name="schema">A schema name.</param>
    /// <returns>An no-null instance of datatable.</returns>
    /// <exception cref="InvalidOperationException">
    /// The connection was closed.
    /// </exception>
    public DataTableEx GetTables(string catalog, string schema)
    {
      // The provider's state is checked, not the Connection property, so the provider must be
      // open.
      if(context.State != ConnectionState.Open) {
        throw new InvalidOperationException();
      }

      DataTableEx outTable = DataTablesTemplates.CreateTables();
      DataTable dataTableTables = null;

      try {
        // If fetching tables fails, an empty result is returned and views are not tried.
        dataTableTables = context.GetSchema(OdbcColumnsNames.TABLES_COLLECTION, new string[] { catalog, schema });
      }
      catch(Exception ex) {
        Logger.WriteError(0, ex);
        return outTable;
      }

      FillTables(dataTableTables, outTable);

      if(!showViews && !showSystemViews) {
        return outTable;
      }

      try {
        // A failure while fetching views keeps the tables already added and returns them.
        dataTableTables = context.GetSchema(OdbcColumnsNames.VIEWS_COLLECTION, new string[] { catalog, schema });
      }
      catch(Exception ex) {
        Logger.WriteError(0, ex);
        return outTable;
      }

      FillTables(dataTableTables, outTable);

      return outTable;
    }

    private void FillTables(DataTable sourceTable, DataTableEx destTable)
    {
      if(destTable == null) {
        return;
      }
      
      if(!IsValidST(sourceTable)) {
        return;
      }

      foreach(DataRow sourceRow in sourceTable.Rows) {
        if(sourceRow != null
          && ((!showViews && Object.Equals(OdbcColumnsNames.TT_VIEW, sourceRow[OdbcColumnsNames.TABLE_TYPE]))
            || (!showSystemViews && Object.Equals(OdbcColumnsNames.TT_SYSTEMVIEW, sourceRow[OdbcColumnsNames.TABLE_TYPE])))) {
          continue;
        }
        if(IsValidSR(sourceRow)) {
          DataRowEx row = destTable.NewRow();
          destTable.Rows.Add(row);

          row["CATALOG_NAME"] = GetCatalogName(sourceRow);
          row["SCHEMA_NAME"] = GetSchemaName(sourceRow);
          row["TABLE_NAME"] = sourceRow[OdbcColumnsNames.TABLE_NAME];
          row["TABLE_TYPE"] = GetTableType(sourceRow);
          row["DESCRIPTION"] = sourceRow[TableDescription];
        }
      }
    }

    private object GetTableType(DataRow sourceRow)
    {
      // A missing or unrecognised type defaults to Table, though IsValidSR already drops rows with
      // a null type.
      if(DBNull.Value.Equals(sourceRow[OdbcColumnsNames.TABLE_TYPE])) {
        return ElrinexTableTypes.Table;
      }

      if(Object.Equals(OdbcColumnsNames.TT_TABLE, sourceRow[OdbcColumnsNames.TABLE_TYPE])) {
        return ElrinexTableTypes.Table;
      }
      if(Object.Equals(OdbcColumnsNames.TT_VIEW, sourceRow[OdbcColumnsNames.TABLE_TYPE])) {
        return ElrinexTableTypes.View;
      }
      if(Object.Equals(OdbcColumnsNames.TT_SYSTEMTABLE, sourceRow[OdbcColumnsNames.TABLE_TYPE])) {
        return ElrinexTableTypes.SystemTable;
      }
      if(Object.Equals(OdbcColumnsNames.TT_SYSTEMVIEW, sourceRow[OdbcColumnsNames.TABLE_TYPE])) {
        return ElrinexTableTypes.SystemView;
      }

      return ElrinexTableTypes.Table;
    }

    private object GetSchemaName(DataRow sourceRow)
    {
      // When schemas are turned off, the schema is left as DBNull even if the driver reports one.
      if(!useSchema) {
        return DBNull.Value;
      }

      if(DBNull.Value.Equals(sourceRow[OdbcColumnsNames.TABLE_SCHEMA])) {
        return DBNull.Value;
      }
      return sourceRow[OdbcColumnsNames.TABLE_SCHEMA];
    }

    private object GetCatalogName(DataRow sourceRow)
    {
      // When catalogs are turned off, the catalog is left as DBNull even if the driver reports
      // one.
      if(!useCatalog) {
        return DBNull.Value;
      }

      if(DBNull.Value.Equals(sourceRow[OdbcColumnsNames.TABLE_CATALOG])) {
        return DBNull.Value;
      }
      return sourceRow[OdbcColumnsNames.TABLE_CATALOG];
    }

    private bool IsValidSR(DataRow sourceRow)
    {
      return (sourceRow != null)
        && !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.TABLE_NAME])
        && !DBNull.Value.Equals(sourceRow[OdbcColumnsNames.TABLE_TYPE]);
    }

    private bool IsValidST(DataTable sourceTable)
    {
      // Every column copied must exist and be a string; otherwise the collection is skipped.
      return (sourceTable != null)
        && sourceTable.Columns.Contains(OdbcColumnsNames.TABLE_CATALOG)
          && sourceTable.Columns[OdbcColumnsNames.TABLE_CATALOG].DataType.Equals(typeof(string))
        && sourceTable.Columns.Contains(OdbcColumnsNames.TABLE_SCHEMA)
          && sourceTable.Columns[OdbcColumnsNames.TABLE_SCHEMA].DataType.Equals(typeof(string))
        && sourceTable.Columns.Contains(OdbcColumnsNames.TABLE_NAME)
          && sourceTable.Columns[OdbcColumnsNames.TABLE_NAME].DataType.Equals(typeof(string))
        && sourceTable.Columns.Contains(OdbcColumnsNames.TABLE_TYPE)
          && sourceTable.Columns[OdbcColumnsNames.TABLE_TYPE].DataType.Equals(typeof(string))
        && sourceTable.Columns.Contains(TableDescription)
          && sourceTable.Columns[TableDescription].DataType.Equals(typeof(string));
    }
  }
}
