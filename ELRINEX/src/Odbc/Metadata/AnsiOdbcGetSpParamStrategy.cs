/*
 * Turns the ODBC ProcedureParameters schema collection into an ELRINEX procedure-parameters table.
 * GetProcedureParameters checks that Context is open and reads the data type table and the raw
 * parameter rows through Context. It then creates an empty destination from DataTablesTemplates
 * and hands all three tables to FillSpParamTable. That method validates both input tables, adds
 * one destination row per valid source row and fills it through FillSpParamRow, which calls
 * FillSpParamDirection and then FillSpParamDataType. The data type step matches the source
 * DATA_TYPE code against the SQLType column, derives a simple type from the matched
 * ProviderDbType, and fills only the size columns suited to that simple type.
 */
#region	Using	Directives
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using ELRINEX.DBMS;
using ELRINEX.Common;
#endregion

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Context must be set before GetProcedureParameters is called, because the state check, the
	/// data type lookup and the schema query all go through it. Every fetch and fill step is
	/// virtual, so a subclass can replace any single step.
	/// </summary>
	internal class AnsiOdbcGetSpParamStrategy : IOdbcGetSpParamStrategy
	{
		private OdbcConnection connection;
		private OdbcElrinexProvider context;

		#region	Properties
		public OdbcConnection Connection
		{
			get { return connection; }
			set	{ connection = value; }
		}

		public OdbcElrinexProvider	Context
		{
			get { return context; }
			set	{ context = value; }
		}
		#endregion
		#region IOdbcGetSpParam	Members
		public DataTableEx GetProcedureParameters(string catalog, string schema, string procedure) {
			// The comparison is exact, so a state that combines Open with another flag also
			// throws. A null Context throws before any query runs.
			if ( Context.State != ConnectionState.Open )
				throw new InvalidOperationException();
			// The data types are read before the parameter rows. Both tables come from Context,
			// and either one may fail validation later, which leaves the returned table empty
			// rather than throwing.
			DataTableEx dataTypes = GetDataTypes();
			// The restrictions are positional: catalog, then schema, then procedure name.
			DataTable	sourceTable	= DbGetSpParam(new[] { catalog, schema, procedure });
			DataTableEx	destTable = DataTablesTemplates.CreateProcedureParameters();
			FillSpParamTable( destTable, sourceTable, dataTypes );
			return destTable;
		}
		#endregion

		#region IOdbcGetSpParam Overridables
		/// <summary>
		/// Override this to read parameter rows from a different source. The rows must still pass
		/// ValidateST and ValidateSR to produce any output.
		/// </summary>
		protected virtual DataTable DbGetSpParam( string[] restrictions ) =>
			Context.GetSchema( OdbcMetaDataCollectionNames.ProcedureParameters, restrictions );
		#endregion

		protected virtual DataTableEx	GetDataTypes() => Context.GetDataTypes();

		/// <summary>
		/// A failed table check returns quietly, so the caller gets an empty destination table and
		/// no error. A failed row check skips only that row.
		/// </summary>
		protected virtual void FillSpParamTable( DataTableEx destTable, DataTable sourceTable, DataTableEx dataTypes )
		{
			if ( destTable == null )
				throw new ArgumentNullException(	nameof( destTable ) );
			if ( sourceTable == null )
				throw new ArgumentNullException(	nameof( sourceTable ) );
			if ( dataTypes == null )
				throw new ArgumentNullException(	nameof( dataTypes ) );
			if ( !ValidateDTT( dataTypes ) )
				return;
			if ( !ValidateST(	sourceTable ) )
				return;
			foreach ( DataRow sourceRow in sourceTable.Rows ) {
				if ( !ValidateSR( sourceRow ) )
					continue;

				DataRowEx destRow = destTable.NewRow();

				// The row joins destTable before it is filled. An exception inside FillSpParamRow
				// therefore leaves a partly filled row in the table.
				destTable.Rows.Add( destRow );
				FillSpParamRow( destRow, sourceRow, dataTypes );
			}
		}

		protected virtual void FillSpParamRow( DataRowEx destRow, DataRow sourceRow, DataTableEx dataTypes )
		{
			if ( destRow == null )
				throw new ArgumentNullException(	nameof( destRow ) );
			if ( sourceRow == null )
				throw new ArgumentNullException(	nameof( sourceRow ) );
			if ( dataTypes == null )
				throw new ArgumentNullException(	nameof( dataTypes ) );

			destRow["PROCEDURE_NAME"] = sourceRow["PROCEDURE_NAME"];
			destRow["PROC_PARAMETER_NAME"] = sourceRow["COLUMN_NAME"];
			// ValidateSR has already required a boxed int here. A positive value such as 3 becomes
			// 3UL, while a negative one makes Convert.ToUInt64 throw OverflowException.
			destRow["ORDINAL_POSITION"] = Convert.ToUInt64( sourceRow["ORDINAL_POSITION"] );
			if(!	DBNull.Value.Equals( sourceRow["PROCEDURE_CAT"] ) )
				destRow["CATALOG_NAME"] = sourceRow["PROCEDURE_CAT"];
			if ( !DBNull.Value.Equals( sourceRow["PROCEDURE_SCHEM"] ) )
				destRow["SCHEMA_NAME"] = sourceRow["PROCEDURE_SCHEM"];
			// Any non-zero code counts as nullable. ODBC's 0 gives false, while 1 and also 2
			// (nullability unknown) give true. A null or non-short value leaves IS_NULLABLE unset.
			if (	!DBNull.Value.Equals( sourceRow["NULLABLE"] ) && sourceRow["NULLABLE"] is short ) {
				destRow["IS_NULLABLE"] = !( 0 == ( short )	sourceRow["NULLABLE"] );
			}
			if ( !DBNull.Value.Equals( sourceRow["REMARKS"] ) )
				destRow["DESCRIPTION"] = sourceRow["REMARKS"];
			// Direction is filled before the data type. The data type step can leave its columns
			// unset, but the direction column is always written.
			FillSpParamDirection( destRow, sourceRow );
			FillSpParamDataType( destRow, sourceRow, dataTypes );
		}

		protected virtual void FillSpParamDirection( DataRowEx destRow, DataRow sourceRow )
		{
			if ( destRow == null )
				throw new ArgumentNullException(	nameof( destRow ) );
			if ( sourceRow == null )
				throw new ArgumentNullException(	nameof( sourceRow ) );
			// These are the ODBC COLUMN_TYPE codes: 1 is input, 2 is input-output, 4 is output and 5
			// is a return value; 6 is read as a return value too. Any other code, a result column
			// (3) included, gives Unknown.
			if ( !DBNull.Value.Equals( sourceRow["COLUMN_TYPE"] ) && sourceRow["COLUMN_TYPE"] is short ) {
				switch ( ( short )sourceRow["COLUMN_TYPE"] ) {
					//In
					case 1:
						destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Input;
						break;
					//I/O
					case 2:
						destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.InputOutput;
						break;
					//Out
					case 4:
						destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Output;
						break;
					//Result (perhaps returns a cursor?)
					case 5:
					case 6:
						destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.ReturnValue;
						break;
					default:
						destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Unknown;
						break;
				}
			} else {
				// A DBNull or non-short COLUMN_TYPE also gives Unknown, so
				// PROC_PARAMETER_DIRECTION is never left unset.
				destRow["PROC_PARAMETER_DIRECTION"] = ElrinexParameterDirection.Unknown;
			}
		}

		/// <summary>
		/// Only the first data type row whose SQLType equals the source code is used. When no row
		/// matches, DATA_TYPE, CCS_TYPE and all size columns stay unset.
		/// </summary>
		protected virtual void FillSpParamDataType( DataRowEx destRow, DataRow sourceRow, DataTableEx dataTypes )
		{
			if ( destRow == null )
				throw new ArgumentNullException(	nameof( destRow ) );
			if ( sourceRow == null )
				throw new ArgumentNullException(	nameof( sourceRow ) );
			if ( dataTypes == null )
				throw new ArgumentNullException(	nameof( dataTypes ) );
			if ( !DBNull.Value.Equals( sourceRow["DATA_TYPE"] ) && sourceRow["DATA_TYPE"] is short ) {
				DataRowEx dataTypeRow = null;

				foreach ( DataRowEx dataRow in dataTypes.Rows ) {
					// The cast requires every SQLType value scanned to be a boxed short. A DBNull
					// or a wider integer in that column throws InvalidCastException.
					if ( ( short )sourceRow["DATA_TYPE"] == ( short )dataRow[OdbcMetaDataColumnNames.SQLType] ) {
						dataTypeRow = dataRow;
						break;
					}
				}
				if ( dataTypeRow != null ) {
					destRow["DATA_TYPE"] = GetDataType( dataTypeRow );
					destRow["CCS_TYPE"] = GetCCSType( dataTypeRow );
					// The simple type chooses which size columns are filled. For example, a
					// non-long VarChar maps to CCText, so MAX_LENGTH comes from COLUMN_SIZE and
					// OCTET_LENGTH from CHAR_OCTET_LENGTH. Simple types not listed here get no
					// size columns.
					switch ( ( ElrinexSimpleTypes )destRow["CCS_TYPE"] ) {
						case ElrinexSimpleTypes.CCInteger:
							destRow["NUMERIC_PRECISION"] = GetNumericPrecision( sourceRow );
							break;
						case ElrinexSimpleTypes.CCFloat:
						case ElrinexSimpleTypes.CCSingle:
							destRow["NUMERIC_PRECISION"] = GetNumericPrecision( sourceRow );
							ParseNumericScale( sourceRow, destRow );
							break;
						case ElrinexSimpleTypes.CCText:
						case ElrinexSimpleTypes.CCMemo:
							destRow["MAX_LENGTH"]	= GetCharacterMaxLength( sourceRow );
							destRow["OCTET_LENGTH"] = GetCharacterOctetLength( sourceRow);
							break;
						case ElrinexSimpleTypes.CCDateTime:
						case ElrinexSimpleTypes.CCDate:
						case ElrinexSimpleTypes.CCTime:
							// For date and time types the column size goes into DATE_TIME_PRECISION.
							destRow["DATE_TIME_PRECISION"] = GetDateTimePrecision( sourceRow );
							break;
						case ElrinexSimpleTypes.CCBoolean:
							// Booleans get a fixed precision of 1 rather than the driver's
							// COLUMN_SIZE.
							destRow["NUMERIC_PRECISION"] = 1;
							break;
					}
				}
			}
		}

		#region	Tool	Methods
		/// <summary>
		/// Only the presence of the three columns is checked, not their types. GetCCSType and the
		/// SQLType lookup still rely on the values casting to OdbcType, bool and short.
		/// </summary>
		private	bool ValidateDTT( DataTableEx table ) {
			bool ret = table	!= null
				&& table.Columns.Contains(	DbMetaDataColumnNames.ProviderDbType )
				&& table.Columns.Contains(	DbMetaDataColumnNames.IsLong )
				&& table.Columns.Contains(	OdbcMetaDataColumnNames.SQLType );
			return( ret );
		}
		/// <summary>
		/// Every listed column must exist with exactly the stated type. A driver that reports
		/// COLUMN_SIZE as long, for instance, fails here, and the whole result has no rows.
		/// </summary>
		private	bool ValidateST( DataTable table ) {
			//Generic Checks; does not check every column since doing so would be unnecessary.
			bool ret =  table != null && table.Columns.Contains(
					"PROCEDURE_CAT" ) &&
					table.Columns["PROCEDURE_CAT"]
					.DataType == typeof( string ) &&
					table.Columns.Contains( "PROCEDURE_SCHEM" ) &&
					table.Columns["PROCEDURE_SCHEM"]
					.DataType == typeof( string ) &&
					table.Columns.Contains( "PROCEDURE_NAME" ) &&
					table.Columns["PROCEDURE_NAME"]
					.DataType == typeof( string ) &&
					table.Columns.Contains( "COLUMN_NAME" ) &&
					table.Columns["COLUMN_NAME"].DataType == typeof( string ) &&
					table.Columns.Contains( "COLUMN_TYPE" ) &&
					table.Columns["COLUMN_TYPE"].DataType == typeof( short ) &&
					table.Columns.Contains( "DATA_TYPE" ) &&
					table.Columns["DATA_TYPE"].DataType == typeof( short ) &&
					table.Columns.Contains( "COLUMN_SIZE" ) &&
					table.Columns["COLUMN_SIZE"].DataType == typeof( int ) &&
					table.Columns.Contains( "BUFFER_LENGTH" ) &&
					table.Columns["BUFFER_LENGTH"].DataType == typeof( int ) &&
					table.Columns.Contains( "DECIMAL_DIGITS" ) &&
					table.Columns["DECIMAL_DIGITS"].DataType == typeof( short ) &&
					table.Columns.Contains( "NUM_PREC_RADIX" ) &&
					table.Columns["NUM_PREC_RADIX"].DataType == typeof( short ) &&
					table.Columns.Contains( "NULLABLE" ) &&
					table.Columns["NULLABLE"].DataType == typeof( short ) &&
					table.Columns.Contains( "REMARKS" ) &&
					table.Columns["REMARKS"].DataType == typeof( string ) &&
					table.Columns.Contains( "CHAR_OCTET_LENGTH" ) &&
					table.Columns["CHAR_OCTET_LENGTH"].DataType == typeof( int ) &&
					table.Columns.Contains( "ORDINAL_POSITION" ) &&
					table.Columns["ORDINAL_POSITION"].DataType == typeof( int );
			return( ret );
		}
		/// <summary>
		/// The int test on ORDINAL_POSITION mirrors the column type ValidateST demands. It is what
		/// lets FillSpParamRow convert the value without a format error.
		/// </summary>
		private	bool ValidateSR( DataRow sourceRow ) =>
			//Required row fields check.
			!DBNull.Value.Equals( sourceRow["PROCEDURE_NAME"] ) &&
			!DBNull.Value.Equals( sourceRow["COLUMN_NAME"] ) &&
			!DBNull.Value.Equals( sourceRow["ORDINAL_POSITION"] ) &&
			sourceRow["ORDINAL_POSITION"] is int;
		private	long GetDateTimePrecision( DataRow sourceRow ) =>
			//MSDN Suggests this is a size instead of a precision.
			!DBNull.Value.Equals( sourceRow["COLUMN_SIZE"] )
				? Convert.ToInt64( sourceRow["COLUMN_SIZE"] ) : 0;
		/// <summary>
		/// When DECIMAL_DIGITS is DBNull, NUMERIC_SCALE is not written at all and keeps whatever
		/// default the template gives it.
		/// </summary>
		private void ParseNumericScale( DataRow sourceRow, DataRowEx destRow )
		{
			if ( !DBNull.Value.Equals(	sourceRow["DECIMAL_DIGITS"]	  ) ) {
				destRow["NUMERIC_SCALE"] = Convert.ToInt32( sourceRow["DECIMAL_DIGITS"] );
			}
		}
		/// <summary>
		/// Unlike ParseNumericScale, a DBNull size is written as 0 rather than skipped. A parameter
		/// with unknown precision therefore reads as precision 0.
		/// </summary>
		private	long GetNumericPrecision( DataRow sourceRow ) =>
			!DBNull.Value.Equals( sourceRow["COLUMN_SIZE"] )
				? Convert.ToInt64( sourceRow["COLUMN_SIZE"] ) : 0;
		private	long GetCharacterOctetLength( DataRow sourceRow ) =>
			!DBNull.Value.Equals( sourceRow["CHAR_OCTET_LENGTH"] )
				? Convert.ToInt64( sourceRow["CHAR_OCTET_LENGTH"] ) : 0;
		/// <summary>
		/// The maximum length is taken from COLUMN_SIZE, in characters, not from BUFFER_LENGTH.
		/// </summary>
		private	long GetCharacterMaxLength( DataRow sourceRow ) =>
			!DBNull.Value.Equals( sourceRow["COLUMN_SIZE"] )
				? Convert.ToInt64( sourceRow["COLUMN_SIZE"] ) : 0;

		/// <summary>
		/// A null row or a DBNull ProviderDbType falls back to CCMemo, the same result as an
		/// unlisted OdbcType.
		/// </summary>
		private	ElrinexSimpleTypes GetCCSType( DataRowEx dataTypeRow ) {
			if ( dataTypeRow == null || DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.ProviderDbType] ) )
				return ( ElrinexSimpleTypes.CCMemo );
			// A DBNull IsLong yields false through short-circuiting. Any other value is cast to
			// bool, so the column must hold a bool or the cast throws.
			bool isLong = ( !DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.IsLong] ) || dataTypeRow[DbMetaDataColumnNames.IsLong] is bool ) && ( bool )dataTypeRow[DbMetaDataColumnNames.IsLong];

			// Numeric and Decimal count as float; Timestamp gives CCTime. Unlisted types fall back
			// to CCMemo.
			switch ( ( OdbcType )dataTypeRow[DbMetaDataColumnNames.ProviderDbType] ) {
				case OdbcType.BigInt:
				case OdbcType.Int:
				case OdbcType.SmallInt:
				case OdbcType.TinyInt:
					return ( ElrinexSimpleTypes.CCInteger );
				case OdbcType.Bit:
					return ( ElrinexSimpleTypes.CCBoolean );
				case OdbcType.Char:
				case OdbcType.NChar:
				case OdbcType.NText:
				case OdbcType.NVarChar:
				case OdbcType.Text:
				case OdbcType.VarChar:
					// The long flag only matters for character types. VarChar with IsLong true
					// gives CCMemo, while VarChar with IsLong false gives CCText.
					return ( isLong ? ElrinexSimpleTypes.CCMemo : ElrinexSimpleTypes.CCText );
				case OdbcType.Date:
					return ( ElrinexSimpleTypes.CCDate );
				case OdbcType.DateTime:
				case OdbcType.SmallDateTime:
					return ( ElrinexSimpleTypes.CCDateTime );
				case OdbcType.Decimal:
				case OdbcType.Numeric:
				case OdbcType.Double:
				case OdbcType.Real:
					return ( ElrinexSimpleTypes.CCFloat );
				case OdbcType.Timestamp:
				case OdbcType.Time:
					return ( ElrinexSimpleTypes.CCTime );
				default:
					return ( ElrinexSimpleTypes.CCMemo );
			}
		}

		/// <summary>
		/// The destination DATA_TYPE holds an OleDbType code as an int. Either OdbcTypeConverter
		/// maps the ODBC type to that code, or BSTR is used when the provider type is missing.
		/// </summary>
		private	int GetDataType( DataRowEx dataTypeRow ) =>
			dataTypeRow == null ||
			DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.ProviderDbType] ) ? ( int )OleDbType.BSTR : ( int )OdbcTypeConverter.ToOleDbTypes( ( OdbcType )dataTypeRow[DbMetaDataColumnNames.ProviderDbType] );
		#endregion
	}

}
