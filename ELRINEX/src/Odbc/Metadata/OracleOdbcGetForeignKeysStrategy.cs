/*
 * Reads Oracle foreign key metadata over ODBC. GetForeignKeys needs the Connection property set
 * and open. It runs the text query that OracleQueries.GetForeignKeysQueryP builds from the schema
 * and table, holding a lock on the connection. The reader is loaded into a temporary DataTable.
 * FillForeignKeys checks that table's columns and copies each complete row into a table from
 * DataTablesTemplates.CreateForeignKeys. Exceptions while querying or filling are logged, and the
 * rows added up to that point are returned.
 */
namespace ELRINEX.Odbc.Metadata
{
    using System;
    using System.Data;
    using System.Data.Odbc;

    using ELRINEX.DBMS;

    /// <summary>
    /// It gets foreign keys metadata. Oracle DBMS.
    /// </summary>
    internal class OracleOdbcGetForeignKeysStrategy : IOdbcGetForeignKeysStrategy
    {
        /// <summary>
        /// Connection.
        /// </summary>        
        private OdbcConnection connection;
        /// <summary>
        /// OdbcElrinexProvider.
        /// </summary>        
        private OdbcElrinexProvider context;

        /// <summary>
        /// Connection.
        /// </summary>
        public OdbcConnection Connection
        {
            get
            {
                return this.connection;
            }

            set
            {
                this.connection = value;
            }
        }

        /// <summary>
        /// OdbcElrinexProvider.
        /// </summary>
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

        /// <summary>
        /// It gets foreign keys metadata
        /// </summary>
        /// <param name="catalog">Catalog name.</param>
        /// <param name="schema">Database name.</param>
        /// <param name="table">Table name.</param>
        /// <returns>The metadata.</returns>
        public DataTableEx GetForeignKeys(string catalog, string schema, string table)
        {
            // The state check sits outside the try, so a closed connection reaches the caller as
            // an exception, not as an empty result.
            if (this.Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection is not opened.");
            }

            // The result is created before the try so the catch block can still return it.
            DataTableEx result = DataTablesTemplates.CreateForeignKeys();
            try
            {
                DataTable tmpTable = new DataTable();
                // Locking the connection object serialises this query with other code that locks
                // the same instance. The lock covers only executing the command and loading the
                // rows.
                lock (this.Connection)
                {
                    using (OdbcCommand cmd = this.Connection.CreateCommand())
                    {
                        cmd.CommandText = OracleQueries.GetForeignKeysQueryP(schema, table);
                        cmd.CommandType = CommandType.Text;
                        using (OdbcDataReader reader = cmd.ExecuteReader())
                        {
                            // DataTable.Load reads the whole result set and builds the columns
                            // from the reader's schema. That column schema is what ValidateST
                            // checks later.
                            tmpTable.Load(reader);
                        }
                    }
                }

                this.FillForeignKeys(tmpTable, result);
                return result;
            }
            catch (Exception ex)
            {
                // After logging, the caller gets the partly filled table and does not see the
                // exception.
                Logger.WriteError(0, ex);
                return result;
            }
        }

        /// <summary>
        /// It fills metadata <see cref="System.Data.DataTable"/>.
        /// </summary>        
        /// <param name="sourceTable"><see cref="System.Data.DataTable"/> with metadata data.</param>        
        /// <param name="destTable">Metadata table.</param>
        private void FillForeignKeys(DataTable sourceTable, DataTableEx destTable)
        {
            if (destTable == null)
            {
                return;
            }

            // A source table missing any of the seven columns, or with one not typed as string,
            // leaves the result empty.
            if (!this.ValidateST(sourceTable))
            {
                return;
            }

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Rows with a null in any of the seven key columns are skipped without notice.
                if (this.ValidateSR(sourceRow))
                {
                    DataRowEx destRow = destTable.NewRow();
                    // The source's owner columns go into the schema columns of the result.
                    destRow["PK_TABLE_SCHEMA"] = sourceRow["PK_TABLE_OWNER"];
                    destRow["PK_TABLE_NAME"] = sourceRow["PK_TABLE_NAME"];
                    destRow["PK_COLUMN_NAME"] = sourceRow["PK_COLUMN_NAME"];
                    destRow["KEY_NAME"] = sourceRow["KEY_NAME"];
                    // ENABLED is set to true for every row.
                    destRow["ENABLED"] = true;
                    destRow["FK_TABLE_SCHEMA"] = sourceRow["FK_TABLE_OWNER"];
                    destRow["FK_TABLE_NAME"] = sourceRow["FK_TABLE_NAME"];
                    destRow["FK_COLUMN_NAME"] = sourceRow["FK_COLUMN_NAME"];
                    destTable.Rows.Add(destRow);
                }
            }
        }

        /// <summary>
        /// It validates row.
        /// </summary>
        /// <param name="sourceRow">Source row.</param>
        /// <returns>True if it validate.</returns>
        private bool ValidateSR(DataRow sourceRow)
        {
            // A row passes only when all seven columns hold a value.
            return sourceRow != null
                && !(DBNull.Value.Equals(sourceRow["PK_TABLE_OWNER"])
                || DBNull.Value.Equals(sourceRow["PK_TABLE_NAME"])
                || DBNull.Value.Equals(sourceRow["PK_COLUMN_NAME"])
                || DBNull.Value.Equals(sourceRow["KEY_NAME"])
                || DBNull.Value.Equals(sourceRow["FK_TABLE_OWNER"])
                || DBNull.Value.Equals(sourceRow["FK_TABLE_NAME"])
                || DBNull.Value.Equals(sourceRow["FK_COLUMN_NAME"]));
        }

        /// <summary>
        /// It validates table.
        /// </summary>        
        /// <param name="sourceTable">Source table.</param>
        /// <returns>True if it validate.</returns>
        private bool ValidateST(DataTable sourceTable)
        {
            // Each column must exist and have type string. A column loaded as any other type
            // rejects the whole table, not just one row.
            return sourceTable != null
                && sourceTable.Columns.Contains("PK_TABLE_OWNER")
                && sourceTable.Columns.Contains("PK_TABLE_NAME")
                && sourceTable.Columns.Contains("PK_COLUMN_NAME")
                && sourceTable.Columns.Contains("KEY_NAME")
                && sourceTable.Columns.Contains("FK_TABLE_OWNER")
                && sourceTable.Columns.Contains("FK_TABLE_NAME")
                && sourceTable.Columns.Contains("FK_COLUMN_NAME")
                && sourceTable.Columns["PK_TABLE_OWNER"].DataType.Equals(typeof(string))
                && sourceTable.Columns["PK_TABLE_NAME"].DataType.Equals(typeof(string))
                && sourceTable.Columns["PK_COLUMN_NAME"].DataType.Equals(typeof(string))
                && sourceTable.Columns["KEY_NAME"].DataType.Equals(typeof(string))
                && sourceTable.Columns["FK_TABLE_OWNER"].DataType.Equals(typeof(string))
                && sourceTable.Columns["FK_TABLE_NAME"].DataType.Equals(typeof(string))
                && sourceTable.Columns["FK_COLUMN_NAME"].DataType.Equals(typeof(string));
        }
    }
}
