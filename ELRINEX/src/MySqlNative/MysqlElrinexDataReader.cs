/*
 * Adapts a MySqlDataReader to the ElrinexDataReader contract. The wrapped reader is returned as
 * InternalDbDataReader, so the base class forwards navigation and every typed getter to it, while
 * this class builds the schema and fills tables. GetSchemaTable takes the ADO.NET schema table of
 * the MySQL reader, and ParseColumns turns each of its rows into a row of the Elrinex columns
 * template. It gets a simple type from the provider and falls back to the type dictionary when a
 * size is missing. The fill methods call FillTableSchema first when the target table has no
 * columns, then copy records from the current result set. All reads advance the one wrapped
 * reader, so records a fill consumes are not seen by later Read calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using ELRINEX.Common;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative
{
    /// <summary>
    /// <see cref="ElrinexDataReader"/> internal implementation for the native MySQL provider.
    /// </summary>
    internal class MySqlElrinexDataReader : ELRINEX.Common.ElrinexDataReader
    {
        /// <summary>
        /// Every base-class getter and every fill loop advances this reader. It is set once in the
        /// constructor and never reassigned, so it is never null afterwards.
        /// </summary>
        private MySqlDataReader wrappedReader;

        public MySql.Data.MySqlClient.MySqlDataReader WrappedReader
        {
            get { return wrappedReader; }
        }

        /// <summary>
        /// Used only to map a MySQL type code and IsLong flag to a simple type in ParseColumns.
        /// </summary>
        private MySqlNativeElrinexProvider provider;

        /// <summary>
        /// Provider type information that GetTypeInfo filters by ProviderDbType when the MySQL
        /// schema lacks a size or precision.
        /// </summary>
        private DataTableEx typeDictionary;

        public DataTableEx TypeDictionary
        {
            get { return typeDictionary; }
        }

        /// <summary>
        /// All three arguments are required, and a null one throws ArgumentNullException naming it.
        /// Later members therefore use the fields without checking them.
        /// </summary>
        public MySqlElrinexDataReader(MySqlDataReader wrappedReader, MySqlNativeElrinexProvider provider,
            DataTableEx typeDictionary)
        {
            if (wrappedReader == null)
            {
                throw new ArgumentNullException("wrappedReader");
            }
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            if (typeDictionary == null)
            {
                throw new ArgumentNullException("typeDictionary");
            }
            this.wrappedReader = wrappedReader;
            this.provider = provider;
            this.typeDictionary = typeDictionary;
        }

        #region IElrinexDataReader methods

        /// <summary>
        /// Returning the wrapped reader here is what makes the inherited Read, Close, NextResultset
        /// and typed getters act on the MySQL reader.
        /// </summary>
        protected override System.Data.Common.DbDataReader InternalDbDataReader
        {
            get { return wrappedReader; }
        }

        /// <summary>
        /// <see cref="IElrinexDataReader.GetSchemaTable"/>.
        /// </summary>
        /// <returns><para>Returns scheme with datailed information about columns of the wrapped MySQL reader.</para>
        /// <para>It contains datatypes, number scales and precesions, types of binary datatypes (Memo/Long text), etc.</para>
        /// <para>It may use the metadata information.</para></returns>
        public override DataTableEx GetSchemaTable()
        {
            // Starts from the empty Elrinex columns template. If the MySQL schema is null or lacks
            // an expected column, ParseColumns adds nothing and the caller gets an empty table
            // rather than null.
            DataTableEx result = DataTablesTemplates.CreateColumns();

            System.Data.DataTable wrapped = wrappedReader.GetSchemaTable();
            ParseColumns(wrapped, result);
            return result;
        }

        /// <summary>
        /// <see cref="IElrinexDataReader.Dispose()"/>.
        /// </summary>
        public override void Dispose()
        {
            // Only the wrapped MySQL reader is disposed; the provider and the type dictionary are
            // not touched.
            wrappedReader.Dispose();
        }

        /// <summary>
        /// <see cref="IElrinexDataReader.FillTableData(DataTableEx)"/>.
        /// </summary>
        public override void FillTableData(DataTableEx table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            // A table with no columns gets its schema from FillTableSchema, which calls
            // GetSchemaTable. A table that already has columns is filled by position, with column
            // i taking field i of the reader.
            if (table.Columns.Count == 0)
            {
                FillTableSchema(table);
            }

            while (wrappedReader.Read())
            {
                DataRowEx row = table.NewRow();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Handles a table with more columns than the current result set has fields;
                    // those extra cells are left at their default.
                    if (wrappedReader.FieldCount > i)
                    {
                        object value = wrappedReader.GetValue(i);
                        // A value is stored only when its runtime type equals the column's
                        // NativeType. A database NULL arrives as DBNull, so a NULL cell stays
                        // unset, as does any cell of a differing type.
                        if (table.Columns[i].NativeType.Equals(value.GetType()))
                        {
                            row[i] = value;
                        }
                    }
                }
                // A row is added for every record read, even when none of its cells matched.
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// <see cref="IElrinexDataReader.FillTableData(DataTableEx, int)"/>.
        /// </summary>
        public override void FillTableData(DataTableEx table, int rows)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (table.Columns.Count == 0)
            {
                FillTableSchema(table);
            }

            int rowsfilled = 0;
            // The count is tested before Read, so no record is consumed past the limit. With rows
            // = 2 and five records left, two rows are added and the next Read moves to the third
            // record. A rows value of zero or less reads nothing.
            while ( ( rowsfilled < rows ) && wrappedReader.Read())
            {
                ++rowsfilled;

                DataRowEx row = table.NewRow();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (wrappedReader.FieldCount > i)
                    {
                        object value = wrappedReader.GetValue(i);
                        if (table.Columns[i].NativeType.Equals(value.GetType()))
                        {
                            row[i] = value;
                        }
                    }
                }
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// <see cref="IElrinexDataReader.FillTableDataReduced(DataTableEx,int)"/>.
        /// </summary>
        public override void FillTableDataReduced(DataTableEx table, int maxSize)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (table.Columns.Count == 0)
            {
                FillTableSchema(table);
            }

            // Reads all remaining records the same way as FillTableData(DataTableEx), including
            // the NativeType check on each cell.
            while (wrappedReader.Read())
            {
                DataRowEx row = table.NewRow();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (wrappedReader.FieldCount > i)
                    {
                        object value = wrappedReader.GetValue(i);
                        if (table.Columns[i].NativeType.Equals(value.GetType()))
                        {
                            row[i] = value;
                        }
                    }
                }
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// <see cref="IElrinexDataReader.FillTableDataReduced(DataTableEx,int,int)"/>.
        /// </summary>
        public override void FillTableDataReduced(DataTableEx table, int maxSize, int rows)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (table.Columns.Count == 0)
            {
                FillTableSchema(table);
            }

            int rowsfilled = 0;
            // As in FillTableData(DataTableEx, int), the limit is tested before Read, so the
            // reader does not advance past the requested row count.
            while ((rowsfilled < rows) && wrappedReader.Read())
            {
                ++rowsfilled;

                DataRowEx row = table.NewRow();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (wrappedReader.FieldCount > i)
                    {
                        object value = wrappedReader.GetValue(i);
                        if (table.Columns[i].NativeType.Equals(value.GetType()))
                        {
                            row[i] = value;
                        }
                    }
                }
                table.Rows.Add(row);
            }
        }

        #endregion

        #region protected methods
        /// <summary>
        /// Converts DataTable filled in accordance with the provider columns scheme.
        /// </summary>
        /// <param name="sourceTable">Provider scheme DataTable filled in with columns information.</param>
        /// <param name="destTable">Scheme DataTable to fill in with converted columns information.</param>
        private void ParseColumns(System.Data.DataTable sourceTable, DataTableEx destTable)
        {
            // A null table on either side makes this a no-op.
            if (sourceTable == null || destTable == null)
            {
                return;
            }
            // All nine ADO.NET schema columns read below must be present. If any is missing,
            // nothing is copied and destTable stays as the empty template.
            bool baseCheck = sourceTable.Columns.Contains("ColumnName")
                && sourceTable.Columns.Contains("ColumnOrdinal")
                && sourceTable.Columns.Contains("ColumnSize")
                && sourceTable.Columns.Contains("NumericPrecision")
                && sourceTable.Columns.Contains("NumericScale")
                && sourceTable.Columns.Contains("DataType")
                && sourceTable.Columns.Contains("ProviderType")
                && sourceTable.Columns.Contains("IsExpression")
                && sourceTable.Columns.Contains("IsLong");
            if (!baseCheck)
            {
                return;
            }

            // Names assigned so far in this schema, used to make each COLUMN_NAME unique.
            List<string> resolvedNames = new List<string>();

            foreach (System.Data.DataRow row in sourceTable.Rows)
            {
                try
                {
                    DataRowEx rowToAdd = destTable.NewRow();

                    String name = (String)row["ColumnName"];
                    
                    // A repeated name gets the smallest free numeric suffix. For columns id, id,
                    // id the result is id, id1, id2: the third finds id1 taken and stops at id2. A
                    // name is recorded even if its row later fails, so a following duplicate still
                    // gets a suffix.
                    if (resolvedNames.Contains(name))
                    {
                        uint eq = 0;
                        while (resolvedNames.Contains(name + (++eq).ToString()));
                        name += eq.ToString();
                    }
                    
                    resolvedNames.Add(name);

                    rowToAdd["COLUMN_NAME"] = name;
                    // ColumnOrdinal and ProviderType go through Convert rather than a cast, so any
                    // boxed numeric type is accepted.
                    rowToAdd["ORDINAL_POSITION"] =
                        Convert.ToUInt64(row["ColumnOrdinal"]);
                    rowToAdd["DATA_TYPE"] =
                        Convert.ToInt32(row["ProviderType"]);
                    // The provider maps the MySQL type code and the IsLong flag to a simple type,
                    // with a DBNull IsLong treated as false. The switch below uses that simple
                    // type to choose which size field to fill.
                    rowToAdd["CCS_TYPE"] = provider.ToSimpleType(
                        (int)rowToAdd["DATA_TYPE"],
                        (!row["IsLong"].Equals(DBNull.Value)) ? (bool)row["IsLong"] : false);
                    rowToAdd["NATIVE_TYPE"] = row["DataType"];

                    switch ((ElrinexSimpleTypes)rowToAdd["CCS_TYPE"])
                    {
                        case ElrinexSimpleTypes.CCInteger:
                            // Precision comes from the first available source: a nonzero
                            // NumericPrecision, else ColumnSize, else the type dictionary's
                            // ColumnSize for this type code. For example, NumericPrecision 0 with
                            // ColumnSize 11 gives 11. The (int) casts unbox, so a precision stored
                            // as another numeric type throws, and the catch below drops the
                            // column.
                            if ((row["NumericPrecision"].Equals(DBNull.Value)
                                || ((int)row["NumericPrecision"] == 0))
                                && (row["ColumnSize"].Equals(DBNull.Value)))
                            {
                                System.Data.DataRow typeInfo =
                                    GetTypeInfo((int)rowToAdd["DATA_TYPE"],
                                    (row["IsLong"].Equals(DBNull.Value)) ? false : (bool)row["IsLong"]);
                                if (typeInfo != null)
                                    rowToAdd["NUMERIC_PRECISION"] =
                                        Convert.ToInt32(typeInfo["ColumnSize"]);
                            }
                            else if ((row["NumericPrecision"].Equals(DBNull.Value)
                                || ((int)row["NumericPrecision"] == 0))
                                && (!row["ColumnSize"].Equals(DBNull.Value)))
                            {
                                rowToAdd["NUMERIC_PRECISION"] = Convert.ToInt32(row["ColumnSize"]);
                            }
                            else
                            {
                                rowToAdd["NUMERIC_PRECISION"] =
                                    Convert.ToInt32(row["NumericPrecision"]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle:
                            // Uses the same precision order as integers. A non-null NumericScale
                            // is copied as well; otherwise NUMERIC_SCALE stays unset.
                            if ((row["NumericPrecision"].Equals(DBNull.Value)
                                || ((int)row["NumericPrecision"] == 0))
                                && (row["ColumnSize"].Equals(DBNull.Value)))
                            {
                                System.Data.DataRow typeInfo =
                                    GetTypeInfo((int)rowToAdd["DATA_TYPE"],
                                    (row["IsLong"].Equals(DBNull.Value)) ? false : (bool)row["IsLong"]);
                                if (typeInfo != null)
                                    rowToAdd["NUMERIC_PRECISION"] =
                                        Convert.ToInt32(typeInfo["ColumnSize"]);
                            }
                            else if ((row["NumericPrecision"].Equals(DBNull.Value)
                                || ((int)row["NumericPrecision"] == 0))
                                && (!row["ColumnSize"].Equals(DBNull.Value)))
                            {
                                rowToAdd["NUMERIC_PRECISION"] = Convert.ToInt32(row["ColumnSize"]);
                            }
                            else
                            {
                                rowToAdd["NUMERIC_PRECISION"] =
                                    Convert.ToInt32(row["NumericPrecision"]);
                            }

                            if (!row["NumericScale"].Equals(DBNull.Value))
                            {
                                rowToAdd["NUMERIC_SCALE"] =
                                    Convert.ToInt32(row["NumericScale"]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCText:
                        case ElrinexSimpleTypes.CCMemo:
                            // A ColumnSize of DBNull or -1 gives no usable length, so MAX_LENGTH
                            // is taken from the type dictionary. If no dictionary entry matches,
                            // MAX_LENGTH stays unset.
                            if (row["ColumnSize"].Equals(DBNull.Value) || ((int)row["ColumnSize"] == -1))
                            {
                                System.Data.DataRow typeInfo =
                                    GetTypeInfo((int)rowToAdd["DATA_TYPE"],
                                    (row["IsLong"].Equals(DBNull.Value)) ? false : (bool)row["IsLong"]);
                                if (typeInfo != null)
                                    rowToAdd["MAX_LENGTH"] =
                                        Convert.ToInt64(typeInfo["ColumnSize"]);
                            }
                            else
                            {
                                rowToAdd["MAX_LENGTH"] = Convert.ToInt64(row["ColumnSize"]);
                            }                            
                            break;
                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            // Without ColumnSize, the precision comes from the type dictionary.
                            // With ColumnSize and no NumericPrecision, ColumnSize is used. When
                            // both are present, DATE_TIME_PRECISION is left unset.
                            if (row["ColumnSize"].Equals(DBNull.Value))
                            {
                                System.Data.DataRow typeInfo =
                                   GetTypeInfo((int)rowToAdd["DATA_TYPE"],
                                   (row["IsLong"].Equals(DBNull.Value)) ? false : (bool)row["IsLong"]);
                                if (typeInfo != null)
                                    rowToAdd["DATE_TIME_PRECISION"] =
                                        Convert.ToInt64(typeInfo["ColumnSize"]);
                            }
                            else if (row["NumericPrecision"].Equals(DBNull.Value)
                                    && !row["ColumnSize"].Equals(DBNull.Value))
                            {
                                rowToAdd["DATE_TIME_PRECISION"] = Convert.ToInt32(row["ColumnSize"]);
                            }
                            break;
                        case ElrinexSimpleTypes.CCBoolean:
                            // Booleans get a fixed precision of 1; simple types outside the listed
                            // cases get no size fields.
                            rowToAdd["NUMERIC_PRECISION"] = 1;
                            break; 
                    }
                    // IS_EXPRESSION is written only when the source value is not DBNull.
                    if (!row["IsExpression"].Equals(DBNull.Value))
                    {
                        rowToAdd["IS_EXPRESSION"] = (bool)row["IsExpression"];
                    }

                    destTable.Rows.Add(rowToAdd);
                }
                catch (Exception e)
                {
                    // A column that fails conversion is logged and skipped. The result can then
                    // hold fewer rows than the reader has columns, while the remaining rows keep
                    // their source ordinals.
                    Logger.WriteError(0, e);
                }
            }
        }

        /// <summary>
        /// Returns the first type-dictionary row whose ProviderDbType equals the given code, or
        /// null when none matches.
        /// </summary>
        private System.Data.DataRow GetTypeInfo(int providerType, bool isLong)
        {
            if (typeDictionary == null)
            {
                return null;
            }

            System.Data.DataTable unwrappedTable = typeDictionary.UnWrap();

            // The filter is set on the view of the table that UnWrap returns and is not reset
            // afterwards.
            unwrappedTable.DefaultView.RowFilter = String.Format("{0} = {1}", "ProviderDbType",
                providerType.ToString());
            if (unwrappedTable.DefaultView.Count > 0)
            {
                return unwrappedTable.DefaultView[0].Row;
            }
            return null;
        }

        #endregion
    }
}
