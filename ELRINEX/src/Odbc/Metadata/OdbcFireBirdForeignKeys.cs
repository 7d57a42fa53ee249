/*
 * Builds the foreign-key metadata table for a Firebird database reached through ODBC.
 * GetForeignKeys first asks the provider's schema collection for the tables that match the schema
 * and table filters. For each named table it runs one query against the Firebird system tables and
 * passes the raw rows to ParseForeignKeys, which appends them to one shared result table. A
 * failing lookup or query ends the call early and returns the rows gathered so far instead of
 * throwing.
 */
using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
    class OdbcFireBirdForeignKeys : ForeignKeyStrategy
    {
        #region members

        /// <summary>
        /// Supplies the open-state check, the schema lookup and the commands. The constructor sets
        /// it once and rejects null, so it is never null afterwards.
        /// </summary>
        private OdbcElrinexProvider provider;

        #endregion
        #region constructors

        /// <summary>
        /// Creates a firebird metadata addapter instance.
        /// </summary>
        /// <param name="connection">The connection for this metadata addapter</param>
        /// <note>
        /// 1. The connection must be open for all metadata queries.
        /// 2. The metadata stores information in the same catalog where it's confifured 
        /// </note>
        public OdbcFireBirdForeignKeys(OdbcConnection connection , OdbcElrinexProvider provider) : base(connection)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
        }
        #endregion

        /// <summary>
        /// Returns an empty template table when the provider is not open. Otherwise it returns one
        /// row per column pair of each foreign key declared on the matching tables.
        /// </summary>
        public override DataTableEx GetForeignKeys(string catalog, string schema, string table)
        {
            //
            //METADATA INFORMATION SMALL COPY OF ALL INFORMATION FOR LANGUAGE
            //
            DataTableEx dataTableFK = DataTablesTemplates.CreateForeignKeys();

            //
            //if the connection is closed this class wont perform any operation
            //
            if (provider == null || provider.State != ConnectionState.Open)
            {
                return dataTableFK;
            }

            //
            //CONTAINERS AND AUXILIARIES
            //
            DataTable         metadataTable     = null;
            DataTableEx       fksDataTable      = null;
            ElrinexCommand       fksCommand        = null;

            // The catalog argument is not used: null takes its place in the restriction array, so
            // only schema and table narrow the lookup.
            try
            {
                //GET ALL INFO IN ONE DATA TABLE
                metadataTable = provider.GetSchema(OdbcColumnsNames.TABLES_COLLECTION, new string[] { null, schema, table });
            }
            catch (Exception)
            {
                return dataTableFK;
            }


            foreach (DataRow row in metadataTable.Rows)
            {
                // Rows without a table name are skipped. Each named table gets its own raw table
                // and command, so one ParseForeignKeys call only sees that table's keys.
                if (!DBNull.Value.Equals(row[OdbcColumnsNames.TABLE_NAME]))
                {
                    fksDataTable = new DataTableEx();
                    fksCommand   = provider.CreateCommand();

                    // The query pairs foreign-key index segments with primary-key index segments
                    // of the same field position, so a composite key yields one row per column.
                    // For example, an FK on (A, B) referencing (X, Y) gives A-X at position 0 and
                    // B-Y at position 1. Single quotes in the table name are doubled before it
                    // goes into the literal.
                    try
                    {
                        //REF FK INFO IN A TABLE !row[OdbcColumnsNames.TABLE_NAME] contain the table name

                        fksCommand.CommandText = string.Format(@"SELECT r.rdb$constraint_name as KEY_NAME, pkc.rdb$relation_name as PK_TABLE, pki.rdb$field_name as PK_FIELD, r.rdb$relation_name as FK_TABLE, fki.rdb$field_name as FK_FIELD FROM rdb$relation_constraints AS r INNER JOIN rdb$index_segments AS fki ON r.rdb$index_name = fki.rdb$index_name INNER JOIN rdb$ref_constraints ON r.rdb$constraint_name = rdb$ref_constraints.rdb$constraint_name INNER JOIN rdb$relation_constraints AS pkc ON rdb$ref_constraints.rdb$const_name_uq = pkc.rdb$constraint_name INNER JOIN rdb$index_segments AS pki ON pkc.rdb$index_name = pki.rdb$index_name AND fki.rdb$field_position = pki.rdb$field_position WHERE r.rdb$constraint_type = 'FOREIGN KEY' AND r.rdb$relation_name = '{0}'", row[OdbcColumnsNames.TABLE_NAME].ToString().Replace("'", "''"));
                        fksCommand.CommandType = CommandType.Text;

                        using (ElrinexDataReader fksDataReader = fksCommand.ExecuteReader())
                        {
                            fksDataReader.FillTableData(fksDataTable);
                        }
                    }
                    //CATCH FOR ALL DATA READER EXECUTION
                    catch (Exception)
                    {
                        // Returns the rows already added for earlier tables; the failing table and
                        // any later ones are left out, and finally still disposes the command.
                        return dataTableFK;
                    }
                    finally
                    {
                        if (fksCommand != null)
                        {
                            fksCommand.Dispose();
                        }
                    }

                    ParseForeignKeys(fksDataTable, dataTableFK);
                }
            }

            return dataTableFK;
        }

        /// <summary>
        /// Does nothing if either table is null. It copies into destTable each row whose five key
        /// columns are all set, and a row missing any of them is dropped whole. Table and column
        /// names are trimmed, KEY_NAME is copied as read, and ENABLED is true on every added row.
        /// </summary>
        private void ParseForeignKeys(DataTableEx sourceTable , DataTableEx destTable)
        {
            if (sourceTable == null || destTable == null)
            {
                return;
            }

            bool     itHasAnyData              = false ;
            DataRowEx newForeignKeyRow               = null ;

            foreach (DataRowEx row in sourceTable.Rows)
            {
                itHasAnyData =
                    !DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_KEY_NAME])  &&
                    !DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_TABLE_NAME]) &&
                    !DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_COLUMN_NAME]) &&
                    !DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_PK_TABLE_NAME]) &&
                    !DBNull.Value.Equals(row[OdbcColumnsNames.FB_FK_PK_COLUMN_NAME]);

                if (itHasAnyData) {

                    newForeignKeyRow = destTable.NewRow();

                    newForeignKeyRow["PK_TABLE_NAME"]  = Fix((string)row[OdbcColumnsNames.FB_FK_PK_TABLE_NAME]);
                    newForeignKeyRow["PK_COLUMN_NAME"] = Fix((string)row[OdbcColumnsNames.FB_FK_PK_COLUMN_NAME]);
                    newForeignKeyRow["KEY_NAME"]       = row[OdbcColumnsNames.FB_FK_KEY_NAME];

                    newForeignKeyRow["ENABLED"]        = true ;

                    newForeignKeyRow["FK_TABLE_NAME"]  = Fix((string)row[OdbcColumnsNames.FB_FK_TABLE_NAME]);
                    newForeignKeyRow["FK_COLUMN_NAME"] = Fix((string)row[OdbcColumnsNames.FB_FK_COLUMN_NAME]);

                    destTable.Rows.Add(newForeignKeyRow);
                }
            }
        }

        /// <summary>
        /// Removes leading and trailing white space from a name read from the system tables; it is
        /// only reached after the DBNull checks.
        /// </summary>
        private string Fix(string id)
        {
            return id.Trim();
        }
    }
}
