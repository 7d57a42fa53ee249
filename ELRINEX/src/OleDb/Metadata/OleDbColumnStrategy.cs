/*
 * Abstract base for OLE DB column readers. Subclasses implement GetColumns, while the base holds
 * the provider and connection, fixed at construction, plus an optional data type strategy. Both
 * constructors throw ArgumentNullException for a null provider or connection.
 */
using System;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    internal abstract class OleDbColumnStrategy
    {
        private OleDbDataTypeStrategy dataTypeStrategy;
        private CommonOleDbElrinexProvider provider;
        private OleDbConnection connection;

        public abstract DataTableEx GetColumns(string catalog, string schema, string table);

        public OleDbDataTypeStrategy DataTypeStrategy
        {
            get { return dataTypeStrategy; }
            set { dataTypeStrategy = value; }
        }

        public CommonOleDbElrinexProvider Provider
        {
            get { return provider; }
        }

        public OleDbConnection Connection
        {
            get { return connection; }
        }

        public OleDbColumnStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            if (connection == null)
                throw new ArgumentNullException("connection");

            this.provider = provider;
            this.connection = connection;
        }

        /// <summary>
        /// Same checks as the two-argument form; dataTypeStrategy may be null and can be replaced
        /// later through DataTypeStrategy.
        /// </summary>
        public OleDbColumnStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection, OleDbDataTypeStrategy dataTypeStrategy)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            if (connection == null)
                throw new ArgumentNullException("connection");

            this.provider = provider;
            this.connection = connection;
            this.DataTypeStrategy = dataTypeStrategy;
        }

    }
}
