using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;

using ELRINEX.Common;
using ELRINEX.OleDb.Metadata;
using ELRINEX.Common.Metadata;

namespace ELRINEX.OleDb
{
  /// <summary>
  /// OLE-DB implementation of the ELRINEX data reader.
  /// </summary>
  internal class OledbElrinexDataReader : ElrinexDataReader
  {
    #region members

    /// <summary>
    /// Parser of columns for reader schema table.
    /// </summary>
    private ParseColumnsStrategy columnParser;

    /// <summary>
    /// Wrapped OLE-DB data reader object.
    /// </summary>
    private OleDbDataReader wrappedReader;

    /// <summary>
    /// Provider of this data reader.
    /// </summary>
    private CommonOleDbElrinexProvider provider;

    /// <summary>
    /// Connection used by this data reader.
    /// </summary>
    private OleDbConnection connection;

    #endregion members

    #region properties

    /// <summary>
    /// Gets the wrapped data reader object.
    /// </summary>
    public OleDbDataReader WrappedReader {
      get { return wrappedReader; }
    }

    public CommonOleDbElrinexProvider Provider {
      get { return provider; }
    }

    public OleDbConnection Connection {
      get { return connection; }
    }

    #endregion properties

    #region construction

    /// <summary>
    /// Creates new instance of ELRINEX reader on wrapped reader.
    /// </summary>
    /// <param name="wrappedReader">Wrapped data reader object.</param>
    /// <exception cref="ArgumentNullException">Wrapped reader is a null reference.</exception>
    public OledbElrinexDataReader(CommonOleDbElrinexProvider provider, OleDbConnection connection, OleDbDataReader wrappedReader)
    {
      // The provider, connection and wrapped reader are all required, since disposal, schema
      // parsing and type strategies depend on each of them.
      if(provider == null) {
        throw new ArgumentNullException();
      }
      if(connection == null) {
        throw new ArgumentNullException("connection");
      }
      if(wrappedReader == null) {
        throw new ArgumentNullException();
      }

      this.wrappedReader = wrappedReader;
      this.provider = provider;
      this.connection = connection;
    }

    #endregion construction

    #region methods

    protected override DbDataReader InternalDbDataReader
    {
      get { return wrappedReader; }
    }

    /// <summary>
    /// Generates new schema table for reader.
    /// </summary>
    /// <returns>Schema table item.</returns>
    public override DataTableEx GetSchemaTable()
    {
      // The parser is rebuilt on every call, so a change of the provider's database type is picked
      // up the next time a schema table is requested.
      InitializeParser();
      DataTable schema = wrappedReader.GetSchemaTable();

      return ParseColumns(schema);
    }

    #region private metadata

    private DataTableEx ParseColumns(DataTable schema)
    {
      // When no parser was set, an empty columns template is returned instead of the raw provider
      // schema.
      if(columnParser != null) {
        return columnParser.ParseColumns(schema);
      }

      return DataTablesTemplates.CreateColumns();
    }

    #endregion private metadata

    public override void Dispose()
    {
      // Only the wrapped reader is disposed; the connection is left open for its owner to close.
      wrappedReader.Dispose();
    }

    #region public fill table data

    /// <summary>
    /// Popolates the entire data table.
    /// </summary>
    /// <exception cref="ArgumentNullException">Input table is a null reference.</exception>
    public override void FillTableData(DataTableEx table)
    {
      if(table == null) {
        throw new ArgumentNullException();
      }
      // An empty table takes its columns from the reader schema first, so the rows below have
      // columns to fill.
      if(table.Columns.Count == 0) {
        FillTableSchema(table);
      }

      while(wrappedReader.Read()) {
        DataRowEx row = table.NewRow();
        for(int i = 0; i < table.Columns.Count; i++) {
          // The table may have more columns than the reader has fields; those extra cells stay at
          // their defaults.
          if(wrappedReader.FieldCount > i) {
            object value = wrappedReader.GetValue(i);
            // A value is copied only when its runtime type matches the column's native type
            // exactly, so a DBNull value or a differently typed value leaves the cell unset
            // instead of failing.
            if(table.Columns[i].NativeType.Equals(value.GetType())) {
              row[i] = value;
            }
          }
        }
        table.Rows.Add(row);
      }
    }

