/*
 * Finds the primary-key columns of a table by reading the ODBC Indexes schema collection and
 * keeping rows whose index name contains "PrimaryKey". Each kept row becomes one entry of the
 * primary-keys template, so a composite key yields one entry per column, all sharing the same
 * KEY_NAME.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Стратегия получения сведений о первичных ключах для Access
	/// </summary>
	internal class PrimaryKeyStrategyAccess : PrimaryKeyStrategy
	{
		private const string COLLECTION_INDEXES = "Indexes";
		private const string PK_TABLE_NAME = "TABLE_NAME";
		private const string PK_INDEX_NAME = "INDEX_NAME";
		private const string PK_COLUMN_NAME = "COLUMN_NAME";
		private const string PK_FLAG = "PrimaryKey";
		/// <summary>
		/// Конструктор экземпляра
		/// </summary>
		/// <param name="connection">Коннект к провайдеру данных</param>
		public PrimaryKeyStrategyAccess(OdbcConnection connection) : base(connection)
		{ }

		public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
		{
			if ((Connection == null) || (Connection.State != System.Data.ConnectionState.Open))
				throw new System.InvalidOperationException();

			DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();
			DataTable buffer;
			try
			{
				// Only the table name restricts the query; the catalog and schema arguments are
				// not used.
				buffer = Connection.GetSchema(COLLECTION_INDEXES, new string[] { null, null, table });
			}
			catch (ArgumentException)
			{
				// A failed schema read returns the empty template instead of throwing.
				return result;
			}
			catch (Exception)
			{
				return result;
			}
			if (buffer != null)
			{
				PreparePrimaryKeys(result, buffer);
			}
			return result;
		}

		private void PreparePrimaryKeys(DataTableEx dtPrimaryKeys, DataTable buffer)
		{
			if (dtPrimaryKeys == null) return;
			if (buffer == null) return;
			// All three columns are required; otherwise the result stays empty.
			if ((buffer.Columns.Contains(PK_TABLE_NAME)) && 
				(buffer.Columns.Contains(PK_COLUMN_NAME)) && 
				(buffer.Columns.Contains(PK_INDEX_NAME)))
			{
				bool isRowExists;
				foreach (DataRow row in buffer.Rows)
				{
					isRowExists = (!DBNull.Value.Equals(row[PK_TABLE_NAME])) &&
						(!DBNull.Value.Equals(row[PK_COLUMN_NAME])) &&
						(!DBNull.Value.Equals(row[PK_INDEX_NAME]));
					if (!isRowExists) continue;
					string index = (string)row[PK_INDEX_NAME];
					// The check is a case-sensitive substring match, so an index named
					// "PrimaryKey" or "Orders_PrimaryKey" qualifies while "primarykey" does not.
					if (index.Contains(PK_FLAG))
					{
						DataRowEx primaryKey = dtPrimaryKeys.NewRow();
						string tablename = (string) row[PK_TABLE_NAME];
						string colname = (string) row[PK_COLUMN_NAME];
						primaryKey["PK_TABLE_NAME"] = tablename;
						primaryKey["PK_COLUMN_NAME"] = colname;
						primaryKey["ENABLED"] = true;
						primaryKey["KEY_NAME"] = index;
						dtPrimaryKeys.Rows.Add(primaryKey);
					}
					else continue;
				}
			}
		}
	}
}
