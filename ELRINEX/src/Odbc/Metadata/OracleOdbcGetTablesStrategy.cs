/*
 * Reads the Oracle tables collection and then the views collection through the provider context,
 * and copies each row into the common tables template. Owner or schema, name, type and description
 * are mapped onto the template's columns. GetTables requires the context to be open. Any exception
 * during either read or the parsing is logged, and the result built so far is returned rather than
 * rethrown.
 */
namespace ELRINEX.Odbc.Metadata
{
    using ELRINEX.OleDb;
    using System;
    using System.Data;
    using System.Data.Odbc;


    internal class OracleOdbcGetTablesStrategy : IOdbcGetTablesStrategy
    {

        private OdbcConnection connection;
        private OdbcElrinexProvider context;
        private bool showViews = true;
        private bool showSystemViews = true;

        public OdbcConnection Connection
        {
            get { return this.connection; }
            set { connection = value; }
        }

        public OdbcElrinexProvider Context
        {
            get { return this.context; }
            set { this.context = value; }
        }

        public bool ShowViews
        {
            get { return this.showViews; }
            set { this.showViews = value; }
        }

        public bool ShowSystemViews
        {
            get { return this.showSystemViews; }
            set { this.showSystemViews = value; }
        }

        public DataTableEx GetTables(string catalog, string schema)
        {
            // The state check uses the provider context because both schema reads go through the
            // context, not through the Connection property.
            if (this.context.State != ELRINEX.ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection state is "
                    + this.context.State.ToString());
            }

            DataTableEx result = DataTablesTemplates.CreateTables();
            DataTable st;
            try
            {
                // Catalog and schema are passed as the first two restriction values, in that
                // order; a null leaves that position unrestricted as far as this code is
                // concerned.
                st = context.GetSchema(OdbcColumnsNames.ORACLE_TABLES_COLLECTION, new string[] { catalog, schema });

                this.ParseTables(st, result);

                // Views are appended to the same result table, so all view rows come after all
                // table rows.
                st = context.GetSchema(OdbcColumnsNames.ORACLE_VIEWS_COLLECTION, new string[] { catalog, schema });

                this.ParseTables(st, result);
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                return result;
            }



        }

        private void ParseTables(DataTable sourceTable, DataTableEx destTable)
        {
            // With either table missing, nothing is copied and the caller's result is left
            // unchanged.
            if (sourceTable == null || destTable == null)
            {
                return;
            }

            foreach (DataRow dr in sourceTable.Rows)
            {
                // Rows without a name are dropped entirely rather than added with a blank name.
                if (DBNull.Value.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_NAME]))
                {
                    continue;
                }

                DataRowEx drx = destTable.NewRow();
                // The owner column is preferred over the schema column; Contains is checked first
                // because indexing a missing column would throw, and if neither gives a value
                // SCHEMA_NAME stays unset.
                if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_TABLE_OWNER)
                    && !DBNull.Value.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_OWNER]))
                {
                    drx["SCHEMA_NAME"] = dr[OdbcColumnsNames.ORACLE_TABLE_OWNER];
                }
                else if (sourceTable.Columns.Contains(OdbcColumnsNames.ORACLE_TABLE_SCHEMA)
                    && !DBNull.Value.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_SCHEMA]))
                {
                    drx["SCHEMA_NAME"] = dr[OdbcColumnsNames.ORACLE_TABLE_SCHEMA];
                }
                drx["TABLE_NAME"] = dr[OdbcColumnsNames.ORACLE_TABLE_NAME];
                // A null type leaves TABLE_TYPE unset; otherwise the value is compared for exact
                // string equality with the three constants, and anything else falls through to
                // Table.
                if (!DBNull.Value.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                {
                    if (OdbcColumnsNames.ORACLE_TABLE_TYPE_SYSTEM_TABLE.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                    {
                        drx["TABLE_TYPE"] = ElrinexTableTypes.SystemTable;
                    }
                    else if (OdbcColumnsNames.ORACLE_TABLE_TYPE_SYSTEM_VIEW.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                    {
                        drx["TABLE_TYPE"] = ElrinexTableTypes.SystemView;
                    }
                    else if (OdbcColumnsNames.ORACLE_TABLE_TYPE_VIEW.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_TYPE]))
                    {
                        drx["TABLE_TYPE"] = ElrinexTableTypes.View;
                    }
                    else
                    {
                        drx["TABLE_TYPE"] = ElrinexTableTypes.Table;
                    }
                }
                // The description is copied only when present; otherwise the template's default
                // stays.
                if (!DBNull.Value.Equals(dr[OdbcColumnsNames.ORACLE_TABLE_DESCRIPTION]))
                {
                    drx["DESCRIPTION"] = dr[OdbcColumnsNames.ORACLE_TABLE_DESCRIPTION];
                }

                destTable.Rows.Add(drx);
            }

        }


    }
}
