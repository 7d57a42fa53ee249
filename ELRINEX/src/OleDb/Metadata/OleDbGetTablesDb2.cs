/*
 * Reads DB2 table metadata through an OleDb provider. GetMetadata needs a provider that is in Open
 * state. It fetches the DB2 tables schema collection with the caller's restrictions. ParseTable
 * copies each row that has a table name into a table from DataTablesTemplates.CreateTables, taking
 * the catalog from the provider's Database. It maps the DB2 type string to an ElrinexTableTypes
 * value. Exceptions during fetch or parse are logged, and the rows built so far are returned.
 */
namespace ELRINEX.OleDb.Metadata
{
    using System;
    using System.Data;

    /// <summary>
    /// It gets metadata of DB2 tables.
    /// </summary>
    internal class OleDbGetTablesDb2 : OleDbGetMetadataStrategy
    {
        /// <summary>
        /// Initializes a new instance of the OleDbGetTablesDb2 class.
        /// </summary>
        public OleDbGetTablesDb2()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OleDbGetTablesDb2 class.
        /// </summary>        
        /// <param name="provider">OleDb provider.</param>
        public OleDbGetTablesDb2(CommonOleDbElrinexProvider provider) : base()
        {
            // A null provider is accepted here and only rejected when GetMetadata runs.
            this.OleDbProvider = provider;
        }

        /// <summary>
        /// It gets metadata of data tables.
        /// </summary>        
        /// <param name="restrictions">String array of restrictions.</param>
        /// <returns>Metadata data table.</returns>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if (this.OleDbProvider == null)
            {
                // Both precondition failures throw before any result table exists, so the caller
                // never gets an empty table for them.
                throw new InvalidOperationException();
            }

            if (this.OleDbProvider.State != ELRINEX.ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            DataTableEx result = DataTablesTemplates.CreateTables();
            try
            {
                DataTable info = this.OleDbProvider.GetSchema(OleDbConst.DB2_TABLES_COLLECTION, restrictions);
                this.ParseTable(info, result);
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteError(0, ex);
                return result;
            }
        }

        /// <summary>
        /// It parses meatadata.
        /// </summary>        
        /// <param name="sourceTable">Source meatadata table.</param>
        /// <param name="destTable">Destination meatadata table.</param>
        private void ParseTable(DataTable sourceTable, DataTableEx destTable)
        {            
            // A null schema table returns nothing, and the caller gets an empty result.
            if (sourceTable == null || destTable == null)
            {
                return;
            }
            
            foreach (DataRow info in sourceTable.Rows)
            {
                // Rows without a table name are skipped.
                if (!DBNull.Value.Equals(info[OleDbConst.DB2_TABLE_NAME]))
                {
                    DataRowEx row = destTable.NewRow();
                    // The catalog comes from the provider's current database, not from the schema
                    // row.
                    row["CATALOG_NAME"] = this.OleDbProvider.Database;
                    if (!DBNull.Value.Equals(info[OleDbConst.DB2_TABLE_SCHEMA_NAME]))
                    {
                        row["SCHEMA_NAME"] = info[OleDbConst.DB2_TABLE_SCHEMA_NAME];
                    }

                    row["TABLE_NAME"] = info[OleDbConst.DB2_TABLE_NAME];
                    // A DBNull type leaves TABLE_TYPE unassigned in the new row.
                    if (!DBNull.Value.Equals(info[OleDbConst.DB2_TABLE_TYPE]))
                    {
                        if (object.Equals(OleDbConst.DB2_TABLE_TYPE_SYSTEM_TABLE, info[OleDbConst.DB2_TABLE_TYPE]))
                        {
                            row["TABLE_TYPE"] = ElrinexTableTypes.SystemTable;
                        }
                        else if (object.Equals(OleDbConst.DB2_TABLE_TYPE_SYSTEM_VIEW, info[OleDbConst.DB2_TABLE_TYPE]))
                        {
                            row["TABLE_TYPE"] = ElrinexTableTypes.SystemView;
                        }
                        else if (object.Equals(OleDbConst.DB2_TABLE_TYPE_VIEW, info[OleDbConst.DB2_TABLE_TYPE]))
                        {
                            row["TABLE_TYPE"] = ElrinexTableTypes.View;
                        }
                        else
                        {
                            // Any type string other than the three compared above is treated as an
                            // ordinary table.
                            row["TABLE_TYPE"] = ElrinexTableTypes.Table;
                        }
                    }

                    destTable.Rows.Add(row);
                }
            }
        }
    }
}
