/*
 * Lists the schemas of an Informix database by running a query on the systables catalog that picks
 * the distinct owners of rows whose tabid is above 99, and returns them in the schemes template
 * table. GetSchemes checks that the provider context is open, then runs the query on Connection
 * while holding a lock on it and loads the reader into a plain DataTable. ParseSchemes then writes
 * one row per owner, paired with the delimited database name. Both Context and Connection must be
 * set before the call. A failure while querying is logged, and the empty template is returned.
 */
using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
  /// <summary>
  /// Provides an access to Informix schemas for provider.
  /// </summary>
  internal class InformixOdbcGetSchemasStrategy : IOdbcGetSchemasStrategy
  {
    private const string GetSchemaQuery = "SELECT DISTINCT owner FROM systables WHERE tabid > 99";
    private const string SchemaNameColumn = "owner";

    private OdbcConnection connection;
    private OdbcElrinexProvider context;

    /// <summary>
    /// Gets or sets a connection for information schema.
    /// </summary>
    public OdbcConnection Connection {
      get { return connection; }
      set { connection = value; }
    }

    /// <summary>
    /// Gets or sets a provider context.
    /// </summary>
    public OdbcElrinexProvider Context {
      get { return context; }
      set { context = value; }
    }

    /// <summary>
    /// Gets a list of schemas.
    /// </summary>
    /// <returns>Non-null datatable.</returns>
    public DataTableEx GetSchemes()
    {
      if(context.State != ConnectionState.Open) {
        throw new InvalidOperationException();
      }

      DataTableEx outTable = DataTablesTemplates.CreateSchemes();
      DataTable sourceDataTable = new DataTable();

      string catalogName = String.Empty;

      // Locking on the connection object makes this query wait for any other code that locks the
      // same connection, so commands do not overlap on it.
      lock(Connection) {
        try {
          // The catalog name is read inside the try, so a failure here also ends in the logged,
          // empty result.
          catalogName = context.Delimiters(Connection.Database);
          using(OdbcCommand command = Connection.CreateCommand()) {
            command.CommandType = CommandType.Text;
            command.CommandText = GetSchemaQuery;
            using(OdbcDataReader dataReader = command.ExecuteReader()) {
              sourceDataTable.Load(dataReader);
            }
          }
        }
        catch(Exception ex) {
          Logger.WriteError(0, ex);
          // The empty template is returned here, so no partially loaded rows reach the caller.
          return outTable;
        }
      }

      ParseSchemes(catalogName, sourceDataTable, outTable);

      return outTable;
    }

    private void ParseSchemes(
      string catalogName,
      DataTable sourceTable,
      DataTableEx destTable
      )
    {
      if(sourceTable == null) {
        return;
      }

      if(destTable == null) {
        return;
      }

      // A source table without an "owner" column of type string gives an empty result, not an
      // exception.
      if(!IsValidST(sourceTable)) {
        return;
      }

      foreach(DataRow sourceRow in sourceTable.Rows) {
        if(IsValidSR(sourceRow)) {
          DataRowEx row = destTable.NewRow();
          destTable.Rows.Add(row);

          row["CATALOG_NAME"] = catalogName;
          // The cast is valid because IsValidST required a string column and IsValidSR excluded
          // DBNull. Trim strips padding, so "dba   " becomes "dba" before it is delimited.
          row["SCHEMA_NAME"] = context.Delimiters(((string)sourceRow[SchemaNameColumn]).Trim());
        }
      }
    }

    private bool IsValidSR(DataRow sourceRow)
    {
      return (sourceRow != null)
        && !DBNull.Value.Equals(sourceRow[SchemaNameColumn]);
    }

    private bool IsValidST(DataTable sourceTable)
    {
      return (sourceTable != null)
        && sourceTable.Columns.Contains(SchemaNameColumn)
        && sourceTable.Columns[SchemaNameColumn].DataType.Equals(typeof(string));
    }
  }
}
