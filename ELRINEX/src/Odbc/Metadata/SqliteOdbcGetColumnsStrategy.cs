/*
 * Builds the standard column table for a SQLite ODBC source from the connection's Columns and
 * DataTypes schema collections. GetColumns fetches both and passes them to PrepareColumns.
 * PrepareColumns checks that the expected source columns exist and copies names and positions. It
 * then matches each column's DATA_TYPE against the SQLType of the data-type rows to derive an OLE
 * DB type, a simplified type and size details. ToOleDbTypes and ToSimpleType map OdbcType values;
 * they and PrepareColumns are virtual, so a derived strategy can change the mapping.
 */
using System;
using System.Data;
using System.Data.Odbc;


namespace ELRINEX.Odbc.Metadata
{
	internal class SqliteOdbcGetColumnsStrategy : IOdbcGetColumnsStrategy
	{
		#region Private fields
		/// <summary>
		/// Names of the ODBC schema collections and of the columns read from them; the destination
		/// row reuses TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE and IS_NULLABLE under
		/// the same names.
		/// </summary>
		private const string ColumnsCollection = "Columns";
		private const string DataTypesCollection = "DataTypes";
		private const string ColumnTableName = "TABLE_NAME";
		private const string ColumnName = "COLUMN_NAME";
		private const string ColumnDataType = "DATA_TYPE";
		private const string ColumnBufferLength = "BUFFER_LENGTH";
		private const string COLUMN_TYPE_NAME = "TYPE_NAME";
		private const string ColumnSize = "COLUMN_SIZE";
		private const string COLUMN_NUMERIC_PRECISION_RADIX = "NUM_PREC_RADIX";
		private const string ColumnIsNullable = "IS_NULLABLE";
		private const string COLUMN_DESCRIPTION = "REMARKS";
		private const string ColumnCharacterOctetLength = "CHAR_OCTET_LENGTH";
		private const string ColumnOrdinalPosition = "ORDINAL_POSITION";
		private const string COLUMN_DEF = "COLUMN_DEF";
		private const string ColumnDecimalDigits = "DECIMAL_DIGITS";

		private const string DataTypeSQLType = "SQLType";
		private const string DataTypeProviderDbType = "ProviderDbType";
		private const string DataTypeIsLong = "IsLong";
		private const string DataTypeNetType = "DataType";

		/// <summary>
		/// IS_NULLABLE counts as nullable only when it equals this text exactly or is null.
		/// </summary>
		private const string StringTrue = "YES";
		private const string StringFalse = "NO";
		#endregion

		#region Private fields
		private OdbcConnection connection;
		private OdbcElrinexProvider context;
		private IOdbcConvertDataTypesStrategy convertDataTypesStrategy;
		#endregion

		#region Class properties
		public OdbcConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public OdbcElrinexProvider Context
		{
			get { return context; }
			set { context = value; }
		}

		public IOdbcConvertDataTypesStrategy ConvertDataTypesStrategy
		{
			get { return convertDataTypesStrategy; }
			set { convertDataTypesStrategy = value; }
		}
		#endregion

		#region Methods
		public DataTableEx GetColumns(string catalog, string schema, string table)
		{
			// This strategy checks Connection directly, so Connection must be assigned and open.
			if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
				throw new InvalidOperationException();

			DataTableEx retVal = DataTablesTemplates.CreateColumns();
			DataTable columns;
			DataTable dataTypes;

			try
			{
				// Only the table is passed as a restriction; the catalog and schema arguments are
				// not used in the query.
				columns = Connection.GetSchema(ColumnsCollection,
					new string[] { null, null, table });
			}
			catch (ArgumentException)
			{
				// An ArgumentException from the driver yields the empty template table instead of
				// an exception.
				return retVal;
			}

			// Any exception while reading DataTypes also yields the empty table.
			try
			{
				dataTypes = Connection.GetSchema(DataTypesCollection);
			}
			catch
			{
				return retVal;
			}

			PrepareColumns(retVal, columns, dataTypes);
			return retVal;
		}

