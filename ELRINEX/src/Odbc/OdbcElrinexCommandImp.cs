/*
 * Runs ELRINEX commands through an OdbcCommand, rewriting the caller's text and parameters into
 * ODBC's positional form before every execution. PrepareForExecute chooses the rewrite: text
 * commands have their {Name} placeholders replaced by '?', stored procedures become an ODBC call
 * escape, and other command types pass through unchanged. The execute methods check the provider's
 * CnBusy flag, which every command of that provider sees. When InstantConnect is set they open the
 * connection themselves and set that flag. After running they copy output values back through the
 * recorded parameter pairs.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;
using System.Collections.Generic;

using ELRINEX.Common;
using System.Text;

namespace ELRINEX.Odbc
{
    /// <summary>
    /// Wraps an OdbcCommand and rewrites the text and parameters of the ELRINEX command into ODBC's
    /// positional '?' form before each run.
    /// </summary>
    class OdbcElrinexCommandImp : ElrinexCommandImp
    {
        // Context
        private OdbcElrinexProvider provider;

        // .NET OdbcCommand
        private OdbcCommand command = new OdbcCommand() ;

        // Parameter collection
        private ElrinexParameterCollection parameters = new ElrinexParameterCollection();
        /// <summary>
        /// Pairs each ELRINEX parameter with the ODBC parameter built for it in the last
        /// stored-procedure binding. Text rewriting clears this list without adding to it, so
        /// output values are copied back only for stored-procedure calls.
        /// </summary>
        private List<ParameterRelation> paramBindings = new List<ParameterRelation>();

        private bool prepared;
        private bool designTimeDefault;
        private bool instantConnect;
        /// <summary>
        /// Holds the text as the caller wrote it; the rewritten form lives only in the wrapped
        /// command's CommandText.
        /// </summary>
        private string commandText = string.Empty;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="OdbcElrinexCommandImp">OdbcElrinexCommandImp</see>.
        /// </summary>
        public OdbcElrinexCommandImp(OdbcElrinexProvider provider, OdbcConnection connection)
        {
            // Checking for errors
            if (provider == null)
            {
                // Both the provider and the connection are required; either one being null throws
                // ArgumentNullException.
                throw new ArgumentNullException("provider");
            }

            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            // Setting up objects
            this.provider = provider;
            command.Connection = connection;
        }

        /// <summary>
        /// Exposes the wrapped OdbcCommand itself, whose CommandText holds the text from the last
        /// rewrite.
        /// </summary>
        public override DbCommand Command
        {
            get
            {
                return command;
            }
        }

        /// <summary>
        /// Instructs the library to open and close the connection automatically when
        /// execution methods are called.
        /// </summary>
        /// <remarks>If we currently have a connection open manually it will cause a
        /// an exception.</remarks>
        public bool InstantConnect
        {
            get
            {
                return instantConnect;
            }

            set
            {
                instantConnect = value;
            }
        }

        /// <summary>
        /// Gets the collection of <see cref="ElrinexParameter">ElrinexParameter</see> relative to command.
        /// </summary>
        public override ElrinexParameterCollection Parameters
        {
            get
            {
                return parameters;
            }
        }

        public override ElrinexProvider Provider
        {
            get
            {
                return provider;
            }

            set
            {

                // A null provider is accepted, but any other value must be an OdbcElrinexProvider,
                // or ArgumentException is thrown.
                if (value == null)
                {
                    provider = null;
                    return;
                }

                if (value is OdbcElrinexProvider)
                {
                    provider = value as OdbcElrinexProvider;

                    return;
                }

                throw new ArgumentException();
            }
        }

        public override ElrinexDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public override ElrinexDataReader ExecuteReader(CommandBehavior behavior)
        {
            // Checking for errors
            if (provider.CnBusy)
            {
                // CnBusy stays set after a successful instant-connect ExecuteReader, so a further
                // execution on the same provider throws here until something clears the flag.
                throw new InvalidOperationException();
            }

            // Preparing for execute, prepared or not, so the current text and values are bound
            PrepareForExecute();

            // Fetching dictionary
            DataTableEx dataTypes = provider.GetDataTypes();

            // Opening the connection
            if (instantConnect)
            {
                // The text is rewritten and the data-type dictionary is fetched before the
                // connection is opened, so a failure in either leaves no connection open and
                // CnBusy unchanged.
                command.Connection.Open();
                provider.CnBusy = true;
            }

            // Executing 
            try
            {
                // On success the connection and CnBusy are left as set. The wrapping reader
                // receives the connection, the instant-connect setting and the unwrapped data-type
                // dictionary.
                OdbcDataReader reader = command.ExecuteReader(behavior);

                // Fetching output parameters
                FillOutputParameters();

                OdbcElrinexDataReader result = new OdbcElrinexDataReader(provider, reader, dataTypes.UnWrap());
                result.Connection = command.Connection;
                result.InstantConnect = instantConnect;

                return result;
            }
            catch
            {
                // On failure only a connection opened here is closed; one the caller opened stays
                // open.
                if (instantConnect)
                    command.Connection.Close();
                // CnBusy is cleared here even when this call did not set it.
                provider.CnBusy = false;

                throw;
            }
        }

        public override void Cancel()
        {
            command.Cancel();
        }

        /// <summary>
        /// The getter returns the caller's original text, never the rewritten ODBC form.
        /// </summary>
        public override string CommandText
        {
            get
            {
                return commandText;
            }

            set
            {
                // The text is rewritten at each run, prepared or not.
                commandText = value;
            }
        }

        public override int CommandTimeout
        {
            get
            {
                return command.CommandTimeout;
            }

            set
            {
                command.CommandTimeout = value;
            }
        }

        public override CommandType CommandType
        {
            get
            {
                return command.CommandType;
            }

            set
            {
                command.CommandType = value;
            }
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        protected override DbConnection DbConnection
        {
            get
            {
                return command.Connection;
            }

            set
            {
                // A null connection is allowed; any connection that is not an OdbcConnection
                // throws ArgumentException.
                if (value == null)
                {
                    command.Connection = null;

                    return;
                }

                if (value is OdbcConnection)
                {
                    command.Connection = value as OdbcConnection;

                    return;
                }

                throw new ArgumentException();
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get
            {
                return parameters;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get
            {
                return command.Transaction;
            }
            // Assigning through DbCommand's Transaction property lets a general DbTransaction be
            // passed, because OdbcCommand's own property is typed to OdbcTransaction.
            set
            {
                ((DbCommand)command).Transaction = value;
            }
        }

        public override bool DesignTimeVisible
        {
            get
            {
                return designTimeDefault;
            }

            set
            {
                designTimeDefault = value;
            }
        }

        /// <summary>
        /// Returns the raw OdbcDataReader rather than an ELRINEX reader. It refuses InstantConnect
        /// with NotSupportedException, so the connection must already be open. CnBusy is checked
        /// here but is neither set nor cleared.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (provider.CnBusy)
            {
                throw new InvalidOperationException();
            }

            if (instantConnect)
            {
                throw new NotSupportedException();
            }


            PrepareForExecute();

            DbDataReader reader = command.ExecuteReader(behavior);

            FillOutputParameters();

            return reader;
        }

        public override int ExecuteNonQuery()
        {
            if (provider.CnBusy)
            {
                throw new InvalidOperationException();
            }

            PrepareForExecute();

            if (instantConnect)
            {
                command.Connection.Open();
                provider.CnBusy = true;
            }

            try
            {
                // The finally block clears CnBusy after both success and failure, even when
                // InstantConnect is off.
                int nAffectedRows = command.ExecuteNonQuery();

                // Fetching output parameters
                FillOutputParameters();

                return nAffectedRows;
            }
            finally
            {
                // Only a connection opened here is closed; one the caller opened stays open.
                if (instantConnect)
                    command.Connection.Close();
                provider.CnBusy = false;
            }
        }

        public override object ExecuteScalar()
        {
            // Checking for errors
            if (provider.CnBusy)
            {
                throw new InvalidOperationException();
            }

            PrepareForExecute();

            if (instantConnect)
            {
                command.Connection.Open();
                provider.CnBusy = true;
            }

            try
            {
                // Follows the same order as ExecuteNonQuery: rewrite, open if needed, run, copy
                // outputs, then close. It returns the driver's value from the first column of the
                // first row.
                object obj = command.ExecuteScalar();

                // Fetching output parameters
                FillOutputParameters();

                return obj;
            }
            finally
            {
                // Only a connection opened here is closed; one the caller opened stays open.
                if (instantConnect)
                    command.Connection.Close();
                provider.CnBusy = false;
            }
        }

        /// <summary>
        /// Rewrites before the driver prepares, because ODBC must see the '?' text, and sets
        /// prepared only once both have succeeded. Each run rewrites and binds again, so a text or
        /// a parameter value changed after Prepare is used.
        /// </summary>
        public override void Prepare()
        {
            PrepareForExecute();

            command.Prepare();
            prepared = true;
        }

        /// <summary>
        /// Prepares command and parameters for command execution.
        /// </summary>
        private void PrepareForExecute()
        {
            // Text and StoredProcedure rebuild the ODBC parameter list from scratch. Any other
            // type sends the text unchanged and leaves the ODBC parameters and bindings from the
            // previous run in place.
            switch (CommandType)
            {
                case CommandType.Text:
                    PrepareSqlForExecute();

                    break;

                case CommandType.StoredProcedure:
                    command.CommandText = BuildSpCommand();
                    BindParameters();
                    break;

                default:
                    command.CommandText = commandText;
                    break;
            }
        }

        /// <summary>
        /// Prepares sql query for execution.
        /// </summary>
        private void PrepareSqlForExecute()
        {
            // Both lists are emptied first so that bindings from an earlier run do not accumulate.
            paramBindings.Clear();
            command.Parameters.Clear();

            // A null CommandText is treated as empty and yields empty ODBC text with no
            // parameters.
            string text = commandText ?? string.Empty;
            StringBuilder sb = new StringBuilder();
            int position = 0;

            // Each pass finds the earliest placeholder at or after position among the Input and
            // InputOutput parameters. With parameters x and y, the text "a = '{x}' AND b = {y} OR
            // c = {x}" becomes "a = ? AND b = ? OR c = ?" bound to x, y, x. A name used twice
            // therefore yields two ODBC parameters.
            while (position < text.Length)
            {
                ElrinexParameter match = null;
                int matchIndex = -1;
                int matchLength = 0;

                foreach (ElrinexParameter elrinexParam in parameters)
                {
                    switch (elrinexParam.Direction)
                    {
                        case ParameterDirection.Input:
                        case ParameterDirection.InputOutput:
                            string token = "{" + elrinexParam.ParameterName + "}";
                            // Matching is ordinal and case-sensitive. Output and ReturnValue
                            // parameters are not substituted, so their {Name} text stays in the
                            // SQL.
                            int index = text.IndexOf(token, position, StringComparison.Ordinal);

                            // The strict less-than keeps the earlier parameter in collection order
                            // when two tokens start at the same index.
                            if (index >= 0 && (matchIndex < 0 || index < matchIndex))
                            {
                                match = elrinexParam;
                                matchIndex = index;
                                matchLength = token.Length;
                            }
                            break;
                    }
                }

                if (match == null)
                {
                    // When no further placeholder is found, the rest of the text is copied whole;
                    // a text with no placeholders passes through unchanged.
                    sb.Append(text, position, text.Length - position);
                    break;
                }

                int start = matchIndex;
                int end = matchIndex + matchLength;

                // A quoted placeholder stands for a single value
                if (start > position && text[start - 1] == '\'' &&
                    end < text.Length && text[end] == '\'')
                {
                    // Quotes are absorbed only when they sit on both sides of the token and the
                    // opening quote lies in text not yet consumed. So '{x}' becomes ?, but '{x}
                    // alone keeps its quote.
                    start--;
                    end++;
                }

                sb.Append(text, position, start - position);
                sb.Append('?');

                OdbcParameter odbcParam = new OdbcParameter();
                odbcParam.DbType = match.DbType;
                // InputOutput parameters are bound as Input only, and Size is not copied, unlike
                // in the stored-procedure binding.
                odbcParam.Direction = ParameterDirection.Input;
                odbcParam.IsNullable = match.IsNullable;
                odbcParam.ParameterName = match.ParameterName;
                // A null value is replaced by the default that GetDefaultValue gives for this
                // parameter.
                odbcParam.Value = (match.Value != null) ? (match.Value) :
                        ElrinexParameter.GetDefaultValue(match);

                command.Parameters.Add(odbcParam);

                position = end;
            }

            command.CommandText = sb.ToString();
        }

        /// <summary>
        /// Builds stored procedure sql query for executions.
        /// </summary>
        private string BuildSpCommand()
        {
            // With text "proc" and parameters [ReturnValue, Input, Output] this builds "{ ? = call
            // proc(?, ?) }". With no non-return parameters it builds "{ call proc }", with no
            // parentheses.
            StringBuilder commandString = new StringBuilder(CommandText);
            commandString.Insert(0, "call ");

            bool hasInput = false;
            bool firstInput = true;
            bool hasRetVal = false;

            foreach (ElrinexParameter param in parameters)
            {
                switch (param.Direction)
                {
                    case ParameterDirection.ReturnValue:
                        if (!hasRetVal)
                        {
                            hasRetVal = true;
                            // Only the first ReturnValue parameter adds the leading "? = " marker.
                            commandString.Insert(0, "? = ");
                        }

                        break;

                    default:
                        // Every non-return direction, Output included, adds one positional marker
                        // in collection order.
                        if (firstInput)
                        {
                            firstInput = false;
                            hasInput = true;
                            commandString.Append("(?");
                        }
                        else
                        {
                            commandString.Append(", ?");
                        }
                        break;
                }
            }


            if (hasInput)
            {
                commandString.Append(")");
            }

            commandString.Insert(0, "{ ");
            commandString.Append(" }");

            return commandString.ToString();
        }

        /// <summary>
        /// Gets how should be updated the rowset.
        /// </summary>
        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                return command.UpdatedRowSource;
            }
            set
            {
                command.UpdatedRowSource = value;
            }
        }

        /// <summary>
        /// Pairs one ELRINEX parameter with the ODBC parameter created for it, so values can be
        /// copied back after a run.
        /// </summary>
        private class ParameterRelation
        {
            public ElrinexParameter ElrinexParam;
            public OdbcParameter OdbcParam;
        }

        /// <summary>
        /// Binds ElrinexParameters to OdbcParameters.
        /// </summary>
        private void BindParameters()
        {
            // Return values are bound in a first pass because their marker comes before the call
            // in the text and ODBC binds by position. The remaining parameters follow in
            // collection order to match the markers from BuildSpCommand.
            paramBindings.Clear();
            command.Parameters.Clear();

            foreach (ElrinexParameter elrinexParam in parameters)
            {
                if (elrinexParam.Direction == ParameterDirection.ReturnValue)
                {
                    // Return-value parameters get no name or value, only type, direction,
                    // nullability and size.
                    OdbcParameter odbcParam = new OdbcParameter();

                    odbcParam.DbType = elrinexParam.DbType;
                    odbcParam.Direction = elrinexParam.Direction;
                    odbcParam.IsNullable = elrinexParam.IsNullable;
                    odbcParam.Size = elrinexParam.Size;

                    command.Parameters.Add(odbcParam);

                    ParameterRelation paramRel = new ParameterRelation();
                    paramRel.ElrinexParam = elrinexParam;
                    paramRel.OdbcParam = odbcParam;

                    paramBindings.Add(paramRel);
                }
            }

            foreach (ElrinexParameter elrinexParam in parameters)
            {
                if (elrinexParam.Direction != ParameterDirection.ReturnValue)
                {
                    OdbcParameter odbcParam = new OdbcParameter();

                    odbcParam.DbType = elrinexParam.DbType;
                    odbcParam.Direction = elrinexParam.Direction;
                    odbcParam.IsNullable = elrinexParam.IsNullable;
                    odbcParam.ParameterName = elrinexParam.ParameterName;
                    odbcParam.Size = elrinexParam.Size;
                    odbcParam.Value = (elrinexParam.Value != null) ? (elrinexParam.Value) :
                            ElrinexParameter.GetDefaultValue(elrinexParam); ;

                    command.Parameters.Add(odbcParam);

                    ParameterRelation paramRel = new ParameterRelation();
                    paramRel.ElrinexParam = elrinexParam;
                    paramRel.OdbcParam = odbcParam;

                    paramBindings.Add(paramRel);
                }
            }
        }

        /// <summary>
        /// Fills ElrinexParameters with informations from OdbcParameters after
        /// executing command.
        /// </summary>
        private void FillOutputParameters()
        {
            // Copies the driver's values back for Output, InputOutput and ReturnValue pairs; Input
            // parameters keep the caller's values.
            foreach (ParameterRelation paramRel in paramBindings)
            {
                switch (paramRel.ElrinexParam.Direction)
                {
                    case ParameterDirection.Output:
                    case ParameterDirection.InputOutput:
                    case ParameterDirection.ReturnValue:
                        paramRel.ElrinexParam.Value = paramRel.OdbcParam.Value;
                        break;
                }
            }
        }
    }
}
