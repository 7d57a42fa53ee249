using System;
using System.Data;
using System.Data.Common;

namespace ELRINEX.Common {
	/// <summary> Стратегия по умолчанию. </summary>
	internal class DefaultGetDataTypeStrategy : IGetDataTypeStrategy {
		private CommonElrinexProvider context;
		private DataTableEx dataTypes;
		
		/// <summary> Контекст. </summary>
		public CommonElrinexProvider Context {
			get { return context; }
			set { context = value; }
		}
		
		/// <summary> Получить таблицу типов. </summary>
		/// <returns> Таблица типов. </returns>
		public DataTableEx GetDataTypes() {
			// Context must be set before the first call.
			if(context == null) { throw new InvalidOperationException(); }
			// The type table is read once and cached; if the schema read returns null, nothing is
			// cached and the next call reads again.
			if(dataTypes == null) {
				DataTable table = context.GetSchema(DbMetaDataCollectionNames.DataTypes);
				if (table != null) {
					dataTypes = new DataTableEx(table);
				}
			}
			return dataTypes;
		}
	}
}
