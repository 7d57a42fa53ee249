namespace ELRINEX.DBMS
{
    /// <summary>
    /// Holds the Oracle foreign key query and the result column names that its aliases must keep in
    /// step with.
    /// </summary>
    internal static class OracleQueries
    {
        #region fk
        /// <summary>
        /// FK name column.
        /// </summary>
        public const string FKNameColumn = "KEY_NAME";
        
        /// <summary>
        /// FK table owner column.
        /// </summary>
        public const string FKOwnerColumn = "FK_TABLE_OWNER";
        
        /// <summary>
        /// FK table name column.
        /// </summary>
        public const string FKTableNameColumn = "FK_TABLE_NAME";

        /// <summary>
        /// FK table column name column.
        /// </summary>
        public const string FKColumnNameColumn = "FK_COLUMN_NAME";

        /// <summary>
        /// PK table owner column.
        /// </summary>
        public const string FKPKOwnerColumn = "PK_TABLE_OWNER";
        
        /// <summary>
        /// PK table name column.
        /// </summary>
        public const string FKPKTableNameColumn = "PK_TABLE_NAME";

        /// <summary>
        /// PK table column name column.
        /// </summary>
        public const string FKPKColumnNameColumn = "PK_COLUMN_NAME";


		/// <summary>
        /// Query returning foreign key columns together with the referenced primary key columns.
        /// </summary>
		public const string GetForeignKeysQuery =
			@"
            SELECT 
	            fk_columns.constraint_name KEY_NAME,
	            fk_constraints.owner FK_TABLE_OWNER, 
	            fk_columns.table_name FK_TABLE_NAME, 
	            fk_columns.column_name FK_COLUMN_NAME, 
                fk_constraints.r_owner PK_TABLE_OWNER, 
                pk_constraints.table_name PK_TABLE_NAME, 
                pk_columns.column_name PK_COLUMN_NAME
            FROM 
  	            all_cons_columns fk_columns 
  	            JOIN all_constraints fk_constraints ON fk_columns.owner = fk_constraints.owner AND fk_columns.constraint_name = fk_constraints.constraint_name
	            JOIN all_constraints pk_constraints ON fk_constraints.r_owner = pk_constraints.owner AND fk_constraints.r_constraint_name = pk_constraints.constraint_name 
	            JOIN all_cons_columns pk_columns ON pk_columns.owner = pk_constraints.owner AND pk_columns.constraint_name = pk_constraints.constraint_name
             WHERE
	            fk_constraints.constraint_type = 'R'";
        
        /// <summary>
        /// Owner restriction clause to <see cref="GetForeignKeysQuery"/> query.
        /// </summary>
        private const string GetForeignKeysSchemaRestriction = " AND fk_columns.owner = '{0}'";

        /// <summary>
        /// Table name restriction clause to <see cref="GetForeignKeysQuery"/> query.
        /// </summary>
		private const string GetForeignKeysTableRestriction = " AND fk_columns.table_name = '{0}'";

        /// <summary>
        /// Generates a query from <see cref="GetForeignKeysQuery"/> query passed to provider connection methods.
        /// </summary>
        /// <param name="schema">Schema to be restricted in query or null if it should be ignored.</param>
        /// <param name="table">Table name to be restricter in query or null if it should be ignored.</param>
		public static string GetForeignKeysQueryP(string schema, string table)
		{
			// With both arguments null the base query is returned unchanged and covers every
			// foreign key visible in the ALL_ views.
			string restrictions = string.Empty;

			// Values are inlined as quoted literals, so they go through Ansi92Queries.Escape
			// first; an empty string still adds a clause that compares against an empty value.
			if (schema != null) restrictions += string.Format(GetForeignKeysSchemaRestriction, Ansi92Queries.Escape(schema));
			// The table clause is appended after the schema clause; each is an AND on the base
			// WHERE, so they can be combined in any mix.
			if (table != null) restrictions += string.Format(GetForeignKeysTableRestriction, Ansi92Queries.Escape(table));

			// One row is returned for each pairing of a foreign key column with a referenced key
			// column produced by the joins, so multi-column keys yield several rows for one
			// KEY_NAME.
			return GetForeignKeysQuery + restrictions;
		}
	    #endregion
    }
}
