/*
 * Builds an ELRINEX columns table for one table by running a HyperSQL text query. GetColumns runs
 * the query from HyperSQLQueries.GetColumnsQueryR while holding a lock on Connection, loads the
 * reader into a DataTable, then reads the DataTypes collection through Context and passes both to
 * FillColumns. FillColumns validates the tables, adds a row per valid source row and copies names,
 * position, nullability and default. FillDataType then maps the source DATA_TYPE text to an
 * OdbcType and looks that type up in the data type table for its IsLong flag and .NET type. The
 * resulting simple type decides which precision, scale or length fields are filled, each keeping
 * DBNull and clamping overflow to the maximum of its integer type.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Both Connection and Context must be set. Context supplies the state check and the data type
	/// table, and Connection runs the query.
	/// </summary>
	internal class HSQLOdbcGetColumnsStrategy : IOdbcGetColumnsStrategy
	{
		#region Properties
		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public OdbcElrinexProvider Context {
			get { return context; }
			set { context = value; }
		}

		public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
		{
			get { return convertDataTypesStrategy; }
			set { convertDataTypesStrategy = value; }
		}
		#endregion

		#region IOdbcGetColumnsStrategy Members

		public DataTableEx GetColumns( string catalog, string schema, string table )
		{
			// This check sits outside the try, so a closed context surfaces to the caller as
			// InvalidOperationException. A null context surfaces as NullReferenceException.
			// Neither is logged.
			if ( context.State != ConnectionState.Open )
				throw new InvalidOperationException();

			DataTableEx columnsTable = DataTablesTemplates.CreateColumns();

			// Every failure from here on is logged and swallowed. The caller then receives
			// columnsTable with whatever rows were added before the exception, possibly none.
			try {
				DataTable sourceTable = new DataTable();
				string hsqlCmd;

				hsqlCmd = HyperSQLQueries.GetColumnsQueryR( catalog, schema, table );

				// Locking the connection object serialises command execution with any other code
				// that locks the same object. A null Connection makes lock throw
				// ArgumentNullException, which the catch below logs.
				lock ( Connection ) {
					using ( OdbcCommand cmd = Connection.CreateCommand() ) {
						cmd.CommandText = hsqlCmd;
						cmd.CommandType = CommandType.Text;
						using ( OdbcDataReader odr = cmd.ExecuteReader() ) {
							// Load infers the column types from the reader. ValidateST later
							// demands exact types such as long for the length columns, so a driver
							// reporting int instead yields an empty result.
							sourceTable.Load( odr );
						}
					}
				}
				// The data type table is read after the lock is released, with no restrictions.
				DataTable dataTypes = context.GetSchema( DbMetaDataCollectionNames.DataTypes, null );
				FillColumns( sourceTable, dataTypes, columnsTable );
				return ( columnsTable );
			} catch ( Exception e )
			{
				Logger.WriteError( 0, e );
				return ( columnsTable );
			}
		}
		#endregion

		#region Private	tools
		/// <summary>
		/// A null destination or a failed check on either table returns quietly, leaving the
		/// template table without rows.
		/// </summary>
		private void FillColumns( DataTable sourceTable, DataTable dataTypes, DataTableEx destTable )
		{
			if ( destTable == null )
				return;
			if ( !ValidateST( sourceTable ) )
				return;
			if ( !ValidateDT( dataTypes ) )
				return;

			foreach ( DataRow sourceRow in sourceTable.Rows ) {
				if ( !ValidateSR( sourceRow ) )
					continue;

				DataRowEx destRow = destTable.NewRow();

				// The row joins destTable before its values are set. If a later step throws, the
				// partly filled row stays in the table that GetColumns returns.
				destTable.Rows.Add( destRow );

				destRow["CATALOG_NAME"] = sourceRow["TABLE_CATALOG"];
				destRow["SCHEMA_NAME"] = sourceRow["TABLE_SCHEMA"];
				destRow["TABLE_NAME"] = sourceRow["TABLE_NAME"];
				destRow["COLUMN_NAME"] = sourceRow["COLUMN_NAME"];
				destRow["ORDINAL_POSITION"] = GetOrdinalPosition( sourceRow );
				destRow["IS_NULLABLE"] = GetIsNullable( sourceRow );
				destRow["DEFAULT_VALUE"] = GetDefaultValue( sourceRow );
				destRow["COLUMN_HAS_DEFAULT"] = GetHasDefault( sourceRow );
				// The data type step runs last and may stop early. Names, position, nullability
				// and default are written even when no type information is found.
				FillDataType( dataTypes, sourceRow, destRow );
			}
		}

		/// <summary>
		/// DATA_TYPE and CCS_TYPE come from the source's own type text. The matched data type row
		/// contributes only the IsLong flag and the .NET type, and without a valid match none of
		/// the type columns are written.
		/// </summary>
		private void FillDataType( DataTable dataTypes, DataRow sourceRow, DataRowEx destRow )
		{
			DataRow dataTypeRow = GetDataTypeRow( dataTypes, sourceRow );

			if ( !ValidateDTR( dataTypeRow ) )
				return;
			bool isLong = GetIsLong( dataTypeRow );
			OdbcType sourceODBCType = GetOdbcType( sourceRow );

			destRow["DATA_TYPE"] = OdbcTypeConverter.ToElrinexType( sourceODBCType );
			destRow["CCS_TYPE"] = OdbcTypeConverter.ToSimpleType( sourceODBCType, isLong );
			destRow["NATIVE_TYPE"] = GetNativeType( dataTypeRow );
			// For a text type, MAX_LENGTH and OCTET_LENGTH are filled. For a date or time type
			// only DATE_TIME_PRECISION is filled, and simple types not listed here get no size
			// fields.
			switch ( ( ElrinexSimpleTypes )destRow["CCS_TYPE"] ) {
				case ElrinexSimpleTypes.CCInteger:
					destRow["NUMERIC_PRECISION"] = GetNumericPrecision( sourceRow );
					break;
				case ElrinexSimpleTypes.CCFloat:
				case ElrinexSimpleTypes.CCSingle:
					destRow["NUMERIC_PRECISION"] = GetNumericPrecision( sourceRow );
					destRow["NUMERIC_SCALE"] = GetNumericScale( sourceRow );
					break;
				case ElrinexSimpleTypes.CCText:
				case ElrinexSimpleTypes.CCMemo:
					destRow["MAX_LENGTH"] = GetCharacterMaxLen( sourceRow );
					destRow["OCTET_LENGTH"] = GetCharOctetLen( sourceRow );
					break;
				case ElrinexSimpleTypes.CCDateTime:
				case ElrinexSimpleTypes.CCDate:
				case ElrinexSimpleTypes.CCTime:
					destRow["DATE_TIME_PRECISION"] = GetDateTimePrecision( sourceRow );
					break;
				case ElrinexSimpleTypes.CCBoolean:
					destRow["NUMERIC_PRECISION"] = 1;
					break;
			}
		}

		/// <summary>
		/// A DBNull length stays DBNull. A value outside the Int64 range is written as
		/// Int64.MaxValue instead of throwing.
		/// </summary>
		private object GetCharOctetLen( DataRow sourceRow )
		{
			if ( DBNull.Value.Equals( sourceRow["CHARACTER_OCTET_LENGTH"] ) )
				return ( DBNull.Value );
			try {
				return ( Convert.ToInt64( sourceRow["CHARACTER_OCTET_LENGTH"] ) );
			}
			catch ( OverflowException ) {
				return ( Int64.MaxValue );
			}
		}

		private object GetCharacterMaxLen( DataRow sourceRow )
		{
			if ( DBNull.Value.Equals( sourceRow["CHARACTER_MAXIMUM_LENGTH"] ) )
				return ( DBNull.Value );
			try {
				return ( Convert.ToInt64( sourceRow["CHARACTER_MAXIMUM_LENGTH"] ) );
			}
			catch ( OverflowException ) {
				return ( Int64.MaxValue );
			}
		}

		/// <summary>
		/// Precision is stored as an int. A source value of 3000000000, or -3000000000, overflows
		/// Convert.ToInt32, and both are written as Int32.MaxValue.
		/// </summary>
		private object GetNumericPrecision( DataRow sourceRow )
		{
			if ( DBNull.Value.Equals( sourceRow["NUMERIC_PRECISION"] ) )
				return ( DBNull.Value );
			try {
				return ( Convert.ToInt32( sourceRow["NUMERIC_PRECISION"] ) );
			}
			catch ( OverflowException ) {
				return ( Int32.MaxValue );
			}
		}

		private object GetDateTimePrecision( DataRow sourceRow )
		{
			if ( DBNull.Value.Equals( sourceRow["DATETIME_PRECISION"] ) )
				return ( DBNull.Value );
			try {
				return ( Convert.ToInt64( sourceRow["DATETIME_PRECISION"] ) );
			}
			catch ( OverflowException ) {
				return ( Int64.MaxValue );
			}
		}

		/// <summary>
		/// The scale follows the same rule as precision: DBNull is kept, and any value outside the
		/// Int32 range becomes Int32.MaxValue.
		/// </summary>
		private object GetNumericScale( DataRow sourceRow )
		{
			if ( DBNull.Value.Equals( sourceRow["NUMERIC_SCALE"] ) )
				return ( DBNull.Value );
			try {
				return ( Convert.ToInt32( sourceRow["NUMERIC_SCALE"] ) );
			}
			catch ( OverflowException ) {
				return ( Int32.MaxValue );
			}
		}

		//Gets .NET type.
		private	object GetNativeType( DataRow dataTypeRow ) =>
			!DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.DataType] ) ?
				Type.GetType( ( string )dataTypeRow[DbMetaDataColumnNames.DataType], false, true ) :
				typeof( object );

		//Gets Odbc type based on the string of the source row
		private OdbcType GetOdbcType( DataRow sourceRow )
		{
			// The same text-to-OdbcType mapping is used in GetDataTypeRow, so the type written to
			// the row and the type used for the lookup agree.
			if ( !DBNull.Value.Equals( sourceRow["DATA_TYPE"] ) )
				return ( HyperSQLMetadataColumns.ToOdbcType( ( string )sourceRow["DATA_TYPE"] ) );
			return ( OdbcType.Binary );
		}

		private bool GetIsLong( DataRow dataTypeRow ) =>
			!DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.IsLong] ) && ( bool )dataTypeRow[DbMetaDataColumnNames.IsLong];

		/// <summary>
		/// This check is what keeps GetIsLong, GetNativeType and the ProviderDbType comparison from
		/// meeting DBNull.
		/// </summary>
		private bool ValidateDTR( DataRow dataTypeRow ) =>
			dataTypeRow != null && !DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.IsLong] ) &&
			!DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.DataType] ) && !DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.ProviderDbType] );

		/// <summary>
		/// This returns the first data type row whose ProviderDbType equals the OdbcType's integer
		/// value, or null when none matches. The int cast relies on ValidateDT having required an
		/// int column.
		/// </summary>
		private DataRow GetDataTypeRow( DataTable dataTypes, DataRow sourceRow ) {
			//We can't do inference from a database with no schema information.

			if ( DBNull.Value.Equals( sourceRow["DATA_TYPE"] ) )
				return ( null );
			OdbcType sourceODBCType;

			sourceODBCType = HyperSQLMetadataColumns.ToOdbcType( ( string )sourceRow["DATA_TYPE"] );
			foreach ( DataRow dataTypeRow in dataTypes.Rows ) {
				// Rows without a provider type are skipped rather than compared, so the cast below
				// only sees non-null values.
				if ( !DBNull.Value.Equals( dataTypeRow[DbMetaDataColumnNames.ProviderDbType] ) )
					if ( ( int )sourceODBCType == ( int )dataTypeRow[DbMetaDataColumnNames.ProviderDbType] ) {
						return ( dataTypeRow );
					}
			}
			return ( null );
		}

		//Returns true if the data types has everything we need and it's of the	correct	type.
		private bool ValidateDT( DataTable dataTypes ) =>
			dataTypes != null &&
			//Columns exist
			dataTypes.Columns.Contains( DbMetaDataColumnNames.IsLong )
			&& dataTypes.Columns.Contains( DbMetaDataColumnNames.DataType )
			&& dataTypes.Columns.Contains( DbMetaDataColumnNames.ProviderDbType )
			&& dataTypes.Columns[DbMetaDataColumnNames.IsLong].DataType.Equals( typeof( bool ) )
			&& dataTypes.Columns[DbMetaDataColumnNames.DataType].DataType.Equals( typeof( string ) )
			&& dataTypes.Columns[DbMetaDataColumnNames.ProviderDbType].DataType.Equals( typeof( int ) );

		/// <summary>
		/// The flag is true for any non-null default text, including an empty string.
		/// </summary>
		private	object GetHasDefault( DataRow sourceRow ) => !DBNull.Value.Equals( sourceRow["COLUMN_DEFAULT"] );

		/// <summary>
		/// The default text is copied as it stands, and DBNull is copied as DBNull.
		/// </summary>
		private	object GetDefaultValue( DataRow sourceRow ) => sourceRow["COLUMN_DEFAULT"];

		private	object GetIsNullable( DataRow sourceRow )
		{
			// DBNull is passed through, so an unknown nullability stays distinct from false.
			if ( DBNull.Value.Equals( sourceRow["IS_NULLABLE"] ) )
				return ( DBNull.Value );
			// Nullable only when the text equals "YES" exactly; any other
			// non-null text counts as not nullable.
			return ( object.Equals( sourceRow["IS_NULLABLE"], "YES" ) );
		}

		/// <summary>
		/// Any conversion failure gives 0. For example, text "abc" raises FormatException and -1
		/// raises OverflowException. The fallback is a boxed int, while a successful conversion
		/// returns a ulong.
		/// </summary>
		private	object GetOrdinalPosition( DataRow sourceRow )
		{
			try {
				return ( Convert.ToUInt64( sourceRow["ORDINAL_POSITION"] ) );
			}
			catch ( FormatException ) {
				return ( 0 );
			} catch ( InvalidCastException ) {
				return ( 0 );
			} catch ( OverflowException ) {
				return ( 0 );
			}
		}

		/// <summary>
		/// A row missing its catalog, schema, table name, column name or ordinal position is
		/// skipped entirely. Other fields may be DBNull.
		/// </summary>
		private bool ValidateSR(	DataRow	sourceRow ) =>
			sourceRow != null &&
			!DBNull.Value.Equals( sourceRow["TABLE_CATALOG"] ) &&
			!DBNull.Value.Equals( sourceRow["TABLE_SCHEMA"] ) &&
			!DBNull.Value.Equals( sourceRow["TABLE_NAME"] ) &&
			!DBNull.Value.Equals( sourceRow["COLUMN_NAME"] ) &&
			!DBNull.Value.Equals( sourceRow["ORDINAL_POSITION"] );

		/// <summary>
		/// Each listed column must exist, and all except ORDINAL_POSITION must have the exact type
		/// stated. A single mismatch leaves the whole result empty.
		/// </summary>
		private bool ValidateST(	DataTable sourceTable ) =>
			sourceTable != null &&
			//---Strings---
			//Catalog
			sourceTable.Columns.Contains( "TABLE_CATALOG" )
			&& object.Equals( sourceTable.Columns["TABLE_CATALOG"].DataType, typeof( string ) ) &&
			//Schema
			sourceTable.Columns.Contains( "TABLE_SCHEMA" ) &&
			object.Equals( sourceTable.Columns["TABLE_SCHEMA"].DataType, typeof( string ) ) &&
			//TableName
			sourceTable.Columns.Contains( "TABLE_NAME" ) &&
			object.Equals( sourceTable.Columns["TABLE_NAME"].DataType, typeof( string ) ) &&
			//ColumnName
			sourceTable.Columns.Contains( "COLUMN_NAME" ) &&
			object.Equals( sourceTable.Columns["COLUMN_NAME"].DataType, typeof( string ) ) &&
			//OrdinalPosition
			sourceTable.Columns.Contains( "ORDINAL_POSITION" ) &&
			//ColumnDefault
			sourceTable.Columns.Contains( "COLUMN_DEFAULT" ) &&
			object.Equals( sourceTable.Columns["COLUMN_DEFAULT"].DataType, typeof( string ) ) &&
			//Nullable
			sourceTable.Columns.Contains( "IS_NULLABLE" ) &&
			object.Equals( sourceTable.Columns["IS_NULLABLE"].DataType, typeof( string ) ) &&
			//Type
			sourceTable.Columns.Contains( "DATA_TYPE" ) &&
			object.Equals( sourceTable.Columns["DATA_TYPE"].DataType, typeof( string ) ) &&
			//---Nulls---
			//MaxLength
			sourceTable.Columns.Contains( "CHARACTER_MAXIMUM_LENGTH" ) &&
			object.Equals( sourceTable.Columns["CHARACTER_MAXIMUM_LENGTH"].DataType, typeof( long ) ) &&
			//OctetLength
			sourceTable.Columns.Contains( "CHARACTER_OCTET_LENGTH" ) &&
			object.Equals( sourceTable.Columns["CHARACTER_OCTET_LENGTH"].DataType, typeof( long ) ) &&
			//Precision
			sourceTable.Columns.Contains( "NUMERIC_PRECISION" ) &&
			object.Equals( sourceTable.Columns["NUMERIC_PRECISION"].DataType, typeof( long ) ) &&
			//Radix
			sourceTable.Columns.Contains( "NUMERIC_PRECISION_RADIX" ) &&
			object.Equals( sourceTable.Columns["NUMERIC_PRECISION_RADIX"].DataType, typeof( long ) ) &&
			//Scale
			sourceTable.Columns.Contains( "NUMERIC_SCALE" ) &&
			object.Equals( sourceTable.Columns["NUMERIC_SCALE"].DataType, typeof( long ) ) &&
			//DateTimePrecision
			sourceTable.Columns.Contains( "DATETIME_PRECISION" ) &&
			object.Equals( sourceTable.Columns["DATETIME_PRECISION"].DataType, typeof( long ) ) &&
			//IntervalPrecision
			sourceTable.Columns.Contains( "INTERVAL_PRECISION" ) &&
			object.Equals( sourceTable.Columns["INTERVAL_PRECISION"].DataType, typeof( long ) );

		#endregion

		#region Fields
		private OdbcConnection connection;
		private OdbcElrinexProvider context;
		private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;
		#endregion
	}

}
