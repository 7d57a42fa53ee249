using System;
using System.Data;
using System.Data.OleDb;

#pragma warning disable 1584,1711,1572,1581,1580

namespace ELRINEX.OleDb.Metadata
{
    /// <summary>
    /// Represent a strategy to get foreign keys information in order
    /// to fullfill what is asked by <see cref="OleDbSchemaGuid.Foreign_Keys"/>.
    /// This is an Ansi based table.
    /// </summary>
    internal class OleDbGetForeignKeysAnsi : OleDbGetMetadataStrategy
    {

        #region Constructors

        public OleDbGetForeignKeysAnsi()
        {
        }

        public OleDbGetForeignKeysAnsi(CommonOleDbElrinexProvider provider) : base(provider)
        {
        }

        #endregion

        #region Overrided Methods

        /// <summary>
        /// Perform the metadata retrieving
        /// </summary>
        /// <param name="restrictions">Filter to be used while retrieving the metadata</param>
        /// <remarks>
        /// Be carefull, the restrictions parameter may not have elements count as
        /// the <see cref="GetForeignKeysColumns.__RestrictionCount"/> describes. 
        /// </remarks>
        /// <returns>Structured metadata</returns>
        public override DataTableEx GetMetadata(string[] restrictions)
        {
            #region Check Assumptions

            if (OleDbProvider == null)
            {
                // This is an object that plays the role of a provider
                // exactly. This object should be not null otherwise it is
                // an error.
                throw new InvalidOperationException();
            }

            if (OleDbProvider.State != ConnectionState.Open)
            {
                // The provider is not in couple mode.
                throw new InvalidOperationException();
            }

            #endregion


            #region Using the provider to retrieve metadata

            // The result table is created before the query so every failure path below can still
            // return an empty, correctly shaped table instead of null.
            DataTableEx result = DataTablesTemplates.CreateForeignKeys();

            // Retrieving the OleDb Result Collection
            DataTable oleDbForeignKeys = null;
            string[] modifiedRestrictions;
            try
            {
                if (restrictions == null)
                    restrictions = new string[0];
                // We have to add a null filter in order the oledb provider not
                // complains about wrong number of restrictions
                modifiedRestrictions = new string[Math.Min(restrictions.Length, 3)];
                Array.Copy(restrictions, modifiedRestrictions, Math.Min(restrictions.Length, 2));
                // The shared provider is queried under its SyncRoot so concurrent strategies do
                // not issue schema calls on it at the same time.
                lock (OleDbProvider.SyncRoot)
                {
                    oleDbForeignKeys = OleDbProvider.GetOleDbSchema(OleDbSchemaGuid.Foreign_Keys, modifiedRestrictions);
                }
                ParseForeignKeys(result, oleDbForeignKeys);
                return result;
            }
            catch (Exception ex)
            {
                // Any failure is logged and yields whatever rows were parsed so far rather than an
                // exception.
                Logger.WriteError(0, ex);
                return result;
            }
            #endregion

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Private method used in order to parse the given DataTable (source
        /// DataTable) as an OleDb metadata source.
        /// </summary>
        /// <param name="destTable">DataTable to be filled with the metadata information collected from an OleDbDataReader</param>
        /// <param name="sourceTable">OleDbDataReader where the function read the metadata information</param>
        private void ParseForeignKeys(DataTableEx destTable, DataTable sourceTable)
        {
            // A missing source table leaves the destination untouched, which callers see as no
            // foreign keys.
            if (destTable == null || sourceTable == null)
            {
                return;
            }

            // Basic assumptions checking.
            bool validateColumns =
                sourceTable.Columns.Contains("PK_TABLE_NAME") &&
                sourceTable.Columns.Contains("PK_COLUMN_NAME") &&
                sourceTable.Columns.Contains("FK_TABLE_NAME") &&
                sourceTable.Columns.Contains("FK_COLUMN_NAME") &&
                sourceTable.Columns.Contains("FK_NAME");

            // Without all five key columns no row can be mapped, so the whole source is ignored
            // rather than partially read.
            if (!validateColumns)
            {
                return;
            }

            DataRowEx destRow;
            foreach (DataRow row in sourceTable.Rows)
            {
                bool validateRow =
                    !(row["PK_TABLE_NAME"].Equals(DBNull.Value)) &&
                    !(row["PK_COLUMN_NAME"].Equals(DBNull.Value)) &&
                    !(row["FK_TABLE_NAME"].Equals(DBNull.Value)) &&
                    !(row["FK_COLUMN_NAME"].Equals(DBNull.Value)) &&
                    !(row["FK_NAME"].Equals(DBNull.Value));

                // Rows missing any mandatory name are skipped silently; they never reach the
                // destination table.
                if (!validateRow)
                {
                    continue;
                }

                try
                {
                    // Generate a new schema row
                    destRow = destTable.NewRow();
                    destRow["PK_TABLE_NAME"] = (string)(row["PK_TABLE_NAME"]);
                    destRow["PK_COLUMN_NAME"] = (string)(row["PK_COLUMN_NAME"]);
                    // KEY_NAME comes from the source FK_NAME column, and ENABLED is always true
                    // because this source reports no enabled state.
                    destRow["KEY_NAME"] = row["FK_NAME"];
                    destRow["ENABLED"] = true;
                    destRow["FK_TABLE_NAME"] = (string)(row["FK_TABLE_NAME"]);
                    destRow["FK_COLUMN_NAME"] = (string)(row["FK_COLUMN_NAME"]);
                    // Catalog and schema columns are optional in the source; when absent or null
                    // the destination keeps its default value.
                    if (sourceTable.Columns.Contains("PK_TABLE_CATALOG") && !row["PK_TABLE_CATALOG"].Equals(DBNull.Value))
                    {
                        destRow["PK_TABLE_CATALOG"] = (string)(row["PK_TABLE_CATALOG"]);
                    }
                    if (sourceTable.Columns.Contains("PK_TABLE_SCHEMA") && !row["PK_TABLE_SCHEMA"].Equals(DBNull.Value))
                    {
                        destRow["PK_TABLE_SCHEMA"] = (row["PK_TABLE_SCHEMA"]);
                    }
                    if (sourceTable.Columns.Contains("FK_TABLE_CATALOG") && !row["FK_TABLE_CATALOG"].Equals(DBNull.Value))
                    {
                        destRow["FK_TABLE_CATALOG"] = row["FK_TABLE_CATALOG"];
                    }
                    if (sourceTable.Columns.Contains("FK_TABLE_SCHEMA") && !row["FK_TABLE_SCHEMA"].Equals(DBNull.Value))
                    {
                        destRow["FK_TABLE_SCHEMA"] = row["FK_TABLE_SCHEMA"];
                    }
                    destTable.Rows.Add(destRow);
                }
                catch (Exception ex)
                {
                    // A failure on one row, such as a non-string value in a cast, is logged and
                    // only that row is lost.
                    Logger.WriteError(0, ex);
                }
            }
        }
        #endregion
    }
}
