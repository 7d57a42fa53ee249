/*
 * Produces SQL text that reads catalog metadata from INFORMATION_SCHEMA views: catalogs, schemas,
 * tables, system tables, views, columns, primary and foreign keys, routines and routine
 * parameters. The table, system-table, view and column builders choose one prebuilt template from
 * which of their arguments are null, then fill its placeholders. The key, procedure and parameter
 * builders start from a base query and append one restriction for each non-null argument. Each
 * argument passes through Ansi92Queries.Escape before it is placed inside a single-quoted literal.
 * The class keeps no state, so the builders can be called in any order.
 */
using System;

namespace ELRINEX.DBMS
{
	internal static class HyperSQLQueries
	{
		/// <summary>
		/// Only the procedure and procedure-parameter builders use these prefixes, because their
		/// base queries have no WHERE clause: the first restriction they append gets this prefix
		/// and each later one gets RestrictionPrefix.
		/// </summary>
		private const String FirstRestrictionPrefix = " WHERE "; 
		private const String RestrictionPrefix = " AND ";

#region Metadata.

		/// <summary>
		/// SCHEMATA has one row per schema, so DISTINCT reduces the result to one row per catalog.
		/// </summary>
		public const String GetCatalogsQuery =
			"SELECT DISTINCT CATALOG_NAME FROM INFORMATION_SCHEMA.SCHEMATA";

		public const String GetSchemasQuery =
			"SELECT CATALOG_NAME, SCHEMA_NAME, SCHEMA_OWNER FROM INFORMATION_SCHEMA.SCHEMATA";

		/// <summary>
		/// Table, view and column templates come in one variant per combination of filters, and
		/// each filters exactly on the arguments that are non-null; placeholders are filled in
		/// catalog, schema, table order.
		/// </summary>
		public const String GetTablesQuery =
			"SELECT * FROM INFORMATION_SCHEMA.TABLES";
		public const String GetTablesQueryC =
			"SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = '{0}'";
		/// <summary>
		/// The tables, views and columns filters use TABLE_SCHEMA for the schema, while the system
		/// tables filters use TABLE_SCHEM. Each name must match the column in the view being queried.
		/// </summary>
		public const String GetTablesQueryS =
			"SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = '{0}'";
		public const String GetTablesQueryCS =
			"SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_CATALOG = '{0}' AND TABLE_SCHEMA = '{1}'";

		public const String GetSystemTablesQuery =
			"SELECT * FROM INFORMATION_SCHEMA.SYSTEM_TABLES";
		/// <summary>
		/// Besides TABLE_SCHEM, the catalog filter here uses TABLE_CAT rather than TABLE_CATALOG.
		/// </summary>
		public const String GetSystemTablesQueryC =
			"SELECT * FROM INFORMATION_SCHEMA.SYSTEM_TABLES WHERE TABLE_CAT = '{0}'";
		public const String GetSystemTablesQueryS =
			"SELECT * FROM INFORMATION_SCHEMA.SYSTEM_TABLES WHERE TABLE_SCHEM = '{0}'";
		public const String GetSystemTablesQueryCS =
			"SELECT * FROM INFORMATION_SCHEMA.SYSTEM_TABLES WHERE TABLE_CAT = '{0}' AND TABLE_SCHEM = '{1}'";

		public const String GetViewsQuery =
			"SELECT * FROM INFORMATION_SCHEMA.VIEWS";
		public const String GetViewsQueryC =
			"SELECT * FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_CATALOG = '{0}'";
		public const String GetViewsQueryS =
			"SELECT * FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA = '{0}'";
		public const String GetViewsQueryCS =
			"SELECT * FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_CATALOG = '{0}' AND TABLE_SCHEMA = '{1}'";

