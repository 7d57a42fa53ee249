using ELRINEX.Common;
using System;
using System.Data.OleDb;
using System.Linq;

namespace ELRINEX.OleDb
{
	/// <summary>
	/// Клас-адаптер для работы с OleDb-провайдером для Access
	/// </summary>
	class MsAccessOleDbElrinexProvider : CommonOleDbElrinexProvider
	{
		private const string TABLE_TYPE = "TABLE_TYPE";
		private const string TYPE_SYSTEM_TABLE = "SYSTEM TABLE";
		private const string TYPE_ACCESS_TABLE = "ACCESS TABLE";

		/// <summary>
		/// Конструктор экземпляра
		/// </summary>
		/// <param name="connection">провайдер для коннекта к источнику метаданных</param>
		/// <param name="connectionName">имя подключения</param>
		public MsAccessOleDbElrinexProvider(OleDbConnection connection, string connectionName)
			: base(connection, connectionName) { }

		/// <summary>
		/// Maps provider type code 7 to the uniform date-time type; every other code goes to the
		/// base mapping.
		/// </summary>
		protected override ElrinexSimpleTypes ConvertToSimpleType(int p, long size)
		{
			// преобразование типа времени из провайдера к единому типу
			if (p == 7) return ElrinexSimpleTypes.CCDateTime;
			return base.ConvertToSimpleType(p, size);
		}

		/// <summary>
		/// Rewrites ACCESS TABLE rows to SYSTEM TABLE in the buffer; the tables strategy
		/// (OleDbGetTablesAccess) does the same and then the rest of the processing.
		/// </summary>
		protected void PrepareTables(DataTableEx dtTables, System.Data.DataTable buffer)
		{
			if (dtTables == null) return;
			if (buffer == null) return;
			foreach (System.Data.DataRow row in buffer.Rows)
			{
				// The column check comes first because the row indexer throws when the column is
				// absent; null values are left unchanged.
				if ((buffer.Columns.Contains(TABLE_TYPE)) && (!System.DBNull.Value.Equals(row[TABLE_TYPE])) &&
					(TYPE_ACCESS_TABLE.Equals(row[TABLE_TYPE])))
				{
					row[TABLE_TYPE] = TYPE_SYSTEM_TABLE;
				}
				else continue;
			}
		}
	}
}
