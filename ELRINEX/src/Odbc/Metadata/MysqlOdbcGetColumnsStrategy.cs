/*
 * Produces column metadata for one table through the provider's Columns and Indexes schema
 * collections. GetColumns resolves the schema first, using it as passed or, when it is the
 * undefined sentinel or null, searching the provider's tables list for the table name. It then
 * reads the data types, indexes and columns and passes them to ParseColumns. ParseColumns copies
 * the names and optional fields, leaves the type columns to the configured conversion strategy,
 * and marks primary-key columns non-nullable from the Indexes rows. Errors while reading are
 * logged, and any rows already built are returned.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;

namespace ELRINEX.Odbc.Metadata
{
	internal class MysqlOdbcGetColumnsStrategy : IOdbcGetColumnsStrategy
	{
		#region Fields
		/// <summary>
		/// Sentinel meaning the schema is unknown and must be found from the tables list.
		/// </summary>
		private const string Undefined = "undefined";
		private const string TablesCollection = "Columns";
		private const string INDEXES_COLLECTION = "Indexes";
		private const string INDEX_TABLE_NAME = "TABLE_NAME";
		private const string INDEX_COLUMN_NAME = "COLUMN_NAME";
		private const string INDEX_NAME = "INDEX_NAME";
		/// <summary>
		/// Index name the Indexes collection must report for a column to count as part of the
		/// primary key.
		/// </summary>
		private const string INDEX_PRIMARY_KEY_NAME = "PRIMARY";
		private const string True = "YES";
		private const string False = "NO";

		private const string CTableName="TABLE_NAME";
		private const string CColumnName="COLUMN_NAME";
		private const string COrdinalPosition="ORDINAL_POSITION";
		private const string CColumnDefault="COLUMN_DEF";
		private const string CIsNullable="IS_NULLABLE";
		private const string CTypeName="TYPE_NAME";
		private const string CColumnSize="COLUMN_SIZE";
		private const string CCharOctetLength = "CHAR_OCTET_LENGTH";
		private const string CDecimalDigits = "DECIMAL_DIGITS";
		private const string CNumPrecRadix = "NUM_PREC_RADIX";					
		private const string CRemarks = "REMARKS";
		#endregion

		#region Internals
		private OdbcConnection connection;
		private OdbcElrinexProvider context;				
		private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;		
		
		public OdbcConnection Connection
		{
			get {return connection;}
			set {connection = value;}
		}
		
		public OdbcElrinexProvider Context
		{
			get {return context;}
			set {context = value;}
		}			
		
		public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
		{
			get {return convertDataTypesStrategy;}
			set {convertDataTypesStrategy = value;}
		}	
		#endregion

		#region IOdbcGetColumnsStrategy Members
		/// <summary>
		/// Returns null only when there is no open provider; otherwise it returns a table, which is
		/// empty when no schema could be resolved.
		/// </summary>
		public DataTableEx GetColumns(string catalog, string schema, string table)
		{
			if (context == null || context.State != ConnectionState.Open)
				return null;

			bool schemaUndefined = Undefined.Equals(catalog);
			string realSchema = (Undefined.Equals(schema))?(null):(schema);
			// A null schema argument triggers the same detection as the sentinel.
			if (realSchema == null)
				realSchema = DetectSchema(catalog, schema, table);

			DataTableEx results = DataTablesTemplates.CreateColumns();

			if (realSchema != null)
			{
				try
				{
					DataTableEx dataTypes = Context.GetDataTypes();
					// The Indexes query and the Columns query both use the resolved schema.
					DataTable dtIndexes = context.GetSchema(INDEXES_COLLECTION, new string[] {catalog, realSchema, table});
					DataTable dbColumns = context.GetSchema(TablesCollection, new string[] {catalog, realSchema, table});					
					ParseColumns(results, dbColumns, realSchema, dtIndexes, dataTypes);
				}
				catch(Exception ex)
				{
					// Rows added before the failure stay in results, so callers may get a partial
					// list.
					Logger.WriteError(0, ex);
				}
			}

			return results;
		}

		/// <summary>
		/// Returns the SCHEMA_NAME of the first tables row whose TABLE_NAME exactly equals the
		/// table, or null when none matches; catalog and schema play no part in the match.
		/// </summary>
		private string DetectSchema(string catalog, string schema, string table)
		{
			DataTableEx tables = context.GetTables();
			string databaseName = null;

			foreach (DataRowEx tablesRow in tables.Rows)
			{
				bool isTable =	(		! DBNull.Value.Equals(tablesRow["TABLE_NAME"])
									&&	Object.Equals(table, tablesRow["TABLE_NAME"])
									&&	! DBNull.Value.Equals(tablesRow["SCHEMA_NAME"])
								);

				if (isTable)
				{
					databaseName = (string)tablesRow["SCHEMA_NAME"];
					break;
				}
			}
			return databaseName;
		}

		private void ParseColumns(DataTableEx elrinexColumns, DataTable dbColumns, string schemaName, DataTable dtIndexes, DataTableEx dataTypes)
		{			
			if (elrinexColumns == null || dbColumns == null)
				return;

			if (! dbColumns.Columns.Contains("TABLE_NAME") || ! dbColumns.Columns.Contains("COLUMN_NAME"))
				return;

			foreach (DataRow sourceRow in dbColumns.Rows)
			{
				bool rightRow =		! DBNull.Value.Equals(sourceRow["TABLE_NAME"])
								&&	! DBNull.Value.Equals(sourceRow["COLUMN_NAME"]);

				if (!rightRow)
					continue;

				DataRowEx drElrinex = elrinexColumns.NewRow();

				//required parameters						
				drElrinex["COLUMN_NAME"] = sourceRow["COLUMN_NAME"];
				drElrinex["TABLE_NAME"] = sourceRow["TABLE_NAME"];	
				// Every row gets the resolved schema name rather than a value from the driver row.
				drElrinex["SCHEMA_NAME"] = schemaName;
				
				//nullable parameters				
				if (dbColumns.Columns.Contains(COrdinalPosition) && !DBNull.Value.Equals(sourceRow[COrdinalPosition]))
					drElrinex[COrdinalPosition] = sourceRow[COrdinalPosition];

				if (dbColumns.Columns.Contains(CColumnDefault) && !DBNull.Value.Equals(sourceRow[CColumnDefault]))
					drElrinex["DEFAULT_VALUE"] = sourceRow[CColumnDefault];

				if (dbColumns.Columns.Contains(CRemarks) && !DBNull.Value.Equals(sourceRow[CRemarks]))
					drElrinex["DESCRIPTION"] = (string)sourceRow[CRemarks];

				// Without a conversion strategy, the type columns stay unset.
				if (convertDataTypesStrategy != null)
				{
					convertDataTypesStrategy.FillDataType(dataTypes, sourceRow, drElrinex);
				}
					
				// The primary-key check runs after FillDataType, so its false IS_NULLABLE
				// overrides whatever the strategy wrote.
				bool isPK = IsPrimaryKey(dtIndexes, sourceRow);					
				if (isPK)
					drElrinex[CIsNullable] = false;

				elrinexColumns.Rows.Add(drElrinex);
			}
		}

		/// <summary>
		/// Scans the Indexes rows and stops at the first whose table and column names match the
		/// column and whose INDEX_NAME is PRIMARY. A column row without a name yields null here,
		/// which no non-null index cell equals, so such a column is never a key.
		/// </summary>
		private bool IsPrimaryKey(DataTable dtIndexes, DataRow dbColumn)
		{
			if (dtIndexes == null || dbColumn == null)
				return false;

			string db_table_name = (dbColumn.Table.Columns.Contains("TABLE_NAME") && ! DBNull.Value.Equals(dbColumn["TABLE_NAME"])) ?(string)dbColumn["TABLE_NAME"]:null;
			string db_column_name = (dbColumn.Table.Columns.Contains("COLUMN_NAME") && ! DBNull.Value.Equals(dbColumn["COLUMN_NAME"])) ?(string)dbColumn["COLUMN_NAME"]:null;

			bool rslt = false;
			foreach (DataRow dbIndex in dtIndexes.Rows)
			{
				rslt =		dbIndex.Table.Columns.Contains("TABLE_NAME") && ! DBNull.Value.Equals(dbIndex["TABLE_NAME"])
						&&	Object.Equals(dbIndex["TABLE_NAME"], db_table_name)
						&&	dbIndex.Table.Columns.Contains("COLUMN_NAME") && ! DBNull.Value.Equals(dbIndex["COLUMN_NAME"]) 
						&&	Object.Equals(dbIndex["COLUMN_NAME"], db_column_name)	
						&&	dbIndex.Table.Columns.Contains(INDEX_NAME) && ! DBNull.Value.Equals(dbIndex[INDEX_NAME]) 
						&& Object.Equals(dbIndex[INDEX_NAME], INDEX_PRIMARY_KEY_NAME);				
				
				if (rslt)
					break;
			}

			return rslt;
		}

		/// <summary>
		/// Null or empty text counts as true, YES counts as true, and any other text, such as NO,
		/// counts as false.
		/// </summary>
		private bool ParseBool(string value)
		{
			return string.IsNullOrEmpty(value) || True.Equals(value);
		}
		#endregion
	}
}
