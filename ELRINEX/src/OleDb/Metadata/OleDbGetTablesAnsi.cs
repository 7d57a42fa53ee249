/*
 * Builds the normalised table list for an OLE DB source from the Tables schema collection, and
 * maps OLE DB data type codes to the library's simple types. GetMetadata fetches the collection
 * with the given restrictions and hands it to PrepareTables, which copies each row into the
 * template and translates TABLE_TYPE strings into ElrinexTableTypes. PrepareTables and both
 * ConvertToSimpleType overloads are virtual. The Access subclass uses this: it rewrites buffer
 * rows before calling the base PrepareTables, and it overrides the two-argument conversion, which
 * the one-argument overload reaches through virtual dispatch.
 */
using System;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
	using ELRINEX.Common;

	/// <summary>
	/// Summary description for OleDbGetTablesAnsi.
	/// </summary>
	internal class OleDbGetTablesAnsi : OleDbGetMetadataStrategy
	{
		#region " fields "

		private const string TABLE_CATALOG = "TABLE_CATALOG";
		private const string TABLE_SCHEMA = "TABLE_SCHEMA";
		private const string TABLE_NAME = "TABLE_NAME";
		private const string TABLE_TYPE = "TABLE_TYPE";
		private const string TABLE_DESCRIPTION = "DESCRIPTION";
		/// <summary>
		/// Prefix for generated names of rows that have no table name: the first becomes "table0"
		/// and the next "table1", with the count restarting on each PrepareTables call.
		/// </summary>
		private const string UNDEFINED_TABLE_NAME = "table";

		// Типы таблиц параметра TABLE_TYPE.

		private const string TYPE_TABLE = "TABLE";
		private const string TYPE_VIEW = "VIEW";
		private const string TYPE_SYSTEM_VIEW = "SYSTEM VIEW";
		private const string TYPE_SYSTEM_TABLE = "SYSTEM TABLE";
		private const string TYPE_SYNONYM = "SYNONYM";

		#endregion
	
		#region " ctors "
		public OleDbGetTablesAnsi()
		{
		}

		public OleDbGetTablesAnsi(CommonOleDbElrinexProvider provider)
		{
			this.OleDbProvider = provider;
		}
		#endregion

		#region " properties "

		/// <summary>
		/// When this flag is cleared, catalog names are not copied even if the source supplies
		/// them. SupportSchemas works the same way for schema names.
		/// </summary>
		private bool supportCatalogs = true;

		public bool SupportCatalogs
		{
			get {return this.supportCatalogs;}
			set {this.supportCatalogs = value;}
		}
		
		private bool supportSchemas = true;
		
		public bool SupportSchemas
		{
			get {return this.supportSchemas;}
			set {this.supportSchemas = value;}
		}
		#endregion

		#region " virtual area "

		public override DataTableEx GetMetadata(string[] restrictions)
		{
			DataTableEx dtTables = DataTablesTemplates.CreateTables();
			System.Data.DataTable buffer;
			// Only ArgumentException is absorbed, which gives an empty template table; any other
			// exception from GetSchema reaches the caller.
			try
			{
				buffer = this.OleDbProvider.GetSchema(OleDbMetaDataCollectionNames.Tables,restrictions);
			}
			catch(ArgumentException) 
			{
				buffer = null;
			}
			
			// Подготовка к записи
			if (buffer!=null)
			{
				this.PrepareTables(dtTables, buffer);
			}

			// Подготовленная таблица.
			return dtTables;
		}

		protected virtual void PrepareTables(DataTableEx dtTables, System.Data.DataTable buffer)
		{
			// Проверка параметров.
			if (dtTables==null) return;
			if (buffer==null) return;
			
			// Rows are written only into a table named TABLES, so a destination built from any
			// other template is left unchanged.
			if (!dtTables.TableName.Equals("TABLES")) return;

			// Подготовка метаданных
			int undefinedIndex = 0;			
			foreach (System.Data.DataRow row in buffer.Rows)
			{
				DataRowEx nextRow = dtTables.NewRow();
				
				// Каталог базы данных.
				if (this.SupportCatalogs &&
					buffer.Columns.Contains(TABLE_CATALOG) && !System.DBNull.Value.Equals(row[TABLE_CATALOG]))
				{
					// The cast assumes the column holds a string, as do the schema and name casts
					// below. Any other type throws InvalidCastException to the caller.
					string catalog = (string)row[TABLE_CATALOG];
					nextRow["CATALOG_NAME"] = catalog;
				}

				// Схема базы данных.
				if (this.SupportSchemas && 
					buffer.Columns.Contains(TABLE_SCHEMA) && !System.DBNull.Value.Equals(row[TABLE_SCHEMA]))
				{
					string schema = (string)row[TABLE_SCHEMA];
					nextRow["SCHEMA_NAME"] = schema;
				}
				
				// Имя таблицы
				if (buffer.Columns.Contains(TABLE_NAME) && !DBNull.Value.Equals(row[TABLE_NAME]))
				{
					string tableName = (string)row[TABLE_NAME];
					nextRow[TABLE_NAME] = tableName;
				}
				else
				{
					nextRow[TABLE_NAME] = UNDEFINED_TABLE_NAME + undefinedIndex;
					undefinedIndex ++;
				}
				
				// Тип таблицы
				if (buffer.Columns.Contains(TABLE_TYPE) && !DBNull.Value.Equals(row[TABLE_TYPE]))
				{
					// Matching is exact and case-sensitive, and "SYSTEM TABLE" becomes
					// SystemTable. An unknown value such as "ALIAS", or a lower-case "view", falls
					// back to Table, as does a missing or null type.
					string tableType = (string)row[TABLE_TYPE];
					if (TYPE_TABLE.Equals(tableType))
					{
						nextRow[TABLE_TYPE] = ElrinexTableTypes.Table;
					}
					else if (TYPE_SYSTEM_TABLE.Equals(tableType))
					{
						nextRow[TABLE_TYPE] = ElrinexTableTypes.SystemTable;
					}
					else if (TYPE_SYSTEM_VIEW.Equals(tableType))
					{
						nextRow[TABLE_TYPE] = ElrinexTableTypes.SystemView;
					}
					else if (TYPE_VIEW.Equals(tableType))
					{
						nextRow[TABLE_TYPE] = ElrinexTableTypes.View;
					}
					else if (TYPE_SYNONYM.Equals(tableType))
					{
						nextRow[TABLE_TYPE] = ElrinexTableTypes.Synonym;
					}
					else
					{
						nextRow[TABLE_TYPE] = ElrinexTableTypes.Table;
					}
				}
				else 
				{
					nextRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
				}
				
				// Описание таблицы
				if (buffer.Columns.Contains(TABLE_DESCRIPTION) && !DBNull.Value.Equals(row[TABLE_DESCRIPTION]))
				{
					nextRow[TABLE_DESCRIPTION] = row[TABLE_DESCRIPTION];
				}

				// Запись строки
				dtTables.Rows.Add(nextRow);
			}

		}

		/// <summary>
		/// Passing size 0 means string types always come out as CCMemo through this overload.
		/// </summary>
		protected virtual ElrinexSimpleTypes ConvertToSimpleType(int p)
		{
			return ConvertToSimpleType(p, 0);
		}

		protected virtual ElrinexSimpleTypes ConvertToSimpleType(int p, long size)
		{
			MetadataDataTypes osType = (MetadataDataTypes)p;
			
			switch(osType)
			{
                case MetadataDataTypes.AdBSTR:
                case MetadataDataTypes.AdChar:
                case MetadataDataTypes.AdWChar:
                case MetadataDataTypes.AdVarChar:
                case MetadataDataTypes.AdVarWChar:
					// Only sizes from 1 to 255 give CCText. For example, an AdVarWChar of size 50
					// is CCText, while size 256, size 0 or a negative size gives CCMemo.
					if (size>0 && size<256) 
						return ElrinexSimpleTypes.CCText;
					else 
						return ElrinexSimpleTypes.CCMemo;
                 
                case MetadataDataTypes.AdSmallInt:
                case MetadataDataTypes.AdInteger:
                case MetadataDataTypes.AdTinyInt:
                case MetadataDataTypes.AdUnsignedTinyInt:
                case MetadataDataTypes.AdUnsignedSmallInt:
                case MetadataDataTypes.AdUnsignedInt:
                case MetadataDataTypes.AdBigInt:
                case MetadataDataTypes.AdUnsignedBigInt:
                // AdVarNumeric is grouped with the integer types and yields CCInteger, whereas
                // AdDecimal and AdNumeric yield CCFloat.
                case MetadataDataTypes.AdVarNumeric:
					return ElrinexSimpleTypes.CCInteger;
                
                case MetadataDataTypes.AdEmpty:
                case MetadataDataTypes.AdIDispatch:
                case MetadataDataTypes.AdError:
                case MetadataDataTypes.AdVariant:
                case MetadataDataTypes.AdIUnknown:
                case MetadataDataTypes.AdGuid:
                case MetadataDataTypes.AdBinary:
                case MetadataDataTypes.AdPropVariant:
                // Long character types map to CCMemo regardless of size, unlike the shorter string
                // types above.
                case MetadataDataTypes.AdLongVarChar:
                case MetadataDataTypes.AdLongVarWChar:
                case MetadataDataTypes.AdVarBinary:
                case MetadataDataTypes.AdLongVarBinary:
					return ElrinexSimpleTypes.CCMemo;
				
                case MetadataDataTypes.AdBoolean:       return ElrinexSimpleTypes.CCBoolean;

                case MetadataDataTypes.AdSingle:
                case MetadataDataTypes.AdDouble:
                case MetadataDataTypes.AdCurrency:
                case MetadataDataTypes.AdDecimal:
                case MetadataDataTypes.AdNumeric:
					return ElrinexSimpleTypes.CCFloat;
				
                case MetadataDataTypes.AdDate:
                case MetadataDataTypes.AdDBDate:
					return ElrinexSimpleTypes.CCDate;

                case MetadataDataTypes.AdFileTime:
                case MetadataDataTypes.AdDBTime:
                case MetadataDataTypes.AdDBTimeStamp:
					return ElrinexSimpleTypes.CCDateTime;
				
                // Any code not listed, including an int outside the enum's defined values, maps to
                // CCMemo.
                default:                                                    return ElrinexSimpleTypes.CCMemo;
			}
		}
		#endregion
	}
}
