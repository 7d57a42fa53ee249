using ELRINEX.Common;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc
{
	/// <summary>
	/// ODBC-команда для IBM DB2
	/// </summary>
	class DB2OdbcElrinexCommand : OdbcElrinexCommand
	{
		public DB2OdbcElrinexCommand(ElrinexProvider provider, OdbcConnection connection, OdbcCommand command)
			: base(provider, connection, command) { }

		/// <summary>
		/// Универсальный обработчик результирующего набора обращения
		/// </summary>
		/// <param name="behavior">тип выполнения команды</param>
		/// <returns>Исполнитель обращения к источнику данных</returns>
		protected override ElrinexDataReader ExecuteElrinexDataReader(CommandBehavior behavior)
		{
			// Prepares on every call, ignoring the prepared flag, so the text and parameters are
			// always rebuilt from the current state. The reader is the DB2-specific one.
			PrepareCommand();
			DataTable dataTypes = Connection.GetSchema("DataTypes");
			return new Db2OdbcElrinexDataReader((OdbcElrinexProvider)Provider, command.ExecuteReader(behavior), dataTypes);
		}

		/// <summary>
		/// Обработка результата запроса
		/// </summary>
		/// <returns>результат выполнения запроса</returns>
		public override ElrinexDataReader ExecuteReader()
		{
			PrepareCommand();
			DataTable dataTypes = Connection.GetSchema("DataTypes");
			return new Db2OdbcElrinexDataReader((OdbcElrinexProvider)Provider, command.ExecuteReader(), dataTypes);
		}

		/// <summary>
		/// Обработка результата запроса с поведением
		/// </summary>
		/// <param name="behavior">тип поведения</param>
		/// <returns>результат выполнения запроса</returns>
		public override ElrinexDataReader ExecuteReader(CommandBehavior behavior)
		{
			PrepareCommand();
			DataTable dataTypes = Connection.GetSchema("DataTypes");
			return new Db2OdbcElrinexDataReader((OdbcElrinexProvider)Provider, command.ExecuteReader(behavior), dataTypes);
		}
	}
}
