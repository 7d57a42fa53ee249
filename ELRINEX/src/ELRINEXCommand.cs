/*
 * Wraps a provider-specific command implementation and forwards almost every member to it. The
 * implementation is created only when Provider is set with a CommonElrinexProvider, through that
 * provider's CommandFactory. Until then, getters return defaults such as null, 0, CommandType.Text
 * or UpdateRowSource.None, setters do nothing, and the execute methods and Prepare throw
 * InvalidOperationException. The command text is stored here and copied to the implementation on
 * each ExecuteNonQuery, ExecuteScalar, ExecuteReader and Prepare call, so it can be set before or
 * after the provider.
 */
using System;
using System.Data;
using System.Data.Common;

using ELRINEX.Common;


namespace ELRINEX {
	/// <summary>
	/// Команда, передающая выполнение реализации, созданной поставщиком.
	/// </summary>
	public class ElrinexCommand : DbCommand {
		/// <summary>
		/// Null until a supported provider is assigned; every forwarding member checks it first.
		/// </summary>
		private ElrinexCommandImp implementator;
		/// <summary>
		/// Kept on the wrapper so text set before an implementation exists is not lost; it reaches
		/// the implementation only when a command runs or is prepared.
		/// </summary>
		private string commandText;

		/// <summary>
		/// The chained constructor has already assigned Provider, so the implementation exists
		/// here; if the provider was not a CommonElrinexProvider, the transaction is discarded.
		/// </summary>
		public ElrinexCommand(string cmdText, ElrinexProvider connection, DbTransaction transaction) : this(cmdText, connection) {
			if (implementator != null) {
				implementator.Transaction = transaction;
			}
		}
		public ElrinexCommand(string cmdText, ElrinexProvider connection) : this(cmdText) {
			Provider = connection;
		}
		public ElrinexCommand(string cmdText) {
			commandText = cmdText;
		}
		public ElrinexCommand() {}

		/// <summary>
		/// The connection is not exposed through the DbCommand property; this class works only
		/// through Provider.
		/// </summary>
		protected override DbConnection DbConnection {
			get {
				throw new NotSupportedException();
			}
			set {
				throw new NotSupportedException();
			}
		}

		protected override DbParameterCollection DbParameterCollection {
			get {
				if (implementator == null) {
					return null;
				}
				return implementator.Parameters;
			}
		}

		protected override DbTransaction DbTransaction {
			get {
				if (implementator == null) {
					return null;
				}
				return implementator.Transaction;
			}
			set {
				if (implementator != null) {
					implementator.Transaction = value;
				}
			}
		}

		public override string CommandText {
			get {
				return commandText;
			}
			set {
				commandText = value;
			}
		}

		/// <summary>
		/// A timeout set before an implementation exists is dropped, and the getter then reports 0.
		/// </summary>
		public override int CommandTimeout {
			get {
				if (implementator == null) {
					return 0;
				}
				return implementator.CommandTimeout;
			}
			set {
				if (implementator != null) {
					implementator.CommandTimeout = value;
				}
			}
		}

		public override CommandType CommandType {
			get {
				if (implementator == null) {
					return CommandType.Text;
				}
				return implementator.CommandType;
			}
			set {
				if (implementator != null) {
					implementator.CommandType = value;
				}
			}
		}

		public override bool DesignTimeVisible {
			get {
				throw new NotSupportedException();
			}
			set {
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Reads from the implementation, so it stays null until a CommonElrinexProvider has been
		/// assigned.
		/// </summary>
		public virtual ElrinexProvider Provider {
			get {
				if (implementator == null) {
					return null;
				}
				return implementator.Provider;
			}
            set {
			    // Only a CommonElrinexProvider can create an implementation; null or any other
			    // provider leaves the current one unchanged.
			    if(value != null && value is CommonElrinexProvider) {
                    // This disposes any previous implementation; parameters, transaction, timeout
                    // and command type held by the old one are not copied to the new one here.
                    SetImplementator(((CommonElrinexProvider)value).CommandFactory.CreateCommandImp());
			    }
            }
		}

		public ElrinexParameterCollection Parameters {
			get {
				if (implementator == null) {
					return null;
				}
				return implementator.Parameters;
			}
		}

		public override UpdateRowSource UpdatedRowSource {
			get {
				if (implementator == null) {
					return UpdateRowSource.None;
				}
				return implementator.UpdatedRowSource;
			}
			set {
				if (implementator != null) {
					implementator.UpdatedRowSource = value;
				}
			}
		}

		protected override DbParameter CreateDbParameter() {
			return CreateParameter();
		}

		/// <summary>
		/// The implementation is disposed before the base class releases its own resources.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (implementator != null) {
				implementator.Dispose();
			}
			base.Dispose (disposing);
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) {
			// Reading goes through ExecuteReader, which returns ElrinexDataReader; the DbCommand path
			// is not supported.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Passing null disposes the current implementation and returns the command to the state
		/// with no implementation.
		/// </summary>
		internal void SetImplementator(ElrinexCommandImp implementator) {
			if (this.implementator != null) {
				this.implementator.Dispose();
			}
			this.implementator = implementator;
		}


		public override void Cancel() {
			if (implementator != null) {
				implementator.Cancel();
			}
		}

		public virtual ElrinexParameter CreateParameter() {
			return new ElrinexParameter();
		}

		/// <summary>
		/// Copying the text at execution time makes later changes to CommandText take effect on the
		/// next call.
		/// </summary>
		public override int ExecuteNonQuery() {
			if (implementator == null) {
				throw new InvalidOperationException();
			}
			implementator.CommandText = commandText;
			return implementator.ExecuteNonQuery();
		}

		public override object ExecuteScalar() {
			if (implementator == null) {
				throw new InvalidOperationException();
			}
			implementator.CommandText = commandText;
			return implementator.ExecuteScalar();
		}

		public virtual ElrinexDataReader ExecuteReader() {
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <summary>
		/// All reader overloads end here; ExecuteElrinexDataReader also routes here.
		/// </summary>
		public virtual ElrinexDataReader ExecuteReader(CommandBehavior behavior) {
			if (implementator == null) {
				throw new InvalidOperationException();
			}
			implementator.CommandText = commandText;
			return implementator.ExecuteReader(behavior);
		}

		/// <summary>
		/// Reader entry point for subclasses that execute a command of their own.
		/// </summary>
		protected virtual ElrinexDataReader ExecuteElrinexDataReader(CommandBehavior behavior) {
			return ExecuteReader(behavior);
		}

		public override void Prepare() {
			if (implementator == null) {
				throw new InvalidOperationException();
			}
			implementator.CommandText = commandText;
			implementator.Prepare();
		}

		/// <summary>
		/// Returns the underlying ADO.NET command from the implementation, or null if there is
		/// none.
		/// </summary>
		public virtual DbCommand Unwrap() {
			if (implementator == null) {
				return null;
			}
			return implementator.Command;
		}
	}
}
