#region Using directives
using System;
using System.Data;
using System.Data.Odbc;
#endregion

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Odbc provider specific strategy to get tables.
	/// </summary>
	internal class SybaseOdbcGetTablesStrategy : IOdbcGetTablesStrategy
	{
		#region constants
		/// <summary>
		/// Catalog information key column name in internal Sybase table.
		/// </summary>
		private const string SybaseCatalogColumn = "TABLE_CAT";
		/// <summary>
		/// Schema information key column name in internal Sybase table.
		/// </summary>
		private const string SybaseSchemaColumn = "TABLE_SCHEM";
		/// <summary>
		/// Table name information key column name in internal Sybase table.
		/// </summary>
		private const string SybaseTableNameColumn = "TABLE_NAME";
		/// <summary>
		/// Table type information key column name in internal Sybase table.
		/// </summary>
		private const string SybaseTableTypeColumn = "TABLE_TYPE";
		/// <summary>
		/// Table remarks information key column name in internal Sybase table.
		/// </summary>
		private const string SybaseTableRemarksColumn = "REMARKS";
		/// <summary>
		/// Table row value label in internal Sybase table.
		/// </summary>
		private const string SybaseTableTypeValue = "TABLE";
		/// <summary>
		/// View row value label in internal Sybase table.
		/// </summary>
		private const string SybaseViewTypeValue = "VIEW";
		/// <summary>
		/// System table row value label in internal Sybase table.
		/// </summary>
		private const string SybaseSystemTableValue = "SYSTEM TABLE";
		/// <summary>
		/// System row value label in internal Sybase table.
		/// </summary>
		private const string SybaseSystemViewValue = "SYSTEM VIEW";
		#endregion

		#region private members
		/// <summary>
		/// ODBC connection.
		/// </summary>
		private OdbcConnection connection;
		/// <summary>
		/// ODBC provider.
		/// </summary>
		private OdbcElrinexProvider context;
		#endregion	

		#region constructors
		/// <summary>
		/// Constructs an odbc provider-specific strategy to get tables.
		/// </summary>
		public SybaseOdbcGetTablesStrategy() : base()
		{
		}
		#endregion

		#region public properties
		/// <summary>
		/// Gets or sets the connection.
		/// </summary>
		/// <value>
		/// The connection.
		/// </value>
		public OdbcConnection Connection
		{
			get
			{
				return this.connection;
			}
			set
			{
				this.connection = value;
			}
		}

		/// <summary>
		/// Gets or sets the provider.
		/// </summary>
		/// <value>
		/// The provider.
		/// </value>
		public OdbcElrinexProvider Context
		{
			get
			{
				return this.context;
			}
			set
			{
				this.context = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether views are to be shown.
		/// </summary>
		/// <value>
		/// True - to show views in tables list.
		/// False - to not show views in tables list.
		/// </value>
		public bool ShowViews
		{
			get
			{
				return showViews;
			}
			set
			{
				showViews = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether system views are to be shown.
		/// </summary>
		/// <value>
		/// True - to show system views in tables list.
		/// False - to not show system views in tables list.
		/// </value>
		public bool ShowSystemViews
		{
			get
			{
				return showSystemViews;
			}
			set
			{
				showSystemViews = value;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets a set of tables of database.
		/// </summary>
		/// <param name="catalog">
		/// Catalog name.
		/// </param>
		/// <param name="schema">
		/// Schema name.
		/// </param>
		/// <returns>
		/// DataTableEx which contains a set of tables of database.
		/// </returns>
		public DataTableEx GetTables(string catalog, string schema)
		{
			// The check uses the provider's state, not the Connection property, so this throws
			// InvalidOperationException without a message if the provider is not open.
			if (context.State != ConnectionState.Open)
			{
				throw new InvalidOperationException();
			}

			// Tables and views go into one result, so a name that appears in both sources appears
			// twice.
			DataTableEx tablesList = DataTablesTemplates.CreateTables();
			// The restriction array holds catalog and schema; a null entry leaves that restriction
			// open.
			DataTable tablesTable = context.GetSchema(OdbcColumnsNames.TABLES_COLLECTION, new string[] { catalog, schema});
			// A result missing any expected string column is skipped without error.
			if (CheckSourceTable(tablesTable))
			{
				ParseTables(tablesTable, tablesList);
			}
			// Views come from a separate collection; ShowViews and ShowSystemViews decide in
			// ParseTables whether view and system view rows are added.
			DataTable viewsTable = context.GetSchema(OdbcColumnsNames.VIEWS_COLLECTION, new string[] { catalog, schema});
			if (CheckSourceTable(viewsTable))
			{
				ParseTables(viewsTable, tablesList);
			}

			return tablesList;
		}

		/// <summary>
		/// Parses tables from source table and add it to destination one.
		/// </summary>
		/// <param name="sourceTable">
		/// Source table with raw data about tables.
		/// </param>
		/// <param name="destTable">
		/// Destination table with native data about tables.
		/// </param>
		private void ParseTables(DataTable sourceTable, DataTableEx destTable)
		{
			foreach (DataRow rawRow in sourceTable.Rows)
			{
				// Rows with a null catalog, schema, name or type are dropped; REMARKS may be null.
				bool rowIsCorrect = !DBNull.Value.Equals(rawRow[SybaseCatalogColumn]) &&
										!DBNull.Value.Equals(rawRow[SybaseSchemaColumn]) &&
										!DBNull.Value.Equals(rawRow[SybaseTableNameColumn]) &&
										!DBNull.Value.Equals(rawRow[SybaseTableTypeColumn]);
				object rowType = GetType(rawRow);
				if(rowIsCorrect &&
					(showViews || !object.Equals(rowType, ElrinexTableTypes.View)) &&
					(showSystemViews || !object.Equals(rowType, ElrinexTableTypes.SystemView)))
				{
					DataRowEx nativeRow = destTable.NewRow();
					// The row is added before its values are set, so the row is already in the
					// table while it is being filled.
					destTable.Rows.Add(nativeRow);
					nativeRow[DataTablesTemplates.CATALOG_NAME] = rawRow[SybaseCatalogColumn];
					nativeRow[DataTablesTemplates.SCHEMA_NAME] = rawRow[SybaseSchemaColumn];
					// The target is indexed by the Sybase constants, which hold the same text as
					// DataTablesTemplates.TABLE_NAME and TABLE_TYPE.
					nativeRow[SybaseTableNameColumn] = rawRow[SybaseTableNameColumn];
					nativeRow[SybaseTableTypeColumn] = GetType(rawRow);
					nativeRow[DataTablesTemplates.TABLE_DESCRIPTION] = rawRow[SybaseTableRemarksColumn];
				}
			}
		}

		/// <summary>
		/// Checks whether a sourcetable can be parsed in general.
		/// </summary>
		/// <param name="sourceTable">
		/// Source table to check.
		/// </param>
		/// <returns>
		/// True - table can be parsed.
		/// False - table can not be parsed.
		/// </returns>
		private bool CheckSourceTable(DataTable sourceTable) 
		{
			// Every column must exist and be typed string; one missing or differently typed column
			// rejects the whole result.
			return sourceTable.Columns.Contains(SybaseCatalogColumn) && (sourceTable.Columns[SybaseCatalogColumn].DataType == (typeof(string))) &&
					sourceTable.Columns.Contains(SybaseSchemaColumn) && (sourceTable.Columns[SybaseSchemaColumn].DataType == (typeof(string))) &&
					sourceTable.Columns.Contains(SybaseTableNameColumn) && (sourceTable.Columns[SybaseTableNameColumn].DataType == (typeof(string))) &&
					sourceTable.Columns.Contains(SybaseTableTypeColumn) && (sourceTable.Columns[SybaseTableTypeColumn].DataType == (typeof(string))) &&
					sourceTable.Columns.Contains(SybaseTableRemarksColumn) && (sourceTable.Columns[SybaseTableRemarksColumn].DataType == (typeof(string)));
		}
		
		/// <summary>
		/// Gets type of row element in natine dataformat.
		/// </summary>
		/// <param name="row">
		/// Row of internal Sybase table.
		/// </param>
		/// <returns>
		/// Type of row element in natine dataformat.
		/// </returns>
		private object GetType(DataRow row)
		{
			// A null row or a null type counts as a plain table.
			if(row == null || DBNull.Value.Equals(row[SybaseTableTypeColumn]))
			{
				return ElrinexTableTypes.Table;
			}
			
			// Matching is exact and case-sensitive; any other text, for example "ALIAS", falls
			// through to Table.
			if(object.Equals(row[SybaseTableTypeColumn], SybaseTableTypeValue))
			{
				return ElrinexTableTypes.Table; 	
			}
			
			if(object.Equals(row[SybaseTableTypeColumn], SybaseViewTypeValue))
			{
				return ElrinexTableTypes.View; 	
			}
			
			if(object.Equals(row[SybaseTableTypeColumn], SybaseSystemTableValue))
			{
				return ElrinexTableTypes.SystemTable; 	
			}
			
			if(object.Equals(row[SybaseTableTypeColumn], SybaseSystemViewValue))
			{
				return ElrinexTableTypes.SystemView; 	
			}

			return ElrinexTableTypes.Table;
		}
		#endregion

		#region private members
		/// <summary>
		/// True - to show views in tables list.
		/// False - to not show views in tables list.
		/// </summary>
		private bool showViews = true;

		/// <summary>
		/// True - to show system views in tables list.
		/// False - to not show system views in tables list.
		/// </summary>
		private bool showSystemViews = true;
		#endregion
	}
}
