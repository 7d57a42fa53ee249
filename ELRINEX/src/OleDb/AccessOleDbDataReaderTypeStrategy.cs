/*
 * Adjusts a reader schema row for Access before handing it to the OLE DB base strategy. A
 * NumericPrecision or NumericScale equal to INVALID_VALUE is replaced with DBNull, so the base
 * sees no value instead of 255.
 */
using System;
using System.Data;
using System.Data.OleDb;

using ELRINEX.Common;

namespace ELRINEX.OleDb
{
    class AccessOleDbDataReaderTypeStrategy : OleDbDataReaderTypeStrategy
    {
        private const string NUMERIC_PRECISION = "NumericPrecision";
        private const string NUMERIC_SCALE = "NumericScale";
        private const int INVALID_VALUE = 255;

        public AccessOleDbDataReaderTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
            : base(provider, connection) { }

        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            if (sourceRow == null || destRow == null) return;

            // The edits go to a detached copy made with NewRow, so the caller's schema row and
            // table keep their original values.
            DataRow mySourceRow = sourceRow.Table.NewRow();
            for (int i = 0; i < sourceRow.Table.Columns.Count; i++)
            {
                mySourceRow[i] = sourceRow[i];
            }

            // A value is replaced only when the column exists, is not DBNull and equals 255
            // exactly; 254 or 0 pass through unchanged.
            bool isNumericPrecisionInvalidValue =  sourceRow.Table.Columns.Contains(NUMERIC_PRECISION)
            && !DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION])
            && INVALID_VALUE == Convert.ToInt32(sourceRow[NUMERIC_PRECISION]);
            if (isNumericPrecisionInvalidValue)
            {
                mySourceRow[NUMERIC_PRECISION] = DBNull.Value;
            }

            bool isNumericScaleInvalidValue = sourceRow.Table.Columns.Contains(NUMERIC_SCALE)
                && !DBNull.Value.Equals(sourceRow[NUMERIC_SCALE])
                && INVALID_VALUE == Convert.ToInt32(sourceRow[NUMERIC_SCALE]);
            if (isNumericScaleInvalidValue)
            {
                mySourceRow[NUMERIC_SCALE] = DBNull.Value;
            }

            base.FillDataType(mySourceRow, destRow);
        }
    }
}
