using System;
using System.Collections.Generic;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Container class for Schemes strategy for the specific PostgreSQL queries
    /// </summary>
    class OdbcPostgresSchemasStrategy : OdbcSchemaStrategy
    {
        /// <summary>
        /// Constructor for SchemeStrategy implementation for PostgreSQL queries.
        /// This implementation uses OdbcElrinexProvider as a running API entry point and OdbcConnection as a source connection
        /// </summary>
        /// <param name="provider">OdbcElrinexProvider</param>
        /// <param name="connection">OdbcConnection</param>
        public OdbcPostgresSchemasStrategy(OdbcElrinexProvider provider, System.Data.Odbc.OdbcConnection connection):base(provider, connection)
        {
        }

        /// <summary>
        /// Gets schemes which are available for the specific PostgreSQL query which is running thru OdbcElrinexProvider and OdbcConnection
        /// </summary>
        /// <returns>List of available schemes as DataTableEx</returns>
        public override DataTableEx GetSchemes()
        {
            // Unlike the MySQL strategy, an unusable provider throws instead of returning null.
            if (Provider == null || Provider.State != ConnectionState.Open)
                throw new InvalidOperationException();

            ElrinexCommand command = Provider.CreateCommand();
            command.CommandText = OdbcColumnsNames.PG_GET_SCHEMATA_QUERY;
            command.CommandType = CommandType.Text;

            IElrinexDataReader dataReader = null;
            // Raw query results are buffered first and mapped afterwards, so the reader is closed
            // before mapping begins.
            DataTableEx schemata = new DataTableEx();
            try
            {
                dataReader = command.ExecuteReader();
                dataReader.FillTableData(schemata);
            }
            catch (Exception)
            {
                // A query failure yields an empty schemes table rather than partial data.
                return DataTablesTemplates.CreateSchemes();
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            DataTableEx destTable = DataTablesTemplates.CreateSchemes();
            // Every buffered row is mapped with no null filtering; DBNull values are copied as
            // they are.
            foreach (DataRowEx row in schemata.Rows)
            {
                DataRowEx newRow = destTable.NewRow();
                newRow["CATALOG_NAME"] = row[OdbcColumnsNames.PG_SCHEMA_CATALOG_NAME];
                newRow["SCHEMA_NAME"] = row[OdbcColumnsNames.PG_SCHEMA_SCHEMA_NAME];
                newRow["SCHEMA_OWNER"] = row[OdbcColumnsNames.PG_SCHEMA_OWNER_USER];
                destTable.Rows.Add(newRow);
            }
            return destTable;
        }
    }
}
