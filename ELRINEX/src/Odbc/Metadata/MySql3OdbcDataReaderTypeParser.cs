/*
 * Adjusts one column schema row before passing it to the inherited FillDataType. It copies the
 * source row into a new row of the same table, then changes only the copy. A numeric scale of zero
 * becomes DBNull. A column size of -1 becomes 65535 when the provider type is OdbcType.Text. The
 * caller's row is never changed.
 */
namespace ELRINEX.Odbc.Metadata
{
    using System;
    using System.Data;
    using System.Data.Odbc;

    /// <summary>
    /// It parses MySql3 ODBC reader.
    /// </summary>
    internal class MySql3OdbcDataReaderTypeParser : OdbcDataReaderTypesStrategy
    {
        /// <summary>
        /// Empty value.
        /// </summary>
        private const short EMPTY_VALUE = 0;

        /// <summary>
        /// Invalid column size value.
        /// </summary>
        private const int INVALID_COLUMN_SIZE_VALUE = -1;

        /// <summary>
        /// Text column size.
        /// </summary>
        private const int TEXT_COLUMN_SIZE = 65535;

        /// <summary>
        /// Initializes a new instance of the MySql3OdbcDataReaderTypeParser class.
        /// </summary>        
        /// <param name="types">Cached data types table.</param>
        public MySql3OdbcDataReaderTypeParser(DataTable types)
            : base(types)
        {
        }

        /// <inheritdoc/>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            // With no source row the base class is not called, so the destination row keeps its
            // current values.
            if (sourceRow == null)
            {
                return;
            }

            // NewRow gives a detached row with the same columns, so the changes below never touch
            // the caller's row or add a row to its table.
            DataRow proxySourceRow = sourceRow.Table.NewRow();
            for (int index = 0; index < sourceRow.Table.Columns.Count; index++)
            {
                proxySourceRow[index] = sourceRow[index];
            }

            // Each condition guards the next. The column must exist and hold a value before the
            // cast, and that value must be a short or the cast throws.
            bool fixNumericScale = sourceRow.Table.Columns.Contains(NUMERIC_SCALE)
                && !DBNull.Value.Equals(sourceRow[NUMERIC_SCALE])
                && EMPTY_VALUE == (short)sourceRow[NUMERIC_SCALE];
            if (fixNumericScale)
            {
                proxySourceRow[NUMERIC_SCALE] = DBNull.Value;
            }

            // Example: COLUMN_SIZE -1 with PROVIDER_TYPE OdbcType.Text becomes 65535. COLUMN_SIZE
            // -1 with OdbcType.VarChar stays -1.
            bool invalidColumnSize = sourceRow.Table.Columns.Contains(COLUMN_SIZE)
                && !DBNull.Value.Equals(sourceRow[COLUMN_SIZE])
                && INVALID_COLUMN_SIZE_VALUE == (int)sourceRow[COLUMN_SIZE];
            bool isProviderSqlTypeText = sourceRow.Table.Columns.Contains(PROVIDER_TYPE)
                && !DBNull.Value.Equals(sourceRow[PROVIDER_TYPE])
                && OdbcType.Text == (OdbcType)sourceRow[PROVIDER_TYPE];
            if (invalidColumnSize)
            {
                if (isProviderSqlTypeText)
                {
                    proxySourceRow[COLUMN_SIZE] = TEXT_COLUMN_SIZE;
                }
            }

            // The base class receives the adjusted copy, not the caller's row.
            base.FillDataType(proxySourceRow, destRow);
        }
    }
}
