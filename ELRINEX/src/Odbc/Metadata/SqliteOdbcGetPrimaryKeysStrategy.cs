using System;
using System.Data;
using System.Data.Odbc;

using ELRINEX.DBMS;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	/// Gets primary keys for SQLite via special driver queries.
	/// </summary>
	internal class SqliteOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy
	{
		#region Public Properties

        /// <summary>
        /// The commands run on this connection, while the open-state check and table listing go
        /// through Context. Both must refer to a usable open connection.
        /// </summary>
        private OdbcConnection connection;
        /// <summary>
        /// ADO.NET connection object.
        /// </summary>
        /// <infrastructure>
        /// Though connection property guarantees 
        /// that connection will not be disposed of before moment when
        /// it is needed (&quot;locked&quot; object)
        /// it is very important that connection is closed and disposed
        /// after use. The strategy object does not
        /// close connection object in any case.
        /// </infrastructure>
        public OdbcConnection Connection
{
    get { return connection; }
    set { connection = value; }
}

        private OdbcElrinexProvider context;
        /// <summary>
        /// Provider for gathering metadata info.
        /// </summary>
        /// <infrastructure>
        /// Context object is not disposed of in any moment. User
        /// must check if context must be disposed of.
        /// </infrastructure>
        public OdbcElrinexProvider Context
{
    get { return context; }
    set { context = value; }
}
		#endregion

		#region IOdbcGetPrimaryKeysStrategy Members

        /// <summary>
        /// Retrieves primary key columns metadata and fills them into data table.
        /// </summary>
        public DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
{
    // test connection
    if (context.State != ConnectionState.Open)
        throw new InvalidOperationException("Connection is not opened.");

    // prepare result table
    DataTableEx pkTable = DataTablesTemplates.CreatePrimaryKeys();

    // get list of all tables
    try
    {
        // Every table is listed and then filtered by name. A null table name means all tables. The
        // catalog and schema arguments are not used.
        DataTableEx allTables = context.GetTables();
        foreach (DataRowEx tableRow in allTables.Rows)
        {
            if (table == null || table.Equals(tableRow["TABLE_NAME"]))
            {
                // get primary keys for current table
                using (DataTable tableDataTable = new DataTable())
                {
                    // The lock serializes command execution on the shared connection and covers
                    // only the query and load, not the parsing.
                    lock (Connection)
                    {
                        using (OdbcCommand cmd = Connection.CreateCommand())
                        {
                            cmd.CommandText = SQLiteQueries.GetPrimaryKeyQueryP((string)tableRow["TABLE_NAME"]);
                            cmd.CommandType = CommandType.Text;

                            using (OdbcDataReader reader = cmd.ExecuteReader())
                                tableDataTable.Load(reader);
                        }
                    }

                    // parse data
                    FillPrimaryKeys(tableRow, tableDataTable, pkTable);
                }
            }
        }

        return pkTable;
    }
    catch(Exception ex)
    {
        // Failures are logged and the rows gathered so far are returned, so a partial result gives
        // no indication of an error.
        Logger.WriteError(0, ex);
        return pkTable;
    }
}

        /// <summary>
        /// Parses PRAGMA result to fill primary keys.
        /// </summary>
        /// <param name="tableRow">Data row from GetTables call.</param>
        /// <param name="sourceTable">PRAGMA response.</param>
        /// <param name="destTable">Primary keys table.</param>
        private void FillPrimaryKeys(
            DataRowEx tableRow, DataTable sourceTable, DataTableEx destTable)
        {
            // validate columns
            if (!this.ValidateST(sourceTable))
                return;

            // process data
            foreach(DataRow row in sourceTable.Rows)
            {
                // The pk value is nonzero for key columns. Equals(0) compares against a boxed
                // Int32, which ValidateST guarantees. Each key column is added as its own row, and
                // KEY_NAME reuses the column name.
                if (ValidateSR(row) && !row["pk"].Equals(0))
                {
                    DataRowEx newRow = destTable.NewRow();

                    newRow["PK_TABLE_NAME"] = tableRow["TABLE_NAME"];
                    newRow["PK_COLUMN_NAME"] = row["name"];
                    newRow["KEY_NAME"] = row["name"];
                    newRow["ENABLED"] = true;

                    destTable.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Validates source row.
        /// </summary>
        /// <param name="sourceRow">Source row for processing.</param>
        /// <returns>True if source row is valid.</returns>
        private bool ValidateSR(DataRow sourceRow)
        {
            return sourceRow != null &&
                !DBNull.Value.Equals(sourceRow["name"]) &&
                !DBNull.Value.Equals(sourceRow["pk"]);
        }
    
        /// <summary>
        /// Validates source table.
        /// </summary>
        /// <param name="sourceTable">Source table for processing.</param>
        /// <returns>True if source table is valid.</returns>
        private bool ValidateST(DataTable sourceTable)
        {
            // The pk column is required to be typed Int32 so that the comparison against 0 in
            // FillPrimaryKeys is meaningful. A table in any other shape is skipped silently.
            return sourceTable != null &&
                sourceTable.Columns.Contains("name") &&
                sourceTable.Columns.Contains("pk") &&
                sourceTable.Columns["name"].DataType.Equals(typeof(string)) && 
                sourceTable.Columns["pk"].DataType.Equals(typeof(int));
        }
		#endregion
}
}
