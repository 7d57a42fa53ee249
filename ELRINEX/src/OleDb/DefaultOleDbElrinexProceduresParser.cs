/*
 * Copies stored procedure entries from an OLE DB procedures schema table into the ELRINEX
 * procedures table. ParseProceduresTable checks the source layout and feeds each named row to
 * ParseProcedureRow, which copies name, catalog, schema and description field by field.
 */
using System;
using System.Linq;
using System.Data;
using ELRINEX.Common;

namespace ELRINEX.OleDb {
    /// <summary>
    /// Парсит таблицу для OleDb
    /// </summary>
    internal class DefaultOleDbElrinexProceduresParser : ElrinexProceduresParser {
        
        /// <summary>
        /// Парсит таблицу OleDb
        /// </summary>
        /// <param name="sourceTable">Исходная таблица</param>
        /// <param name="destTable">Целевая таблица</param>
        public override void ParseProceduresTable(DataTable sourceTable, DataTableEx destTable) {
            // A null source or target leaves the target unchanged.
            if (sourceTable == null || destTable == null) {
                return;
            }
            // The three procedure columns must all exist, otherwise nothing is copied; DESCRIPTION
            // is optional.
            bool correctStructure = (sourceTable.Columns.Contains("PROCEDURE_CATALOG")
                                    && sourceTable.Columns.Contains("PROCEDURE_SCHEMA")
                                    && sourceTable.Columns.Contains("PROCEDURE_NAME"));            
            if (correctStructure) {
                foreach (DataRow r in sourceTable.Rows) {
                    // Procedures without a name are skipped.
                    if (!DBNull.Value.Equals(r["PROCEDURE_NAME"])) {
                        DataRowEx newRow = destTable.NewRow();
                        this.ParseProcedureRow(r, newRow);
                        destTable.Rows.Add(newRow);
                    }
                }
            }
        }

        /// <summary>
        /// Парсит строку процедуры OleDb
        /// </summary>
        /// <param name="sourceRow">Исходная строка</param>
        /// <param name="destRow">Целевая строка</param>
        public override void ParseProcedureRow(DataRow sourceRow, DataRowEx destRow) {
            if (sourceRow == null || destRow == null) {
                return;
            }
            // Each field is checked on its own, so a row from a table lacking some columns still
            // gets the fields it has.
            if (sourceRow.Table.Columns.Contains("PROCEDURE_NAME")
                && !DBNull.Value.Equals(sourceRow["PROCEDURE_NAME"])) {
                destRow["PROCEDURE_NAME"] = sourceRow["PROCEDURE_NAME"];
            }
            // Catalog and schema are copied only when the SupportCatalogs and SupportSchemas flags
            // are set; otherwise those fields stay unset even if the source has them.
            if (this.SupportCatalogs
                && sourceRow.Table.Columns.Contains("PROCEDURE_CATALOG") 
                && !DBNull.Value.Equals(sourceRow["PROCEDURE_CATALOG"])) {
                destRow["CATALOG_NAME"] = sourceRow["PROCEDURE_CATALOG"];
            }
            if (this.SupportSchemas
                && sourceRow.Table.Columns.Contains("PROCEDURE_SCHEMA")
                && !DBNull.Value.Equals(sourceRow["PROCEDURE_SCHEMA"])) {
                destRow["SCHEMA_NAME"] = sourceRow["PROCEDURE_SCHEMA"];
            }
            if (sourceRow.Table.Columns.Contains("DESCRIPTION")
                && !DBNull.Value.Equals(sourceRow["DESCRIPTION"])) {
                destRow["DESCRIPTION"] = sourceRow["DESCRIPTION"];
            }
        }
    }
}
