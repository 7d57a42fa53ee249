/*
 * Derives SQL Server primary keys from the ODBC Indexes schema collection, treating an index as a
 * primary key when its name contains one of a few marker substrings. GetPrimaryKeys fetches the
 * indexes and ParsePrimaryKey copies each row that passes IsPrimaryKey and has non-null table and
 * column names. A closed connection throws, while any later failure returns the template with
 * whatever rows were already added.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for PrimaryKeyStrategyMsSQL.
	/// </summary>
	internal class PrimaryKeyStrategyMsSQL : PrimaryKeyStrategy
	{
		/// <summary>
		/// The placeholder "Undefined", with a capital U, turns off a catalog or schema
		/// restriction; the comparison is case-sensitive.
		/// </summary>
		private const string Undefined = "Undefined";
		private const string PK_CatalogName = "TABLE_CAT";
		private const string PK_SchemaName = "TABLE_SCHEM";
		private const string PK_TableName = "TABLE_NAME";
		private const string PK_IndexName = "INDEX_NAME";
		private const string PK_ColumnName = "COLUMN_NAME";
		/// <summary>
		/// This is a case-sensitive substring test: "PK_Orders" matches "PK" and "orders_pk"
		/// matches "_pk", but "pk_orders" matches none of them.
		/// </summary>
		private string[] pkFlags = {"PK", "_pk", "PrimaryKey"};
		public PrimaryKeyStrategyMsSQL(OdbcConnection connection) : base(connection)
		{
		}
		public override DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
		{
			if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
				throw new InvalidOperationException();

			DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();
			string restCatalog = Undefined.Equals(catalog) ? null : catalog;
			string restSchema = Undefined.Equals(schema) ? null : schema;

			try
			{
				DataTable buffer = Connection.GetSchema(OdbcMetaDataCollectionNames.Indexes,
					new string[] { restCatalog, restSchema, table });
				ParsePrimaryKey(result, buffer);
				return result;
			}
			catch (Exception e)
			{
				return result;
			}
		}

		private void ParsePrimaryKey(DataTableEx destTable, DataTable sourceTable)
		{
			if (destTable == null || sourceTable == null)
				return;

			// The table, column and index name columns must all be present, or nothing is added.
			bool valid = 
				sourceTable.Columns.Contains(PK_TableName)
				&& sourceTable.Columns.Contains(PK_ColumnName)
				&& sourceTable.Columns.Contains(PK_IndexName);
			if (!valid)
				return;

			foreach (DataRow row in sourceTable.Rows)
			{
				bool poolContainsPrimaryKeyFlag = 
					IsPrimaryKey(row) 
					&& !DBNull.Value.Equals(row[PK_TableName])
					&& !DBNull.Value.Equals(row[PK_ColumnName]);
				if(poolContainsPrimaryKeyFlag)
				{
					DataRowEx newRow = destTable.NewRow();
					if (sourceTable.Columns.Contains(PK_CatalogName)
						&& !DBNull.Value.Equals(row[PK_CatalogName]))
						newRow["PK_TABLE_CATALOG"] = row[PK_CatalogName];
					if (sourceTable.Columns.Contains(PK_SchemaName)
						&& !DBNull.Value.Equals(row[PK_SchemaName]))
						newRow["PK_TABLE_SCHEMA"] = row[PK_SchemaName];
					newRow["PK_TABLE_NAME"] = row[PK_TableName];
					newRow["PK_COLUMN_NAME"] = row[PK_ColumnName];
					newRow["KEY_NAME"] = row[PK_IndexName];
					// ENABLED is always set true; no source column is read for it.
					newRow["ENABLED"] = true;
					destTable.Rows.Add(newRow);
				}
			}
		}

		private bool IsPrimaryKey(DataRow row)
		{
			// An index with a DBNull name is never a key; any other name is cast to string before
			// matching.
			if(!DBNull.Value.Equals(row[PK_IndexName]))
			{
				string indexName = (string)row[PK_IndexName];
				foreach(string flag in pkFlags)
				{
					bool b = indexName.Contains(flag);
					if (b)
						return b;
				}
			}
			return false;
		}
	}
}
