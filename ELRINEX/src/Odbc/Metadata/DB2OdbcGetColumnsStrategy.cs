/*
 * Builds the standard column table for a DB2 ODBC source. It reads the provider's DB2 column
 * schema collection, restricted by catalog, schema and table, and copies each usable row into a
 * row from the columns template. Data types are loaded once up front. They are handed, with each
 * source and target row, to an optional conversion strategy that fills the type columns. The
 * provider context must be open.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class DB2OdbcGetColumnsStrategy : IOdbcGetColumnsStrategy
	{
		#region Private fields
		private OdbcConnection connection;
		private OdbcElrinexProvider context;
		private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;
		#endregion

		#region Class properties
		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public OdbcElrinexProvider Context
		{
			get { return context; }
			set { context = value; }
		}

		public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
		{
			get { return convertDataTypesStrategy; }
			set { convertDataTypesStrategy = value; }
		}
		#endregion

		#region Methods
		public DataTableEx GetColumns(string catalog, string schema, string table)
		{
			// State is checked on Context, not on Connection, because both the type list and the
			// schema query go through the provider.
			if (context.State != ConnectionState.Open)
				throw new InvalidOperationException();

			DataTableEx dataTypes = context.GetDataTypes();
			DataTable data = context.GetSchema(OdbcColumnsNames.DB2_COLUMNS_COLLECTION,
				new string[] { catalog, schema, table });

			DataTableEx retVal = DataTablesTemplates.CreateColumns();
			foreach (DataRow column in data.Rows)
			{
				// Source rows without a table or column name are dropped.
				if (DBNull.Value.Equals(column[OdbcColumnsNames.DB2_COLUMN_TABLE_NAME]) 
					|| DBNull.Value.Equals(column[OdbcColumnsNames.DB2_COLUMN_NAME]))					
					continue;

				DataRowEx row = retVal.NewRow();

				// CATALOG_NAME
				row["CATALOG_NAME"] = context.Database;
				// SCHEMA_NAME
				if (!DBNull.Value.Equals(column[OdbcColumnsNames.DB2_COLUMN_SCHEMA]))
					row["SCHEMA_NAME"] = column[OdbcColumnsNames.DB2_COLUMN_SCHEMA];
				// TABLE_NAME
				row["TABLE_NAME"] = column[OdbcColumnsNames.PG_COLUMN_TABLE_NAME];
				// COLUMN_NAME
				row["COLUMN_NAME"] = column[OdbcColumnsNames.PG_COLUMN_NAME];
				// ORDINAL_POSITION
				if (!DBNull.Value.Equals(column[OdbcColumnsNames.PG_COLUMN_ORDINAL_POSITION]))
					row["ORDINAL_POSITION"] = Convert.ToUInt64(column[OdbcColumnsNames.DB2_COLUMN_ORDINAL_POSITION]);
				// IS_NULLABLE  
				if (!DBNull.Value.Equals(column[OdbcColumnsNames.PG_COLUMN_IS_NULLABLE]))
					row["IS_NULLABLE"] = (Object.Equals(column[OdbcColumnsNames.PG_COLUMN_IS_NULLABLE],
						OdbcColumnsNames.DB2_TRUE));
				// COLUMN_HAS_DEFAULT
				row["COLUMN_HAS_DEFAULT"] = false;
				// DESCRIPTION
				row["DESCRIPTION"] = column[OdbcColumnsNames.DB2_REMARK];

				// Without a conversion strategy the type columns stay unset.
				if(convertDataTypesStrategy != null)
					convertDataTypesStrategy.FillDataType(dataTypes, column, row);

				retVal.Rows.Add(row);
			}

			return retVal;
		}
		#endregion
	}
}
