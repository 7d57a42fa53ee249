using System.Data;
using ELRINEX.Common;
using ELRINEX.Common.Metadata;

namespace ELRINEX.Common
{
	/// <summary>
	/// Provides methods to convert stored procedure parameters
	/// info received by executing the Connetion.GetSchema("ProcedureParameters") call
	/// of a specific provider to records of ElrinexCacheNodeProcedureParameters type.
	/// </summary>
	abstract class ElrinexProcedureParametersParser
	{
		/// <summary>
		/// Does procedure parameters table contain catalog names column.
		/// </summary>
		public bool SupportCatalogs { get { return supportCatalogs; } set { supportCatalogs = value; } }

		/// <summary>
		/// Does procedure parameters table contain schema names column.
		/// </summary>
		public bool SupportSchemas { get { return supportSchemas; } set { supportSchemas = value; } }

		/// <summary>
		/// Current Data Types Strategy.
		/// </summary>
		public DataTypesStrategy DataTypesStrategy { get { return dataTypesStrategy; } set { dataTypesStrategy = value; } }

		/// <summary>
		/// Catalogs and schemas are assumed supported until a provider's parser turns them off.
		/// </summary>
		private bool supportCatalogs = true;
		private bool supportSchemas = true;
		private DataTypesStrategy dataTypesStrategy;

		/// <summary>
		/// Creates parser instance with default data types, path retrieve
		/// strategies and metadata adapter.
		/// </summary>
		public ElrinexProcedureParametersParser()
		{
			dataTypesStrategy = null;
		}

		/// <summary>
		/// Creates parser instance with specific data types, path and
		/// metadata adapter strategies.
		/// </summary>
		/// <param name="dataTypeStrategy">dataTypesStrategy to retrieve type information</param>
		public ElrinexProcedureParametersParser(DataTypesStrategy dataTypeStrategy)
		{
			dataTypesStrategy = dataTypeStrategy;
		}

		/// <summary>
		/// Performs conversion of a procedure parameters table.
		/// </summary>
		public abstract void ParseProcedureParametersTable(DataTable sourceTable, DataTableEx destTable);

		/// <summary>
		/// Performs conversion of a procedure parameters table's row
		/// </summary>
		public abstract void ParseProcedureParameterRow(DataRow sourceRow, DataRowEx destRow);

		/// <summary>
		/// Performs conversion of a procedure parameters table's types info row.
		/// </summary>
		public void ParseDataType(DataRow sourceRow, DataRowEx destRow)
		{
			if (dataTypesStrategy != null)
			{
				// With no strategy set, this call does nothing and the row keeps its type columns
				// unchanged.
				dataTypesStrategy.FillDataType(sourceRow, destRow);
			}
		}

		/// <summary>
		/// Performs conversion of a provider-specific procedure parameter type to ELRINEX's one.
		/// </summary>
		public ElrinexParameterDirection ConvertParameterDirection(int parameterType)
		{
			// Codes follow the OLE DB DBPARAMTYPE values; 4, 5 and 6 all collapse to ReturnValue,
			// and any other code, including 0, gives Unknown.
			switch (parameterType)
			{
				case 1: //DB_PARAM_INPUT 
					return ElrinexParameterDirection.Input;
				case 2: //DB_PARAM_OUTPUT
					return ElrinexParameterDirection.Output;
				case 3: //DB_PARAM_INPUTOUTPUT 
					return ElrinexParameterDirection.InputOutput;
				case 4: //DB_PARAM_RESULT 
				case 5: //DB_PARAM_RETURNVALUE   // MySql
				case 6: //DB_PARAM_UNUSED 
					return ElrinexParameterDirection.ReturnValue;
				default://DB_PARAM_UNKNOWN 
					return ElrinexParameterDirection.Unknown;
			}
		}
	}
}
