using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Fix down the room for GetTables command accept tables and views
    /// </summary>
    internal class MysqlOdbcGetTablesStrategy : IOdbcGetTablesStrategy
    {
        private bool allowReqViewCollection = true;
        /// <summary>
        /// Allow Views table request
        /// </summary>
        public bool AllowReqViewCollection
        {
            get { return allowReqViewCollection; }
            set { allowReqViewCollection = value; }
        }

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
            // Only the context's own state is checked, and GetSchema is also called on the
            // context; Connection is not used in this method.
            if (context.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            DataTableEx data = DataTablesTemplates.CreateTables();
            try
            {
                // The database is the driver's catalog, stored below as the schema name, so the
                // schema argument (or else the catalog) restricts it; when both are null, nothing
                // is restricted.
                DataTable sourceTable = context.GetSchema(
                    OdbcMetaDataCollectionNames.Tables, new string[] { schema ?? catalog });
                ParseTables(sourceTable, data);
                // When AllowReqViewCollection is false, or neither ShowViews nor ShowSystemViews is
                // set, only the Tables collection is read.
                if (allowReqViewCollection && (showViews || showSystemViews))
                {
                    sourceTable = context.GetSchema(
                        OdbcMetaDataCollectionNames.Views, new string[] { schema ?? catalog });
                    ParseTables(sourceTable, data);
                }
                return data;
            }
            catch (Exception ex)
            {
                // If the Tables call succeeds and the Views call fails, the rows already parsed
                // from Tables are still returned.
                Logger.WriteError(EventSourceCodes.Cls05Err01, ex);
                return data;
            }
        }

        private void ParseTables(DataTable sourceTable, DataTableEx destTable)
        {
            if (sourceTable == null || destTable == null)
            {
                return;
            }

            bool b1;
            DataRowEx newRow;
            foreach (DataRow row in sourceTable.Rows)
            {
                // A row without a name is skipped. Every other field is optional and is left unset
                // when its column is missing or null.
                b1 = sourceTable.Columns.Contains(OdbcColumnsNames.MYSQL_TABLE_NAME) &&
                    !DBNull.Value.Equals(row[OdbcColumnsNames.MYSQL_TABLE_NAME]);
                if(b1)
                {
                    newRow = destTable.NewRow();
                    newRow["TABLE_NAME"] =
                        row[OdbcColumnsNames.MYSQL_TABLE_NAME];

                    if (sourceTable.Columns.Contains(
                        OdbcColumnsNames.MYSQL_TABLE_CATALOG) &&
                        !DBNull.Value.Equals(
                        row[OdbcColumnsNames.MYSQL_TABLE_CATALOG]))
                    {
                        // The MySQL catalog value is stored as the schema name; CATALOG_NAME is
                        // never set by this parser.
                        newRow["SCHEMA_NAME"] =
                            row[OdbcColumnsNames.MYSQL_TABLE_CATALOG];
                    }

                    if (sourceTable.Columns.Contains(
                        OdbcColumnsNames.MYSQL_TABLE_TYPE) &&
                        !DBNull.Value.Equals(
                        row[OdbcColumnsNames.MYSQL_TABLE_TYPE]))
                    {
                        // The type is compared as exact text against the known constants, and
                        // anything else becomes Table. When the type column is missing or null,
                        // TABLE_TYPE stays unset.
                        if (OdbcColumnsNames.MYSQL_TABLE_TYPE_SYSTEM_TABLE.Equals(
                            row[OdbcColumnsNames.MYSQL_TABLE_TYPE]))
                        {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.SystemTable;
                        }
                        else if (OdbcColumnsNames.MYSQL_TABLE_TYPE_SYSTEM_VIEW.Equals(
                            row[OdbcColumnsNames.MYSQL_TABLE_TYPE]))
                        {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.SystemView;
                        }
                        else if (OdbcColumnsNames.MYSQL_TABLE_TYPE_VIEW.Equals(
                            row[OdbcColumnsNames.MYSQL_TABLE_TYPE]))
                        {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.View;
                        }
                        else
                        {
                            newRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
                        }
                    }

                    if (sourceTable.Columns.Contains(
                        OdbcColumnsNames.MYSQL_TABLE_REMARKS) &&
                        !DBNull.Value.Equals(
                        row[OdbcColumnsNames.MYSQL_TABLE_REMARKS]))
                    {
                        newRow["DESCRIPTION"] =
                            row[OdbcColumnsNames.MYSQL_TABLE_REMARKS];
                    }
                    // Here the row is added only after all its fields are set, unlike the HSQLDB
                    // strategy.
                    destTable.Rows.Add(newRow);
                }
            }
        }
    }
}
