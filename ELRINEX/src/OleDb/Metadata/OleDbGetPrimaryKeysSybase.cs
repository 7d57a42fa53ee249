/*
 * Builds a primary-key metadata table for an OLE DB connection in two stages: it lists tables
 * through the provider's tables collection, then asks the connection for each table's key schema.
 * GetMetadata first checks the provider's state and the shape of the returned table list. For each
 * table it then runs a TableDirect command, lets an OleDbDataAdapter fill only the schema, and
 * passes the resulting DataTable.PrimaryKey to ParsePrimaryKey. The useCatalog and useSchema flags
 * decide which name parts are required, how the table name is qualified and which catalog and
 * schema cells are copied. Failures are logged and give a partial or empty result instead of an
 * exception.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Represent a strategy to implement the functioning of
    /// the method <see cref="DataProvider.GetSchema(string, string[])"/>
    /// when the passed collection name is equal to 'Tables'.
    /// </summary>
    internal class OleDbGetPrimaryKeysSybase : OleDbGetMetadataStrategy
    {

        #region Constructors

        public OleDbGetPrimaryKeysSybase() { }

        public OleDbGetPrimaryKeysSybase(CommonOleDbElrinexProvider provider) : base(provider) { }

        /// <summary>
        /// Only this constructor sets the connection used for the per-table commands, so
        /// GetMetadata needs it whenever the table list has a qualifying row.
        /// </summary>
        public OleDbGetPrimaryKeysSybase(CommonOleDbElrinexProvider provider, OleDbConnection connection, bool useCatalogs, bool useSchemas)
            : base(provider)
        {
            this.connection = connection;
            this.useCatalog = useCatalogs;
            this.useSchema = useSchemas;
        }

        #endregion


        #region properties of the class

        private bool useCatalog;

        private bool useSchema;

        /// <summary>
        /// This connection runs the per-table schema queries, while OleDbProvider supplies the
        /// table list; no property sets it after construction.
        /// </summary>
        private OleDbConnection connection;

        public bool UseCatalog
        {
            get
            {
                return useCatalog;
            }
            set
            {
                useCatalog = value;
            }
        }

        public bool UseSchema
        {
            get
            {
                return useSchema;
            }
            set
            {
                useSchema = value;
            }
        }

        #endregion

        #region constants values

        private const string PkTableCatalog = "TABLE_CATALOG";

        private const string PkTableSchema = "TABLE_SCHEMA";

        private const string PkTableName = "TABLE_NAME";

        #endregion

        #region overrides


        /// <summary>
        /// Perform the metadata retrieving
        /// </summary>
        /// <param name="restrictions">Filter to be used while retrieving the metadata</param>
        /// <remarks>
        /// Be carefull, the restrictions parameter may not have elements count as
        /// the <see cref="GetTableColumns.__RestrictionCount"/> describes. 
        /// </remarks>
        /// <returns>Structured metadata</returns>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            #region Check Assumptions

            if (this.OleDbProvider == null)
            {
                // This is an object that plays the role of a provider
                // exactly. This object should be not null otherwise it is
                // an error.
                throw new InvalidOperationException();
            }

            if (this.OleDbProvider.State != ConnectionState.Open)
            {
                // The provider is not in couple mode.
                throw new InvalidOperationException();
            }

            #endregion




            #region Using the provider to retrieve metadata

            DataTableEx result = DataTablesTemplates.CreatePrimaryKeys();

            // Retrieving the OleDb Result Collection
            DataTable oleDbResult = null;
            // All four branches make the same GetSchema call with the caller's restrictions
            // unchanged, so the flags only take effect later, in CheckTable, the command text and
            // ParsePrimaryKey.
            try
            {
                // get the oledb provider tables collection.
                if (useCatalog && useSchema)
                {
                    oleDbResult = OleDbProvider.GetSchema(@OleDbConst.ANSI_TABLES_COLLECTION, restrictions);
                }
                else if (useSchema)
                {
                    oleDbResult = OleDbProvider.GetSchema(@OleDbConst.ANSI_TABLES_COLLECTION, restrictions);
                }
                else if (useCatalog)
                {
                    oleDbResult = OleDbProvider.GetSchema(@OleDbConst.ANSI_TABLES_COLLECTION, restrictions);
                }
                else
                {
                    oleDbResult = OleDbProvider.GetSchema(@OleDbConst.ANSI_TABLES_COLLECTION, restrictions);
                }
            }
            catch (Exception ex)
            {
                // If listing the tables fails, the error is logged and the empty template table is
                // returned.
                Logger.WriteError(0, ex);
                return result;
            }
            

            #endregion

            // basic assumptions check
            bool checkOleDbResult = CheckTablesCollection(oleDbResult);
            // CheckTablesCollection requires string-typed catalog, schema and name columns
            // whatever the flags are; without them the empty template is returned.
            if (!checkOleDbResult)
            {
                //malformed collection.
                return result;
            }

            // for each table used in the modified recordset.
            DataTable dataFilled;
            OleDbCommand command;
            string selectCommand;
            OleDbDataAdapter dataAdapter;
            foreach (DataRow oleDbRow in oleDbResult.Rows)
            {
                // Rows missing a required name part are skipped without logging.
                if (CheckTable(oleDbRow))
                {
                    dataFilled = new DataTable();

                    using (command = connection.CreateCommand())
                    {
                        // With useSchema set, the name is qualified, so schema "sales" and table
                        // "Orders" give "sales.Orders"; otherwise the text is just "Orders". The
                        // catalog is never part of the name. CheckTable has already rejected a
                        // DBNull schema when useSchema is set, and a DBNull table name in every
                        // case, so the string casts receive non-null cells.
                        selectCommand = (useSchema) ? ((string)oleDbRow[PkTableSchema] + "." + (string)oleDbRow[PkTableName]) : (string)oleDbRow[PkTableName];
                        command.CommandText = selectCommand;
                        // TableDirect makes the command text a bare table name rather than an SQL
                        // statement.
                        command.CommandType = CommandType.TableDirect;
                        using (dataAdapter = new OleDbDataAdapter(command))
                        {
                            try
                            {
                                // FillSchema reads only the table's structure, including its key
                                // columns into dataFilled.PrimaryKey, and loads no rows.
                                dataAdapter.FillSchema(dataFilled, SchemaType.Mapped);
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteError(0, ex);
                                // A table whose schema cannot be read is logged and skipped;
                                // continue leaves both using blocks, which disposes the adapter
                                // and the command, and ParsePrimaryKey is not called for that
                                // table.
                                continue;
                            }
                        }
                    }

                    // A table without a primary key gives an empty array and adds no rows.
                    ParsePrimaryKey(oleDbRow, dataFilled.PrimaryKey, result);
                }
            }
            return result;
        }

        #endregion
        #region private methods

        /// <summary>
        /// Adds one result row per primary-key column, so a key over OrderId and LineNo gives two
        /// rows with the same PK_TABLE_NAME. A null argument makes it return without adding
        /// anything.
        /// </summary>
        private void ParsePrimaryKey(DataRow pkTable, DataColumn[] primaryKey, DataTableEx destTable)
        {

            if (pkTable == null)
            {
                return;
            }
            if (primaryKey == null)
            {
                return;
            }
            if (destTable == null)
            {
                return;
            }

            DataRowEx row;
            foreach (DataColumn col in primaryKey)
            {
                // for each primary key column create an entry for it.
                row = destTable.NewRow();
                // The row is added to the table before its cells are assigned; the assignments
                // below still go to that same row object.
                destTable.Rows.Add(row);

                if (useCatalog)
                {
                    row["PK_TABLE_CATALOG"] = pkTable[PkTableCatalog];
                }

                if (useSchema)
                {
                    row["PK_TABLE_SCHEMA"] = pkTable[PkTableSchema];
                }

                row["PK_TABLE_NAME"] = pkTable[PkTableName];
                row["PK_COLUMN_NAME"] = col.ColumnName;
                // KEY_NAME receives the column name, as no constraint name is read anywhere in
                // this class.
                row["KEY_NAME"] = col.ColumnName;
                row["ENABLED"] = true;
            }
        }

        private bool CheckTable(DataRow tableRow)
        {
            if (tableRow == null)
            {
                return false;
            }

            // Catalog and schema cells must be non-null only when the matching flag is set, while
            // the table name must always be present.
            return (!useCatalog || !DBNull.Value.Equals(tableRow[PkTableCatalog])) &&
                (!useSchema || !DBNull.Value.Equals(tableRow[PkTableSchema])) &&
                (!DBNull.Value.Equals(tableRow[PkTableName]));
        }

        /// <summary>
        /// All three columns must exist with string type whatever the flags are, so a collection
        /// without a catalog column is rejected even when catalogs are not used.
        /// </summary>
        private bool CheckTablesCollection(DataTable tables)
        {
            return
                tables != null &&
                tables.Columns.Contains(PkTableCatalog) &&
                tables.Columns[PkTableCatalog].DataType.Equals(typeof(string)) &&
                tables.Columns.Contains(PkTableSchema) &&
                tables.Columns[PkTableSchema].DataType.Equals(typeof(string)) &&
                tables.Columns.Contains(PkTableName) &&
                tables.Columns[PkTableName].DataType.Equals(typeof(string));
        }

        #endregion
    }
}
