using System;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Класс заполняет недостающие параметры типа столбца
	/// источника данных MySql.
	/// </summary>
	class MysqlOdbcConvertDataTypesStrategy : AnsiOdbcConvertDataTypesStrategy
	{
		#region Константы

		/// <summary>
		/// Sizes at or below this value are treated as unreported, so they get replaced from the
		/// data types table.
		/// </summary>
		const int WRONG_SIZE_VALUE = 0;
		#endregion

		#region Методы

		#region IConvertDataTypesStrategy

		/// <summary>
		/// Заполняет строку таблицы колонок недостающими данными.
		/// </summary>
		/// <param name="dataTypes">Таблица типов источника данных.</param>
		/// <param name="sourceRow">Строка с входными данными о типе столбца.</param>
		/// <param name="destRow">Строка с данными о типе столбца, заполняемая 
		/// этой функцией.</param>
		public override void FillDataType(
			DataTableEx dataTypes, DataRow sourceRow, DataRowEx destRow)
		{
			if (sourceRow == null ||
				destRow == null)
				return;

			// Missing rows end quietly, but a missing data types table is an error because the
			// size fallback depends on it.
			if (dataTypes == null)
				throw new ArgumentNullException();
			
			// True when the size column exists and is null or not positive; for example 0 or -1
			// triggers the fallback, 10 does not.
			bool testSizeColumn = sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) &&
				(DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]) ||
				 !(WRONG_SIZE_VALUE < Convert.ToInt32(sourceRow[DC_COLUMN_SIZE])));
			
			bool testOctetColumn = sourceRow.Table.Columns.Contains(DC_CHAR_OCTET_LENGTH) &&
				(DBNull.Value.Equals(sourceRow[DC_CHAR_OCTET_LENGTH]) ||
				 !(WRONG_SIZE_VALUE < Convert.ToInt32(sourceRow[DC_CHAR_OCTET_LENGTH])));

			if (testSizeColumn || testOctetColumn) 
			{
				//узнаем для какого типа возвращается 0 значение
				DataRowEx dataTypesRow = FindDataTypeRow(dataTypes, sourceRow);
				
				// Both the column size and the octet length take the COLUMN_SIZE of the matching
				// type; nothing changes if no type row matches.
				if (dataTypesRow != null)
				{
					if (testSizeColumn)
						sourceRow[DC_COLUMN_SIZE] = Convert.ToInt32(dataTypesRow[DT_COLUMN_SIZE]);
					
					if (dataTypesRow != null)
					{
						if (testOctetColumn)
							sourceRow[DC_CHAR_OCTET_LENGTH] = Convert.ToInt32(dataTypesRow[DT_COLUMN_SIZE]);
					}
				}
			}

			// The source row is changed in place before the base strategy reads it, so the base
			// sees the corrected sizes.
			base.FillDataType(dataTypes, sourceRow, destRow);
		}

		#endregion
		#endregion
	}
}