		public const String GetColumnsQuery =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS";
		public const String GetColumnsQueryC =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_CATALOG = '{0}'";
		public const String GetColumnsQueryS =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = '{0}'";
		public const String GetColumnsQueryCS =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_CATALOG = '{0}' AND TABLE_SCHEMA = '{1}'";
		/// <summary>
		/// A filter on the table name alone matches tables with that name in every catalog and
		/// schema.
		/// </summary>
		public const String GetColumnsQueryT =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{0}'";
		public const String GetColumnsQueryCT =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_CATALOG = '{0}' AND TABLE_NAME = '{1}'";
		public const String GetColumnsQueryST =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = '{0}' AND TABLE_NAME = '{1}'";
		public const String GetColumnsQueryCST =
			"SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_CATALOG = '{0}' AND TABLE_SCHEMA = '{1}' AND TABLE_NAME = '{2}'";

		/// <summary>
		/// The constraint join matches on name only, so identically named constraints in different
		/// schemas could pair up. The TABLE_CATALOG, TABLE_SCHEMA and TABLE_NAME in the restrictions
		/// below are qualified with TABLE_CONSTRAINTS, because both joined views have those columns.
		/// </summary>
		public const String GetPrimaryKeysQuery =
			"SELECT " +
			"TABLE_CONSTRAINTS.TABLE_CATALOG AS PK_TABLE_CATALOG, " +
			"TABLE_CONSTRAINTS.TABLE_SCHEMA AS PK_TABLE_SCHEMA, " +
			"TABLE_CONSTRAINTS.TABLE_NAME AS PK_TABLE_NAME, " +
			"COLUMN_NAME AS PK_COLUMN_NAME " +
			"FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE " +
			"ON TABLE_CONSTRAINTS.CONSTRAINT_NAME = KEY_COLUMN_USAGE.CONSTRAINT_NAME " +
			"WHERE CONSTRAINT_TYPE = 'PRIMARY KEY'";
		/// <summary>
		/// The base primary-key query already ends in a WHERE clause, so each restriction begins
		/// with AND and they can be appended in any combination.
		/// </summary>
		private const String GetPrimaryKeysCatalogRestriction =
			" AND TABLE_CONSTRAINTS.TABLE_CATALOG = '{0}'";
		private const String GetPrimaryKeysSchemaRestriction =
			" AND TABLE_CONSTRAINTS.TABLE_SCHEMA = '{0}'";
		private const String GetPrimaryKeysTableRestriction =
			" AND TABLE_CONSTRAINTS.TABLE_NAME = '{0}'";

