/*
 * Chooses the ODBC procedure and procedure-parameter strategies that fit the provider's
 * DatabaseType, falling back to ANSI strategies for types not listed. The provider and ODBC
 * connection are fixed at construction. Only the HSQL strategies and the MySQL parameter-type
 * strategy also receive the connection. GetDataTypes reads the connection's DataTypes schema
 * collection.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Класс, производящий порождение стратегий для набора данных GetSchema.
	/// </summary>
    internal class
        MetadataStrategyFactory
	{
		#region Поля
		
		private OdbcElrinexProvider provider;
		private OdbcConnection connection;
		
		#endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="provider">ELRINEX провайдер.</param>
        /// <param name="connection">Соединение с DBMS.</param>
		public MetadataStrategyFactory(OdbcElrinexProvider provider, OdbcConnection connection)
		{
			//Проверить
			if (provider == null)
				throw new ArgumentNullException();
			//Провека соединения с DBMS
			if (connection == null)
				throw new ArgumentNullException();
			
			// Both arguments are required; if either is null, the constructor throws
			// ArgumentNullException before storing anything.
			this.provider = provider;
			this.connection = connection;
		}
		
        #endregion


        #region Фабричные методы

        /// <summary>
        /// Фабричный метод для порождения стратегии заполнения списка хранимых процедур.
        /// </summary>
        /// <returns>Объект класса, перекрывающего OdbcProceduresStrategy.</returns>
        public OdbcProceduresStrategy InstanceProceduresStrategy()
		{
			switch(provider.DatabaseType)
			{
				case DatabaseType.POSTGRESQL:
					return new OdbcPostgresProceduresStrategy(provider);
				case DatabaseType.MYSQL:
					return new OdbcMySqlProcedureStrategy(provider);
				// InterBase and Firebird share one strategy.
				case DatabaseType.INTERBASE:
				case DatabaseType.FIREBIRD:
					return new OdbcFireBirdProcedureStrategy(provider);
				case DatabaseType.HYPERSONC_SQL:
					return new OdbcHSQLProcedureStrategy(provider, connection);
				default:
					return new OdbcAnsiProceduresStrategy(provider);
			}
		}

        /// <summary>
        /// Фабричный метод для порождения стратегии заполнения списка параметров хранимых процедур.
        /// </summary>
        /// <returns>Объект класса, перекрывающего OdbcProcedureParametersStrategy.</returns>
        public OdbcProcedureParametersStrategy InstanceProcedureParameterStrategy()
		{
			switch(provider.DatabaseType)
			{
				case DatabaseType.POSTGRESQL:
					return new SppStrategyPostgresql(provider);
				case DatabaseType.MYSQL:
					// MySQL keeps the ANSI parameter strategy but passes it a type strategy that
					// has already fetched its data types, which queries the connection at this
					// point.
					return new OdbcAnsiProcedureParametersStrategy(provider, InstanceProcParamDataTypeStrategy() );
				case DatabaseType.INTERBASE:
				case DatabaseType.FIREBIRD:
					return new OdbcFireBirdProcedureParametersStrategy(provider);
				case DatabaseType.HYPERSONC_SQL:
					return new OdbcHSQLProcedureParameterStrategy(provider, connection);
                // Oracle has its own parameter strategy here, while InstanceProceduresStrategy
                // gives it the ANSI procedure strategy.
                case DatabaseType.ORACLE:
                    return new OracleOdbcSpParameters(provider);
				default:
					return new OdbcAnsiProcedureParametersStrategy(provider);
			}
		}

		/// <summary>
		/// Returns a strategy only for MySQL, fetching its type list immediately; for every other
		/// database type it returns null.
		/// </summary>
		public OdbcDataTypeStrategy InstanceProcParamDataTypeStrategy()
		{
			OdbcDataTypeStrategy strategy;
			
			switch(provider.DatabaseType)
			{
				case DatabaseType.MYSQL:
					strategy = new OdbcMySqlProcedureParameterTypeStrategy(provider, connection);
					strategy.FetchDataTypes();
					return strategy;
				default:
					return null;
			}
		}

        /// <summary>
        /// Фабричный метод выполняющий загрузку таблиц "DataType"
        /// </summary>
        /// <returns>Заполненная таблица "DataType"</returns>
        public System.Data.DataTable GetDataTypes()
        {
            // A missing or closed connection yields null rather than an exception.
            if (connection == null || connection.State != System.Data.ConnectionState.Open)
                return null;

            try
            {
                return connection.GetSchema("DataTypes");
            }
            catch (Exception e)
            {
                // Failures are logged and then thrown again to the caller.
                Logger.WriteError(0, e);
                throw e;
            }
        }
		#endregion
	}
}