		protected virtual void PrepareColumns(DataTableEx destTable, 
			DataTable sourceTable, DataTable dataTypesTable)
		{
			if (destTable == null)
				return;
			if (sourceTable == null)
				return;
			if (dataTypesTable == null)
				return;

			// Every expected source column must exist, or nothing is copied and the result stays
			// empty; this check also covers the indexer reads below.
			bool ColumnsMetadata = sourceTable.Columns.Contains(ColumnTableName)
				&& sourceTable.Columns.Contains(ColumnName)
				&& sourceTable.Columns.Contains(ColumnOrdinalPosition)
				&& sourceTable.Columns.Contains(ColumnDataType)
				&& sourceTable.Columns.Contains(ColumnBufferLength)
				&& sourceTable.Columns.Contains(ColumnCharacterOctetLength)
				&& sourceTable.Columns.Contains(ColumnSize)
				&& sourceTable.Columns.Contains(ColumnDecimalDigits)
				&& sourceTable.Columns.Contains(ColumnIsNullable);
			if (!ColumnsMetadata)
				return;

			// The data-type table must expose SQLType, ProviderDbType and DataType, or the result
			// stays empty.
			bool DataTypesMetadata = dataTypesTable.Columns.Contains(DataTypeSQLType)
				&& dataTypesTable.Columns.Contains(DataTypeProviderDbType)
				&& dataTypesTable.Columns.Contains(DataTypeNetType);
			if (!DataTypesMetadata)
				return;

			foreach (DataRow sourceRow in sourceTable.Rows)
			{
				// A row lacking a table name, column name or type code is skipped entirely.
				if (DBNull.Value.Equals(sourceRow[ColumnTableName]) 
					|| DBNull.Value.Equals(sourceRow[ColumnName])
					|| DBNull.Value.Equals(sourceRow[ColumnDataType]))
					continue;

				DataRowEx destRow = destTable.NewRow();
				destRow[ColumnTableName] = sourceRow[ColumnTableName];
				destRow[ColumnName] = sourceRow[ColumnName];
				// Null or negative positions are left unset; e.g. -1 passes the null check but
				// fails 0 <= -1.
				if (!DBNull.Value.Equals(sourceRow[ColumnOrdinalPosition]) 
					&& 0 <= Convert.ToInt64(sourceRow[ColumnOrdinalPosition]))
					destRow[ColumnOrdinalPosition] = Convert.ToUInt64(sourceRow[ColumnOrdinalPosition]);

				// Every data-type row with the same SQLType is applied in turn, with no break, so
				// when several match, the last one with a ProviderDbType decides the type columns.
				foreach (DataRow dataTypesRow in dataTypesTable.Rows)
				{
					if (!Object.Equals(dataTypesRow[DataTypeSQLType], sourceRow[ColumnDataType]))
						continue;
					if (DBNull.Value.Equals(dataTypesRow[DataTypeProviderDbType]))
						continue;

					// The cell is unboxed straight to OdbcType, so it must hold that enum or its
					// underlying int.
					OdbcType providerDbType = (OdbcType)dataTypesRow[DataTypeProviderDbType];

					destRow[ColumnDataType] = ToOleDbTypes(providerDbType);
					// IsLong true forces CCMemo in ToSimpleType; e.g. a long VarChar gets
					// DBTYPE_STR but CCMemo, so MAX_LENGTH comes from BUFFER_LENGTH.
					bool isLong = (!DBNull.Value.Equals(dataTypesRow[DataTypeIsLong])
						&& (bool)dataTypesRow[DataTypeIsLong]);
					destRow["CCS_TYPE"] = ToSimpleType(providerDbType, isLong);
					// Type.GetType with throwOnError false and ignoreCase true leaves null when
					// the .NET type name cannot be resolved.
					if (!DBNull.Value.Equals(dataTypesRow[DataTypeNetType]))
						destRow["NATIVE_TYPE"] = Type.GetType((string)dataTypesRow[DataTypeNetType], false, true); 

					// Size columns depend on the simple type; a continue inside this switch moves
					// to the next data-type row, not to the next source column, so the row is
					// still added.
					switch ((ElrinexSimpleTypes)destRow["CCS_TYPE"])
					{
						case ElrinexSimpleTypes.CCInteger:
							if (DBNull.Value.Equals(sourceRow[ColumnSize]))
								continue;
							destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[ColumnSize]);
							break;
						case ElrinexSimpleTypes.CCFloat:
						case ElrinexSimpleTypes.CCSingle:
							if (!DBNull.Value.Equals(sourceRow[ColumnSize]))
								destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[ColumnSize]);
							if (DBNull.Value.Equals(sourceRow[ColumnDecimalDigits]))
								continue;
							destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[ColumnDecimalDigits]);
							break;
						case ElrinexSimpleTypes.CCText:
						case ElrinexSimpleTypes.CCMemo:
							if (!DBNull.Value.Equals(sourceRow[ColumnBufferLength]))
								destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[ColumnBufferLength]);
							if (DBNull.Value.Equals(sourceRow[ColumnCharacterOctetLength]))
								continue;
							destRow["OCTET_LENGTH"] = Convert.ToInt64(sourceRow[ColumnCharacterOctetLength]);
							break;
						// Date and time precision comes from COLUMN_SIZE.
						case ElrinexSimpleTypes.CCDateTime:
						case ElrinexSimpleTypes.CCDate:
						case ElrinexSimpleTypes.CCTime:
							if (DBNull.Value.Equals(sourceRow[ColumnSize]))
								continue;
							destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[ColumnSize]);
							break;
						case ElrinexSimpleTypes.CCBoolean:
							// Booleans get a fixed precision of 1 whatever COLUMN_SIZE says.
							destRow["NUMERIC_PRECISION"] = 1;
							break;
						default:
							continue;
					}
				}
				// A null IS_NULLABLE counts as nullable; otherwise only the exact string YES gives
				// true, so "yes" or "NO" give false.
				destRow[ColumnIsNullable] = DBNull.Value.Equals(sourceRow[ColumnIsNullable]) ||
					String.Equals(StringTrue, (string)sourceRow[ColumnIsNullable]);

				destTable.Rows.Add(destRow);
			}
		}


		/// <summary>
		/// Maps ODBC types to OLE DB type codes; several share a code, e.g. Binary, Image and
		/// VarBinary all become DBTYPE_BYTES, and any type not listed becomes DBTYPE_VARIANT.
		/// </summary>
		protected virtual DBTYPEENUM ToOleDbTypes(OdbcType odbcProviderDbType)
		{
			switch (odbcProviderDbType)
			{
				case OdbcType.BigInt:
					return DBTYPEENUM.DBTYPE_I8;
				case OdbcType.Binary:
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.Bit:
					return DBTYPEENUM.DBTYPE_BOOL;
				case OdbcType.Char:
					return DBTYPEENUM.DBTYPE_STR;
				case OdbcType.Date:
					return DBTYPEENUM.DBTYPE_DBDATE;
				case OdbcType.DateTime:
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
				case OdbcType.Decimal:
					return DBTYPEENUM.DBTYPE_DECIMAL;
				case OdbcType.Double:
					return DBTYPEENUM.DBTYPE_R8;
				case OdbcType.Image:
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.Int:
					return DBTYPEENUM.DBTYPE_I4;
				case OdbcType.NChar:
				case OdbcType.NText:
				case OdbcType.NVarChar:
					return DBTYPEENUM.DBTYPE_BSTR;
				case OdbcType.Numeric:
					return DBTYPEENUM.DBTYPE_NUMERIC;
				case OdbcType.Real:
					return DBTYPEENUM.DBTYPE_R4;
				case OdbcType.SmallDateTime:
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
				case OdbcType.SmallInt:
					return DBTYPEENUM.DBTYPE_I2;
				case OdbcType.Text:
					return DBTYPEENUM.DBTYPE_STR;
				case OdbcType.Time:
					return DBTYPEENUM.DBTYPE_DBTIME;
				case OdbcType.Timestamp:
					return DBTYPEENUM.DBTYPE_DBTIMESTAMP;
				case OdbcType.TinyInt:
					return DBTYPEENUM.DBTYPE_I1;
				case OdbcType.UniqueIdentifier:
					return DBTYPEENUM.DBTYPE_GUID;
				case OdbcType.VarBinary:
					return DBTYPEENUM.DBTYPE_BYTES;
				case OdbcType.VarChar:
					return DBTYPEENUM.DBTYPE_STR;
			}

			return DBTYPEENUM.DBTYPE_VARIANT;
		}


		/// <summary>
		/// Groups ODBC types into simple types; isLong takes precedence over the switch, binary
		/// types count as memo, and unlisted types fall back to CCMemo.
		/// </summary>
		protected virtual ElrinexSimpleTypes ToSimpleType(OdbcType providerType, bool isLong)
		{
			if (isLong)
				return ElrinexSimpleTypes.CCMemo;

			switch (providerType)
			{
				case OdbcType.TinyInt:
				case OdbcType.SmallInt:
				case OdbcType.Int:
				case OdbcType.BigInt:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.Binary:
				case OdbcType.Image:
				case OdbcType.VarBinary:
					return ElrinexSimpleTypes.CCMemo;
				case OdbcType.Bit:
					return ElrinexSimpleTypes.CCBoolean;
				case OdbcType.Char:
				case OdbcType.NChar:
				case OdbcType.NText:
				case OdbcType.NVarChar:
				case OdbcType.UniqueIdentifier:
				case OdbcType.Text:
				case OdbcType.VarChar:
					return ElrinexSimpleTypes.CCText;
				case OdbcType.Date:
					return ElrinexSimpleTypes.CCDate;
				case OdbcType.DateTime:
				case OdbcType.SmallDateTime:
					return ElrinexSimpleTypes.CCDateTime;
				// Numeric, Double and Real become CCFloat while Decimal alone becomes CCSingle;
				// PrepareColumns gives both precision and scale.
				case OdbcType.Numeric:
				case OdbcType.Double:
				case OdbcType.Real:
					return ElrinexSimpleTypes.CCFloat;
				case OdbcType.Decimal:
					return ElrinexSimpleTypes.CCSingle;
				case OdbcType.Timestamp:
				case OdbcType.Time:
					return ElrinexSimpleTypes.CCTime;
			}

			return ElrinexSimpleTypes.CCMemo;
		}
		#endregion
	}
}
