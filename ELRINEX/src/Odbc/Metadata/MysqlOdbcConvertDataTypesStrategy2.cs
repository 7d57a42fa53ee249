/*
 * Repairs a column-metadata row in place before the base strategy converts it. A column size or
 * character octet length that is DBNull or not positive is replaced with the column size of the
 * matching data-type row. With no match, or no dataTypes, the row passes on unchanged.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Стратегия конвертирования ODBC-типов к ELRINEX для MySQL и MariaDB - версия 2.
	/// </summary>
	internal class MysqlOdbcConvertDataTypesStrategy2 : AnsiOdbcConvertDataTypesStrategy
	{
		/// <summary>
		/// Sizes not above this count as wrong: 0 or -1 trigger the repair, 1 does not.
		/// </summary>
		private const int WRONG_SIZE_VALUE = 0;

		public override void FillDataType(DataTableEx dataTypes, DataRow sourceRow, DataRowEx destRow) {
			if ((sourceRow == null) || (destRow == null)) {
				return;
			}

			if (dataTypes != null) {
				// A missing column is never wrong, and DBNull is tested first so Convert.ToInt32
				// never sees it.
				var sizeWrong = ((sourceRow.Table.Columns.Contains(AnsiOdbcConvertDataTypesStrategy.DC_COLUMN_SIZE))
						&& ((DBNull.Value.Equals(sourceRow[AnsiOdbcConvertDataTypesStrategy.DC_COLUMN_SIZE]))
							|| (!(WRONG_SIZE_VALUE < Convert.ToInt32(sourceRow[AnsiOdbcConvertDataTypesStrategy.DC_COLUMN_SIZE])))));
				var byteSizeWrong = ((sourceRow.Table.Columns.Contains(AnsiOdbcConvertDataTypesStrategy.DC_CHAR_OCTET_LENGTH))
						&& ((DBNull.Value.Equals(sourceRow[AnsiOdbcConvertDataTypesStrategy.DC_CHAR_OCTET_LENGTH]))
							|| (!(WRONG_SIZE_VALUE < Convert.ToInt32(sourceRow[AnsiOdbcConvertDataTypesStrategy.DC_CHAR_OCTET_LENGTH])))));

				if (sizeWrong || byteSizeWrong) {
					var dataTypeRow = this.FindDataTypeRow(dataTypes, sourceRow);

					if (dataTypeRow != null) {
						if (sizeWrong) {
							sourceRow[AnsiOdbcConvertDataTypesStrategy.DC_COLUMN_SIZE] =
									Convert.ToInt32(dataTypeRow[AnsiOdbcConvertDataTypesStrategy.DT_COLUMN_SIZE]);
						}
					}
					if (dataTypeRow != null) {
						if (byteSizeWrong) {
							// The octet length also takes the type's column size.
							sourceRow[AnsiOdbcConvertDataTypesStrategy.DC_CHAR_OCTET_LENGTH] =
									Convert.ToInt32(dataTypeRow[AnsiOdbcConvertDataTypesStrategy.DT_COLUMN_SIZE]);
						}
					}
				}
			}

			base.FillDataType(dataTypes, sourceRow, destRow);
		}
	}
}