		/// <summary>
		/// One row per referencing column. Each FK column joins the column of the referenced key at
		/// the matching position, so an n-column key gives n rows, for example 2 rows for a 2-column
		/// key.
		/// </summary>
		public const String GetForeignKeysQuery =
			"SELECT " + 
			"FK_CONSTRAINTS.TABLE_CATALOG AS FK_TABLE_CATALOG, " +
			"FK_CONSTRAINTS.TABLE_SCHEMA AS FK_TABLE_SCHEMA, " +
			"FK_CONSTRAINTS.TABLE_NAME AS FK_TABLE_NAME, " +
			"FK_COLUMNS.COLUMN_NAME AS FK_COLUMN_NAME, " +
			"PK_CONSTRAINTS.TABLE_CATALOG AS PK_TABLE_CATALOG, " +
			"PK_CONSTRAINTS.TABLE_SCHEMA AS PK_TABLE_SCHEMA, " +
			"PK_CONSTRAINTS.TABLE_NAME AS PK_TABLE_NAME, " +
			"PK_COLUMNS.COLUMN_NAME AS PK_COLUMN_NAME " +
			"FROM (INFORMATION_SCHEMA.TABLE_CONSTRAINTS PK_CONSTRAINTS " +
			"INNER JOIN " +
			"((INFORMATION_SCHEMA.TABLE_CONSTRAINTS FK_CONSTRAINTS " +
			"INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE FK_COLUMNS " +
			"ON FK_CONSTRAINTS.CONSTRAINT_NAME = FK_COLUMNS.CONSTRAINT_NAME AND " +
			"FK_CONSTRAINTS.CONSTRAINT_SCHEMA = FK_COLUMNS.CONSTRAINT_SCHEMA AND " +
			"FK_CONSTRAINTS.CONSTRAINT_CATALOG = FK_COLUMNS.CONSTRAINT_CATALOG) " +
			"INNER JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS " +
			"ON FK_CONSTRAINTS.CONSTRAINT_CATALOG = REFERENTIAL_CONSTRAINTS.CONSTRAINT_CATALOG AND " +
			"FK_CONSTRAINTS.CONSTRAINT_SCHEMA = REFERENTIAL_CONSTRAINTS.CONSTRAINT_SCHEMA AND " +
			"FK_CONSTRAINTS.CONSTRAINT_NAME = REFERENTIAL_CONSTRAINTS.CONSTRAINT_NAME) " +
			"ON PK_CONSTRAINTS.CONSTRAINT_CATALOG = REFERENTIAL_CONSTRAINTS.UNIQUE_CONSTRAINT_CATALOG AND " +
			"PK_CONSTRAINTS.CONSTRAINT_SCHEMA = REFERENTIAL_CONSTRAINTS.UNIQUE_CONSTRAINT_SCHEMA AND " +
			"PK_CONSTRAINTS.CONSTRAINT_NAME = REFERENTIAL_CONSTRAINTS.UNIQUE_CONSTRAINT_NAME) " +
			"INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE PK_COLUMNS " +
			"ON PK_CONSTRAINTS.CONSTRAINT_NAME = PK_COLUMNS.CONSTRAINT_NAME AND " +
			"PK_CONSTRAINTS.CONSTRAINT_SCHEMA = PK_COLUMNS.CONSTRAINT_SCHEMA AND " +
			"PK_CONSTRAINTS.CONSTRAINT_CATALOG = PK_COLUMNS.CONSTRAINT_CATALOG AND " +
			"FK_COLUMNS.POSITION_IN_UNIQUE_CONSTRAINT = PK_COLUMNS.ORDINAL_POSITION " +
			"WHERE FK_CONSTRAINTS.CONSTRAINT_TYPE = 'FOREIGN KEY'";
		/// <summary>
		/// These restrictions filter on the referencing side, so a table argument returns the
		/// foreign keys declared on that table, not the keys that point at it.
		/// </summary>
		private const String GetForeignKeysCatalogRestriction = 
			" AND FK_CONSTRAINTS.TABLE_CATALOG = '{0}'";
		private const String GetForeignKeysSchemaRestriction =
			" AND FK_CONSTRAINTS.TABLE_SCHEMA = '{0}'";
		private const String GetForeignKeysTableRestriction =
			" AND FK_CONSTRAINTS.TABLE_NAME = '{0}'";

		/// <summary>
		/// The query ends with a space and has no WHERE, so GetProceduresQueryP can append ' WHERE
		/// ...' directly; with no filters every routine is returned.
		/// </summary>
		public const String GetProceduresQuery = 
			"SELECT " +
			"ROUTINE_CATALOG, " +
			"ROUTINE_SCHEMA, " +
			"ROUTINE_NAME, " +
			"ROUTINE_TYPE " +
			"FROM INFORMATION_SCHEMA.ROUTINES ";
		private const string GetProceduresCatalogRestriction =
			"ROUTINE_CATALOG = '{0}'";
		private const string GetProceduresSchemaRestriction =
			"ROUTINE_SCHEMA = '{0}'";
		/// <summary>
		/// The verbatim literal keeps its line breaks and indentation, which SQL treats as
		/// whitespace; the trailing space lets a ' WHERE ' restriction follow directly.
		/// </summary>
		public const String GetProcedureParametersQuery =
			@"
            SELECT 
	            PROCEDURE_CAT, PROCEDURE_SCHEM, PROCEDURE_NAME, COLUMN_NAME, TYPE_NAME, 
	            COLUMN_TYPE, PRECISION, LENGTH, SCALE, RADIX, NULLABLE, REMARKS, 
	            CHAR_OCTET_LENGTH, ORDINAL_POSITION, IS_NULLABLE 
            FROM 
	            INFORMATION_SCHEMA.SYSTEM_PROCEDURECOLUMNS ";
		public const String GetProcedureParametersCatalogRestriction =
			"PROCEDURE_CAT = '{0}'";
		public const String GetProcedureParametersSchemaRestriction =
			"PROCEDURE_SCHEM = '{0}'";
		public const String GetProcedureParametersProcedureRestriction =
			"PROCEDURE_NAME = '{0}'";

#endregion

