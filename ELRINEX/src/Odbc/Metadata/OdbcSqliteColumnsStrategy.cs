/*
 * Builds the column metadata for one table from the ODBC connection's "Columns" schema collection,
 * typing each column by joining its DATA_TYPE against the "DataTypes" collection. GetColumns
 * fetches both collections and hands them to PrepareColumns. PrepareColumns copies names and
 * ordinals, then uses ToOleDbTypes and ToSimpleType to turn the matched provider type into a
 * DATA_TYPE code and a CCS_TYPE category. That category decides which size fields are copied. A
 * failed fetch, or a table lacking the expected columns, yields the empty template table.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	internal class OdbcSqliteColumnsStrategy:ColumnStrategy
	{
		private const string ColumnsCollection = "Columns";
		
		private const string DataTypesCollection = "DataTypes";

		private const string ColumnTableName = "TABLE_NAME";
		private const string ColumnName      = "COLUMN_NAME";

		private const string ColumnDataType       = "DATA_TYPE";
		private const string ColumnBufferLength   = "BUFFER_LENGTH";
		private const string COLUMN_TYPE_NAME     = "TYPE_NAME";
		private const string ColumnSize           = "COLUMN_SIZE"; 
		private const string COLUMN_NUMERIC_PRECISION_RADIX = "NUM_PREC_RADIX";
		private const string ColumnIsNullable     = "IS_NULLABLE";
		private const string COLUMN_DESCRIPTION   = "REMARKS";
		private const string ColumnCharacterOctetLength  = "CHAR_OCTET_LENGTH";
		private const string ColumnOrdinalPosition       = "ORDINAL_POSITION";
		private const string COLUMN_DEF           = "COLUMN_DEF";
		private const string ColumnDecimalDigits  = "DECIMAL_DIGITS";
		
		private const string DataTypeSQLType          = "SQLType";
		private const string DataTypeProviderDbType    = "ProviderDbType";
		private const string DataTypeIsLong           = "IsLong";
		private const string DataTypeNetType          = "DataType";

		private const string StringTrue = "YES";
		private const string StringFalse= "NO";

		private OdbcElrinexProvider provider;

		public OdbcSqliteColumnsStrategy(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection):base(connection)
		{
			this.provider = provider;
		}

		/// <summary>
		/// Throws InvalidOperationException unless the connection is open. The catalog and schema
		/// arguments are not passed on: the restriction array filters by table name alone.
		/// </summary>
		public override DataTableEx GetColumns(string catalog, string schema, string table)
		{
			if(Connection == null || Connection.State != System.Data.ConnectionState.Open)
			{
				throw new System.InvalidOperationException();
			}
			
			DataTableEx dtColumns = DataTablesTemplates.CreateColumns();
			
			System.Data.DataTable columns;
			System.Data.DataTable dataTypes;
			
			try
			{
				// Only an ArgumentException from this fetch becomes an empty result; other
				// exception types reach the caller.
				columns  = Connection.GetSchema(ColumnsCollection, new string[]{null, null, table}); 
			}
			catch(System.ArgumentException)
			{
				return dtColumns;
			}
			

			try
			{
				// Any failure reading the data-type collection returns the empty table, because
				// without it no column could be typed.
				dataTypes = Connection.GetSchema(DataTypesCollection);
			}
			catch
			{
				return dtColumns;
			}
			

			PrepareColumns(dtColumns, columns, dataTypes);			
			
			return dtColumns;
		}		
		
		/// <summary>
		/// Adds one row per source row that has a table name, column name and DATA_TYPE; source
		/// rows missing any of these are skipped.
		/// </summary>
		protected virtual void PrepareColumns(DataTableEx destTable, System.Data.DataTable sourceTable, System.Data.DataTable dataTypesTable)
		{
			if(destTable == null)
			{
				return;
			}
			
			if(sourceTable == null)
			{
				return;
			}
			
			if(dataTypesTable == null)
			{
				return;
			}

			// The check is all-or-nothing, so a source table lacking any one of these columns, say
			// CHAR_OCTET_LENGTH, leaves the destination empty rather than partly filled.
			bool columnsIsValid =   sourceTable.Columns.Contains(ColumnTableName)            &&
									sourceTable.Columns.Contains(ColumnName)                 &&
									sourceTable.Columns.Contains(ColumnOrdinalPosition)      &&
									sourceTable.Columns.Contains(ColumnDataType)             &&
									sourceTable.Columns.Contains(ColumnBufferLength)         &&
									sourceTable.Columns.Contains(ColumnCharacterOctetLength) &&
									sourceTable.Columns.Contains(ColumnSize)                 &&
									sourceTable.Columns.Contains(ColumnDecimalDigits)        &&
									sourceTable.Columns.Contains(ColumnIsNullable);
			if(!columnsIsValid)
			{
				return;
			}

			bool dataTypesIsValid = 
									dataTypesTable.Columns.Contains(DataTypeSQLType)          && 
									dataTypesTable.Columns.Contains(DataTypeProviderDbType)    && 
									dataTypesTable.Columns.Contains(DataTypeNetType);			

			if(!dataTypesIsValid)
			{
				return;
			}

			foreach(System.Data.DataRow row in sourceTable.Rows)
			{
				bool columnRowIsValid = !System.DBNull.Value.Equals(row[ColumnTableName]) && 
										!System.DBNull.Value.Equals(row[ColumnName])      && 
										!System.DBNull.Value.Equals(row[ColumnDataType])  ;
				if(columnRowIsValid )
				{
					DataRowEx destRow = destTable.NewRow();
					destRow[ColumnTableName] =  row[ColumnTableName];
					destRow[ColumnName]      =  row[ColumnName];
					// ORDINAL_POSITION may come as any integer type; a negative one is left unset.
					if(!System.DBNull.Value.Equals(row[ColumnOrdinalPosition]) && Convert.ToInt64(row[ColumnOrdinalPosition]) >= 0 )
					{
						destRow[ColumnOrdinalPosition] = Convert.ToUInt64(row[ColumnOrdinalPosition]);
					}

					// The loop does not stop at the first match, so a later matching data-type row
					// overwrites DATA_TYPE, CCS_TYPE and NATIVE_TYPE. object.Equals compares boxed
					// values by type too, so an Int16 SQLType of 4 does not match an Int32
					// DATA_TYPE of 4.
					foreach(System.Data.DataRow dtRow in dataTypesTable.Rows)
					{
						if(object.Equals(dtRow[DataTypeSQLType], row[ColumnDataType]) && !System.DBNull.Value.Equals(dtRow[DataTypeProviderDbType]))
						{
							OdbcType providerDbType = (OdbcType) dtRow[DataTypeProviderDbType];
							destRow[ColumnDataType] = ToOleDbTypes(providerDbType);
							
							// A null IsLong counts as false; when true, ToSimpleType returns
							// CCMemo whatever the provider type.
							bool isLong = !System.DBNull.Value.Equals(dtRow[DataTypeIsLong])&&(bool)dtRow[DataTypeIsLong];
							destRow["CCS_TYPE"      ] = ToSimpleType(providerDbType, isLong);

							if(!System.DBNull.Value.Equals(dtRow[DataTypeNetType]))
							{
								// With throwOnError false and ignoreCase true, an unknown type
								// name yields null instead of an exception, so NATIVE_TYPE may be
								// null.
								destRow["NATIVE_TYPE"]   = Type.GetType((string)dtRow[DataTypeNetType], false, true);
							}


							// The category just stored picks the size fields. Inside this switch,
							// continue moves to the next data-type row; since the switch ends the
							// loop body, it acts like break after skipping the assignment.
							// Example: a CCText column with BUFFER_LENGTH 255 and null
							// CHAR_OCTET_LENGTH gets MAX_LENGTH 255 and no OCTET_LENGTH.
							switch((ElrinexSimpleTypes)destRow["CCS_TYPE"])
							{
								case ElrinexSimpleTypes.CCInteger:
									if(System.DBNull.Value.Equals(row[ColumnSize]))
									{
										continue;
									}
									destRow["NUMERIC_PRECISION"] = Convert.ToInt32(row[ColumnSize]);
									break;
								case ElrinexSimpleTypes.CCFloat:
								case ElrinexSimpleTypes.CCSingle:
									if(!System.DBNull.Value.Equals(row[ColumnSize]))
									{
										destRow["NUMERIC_PRECISION"] = Convert.ToInt32(row[ColumnSize]);
									}
									
									if(System.DBNull.Value.Equals(row[ColumnDecimalDigits]))
									{
										continue;
									}
									destRow["NUMERIC_SCALE"]     = Convert.ToInt32(row[ColumnDecimalDigits]);
									break;
								case ElrinexSimpleTypes.CCText:
								case ElrinexSimpleTypes.CCMemo:
									if(!System.DBNull.Value.Equals(row[ColumnBufferLength]))
									{
										destRow["MAX_LENGTH"] = Convert.ToInt64(row[ColumnBufferLength]);
									}
									
									if(System.DBNull.Value.Equals(row[ColumnCharacterOctetLength]))
									{
										continue;
									}
									destRow["OCTET_LENGTH"]    = Convert.ToInt64(row[ColumnCharacterOctetLength]);
									break;
								case ElrinexSimpleTypes.CCDateTime:
								case ElrinexSimpleTypes.CCDate:
								case ElrinexSimpleTypes.CCTime:
									if(System.DBNull.Value.Equals(row[ColumnSize]))
									{
										continue;
									}
									destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(row[ColumnSize]);
									break;
								case ElrinexSimpleTypes.CCBoolean:
									// Booleans get a fixed precision of 1, whatever COLUMN_SIZE
									// says.
									destRow["NUMERIC_PRECISION"] = 1;
									break;
							}

						}						
					}
		
					// A null IS_NULLABLE counts as nullable. Otherwise only the exact,
					// case-sensitive "YES" does, so "NO" and "yes" both give false.
					destRow[ColumnIsNullable] = System.DBNull.Value.Equals(row[ColumnIsNullable] ) ||  String.Equals(StringTrue,(string) row[ColumnIsNullable] );
					destTable.Rows.Add(destRow);
				}
			}
		}

		/// <summary>
		/// Binary, Image and VarBinary all map to DBTYPE_BYTES. The Unicode character kinds map to
		/// DBTYPE_BSTR and the ANSI ones to DBTYPE_STR. Any kind not listed becomes DBTYPE_VARIANT.
		/// </summary>
		protected virtual DBTYPEENUM ToOleDbTypes(OdbcType odbcProviderDbType)
		{
			switch(odbcProviderDbType)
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
					return DBTYPEENUM.DBTYPE_STR ;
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
					return DBTYPEENUM.DBTYPE_STR ;
				default:
					return DBTYPEENUM.DBTYPE_VARIANT;
			}
		}

		/// <summary>
		/// Gives the coarse category that PrepareColumns switches on. Numeric and Decimal join
		/// Double and Real under CCFloat, UniqueIdentifier counts as text, Timestamp as CCTime, and
		/// binary or unlisted kinds as CCMemo.
		/// </summary>
		protected virtual ElrinexSimpleTypes ToSimpleType(OdbcType providerType, bool isLong)
		{
			if(isLong)
			{
				return ElrinexSimpleTypes.CCMemo;
			}
			
			switch(providerType)
			{
				case OdbcType.BigInt:
				case OdbcType.Int:
				case OdbcType.SmallInt:
				case OdbcType.TinyInt:
					return ElrinexSimpleTypes.CCInteger;
				case OdbcType.Binary :
				case OdbcType.Image:
				case OdbcType.VarBinary :
					return ElrinexSimpleTypes.CCMemo;
				case OdbcType.Bit :
					return ElrinexSimpleTypes.CCBoolean;
				case OdbcType.Char :
				case OdbcType.NChar :
				case OdbcType.NText :
				case OdbcType.NVarChar :
				case OdbcType.UniqueIdentifier :
				case OdbcType.Text:
				case OdbcType.VarChar :
					return ElrinexSimpleTypes.CCText;
				case OdbcType.Date :
					return ElrinexSimpleTypes.CCDate;
				case OdbcType.DateTime :
				case OdbcType.SmallDateTime :
					return ElrinexSimpleTypes.CCDateTime;
				case OdbcType.Numeric :
				case OdbcType.Double :
				case OdbcType.Real :
				case OdbcType.Decimal :
					return ElrinexSimpleTypes.CCFloat;
				case OdbcType.Timestamp :
				case OdbcType.Time :
					return ElrinexSimpleTypes.CCTime;
				default:
					return ElrinexSimpleTypes.CCMemo;
			}
		}		
	}
}
