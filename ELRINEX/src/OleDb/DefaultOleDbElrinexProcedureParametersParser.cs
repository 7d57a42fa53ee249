/*
 * Turns the rows of an OLE DB procedure-parameters schema table into ELRINEX parameter rows,
 * resolving each parameter's type through a data types table. ParseProcedureParametersTable checks
 * the source columns, skips rows without a procedure or parameter name, and adds each kept row
 * after ParseProcedureParameterRow fills it. That row method copies only columns that exist and
 * are not DBNull, renames some of them, and maps the type name to a DbType through GetTypeRecord.
 */
using System;
using System.Data;
using System.Data.OleDb;
using ELRINEX.Common;

namespace ELRINEX.OleDb
{
	/// <summary>
	/// Provides methods to convert stored procedure parameters
	/// info received by executing the OleDbConnection.GetSchema("ProcedureParameters") call
	/// to records of ELRINEX.Cache.ElrinexCacheNodeProcedureParameters type.
	/// </summary>
	class DefaultOleDbElrinexProcedureParametersParser : ElrinexProcedureParametersParser
	{
		/// <summary>
		/// Provider type list searched by TypeName. It may be null, in which case no row gets a
		/// data type.
		/// </summary>
		private DataTable dataTypes;

		/// <summary>
		/// Creates parser instance with specific types strategy and 
		/// default path retrieve strategy and metadata adapter.
		/// </summary>
		/// <param name="dataTypes">used to retrieve data type information</param>
		public DefaultOleDbElrinexProcedureParametersParser(DataTable dataTypes)
		{
			this.dataTypes = dataTypes;
		}

		/// <summary>
		/// Creates parser instance with specific types, path and 
		/// metadata adapter strategies.
		/// </summary>
		public DefaultOleDbElrinexProcedureParametersParser(ELRINEX.Common.Metadata.DataTypesStrategy dataTypeStrategy)
			: base(dataTypeStrategy)
		{
			// Takes the strategy's data types table, or null when the strategy itself is null.
			this.dataTypes = dataTypeStrategy?.DataTypes;
		}

		public override void ParseProcedureParametersTable(
			System.Data.DataTable sourceTable,
			DataTableEx destTable)
		{
			if (sourceTable == null || destTable == null) return;

			// All four of these columns must exist, or no row is added at all.
			bool isTableFilled = sourceTable.Columns.Contains("PROCEDURE_CATALOG")
				&& sourceTable.Columns.Contains("PROCEDURE_SCHEMA")
				&& sourceTable.Columns.Contains("PROCEDURE_NAME")
				&& sourceTable.Columns.Contains("PARAMETER_NAME");

			if (isTableFilled)
			{
				foreach (DataRow sourceRow in sourceTable.Rows)
				{
					if (!(sourceRow["PROCEDURE_NAME"] is System.DBNull)
						&& !(sourceRow["PARAMETER_NAME"] is System.DBNull))
					{
						var destRow = destTable.NewRow();
						ParseProcedureParameterRow(sourceRow, destRow);
						destTable.Rows.Add(destRow);
					}
				}
			}
		}

