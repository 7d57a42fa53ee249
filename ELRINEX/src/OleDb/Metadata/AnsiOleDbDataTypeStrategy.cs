/*
 * Fills a column row's type fields from an OLE DB source row. The ANSI type code and column flags
 * are looked up through GetDataTypeInfo. The matched provider type then yields DATA_TYPE, CCS_TYPE
 * and NATIVE_TYPE, and the simple type decides which length and precision columns are copied.
 * IS_NULLABLE is copied whether or not the lookup succeeds. GetDataTypeDictionary returns null
 * here, so this class supplies no type dictionary of its own.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata {
  internal class AnsiOleDbDataTypeStrategy : OleDbDataTypeStrategy {

    #region Constructors

    public AnsiOleDbDataTypeStrategy( CommonOleDbElrinexProvider provider,
          OleDbConnection connection )
          :
          base( provider, connection ) {
    }

    public AnsiOleDbDataTypeStrategy( CommonOleDbElrinexProvider provider,
          OleDbConnection connection, DataTable dbtypes )
          :
          base( provider, connection, dbtypes ) { }

    #endregion

    #region IOleDbDataTypeStrategy Members

    public override void FillDataType( DataRow sourceRow,
          DataRowEx destRow ) {

      // Null rows or a missing type table leave the destination untouched, IS_NULLABLE included.
      if (sourceRow == null || destRow == null)
        return;

      if (DataTypes == null)
        return;

      // The lookup needs both the ANSI type and the flags present and non-null; otherwise only
      // IS_NULLABLE is copied.
      bool fill = sourceRow.Table.Columns.Contains( OleDbConst.ANSI_DATA_TYPE ) &&
                  sourceRow.Table.Columns.Contains( OleDbConst.ANSI_DATA_TYPE_COLUMN_FLAGS ) &&
                  !DBNull.Value.Equals( sourceRow[ OleDbConst.ANSI_DATA_TYPE ] ) &&
                  !DBNull.Value.Equals( sourceRow[ OleDbConst.ANSI_DATA_TYPE_COLUMN_FLAGS ] );

      if (fill) {
        // Convert accepts any boxed numeric type; the flags are widened to long.
        DataRow dtRow = GetDataTypeInfo(
              Convert.ToInt32( sourceRow[ OleDbConst.ANSI_DATA_TYPE ] ),
              Convert.ToInt64( sourceRow[ OleDbConst.ANSI_DATA_TYPE_COLUMN_FLAGS ] ) );

        // When no matching type row is found, the type columns stay unset.
        if (dtRow != null) {
          // The provider DBTYPE cell is unboxed directly, so it must hold an Int32.
          int provType = (int)dtRow[ OleDbConst.ANSI_DATA_TYPE_PROVIDER_DBTYPE ];
          destRow[ "DATA_TYPE" ] = (int)ToCCSOleDbType( (OleDbType)provType );
          destRow[ "CCS_TYPE" ] = ToSimpleType( (OleDbType)provType,
                (bool)dtRow[ OleDbConst.ANSI_DATA_TYPE_IS_LONG ] );
          // With throwOnError false, an unknown type name gives null rather than an exception.
          destRow[ "NATIVE_TYPE" ] = Type.GetType( (string)dtRow[ OleDbConst.ANSI_DATA_TYPE_DT ],
                false, false );
          // The CCS_TYPE just written is read back to choose the details to copy; unlisted simple
          // types get none.
          switch ((ElrinexSimpleTypes)destRow[ "CCS_TYPE" ]) {
            case ElrinexSimpleTypes.CCInteger:
              if (sourceRow.Table.Columns.Contains( "NUMERIC_PRECISION" ) &&
                    !DBNull.Value.Equals( sourceRow[ "NUMERIC_PRECISION" ] ))
                destRow[ "NUMERIC_PRECISION" ] = sourceRow[ "NUMERIC_PRECISION" ];
              break;
            case ElrinexSimpleTypes.CCFloat:
            case ElrinexSimpleTypes.CCSingle:
              if (sourceRow.Table.Columns.Contains( "NUMERIC_PRECISION" ) &&
                    !DBNull.Value.Equals( sourceRow[ "NUMERIC_PRECISION" ] ))
                destRow[ "NUMERIC_PRECISION" ] = sourceRow[ "NUMERIC_PRECISION" ];

              if (sourceRow.Table.Columns.Contains( "NUMERIC_SCALE" ) &&
                    !DBNull.Value.Equals( sourceRow[ "NUMERIC_SCALE" ] ))
                destRow[ "NUMERIC_SCALE" ] = Convert.ToInt32( sourceRow[ "NUMERIC_SCALE" ] );
              break;
            case ElrinexSimpleTypes.CCText:
            case ElrinexSimpleTypes.CCMemo:
              if (sourceRow.Table.Columns.Contains( "CHARACTER_MAXIMUM_LENGTH" ) &&
                    !DBNull.Value.Equals( sourceRow[ "CHARACTER_MAXIMUM_LENGTH" ] ))
                destRow[ "MAX_LENGTH" ] = sourceRow[ "CHARACTER_MAXIMUM_LENGTH" ];
              if (sourceRow.Table.Columns.Contains( "CHARACTER_OCTET_LENGTH" ) &&
                    !DBNull.Value.Equals( sourceRow[ "CHARACTER_OCTET_LENGTH" ] ))
                destRow[ "OCTET_LENGTH" ] = sourceRow[ "CHARACTER_OCTET_LENGTH" ];
              break;
            case ElrinexSimpleTypes.CCDateTime:
            case ElrinexSimpleTypes.CCDate:
            case ElrinexSimpleTypes.CCTime:
              if (sourceRow.Table.Columns.Contains( "DATETIME_PRECISION" ) &&
                    !DBNull.Value.Equals( sourceRow[ "DATETIME_PRECISION" ] ))
                destRow[ "DATE_TIME_PRECISION" ] = sourceRow[ "DATETIME_PRECISION" ];
              break;
            case ElrinexSimpleTypes.CCBoolean:
              // Booleans get precision 1 whatever the source says.
              destRow[ "NUMERIC_PRECISION" ] = 1;
              break;
          }
        }
      }

      if (sourceRow.Table.Columns.Contains( "IS_NULLABLE" ) &&
            !DBNull.Value.Equals( sourceRow[ "IS_NULLABLE" ] ))
        destRow[ "IS_NULLABLE" ] = sourceRow[ "IS_NULLABLE" ];

    }

    protected override DataTable GetDataTypeDictionary() {
      return null;
    }

    #endregion

  }
}
