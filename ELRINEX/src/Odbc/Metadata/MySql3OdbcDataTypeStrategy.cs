using System;
using System.Data;
using System.Data.Odbc;

namespace ELRINEX.Odbc.Metadata
{
    /// <summary>
    /// Parses data types and fills column records for MySql v.3.23.51 .
    /// </summary>
    internal class MySql3OdbcDataTypeStrategy : OdbcDataTypeStrategy
    {
        /// <summary>
        /// MyODBC reports a column size of 0 or less, or null, for some columns. Those values are
        /// replaced from the type collection.
        /// </summary>
        private const Int32 WRONG_SIZE_VALUE = 0;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MySql3OdbcDataTypeStrategy()
            : base()
        {
        }

        /// <summary>
        /// Constructor. Initializes the object.
        /// </summary>
        /// <param name="connection">ADO.NET connection object.</param>
        public MySql3OdbcDataTypeStrategy(OdbcConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Constructor. Initializes the object.
        /// </summary>
        /// <param name="connection">ADO.NET connection object.</param>
        /// <param name="dataTypes">Data types collection.</param>
        public MySql3OdbcDataTypeStrategy(OdbcConnection connection, DataTable dataTypes)
            : base(connection, dataTypes)
        {
        }

        /// <summary>
        /// Fills data type related column attributes,
		/// included the fix for wrog octet length and column size
		/// attributes, which MyODBC provides.
        /// </summary>
        /// <infrastructure>
        /// This tries to find an appropriate source for values
        /// for ELRINEX columns in the following sequence:
		/// 1) Test if weird length attributes must be fixed.
		/// 2) If needed, get right length attrs from data types collection.
		/// 3) Perform standard actions.
        /// </infrastructure>
        /// <param name="sourceRow">Source data row with ODBC attributes.</param>
        /// <param name="destRow">Destination data row with ElriNex column attributes.</param>
        /// <exception cref="ArgumentException">Thrown when destRow does not contain necessary columns.</exception>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            if (sourceRow == null || destRow == null)
                return;

            // fix weird length values
			if (DataTypes != null)
			{
				// Each fix applies only when the source table has that column and its value is
				// null or not positive.
				bool fixColumnSize = sourceRow.Table.Columns.Contains(DC_COLUMN_SIZE) && 
                    (DBNull.Value.Equals(sourceRow[DC_COLUMN_SIZE]) || 0 >= Convert.ToInt32(sourceRow[DC_COLUMN_SIZE])); 
                bool fixCharOctetLength = sourceRow.Table.Columns.Contains(DC_CHAR_OCTET_LENGTH) &&
						(DBNull.Value.Equals(sourceRow[DC_CHAR_OCTET_LENGTH]) || 0 >= Convert.ToInt32(sourceRow[DC_CHAR_OCTET_LENGTH]));

				if (fixColumnSize || fixCharOctetLength)
				{
					// This writes into sourceRow itself, so callers see the corrected lengths
					// after the call. Both lengths take the type's ColumnSize. If no type row
					// matches, the bad values pass through to the base method unchanged.
					DataRow dataTypeRow = this.FindDataTypeRow(sourceRow);

					if (dataTypeRow != null && fixColumnSize)
						sourceRow[DC_COLUMN_SIZE] = Convert.ToInt32(dataTypeRow[DT_COLUMN_SIZE]);
					
					if (dataTypeRow != null && fixCharOctetLength)
						sourceRow[DC_CHAR_OCTET_LENGTH] = Convert.ToInt32(dataTypeRow[DT_COLUMN_SIZE]);
				}
			}

			// The base method runs after the fixes so that GetMaxLength and the octet length see
			// the corrected values.
			base.FillDataType(sourceRow, destRow);
		}
	}
}
