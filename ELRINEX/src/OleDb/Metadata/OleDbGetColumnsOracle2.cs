using System;
using System.Data;
using System.Data.OleDb;
using ELRINEX.DBMS;
using ELRINEX.Common;

namespace ELRINEX.OleDb.Metadata {
	/// <summary>
	/// Reads Oracle column metadata through the OLE DB Columns schema collection and maps it into
	/// the common columns table.
	/// </summary>
	internal class OleDbGetColumnsOracle2 : OleDbGetMetadataStrategy {

		/// <summary><c>DataTypeStrategy</c> is a placeholder for parsing data types.</summary>
		private OleDbDataTypeStrategy dataTypeStrategy;

		/// <summary>Initialize a new instance of <c>OleDbGetColumnsOracle2</c>.</summary>
		public OleDbGetColumnsOracle2 () { }

		/// <param name="provider"><see cref="CommonOleDbElrinexProvider"/></param>
		/// <summary>Initialize a new instance of <c>OleDbGetColumnsOracle2</c>.</summary>
		public OleDbGetColumnsOracle2 (CommonOleDbElrinexProvider provider) {
			OleDbProvider = provider;
		}

		/// <param name="provider"><see cref="CommonOleDbElrinexProvider"/></param>
		/// <param name="dataTypeStrategy"><see cref="OleDbDataTypeStrategy"/></param>
		/// <summary>Initialize a new instance of <c>OleDbGetColumnsOracle2</c>.</summary>
		public OleDbGetColumnsOracle2 (CommonOleDbElrinexProvider provider, OleDbDataTypeStrategy dataTypeStrategy) {
			OleDbProvider = provider;
			this.dataTypeStrategy = dataTypeStrategy;
		}

		/// <value><c>DataTypeStrategy</c> is a placeholder for parsing data types.</value>
		public OleDbDataTypeStrategy DataTypeStrategy {
			get { return dataTypeStrategy; }
			set { dataTypeStrategy = value; }
		}

		/// <inheritdoc />
		public override DataTableEx GetMetadata (string[] restrictions) {
			// some checks before proceed
			if (OleDbProvider == null) throw new InvalidOperationException();
			// Unlike the parsing step, a missing or closed provider throws rather than returning
			// an empty table.
			if (OleDbProvider.State != ConnectionState.Open) throw new InvalidOperationException();

			// initialize result table
			DataTableEx result = DataTablesTemplates.CreateColumns();

			try {
				// populating schema table using ADO.Net built-in functions
				DataTable dataTable = OleDbProvider.GetSchema(OleDbMetaDataCollectionNames.Columns, restrictions);

				// sorting data table and putting in the destination structure
				dataTable.DefaultView.Sort = OleDbConst.ANSI_COLUMN_ORDINAL_POSITION;
				ParseColumns(dataTable, result);

				return result;
			} catch (Exception ex) {
				// A failure anywhere, the sort included, is logged and an empty or partly filled
				// table is returned.
				Logger.WriteError(WriteMsg.DBMSDoesntSupportMetadataOperation, ex);

				return result;
			}
		}
		
		/// <summary>
		/// Populates a destination DataTableEx structure with information retrieved from
		/// a source structure.
		/// </summary>
		protected virtual void ParseColumns(DataTable sourceTable, DataTableEx destTable) {
			if (sourceTable == null || destTable == null)
				return;

			// counter for think of columns without name
			int clnUndefined = 0;

			// populate destination data table qith information from source data table
			foreach (DataRowView sourceRow in sourceTable.DefaultView) {
				DataRowEx destRow = destTable.NewRow();

				// Catalog is copied only when the provider supports catalogs and the value is
				// present; schema follows the same rule.
				if (OleDbProvider.ProviderSupportCatalogs && sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_CATALOG) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_TABLE_CATALOG]))
					destRow["CATALOG_NAME"] = (string)sourceRow[OleDbConst.ANSI_COLUMN_TABLE_CATALOG];

				if (OleDbProvider.ProviderSupportSchemes && sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_SCHEMA) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA]))
					destRow[DataTablesTemplates.SCHEMA_NAME] = sourceRow[OleDbConst.ANSI_COLUMN_TABLE_SCHEMA];

				// A missing table name gets the fixed undefined name, so TABLE_NAME is always set.
				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_TABLE_NAME) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_TABLE_NAME]))
					destRow[DataTablesTemplates.TABLE_NAME] = sourceRow[OleDbConst.ANSI_COLUMN_TABLE_NAME];
				else
					destRow[DataTablesTemplates.TABLE_NAME] = OleDbConst.ANSI_UNDEFINED_TABLE_NAME;

				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_NAME) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_NAME]))
					destRow[DataTablesTemplates.COLUMN_NAME] = sourceRow[OleDbConst.ANSI_COLUMN_NAME];
				else {
					destRow[DataTablesTemplates.COLUMN_NAME] = OleDbConst.ANSI_UNDEFINED_COLUMN_NAME + clnUndefined.ToString();
					clnUndefined++;
				}

				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_ORDINAL_POSITION) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION]))
					destRow[DataTablesTemplates.COLUMN_ORDINAL_POSITION] = Convert.ToInt64(sourceRow[OleDbConst.ANSI_COLUMN_ORDINAL_POSITION]);

				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT]))
					destRow[DataTablesTemplates.COLUMN_DEFAULT_VALUE] = sourceRow[OleDbConst.ANSI_COLUMN_COLUMN_DEFAULT];

				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_HAS_DEFAULT) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_HAS_DEFAULT]))
					destRow[DataTablesTemplates.COLUMN_HAS_DEFAULT] = sourceRow[OleDbConst.ANSI_COLUMN_HAS_DEFAULT];
				
				if (sourceTable.Columns.Contains(OleDbConst.ANSI_COLUMN_DESCRIPTION) &&
					!DBNull.Value.Equals(sourceRow[OleDbConst.ANSI_COLUMN_DESCRIPTION]))
					destRow[DataTablesTemplates.COLUMN_DESCRIPTION] = sourceRow[OleDbConst.ANSI_COLUMN_DESCRIPTION];

				// Data type information
				if (DataTypeStrategy != null)
					DataTypeStrategy.FillDataType(sourceRow.Row, destRow);

				destTable.Rows.Add(destRow);
			}
		}
	}
}
