/*
 * Turns a schema table, with one row per result column as a data reader reports it, into rows of
 * the columns metadata table. Each source row gives one destination row: its name is made unique,
 * the ordinal and .NET type are copied when present, and the optional data type parser fills the
 * remaining type fields. The one-argument overload builds an empty columns table from the template
 * and hands it to the two-argument one.
 */
using System;
using System.Collections.Generic;
using System.Data;

using ELRINEX.Common.Metadata;

namespace ELRINEX.Odbc.Metadata {
	internal class ParseDataReaderColumnsStrategy : ParseColumnsStrategy {

		// processed columns names
		private const string COLUMN_NAME = "ColumnName";
		private const string COLUMN_ORDINAL = "ColumnOrdinal";
		private const string COLUMN_SIZE = "ColumnSize";
		private const string NUMERIC_PRECISION = "NumericPrecision";
		private const string NUMERIC_SCALE = "NumericScale";
		private const string DATA_TYPE = "DataType";
		private const string PROVIDER_TYPE = "ProviderType";
		private const string IS_LONG = "IsLong";
		private const string ALLOW_DBNULL = "AllowDBNull";
		private const string IS_READ_ONLY = "IsReadOnly";

		private DataTypesStrategy dataTypeParser;
		public DataTypesStrategy DataTypeParser {
			get { return dataTypeParser; }
			set { dataTypeParser = value; }
		}

		public ParseDataReaderColumnsStrategy(DataTypesStrategy dataTypeParser) {
			this.dataTypeParser = dataTypeParser;
		}

		public override void ParseColumns(DataTableEx dest, DataTable source) {
			List<string> names = new List<string>();
			string name;

			foreach (DataRow schemaRow in source.Rows) {
				DataRowEx row = dest.NewRow();

				// A row without a usable ColumnName is still added, but left empty, and its name
				// is not tracked in the list.
				bool isPresentAndValid = source.Columns.Contains(COLUMN_NAME) && !DBNull.Value.Equals(schemaRow[COLUMN_NAME]);
				if (isPresentAndValid) {
					name = (string)schemaRow[COLUMN_NAME];
					// A duplicate name gets the smallest free numeric suffix: with names ID, ID,
					// ID the second becomes ID1 and the third ID2, because ID1 is already taken.
					if (names.Contains(name)) {
						uint i = 1;
						while (names.Contains(name + i.ToString()) && i < uint.MaxValue) i++;
						name += i.ToString();
					}
					// If no free suffix was found, the row is dropped instead of being added with
					// a clashing name.
					if (names.Contains(name)) continue;
					row["COLUMN_NAME"] = name;
					names.Add(name);

					isPresentAndValid = source.Columns.Contains(COLUMN_ORDINAL) && !DBNull.Value.Equals(schemaRow[COLUMN_ORDINAL]);
					if (isPresentAndValid) {
						row["ORDINAL_POSITION"] = Convert.ToUInt64(schemaRow[COLUMN_ORDINAL]);
					}

					isPresentAndValid = source.Columns.Contains(DATA_TYPE) && !DBNull.Value.Equals(schemaRow[DATA_TYPE]);
					if (isPresentAndValid) {
						row["NATIVE_TYPE"] = Type.GetType(schemaRow[DATA_TYPE].ToString());
					}

					if (DataTypeParser != null)
						DataTypeParser.FillDataType(schemaRow, row);
				}

				dest.Rows.Add(row);
			}
		}

		public override DataTableEx ParseColumns(DataTable source) {
			DataTableEx result = DataTablesTemplates.CreateColumns();
			ParseColumns(result, source);
			return result;
		}
	}
}
