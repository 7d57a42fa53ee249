/*
 * Builds a TABLES collection from an open ODBC connection's Tables schema and, when either view
 * flag is set, appends rows from its Views schema. Both sources go through PrepareTables, which
 * copies names and remarks and maps the driver's type strings to ElrinexTableTypes. Connection
 * must be set and opened before GetTables is called. A failure while reading a schema collection
 * returns whatever was gathered up to that point instead of throwing.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata {
  /// <summary>
  /// Reads tables and, optionally, views from an Access database over ODBC, mapping the ODBC
  /// table-type strings to ElrinexTableTypes.
  /// </summary>
  class AccessOdbcGetTablesStrategy : IOdbcGetTablesStrategy {

    /// <summary>
    /// Driver TABLE_TYPE values are compared with these strings by exact, case-sensitive equality.
    /// </summary>
    const string TYPE_TABLE = "TABLE";
    const string TYPE_VIEW = "VIEW";
    const string TYPE_SYSTEM_TABLE = "SYSTEM TABLE";
    const string TYPE_SYSTEM_VIEW = "SYSTEM_VIEW";

    /// <summary>
    /// Column names in the ODBC schema result; TABLE_NAME and TABLE_TYPE are also used as column
    /// names in the destination TABLES row.
    /// </summary>
    const string TABLE_CATALOG = "TABLE_CAT";
    const string TABLE_SCHEMA = "TABLE_SCHEM";
    const string TABLE_NAME = "TABLE_NAME";
    const string TABLE_TYPE = "TABLE_TYPE";
    const string TABLE_DESCRIPTION = "REMARKS";

    OdbcConnection connection;
    OdbcElrinexProvider context;

    #region IOdbcGetTablesStrategy Members

    public OdbcConnection Connection {
      get {
        return connection;
      }
      set {
        connection = value;
      }
    }

    public OdbcElrinexProvider Context {
      get {
        return context;
      }
      set {
        context = value;
      }
    }

    public bool ShowViews {
      get {
        return showViews;
      }
      set {
        showViews = value;
      }
    }

    public bool ShowSystemViews {
      get {
        return showSystemViews;
      }
      set {
        showSystemViews = value;
      }
    }

    public DataTableEx GetTables( string catalog, string schema ) {

      // The catalog and schema arguments are not used to filter the result.
      if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
        throw new InvalidOperationException();

      DataTableEx tables = DataTablesTemplates.CreateTables();
      DataTable buf;

      try {
        buf = Connection.GetSchema( OdbcMetaDataCollectionNames.Tables );
      } catch {
        // If the Tables collection cannot be read, the empty template is returned.
        return tables;
      }

      if (buf != null)
        PrepareTables( tables, buf );

      // Either flag triggers the Views read, and the two flags are not told apart afterwards.
      if (ShowViews || ShowSystemViews) {
        try {
          buf = Connection.GetSchema( OdbcMetaDataCollectionNames.Views );
        } catch {
          // A failed Views read still returns the tables already collected.
          return tables;
        }
 
        if (buf != null)
          PrepareViews( tables, buf );
      }

      return tables;

    }

    #endregion

    /// <summary>
    /// Views get the same mapping, so a view row whose TABLE_TYPE is missing or unlisted is stored
    /// as Table.
    /// </summary>
    private void PrepareViews( DataTableEx dtTables, DataTable buffer ) {
      PrepareTables( dtTables, buffer );
    }

    private void PrepareTables( DataTableEx dtTables, DataTable buffer ) {

      // Does nothing unless the destination is the TABLES template and the source has a TABLE_NAME
      // column.
      if (dtTables == null || !dtTables.TableName.Equals( "TABLES" ))
        return;

      if (buffer == null || !buffer.Columns.Contains( TABLE_NAME ))
        return;

      foreach (DataRow br in buffer.Rows) {
        // Rows with a null name are skipped; the name cell is cast to string.
        if (!DBNull.Value.Equals( br[ TABLE_NAME ] )) {
          DataRowEx rr = dtTables.NewRow();
          string tableName = (string)br[ TABLE_NAME ];
          rr[ TABLE_NAME ] = tableName;

          if (buffer.Columns.Contains( TABLE_TYPE ) && !DBNull.Value.Equals( br[ TABLE_TYPE ] )) {
            // Example: "SYSTEM TABLE" becomes SystemTable, and any unlisted string falls back to
            // Table.
            if (TYPE_TABLE.Equals( br[ TABLE_TYPE ] ))
              rr[ TABLE_TYPE ] = ElrinexTableTypes.Table;
            else if (TYPE_VIEW.Equals( br[ TABLE_TYPE ] ))
              rr[ TABLE_TYPE ] = ElrinexTableTypes.View;
            else if (TYPE_SYSTEM_TABLE.Equals( br[ TABLE_TYPE ] ))
              rr[ TABLE_TYPE ] = ElrinexTableTypes.SystemTable;
            else if (TYPE_SYSTEM_VIEW.Equals( br[ TABLE_TYPE ] ))
              rr[ TABLE_TYPE ] = ElrinexTableTypes.SystemView;
            else
              rr[ TABLE_TYPE ] = ElrinexTableTypes.Table;
          } else
            rr[ TABLE_TYPE ] = ElrinexTableTypes.Table;

          // REMARKS is copied to DESCRIPTION only when present and non-null; otherwise the row
          // default stays.
          if (buffer.Columns.Contains( TABLE_DESCRIPTION ) && !DBNull.Value.Equals( br[ TABLE_DESCRIPTION ] ))
            rr[ "DESCRIPTION" ] = br[ TABLE_DESCRIPTION ];

          dtTables.Rows.Add( rr );
        }
      }
    }

    /// <summary>
    /// Both flags start true, so a new instance returns views as well as tables.
    /// </summary>
    private bool showViews = true;
    private bool showSystemViews = true;

  }
}
