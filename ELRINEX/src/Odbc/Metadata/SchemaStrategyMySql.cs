using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Lists MySQL schemas by querying information_schema directly instead of calling GetSchema.
    /// </summary>
    class SchemaStrategyMySql : OdbcSchemaStrategy
    {
        #region Constants

        //MySQL
        private const string SchemaInformationQuery = "select * from information_schema.schemata";
        private const string SchemaNameColumn = "SCHEMA_NAME";

        #endregion
        
        #region Constructors 

        /// <summary>
        /// Construct the object for the given connection and OdbcElrinexProvider API entry point.
        /// OdbcElrinexProvider is required for obtaining connection state and parameters (database, server etc) and API entry 
        /// points (GetSchema),
        /// Data will be fetched using OdbcConnection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        public SchemaStrategyMySql(OdbcElrinexProvider provider, OdbcConnection connection)
            : base(provider,connection)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets list of schemes. Runs SchemaInformationQuery for the specific provider
        /// </summary>
        /// <returns>DataTable with the list of schemes</returns>
        public override DataTableEx GetSchemes()
        {
            // A closed or missing connection returns null, whereas a query failure returns an
            // empty table.
            if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
                return null;
            using (OdbcCommand command = Connection.CreateCommand())
            {
                command.CommandText = SchemaInformationQuery;
                command.CommandType = CommandType.Text;
                DataTableEx dataTable = DataTablesTemplates.CreateSchemes();
                // Reader errors are swallowed; rows read before the failure are kept.
                try
                {
                    using (OdbcDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Rows with a null schema name are skipped.
                            if (!DBNull.Value.Equals(dataReader[SchemaNameColumn]))
                            {
                                DataRowEx newRow = dataTable.NewRow();
                                newRow[SchemaNameColumn] = dataReader[SchemaNameColumn];
                                dataTable.Rows.Add(newRow);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                return dataTable;
            }

        }
        #endregion
    }
}