		public override void ParseProcedureParameterRow(System.Data.DataRow sourceRow, DataRowEx destRow)
		{
			if (sourceRow == null || destRow == null) return;

			// Catalog and schema are copied only when the matching Support flag is on; both flags
			// default to true.
			if (SupportCatalogs && sourceRow.Table.Columns.Contains("PROCEDURE_CATALOG")
				&& !(sourceRow["PROCEDURE_CATALOG"] is System.DBNull))
				destRow["CATALOG_NAME"] = sourceRow["PROCEDURE_CATALOG"];

			if (SupportSchemas && sourceRow.Table.Columns.Contains("PROCEDURE_SCHEMA")
				&& !(sourceRow["PROCEDURE_SCHEMA"] is System.DBNull))
				destRow["SCHEMA_NAME"] = sourceRow["PROCEDURE_SCHEMA"];

			if (sourceRow.Table.Columns.Contains("PROCEDURE_NAME")
				&& !(sourceRow["PROCEDURE_NAME"] is System.DBNull))
				destRow["PROCEDURE_NAME"] = sourceRow["PROCEDURE_NAME"];

			if (sourceRow.Table.Columns.Contains("PARAMETER_NAME")
				&& !(sourceRow["PARAMETER_NAME"] is System.DBNull))
				destRow["PROC_PARAMETER_NAME"] = sourceRow["PARAMETER_NAME"];

			// The ordinal is converted to UInt64 when copied; the other copied columns keep their
			// source values.
			if (sourceRow.Table.Columns.Contains("ORDINAL_POSITION")
				&& !(sourceRow["ORDINAL_POSITION"] is System.DBNull))
				destRow["ORDINAL_POSITION"] = Convert.ToUInt64(sourceRow["ORDINAL_POSITION"]);

			if (sourceRow.Table.Columns.Contains("IS_NULLABLE")
				&& !(sourceRow["IS_NULLABLE"] is System.DBNull))
				destRow["IS_NULLABLE"] = sourceRow["IS_NULLABLE"];

			if (sourceRow.Table.Columns.Contains("DESCRIPTION")
				&& !(sourceRow["DESCRIPTION"] is System.DBNull))
				destRow["DESCRIPTION"] = sourceRow["DESCRIPTION"];

			// Numeric parameter types go through ConvertParameterDirection: for example, 3 becomes
			// InputOutput and 5 becomes ReturnValue.
			if (sourceRow.Table.Columns.Contains("PARAMETER_TYPE")
				&& !(sourceRow["PARAMETER_TYPE"] is System.DBNull))
				destRow["PROC_PARAMETER_DIRECTION"] =
					ConvertParameterDirection(Convert.ToInt32(sourceRow["PARAMETER_TYPE"]));

			// The type name is looked up in the types table. Its ProviderDbType, read as an
			// OleDbType, gives DATA_TYPE, and CCS_TYPE is then derived from that DbType. Neither
			// is set when no row matches or ProviderDbType is DBNull.
			if (!(sourceRow["TYPE_NAME"] is System.DBNull))
			{
				DataRow typeRow = GetTypeRecord((string)sourceRow["TYPE_NAME"]);

				if (typeRow != null && !(typeRow["ProviderDbType"] is System.DBNull))
				{
					destRow["DATA_TYPE"] = TypeConverter.ToDbType((OleDbType)typeRow["ProviderDbType"]);
					destRow["CCS_TYPE"] = TypeConverter.ToProcParameter((DbType)destRow["DATA_TYPE"]);
				}
			}

			if (sourceRow.Table.Columns.Contains("CHARACTER_MAXIMUM_LENGTH")
				&& !(sourceRow["CHARACTER_MAXIMUM_LENGTH"] is System.DBNull))
				destRow["MAX_LENGTH"] = sourceRow["CHARACTER_MAXIMUM_LENGTH"];

			if (sourceRow.Table.Columns.Contains("CHARACTER_OCTET_LENGTH")
				&& !(sourceRow["CHARACTER_OCTET_LENGTH"] is System.DBNull))
				destRow["OCTET_LENGTH"] = sourceRow["CHARACTER_OCTET_LENGTH"];

			if (sourceRow.Table.Columns.Contains("NUMERIC_PRECISION")
				&& !(sourceRow["NUMERIC_PRECISION"] is System.DBNull))
				destRow["NUMERIC_PRECISION"] = sourceRow["NUMERIC_PRECISION"];

			if (sourceRow.Table.Columns.Contains("NUMERIC_SCALE")
				&& !(sourceRow["NUMERIC_SCALE"] is System.DBNull))
				destRow["NUMERIC_SCALE"] = sourceRow["NUMERIC_SCALE"];
		}

		/// <summary>
		/// A linear search that returns the first row whose TypeName equals p under Object.Equals,
		/// so names differing only in case do not match. A null or empty name, or a null table,
		/// returns null.
		/// </summary>
		private DataRow GetTypeRecord(string p)
		{
			if (String.IsNullOrEmpty(p)) return null;
			if (dataTypes == null) return null;

			foreach (DataRow row in dataTypes.Rows)
			{
				if (Object.Equals(p, row["TypeName"]))
				{
					return row;
				}
			}
			return null;
		}
	}
}
