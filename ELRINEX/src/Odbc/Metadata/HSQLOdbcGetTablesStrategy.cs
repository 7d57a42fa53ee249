/*
 * Builds the table list for an HSQLDB source reached through ODBC by running up to three SQL
 * queries (tables, views and system tables) and copying their rows into one result table created
 * by DataTablesTemplates.CreateTables. GetTables drives the flow. It loads each query into a fresh
 * DataTable while holding a lock on Connection, then hands that table to a fill method. The fill
 * method checks the source columns, then each row, and maps the values onto CATALOG_NAME,
 * SCHEMA_NAME, TABLE_NAME, TABLE_TYPE and DESCRIPTION. Connection and Context are set from outside
 * and shared by all three queries, and Context must be open before the call. Each query can fail
 * on its own: its error is logged, and the rows gathered so far are still returned.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Strategy with the aim to get table set from 
    /// HSQLDB ODBC Provider
    /// </summary>
    internal class HSQLOdbcGetTablesStrategy : IOdbcGetTablesStrategy
    {
        /// <summary>
        /// Sql connectivity object
        /// </summary>
        private OdbcConnection connection;
        /// <summary>
        /// Isolated metadata core
        /// </summary>
        private OdbcElrinexProvider context;

        /// <summary>
        /// Sql connectivity object
        /// </summary>
        public OdbcConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }
        /// <summary>
        /// Isolated metadata core
        /// </summary>
        public OdbcElrinexProvider Context
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        /// Defaults to true, so the views query runs unless a caller turns this off.
        /// </summary>
        private bool showViews = true;
        /// <summary>
        /// Show database entery points like views in methods who can handle
        /// this flag.
        /// </summary>
        public bool ShowViews
        {
            get { return showViews; }
            set { showViews = value; }
        }

        private bool showSystemViews = true;
        /// <summary>
        /// Show database entery points like system views in methods who can handle
        /// this flag.
        /// </summary>
        public bool ShowSystemViews
        {
            get { return showSystemViews; }
            set { showSystemViews = value; }
        }

        /// <summary>
        /// Get tables signatures for provided database entity
        /// </summary>
        /// <param name="catalog">Upper level database entity identifier</param>
        /// <param name="schema">Data source scheme name</param>
        /// <returns>Data table with records of type
        /// <see cref="ELRINEX.OleDb.Metadata.DataTablesTemplates.CreateTables()"/>
        /// </returns>
        public DataTableEx GetTables(string catalog, string schema)
        {
            // HSQLDB requires the OpenChannel to be before for this command
            if (context.State != ConnectionState.Open)
            {
                // This is thrown before any try block, so it reaches the caller; every later
                // failure in this method is only logged.
                throw new InvalidOperationException();
            }

            // Created before the queries, so every path past the state check returns this table,
            // whether empty, partly filled or full.
            DataTableEx data = DataTablesTemplates.CreateTables();
            try
            {
                DataTable table;
                OdbcCommand command;
                OdbcDataReader reader;

                #region Process tables requests

                try
                {
                    // A new DataTable for each query keeps one query's rows out of the next fill
                    // step, since the same variable is reused by all three blocks.
                    table = new DataTable();
                    // Callers that lock the same Connection object run their commands one at a
                    // time. If Connection is null, the lock throws, the catch below logs it, and
                    // this step adds no rows.
                    lock (Connection)
                    {
                        using (command = Connection.CreateCommand())
                        {
                            command.CommandText =
                                HyperSQLQueries.GetTablesQueryR(
                                catalog, schema);
                            command.CommandType =
                                CommandType.Text;
                            // Load reads the whole result set, then the reader and the command are
                            // disposed in that order.
                            using (reader = command.ExecuteReader())
                            {
                                table.Load(reader);
                            }
                        }
                    }
                    // The fill runs after the lock is released, because it touches only local
                    // tables.
                    FillTables(table, data);
                }
                catch (Exception ex)
                {
                    // Logging here instead of rethrowing lets the views and system tables queries
                    // still run.
                    Logger.WriteError(EventSourceCodes.Cls03Err02, ex);
                }
                #endregion

                #region Process views requests
                // The if covers the whole try/catch statement, so when ShowViews is false the
                // views query is neither sent nor logged.
                if (ShowViews)
                try
                {
                    table = new DataTable();
                    lock (Connection)
                    {
                        using (command = Connection.CreateCommand())
                        {
                            command.CommandText =
                                HyperSQLQueries.GetViewsQueryR(
                                catalog, schema);
                            command.CommandType =
                                CommandType.Text;
                            using (reader = command.ExecuteReader())
                            {
                                table.Load(reader);
                            }
                        }
                    }
                    // View rows are appended after the table rows already in data.
                    FillViews(table, data);
                }
                catch (Exception ex)
                {
                    Logger.WriteError(EventSourceCodes.Cls03Err03, ex);
                }
                #endregion

                #region Process system tables requests

                // The system tables query runs whatever ShowSystemViews holds: its rows are
                // tables, which ShowSystemTables governs, not views.
                try
                {
                    table = new DataTable();
                    lock (Connection)
                    {
                        using (command = Connection.CreateCommand())
                        {
                            command.CommandText =
                                HyperSQLQueries.GetSystemTablesQueryR(
                                catalog, schema);
                            command.CommandType =
                                CommandType.Text;
                            using (reader = command.ExecuteReader())
                            {
                                table.Load(reader);
                            }
                        }
                    }
                    // These rows go through the same mapping as ordinary tables, so their
                    // TABLE_TYPE comes from each row's own value, not from which query produced
                    // it.
                    FillSystemTables(table, data);
                }
                catch (Exception ex)
                {
                    Logger.WriteError(EventSourceCodes.Cls03Err04, ex);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the three inner try blocks, since each inner
                // block catches its own.
                Logger.WriteError(EventSourceCodes.Cls03Err01, ex);
            }
            // Rows appear in query order (tables, views, then system tables) with no duplicate
            // check, so a table returned by two queries is listed twice.
            return data;
        }

        private void FillSystemTables(DataTable sourceTable, DataTableEx destTable)
        {
            if (destTable == null)
            {
                return;
            }
            // If the source lacks any of the five columns, or any of them is not string typed, no
            // rows are added.
            if (!ValidateST(sourceTable))
            {
                return;
            }

            DataRowEx newRow;
            foreach (DataRow row in sourceTable.Rows)
            {
                // Rows with a null catalog, schema, name or type are skipped; a null REMARKS is
                // allowed and copied as it is.
                if (ValidateSTR(row))
                {
                    newRow = destTable.NewRow();
                    // The row joins destTable before its fields are set, so it is already counted
                    // in Rows while they are filled.
                    destTable.Rows.Add(newRow);
                    newRow["CATALOG_NAME"] = row["TABLE_CAT"];
                    newRow["SCHEMA_NAME"] = row["TABLE_SCHEM"];
                    newRow["TABLE_NAME"] = row["TABLE_NAME"];
                    newRow["TABLE_TYPE"] = GetTableType(row);
                    newRow["DESCRIPTION"] = row["REMARKS"];
                }
            }
        }
        private bool ValidateSTR(DataRow sourceRow)
        {
            return
                sourceRow != null &&
                !DBNull.Value.Equals(sourceRow["TABLE_CAT"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_SCHEM"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_NAME"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_TYPE"]);
        }
        private bool ValidateST(DataTable sourceTable)
        {
            return sourceTable != null &&
                    sourceTable.Columns.Contains("TABLE_CAT") &&
                    sourceTable.Columns["TABLE_CAT"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("REMARKS") &&
                    sourceTable.Columns["REMARKS"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_NAME") &&
                    sourceTable.Columns["TABLE_NAME"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_SCHEM") &&
                    sourceTable.Columns["TABLE_SCHEM"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_TYPE") &&
                    sourceTable.Columns["TABLE_TYPE"].DataType.Equals(typeof(string));
        }

        /// <summary>
        /// The views result uses TABLE_CATALOG and TABLE_SCHEMA instead of TABLE_CAT and
        /// TABLE_SCHEM; no type column is read and no DESCRIPTION is copied.
        /// </summary>
        private void FillViews(DataTable sourceTable, DataTableEx destTable)
        {
            if (destTable == null)
            {
                return;
            }
            if (!ValidateSV(sourceTable))
            {
                return;
            }

            DataRowEx newRow;
            foreach (DataRow row in sourceTable.Rows)
            {
                if (ValidateSVR(row))
                {
                    newRow = destTable.NewRow();
                    destTable.Rows.Add(newRow);
                    newRow["CATALOG_NAME"] = row["TABLE_CATALOG"];
                    newRow["SCHEMA_NAME"] = row["TABLE_SCHEMA"];
                    newRow["TABLE_NAME"] = row["TABLE_NAME"];
                    // Every accepted row from the views query is marked View, whatever the source
                    // holds.
                    newRow["TABLE_TYPE"] = ElrinexTableTypes.View;
                }
            }
        }
        private bool ValidateSVR(DataRow sourceRow)
        {
            return
                sourceRow != null &&
                !DBNull.Value.Equals(sourceRow["TABLE_CATALOG"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_SCHEMA"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_NAME"]);
        }
        /// <summary>
        /// Only the three name columns are required here, each string typed; a missing one means
        /// nothing is added.
        /// </summary>
        private bool ValidateSV(DataTable sourceTable)
        {
            return sourceTable != null &&
                    sourceTable.Columns.Contains("TABLE_CATALOG") &&
                    sourceTable.Columns["TABLE_CATALOG"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_NAME") &&
                    sourceTable.Columns["TABLE_NAME"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_SCHEMA") &&
                    sourceTable.Columns["TABLE_SCHEMA"].DataType.Equals(typeof(string));
        }

        private void FillTables(DataTable sourceTable, DataTableEx destTable)
        {
            if (destTable == null)
            {
                return;
            }
            // Requires the same five string columns as ValidateST, so a source shaped for
            // FillSystemTables also passes here.
            if (!ValidateT(sourceTable))
            {
                return;
            }

            DataRowEx newRow;
            foreach (DataRow row in sourceTable.Rows)
            {
                if (ValidateTR(row))
                {
                    newRow = destTable.NewRow();
                    destTable.Rows.Add(newRow);
                    newRow["CATALOG_NAME"] = row["TABLE_CAT"];
                    newRow["SCHEMA_NAME"] = row["TABLE_SCHEM"];
                    newRow["TABLE_NAME"] = row["TABLE_NAME"];
                    newRow["TABLE_TYPE"] = GetTableType(row);
                    newRow["DESCRIPTION"] = row["REMARKS"];
                }
            }
        }
        /// <summary>
        /// A row with a null TABLE_TYPE is dropped rather than sent to GetTableType's fallback.
        /// </summary>
        private bool ValidateTR(DataRow sourceRow)
        {
            return
                sourceRow != null &&
                !DBNull.Value.Equals(sourceRow["TABLE_CAT"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_SCHEM"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_NAME"]) &&
                !DBNull.Value.Equals(sourceRow["TABLE_TYPE"]);
        }
        private bool ValidateT(DataTable sourceTable)
        {
            return sourceTable != null &&
                    sourceTable.Columns.Contains("TABLE_CAT") &&
                    sourceTable.Columns["TABLE_CAT"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("REMARKS") &&
                    sourceTable.Columns["REMARKS"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_NAME") &&
                    sourceTable.Columns["TABLE_NAME"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_SCHEM") &&
                    sourceTable.Columns["TABLE_SCHEM"].DataType.Equals(typeof(string)) &&
                    sourceTable.Columns.Contains("TABLE_TYPE") &&
                    sourceTable.Columns["TABLE_TYPE"].DataType.Equals(typeof(string));
        }

        /// <summary>
        /// Uses exact, case-sensitive string equality. For example, "BASE TABLE" gives Table and
        /// "VIEW" gives View, while "view" matches no branch.
        /// </summary>
        private object GetTableType(DataRow sourceRow)
        {
            if (Object.Equals(sourceRow["TABLE_TYPE"], "SYSTEM TABLE"))
            {
                return ElrinexTableTypes.SystemTable;
            }
            if (Object.Equals(sourceRow["TABLE_TYPE"], "TABLE"))
            {
                return ElrinexTableTypes.Table;
            }
            if (Object.Equals(sourceRow["TABLE_TYPE"], "BASE TABLE"))
            {
                return ElrinexTableTypes.Table;
            }
            if (Object.Equals(sourceRow["TABLE_TYPE"], "VIEW"))
            {
                return ElrinexTableTypes.View;
            }
            // Any text not matched above, including a differently cased one, maps to Table.
            return ElrinexTableTypes.Table;
        }
    }
}
