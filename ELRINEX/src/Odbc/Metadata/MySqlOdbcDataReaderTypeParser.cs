/*
 * Adjusts MySQL type metadata before the shared base parsing. A NUMERIC_SCALE of zero is treated
 * as no scale, so the base FillDataType sees DBNull instead of 0.
 */
using System;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for MySqlOdbcDataReaderTypeParser.
	/// </summary>
	internal class MySqlOdbcDataReaderTypeParser : OdbcDataReaderTypesStrategy
	{
		/// <summary>Empty value for MySQL databases</summary>
		private const short EMPTY_VALUE = 0;

		public MySqlOdbcDataReaderTypeParser(DataTable dataTypes) : base(dataTypes)
		{
		}

		public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
		{
			if (sourceRow==null) return;

			// MySQL fixing
			DataRow tempRow = sourceRow.Table.NewRow();
			for (int i=0; i<sourceRow.Table.Columns.Count; i++)
			{
				tempRow[i] = sourceRow[i];
			}

			// Working on the copy lets the scale be cleared without changing the source row. The
			// cast requires NUMERIC_SCALE to hold a boxed short.
			bool checkScale = sourceRow.Table.Columns.Contains(NUMERIC_SCALE) 
				&& !DBNull.Value.Equals(sourceRow[NUMERIC_SCALE])
				&& (EMPTY_VALUE == (short)sourceRow[NUMERIC_SCALE]);
			if (checkScale)
			{
				tempRow[NUMERIC_SCALE] = DBNull.Value;
			}
			base.FillDataType(tempRow, destRow);
		}

	}
}
