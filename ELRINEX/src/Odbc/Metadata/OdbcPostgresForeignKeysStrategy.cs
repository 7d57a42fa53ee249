using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Lists Postgres foreign keys with one fixed text query; the catalog, schema and table
    /// arguments filter its rows in code.
    /// </summary>
    class OdbcPostgresForeignKeysStrategy : ForeignKeyStrategy
    {
        #region members

        OdbcElrinexProvider provider;

        #endregion
        #region properties
        public OdbcElrinexProvider Provider
        {
            get
            {
                return provider;
            }
        }
        #endregion
        #region constructors

        /// <summary>
        /// Creates a postgres metadata addapter instance.
        /// </summary>
        /// <param name="connection">The connection for this metadata addapter</param>
        /// <note>
        /// 1. The connection must be open for all metadata queries.
        /// 2. If the driver has no catalogs, [sqlite3_postgres], then the schema could set as 'public'
        /// 3. The strategy a normal text query, schema restrictions will be done in code.
        /// 4. The metadata stores information in the same catalog where it's confifured 
        /// </note>
        /// <url>http://pgfoundry.org/docman/view.php/1000140/38/README-psqlODBC-08.00.0100.txt</url>
        public OdbcPostgresForeignKeysStrategy(OdbcElrinexProvider provider, OdbcConnection connection) : base(connection)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
        }
        #endregion

        public override DataTableEx GetForeignKeys(string catalog, string schema, string table)
        {
            // Unlike the Firebird strategy, a closed connection throws instead of giving an empty
            // table.
            if (this.provider.State != ConnectionState.Open) 
            {
                throw new InvalidOperationException();
            }

            ElrinexCommand command          = this.provider.CreateCommand();
            command.CommandText          = OdbcColumnsNames.PG_FOREIGN_KEY_QUERY;
            command.CommandType          = CommandType.Text;

            DataTableEx dataTableFK      = DataTablesTemplates.CreateForeignKeys();
            IElrinexDataReader reader       = null ;
            DataTableEx dataTableReader  = new DataTableEx();

            try
            {
                reader = command.ExecuteReader();
                reader.FillTableData(dataTableReader);
            }
            catch (Exception)
            {
                // A query or read failure yields the empty template table.
                return dataTableFK;
            }
            finally
            {
                if (reader != null)
                {
                    // Closes the reader both on success and when filling fails.
                    reader.Close();
                }
            }

            bool     itHasAnyData              = false ;
            DataRowEx newForeignKeyRow               = null ;

            foreach (DataRowEx value in dataTableReader.Rows)
            {
                // Rows lacking any table or column name are dropped; catalog and schema may be
                // null. Rows of another catalog, schema or table than the ones asked for are
                // dropped too.
                itHasAnyData =
                    !DBNull.Value.Equals(value[OdbcColumnsNames.PG_PK_TABLE_NAME])  &&
                    !DBNull.Value.Equals(value[OdbcColumnsNames.PG_PK_COLUMN_NAME]) &&
                    !DBNull.Value.Equals(value[OdbcColumnsNames.PG_FK_TABLE_NAME])  &&
                    !DBNull.Value.Equals(value[OdbcColumnsNames.PG_FK_COLUMN_NAME]) &&
                    PostgresOdbcGetForeignKeysStrategy.MatchesFilter(catalog, value[OdbcColumnsNames.PG_FK_CATALOG_NAME]) &&
                    PostgresOdbcGetForeignKeysStrategy.MatchesFilter(schema, value[OdbcColumnsNames.PG_FK_SCHEMA_NAME])   &&
                    PostgresOdbcGetForeignKeysStrategy.MatchesFilter(table, value[OdbcColumnsNames.PG_FK_TABLE_NAME]);

                if (itHasAnyData)
                {
                    newForeignKeyRow = dataTableFK.NewRow();

                    //PK
                    if (!DBNull.Value.Equals(OdbcColumnsNames.PG_PK_CATALOG_NAME))
                    {
                        newForeignKeyRow["PK_TABLE_CATALOG"]    = value[OdbcColumnsNames.PG_PK_CATALOG_NAME];
                    }

                    if (!DBNull.Value.Equals(OdbcColumnsNames.PG_PK_SCHEMA_NAME))
                    {
                        newForeignKeyRow["PK_TABLE_SCHEMA"]     = value[OdbcColumnsNames.PG_PK_SCHEMA_NAME];
                    }

                    newForeignKeyRow["PK_TABLE_NAME"]           = value[OdbcColumnsNames.PG_PK_TABLE_NAME];
                    newForeignKeyRow["PK_COLUMN_NAME"]          = value[OdbcColumnsNames.PG_PK_COLUMN_NAME];
                    // KEY_NAME is filled from the constraint name column (the query's key_name).
                    newForeignKeyRow["KEY_NAME"]                = value["key_name"];
                    newForeignKeyRow["ENABLED"]                 = true;

                    //FK
                    if (!DBNull.Value.Equals(OdbcColumnsNames.PG_FK_CATALOG_NAME))
                    {
                        newForeignKeyRow["FK_TABLE_CATALOG"]    = value[OdbcColumnsNames.PG_FK_CATALOG_NAME];
                    }

                    if (!DBNull.Value.Equals(OdbcColumnsNames.PG_FK_SCHEMA_NAME))
                    {
                        newForeignKeyRow["FK_TABLE_SCHEMA"]     = value[OdbcColumnsNames.PG_FK_SCHEMA_NAME];
                    }

                    newForeignKeyRow["FK_TABLE_NAME"]           = value[OdbcColumnsNames.PG_FK_TABLE_NAME];
                    newForeignKeyRow["FK_COLUMN_NAME"]          = value[OdbcColumnsNames.PG_FK_COLUMN_NAME];

                    //DATATABLE APPEND
                    dataTableFK.Rows.Add(newForeignKeyRow);
                }
            }

            return dataTableFK;
        }
    }
}
