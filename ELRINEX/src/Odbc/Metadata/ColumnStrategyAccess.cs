/*
 * Reads column metadata from the ODBC connection's Columns schema collection and copies it into
 * the column template table. GetColumns fetches the collection and PrepareColumns maps each row,
 * keeping only rows that have both a table and a column name. Ordinal position and default value
 * are copied when present, and the optional data-type strategy fills type details last.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for ColumnStrategyAccess.
	/// </summary>
	internal class ColumnStrategyAccess : ColumnStrategy
	{
		private const string COLLECTION_COLUMNS = "Columns";
		private const string COLUMN_TABLE_CATALOG = "TABLE_CAT";
		private const string COLUMN_TABLE_SCHEMA = "TABLE_SCHEM";
		private const string COLUMN_TABLE_NAME = "TABLE_NAME";
		private const string COLUMN_NAME = "COLUMN_NAME";
		private const string COLUMN_DATA_TYPE = "DATA_TYPE";
		private const string COLUMN_TYPE_NAME = "TYPE_NAME";
		private const string COLUMN_CHARACTER_MAXIMUM_LENGTH = "COLUMN_SIZE";
		private const string COLUMN_SIZE = "COLUMN_SIZE";
		private const string COLUMN_NUMERIC_PRECISION_RADIX = "NUM_PREC_RADIX";
		private const string COLUMN_IS_NULLABLE = "NULLABLE";
		private const string COLUMN_DESCRIPTION = "REMARKS";
		private const string COLUMN_CHARACTER_OCTET_LENGTH = "CHAR_OCTET_LENGTH";
		private const string COLUMN_ORDINAL_POSITION = "ORDINAL_POSITION";
		private const string COLUMN_DEF = "COLUMN_DEF";

		public ColumnStrategyAccess(OdbcConnection connection) : base(connection)
		{
		}

		public ColumnStrategyAccess(OdbcConnection connection,
			OdbcDataTypeStrategy dataTypesStrategy) : base(connection, dataTypesStrategy)
		{
		}
		public override DataTableEx GetColumns(string catalog, string schema,
			string table)
		{
			if ( Connection == null || Connection.State != System.Data.ConnectionState.Open )
				throw new InvalidOperationException();

			DataTableEx result = DataTablesTemplates.CreateColumns();
			DataTable buffer = null;
			try
			{
				// The catalog and schema arguments are not used: the restriction array passes null
				// for both, so only the table name filters, and same-named tables in different
				// schemas all contribute rows.
				buffer = Connection.GetSchema(COLLECTION_COLUMNS, new string[]{null, null, table});
			}
			catch(System.ArgumentException e)
			{
				// An ArgumentException from GetSchema yields the empty template; other exceptions
				// propagate to the caller.
				return result;
			}
			PrepareColumns(result, buffer);
			return result;
		}

		protected virtual void PrepareColumns(DataTableEx dtColumns, DataTable buffer)
		{
			if ( dtColumns == null)
				return;
			if ( buffer == null)
				return;
			// Both name columns are required in the source; without either one, nothing is added.
			if ( !buffer.Columns.Contains(COLUMN_TABLE_NAME)
				|| !buffer.Columns.Contains(COLUMN_NAME) )
				return;

			foreach (DataRow row in buffer.Rows)
			{
				bool valid = !DBNull.Value.Equals(row[COLUMN_TABLE_NAME])
					&& !DBNull.Value.Equals(row[COLUMN_NAME]);
				if ( valid )
				{
					DataRowEx newRow = dtColumns.NewRow();
					string tableName = (string) row[COLUMN_TABLE_NAME];
					string columnName = (string) row[COLUMN_NAME];
					newRow[COLUMN_TABLE_NAME] = tableName;
					newRow[COLUMN_NAME] = columnName;

					if ( buffer.Columns.Contains(COLUMN_ORDINAL_POSITION)
						&& !DBNull.Value.Equals(row[COLUMN_ORDINAL_POSITION]))
					{
						int tempOrdinalPosition = Convert.ToInt32(
							row[COLUMN_ORDINAL_POSITION]);
						// Negative ordinals are stored as 0: for example -1 becomes 0, while 3
						// becomes 3UL.
						if ( tempOrdinalPosition >= 0)
							newRow[COLUMN_ORDINAL_POSITION] =
								Convert.ToUInt64(tempOrdinalPosition);
						else
							newRow[COLUMN_ORDINAL_POSITION] = 0;
						
					}
					// The default is stored as text; a missing or DBNull COLUMN_DEF marks the
					// column as having no default.
					if ( buffer.Columns.Contains(COLUMN_DEF)
						&& !DBNull.Value.Equals(row[COLUMN_DEF]))
					{
						newRow["DEFAULT_VALUE"] = row[COLUMN_DEF].ToString();
						newRow["COLUMN_HAS_DEFAULT"] = true;
					}
					else
						newRow["COLUMN_HAS_DEFAULT"] = false;
					// Type columns are filled only when a data-type strategy is set, after the
					// name, position and default fields.
					if ( DataTypeStrategy != null)
						DataTypeStrategy.FillDataType(row, newRow);
					dtColumns.Rows.Add(newRow);
				}
			}
		}
	}
}
