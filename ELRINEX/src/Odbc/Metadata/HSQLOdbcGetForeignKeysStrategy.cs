using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Reads HyperSQL foreign keys with a text query and copies them into the shared foreign key
    /// table.
    /// </summary>
    class HSQLOdbcGetForeignKeysStrategy : IOdbcGetForeignKeysStrategy
    {
        private OdbcConnection connection;
        private OdbcElrinexProvider context;

        /// <summary>
        /// Gets or sets the Connection that owns this object.
        /// </summary>
        public OdbcConnection Connection
        {
            get
            {
                return connection;
            }
            set
            {
                connection = value;
            }
        }

        /// <summary>
        /// Gets or sets the context of this object.
        /// </summary>
        public OdbcElrinexProvider Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }

        /// <summary>
        /// Retrieves informations about Foreign Keys.
        /// </summary>
        /// <param name="catalog">The name of a catalog that contains the foreign key table. 
        /// This must be an ordinary argument or a data value (as described in "Data Values"), 
        /// not a null-termnated character string address. (See "NameLength1" argument of SQLForeignKeys.) 
        /// If the driver supports catalogs for some tables but not for others, such as when 
        /// the driver retrieves data from different DBMSs, an empty string ("") denotes 
        /// those tables for which catalogs are not supported.</param>
        /// <param name="schema">The name of a schema that contains the foreign key table. 
        /// This must be an ordinary argument or a data value (as described in "Data Values"), 
        /// not a null-termnated character string address. (See "NameLength2" argument of SQLForeignKeys.) 
        /// If the driver supports schemas for some tables but not for others, such as when 
        /// the driver retrieves data from different DBMSs, an empty string ("") denotes 
        /// those tables for which schemas are not supported.</param>
        /// <param name="table">The name of the foreign key table. This must be an 
        /// ordinary argument or a data value (as described in "Data Values"), 
        /// not a null-termnated character string address. (See "NameLength3" 
        /// argument of SQLForeignKeys.)</param>
        /// <returns></returns>
        public DataTableEx GetForeignKeys(string catalog, string schema, string table)
        {
            // Checks the provider's state, not Connection's, so both must refer to the same open
            // connection.
            if (context.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection closed.");
            }

            // The empty template is created before the try, so callers get an empty table, never
            // null, when the query fails.
            DataTableEx foreignKeysSchema = DataTablesTemplates.CreateForeignKeys();

            try
            {
                DataTable foreignKeysTable = new DataTable();
                // Locks on the connection object so other code locking on it cannot run a command
                // alongside this one.
                lock (Connection)
                {
                    using (OdbcCommand cOdbcCommand = Connection.CreateCommand())
                    {
                        cOdbcCommand.CommandType = CommandType.Text;
                        // Catalog, schema and table are handed straight to the query builder;
                        // their treatment when null or empty depends on that builder.
                        cOdbcCommand.CommandText = HyperSQLQueries.GetForeignKeysQueryP(catalog, schema, table);

                        using (OdbcDataReader cOdbcDataReader = cOdbcCommand.ExecuteReader())
                        {
                            foreignKeysTable.Load(cOdbcDataReader);
                        }
                    }
                }

                FillForeinKeys(foreignKeysTable, foreignKeysSchema);

                return foreignKeysSchema;
            }
            catch (Exception ex)
            {
                Logger.WriteError(0, ex);

                return foreignKeysSchema;
            }
        }

        /// <summary>
        /// Fills the destination table with informations obtained from source table.
        /// </summary>
        /// <param name="sourceTable">Table with original informations.</param>
        /// <param name="destTable">Destination table where informations must be filled.</param>
        private void FillForeinKeys(DataTable sourceTable, DataTableEx destTable)
        {
            if (destTable == null)
            {
                return;
            }

            if (!ValidateST(sourceTable))
            {
                return;
            }

            foreach (DataRow row in sourceTable.Rows)
            {
                if (ValidateSR(row))
                {
                    DataRowEx newRow = destTable.NewRow();

                    newRow["FK_TABLE_CATALOG"] = row["FK_TABLE_CATALOG"];
                    newRow["FK_TABLE_SCHEMA"] = row["FK_TABLE_SCHEMA"];
                    newRow["FK_TABLE_NAME"] = row["FK_TABLE_NAME"];
                    newRow["FK_COLUMN_NAME"] = row["FK_COLUMN_NAME"];
                    newRow["PK_TABLE_CATALOG"] = row["PK_TABLE_CATALOG"];
                    newRow["PK_TABLE_SCHEMA"] = row["PK_TABLE_SCHEMA"];
                    newRow["PK_TABLE_NAME"] = row["PK_TABLE_NAME"];
                    newRow["PK_COLUMN_NAME"] = row["PK_COLUMN_NAME"];
                    // KEY_NAME takes the foreign key column name, so a key spanning two columns
                    // produces two rows with different key names.
                    newRow["KEY_NAME"] = row["FK_COLUMN_NAME"];
                    // Every copied key is reported as enabled, since the source offers no such
                    // flag.
                    newRow["ENABLED"] = true;

                    destTable.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Validates source row.
        /// </summary>
        /// <param name="sourceRow">Row with informations.</param>
        /// <returns>True if are valid; otherwise false.</returns>
        private bool ValidateSR(DataRow sourceRow)
        {
            return (sourceRow != null && !DBNull.Value.Equals(sourceRow["FK_TABLE_CATALOG"]) &&
                            !DBNull.Value.Equals(sourceRow["FK_TABLE_SCHEMA"]) &&
                            !DBNull.Value.Equals(sourceRow["FK_TABLE_NAME"]) &&
                            !DBNull.Value.Equals(sourceRow["FK_COLUMN_NAME"]) &&
                            !DBNull.Value.Equals(sourceRow["PK_TABLE_CATALOG"]) &&
                            !DBNull.Value.Equals(sourceRow["PK_TABLE_SCHEMA"]) &&
                            !DBNull.Value.Equals(sourceRow["PK_TABLE_NAME"]) &&
                            !DBNull.Value.Equals(sourceRow["PK_COLUMN_NAME"]));
        }

        /// <summary>
        /// Validates source table.
        /// </summary>
        /// <param name="sourceTable">Tablew with informations.</param>
        /// <returns>True if are valid; otherwise false.</returns>
        private bool ValidateST(DataTable sourceTable)
        {
            return (sourceTable != null && sourceTable.Columns.Contains("FK_TABLE_CATALOG") &&
                            sourceTable.Columns.Contains("FK_TABLE_SCHEMA") &&
                            sourceTable.Columns.Contains("FK_TABLE_NAME") &&
                            sourceTable.Columns.Contains("FK_COLUMN_NAME") &&
                            sourceTable.Columns.Contains("PK_TABLE_CATALOG") &&
                            sourceTable.Columns.Contains("PK_TABLE_SCHEMA") &&
                            sourceTable.Columns.Contains("PK_TABLE_NAME") &&
                            sourceTable.Columns.Contains("PK_COLUMN_NAME") &&
                            sourceTable.Columns["FK_TABLE_CATALOG"].DataType.Equals(typeof(string)) &&
                            sourceTable.Columns["FK_TABLE_SCHEMA"].DataType.Equals(typeof(string)) &&
                            sourceTable.Columns["FK_TABLE_NAME"].DataType.Equals(typeof(string)) &&
                            sourceTable.Columns["FK_COLUMN_NAME"].DataType.Equals(typeof(string)) &&
                            sourceTable.Columns["PK_TABLE_CATALOG"].DataType.Equals(typeof(string)) &&
                            sourceTable.Columns["PK_TABLE_SCHEMA"].DataType.Equals(typeof(string)) &&
                            sourceTable.Columns["PK_TABLE_NAME"].DataType.Equals(typeof(string)) &&
                            sourceTable.Columns["PK_COLUMN_NAME"].DataType.Equals(typeof(string)));
        }
    }
}
