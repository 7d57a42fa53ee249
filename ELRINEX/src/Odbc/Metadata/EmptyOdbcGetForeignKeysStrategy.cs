/*
 * Foreign-key strategy that never queries the database: GetForeignKeys ignores its catalog, schema
 * and table arguments and the Connection and Context properties.
 */
namespace ELRINEX.Odbc.Metadata
{
    using System;
    using System.Data.Odbc;

    internal class EmptyOdbcGetForeignKeysStrategy : IOdbcGetForeignKeysStrategy
    {
        private OdbcConnection connection;
        private OdbcElrinexProvider context;

        public OdbcConnection Connection
        {
            get { return this.connection; }
            set { connection = value; }
        }

        /// <summary>
        /// Getter and setter for the property context
        /// </summary>
        public OdbcElrinexProvider Context
        {
            get { return this.context; }
            set { this.context = value; }
        }

        public DataTableEx GetForeignKeys(String catalog, String schema, String table)
        {
            // Returns whatever the foreign-keys template factory builds, adding no rows, so
            // callers get the expected table shape without any keys.
            return DataTablesTemplates.CreateForeignKeys();
        }

    }
}
