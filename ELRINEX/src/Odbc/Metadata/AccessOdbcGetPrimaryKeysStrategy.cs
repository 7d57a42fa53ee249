/*
 * Reads primary key columns for a table over ODBC by scanning the driver's Indexes schema
 * collection. GetPrimaryKeys needs an open Connection and fetches index rows restricted only by
 * table name. It hands them to PreparePrimaryKeys, which keeps rows whose index name contains
 * PrimaryKey and copies them into a table built by DataTablesTemplates.CreatePrimaryKeys. Any
 * failure while fetching yields that empty table rather than an exception.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    internal class AccessOdbcGetPrimaryKeysStrategy : IOdbcGetPrimaryKeysStrategy
    {
        #region Константы

        /// <summary>
        /// Индексы.
        /// </summary>
        const string COLLECTION_INDEXES = "Indexes";

        /// <summary>
        /// Имя таблицы.
        /// </summary>
        const string PK_TABLE_NAME = "TABLE_NAME";

        /// <summary>
        /// Имя индекса.
        /// </summary>
        const string PK_INDEX_NAME = "INDEX_NAME";

        /// <summary>
        /// Имя колонки.
        /// </summary>
        const string PK_COLUMN_NAME = "COLUMN_NAME";

        /// <summary>
        /// Флаг индекса первичного ключа.
        /// </summary>
        const string PK_FLAG = "PrimaryKey";

        #endregion 

        #region Свойства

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

        #endregion

        OdbcConnection connection;
        OdbcElrinexProvider context;

        #region Методы

        public DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
        {
            // Throws InvalidOperationException when the connection is unset or not open; Context
            // is not consulted.
            if (Connection == null || Connection.State != System.Data.ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();
            DataTable buffer = null;

            try
            {
                // The restriction array puts only the table in the third slot; the catalog and
                // schema arguments are not used.
                buffer = Connection.GetSchema(COLLECTION_INDEXES, new string[] { null, null, table });
            }
            catch (ArgumentException)
            {
                return result;
            }
            catch (Exception)
            {
                return result;
            }

            if (buffer != null)
            {
                PreparePrimaryKeys(result, buffer);
            }

            return result;
        }

        private void PreparePrimaryKeys(DataTableEx dtPrimaryKeys, DataTable buffer)
        {
            if (dtPrimaryKeys == null)
            {
                return;
            }

            if (buffer == null)
            {
                return;
            }

            // Without all three source columns nothing is copied and the result stays empty.
            bool hasCorretColumns = buffer.Columns.Contains(PK_TABLE_NAME)
                && buffer.Columns.Contains(PK_COLUMN_NAME)
                && buffer.Columns.Contains(PK_INDEX_NAME);

            if (hasCorretColumns)
            {
                foreach (DataRow row in buffer.Rows)
                {
                    // A DBNull in any of the three fields drops the row.
                    bool emptyRow = DBNull.Value.Equals(row[PK_TABLE_NAME])
                        || DBNull.Value.Equals(row[PK_COLUMN_NAME])
                        || DBNull.Value.Equals(row[PK_INDEX_NAME]);

                    if (!emptyRow)
                    {
                        string indexName = (string)row[PK_INDEX_NAME];

                        // Ordinal, case-sensitive substring match. Example: rows for index
                        // PrimaryKey on columns A and B give two result rows, both with KEY_NAME
                        // PrimaryKey and ENABLED true.
                        if (indexName.Contains(PK_FLAG))
                        {
                            DataRowEx newRow = dtPrimaryKeys.NewRow();

                            string tableName = (string)row[PK_TABLE_NAME];
                            string columnName = (string)row[PK_COLUMN_NAME];

                            newRow["PK_TABLE_NAME"] = tableName;
                            newRow["PK_COLUMN_NAME"] = columnName;
                            newRow["ENABLED"] = true;
                            newRow["KEY_NAME"] = indexName;

                            dtPrimaryKeys.Rows.Add(newRow);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
