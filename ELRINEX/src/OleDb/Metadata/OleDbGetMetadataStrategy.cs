using System;
using System.Data;


using System.Data.OleDb;
using ELRINEX.Common;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Assign common transact logic for all OleDb ProviderStrategies
    /// </summary>
    abstract internal class OleDbGetMetadataStrategy
    {
        /// <summary>
        /// May be null when built with the parameterless constructor; GetMetadata in derived
        /// readers throws until it is assigned.
        /// </summary>
        private CommonOleDbElrinexProvider provider;

        /// <summary>
        /// Gets or assigns the CommonElrinexOleDbProvider.
        /// </summary>
        public CommonOleDbElrinexProvider OleDbProvider
        {
            get { return provider; }
            set { provider = value; }
        }

        /// <summary>
        /// Applies restrictions
        /// </summary>
        public abstract DataTableEx GetMetadata(string[] restrictions);

        /// <summary>
        /// Does not apply restrictions
        /// </summary>
        public DataTableEx GetMetadata()
        {
            // A null restrictions array asks for the whole collection.
            return GetMetadata(null);
        }

        /// <summary>
        /// Restricts by catalog and schema.
        /// </summary>
        public DataTableEx GetMetadata(string catalog, string schema)
        {
            return GetMetadata(new string[] { catalog, schema });
        }

        /// <summary>
        /// Restricts by catalog, schema and table.
        /// </summary>
        public DataTableEx GetMetadata(string catalog, string schema, string table)
        {
            return GetMetadata(new string[] { catalog, schema, table });
        }

        /// <summary>
        /// Creates new instance of incomplete OleDbStrategy
        /// </summary>
        public OleDbGetMetadataStrategy()
        {
        }

        /// <summary>
        /// Creates new instance of OleDbStrategy with assigned Int provider
        /// </summary>
        public OleDbGetMetadataStrategy(CommonOleDbElrinexProvider provider)
        {
            this.provider = provider;
        }
    }

    /// <summary>
    /// Metadata reader for DataTablesTemplates.PROCEDURES_COLLECTION collection
    /// This reader is using ANSI SQL metadata collection names
    /// </summary>
    internal class OleDbGetProceduresAnsi : OleDbGetMetadataStrategy
    {
        /// <summary>
        /// Both default to true, so catalog and schema are copied unless the caller turns them off.
        /// </summary>
        private bool supportCatalog = true;
        private bool supportSchema = true;

        /// <summary>
        /// Creates new instance of incomplete provider with SupportCatalog = SupportSchema = true
        /// </summary>
        public OleDbGetProceduresAnsi() { }

        /// <summary>
        /// Creates new instance of provider with SupportCatalog = SupportSchema = true
        /// </summary>
        public OleDbGetProceduresAnsi(CommonOleDbElrinexProvider provider)
            : base(provider)
        {

        }

        public OleDbGetProceduresAnsi(CommonOleDbElrinexProvider provider, bool supportCatalog, bool supportSchema)
            : base(provider)
        {
            this.supportCatalog = supportCatalog;
            this.supportSchema = supportSchema;
        }

        /// <summary>
        /// gets or assigns whether provider supports catalog
        /// </summary>
        public bool SupportCatalog
        {
            get { return supportCatalog; }
            set { supportCatalog = value; }
        }

        /// <summary>
        /// gets or assigns whether provider supports schema
        /// </summary>
        public bool SupportSchema
        {
            get { return supportSchema; }
            set { supportSchema = value; }
        }

        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if (OleDbProvider == null)
            {
                // Both checks throw, unlike the parameter readers, which return an empty table on
                // a closed connection.
                throw new InvalidOperationException();
            }

            if (OleDbProvider.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            DataTableEx destTable = DataTablesTemplates.CreateProcedures();
            DataTable sourceTable;

            try
            {
                // Only ArgumentException is caught; an unsupported collection name gives an empty
                // result, while any other provider error reaches the caller.
                sourceTable = OleDbProvider.GetSchema(OleDbMetaDataCollectionNames.Procedures, restrictions);
            }
            catch (ArgumentException)
            {
                sourceTable = null; //unsupported ANSI collection, return empty resault
            }

            if (sourceTable != null)
            {
                ParseProcedures(sourceTable, destTable);
            }

            return destTable;
        }

        /// <summary>
        /// Parse PROCEDURES collection regardless of ODBC driver
        /// </summary>
        private void ParseProcedures(DataTable sourceTable, DataTableEx destTable)
        {
            if (sourceTable == null || destTable == null)
            {
                return;
            }

            // The catalog and schema columns must exist even when SupportCatalog or SupportSchema
            // is false, otherwise no rows are produced.
            bool tableIsCorrect = sourceTable.Columns.Contains("PROCEDURE_CATALOG")
                && sourceTable.Columns.Contains("PROCEDURE_SCHEMA")
                && sourceTable.Columns.Contains("PROCEDURE_NAME");

            if (tableIsCorrect)
            {
                foreach (DataRow drSource in sourceTable.Rows)
                {
                    // Rows without a name are skipped, so every result row carries PROCEDURE_NAME.
                    if (!DBNull.Value.Equals(drSource["PROCEDURE_NAME"]))
                    {
                        DataRowEx drDest = destTable.NewRow();
                        ParseProcedureRow(drSource, drDest);
                        destTable.Rows.Add(drDest);
                    }
                }
            }
        }

        /// <summary>
        /// Parse procedures row from provider's PROCEDURES collection
        /// </summary>
        public void ParseProcedureRow(DataRow sourceRow, DataRowEx destRow)
        {
            // Public and self-checking, so it can be called on rows from any table; absent columns
            // simply leave the destination value unset.
            if (sourceRow == null || destRow == null)
            {
                return;
            }

            if (sourceRow.Table.Columns.Contains("PROCEDURE_NAME")
                && !DBNull.Value.Equals(sourceRow["PROCEDURE_NAME"]))
            {
                destRow[DataTablesTemplates.PROCEDURE_NAME] = sourceRow["PROCEDURE_NAME"];
            }

            if (SupportCatalog && sourceRow.Table.Columns.Contains("PROCEDURE_CATALOG")
                && !DBNull.Value.Equals(sourceRow["PROCEDURE_CATALOG"]))
            {
                destRow[DataTablesTemplates.CATALOG_NAME] = sourceRow["PROCEDURE_CATALOG"];
            }

            if (SupportSchema && sourceRow.Table.Columns.Contains("PROCEDURE_SCHEMA")
                && !DBNull.Value.Equals(sourceRow["PROCEDURE_SCHEMA"]))
            {
                destRow[DataTablesTemplates.SCHEMA_NAME] = sourceRow["PROCEDURE_SCHEMA"];
            }

            if (sourceRow.Table.Columns.Contains("DESCRIPTION")
                && !DBNull.Value.Equals(sourceRow["DESCRIPTION"]))
            {
                destRow[DataTablesTemplates.COLUMN_DESCRIPTION] = sourceRow["DESCRIPTION"];
            }
        }
    }

    /// <summary>
    /// Metadata reader for DataTablesTemplates.PRIMARY_KEYS_COLLECTION 
    /// Using Ansi SQL metadata collection
    /// </summary>
    internal class OleDbGetPrimaryKeysAnsi : OleDbGetMetadataStrategy
    {
        private const string PK_TABLE_CATALOG = "TABLE_CATALOG";
        private const string PK_TABLE_SCHEMA = "TABLE_SCHEMA";
        private const string PK_TABLE_NAME = "TABLE_NAME";
        private const string PK_COLUMN_NAME = "COLUMN_NAME";
        private const string PK_COLUMN_GUID = "COLUMN_GUID";
        private const string PK_COLUMN_PROPID = "COLUMN_PROPID";
        private const string PK_ORDINAL = "ORDINAL";
        private const string PK_NAME = "PK_NAME";

        /// <summary>
        /// Creates new instance of incomplete MetaData reader
        /// </summary>
        public OleDbGetPrimaryKeysAnsi()
        {

        }

        /// <summary>
        /// Creates new instance of MetaData reader with assigned provider
        /// </summary>
        public OleDbGetPrimaryKeysAnsi(CommonOleDbElrinexProvider provider)
            : base(provider)
        {

        }

        public override DataTableEx GetMetadata(string[] restrictions)
        {
            if (OleDbProvider == null)
            {
                throw new InvalidOperationException();
            }

            if (OleDbProvider.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            DataTableEx destTable = DataTablesTemplates.CreatePrimaryKeys();
            DataTable sourceTable;

            try
            {
                // Provider failures are wrapped in ElrinexException so callers see one exception
                // type; an ArgumentException becomes an empty result instead.
                sourceTable = OleDbProvider.GetOleDbSchema(OleDbSchemaGuid.Primary_Keys, restrictions);
            }
            catch (OleDbException e)
            {
                throw new ElrinexException(e.Message, e);
            }
            catch (InvalidOperationException ex)
            {
                throw new ElrinexException(ex.Message, ex);
            }
            catch (ArgumentException)
            {
                sourceTable = null;
            }

            PreparePrimaryKeys(destTable, sourceTable);

            return destTable;
        }
            
        /// <summary>
        /// Parse sourceTable data to destTable strongly typed DataTableEx (DataTablesTemplates.PRIMARY_KEYS_COLLECTION collection)
        /// </summary>
        private void PreparePrimaryKeys(DataTableEx dtPrimaryKeys, DataTable data)
        {
            // Each source row is one key column, so a composite key produces several rows sharing
            // the same KEY_NAME.
            if (dtPrimaryKeys != null && data != null
                && data.Columns.Contains(PK_NAME) && data.Columns.Contains(PK_TABLE_NAME) && data.Columns.Contains(PK_COLUMN_NAME))
            {
                foreach (DataRow drSource in data.Rows)
                {
                    // Rows missing the table, column or key name are skipped, and each kept row is
                    // marked as an enabled key.
                    if (!DBNull.Value.Equals(drSource[PK_TABLE_NAME]) && !DBNull.Value.Equals(drSource[PK_COLUMN_NAME]) && !DBNull.Value.Equals(drSource[PK_NAME]))
                    {
                        // These casts assume the provider returns the names as strings; any other
                        // type throws and aborts the whole method.
                        string pkName = (string)drSource[PK_NAME];
                        string tableName = (string)drSource[PK_TABLE_NAME];
                        string columnName = (string)drSource[PK_COLUMN_NAME];

                        DataRowEx drDest = dtPrimaryKeys.NewRow();
                        drDest[DataTablesTemplates.PK_TABLE_NAME] = tableName;
                        drDest[DataTablesTemplates.PK_COLUMN_NAME] = columnName;
                        drDest[DataTablesTemplates.KEY_NAME] = pkName;
                        drDest[DataTablesTemplates.KEY_ENABLED] = true;

                        if (data.Columns.Contains(PK_TABLE_CATALOG)
                            && !DBNull.Value.Equals(drSource[PK_TABLE_CATALOG]))
                        {
                            drDest[DataTablesTemplates.PK_TABLE_CATALOG] = drSource[PK_TABLE_CATALOG];
                        }

                        if (data.Columns.Contains(PK_TABLE_SCHEMA)
                            && !DBNull.Value.Equals(drSource[PK_TABLE_SCHEMA]))
                        {
                            drDest[DataTablesTemplates.PK_TABLE_SCHEMA] = drSource[PK_TABLE_SCHEMA];
                        }

                        dtPrimaryKeys.Rows.Add(drDest);
                    }
                }
            }
        }
    }
}
