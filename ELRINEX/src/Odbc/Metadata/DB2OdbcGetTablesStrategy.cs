/*
 * Lists DB2 tables and views for a catalog and schema through the provider context. GetTables
 * queries the table collection and then the view collection. Both results are passed to
 * ParseTables, which appends them into one table from DataTablesTemplates.CreateTables.
 * ParseTables maps each row's type with ParseElrinexTableTypes and drops rows whose type is
 * switched off on the context or whose name is DBNull. For each remaining row it fills the name,
 * type, catalog and schema columns.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace ELRINEX.Odbc.Metadata
{
    internal class DB2OdbcGetTablesStrategy : IOdbcGetTablesStrategy
    {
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

        /// <summary>
        /// Отображать пользовательские представления.
        /// </summary>
        public bool ShowViews
        {
            get
            {
                return showViews;
            }
            set
            {
                showViews = value;
            }
        }

        /// <summary>
        /// Отображать системные представления.
        /// </summary>
        public bool ShowSystemViews
        {
            get
            {
                return showSystemViews;
            }
            set
            {
                showSystemViews = value;
            }
        }
        #endregion

        OdbcConnection connection;
        OdbcElrinexProvider context;
        /// <summary>
        /// Both default to true; ParseTables reads the context's flags, not these fields.
        /// </summary>
        bool showViews = true;
        bool showSystemViews = true;

        #region Методы

        public DataTableEx GetTables(string catalog, string schema)
        {
            // Checks the context state, not Connection, and throws InvalidOperationException
            // unless it is open.
            if (context == null || context.State != ConnectionState.Open)
            {
                throw new InvalidOperationException();
            }

            DataTableEx result = DataTablesTemplates.CreateTables();
            DataTable buffer;

            // Catalog and schema are passed as the first two restrictions of each query.
            buffer = context.GetSchema(OdbcColumnsNames.DB2_TABLE_COLLECTION, new string[] { catalog, schema });
            ParseTables(buffer, result);

            // Views are appended to the same result after tables, so table rows come first in the
            // output.
            buffer = context.GetSchema(OdbcColumnsNames.DB2_VIEW_COLLECTION, new string[] { catalog, schema });
            ParseTables(buffer, result);

            return result;
        }

        /// <summary>
        /// На основе одной таблицы метаданных СУБД создает другую,
        /// выбрасывая отдельные строки или переименовывая отдельные
        /// колонки и вычисляя содержимое колонок.
        /// </summary>
        /// <param name="sourceTable"> Таблица - источник. </param>
        /// <param name="destTable"> Таблица - приемник (таблица, заполняемая в данном методе). </param>
        private void ParseTables(DataTable sourceTable, DataTableEx destTable)
        {
            foreach (DataRow row in sourceTable.Rows)
            {
                ElrinexTableTypes tableType = ParseElrinexTableTypes(row[OdbcColumnsNames.DB2_TABLE_TYPE]);
                bool appropriateTableType;

                // Нужно ли вносить это значение в таблицу ?
                switch (tableType)
                {
                    case ElrinexTableTypes.Alias:
                        appropriateTableType = context.ShowAliases;
                        break;
                    case ElrinexTableTypes.Synonym:
                        appropriateTableType = context.ShowSynonym;
                        break;
                    case ElrinexTableTypes.SystemTable:
                        appropriateTableType = context.ShowSystemTables;
                        break;
                    case ElrinexTableTypes.SystemView:
                        appropriateTableType = context.ShowSystemViews;
                        break;
                    case ElrinexTableTypes.Table:
                        appropriateTableType = context.ShowTables;
                        break;
                    case ElrinexTableTypes.View:
                        appropriateTableType = context.ShowViews;
                        break;
                    // Types with no flag of their own are always kept.
                    default:
                        appropriateTableType = true;
                        break;
                }

                // есть ли имя таблицы в строке ?
                if (appropriateTableType && !DBNull.Value.Equals(row[OdbcColumnsNames.DB2_TABLE_NAME]))
                {
                    DataRowEx newDataRow = destTable.NewRow();

                    newDataRow["TABLE_NAME"] = row[OdbcColumnsNames.DB2_TABLE_NAME];
                    newDataRow["TABLE_TYPE"] = tableType;
                    // The catalog comes from context.Database, not from the catalog argument or
                    // the source row.
                    newDataRow["CATALOG_NAME"] = context.Database;

                    // есть ли имя схемы в строке ?
                    if (!DBNull.Value.Equals(row[OdbcColumnsNames.DB2_TABLE_SCHEMA]))
                    {
                        // When the schema is DBNull, SCHEMA_NAME is left unset in the new row.
                        newDataRow["SCHEMA_NAME"] = row[OdbcColumnsNames.DB2_TABLE_SCHEMA];
                    }

                    destTable.Rows.Add(newDataRow);
                }
            }
        }

        /// <summary>
        /// Matches string values against the OdbcColumnsNames type constants; an unrecognized
        /// string or a non-string value such as DBNull maps to Table. Example: a row with a DBNull
        /// type becomes Table and is kept only if context.ShowTables is true.
        /// </summary>
        private ElrinexTableTypes ParseElrinexTableTypes(object tableType)
        {
            if (tableType is string)
            {
                if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_SYSTEM_TABLE))
                {
                    return ElrinexTableTypes.SystemTable;
                }
                else if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_SYSTEM_VIEW))
                {
                    return ElrinexTableTypes.SystemView;
                }
                else if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_TABLE))
                {
                    return ElrinexTableTypes.Table;
                }
                else if (tableType.Equals(OdbcColumnsNames.PG_TABLE_TYPE_VIEW))
                {
                    return ElrinexTableTypes.View;
                }
                else
                {
                    return ElrinexTableTypes.Table;
                }
            }
            else
            {
                return ElrinexTableTypes.Table;
            }
        }

        #endregion
    }
}
