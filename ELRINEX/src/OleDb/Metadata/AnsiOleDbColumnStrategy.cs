/*
 * Reads column metadata through the OLE DB provider's Columns schema collection, restricted by
 * catalog, schema and table, and maps each row into the column template in ordinal order.
 * GetColumns sorts the fetched table's default view by ordinal position, and ParseColumns walks
 * that view to fill names, position, defaults and description. The optional data-type strategy
 * adds type details last. Catalog and schema are copied only when the provider reports that it
 * supports them.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
  internal class AnsiOleDbColumnStrategy : OleDbColumnStrategy
  {
    public AnsiOleDbColumnStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection): base(provider, connection)
    {
    }

    public AnsiOleDbColumnStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection,
      OleDbDataTypeStrategy dataTypeStrategy): base(provider, connection, dataTypeStrategy)
    {
    }

    public override DataTableEx GetColumns(string catalog, string schema, string table)
    {
      // A closed provider throws with its state in the message; any failure after this point
      // returns the template, which may be empty or partly filled.
      if (Provider.State != ConnectionState.Open)
        throw new System.InvalidOperationException("Connection state is " +
          Provider.State.ToString());

      DataTableEx result = DataTablesTemplates.CreateColumns();
      try
      {
        DataTable buffer = Provider.GetSchema(OleDbMetaDataCollectionNames.Columns,
          new string[] {catalog, schema, table});

        // Only the default view is sorted, not the table itself, so ParseColumns must iterate
        // DefaultView to get ordinal order.
        buffer.DefaultView.Sort = OleDbConst.ANSI_COLUMN_ORDINAL_POSITION;
        ParseColumns(buffer, result);
        return result;
      }
      catch (System.Exception e)
      {
        return result;
      }
    }

    protected virtual void ParseColumns(DataTable sourceTable, DataTableEx destTable)
    {
      if (sourceTable == null || destTable == null)
        return;
      // Placeholder names are numbered per call starting at 0: the first unnamed column gets
      // ANSI_UNDEFINED_COLUMN_NAME plus "0", and the next gets plus "1".
      int unknownCounter = 0;
      foreach (DataRowView sourceRow in sourceTable.DefaultView)
      {
        DataRowEx newRow = destTable.NewRow();
        if (Provider.ProviderSupportCatalogs
          && sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_CATALOG)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_TABLE_CATALOG]))
          newRow["CATALOG_NAME"] = (string) sourceRow[OleDbConst.ANSI_COLUMN_TABLE_CATALOG];
        if (Provider.ProviderSupportSchemes
          && sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_SCHEMA)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA]))
          newRow["SCHEMA_NAME"] = (string) sourceRow[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA];

        // A missing table name is replaced by a fixed placeholder, so every output row has a table
        // name.
        if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_NAME)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_TABLE_NAME]))
          newRow["TABLE_NAME"] = (string)sourceRow[OleDbConst.ANSI_COLUMN_TABLE_NAME];
        else
          newRow["TABLE_NAME"] = OleDbConst.ANSI_UNDEFINED_TABLE_NAME;
        if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_NAME)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_NAME]))
          newRow["COLUMN_NAME"] = (string) sourceRow[OleDbConst.ANSI_COLUMN_NAME];
        else 
        {
          newRow["COLUMN_NAME"] = OleDbConst.ANSI_UNDEFINED_COLUMN_NAME +
              unknownCounter.ToString();
          unknownCounter++;
        }
        if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_ORDINAL_POSITION)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION]))
          newRow["ORDINAL_POSITION"] = System.Convert.ToUInt64(
            sourceRow[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION]);
        if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT]))
          newRow["DEFAULT_VALUE"] = sourceRow[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT];
        // COLUMN_HAS_DEFAULT is copied from the source rather than inferred from DEFAULT_VALUE, so
        // it stays unset when the source lacks that column.
        if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_HAS_DEFAULT)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_HAS_DEFAULT]))
          newRow["COLUMN_HAS_DEFAULT"] = sourceRow[OleDbConst.ANSI_COLUMN_HAS_DEFAULT];
        if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_DESCRIPTION)
          && !DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_DESCRIPTION]))
          newRow["DESCRIPTION"] = sourceRow[OleDbConst.ANSI_COLUMN_DESCRIPTION];
        // The type strategy receives the underlying DataRow, not the view row.
        if (DataTypeStrategy != null)
          DataTypeStrategy.FillDataType(sourceRow.Row, newRow);
        destTable.Rows.Add(newRow);
      }
    }
  }
}
