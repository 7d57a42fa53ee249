/*
 * Lists the foreign keys of one MySQL table over an ODBC-backed provider by querying
 * information_schema.KEY_COLUMN_USAGE and reshaping the rows into the common foreign-key table
 * layout. The Context provider must be set and open before GetForeignKeys runs. Table and schema
 * names are embedded in the SQL text after escaping by EscapeLiteral. Query or mapping failures
 * give an empty foreign-key table instead of an exception.
 */
using System;

using System.Data;
using System.Data.Odbc;

using ELRINEX.Common;

namespace ELRINEX.Odbc.Metadata
{
    class MysqlOdbcGetForeignKeysStrategy : IOdbcGetForeignKeysStrategy
    {
        /// <summary>
        /// A schema of exactly this text is treated as no schema, so the query is not filtered by
        /// CONSTRAINT_SCHEMA.
        /// </summary>
        const string Undefined = "undefined";

        private OdbcConnection connection;
        private OdbcElrinexProvider context;

        public OdbcConnection Connection
        {
            get
            {
                return connection;
            }
            set
            {
                this.connection = value;
            }
        }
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

        public DataTableEx GetForeignKeys(string catalog, string schema, string table)
        {
            // These checks sit outside the try block, so a missing or closed context throws
            // InvalidOperationException instead of returning an empty table.
            if (this.context == null) throw new InvalidOperationException();
            if (this.context.State != ConnectionState.Open) throw new InvalidOperationException();


            string actualSchema = (Undefined.Equals(schema)) ? null : schema;
            string actualTable = table;

            try
            {
                DataTableEx keyUsageTable = new DataTableEx();

                using (ElrinexCommand cmd = context.CreateCommand())
                {
                    if (actualSchema != null)
                    {
                        cmd.CommandText = string.Format("SELECT * FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_NAME = '{0}' AND CONSTRAINT_SCHEMA = '{1}'", EscapeLiteral(actualTable), EscapeLiteral(actualSchema));
                    }
                    else
                    {
                        cmd.CommandText = string.Format("SELECT * FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_NAME = '{0}'", EscapeLiteral(actualTable));
                    }

                    cmd.CommandType = System.Data.CommandType.Text;

                    using (ElrinexDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            reader.FillTableData(keyUsageTable);
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }

                DataTableEx result = DataTablesTemplates.CreateForeignKeys();
                if (keyUsageTable != null)
                {
                    foreach (DataRowEx row in keyUsageTable.Rows)
                    {
                        DataRowEx resRow = result.NewRow();

                        // KEY_COLUMN_USAGE also lists columns of keys that reference no table,
                        // such as primary keys; those rows have a null REFERENCED_TABLE_NAME and
                        // are skipped. Each referencing column becomes its own row, so a
                        // two-column key yields two rows with the same KEY_NAME.
                        if (!DBNull.Value.Equals(row["REFERENCED_TABLE_NAME"]))
                        {
                            resRow["PK_TABLE_SCHEMA"] = row["REFERENCED_TABLE_SCHEMA"];
                            resRow["PK_TABLE_NAME"] = row["REFERENCED_TABLE_NAME"];
                            resRow["PK_COLUMN_NAME"] = row["REFERENCED_COLUMN_NAME"];

                            resRow["KEY_NAME"] = row["CONSTRAINT_NAME"];

                            resRow["FK_TABLE_SCHEMA"] = row["CONSTRAINT_SCHEMA"];
                            resRow["FK_TABLE_NAME"] = row["TABLE_NAME"];
                            resRow["FK_COLUMN_NAME"] = row["COLUMN_NAME"];

                            result.Rows.Add(resRow);
                        }
                    }
                }
            
                return result;
            }
            catch
            {               
                // Any failure while querying or copying, including a column missing from the
                // result, yields an empty table of the same layout.
                return DataTablesTemplates.CreateForeignKeys();
            }
        }

        /// <summary>
        /// Doubles backslashes and single quotes so the value can sit inside a quoted MySQL
        /// literal: it's becomes it''s and a\b becomes a\\b. Null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            if (value == null) return null;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
