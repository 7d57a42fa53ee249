/*
 * Resolves the current names for a query: catalog, schema, name and alias come from the row given
 * to UseQuery. The column name and alias come from UseColumn, and the column's parent table comes
 * from UseTable.
 */
using System;

namespace ELRINEX.Common
{
	/// <summary>
	/// Used to implement strategy of filling the fields names for queries.
	/// </summary>
	internal class QueryFieldNameStrategy : FiledNameStrategy
	{
		/// <summary>
		/// Creates new instance.
		/// </summary>
		public QueryFieldNameStrategy()
		{}

		#region Properties
		public override object CurrentCatalogName
		{
			get {return QueryCatalogName;}
		}
		
		public override object CurrentSchemaName
		{
			get {return QuerySchemaName;}
		}
		
		public override object CurrentTableName
		{
			get {return QueryName;}
		}
		
		public override object CurrentTableAlias
		{
			get {return QueryAlias;}
		}
		
		public override object CurrentColumnName
		{
			get {return ColumnName;}
		}
		
		public override object CurrentColumnAlias
		{
			get {return ColumnAlias;}
		}
		
		/// <summary>
		/// This reads the table fields, not the query fields, so UseTable must have been called. A
		/// non-empty string alias is preferred over the table name.
		/// </summary>
		public override object CurrentColumnParent
		{
			get 
			{
				if ((TableAlias != null) && (TableAlias is string) && (!string.Empty.Equals(TableAlias)))
				{
					return TableAlias;
				}
				else 
				{
					return TableName;
				}
			}
		}

		/// <summary>
		/// A query field's parent is always the query's own name, whatever the number of tables.
		/// </summary>
		public override object CurrentQueryFieldParent
		{
			get {return QueryName;}
		}
		#endregion
	}
}
