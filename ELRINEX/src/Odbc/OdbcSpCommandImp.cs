/*
 * Builds and runs an ODBC stored-procedure call in escape syntax from a procedure name and an
 * ElrinexParameterCollection. Every Execute method runs the same sequence: Check validates the
 * object state, PrepareCommand writes the call text and binds the connection, and
 * PrepareParameters rebuilds the OdbcCommand's parameters. Parameters are rebuilt with any return
 * value first, because ODBC binds the "?" placeholders by position. Command, Connection,
 * CommandText and Parameters must all be set before any Execute call.
 */
using ELRINEX.Common;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc
{
    using System;

    internal class OdbcSpCommandImp
    {
        /// <summary>
        /// Pieces joined by PrepareCommand; for procedure P with a return value and two other
        /// parameters the text becomes "{? = call P(?, ?)}".
        /// </summary>
        private const string CommandPrefix = "{";
        private const string CommandPostfix = "}";
        private const string RetValuePart = "? = ";
        private const string ProcedurePart = "call {0}";
        private const string ParametersPart = "({0})";
        private const string ParameterPart = "?";
        private const string ParameterSeparator = ", ";

        private OdbcCommand command;
        private ElrinexParameterCollection parameters;
        private OdbcConnection connection;
        /// <summary>
        /// Holds only the procedure name; the full call text is written into command.CommandText on
        /// each execution.
        /// </summary>
        private String commandText;

        /// <summary>
        /// Everything starts null, so Check rejects execution until the properties are assigned.
        /// </summary>
        public OdbcSpCommandImp()
        {
            this.command = null;
            this.parameters = null;
            this.connection = null;
        }

        /// <summary>
        /// Getter and Setter for the property command.
        /// </summary>
        public OdbcCommand Command
        {
            get { return this.command; }
            set { this.command = value; }
        }

        /// <summary>
        /// Getter and Setter for the property parameters.
        /// </summary>
        public ElrinexParameterCollection Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        public OdbcConnection Connection
        {
            get { return this.connection; }
            set { this.connection = value; }
        }

        public String CommandText
        {
            get { return this.commandText; }
            set { this.commandText = value; }
        }

        /// <summary>
        /// Execution Commands to Database with OdbcSpCommandImp parameters.
        /// </summary>
        public void ExecuteNonQuery()
        {
            // Check must run first because both Prepare methods dereference command and
            // parameters; text and parameters are rebuilt on every call, so changes to Parameters
            // between executions take effect.
            Check();
            PrepareCommand();
            PrepareParameters();

            this.command.ExecuteNonQuery();

        }

        /// <summary>
        /// Execution Commands to Database with OdbcSpCommandImp parameters.
        /// with return value
        /// </summary>
        public object ExecuteScalar()
        {
            Check();
            PrepareCommand();
            PrepareParameters();

            return this.command.ExecuteScalar();

        }

        /// <summary>
        /// The reader is returned open, and closing it is left to the caller.
        /// </summary>
        public OdbcDataReader ExecuteReader()
        {
            Check();
            PrepareCommand();
            PrepareParameters();

            return this.command.ExecuteReader();

        }

        /// <summary>
        /// Check the Object state
        /// </summary>
        private void Check()
        {
            // Each failed condition throws InvalidOperationException without a message, so the
            // exception alone does not say which condition failed.
            if (this.command == null)
            {
                throw new InvalidOperationException();
            }
            if (this.connection == null)
            {
                throw new InvalidOperationException();
            }
            if (String.IsNullOrEmpty(this.commandText))
            {
                throw new InvalidOperationException();
            }
            // This is the ADO.NET ConnectionState of the OdbcConnection, not the ELRINEX enum used
            // elsewhere.
            if (this.connection.State != System.Data.ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

        }

        /// <summary>
        /// Parameters Prepare
        /// </summary>
        private void PrepareParameters()
        {
            // Clearing first keeps repeated executions from accumulating duplicate parameters.
            this.command.Parameters.Clear();

            // Two passes put return-value parameters ahead of the rest, matching the leading "? ="
            // placeholder; the others keep their collection order.
            foreach (ElrinexParameter lp in this.parameters)
            {
                if (lp.Direction == ParameterDirection.ReturnValue)
                {
                    AddParameter(lp);
                }
            }
            foreach (ElrinexParameter lp in this.parameters)
            {
                if (lp.Direction != ParameterDirection.ReturnValue)
                {
                    AddParameter(lp);
                }
            }
        }

        private void AddParameter(ElrinexParameter lp)
        {
            // Null entries are skipped here, yet PrepareCommand still counts them when
            // writing placeholders.
            if (lp == null)
            {
                return;
            }

            // The bound direction comes from ElrinexParameterDirection through GetDirection, while
            // the ordering in PrepareParameters and the placeholder logic read lp.Direction.
            OdbcParameter op = new OdbcParameter();
            op.Direction = GetDirection(lp);
            op.IsNullable = lp.IsNullable;
            op.OdbcType = OdbcTypeConverter.GetOdbcType(lp.OleDbType);
            op.ParameterName = lp.ParameterName;
            op.Size = lp.Size;
            op.Value = GetValue(lp);

            this.command.Parameters.Add(op);
        }

        private Object GetValue(ElrinexParameter lp)
        {
            // Null and the empty string both count as missing. For example, "" with DbType.Int32
            // becomes 0, while DBNull.Value is not null and is passed through unchanged.
            bool valueNotNull = lp.Value != null && (!(lp.Value is String) || !String.Empty.Equals(lp.Value));
            if (valueNotNull)
            {
                return lp.Value;
            }

            // The substitute depends on DbType. Strings, Object, Xml and unlisted types get an
            // empty string, Binary and Guid get DBNull, and Boolean gets false. Every numeric type
            // gets a boxed int 0, Date gets today at midnight, and the other date and time types
            // get the current local time.
            switch (lp.DbType)
            {
                case DbType.AnsiString:
                case DbType.String:
                case DbType.AnsiStringFixedLength:
                case DbType.StringFixedLength:
                    return String.Empty;
                case DbType.Binary:
                    return DBNull.Value;
                case DbType.Boolean:
                    return false;
                case DbType.Byte:
                case DbType.SByte:
                case DbType.Decimal:
                case DbType.Double:
                case DbType.Single:
                case DbType.Currency:
                case DbType.Int16:
                case DbType.UInt16:
                case DbType.Int32:
                case DbType.UInt32:
                case DbType.Int64:
                case DbType.UInt64:
                case DbType.VarNumeric:
                    return 0;
                case DbType.Date:
                    return DateTime.Today;
                case DbType.DateTime:
                case DbType.DateTime2:
                case DbType.DateTimeOffset:
                case DbType.Time:
                    return DateTime.Now;
                case DbType.Guid:
                    return DBNull.Value;
                case DbType.Object:
                    return String.Empty;
                case DbType.Xml:
                    return String.Empty;
                default:
                    return String.Empty;
            }

        }

        private ParameterDirection GetDirection(ElrinexParameter lp)
        {
            switch (lp.ElrinexParameterDirection)
            {
                // Unknown and any unlisted value fall back to Input.
                case ElrinexParameterDirection.Unknown:
                    return ParameterDirection.Input;
                case ElrinexParameterDirection.Input:
                    return ParameterDirection.Input;
                case ElrinexParameterDirection.Output:
                    return ParameterDirection.Output;
                case ElrinexParameterDirection.InputOutput:
                    return ParameterDirection.InputOutput;
                case ElrinexParameterDirection.ReturnValue:
                    return ParameterDirection.ReturnValue;
                default:
                    return ParameterDirection.Input;
            }

        }

        /// <summary>
        /// Maps DbType to OdbcType. Unsigned integers share their signed counterpart's type (UInt16
        /// to SmallInt), and StringFixedLength maps to Char. Other strings, Xml and unlisted values
        /// become VarChar, while Object maps to Binary.
        /// </summary>
        private OdbcType ToOdbcType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString:
                    return OdbcType.VarChar;
                case DbType.AnsiStringFixedLength:
                    return OdbcType.VarChar;
                case DbType.Binary:
                    return OdbcType.Binary;
                case DbType.Boolean:
                    return OdbcType.Bit;
                case DbType.Byte:
                    return OdbcType.TinyInt;
                case DbType.Currency:
                    return OdbcType.Decimal;
                case DbType.Date:
                    return OdbcType.Date;
                case DbType.DateTime:
                    return OdbcType.DateTime;
                case DbType.DateTime2:
                    return OdbcType.DateTime;
                case DbType.DateTimeOffset:
                    return OdbcType.DateTime;
                case DbType.Decimal:
                    return OdbcType.Decimal;
                case DbType.Double:
                    return OdbcType.Double;
                case DbType.Guid:
                    return OdbcType.UniqueIdentifier;
                case DbType.Int16:
                    return OdbcType.SmallInt;
                case DbType.Int32:
                    return OdbcType.Int;
                case DbType.Int64:
                    return OdbcType.BigInt;
                case DbType.Object:
                    return OdbcType.Binary;
                case DbType.SByte:
                    return OdbcType.TinyInt;
                case DbType.Single:
                    return OdbcType.Real;
                case DbType.String:
                    return OdbcType.VarChar;
                case DbType.StringFixedLength:
                    return OdbcType.Char;
                case DbType.Time:
                    return OdbcType.Time;
                case DbType.UInt16:
                    return OdbcType.SmallInt;
                case DbType.UInt32:
                    return OdbcType.Int;
                case DbType.UInt64:
                    return OdbcType.BigInt;
                case DbType.VarNumeric:
                    return OdbcType.Numeric;
                case DbType.Xml:
                    return OdbcType.VarChar;
                default:
                    return OdbcType.VarChar;
            }

        }


        /// <summary>
        /// Preapre Command
        /// </summary>
        private void PrepareCommand()
        {
            // returnValP is reassigned on each pass, so it ends true only when the loop breaks at
            // a ReturnValue parameter; an empty collection leaves it false.
            bool returnValP = false;
            foreach (ElrinexParameter lp in this.parameters)
            {
                returnValP = (lp.Direction == ParameterDirection.ReturnValue);
                if (returnValP)
                {
                    break;
                }
            }

            // The return value gets its own "? =" slot, so it is excluded from the argument count.
            // Three parameters with one return value give count 2, "(?, ?)", and zero arguments
            // give no parentheses, as in "{call P}".
            int count = this.parameters.Count - (returnValP ? 1 : 0);
            string parameters = String.Empty;
            if (count > 0)
            {
                parameters += ParameterPart;
                for (int i = 1; i < count; i++)
                {
                    parameters += ParameterSeparator + ParameterPart;
                }
                parameters = string.Format(ParametersPart, parameters);
            }

            this.command.CommandText = CommandPrefix +
                (returnValP ? RetValuePart : String.Empty) +
                string.Format(ProcedurePart, this.commandText) +
                parameters +
                CommandPostfix;

            // Text is used because the escape sequence itself carries the call; the connection is
            // reassigned on every execution so it always matches the Connection property.
            this.command.CommandType = CommandType.Text;
            this.command.Connection = this.connection;

        }
    }
}
