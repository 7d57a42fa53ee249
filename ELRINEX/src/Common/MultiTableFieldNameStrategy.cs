/*
 * Resolves the current names for operations over several tables: catalog, schema, table, alias and
 * column all come from the table and column set through UseTable and UseColumn. The query-level
 * fields stay unused here.
 */
using System;

namespace ELRINEX.Common
{
	/// <summary>
	/// Used to implement strategy of filling the fields names for operations with multiple tables.
	/// </summary>
	internal class MultiTableFieldNameStrategy : FiledNameStrategy
	{
		/// <summary>
		/// Creates new instance.
		/// </summary>
		public MultiTableFieldNameStrategy()
		{}

		#region Properties
		public override object CurrentCatalogName
		{
			get 
			{
				return TableCatalogName;
			}
		}
		
		public override object CurrentSchemaName
		{
			get 
			{
				return TableSchemaName;
			}
		}
		
		public override object CurrentTableName
		{
			get 
			{
				return TableName;
			}
		}
		
		public override object CurrentTableAlias
		{
			get 
			{
				return TableAlias;
			}
		}
		
		public override object CurrentColumnName
		{
			get 
			{
				return ColumnName;
			}
		}
		
		public override object CurrentColumnAlias
		{
			get 
			{
				return ColumnAlias;
			}
		}
		
		/// <summary>
		/// The alias wins only when it is a non-empty string; otherwise the table name is returned.
		/// For example, alias "t1" on table "Orders" gives "t1", while alias "" gives "Orders".
		/// </summary>
		public override object CurrentColumnParent
		{
			get 
			{
				//if alias exists
				if ((CurrentTableAlias != null) && (CurrentTableAlias is string) && (!string.Empty.Equals(CurrentTableAlias)))
				{
					return CurrentTableAlias;
				}
				else 
				{
					return CurrentTableName;
				}
			}
		}

		/// <summary>
		/// With exactly one table the parent is taken from the current table. With zero or several
		/// tables it falls back to the ColumnParent value that the caller assigned.
		/// </summary>
		public override object CurrentQueryFieldParent
		{
			get 
			{
				if (TablesInRequest == 1)
				{
					return CurrentColumnParent;
				}
				else 
				{
					return ColumnParent;
				}
			}
		}
		#endregion
	}
}
