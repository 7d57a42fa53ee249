using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using ELRINEX.OleDb.Metadata;

namespace ELRINEX.OleDb
{
    internal class OleDbDataReaderTypeStrategy : OleDbDataTypeStrategy
    {
        public OleDbDataReaderTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection) 
            : base(provider, connection)
            { }

        #region from TypeStrategy

        /// <summary>
        /// Column names of the schema table that a data reader returns, used to look values up in
        /// sourceRow.
        /// </summary>
        private const string PROVIDER_TYPE = "ProviderType";
        private const string IS_LONG = "IsLong";
        private const string DATA_TYPE = "DataType";
        private const string COLUMN_SIZE = "ColumnSize";
        private const string NUMERIC_PRECISION = "NumericPrecision";
        private const string NUMERIC_SCALE = "NumericScale";
        private const string ALLOW_DBNULL = "AllowDBNull";

        /// <summary>
        /// Fills a type-description row from one row of a data reader's schema table. Each source
        /// column is read only when the column exists and its value is not DBNull, so absent
        /// information leaves the destination field untouched. Null rows are ignored.
        /// </summary>
        public override void FillDataType(DataRow sourceRow, DataRowEx destRow)
        {
            if ( sourceRow == null || destRow == null)
                return;

            //--------------------------------------------------------------------

            if( sourceRow.Table.Columns.Contains(PROVIDER_TYPE) && !DBNull.Value.Equals( sourceRow[ PROVIDER_TYPE ]))
            {
                // DATA_TYPE need parsing and transforming
                // DATA_TYPE is OleDbType enumeration value
                destRow["DATA_TYPE"] = Convert.ToInt32(sourceRow[PROVIDER_TYPE]); 

                // The simple type and the size fields are set only when IsLong is also present. A
                // row with ProviderType but no IsLong gets DATA_TYPE alone.
                if ( sourceRow.Table.Columns.Contains(IS_LONG) && !DBNull.Value.Equals(sourceRow[IS_LONG]))
                {
                    bool IsLong = (bool) sourceRow[IS_LONG];
                            
                    // DATA_TYPE was just stored as a boxed int, so it can be unboxed straight to
                    // OleDbType. Together with IsLong it picks the simple type that drives the
                    // switch below.
                    ElrinexSimpleTypes ELRINEXType = ToSimpleType( (OleDbType) destRow["DATA_TYPE"], IsLong);
                    destRow["CCS_TYPE"] = ELRINEXType;
                            
                    switch (ELRINEXType)
                    {
                        // Booleans get a fixed precision of 1, ignoring any NumericPrecision in
                        // the source.
                        case ElrinexSimpleTypes.CCBoolean: destRow["NUMERIC_PRECISION"] = 1; break;
                        case ElrinexSimpleTypes.CCInteger: 
                            if (sourceRow.Table.Columns.Contains(NUMERIC_PRECISION) && !DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION]))
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[NUMERIC_PRECISION]); 
                            break;
                        case ElrinexSimpleTypes.CCFloat:
                        case ElrinexSimpleTypes.CCSingle: 
                            if (sourceRow.Table.Columns.Contains(NUMERIC_PRECISION) && !DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION]))
                                destRow["NUMERIC_PRECISION"] = Convert.ToInt32(sourceRow[NUMERIC_PRECISION]);
                            if (sourceRow.Table.Columns.Contains(NUMERIC_SCALE) && !DBNull.Value.Equals(sourceRow[NUMERIC_SCALE]))
                                destRow["NUMERIC_SCALE"] = Convert.ToInt32(sourceRow[NUMERIC_SCALE]); 
                            break;
                        // Text and memo types take their length from ColumnSize, stored as a long
                        // in MAX_LENGTH.
                        case ElrinexSimpleTypes.CCText:
                        case ElrinexSimpleTypes.CCMemo:
                            if (sourceRow.Table.Columns.Contains(COLUMN_SIZE) && !DBNull.Value.Equals(sourceRow[COLUMN_SIZE]))
                                destRow["MAX_LENGTH"] = Convert.ToInt64(sourceRow[COLUMN_SIZE]);
                            break;
                        // Date and time types put NumericPrecision into DATE_TIME_PRECISION
                        // instead of NUMERIC_PRECISION.
                        case ElrinexSimpleTypes.CCDateTime:
                        case ElrinexSimpleTypes.CCDate:
                        case ElrinexSimpleTypes.CCTime:
                            if (sourceRow.Table.Columns.Contains(NUMERIC_PRECISION) && !DBNull.Value.Equals(sourceRow[NUMERIC_PRECISION]))
                                destRow["DATE_TIME_PRECISION"] = Convert.ToInt64(sourceRow[NUMERIC_PRECISION]);
                            break;
                    }
                 }
            }

            if ( sourceRow.Table.Columns.Contains(DATA_TYPE) && !DBNull.Value.Equals(sourceRow[DATA_TYPE]))
            {
                // The DataType value is turned into its type name and resolved case-insensitively.
                // A name that does not resolve gives null rather than an exception.
                destRow["NATIVE_TYPE"] = Type.GetType(sourceRow[DATA_TYPE].ToString(), false, true);
            }

            // Copied without conversion, as the schema table's own boolean.
            if ( sourceRow.Table.Columns.Contains(ALLOW_DBNULL) && !DBNull.Value.Equals(sourceRow[ALLOW_DBNULL]))
                destRow["IS_NULLABLE"] = sourceRow[ALLOW_DBNULL];
                
        }
        #endregion

        
        /// <summary>
        /// No type dictionary is supplied; this strategy relies only on the schema-table row given
        /// to FillDataType.
        /// </summary>
        protected override DataTable GetDataTypeDictionary()
        {
            return null;
        }
       

    }
}
