/*
 * Wraps an OleDbCommand so callers can use named parameters, which are mapped onto the positional
 * parameters OLE DB works with. The caller's text is kept in commandText and is rewritten into the
 * inner command only during preparation, while a correspondence list pairs each caller parameter
 * with the OleDbParameter created for it. Each execute method checks that the provider is open,
 * prepares unless Prepare already ran, copies input values into the OLE DB parameters, executes,
 * and then copies output values back. Prepare, execution and the forwarding properties all share
 * the one inner command and the one list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;

using ELRINEX.Common;

namespace ELRINEX.OleDb {	// ADO.Net data providers share the same namespace

	///<summary>Class <c>OleDbElrinexCommandImp</c> is the implementation
	///class which extends <c>ElrinexCommandImp</c> with OLE DB ADO.NET
	///details.</summary>
	internal class OleDbElrinexCommandImp : ElrinexCommandImp {

		// private variables
		private CommonOleDbElrinexProvider provider;
		/// <summary>
		/// The single inner command, created here and disposed with this object; the timeout, type,
		/// transaction and connection properties read and write it directly.
		/// </summary>
		private OleDbCommand command = new OleDbCommand();
		private ElrinexParameterCollection parameters = new ElrinexParameterCollection();
		/// <summary>
		/// Rebuilt on each preparation; the fill methods walk it in order, so its entries match the
		/// positions of the inner command's parameters.
		/// </summary>
		private ParamCorrespondenceList paramCorrespondenceList = new ParamCorrespondenceList();
		/// <summary>
		/// The caller's text, including any {name} placeholders; the inner command's text is
		/// derived from it and is not set through this property.
		/// </summary>
		private string commandText = String.Empty;
		/// <summary>
		/// Set only by Prepare; once it is true, executions skip rebuilding the text and
		/// parameters, so later changes to CommandText or Parameters are not applied.
		/// </summary>
		private bool prepared;

		///<summary>Initialize a new instance of class <c>OleDbElrinexCommandImp</c>.</summary>
		///<param name="provider"><see cref="CommonOleDbElrinexProvider"/></param>
		///<param name="connection"><see cref="System.Data.OleDb.OleDbConnection"/></param>
		public OleDbElrinexCommandImp(CommonOleDbElrinexProvider provider, OleDbConnection connection){
			if (provider == null) throw new ArgumentNullException("provider");
			if (connection == null) throw new ArgumentNullException("connection");
			command.Connection = connection;
			this.provider = provider;
		}

		/// <inheritdoc />
		public override DbCommand Command { get { return command; } }

		/// <inheritdoc />
		public override ElrinexParameterCollection Parameters { get { return parameters; } }

		/// <inheritdoc />
		public override ElrinexProvider Provider {
			get {return provider;}
			set {
				if (value is CommonOleDbElrinexProvider) {
					provider = (CommonOleDbElrinexProvider)value;
				} else {
					throw new ArgumentException();
				}
			}
		}

		/// <inheritdoc />
		public override string CommandText{
			get { return commandText; }
			set { commandText = value; }
		}

		/// <inheritdoc />
		public override int CommandTimeout {
			get { return command.CommandTimeout;}
			set { command.CommandTimeout = value; }
		}

		/// <inheritdoc />
		public override CommandType CommandType {
			get { return command.CommandType; }
			set { command.CommandType = value; }
		}

		/// <inheritdoc />
		protected override DbConnection DbConnection {
			get { return command.Connection; }
			set {
				if (value is OleDbConnection) {
					command.Connection = (OleDbConnection)value;
				} else {
					throw new ArgumentException();
				}
			}
		}

		/// <inheritdoc />
		protected override DbParameterCollection DbParameterCollection { get { return Parameters; } }

		/// <inheritdoc />
		protected override DbTransaction DbTransaction {
			get { return command.Transaction; }
			set {
				if (value is OleDbTransaction) {
					command.Transaction = (OleDbTransaction)value;
				} else {
					throw new ArgumentException();
				}
			}
		}

		/// <inheritdoc />
		public override bool DesignTimeVisible {
			get {return command.DesignTimeVisible; }
			set {command.DesignTimeVisible = value; }
		}

		/// <inheritdoc />
		public override UpdateRowSource UpdatedRowSource {
			get { return command.UpdatedRowSource; }
			set { command.UpdatedRowSource = value; }
		}

		/// <inheritdoc />
		protected override void Dispose(bool disposing) {
			command.Dispose();
			base.Dispose(disposing);
		}

		/// <inheritdoc />
		public override ElrinexDataReader ExecuteReader() {
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <inheritdoc />
		public override ElrinexDataReader ExecuteReader(CommandBehavior behavior) {
			if (provider == null || provider.State != ConnectionState.Open) throw new InvalidOperationException();

			// Without Prepare, the text and the parameter list are rebuilt before every execution
			// from the current CommandText and Parameters.
			if (!prepared) PrepareForExecute();

			FillInputParameters();
			OleDbDataReader reader = command.ExecuteReader(behavior);
			// Output, InputOutput and ReturnValue values are copied back as soon as the call
			// returns.
			FillOutputParameters();

			// Unlike ExecuteDbDataReader, which returns the raw OleDbDataReader, this wraps it
			// together with the provider and the connection.
			return new OledbElrinexDataReader(provider, command.Connection, reader);
		}

		/// <inheritdoc />
		public override void Cancel() {
			command.Cancel();
		}

		/// <inheritdoc />
		protected override DbParameter CreateDbParameter() {
			return CreateParameter();
		}

		/// <inheritdoc />
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) {
			if (provider == null || provider.State != ConnectionState.Open) throw new InvalidOperationException();

			if (!prepared) PrepareForExecute();

			FillInputParameters();
			OleDbDataReader reader = command.ExecuteReader(behavior);
			FillOutputParameters();

			return reader;
		}

		/// <inheritdoc />
		public override int ExecuteNonQuery() {
			if (provider == null || provider.State != ConnectionState.Open) throw new InvalidOperationException();

			if (!prepared) PrepareForExecute();

			FillInputParameters();
			int result = command.ExecuteNonQuery();
			FillOutputParameters();

			return result;
		}

		/// <inheritdoc />
		public override object ExecuteScalar() {
			if (provider == null || provider.State != ConnectionState.Open) throw new InvalidOperationException();

			if (!prepared) PrepareForExecute();

			FillInputParameters();
			object result = command.ExecuteScalar();
			FillOutputParameters();

			return result;
		}

		/// <inheritdoc />
		public override void Prepare() {
			PrepareForExecute();
			// PrepareForExecute runs first, so the inner command already has its final text and
			// parameters when the driver prepares it.
			command.Prepare();
			prepared = true;
		}

		private void PrepareForExecute() {
			switch (CommandType) {
				// TableDirect follows the same path as stored procedures: its text is passed
				// unchanged and every parameter is bound in collection order.
				case CommandType.StoredProcedure:
				case CommandType.TableDirect:
					PrepareSPForExecute();
					break;
				case CommandType.Text:
					PrepareSqlForExecute();
					break;
			}
		}

		private void PrepareSPForExecute() {
			command.CommandText = commandText;
			command.Parameters.Clear();
			paramCorrespondenceList.Clear();
			// Each caller parameter gets a new OleDbParameter that copies its type, direction,
			// nullability, name and size; values are not copied here but by FillInputParameters.
			foreach (ElrinexParameter parameter in parameters) {
				OleDbParameter oleDbParameter = new OleDbParameter();
				oleDbParameter.DbType = parameter.DbType;
				oleDbParameter.Direction = parameter.Direction;
				oleDbParameter.IsNullable = parameter.IsNullable;
				oleDbParameter.ParameterName = parameter.ParameterName;
				oleDbParameter.Size = parameter.Size;

				paramCorrespondenceList.Add(parameter, oleDbParameter);
			}

			// Return-value parameters are moved to the front before the OLE DB parameters are
			// added, so the inner command's order follows the normalized list.
			paramCorrespondenceList.Normalize();
			foreach (ParamCorrespondence parCorrespondence in paramCorrespondenceList) {
				command.Parameters.Add(parCorrespondence.OleDbParam);
			}
		}

		private void PrepareSqlForExecute() {
			command.Parameters.Clear();
			paramCorrespondenceList.Clear();

			// The text is scanned left to right; at each brace, the first Input or InputOutput
			// parameter whose {name} matches at that spot is replaced by a positional ?. For
			// example, WHERE A={a} OR B={a} becomes WHERE A=? OR B=? with two OleDbParameters,
			// both mapped to a. Braces that match no such parameter stay as text, and Output or
			// ReturnValue parameters are never bound on this path.
			string text = commandText ?? String.Empty;
			StringBuilder sb = new StringBuilder(text.Length);
			int pos = 0;
			while (pos < text.Length) {
				ElrinexParameter match = null;
				int placeholderLength = 0;
				if (text[pos] == '{') {
					foreach (ElrinexParameter parameter in parameters) {
						if (parameter.Direction != ParameterDirection.Input &&
							parameter.Direction != ParameterDirection.InputOutput)
							continue;
						string placeholder = "{" + parameter.ParameterName + "}";
						// The comparison is ordinal and made at the current position, so
						// placeholder matching is case-sensitive.
						if (String.CompareOrdinal(text, pos, placeholder, 0, placeholder.Length) == 0) {
							match = parameter;
							placeholderLength = placeholder.Length;
							break;
						}
					}
				}

				if (match != null) {
					OleDbParameter oleDbParameter = new OleDbParameter();
					oleDbParameter.DbType = match.DbType;
					// It is bound as Input even when the caller parameter is InputOutput.
					oleDbParameter.Direction = ParameterDirection.Input;
					oleDbParameter.IsNullable = match.IsNullable;
					oleDbParameter.Size = match.Size;
					paramCorrespondenceList.Add(match, oleDbParameter);
					command.Parameters.Add(oleDbParameter);

					sb.Append('?');
					pos += placeholderLength;
				} else {
					sb.Append(text[pos]);
					pos++;
				}
			}
			command.CommandText = sb.ToString();
		}

		private void FillInputParameters() {
			foreach (ParamCorrespondence parCorrespondence in paramCorrespondenceList){
				switch (parCorrespondence.ElrinexParam.Direction) {
					case ParameterDirection.Input:
					case ParameterDirection.InputOutput:
						// A null value is replaced by ElrinexParameter.GetDefaultValue for that
						// parameter.
						parCorrespondence.OleDbParam.Value = parCorrespondence.ElrinexParam.Value != null
							? parCorrespondence.ElrinexParam.Value
							: ElrinexParameter.GetDefaultValue(parCorrespondence.ElrinexParam);
						break;
				}
			}
		}

		private void FillOutputParameters() {
			foreach (ParamCorrespondence parCorrespondence in paramCorrespondenceList) {
				switch (parCorrespondence.ElrinexParam.Direction) {
					case ParameterDirection.Output:
					case ParameterDirection.InputOutput:
					case ParameterDirection.ReturnValue:
						// Copies the driver's value back into the caller's parameter; when a
						// placeholder is used twice, the value from the later entry is the one
						// that remains.
						parCorrespondence.ElrinexParam.Value = parCorrespondence.OleDbParam.Value;
						break;
				}
			}
		}

		private class ParamCorrespondenceList : List<ParamCorrespondence> {
			public void Add(ElrinexParameter elrinexParam, OleDbParameter oleDbParam) {
				ParamCorrespondence parCorrespondence = new ParamCorrespondence();
				parCorrespondence.ElrinexParam = elrinexParam;
				parCorrespondence.OleDbParam = oleDbParam;
				base.Add(parCorrespondence);
			}

			/// <summary>
			/// Moves ReturnValue entries to the front while keeping their relative order and the
			/// order of the other entries; a list with none is left unchanged.
			/// </summary>
			public void Normalize() {
				List<ParamCorrespondence> returnValueParam = new List<ParamCorrespondence>();
				foreach (ParamCorrespondence parCorrespondence in this) {
					if (parCorrespondence.ElrinexParam.Direction == ParameterDirection.ReturnValue) {
						returnValueParam.Add(parCorrespondence);
					}
				}

				foreach (ParamCorrespondence parCorrespondence in returnValueParam) {
					Remove(parCorrespondence);
				}

				if (returnValueParam.Count > 0) {
					InsertRange(0, returnValueParam);
				}
			}
		}

		private class ParamCorrespondence : IComparable<ParamCorrespondence>  {
			public ElrinexParameter ElrinexParam;
			public OleDbParameter OleDbParam;

			#region IComparable<ParamCorrespondence> Members

			/// <summary>
			/// Orders ReturnValue entries before all others and treats every other pair, including
			/// a null other, as equal.
			/// </summary>
			public int CompareTo(ParamCorrespondence other) {
				if (other == null)
					return 0;

				if (other.ElrinexParam.Direction == ParameterDirection.ReturnValue &&
					ElrinexParam.Direction == ParameterDirection.ReturnValue)
					return 0;

				if (other.ElrinexParam.Direction == ParameterDirection.ReturnValue)
					return 1;

				if (ElrinexParam.Direction == ParameterDirection.ReturnValue)
					return -1;

				return 0;
			}

			#endregion
		}
	}
}
