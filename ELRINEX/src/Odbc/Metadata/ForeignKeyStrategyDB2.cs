/*
 * Builds a query over the DB2 foreign-key catalog from the column and table name constants,
 * filters it by whichever of schema and table are given, runs it on the shared connection and maps
 * each row into the common foreign-key template. GetForeignKeys owns the query and the error
 * handling, and ParseFK only converts rows. The catalog argument never reaches the query; both
 * catalog columns of each row take the provider's current database instead.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    internal class ForeignKeyStrategyDB2 : ForeignKeyStrategy
    {
        /// <summary>
        /// Supplies the database name written into both catalog columns of every parsed row.
        /// </summary>
        private OdbcElrinexProvider provider;

        public ForeignKeyStrategyDB2(OdbcConnection connection, OdbcElrinexProvider provider)
            : base(connection)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            this.provider = provider;
        }

        public override DataTableEx GetForeignKeys(String catalog, String schema, String table)
        {
            String query = OdbcColumnsNames.SQL_SELECT + OdbcColumnsNames.DB2_FK_COLUMNS + OdbcColumnsNames.SQL_FROM + OdbcColumnsNames.DB2_FK_TABLE;
            List<String> parameters = new List<String>();
            // With schema "S" and table "T", the WHERE clause gets two markers and parameters
            // become ["S", "T"]; with neither, no WHERE is added and all foreign keys are
            // returned.
            if (!String.IsNullOrEmpty(schema) && !String.IsNullOrEmpty(table))
            {
                query += OdbcColumnsNames.SQL_WHERE + OdbcColumnsNames.DB2_FK_TABLE_SCHEMA + " = ? AND " + OdbcColumnsNames.DB2_FK_TABLE_NAME + " = ?";
                parameters.Add(schema);
                parameters.Add(table);
            }
            else if (!String.IsNullOrEmpty(schema))
            {
                query += OdbcColumnsNames.SQL_WHERE + OdbcColumnsNames.DB2_FK_TABLE_SCHEMA + " = ?";
                parameters.Add(schema);
            }
            else if (!String.IsNullOrEmpty(table))
            {
                query += OdbcColumnsNames.SQL_WHERE + OdbcColumnsNames.DB2_FK_TABLE_NAME + " = ?";
                parameters.Add(table);
            }
            query += ";";

            DataTableEx fk = DataTablesTemplates.CreateForeignKeys();

            // Locking the connection object serializes this query with other code that locks the
            // same connection.
            lock (Connection)
            {
                using (OdbcCommand command = Connection.CreateCommand())
                {
                    command.CommandText = query;
                    command.CommandType = CommandType.Text;
                    // ODBC binds parameters by position, so the "?" names do not matter but the
                    // order of the list must match the order of the markers.
                    foreach (String value in parameters)
                    {
                        command.Parameters.AddWithValue("?", value);
                    }
                    try
                    {
                        using (OdbcDataReader reader = command.ExecuteReader())
                        {
                            ParseFK(reader, fk);
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure, including in ParseFK, returns the table as it stands:
                        // empty, or holding the rows parsed before the error.
                        return fk;
                    }
                }
            }

            return fk;
        }

        private void ParseFK(OdbcDataReader reader, DataTableEx destTable)
        {
            while (reader.Read())
            {
                DataRowEx fk_row = destTable.NewRow();
                fk_row["PK_TABLE_CATALOG"] = provider.Database;
                // The String cast throws on a DBNull value, which ends parsing through the catch
                // in GetForeignKeys.
                fk_row["PK_TABLE_SCHEMA"] = ((String)reader[OdbcColumnsNames.DB2_FK_REF_TABLE_SCHEMA]).Trim();
                fk_row["PK_TABLE_NAME"] = ((String)reader[OdbcColumnsNames.DB2_FK_REF_TABLE_NAME]).Trim();
                fk_row["PK_COLUMN_NAME"] = ((String)reader[OdbcColumnsNames.DB2_FK_REF_COLUMN_NAME]).Trim();
                // Unlike the other name columns, the key name is stored without trimming.
                fk_row["KEY_NAME"] = (String)reader[OdbcColumnsNames.DB2_FK_NAME];
                fk_row["ENABLED"] = true;
                fk_row["FK_TABLE_CATALOG"] = provider.Database;
                fk_row["FK_TABLE_SCHEMA"] = ((String)reader[OdbcColumnsNames.DB2_FK_TABLE_SCHEMA]).Trim();
                fk_row["FK_TABLE_NAME"] = ((String)reader[OdbcColumnsNames.DB2_FK_TABLE_NAME]).Trim();
                fk_row["FK_COLUMN_NAME"] = ((String)reader[OdbcColumnsNames.DB2_FK_COLUMN_NAME]).Trim();
                destTable.Rows.Add(fk_row);
            }
        }
    }
}
