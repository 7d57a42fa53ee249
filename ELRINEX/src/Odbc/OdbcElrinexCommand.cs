/*
 * Wraps an OdbcCommand so that callers set text, type and named parameters in the library's own
 * terms, which are rewritten into ODBC positional form at execution. The caller's text is kept in
 * a separate field, and PrepareCommand copies it to the wrapped command. A stored procedure name
 * becomes a call with one ? per parameter, and {name} placeholders in plain text become ? with
 * matching parameters. Each execute method prepares first unless Prepare has already run. Reader
 * methods fetch the DataTypes schema and wrap the ODBC reader with it, while non-query and scalar
 * calls copy output values back to the caller's parameters.
 */
using ELRINEX.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc
{
	/// <summary>
	/// Базовая ODBC-команда
	/// </summary>
	class OdbcElrinexCommand : ElrinexCommand
	{
		/// <summary>
		/// Поставщик услуг
		/// </summary>
		private ElrinexProvider provider;

		/// <summary>
		/// Подключение к источнику данных
		/// </summary>
		private OdbcConnection connection;

		/// <summary>
		/// реализация команды
		/// </summary>
		protected OdbcCommand command;

		/// <summary>
		/// Текст команды
		/// </summary>
		private string commandText = string.Empty;

		/// <summary>
		/// Признак подготовки к выполнению команды
		/// </summary>
		private bool prepared = false;

		/// <summary>
		/// Признак в дизайнере
		/// </summary>
		private bool designTimeVisible = false;

		/// <summary>
		/// All three arguments are required; a null one throws ArgumentNullException.
		/// </summary>
		public OdbcElrinexCommand(ElrinexProvider provider, OdbcConnection connection, OdbcCommand command)
		{
			if (provider == null) throw new ArgumentNullException();
			if (connection == null) throw new ArgumentNullException();
			if (command == null) throw new ArgumentNullException();
			this.provider = provider;
			this.connection = connection;
			this.command = command;
		}
		

		#region Properties

		protected OdbcCommand InternalCommand { get { return this.command; } set { this.command = value; } }

		public override ElrinexProvider Provider { get { return this.provider; } set { this.provider = value; } }

		/// <summary>
		/// Only the stored field changes here; the wrapped command receives the text at
		/// preparation, so setting it after Prepare has no effect on later executions.
		/// </summary>
		public override string CommandText { get { return commandText; } set { this.commandText = value; } }

		public override int CommandTimeout { get { return command.CommandTimeout; } set { command.CommandTimeout = value; } }

		public override CommandType CommandType { get { return command.CommandType; } set { command.CommandType = value; } }

		/// <summary>
		/// Values of another connection type are ignored; an ODBC one replaces both the field and
		/// the wrapped command's connection, keeping the two in step.
		/// </summary>
		protected override System.Data.Common.DbConnection DbConnection { get { return connection; } set { if (value is OdbcConnection) { connection = (OdbcConnection)value; command.Connection = connection; } } }

		/// <summary>
		/// Only an OdbcTransaction is passed through; any other value is ignored.
		/// </summary>
		protected override System.Data.Common.DbTransaction DbTransaction { get { return command.Transaction; } set { if (value is OdbcTransaction) command.Transaction = (OdbcTransaction)value; } }

		public override bool DesignTimeVisible { get { return designTimeVisible; } set { this.designTimeVisible = value; } }

		public override UpdateRowSource UpdatedRowSource { get { return command.UpdatedRowSource; } set { command.UpdatedRowSource = value; } }
		#endregion

		#region Override CMD
		/// <summary>
		/// Конвертер команд
		/// </summary>
		/// <param name="behavior">Поведение команды</param>
		/// <returns>Стандартный реалищатор вывода результатов команды </returns>
		protected override System.Data.Common.DbDataReader ExecuteDbDataReader(System.Data.CommandBehavior behavior)
		{
			// Plain DbDataReader execution is not supported; callers must use the ElrinexDataReader
			// overloads.
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Универсальный обработчик результирующего набора обращения
		/// </summary>
		/// <returns>Исполнитель обращения к источнику данных</returns>
		/// <param name="behavior">тип выполнения команды</param>
		protected override ElrinexDataReader ExecuteElrinexDataReader(CommandBehavior behavior)
		{
			if (!prepared) PrepareCommand();
			// The DataTypes schema is read on every call and handed to the reader together with
			// the ODBC reader.
			System.Data.DataTable dataTypes = connection.GetSchema("DataTypes");
			OdbcDataReader dataReader = command.ExecuteReader(behavior);
			return new OdbcElrinexDataReader((OdbcElrinexProvider)provider, dataReader, dataTypes);
		}

		/// <summary>
		/// Обработка результата запроса
		/// </summary>
		/// <returns>результат выполнения запроса</returns>
		public override ElrinexDataReader ExecuteReader()
		{
			if (!prepared) PrepareCommand();
			System.Data.DataTable dataTypes = connection.GetSchema("DataTypes");
			OdbcDataReader dataReader = command.ExecuteReader();
			return new OdbcElrinexDataReader((OdbcElrinexProvider)provider, dataReader, dataTypes);
		}

		/// <summary>
		/// Обработка результата запроса с поведением
		/// </summary>
		/// <param name="behavior">тип поведения</param>
		/// <returns>результат выполнения запроса</returns>
		public override ElrinexDataReader ExecuteReader(CommandBehavior behavior)
		{
			if (!prepared) PrepareCommand();
			System.Data.DataTable dataTypes = connection.GetSchema("DataTypes");
			OdbcDataReader dataReader = command.ExecuteReader(behavior);
			return new OdbcElrinexDataReader((OdbcElrinexProvider)provider, dataReader, dataTypes);
		}

		/// <summary>
		/// Прямое выполнение запроса исключения
		/// </summary>
		/// <returns>количество записей</returns>
		public override int ExecuteNonQuery()
		{
			if (!prepared) PrepareCommand();
			int result = command.ExecuteNonQuery();
			CopyOutputParameters();
			return result;
		}

		/// <summary>
		/// Перенести выходные значения в параметры вызывающего
		/// </summary>
		private void CopyOutputParameters()
		{
			// Output values are bound back only for stored procedure calls; text commands bind
			// their positional parameters as input only.
			if (this.CommandType != CommandType.StoredProcedure) return;
			int index = 0;
			foreach (ElrinexParameter parameter in this.Parameters)
			{
				// The index counts the same directions that PrepareProcedureParameters binds, so
				// it matches each ODBC parameter's position: for parameters In, Out and InOut it
				// runs 0, 1, 2, and values are read back from positions 1 and 2.
				if ((parameter.Direction == ParameterDirection.Input) ||
					(parameter.Direction == ParameterDirection.InputOutput) ||
					(parameter.Direction == ParameterDirection.Output))
				{
					// When the ODBC collection holds fewer parameters, for example after
					// Parameters grew since preparation, the remaining ones keep their values.
					if (parameter.Direction != ParameterDirection.Input && index < command.Parameters.Count)
						parameter.Value = command.Parameters[index].Value;
					index++;
				}
			}
		}

		/// <summary>
		/// Получить единственное значение
		/// </summary>
		/// <returns>значение</returns>
		public override object ExecuteScalar()
		{
			if (!prepared) PrepareCommand();
			object result = command.ExecuteScalar();
			CopyOutputParameters();
			return result;
		}

		/// <summary>
		/// Подготовить к выполнению
		/// </summary>
		public override void Prepare()
		{
			// Text and parameters are built before command.Prepare, so the driver prepares the
			// rewritten statement.
			PrepareCommand();
			command.Prepare();
			// Setting the flag makes later executions skip PrepareCommand and
			// PrepareSqlParameters, so they reuse the text and parameter values built here;
			// changes to Parameters made afterwards are not carried over.
			prepared = true;
		}

		/// <summary>
		/// Остановка исполнения команды
		/// </summary>
		public override void Cancel()
		{
			command.Cancel();
		}

		/// <summary>
		/// Создать параметр
		/// </summary>
		/// <returns>создает новый экземпляр параметра команды</returns>
		public override ElrinexParameter CreateParameter()
		{
			OdbcParameter internalparam = command.CreateParameter();
			return new ElrinexParameter(internalparam);
		}

		/// <summary>
		/// Выполняется подстановка SQL параметров
		/// </summary>
		protected void PrepareSqlParameters()
		{
			if (!prepared)
			{
				// Clearing first keeps repeated preparation from piling up positional parameters.
				this.command.Parameters.Clear();
				string text = command.CommandText;
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				int start = 0;
				// For "a = {x} or b = {y} or c = {x}" with parameters x and y the result is "a = ?
				// or b = ? or c = ?" with ODBC parameters x, y, x, one per occurrence; braces
				// naming no parameter stay in the text, and parameters with no placeholder are not
				// sent.
				while (start < text.Length)
				{
					int found = -1;
					ElrinexParameter match = null;
					string matchPosition = null;
					// Each pass finds the earliest placeholder of any parameter at or after start;
					// at equal positions the earlier parameter in the collection wins.
					foreach (ElrinexParameter parameter in Parameters)
					{
						string position = "{" + parameter.ParameterName + "}";
						int i = text.IndexOf(position, start, StringComparison.Ordinal);
						if (i > -1 && (found < 0 || i < found))
						{
							found = i;
							match = parameter;
							matchPosition = position;
						}
					}
					if (match == null) break;
					builder.Append(text, start, found - start);
					builder.Append("?");
					command.Parameters.Add(CreateTextParameter(match));
					start = found + matchPosition.Length;
				}
				if (start < text.Length) builder.Append(text, start, text.Length - start);
				command.CommandText = builder.ToString();
			}
		}

		/// <summary>
		/// Создать позиционный параметр для текста запроса
		/// </summary>
		/// <param name="parameter">исходный параметр</param>
		/// <returns>параметр команды</returns>
		private OdbcParameter CreateTextParameter(ElrinexParameter parameter)
		{
			// Text-command parameters are always bound as input, whatever direction the caller
			// set.
			OdbcParameter param = command.CreateParameter();
			param.DbType = parameter.DbType;
			param.Direction = System.Data.ParameterDirection.Input;
			param.ParameterName = parameter.ParameterName;
			param.Size = parameter.Size;
			param.Value = parameter.Value;
			return param;
		}

		/// <summary>
		/// подготать к выполнению
		/// </summary>
		protected void PrepareCommand()
		{
			// Both rewrite paths start from the stored text, so calling this again rebuilds the
			// statement from scratch rather than from an earlier rewrite.
			switch (this.CommandType)
			{
				case CommandType.StoredProcedure: PrepareStoredProcedure();
					return;
				case CommandType.Text:
					this.command.CommandText = commandText;
					PrepareSqlParameters();
					return;
				// For other command types the text is passed unchanged and no parameters are bound
				// here.
				default:
					this.command.CommandText = commandText;
					return;
			}
		}

		/// <summary>
		/// Подготовить как хранимую процедуру
		/// </summary>
		private void PrepareStoredProcedure()
		{
			string parameters = PrepareProcedureParameters();
			// For example, the name "p" with two bound parameters gives "call p(?, ?);", and with
			// none it gives "call p();".
			this.command.CommandText = string.Format("call {0}({1});", this.commandText, parameters);
		}

		/// <summary>
		/// Подготовка параметров процедуры
		/// </summary>
		/// <returns>параметры процедуры</returns>
		private string PrepareProcedureParameters()
		{
			// Parameters with ReturnValue direction fail the filter below and are not bound, so
			// they get no placeholder.
			this.command.Parameters.Clear();
			string result = string.Empty;
			foreach (ElrinexParameter parameter in this.Parameters)
			{
				if ((parameter.Direction == ParameterDirection.Input) ||
					(parameter.Direction == ParameterDirection.InputOutput) ||
					(parameter.Direction == ParameterDirection.Output))
				{
					// The separator is added only after the first ?, giving "?, ?, ?" for three
					// parameters.
					result += (string.Empty.Equals(result) ? "" : ", ") + "?";
					OdbcParameter param = command.CreateParameter();
					param.DbType = parameter.DbType;
					switch (parameter.Direction)
					{
						case ParameterDirection.Input: param.Direction = System.Data.ParameterDirection.Input; break;
						case ParameterDirection.InputOutput: param.Direction = System.Data.ParameterDirection.InputOutput; break;
						case ParameterDirection.Output: param.Direction = System.Data.ParameterDirection.Output; break;
						case ParameterDirection.ReturnValue: param.Direction = System.Data.ParameterDirection.ReturnValue; break;
					}
					param.ParameterName = parameter.ParameterName;
					param.Size = parameter.Size;
					param.SourceColumn = parameter.SourceColumn;
					param.SourceColumnNullMapping = parameter.SourceColumnNullMapping;
					param.SourceVersion = parameter.SourceVersion;
					param.Value = parameter.Value;
					command.Parameters.Add(param);
				}
			}
			return result;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Преобразовать в исходную команду
		/// </summary>
		/// <returns>исходная команда</returns>
		public override System.Data.Common.DbCommand Unwrap()
		{
			// Returns the wrapped command itself; its CommandText holds the rewritten statement
			// only after preparation has run.
			return command;
		}
		#endregion

	}
}
