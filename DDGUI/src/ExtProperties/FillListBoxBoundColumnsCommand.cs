/*
 * Fills a column entry's list box binding from the database's foreign keys. The override reads the
 * foreign keys of the table named in the access path and, for each key on this column, calls the
 * four-argument overload. That overload writes the data source, the bound column and a display
 * column, which it picks from the bound table's fields. All database calls go through the
 * Connection property, which must be set to an open connection first.
 */
using System;
using System.Collections.Generic;
using DD.GUI;
using DD.GUI.CcsOM;
using DD.GUI.ExtProperties;

namespace DD.GUI.ExtProperties
{
    class FillListBoxBoundColumnsCommand : FillColumnCommand
    {
        /// <summary>
        /// Must be assigned and open before either FillBaseEntry overload runs; otherwise both
        /// throw InvalidOperationException.
        /// </summary>
        private CcdbConnection connection;

        public CcdbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        /// <summary>
        /// The access path needs at least four entries, but only the first three (catalog, schema,
        /// table) are read here.
        /// </summary>
        public override void FillBaseEntry(BaseEntryColumn entry, string[] accessPath)
        {
            if (entry == null || accessPath == null)
            {
                throw new ArgumentNullException();
            }

            if (accessPath.Length < 4)
            {
                throw new ArgumentException();
            }

            if (connection == null || !connection.IsOpen)
            {
                throw new InvalidOperationException();
            }

            List<CcdbForeignKeyRecord> lst = connection.GetForeignKeys(accessPath[0], accessPath[1], accessPath[2]);
            // If several keys match the column, each call overwrites the same three properties, so
            // the last match wins; if none match, the entry is left unchanged.
            foreach (CcdbForeignKeyRecord fk in lst)
            {
                if (fk.FkColumnName.Equals(entry.AccessName))
                {
                    FillBaseEntry(entry, accessPath, fk.FkTableName, fk.PkColumnName);
                }
            }
        }

        public void FillBaseEntry(BaseEntryColumn entry, string[] accessPath, string boundTable, string boundColumn)
        {
            if (connection == null || !connection.IsOpen)
            {
                throw new InvalidOperationException();
            }

            if (entry == null)
            {
                throw new ArgumentNullException();
            }

            if (accessPath == null || accessPath.Length < 0)
            {
                throw new ArgumentNullException();
            }

            ChangeProperty(entry, "input_datasource", boundTable);
            ChangeProperty(entry, "input_boundcolumn", boundColumn);

            // Only the catalog and schema come from the access path; the table is the bound table,
            // not the entry's own table.
            string s = GetTextColumn(accessPath[0], accessPath[1], boundTable, boundColumn);
            ChangeProperty(entry, "input_textcolumn", s);
        }

        /// <summary>
        /// Tries the first text column of the bound table, then the first column whose name differs
        /// from the bound column. For example, with id (Integer, bound) and code (Integer), the
        /// result is "code". It returns an empty string when the table has no columns or has only
        /// the bound column.
        /// </summary>
        private string GetTextColumn(string catalog, string schema, string boundTable, string boundColumn)
        {
            CcdbColumnCollection columns = connection.GetFields(catalog, schema, boundTable);
            string ret = GetFirstText(columns);

            if (ret == null && columns != null && columns.Count > 0)
            {
                foreach (CcdbColumnRecord rec in columns)
                {
                    if (!String.Equals(rec.ColumnName, boundColumn))
                    {
                        ret = rec.ColumnName;
                        break;
                    }
                }
            }

            if (ret == null)
            {
                ret = String.Empty;
            }

            return ret;
        }

        /// <summary>
        /// Returns null rather than an empty string when there is no text column, so that
        /// GetTextColumn can tell it to use its fallback.
        /// </summary>
        private string GetFirstText(CcdbColumnCollection collection)
        {
            if (collection != null)
            {
                foreach (CcdbColumnRecord rec in collection)
                {
                    if (rec.DbType == CcdbDataTypes.CCText)
                    {
                        return rec.ColumnName;
                    }
                }
            }

            return null;
        }
    }
}
