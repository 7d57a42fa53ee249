/*
 * Wraps an OleDbCommand so Elrinex code can write parameter tags as {name} in its SQL text. The
 * text is kept in its own field. Before each execution it is copied into the inner command, and
 * PrepareParameters builds the inner parameter list. For text commands that means rewriting each
 * tag into a positional ? marker with a matching OleDbParameter, in text order. Prepare runs that
 * rewrite once and sets a flag, after which executions reuse the inner text and parameters as they
 * stand.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Data;
using System.Text;
using ELRINEX.Common;

namespace ELRINEX.OleDb
{
    class OleDbElrinexCommand : ElrinexCommand
    {
        #region members

        /// <summary>
        /// Runs every query. After a text command has run, its CommandText holds the rewritten ?
        /// form, not the tagged text.
        /// </summary>
        private OleDbCommand       oledbCommand;
        private OleDbConnection    oledbConnection;
        private CommonElrinexProvider provider;
        /// <summary>
        /// Holds the tagged text as the caller set it; CommandText reads and writes only this
        /// field, never the inner command.
        /// </summary>
        private string             sql;

        /// <summary>
        /// Set only by Prepare and never cleared. Once true, no execution copies sql or rebuilds
        /// parameters.
        /// </summary>
        private bool prepared;
        private bool designTimeVisible;
        #endregion
        #region constructors

        /// <summary>
        /// Both arguments are required. The inner command is created from the given connection, so
        /// it starts bound to it.
        /// </summary>
        public OleDbElrinexCommand(CommonElrinexProvider provider, OleDbConnection connection)
        {
            if (provider == null)
            {
                throw new ArgumentNullException();
            }
            if (connection == null)
            {
                throw new ArgumentNullException();
            }

            this.oledbCommand    = connection.CreateCommand();
            this.oledbConnection = connection;
            this.provider        = provider;
        }
        #endregion
        #region Command Interface Implementation

        public override ElrinexProvider Provider
        {
            get
            {
                return this.provider;
            }
            set
            {
                // Values that are not a CommonElrinexProvider are ignored and the old provider
                // stays.
                if (value is CommonElrinexProvider)
                {
                    this.provider = (CommonElrinexProvider)value;
                }
            }
        }

        protected override ElrinexDataReader ExecuteElrinexDataReader(CommandBehavior behavior)
        {
            // The stored text still holds the {name} tags; it is copied over the inner command
            // each time, unless prepared, so a rewrite from an earlier run is not rewritten again.
            if (!this.prepared)
            {
                this.oledbCommand.CommandText = sql;
            }
            this.PrepareParameters();

            try
            {
                OleDbDataReader reader = this.oledbCommand.ExecuteReader(behavior);
                // Reader methods need the provider to be a CommonOleDbElrinexProvider, or this
                // cast throws InvalidCastException. Connection resolves through the DbConnection
                // property to oledbConnection.
                return new OledbElrinexDataReader((CommonOleDbElrinexProvider)this.provider, (OleDbConnection)this.Connection, reader);
            }
            catch (OleDbException)
            {
                // Provider errors from this path are passed on to the caller.
                throw;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as the overload taking a behavior, with CommandBehavior.Default.
        /// </summary>
        public override ElrinexDataReader ExecuteReader()
        {
            if (!this.prepared)
            {
                oledbCommand.CommandText = sql;
            }
            this.PrepareParameters();

            try
            {
                OleDbDataReader reader = this.oledbCommand.ExecuteReader(CommandBehavior.Default);
                return new OledbElrinexDataReader((CommonOleDbElrinexProvider)this.provider, (OleDbConnection)this.Connection, reader);
            }
            catch
            {
                throw;
            }
        }

        public override ElrinexDataReader ExecuteReader(System.Data.CommandBehavior behavior)
        {
            if (!this.prepared)
            {
                this.oledbCommand.CommandText = sql;
            }
            this.PrepareParameters();

            try
            {
                OleDbDataReader reader = this.oledbCommand.ExecuteReader(behavior);
                return new OledbElrinexDataReader((CommonOleDbElrinexProvider)this.provider, (OleDbConnection)this.Connection, reader);
            }
            catch (OleDbException)
            {
                // Same as the protected overload: an OleDbException is passed on, as in the
                // parameterless ExecuteReader.
                throw;
            }
            catch
            {
                throw;
            }
        }

        public override void Cancel()
        {
            this.oledbCommand.Cancel();
        }

        public override string CommandText
        {
            get
            {
                return this.sql;
            }
            set
            {
                this.sql = value;
            }
        }

        public override int CommandTimeout
        {
            get
            {
                return this.oledbCommand.CommandTimeout;
            }
            set
            {
                this.oledbCommand.CommandTimeout = value;
            }
        }

        public override CommandType CommandType
        {
            get
            {
                return this.oledbCommand.CommandType;
            }
            set
            {
                this.oledbCommand.CommandType = value;
            }
        }

        protected override DbConnection DbConnection
        {
            get
            {
                return this.oledbConnection;
            }
            set
            {
                // Updates both the stored connection and the inner command's connection, keeping
                // them the same. Other DbConnection types are ignored.
                if (value is OleDbConnection)
                {
                    this.oledbConnection          = (OleDbConnection)value;
                    this.oledbCommand.Connection  = (OleDbConnection)value;
                }
            }
        }

        protected override DbTransaction DbTransaction
        {
            get
            {
                return this.oledbCommand.Transaction;
            }
            set
            {
                // Non-OleDb transactions are ignored, leaving the current one in place.
                if (value is OleDbTransaction)
                {
                    this.oledbCommand.Transaction = (OleDbTransaction)value;
                }
            }
        }

         
        public override bool DesignTimeVisible
        {
            get
            {
                return this.designTimeVisible;
            }
            set
            {
                this.designTimeVisible = value;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // Callers must use the Elrinex reader methods; the plain DbDataReader path is not
            // supported.
            throw new InvalidOperationException();
        }

        public override int ExecuteNonQuery()
        {
            if (!this.prepared)
            {
                this.oledbCommand.CommandText = sql;
            }
            this.PrepareParameters();
            // Returns the inner command's affected-row count unchanged.
            return this.oledbCommand.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            if (!this.prepared)
            {
                this.oledbCommand.CommandText = sql;
            }
            this.PrepareParameters();
            return this.oledbCommand.ExecuteScalar();
        }

        /// <summary>
        /// Text commands are rewritten before the inner Prepare, so the ? form is what gets
        /// prepared. The flag is set last, so if the inner Prepare throws, the command stays
        /// unprepared.
        /// </summary>
        public override void Prepare()
        {
            this.PrepareParameters();
            this.oledbCommand.Prepare();
            this.prepared = true ;
        }


        private void PrepareParameters()
        {
            if (!this.prepared)
            {
                // Reads the type from the inner command. A type with no case falls to default and
                // leaves the inner parameters untouched.
                switch (this.CommandType)
                {
                    case CommandType.StoredProcedure:

                    case CommandType.TableDirect:

                        // The inner collection is cleared first, so calling this again on an
                        // unprepared command does not add the same parameters a second time.
                        this.oledbCommand.Parameters.Clear();
                        foreach (ElrinexParameter parameter in Parameters)
                        {
                            this.oledbCommand.Parameters.Add(parameter.WrappedParameter);
                        }

                        break;

                    case CommandType.Text:

                        this.PrepareParametersForSQL();
                        break;

                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Example: "SELECT * FROM t WHERE a = {p} AND b = '{q}'" with p = 5 and q = 7 becomes
        /// "SELECT * FROM t WHERE a = ? AND b = ?" with parameters 5 and "7". The quotes around {q}
        /// are removed, and its value is passed as a string.
        /// </summary>
        private void PrepareParametersForSQL()
        {
            if (this.prepared)
            {
                return;
            }

            string commandText = CommandText;
            // Maps each tag's start offset to its parameter. The sorted keys fix the order of the
            // ? markers and so of the OleDb parameters.
            SortedDictionary<int, ElrinexParameter> listOfTextTagPosition = new SortedDictionary<int, ElrinexParameter>();

            foreach (ElrinexParameter parameter in Parameters)
            {
                string text = string.Format("{0}{1}{2}", "{", parameter.ParameterName, "}");
                int    pos  = commandText.IndexOf(text, StringComparison.Ordinal);

                while (pos > -1)
                {
                    // If two parameters share a name, the first in Parameters keeps the offset and
                    // the other is not used there.
                    if (!listOfTextTagPosition.ContainsKey(pos))
                    {
                        listOfTextTagPosition.Add(pos, parameter);
                    }
                    // Searching on from the end of each match finds every non-overlapping
                    // occurrence, so a tag used twice yields two ? markers and two OleDb
                    // parameters with the same value.
                    pos = commandText.IndexOf(text, pos + text.Length, StringComparison.Ordinal);
                }
            }

            // The inner list is rebuilt from scratch on every unprepared run so that earlier runs
            // leave no stale entries.
            this.oledbCommand.Parameters.Clear();

            StringBuilder builder = new StringBuilder();
            int current = 0;

            foreach (KeyValuePair<int, ElrinexParameter> entry in listOfTextTagPosition)
            {
                int start = entry.Key;
                // An offset inside text already consumed, from an overlapping tag, is skipped.
                if (start < current)
                {
                    continue;
                }

                ElrinexParameter parameter = entry.Value;
                string text = string.Format("{0}{1}{2}", "{", parameter.ParameterName, "}");
                int end = start + text.Length;

                // The start > current test keeps the quote before the tag from being one already
                // consumed, and end < Length keeps the index in range. Both quotes must be present
                // for the tag to count as quoted.
                bool quoted = start > current && commandText[start - 1] == '\'' &&
                              end < commandText.Length && commandText[end] == '\'';
                if (quoted)
                {
                    start--;
                    end++;
                }

                builder.Append(commandText, current, start - current);
                builder.Append('?');

                OleDbParameter oledbParameter = this.oledbCommand.CreateParameter();
                object value = parameter.Value;
                // Null and DBNull both become DBNull.Value.
                if (value == null || DBNull.Value.Equals(value))
                {
                    oledbParameter.Value = DBNull.Value;
                }
                else
                {
                    // A quoted tag stood in a string literal, so its value is passed through
                    // ToString to stay text.
                    oledbParameter.Value = quoted ? value.ToString() : value;
                }
                this.oledbCommand.Parameters.Add(oledbParameter);

                current = end;
            }

            // Appends the text after the last tag. With no tags this copies the whole text
            // unchanged and leaves no parameters.
            builder.Append(commandText, current, commandText.Length - current);
            this.oledbCommand.CommandText = builder.ToString();
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                return this.oledbCommand.UpdatedRowSource;
            }
            set
            {
                this.oledbCommand.UpdatedRowSource = value;
            }
        }

        /// <summary>
        /// The inner command is disposed after the base on every call, whatever the value of
        /// disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.oledbCommand.Dispose();
        }

        /// <summary>
        /// Returns the inner command, whose text may already be the ? form rather than the tagged
        /// sql.
        /// </summary>
        public override DbCommand Unwrap()
        {
            return this.oledbCommand;
        }

        /// <summary>
        /// The OleDbParameter comes from the inner command's factory, and
        /// OleDbCommand.CreateParameter does not add it to the inner collection.
        /// </summary>
        public override ElrinexParameter CreateParameter()
        {
            OleDbParameter parameter = this.oledbCommand.CreateParameter();
            return new ElrinexParameter(parameter);
        }

        #endregion
    }
}