		/// <summary>
		/// Four branches cover the null and non-null combinations of catalog and schema. A null
		/// argument means no filter, but an empty string is still a filter and yields TABLE_CATALOG
		/// = '' or TABLE_SCHEMA = ''. Example: catalog null and schema "PUBLIC" return
		/// GetTablesQueryS with the escaped schema in place of {0}.
		/// </summary>
		public static String GetTablesQueryR(String catalog, String schema)
		{
			if (catalog == null)
				if (schema == null)
					return GetTablesQuery;
				else
					return String.Format(GetTablesQueryS, Ansi92Queries.Escape(schema));
			else
				if (schema == null)
					return String.Format(GetTablesQueryC, Ansi92Queries.Escape(catalog));
				else
					return String.Format(GetTablesQueryCS, Ansi92Queries.Escape(catalog), Ansi92Queries.Escape(schema));
		}

		/// <summary>
		/// Uses the same selection as GetTablesQueryR, applied to the system-table templates.
		/// </summary>
		public static String GetSystemTablesQueryR(String catalog, String schema)
		{
			if (catalog == null)
				if (schema == null)
					return GetSystemTablesQuery;
				else
					return String.Format(GetSystemTablesQueryS, Ansi92Queries.Escape(schema));
			else
				if (schema == null)
					return String.Format(GetSystemTablesQueryC, Ansi92Queries.Escape(catalog));
				else
					return String.Format(GetSystemTablesQueryCS, Ansi92Queries.Escape(catalog), Ansi92Queries.Escape(schema));
		}

		/// <summary>
		/// Uses the same selection as GetTablesQueryR, applied to the view templates.
		/// </summary>
		public static String GetViewsQueryR(String catalog, String schema)
		{
			if (catalog == null)
				if (schema == null)
					return GetViewsQuery;
				else
					return String.Format(GetViewsQueryS, Ansi92Queries.Escape(schema));
			else
				if (schema == null)
					return String.Format(GetViewsQueryC, Ansi92Queries.Escape(catalog));
				else
					return String.Format(GetViewsQueryCS, Ansi92Queries.Escape(catalog), Ansi92Queries.Escape(schema));
		}

		/// <summary>
		/// Eight branches cover the eight null and non-null combinations of catalog, schema and
		/// table. Example: catalog "C", schema null and table "T" take the outer else, then schema
		/// == null, then table != null, and return GetColumnsQueryCT with the escaped C and T.
		/// </summary>
		public static String GetColumnsQueryR(String catalog, String schema, String table)
		{
			if (catalog == null)
				if (schema == null)
					if (table == null)
						return GetColumnsQuery;
					else
						return String.Format(GetColumnsQueryT, Ansi92Queries.Escape(table));
				else
					if (table == null)
						return String.Format(GetColumnsQueryS, Ansi92Queries.Escape(schema));
					else
						return String.Format(GetColumnsQueryST, Ansi92Queries.Escape(schema), Ansi92Queries.Escape(table));
			else
				if (schema == null)
					if (table == null)
						return String.Format(GetColumnsQueryC, Ansi92Queries.Escape(catalog));
					else
						return String.Format(GetColumnsQueryCT, Ansi92Queries.Escape(catalog), Ansi92Queries.Escape(table));
				else
					if (table == null)
						return String.Format(GetColumnsQueryCS, Ansi92Queries.Escape(catalog), Ansi92Queries.Escape(schema));
					else
						return String.Format(GetColumnsQueryCST, Ansi92Queries.Escape(catalog), Ansi92Queries.Escape(schema), Ansi92Queries.Escape(table));
		}

