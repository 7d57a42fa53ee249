/*
 * Builds the normalised table list for an ODBC connection from the Tables schema collection, plus
 * the Views collection when either view flag is set, appending both into one template table. Each
 * source row is classified as a table, view or system view, where a schema named
 * INFORMATION_SCHEMA or sys marks non-table entries as system views. The ShowViews and
 * ShowSystemViews flags then decide which views are kept. Connection must be set and open before
 * GetTables is called; otherwise an empty table comes back, while a failure during loading is
 * logged and yields null.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Summary description for MssqlOdbcGetTablesStrategy.
	/// </summary>
	internal class MssqlOdbcGetTablesStrategy : IOdbcGetTablesStrategy
	{
		private OdbcConnection connection;
		private OdbcElrinexProvider context;

		#region " id & identity "
		/// <summary>
		/// These names are compared with case-sensitive string.Equals, so a schema spelled "SYS" is
		/// not treated as a system schema.
		/// </summary>
		private static readonly string[] SystemViewSchemes = new string[]{"INFORMATION_SCHEMA", "sys"};
		private const string Undefined = "undefined";
		private const string CatalogName = "TABLE_CAT";
		private const string SchemaName  = "TABLE_SCHEM";
		private const string TableName = "TABLE_NAME";
		private const string TableType = "TABLE_TYPE";
		private const string Remarks = "REMARKS";

		private const string TypeTable = "TABLE";
		private const string TypeView  = "VIEW";

		#endregion

		#region " properties "
		
		public OdbcConnection Connection
		{
			get {return this.connection;}
			set {this.connection = value;}
		}

		public OdbcElrinexProvider Context
		{
			get {return this.context;}
			set {this.context = value;}
		}
		#endregion

		#region " public area "

		private bool showViews = true;

		public bool ShowViews
		{
			get {return this.showViews;}
			set {this.showViews = value;}
		}

		private bool showSystemViews = true;

		public bool ShowSystemViews
		{
			get {return this.showSystemViews;}
			set {this.showSystemViews = value;}
		}

		public DataTableEx GetTables(string catalog, string schema)
		{
			DataTableEx table = DataTablesTemplates.CreateTables();

			// Check state
			if (this.Connection==null) return table;
			if (this.Connection.State!=System.Data.ConnectionState.Open) return table;

			// The literal "undefined" becomes a null restriction, which leaves the catalog or
			// schema unfiltered in GetSchema.
			string myCatalog = Undefined.Equals(catalog) ? null : catalog;
			string mySchema  = Undefined.Equals(schema)  ? null : schema;

			try
			{
				this.LoadTables(table, myCatalog, mySchema);
				if (this.ShowViews || this.ShowSystemViews)
				{
					this.LoadViews(table, myCatalog, mySchema);
				}
			
				return table;
			}
			catch (Exception e) 
			{
				// Callers must handle null here, unlike the empty table returned when the
				// connection is missing or not open.
				Logger.WriteError(Logger.CategoryError.Exception,e);
				return null;
			}
		}
		#endregion

		#region " private area "

		private void LoadViews(DataTableEx destTable, string catalog, string schema)
		{
			DataTable sourceTable = Connection.GetSchema(OdbcMetaDataCollectionNames.Views, new string[]{catalog, schema});
			this.ParseTable(destTable,sourceTable);
		}

		private void LoadTables(DataTableEx destTable, string catalog, string schema)
		{		
			DataTable sourceTable = Connection.GetSchema(OdbcMetaDataCollectionNames.Tables, new string[]{catalog, schema});
			this.ParseTable(destTable,sourceTable);
		}

		private void ParseTable(DataTableEx destTable, DataTable sourceTable)
		{
			// Check param
			if (!sourceTable.Columns.Contains(TableName)) return;

			foreach (DataRow row in sourceTable.Rows)
			{
				bool hasName = !DBNull.Value.Equals(row[TableName]);

				string mySchema = null;
				if (sourceTable.Columns.Contains(SchemaName) && !DBNull.Value.Equals(row[SchemaName]))
				{
					mySchema = (string)row[SchemaName];
				}
				bool isSystemSchema = false;
				// The loop stops at the first match, and a null schema matches neither entry.
				for (int i=0; i<SystemViewSchemes.Length && !isSystemSchema; i++)
				{
					isSystemSchema = string.Equals(mySchema, SystemViewSchemes[i]);
				}

				ElrinexTableTypes dbTableType = ElrinexTableTypes.Table;
				// A row without a TABLE_TYPE column or value stays a Table, and so does "TABLE".
				// Any other type becomes SystemView in a system schema and View elsewhere; for
				// example, a "VIEW" row in schema "sys" becomes SystemView.
				if (sourceTable.Columns.Contains(TableType) && !DBNull.Value.Equals(row[TableType]))
				{
					string enumTypeName = row[TableType].ToString();
					if (TypeTable.Equals(enumTypeName)) dbTableType = ElrinexTableTypes.Table;
					else
					{
						if (isSystemSchema) dbTableType = ElrinexTableTypes.SystemView;
						else 
						{
							dbTableType = ElrinexTableTypes.View;
						}
					}
				}

				// Tables and the other non-view kinds pass unconditionally. A SystemView passes
				// only with ShowSystemViews and a View only with ShowViews, so clearing ShowViews
				// also drops view rows that arrive through the Tables collection.
				bool allowedByDescript = (dbTableType!=ElrinexTableTypes.Table && dbTableType!=ElrinexTableTypes.Alias
					&& dbTableType!=ElrinexTableTypes.Query && dbTableType!=ElrinexTableTypes.Synonym && dbTableType!=ElrinexTableTypes.SystemTable)
					?	(dbTableType==ElrinexTableTypes.SystemView &&	this.ShowSystemViews
					||	(dbTableType==ElrinexTableTypes.View && this.ShowViews))
					:	true;
				bool isAllowed = allowedByDescript;

				if (hasName)
				{
					if(isAllowed) 
					{
						DataRowEx nextRow = destTable.NewRow();
						nextRow[TableName] = row[TableName];
						nextRow[TableType] = dbTableType;

						if (sourceTable.Columns.Contains(CatalogName) && !DBNull.Value.Equals(row[CatalogName]))
						{
							nextRow["CATALOG_NAME"] = row[CatalogName];
						}
						if (sourceTable.Columns.Contains(SchemaName) && !DBNull.Value.Equals(row[SchemaName]))
						{
							nextRow["SCHEMA_NAME"] = row[SchemaName];
						}
						if (sourceTable.Columns.Contains(Remarks) && !DBNull.Value.Equals(row[Remarks]))
						{
							nextRow["DESCRIPTION"] = row[Remarks];
						}

						destTable.Rows.Add(nextRow);
					}
				}
			}

		}
		#endregion

	}
}
