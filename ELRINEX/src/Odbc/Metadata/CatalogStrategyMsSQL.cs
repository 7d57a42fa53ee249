/*
 * Lists SQL Server databases as catalogs by querying sys.databases on the ODBC connection and
 * copying each non-null name into the catalog template table. A missing or closed connection
 * yields the empty template. Any exception escaping the query clears the rows already added before
 * the table is returned.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
  /// <summary>
  /// Стратегия определяет список каталогов базы данных.
  /// </summary>
  internal class CatalogStrategyMsSQL : CatalogsStrategy
  {
    const string CatalogSQL = "select name from sys.databases";
    public CatalogStrategyMsSQL(OdbcConnection connection)
      : base(connection)
    {
    }
    /// <summary>
    /// Реализует определение списка каталогов.
    /// </summary>
    public override DataTableEx GetCatalogs()
    {
      DataTableEx result = DataTablesTemplates.CreateCatalogs();
      if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
        return result;

      try
      {
        using (OdbcCommand command = Connection.CreateCommand())
        {
          command.CommandText = CatalogSQL;
          command.CommandType = CommandType.Text;

          // The reader is loaded fully into a DataTable inside ParseCatalogs before the using
          // block disposes it.
          using (OdbcDataReader reader = command.ExecuteReader())
            ParseCatalogs(result, reader);
        }
        return result;
      }
      catch (Exception e)
      {
        result.Clear();
      }
      return result;
    }

    private void ParseCatalogs(DataTableEx result, OdbcDataReader reader)
    {
      if (result == null || reader == null)
        return;
      try
      {
        DataTable buffer = new DataTable();
        buffer.Load(reader);

        // A result with no name column leaves the table empty rather than failing; rows whose name
        // is DBNull are skipped.
        if (buffer.Columns.Contains("name"))
          foreach (DataRow row in buffer.Rows)
            if (!DBNull.Value.Equals(row["name"]))
            {
              DataRowEx newRow = result.NewRow();
              newRow["CATALOG_NAME"] = row["name"];
              result.Rows.Add(newRow);
            }
      }
      catch (Exception e)
      { }
    }
  }
}
