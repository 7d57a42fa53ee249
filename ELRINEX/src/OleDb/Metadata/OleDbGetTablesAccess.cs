using System;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
	using ELRINEX.Common;
	/// <summary>
	/// Summary description for OleDbGetTablesAccess.
	/// </summary>
	internal class OleDbGetTablesAccess : OleDbGetTablesAnsi
	{
		#region " id & identity "
		private const string TABLE_TYPE = "TABLE_TYPE";
		private const string TYPE_SYSTEM_TABLE = "SYSTEM TABLE";
		private const string TYPE_ACCESS_TABLE = "ACCESS TABLE";
		#endregion

		#region " ctors "
		public OleDbGetTablesAccess() : base()
		{
		}

		public OleDbGetTablesAccess(CommonOleDbElrinexProvider provider) : base(provider)
		{
		}
		#endregion

		#region " ole db specified area "
		
		/// <summary>
		/// Overrides the base mapping, so calls made through the base type also map AdDate
		/// to CCDateTime.
		/// </summary>
		protected override ElrinexSimpleTypes ConvertToSimpleType(int p, long size)
		{
			if (p==(int)MetadataDataTypes.AdDate)
			{
				return ElrinexSimpleTypes.CCDateTime;
			}
			return base.ConvertToSimpleType(p, size);
		}
		#endregion

		#region " override area "

		/// <summary>
		/// Rewrites the source rows in place before the base class runs, so the buffer passed in is
		/// modified.
		/// </summary>
		protected override void PrepareTables(DataTableEx dtTables, System.Data.DataTable buffer)
		{
			// Проверка параметров.
			if (dtTables==null) return; 
			if (buffer==null) return;

			// Подготовка метаданных
			foreach (System.Data.DataRow row in buffer.Rows)
			{
				// ACCESS: таблицы с типом ACCESS TABLE считаются системными.
				if (buffer.Columns.Contains(TABLE_TYPE) && !System.DBNull.Value.Equals(row[TABLE_TYPE]) && TYPE_ACCESS_TABLE.Equals(row[TABLE_TYPE]))
				{
					// Access reports its own internal tables as "ACCESS TABLE"; relabelling them
					// lets the base mapping classify them as system tables.
					row[TABLE_TYPE] = TYPE_SYSTEM_TABLE;
				}
			}
			base.PrepareTables(dtTables, buffer);
			return;
		}

		#endregion
	}
}
