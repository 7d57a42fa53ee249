/*
 * Reads HyperSQL procedure parameters over ODBC into the procedure-parameters template table.
 * GetProcedureParameters requires the provider to be open, runs the query that HyperSQLQueries
 * builds for the given catalog, schema and procedure on the connection passed to the constructor,
 * and loads the rows into a plain DataTable. FillProcedureParameters then checks the column layout
 * and maps each source row through small Get helpers, which turn DBNull or out-of-range values
 * into DBNull. The parameter's type decides which size columns get filled.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Procedure parameters strategy for HSQL.
	/// </summary>
	class OdbcHSQLProcedureParameterStrategy : OdbcProcedureParametersStrategy
	{
		// Fields
		OdbcConnection connection;

		// Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="OdbcHSQLProcedureParameterStrategy"/> class.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <param name="connection">The connection.</param>
		/// <exception cref="System.ArgumentNullException">Parameter connection is NULL.</exception>
		public OdbcHSQLProcedureParameterStrategy(
			OdbcElrinexProvider provider, OdbcConnection connection)
			: base(provider)
		{
			// A null connection is rejected here rather than when the first query runs, so the
			// lock and command below always have an instance.
			if (connection == null)
			{
				throw new ArgumentNullException("Parameter connection is NULL.");
			}

			this.connection = connection;
		}

		// Methods
		/// <summary>
		/// Gets the procedure parameters.
		/// </summary>
		/// <param name="catalog">The catalog.</param>
		/// <param name="schema">The schema.</param>
		/// <returns></returns>
		/// <exception cref="System.InvalidOperationException">Connection closed.</exception>
		public override DataTableEx GetProcedureParameters(
			string catalog, string schema, string procedure)
		{
			// The state check reads the provider given to the base constructor, not the connection
			// field used for the query.
			if (Provider.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("Connection closed.");
			}

			DataTableEx resultTable = DataTablesTemplates.CreateProcedureParameters();
			try
			{
				DataTable infoTable = new DataTable();

				// Locking the shared connection keeps this command from running alongside other
				// code that locks the same instance.
				lock (connection)
				{
					using (OdbcCommand command = connection.CreateCommand())
					{
						command.CommandText =
							HyperSQLQueries.GetProcedureParametersQueryP(catalog, schema, procedure);
						command.CommandType = CommandType.Text;

						using (OdbcDataReader reader = command.ExecuteReader())
						{
							infoTable.Load(reader);
						}
					}
				}

				FillProcedureParameters(infoTable, resultTable);

				return resultTable;
			}
			catch (Exception ex)
			{
				// Errors from the query, the load or the fill are logged, and whatever rows were
				// already added are returned.
				Logger.WriteError(0, ex);
				return resultTable;
			}
		}

		private void FillProcedureParameters(System.Data.DataTable sourceTable, DataTableEx destTable)
		{
			if (destTable == null)
			{
				return;
			}

			// If any of the fourteen expected columns is missing, or one of the eight type-checked
			// columns has another type, nothing is added.
			bool valid = ValidateST(sourceTable);

			if (!valid)
			{
				return;
			}

			foreach (System.Data.DataRow row in sourceTable.Rows)
			{
				valid = ValidateSR(row);

				// This returns rather than skips: the first row lacking a catalog, schema,
				// procedure, column or type name ends the fill, so rows after it are dropped while
				// earlier rows stay.
				if (!valid)
				{
					return;
				}

				// The row is added to destTable only at the end of the loop body, after every
				// field has been set.
				DataRowEx newRow = destTable.NewRow();
				newRow["CATALOG_NAME"] = row["PROCEDURE_CAT"];
				newRow["SCHEMA_NAME"] = row["PROCEDURE_SCHEM"];
				newRow["PROCEDURE_NAME"] = row["PROCEDURE_NAME"];
				newRow["PROC_PARAMETER_NAME"] = row["COLUMN_NAME"];
				newRow["ORDINAL_POSITION"] = GetOrdinalPosition(row);
				newRow["IS_NULLABLE"] = GetIsNullable(row);
				newRow["DATA_TYPE"] = GetDataType(row);
				newRow["DESCRIPTION"] = GetDescription(row);
				newRow["PROC_PARAMETER_DIRECTION"] = GetParameterDirection(row);
				newRow["CCS_TYPE"] = GetCCSType(row);

				// CCS_TYPE has just been set from GetCCSType, which always returns a
				// ElrinexProcParamTypes value, so this cast holds.
				ElrinexProcParamTypes ccsType = (ElrinexProcParamTypes)newRow["CCS_TYPE"];
				// Any type not listed below leaves NUMERIC_PRECISION, NUMERIC_SCALE, MAX_LENGTH,
				// OCTET_LENGTH and DATE_TIME_PRECISION unset.
				switch (ccsType)
				{
					case ElrinexProcParamTypes.BigInt:
					case ElrinexProcParamTypes.Int:
					case ElrinexProcParamTypes.SmallInt:
					case ElrinexProcParamTypes.TinyInt:
						newRow["NUMERIC_PRECISION"] = GetNumPrec(row);
						break;

					case ElrinexProcParamTypes.Bit:
						// A bit parameter gets precision 1 whatever the source reports.
						newRow["NUMERIC_PRECISION"] = 1;
						break;

					case ElrinexProcParamTypes.Char:
					case ElrinexProcParamTypes.NChar:
					case ElrinexProcParamTypes.NText:
					case ElrinexProcParamTypes.NVarChar:
					case ElrinexProcParamTypes.Text:
					case ElrinexProcParamTypes.VarChar:
						// Character length comes from the PRECISION column, not LENGTH;
						// OCTET_LENGTH comes from CHAR_OCTET_LENGTH.
						newRow["MAX_LENGTH"] = GetCharMaxLen(row);
						newRow["OCTET_LENGTH"] = GetCharOctetLen(row);
						break;

					case ElrinexProcParamTypes.DateTime:
					case ElrinexProcParamTypes.SmallDateTime:
					case ElrinexProcParamTypes.Timestamp:
					case ElrinexProcParamTypes.Date:
					case ElrinexProcParamTypes.Time:
						newRow["DATE_TIME_PRECISION"] =
							GetDateTimePrecision(row);
						break;

					case ElrinexProcParamTypes.Decimal:
					case ElrinexProcParamTypes.Numeric:
					case ElrinexProcParamTypes.Double:
					case ElrinexProcParamTypes.Real:
						newRow["NUMERIC_PRECISION"] = GetNumPrec(row);
						newRow["NUMERIC_SCALE"] = GetNumScale(row);
						break;
				}
				destTable.Rows.Add(newRow);
			}
		}

		/// <summary>
		/// Maps the COLUMN_TYPE code: 1 gives Input, 2 InputOutput, 4 Output and 5 ReturnValue,
		/// while DBNull, 3 or any other code gives Unknown.
		/// </summary>
		private object GetParameterDirection(System.Data.DataRow sourceRow)
		{
			if (sourceRow["COLUMN_TYPE"] == System.DBNull.Value)
			{
				return ElrinexParameterDirection.Unknown;
			}

			switch (System.Convert.ToInt32(sourceRow["COLUMN_TYPE"]))
			{
				case 1:
					return ElrinexParameterDirection.Input;
				case 2:
					return ElrinexParameterDirection.InputOutput;
				case 4:
					return ElrinexParameterDirection.Output;
				case 5:
					return ElrinexParameterDirection.ReturnValue;
				default:
					return ElrinexParameterDirection.Unknown;
			}
		}

		private object GetDescription(System.Data.DataRow sourceRow)
		{
			return sourceRow["REMARKS"];
		}

		/// <summary>
		/// This and the other size readers catch only OverflowException; a value Convert cannot
		/// handle at all escapes to GetProcedureParameters, which logs it and stops the fill.
		/// </summary>
		private object GetDateTimePrecision(System.Data.DataRow sourceRow)
		{
			if (sourceRow["PRECISION"] == System.DBNull.Value)
			{
				return System.DBNull.Value;
			}

			try
			{
				return System.Convert.ToInt64(sourceRow["PRECISION"]);
			}
			catch (System.OverflowException)
			{
				return System.DBNull.Value;
			}
		}

		/// <summary>
		/// Scale is converted to Int32 while precision and lengths use Int64, so a scale above
		/// Int32.MaxValue becomes DBNull.
		/// </summary>
		private object GetNumScale(System.Data.DataRow sourceRow)
		{
			if (sourceRow["SCALE"] == System.DBNull.Value)
			{
				return System.DBNull.Value;
			}

			try
			{
				return System.Convert.ToInt32(sourceRow["SCALE"]);
			}
			catch (System.OverflowException)
			{
				return System.DBNull.Value;
			}
		}

		private object GetNumPrec(System.Data.DataRow sourceRow)
		{
			if (sourceRow["PRECISION"] == System.DBNull.Value)
			{
				return System.DBNull.Value;
			}

			try
			{
				return System.Convert.ToInt64(sourceRow["PRECISION"]);
			}
			catch (System.OverflowException)
			{
				return System.DBNull.Value;
			}
		}

		private object GetCharOctetLen(System.Data.DataRow sourceRow)
		{
			if (sourceRow["CHAR_OCTET_LENGTH"] == System.DBNull.Value)
			{
				return System.DBNull.Value;
			}

			try
			{
				return System.Convert.ToInt64(sourceRow["CHAR_OCTET_LENGTH"]);
			}
			catch (System.OverflowException)
			{
				return System.DBNull.Value;
			}
		}

		private object GetCharMaxLen(System.Data.DataRow sourceRow)
		{
			if (sourceRow["PRECISION"] == System.DBNull.Value)
			{
				return System.DBNull.Value;
			}

			try
			{
				return System.Convert.ToInt64(sourceRow["PRECISION"]);
			}
			catch (System.OverflowException)
			{
				return System.DBNull.Value;
			}
		}

		/// <summary>
		/// A DBNull TYPE_NAME falls back to Char, although ValidateSR already stops at such rows;
		/// otherwise the name goes through HyperSQLMetadataColumns.ToOdbcType and then
		/// OdbcTypeConverter.
		/// </summary>
		private object GetCCSType(System.Data.DataRow sourceRow)
		{
			return sourceRow["TYPE_NAME"] == System.DBNull.Value
				? ElrinexProcParamTypes.Char
				: OdbcTypeConverter.ToProcParamType(
					HyperSQLMetadataColumns.ToOdbcType((string)sourceRow["TYPE_NAME"]));
		}

		/// <summary>
		/// Uses the same TYPE_NAME path as GetCCSType but ends in ElrinexType, with Char as the
		/// DBNull fallback.
		/// </summary>
		private object GetDataType(System.Data.DataRow sourceRow)
		{
			return sourceRow["TYPE_NAME"] == System.DBNull.Value
				? ElrinexType.Char
				: OdbcTypeConverter.ToElrinexType(
					HyperSQLMetadataColumns.ToOdbcType((string)sourceRow["TYPE_NAME"]));
		}

		/// <summary>
		/// Equals compares against a boxed Int16, so only a short zero gives false; 1, 2 and a zero
		/// stored as any other numeric type all give true, and DBNull gives false.
		/// </summary>
		private object GetIsNullable(System.Data.DataRow sourceRow)
		{
			// Nullable ==  0 - no nulls, 1 - nulls allowed, 2 - unknown
			return sourceRow["NULLABLE"] != System.DBNull.Value &&
						 !sourceRow["NULLABLE"].Equals((short)0);
		}

		/// <summary>
		/// Converting to UInt64 makes a negative position throw OverflowException, so -1 becomes
		/// DBNull while 3 becomes 3UL.
		/// </summary>
		private object GetOrdinalPosition(System.Data.DataRow sourceRow)
		{
			try
			{
				return sourceRow["ORDINAL_POSITION"] == System.DBNull.Value
					? System.DBNull.Value
					: (object)System.Convert.ToUInt64(sourceRow["ORDINAL_POSITION"]);
			}
			catch (System.OverflowException)
			{
				return System.DBNull.Value;
			}
		}

		private bool ValidateSR(System.Data.DataRow sourceRow)
		{
			return sourceRow != null 
				&& sourceRow["PROCEDURE_CAT"] != System.DBNull.Value
				&& sourceRow["PROCEDURE_SCHEM"] != System.DBNull.Value
				&& sourceRow["PROCEDURE_NAME"] != System.DBNull.Value
				&& sourceRow["COLUMN_NAME"] != System.DBNull.Value
				&& sourceRow["TYPE_NAME"] != System.DBNull.Value;
		}

		/// <summary>
		/// The six columns without a type check are still required to exist; those that are read go
		/// through Convert, so their exact numeric type does not matter.
		/// </summary>
		private bool ValidateST(System.Data.DataTable sourceTable)
		{
			return sourceTable != null
				&& sourceTable.Columns.Contains("PROCEDURE_CAT")
				&& sourceTable.Columns.Contains("PROCEDURE_SCHEM")
				&& sourceTable.Columns.Contains("PROCEDURE_NAME")
				&& sourceTable.Columns.Contains("COLUMN_NAME")
				&& sourceTable.Columns.Contains("TYPE_NAME")
				&& sourceTable.Columns.Contains("COLUMN_TYPE")
				&& sourceTable.Columns.Contains("PRECISION")
				&& sourceTable.Columns.Contains("LENGTH")
				&& sourceTable.Columns.Contains("SCALE")
				&& sourceTable.Columns.Contains("RADIX")
				&& sourceTable.Columns.Contains("NULLABLE")
				&& sourceTable.Columns.Contains("REMARKS")
				&& sourceTable.Columns.Contains("CHAR_OCTET_LENGTH")
				&& sourceTable.Columns.Contains("ORDINAL_POSITION")
				&& sourceTable.Columns["PROCEDURE_CAT"].DataType.Equals(typeof(System.String))
				&& sourceTable.Columns["PROCEDURE_SCHEM"].DataType.Equals(typeof(System.String))
				&& sourceTable.Columns["PROCEDURE_NAME"].DataType.Equals(typeof(System.String))
				&& sourceTable.Columns["COLUMN_NAME"].DataType.Equals(typeof(System.String))
				&& sourceTable.Columns["TYPE_NAME"].DataType.Equals(typeof(System.String))
				&& sourceTable.Columns["COLUMN_TYPE"].DataType.Equals(typeof(System.Int16))
				&& sourceTable.Columns["REMARKS"].DataType.Equals(typeof(System.String))
				&& sourceTable.Columns["ORDINAL_POSITION"].DataType.Equals(typeof(System.Int32));

		}
	}
}