		/// <summary>
		/// Appends one AND restriction per non-null argument to the fixed base query; when all
		/// three arguments are null, the base query returns every primary-key column.
		/// </summary>
		public static String GetPrimaryKeysQueryP(String catalog, String schema, String table)
		{
			String query = GetPrimaryKeysQuery;

			if (catalog != null)
				query += String.Format(GetPrimaryKeysCatalogRestriction, Ansi92Queries.Escape(catalog));
			if (schema != null)
				query += String.Format(GetPrimaryKeysSchemaRestriction, Ansi92Queries.Escape(schema));
			if (table != null)
				query += String.Format(GetPrimaryKeysTableRestriction, Ansi92Queries.Escape(table));

			return query;
		}

		/// <summary>
		/// Builds the query the same way as GetPrimaryKeysQueryP. The restrictions follow the WHERE
		/// on CONSTRAINT_TYPE, so they narrow only the foreign keys.
		/// </summary>
		public static String GetForeignKeysQueryP(String catalog, String schema, String table)
		{
			String query = GetForeignKeysQuery;

			if (catalog != null)
				query += String.Format(GetForeignKeysCatalogRestriction, Ansi92Queries.Escape(catalog));
			if (schema != null)
				query += String.Format(GetForeignKeysSchemaRestriction, Ansi92Queries.Escape(schema));
			if (table != null)
				query += String.Format(GetForeignKeysTableRestriction, Ansi92Queries.Escape(table));

			return query;
		}

		/// <summary>
		/// An empty SQL marks that no restriction has been added yet. The base query and the suffix
		/// are joined only at the end, so with both arguments null the bare base query is returned.
		/// </summary>
		public static String GetProceduresQueryP(String catalog, String schema)
		{
			String SQL = String.Empty;

			if (catalog != null)
				SQL += FirstRestrictionPrefix + String.Format(GetProceduresCatalogRestriction, Ansi92Queries.Escape(catalog));
			// SQL is still empty here only when catalog was null. Example: catalog null and schema
			// "S" give " WHERE ROUTINE_SCHEMA = 'S'", while catalog "C" and schema "S" give "
			// WHERE ROUTINE_CATALOG = 'C' AND ROUTINE_SCHEMA = 'S'" (values escaped).
			if (schema != null)
				SQL += (String.Empty.Equals(SQL) ? FirstRestrictionPrefix : RestrictionPrefix) + String.Format(GetProceduresSchemaRestriction, Ansi92Queries.Escape(schema));;

			return GetProceduresQuery + SQL;
		}

		/// <summary>
		/// Extends the prefix scheme of GetProceduresQueryP to three filters, applied in catalog,
		/// schema, procedure order; each check of SQL against String.Empty decides whether a
		/// restriction opens the WHERE clause.
		/// </summary>
		public static String GetProcedureParametersQueryP(String catalog, String schema, String procedure)
		{
			String SQL = String.Empty;

			if (catalog != null)
				SQL += FirstRestrictionPrefix + String.Format(GetProcedureParametersCatalogRestriction, Ansi92Queries.Escape(catalog));
			if (schema != null)
				SQL += (String.Empty.Equals(SQL) ? FirstRestrictionPrefix : RestrictionPrefix) + String.Format(GetProcedureParametersSchemaRestriction, Ansi92Queries.Escape(schema));
			if (procedure != null)
				SQL += (String.Empty.Equals(SQL) ? FirstRestrictionPrefix : RestrictionPrefix) + String.Format(GetProcedureParametersProcedureRestriction, Ansi92Queries.Escape(procedure));

			// With all arguments null, SQL stays empty and the query returns the parameters of
			// every procedure.
			return GetProcedureParametersQuery + SQL;
		}
	}
}