    /// <summary>
    /// Popolates the entire data table.
    /// </summary>
    /// <exception cref="ArgumentNullException">Input table is a null reference.</exception>
    public override void FillTableData(DataTableEx table, int rows)
    {
      if(table == null) {
        throw new ArgumentNullException();
      }
      if(table.Columns.Count == 0) {
        FillTableSchema(table);
      }

      int rowsCount = 0;
      // The count is tested before Read, so no row is consumed beyond the limit; a limit of zero
      // or less reads nothing.
      while(rowsCount < rows && wrappedReader.Read()) {
        rowsCount++;
        DataRowEx row = table.NewRow();
        for(int i = 0; i < table.Columns.Count; i++) {
          if(wrappedReader.FieldCount > i) {
            object value = wrappedReader.GetValue(i);
            if(table.Columns[i].NativeType.Equals(value.GetType())) {
              row[i] = value;
            }
          }
        }
        table.Rows.Add(row);
      }
    }

    /// <summary>
    /// Popolates the entire data table.
    /// </summary>
    /// <exception cref="ArgumentNullException">Input table is a null reference.</exception>
    public override void FillTableDataReduced(DataTableEx table, int maxSize)
    {
      if(table == null) {
        throw new ArgumentNullException();
      }
      if(table.Columns.Count == 0) {
        FillTableSchema(table);
      }

      // The maxSize argument does not limit anything here, so every remaining row is read.
      while(wrappedReader.Read()) {
        DataRowEx row = table.NewRow();
        for(int i = 0; i < table.Columns.Count; i++) {
          if(wrappedReader.FieldCount > i) {
            object value = wrappedReader.GetValue(i);
            if(table.Columns[i].NativeType.Equals(value.GetType())) {
              row[i] = value;
            }
          }
        }
        table.Rows.Add(row);
      }
    }

    /// <summary>
    /// Popolates the entire data table.
    /// </summary>
    /// <exception cref="ArgumentNullException">Input table is a null reference.</exception>
    public override void FillTableDataReduced(DataTableEx table, int maxSize, int rows)
    {
      if(table == null) {
        throw new ArgumentNullException();
      }
      if(table.Columns.Count == 0) {
        FillTableSchema(table);
      }

      int rowsCount = 0;
      // Only the row limit applies here; maxSize does not change which values are copied.
      while(rowsCount < rows && wrappedReader.Read()) {
        rowsCount++;
        DataRowEx row = table.NewRow();
        for(int i = 0; i < table.Columns.Count; i++) {
          if(wrappedReader.FieldCount > i) {
            object value = wrappedReader.GetValue(i);
            if(table.Columns[i].NativeType.Equals(value.GetType())) {
              row[i] = value;
            }
          }
        }
        table.Rows.Add(row);
      }
    }

    #endregion public fill table data

    #endregion methods

    #region private method

    /// <summary>
    /// Access sources get their own type strategy; every other database type shares the generic OLE
    /// DB one.
    /// </summary>
    public void InitializeParser()
    {
      DataTypesStrategy dataTypeParser = InstanceDataTypeStrategy();
      columnParser = InstanceColumnParser(dataTypeParser);
    }

    private DataTypesStrategy InstanceDataTypeStrategy()
    {
      DatabaseType databaseType = provider.DatabaseType;
      if(databaseType == DatabaseType.MS_ACCESS) {
        return new AccessOleDbDataReaderTypeStrategy(provider, connection);
      }
      else {
        return new OleDbDataReaderTypeStrategy(provider, connection);
      }
    }

    private ParseColumnsStrategy InstanceColumnParser(DataTypesStrategy dataTypeParser)
    {
      return new ParseDataReaderColumnsStrategy(dataTypeParser);
    }

    #endregion private method
  }
}
