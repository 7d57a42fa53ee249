namespace ELRINEX.Odbc.Metadata
{
    using System;
    using System.Data;
    using System.Data.Odbc;

    /// <summary>
    /// It gets tables and views metadata.
    /// </summary>
    internal class RbaseOdbcGetTablesStrategy : IOdbcGetTablesStrategy
    {
        /// <summary>
        /// Connection.
        /// </summary>
        private OdbcConnection connection;

        /// <summary>
        /// OdbcElrinexProvider.
        /// </summary>
        private OdbcElrinexProvider context;

        /// <summary>
        /// It determines whether view is shown.
        /// </summary>
        private bool showViews = true;

        /// <summary>
        /// It determines whether system views are shown.
        /// </summary>
        private bool showSystemViews = true;

        /// <summary>
        /// Connection.
        /// </summary>
        public OdbcConnection Connection
        {
            get
            {
                return this.connection;
            }

            set
            {
                this.connection = value;
            }
        }

        /// <summary>
        /// OdbcElrinexProvider.
        /// </summary>
        public OdbcElrinexProvider Context
        {
            get
            {
                return this.context;
            }

            set
            {
                this.context = value;
            }
        }

        /// <summary>
        /// It determines whether view is shown.
        /// </summary>
        public bool ShowViews
        {
            get
            {
                return this.showViews;
            }

            set
            {
                this.showViews = value;
            }
        }

        /// <summary>
        /// It determines whether system views are shown.
        /// </summary>
        public bool ShowSystemViews
        {
            get
            {
                return this.showSystemViews;
            }

            set
            {
                this.showSystemViews = value;
            }
        }

        /// <summary>
        /// It gets tables and views metadata.
        /// </summary>
        /// <param name="catalog">Catalog name.</param>
        /// <param name="schema">Database name.</param>
        /// <returns>DataTableEx with tables and views.</returns>
        public DataTableEx GetTables(string catalog, string schema)
        {
            // The open check and the schema queries use the provider context, not the Connection
            // property, so Context must be set.
            if (this.context.State != ELRINEX.ConnectionState.Open)
            {
                throw new InvalidOperationException("Connection is not opened");
            }

            // Created before the try so a failure returns an empty or partial table, never null.
            DataTableEx result = DataTablesTemplates.CreateTables();
            try
            {
                DataTable info;
                // The provider's flags decide what is fetched; this class's own ShowViews and
                // ShowSystemViews are not consulted.
                if (this.context.ShowTables || this.context.ShowSystemTables)
                {
                    // No restrictions are passed, so catalog and schema are ignored and every
                    // table the driver reports is listed.
                    info = this.context.GetSchema(OdbcMetaDataCollectionNames.Tables, null);
                    // Tables and views go into the same result; views are appended after tables.
                    this.FillTables(info, result);
                }

                if (this.context.ShowViews || this.context.ShowSystemViews)
                {
                    info = this.context.GetSchema(OdbcMetaDataCollectionNames.Views, null);
                    // If the driver rejects the views collection, the exception is caught and
                    // tables already added are still returned.
                    this.FillTables(info, result);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteError(0, ex);
                return result;
            }
        }

        /// <summary>
        /// It fills metadata DataTable.
        /// </summary>
        /// <param name="sourceTable"><see cref="System.Data.DataTable"/> with metadata data.</param>
        /// <param name="destTable">Metadata <see cref="DataTableEx"/>.</param>
        private void FillTables(DataTable sourceTable, DataTableEx destTable)
        {
            if (destTable == null)
            {
                return;
            }

            // A source lacking TABLE_NAME, TABLE_TYPE or REMARKS as string columns is skipped as a
            // whole.
            if (!this.ValidateST(sourceTable))
            {
                return;
            }

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                // Rows without a name are dropped; other nulls, such as remarks, are copied as
                // null.
                if (this.ValidateSR(sourceRow))
                {
                    DataRowEx destRow = destTable.NewRow();
                    destRow["TABLE_NAME"] = sourceRow["TABLE_NAME"];
                    destRow["TABLE_TYPE"] = this.GetTableType(sourceRow);
                    destRow["DESCRIPTION"] = sourceRow["REMARKS"];
                    destTable.Rows.Add(destRow);
                }
            }
        }

        /// <summary>
        /// It gets table type.
        /// </summary>
        /// <param name="sourceRow">Source data row.</param>
        /// <returns>Table type. Table and View only.</returns>
        private object GetTableType(DataRow sourceRow)
        {
            // Only the exact values TABLE and VIEW are recognised; null and anything else, system
            // types included, are reported as a table.
            if (DBNull.Value.Equals(sourceRow["TABLE_TYPE"]))
            {
                return ElrinexTableTypes.Table;
            }

            if (object.Equals(sourceRow["TABLE_TYPE"], "TABLE"))
            {
                return ElrinexTableTypes.Table;
            }

            if (object.Equals(sourceRow["TABLE_TYPE"], "VIEW"))
            {
                return ElrinexTableTypes.View;
            }

            return ElrinexTableTypes.Table;
        }

        /// <summary>
        /// It validates row.
        /// </summary>
        /// <param name="sourceRow">Row with metadata data.</param>
        /// <returns>True if it validates.</returns>
        private bool ValidateSR(DataRow sourceRow)
        {
            return sourceRow != null && !DBNull.Value.Equals(sourceRow["TABLE_NAME"]);
        }

        /// <summary>
        /// It validates table.
        /// </summary>
        /// <param name="sourceTable"><see cref="System.Data.DataTable"/> with metadata data.</param>
        /// <returns>True if it validates.</returns>
        private bool ValidateST(DataTable sourceTable)
        {
            return sourceTable != null
                && sourceTable.Columns.Contains("TABLE_NAME")
                && sourceTable.Columns.Contains("TABLE_TYPE")
                && sourceTable.Columns.Contains("REMARKS")
                && sourceTable.Columns["TABLE_NAME"].DataType.Equals(typeof(string))
                && sourceTable.Columns["TABLE_TYPE"].DataType.Equals(typeof(string))
                && sourceTable.Columns["REMARKS"].DataType.Equals(typeof(string));
        }
    }
}
