using System;

namespace ELRINEX.Common
{
	/// <summary>
	/// Used to implement different strategies of filling the fields names.
	/// </summary>
	internal abstract class FiledNameStrategy
	{
		private object _queryCatalogName;
		private object _querySchemaName;
		private object _queryName;
		private object _queryAlias;
		private object _tableCatalogName;
		private object _tableSchemaName;
		private object _tableName;
		private object _tableAlias;
		private object _columnName;
		private object _columnAlias;
		private object _columnParent;
		private DataRowEx _queryRow;
		private DataRowEx _tableRow;
		private DataRowEx _columnRow;
		private int _tablesInRequest;

		/// <summary>
		/// Current catalog name.
		/// </summary>
		public abstract object CurrentCatalogName {get;}
		/// <summary>
		/// Current schema name.
		/// </summary>
		public abstract object CurrentSchemaName {get;}
		/// <summary>
		/// Current table name.
		/// </summary>
		public abstract object CurrentTableName {get;}
		/// <summary>
		/// Current table alias.
		/// </summary>
		public abstract object CurrentTableAlias {get;}
		/// <summary>
		/// Current column name.
		/// </summary>
		public abstract object CurrentColumnName {get;}
		/// <summary>
		/// Current column alias.
		/// </summary>
		public abstract object CurrentColumnAlias {get;}
		/// <summary>
		/// Current parent table name or alias.
		/// </summary>
		public abstract object CurrentColumnParent {get;}
		/// <summary>
		/// Current parent table name or alias.
		/// </summary>
		public abstract object CurrentQueryFieldParent {get;}

		/// <summary>
		/// Creates new instance.
		/// </summary>
		public FiledNameStrategy()
		{
			// Only the query and table state is reset here. The column name, alias and parent keep
			// their default of null.
			QueryRow = null;
			QueryCatalogName = null;
			QuerySchemaName = null;
			QueryName = null;
			QueryAlias = null;
			TableRow = null;
			TableCatalogName = null;
			TableSchemaName = null;
			TableName = null;
			TableAlias = null;
			ColumnRow = null;
			TablesInRequest = 0;
		}

		#region Properties
		/// <summary>
		/// Gets/sets query catalog name.
		/// </summary>
		public object QueryCatalogName
		{
			get {return _queryCatalogName;}
			set {_queryCatalogName = value;}
		}

		/// <summary>
		/// Gets/sets query schema name.
		/// </summary>
		public object QuerySchemaName
		{
			get {return _querySchemaName;}
			set {_querySchemaName = value;}
		}

		/// <summary>
		/// Gets/sets query name.
		/// </summary>
		public object QueryName
		{
			get {return _queryName;}
			set {_queryName = value;}
		}

		/// <summary>
		/// Gets/sets query alias.
		/// </summary>
		public object QueryAlias
		{
			get {return _queryAlias;}
			set {_queryAlias = value;}
		}

		/// <summary>
		/// Gets/sets table catalog name.
		/// </summary>
		public object TableCatalogName
		{
			get {return _tableCatalogName;}
			set {_tableCatalogName = value;}
		}

		/// <summary>
		/// Gets/sets table schema name.
		/// </summary>
		public object TableSchemaName
		{
			get {return _tableSchemaName;}
			set {_tableSchemaName = value;}
		}

		/// <summary>
		/// Gets/sets table name.
		/// </summary>
		public object TableName
		{
			get {return _tableName;}
			set {_tableName = value;}
		}

		/// <summary>
		/// Gets/sets table alias.
		/// </summary>
		public object TableAlias
		{
			get {return _tableAlias;}
			set {_tableAlias = value;}
		}

		/// <summary>
		/// Gets/sets column name.
		/// </summary>
		public object ColumnName
		{
			get {return _columnName;}
			set {_columnName = value;}
		}

		/// <summary>
		/// Gets/sets column alias.
		/// </summary>
		public object ColumnAlias
		{
			get {return _columnAlias;}
			set {_columnAlias = value;}
		}

		/// <summary>
		/// Gets/sets column parent.
		/// </summary>
		public object ColumnParent
		{
			get {return _columnParent;}
			set {_columnParent = value;}
		}

		/// <summary>
		/// Gets/sets current query.
		/// </summary>
		public DataRowEx QueryRow
		{
			get {return _queryRow;}
			set {_queryRow = value;}
		}

		/// <summary>
		/// Gets/sets current table.
		/// </summary>
		public DataRowEx TableRow
		{
			get {return _tableRow;}
			set {_tableRow = value;}
		}

		/// <summary>
		/// Gets/sets current column.
		/// </summary>
		public DataRowEx ColumnRow
		{
			get {return _columnRow;}
			set {_columnRow = value;}
		}

		/// <summary>
		/// Gets/sets current qunatity of tables in request.
		/// </summary>
		public int TablesInRequest
		{
			get {return _tablesInRequest;}
			set {_tablesInRequest = value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The alias is set after the row is read, so it overrides any TABLE_ALIAS column. It is
		/// set even when the row is null.
		/// </summary>
		public virtual void UseQuery(DataRowEx query, string alias)
		{
			UseQuery(query);
			QueryAlias = alias;
		}

		public virtual void UseQuery(DataRowEx query)
		{
			// A null row leaves all previous query values in place.
			if (query==null) return;

			QueryRow = query;
			// Values are cleared first so a row without one of these columns does not inherit the
			// previous query's value.
			QueryCatalogName = null;
			QuerySchemaName = null;
			QueryName = null;
			QueryAlias = null;

			if (query.Table.Columns.Contains("CATALOG_NAME")) QueryCatalogName = query["CATALOG_NAME"];
			if (query.Table.Columns.Contains("SCHEMA_NAME")) QuerySchemaName = query["SCHEMA_NAME"];
			if (query.Table.Columns.Contains("TABLE_NAME")) QueryName = query["TABLE_NAME"];
			if (query.Table.Columns.Contains("TABLE_ALIAS")) QueryAlias = query["TABLE_ALIAS"];
		}

		/// <summary>
		/// The explicit alias overrides the TABLE_ALIAS column of the row.
		/// </summary>
		public virtual void UseTable(DataRowEx table, string alias)
		{
			UseTable(table);
			TableAlias = alias;
		}

		public virtual void UseTable(DataRowEx table)
		{
			// A null row keeps the previously used table.
			if (table==null) return;

			TableRow = table;
			TableCatalogName = null;
			TableSchemaName = null;
			TableName = null;
			TableAlias = null;

			if (table.Table.Columns.Contains("CATALOG_NAME")) TableCatalogName = table["CATALOG_NAME"];
			if (table.Table.Columns.Contains("SCHEMA_NAME")) TableSchemaName = table["SCHEMA_NAME"];
			if (table.Table.Columns.Contains("TABLE_NAME")) TableName = table["TABLE_NAME"];
			if (table.Table.Columns.Contains("TABLE_ALIAS")) TableAlias = table["TABLE_ALIAS"];
		}

		/// <summary>
		/// The explicit alias replaces the one read from the row or set before.
		/// </summary>
		public virtual void UseColumn(DataRowEx column, string alias)
		{
			UseColumn(column);
			ColumnAlias = alias;
		}

		public virtual void UseColumn(DataRowEx column)
		{
			// A null row keeps the previously used column.
			if (column==null) return;

			ColumnRow = column;
			// ColumnAlias is not cleared here, so an alias set for an earlier column stays until
			// it is replaced.
			ColumnName = null;

			if (column.Table.Columns.Contains("COLUMN_NAME")) ColumnName = column["COLUMN_NAME"];
		}
		#endregion
	}
}
