/*
 * Reads a table's primary key columns from MySQL through the provider's IndexColumns schema
 * collection and copies them into the shared primary-key table layout. Both the connection and the
 * provider context must be set, through the constructor or the properties, before GetPrimaryKeys
 * is called. A failing schema query, or a source table without the expected columns, gives an
 * empty result rather than an error.
 */
using System;
using System.Data;
using System.Data.Odbc;
using ELRINEX.Odbc;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative
{
    internal class MySqlNativeGetPrimaryKeysStrategy : IMySqlNativeGetPrimaryKeysStrategy
    {
        private MySqlConnection connection;
        private MySqlNativeElrinexProvider context;
        
        #region Конструкторы

        /// <summary>
        /// Конструктор без параметров - устанавливает внутренние переменные объектов в значения по умолчанию
        /// </summary>
        public MySqlNativeGetPrimaryKeysStrategy()
        { }

        /// <summary>
        /// Конструктор минимальный параметрами для использования объекта
        /// </summary>
        /// <param name="context">ElrinexProvider</param>
        /// <param name="connection">Открытое соединение к БД</param>
        public MySqlNativeGetPrimaryKeysStrategy(MySqlNativeElrinexProvider context, MySqlConnection connection)
        {
            this.context = context;
            this.connection = connection;
        }

        #endregion

        #region IMySqlNativeGetPrimaryKeysStrategy Members

        public MySqlConnection Connection
        {
            set { connection = value; }
            get { return connection; }
        }

        public MySqlNativeElrinexProvider Context
        {
            set { this.context = value; }
            get { return context; }
        }
        #endregion

        public DataTableEx GetPrimaryKeys(string catalog, string schema, string table)
        {
            if (connection == null)
            {
                // The connection is only checked here; the query itself runs through the context.
                throw new System.InvalidOperationException();
            }
            if (context == null)
            {
                throw new System.InvalidOperationException();
            }

            DataTableEx destTable = DataTablesTemplates.CreatePrimaryKeys();

            System.Data.DataTable reqTable = null;

            try
            {
                // The restriction array's first slot is left null and the schema (or the catalog
                // when no schema is given) is passed in the second slot, the one the schema column
                // is copied from below.
                reqTable = context.GetSchema("IndexColumns", new string[] { null, schema ?? catalog, table });
            }
            catch
            {
                // Any failure of the schema query returns the empty template, so an error and a
                // table without a key both give no rows.
                return destTable;
            }

            if (reqTable != null)
            {
                FillPrimaryKeys(reqTable, destTable);
            }
            return destTable;
        }

        private void FillPrimaryKeys(System.Data.DataTable sourceTable, DataTableEx destTable)
        {
            if (!IsCorrectSource(sourceTable))
            {
                return;
            }
            foreach (System.Data.DataRow sourceRow in sourceTable.Rows)
            {
                // Only index entries named exactly PRIMARY are kept, one row per key column.
                // Example: rows (PRIMARY, id), (PRIMARY, ver) and (ix_name, name) give two rows,
                // both with KEY_NAME PRIMARY.
                if (!Convert.IsDBNull(sourceRow["INDEX_NAME"])
                    && object.Equals(sourceRow["INDEX_NAME"], "PRIMARY"))
                {
                    DataRowEx destRow = destTable.NewRow();
                    // The row is added before it is filled; its values are written through to the
                    // same native row.
                    destTable.Rows.Add(destRow);

                    destRow["PK_TABLE_SCHEMA"] = sourceRow["INDEX_SCHEMA"];
                    destRow["PK_TABLE_NAME"] = sourceRow["TABLE_NAME"];
                    destRow["PK_COLUMN_NAME"] = sourceRow["COLUMN_NAME"];
                    destRow["KEY_NAME"] = sourceRow["INDEX_NAME"];
                    // ENABLED is always true for the rows copied here.
                    destRow["ENABLED"] = true;
                }
            }
        }

        private bool IsCorrectSource(System.Data.DataTable sourceTable)
        {
             return
                sourceTable.Columns.Contains("INDEX_NAME")
                && sourceTable.Columns.Contains("TABLE_NAME")
                && sourceTable.Columns.Contains("COLUMN_NAME");
        }
    }
}
