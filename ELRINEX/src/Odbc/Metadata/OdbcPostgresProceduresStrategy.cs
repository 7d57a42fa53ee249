/*
 * Lists procedures by reading the Postgres procedure schema collection through the provider,
 * restricted by catalog and schema, and copying each named row into the Procedures template. The
 * catalog column comes from the provider's current database, not from the source row.
 */
using System;
using System.Data.Odbc;
using System.Data;


namespace ELRINEX.Odbc.Metadata {
  internal class OdbcPostgresProceduresStrategy : OdbcProceduresStrategy {
    public OdbcPostgresProceduresStrategy( OdbcElrinexProvider provider )
      : base( provider ) { }

    #region IOdbcProceduresStrategy Members
    public override DataTableEx GetProcedures( string catalog, string schema ) {

      if (Provider.State != ConnectionState.Open)
        throw new InvalidOperationException();

      // The restrictions are passed in catalog, schema order.
      DataTable buffer = Provider.GetSchema( OdbcColumnsNames.PG_PROCEDURE_COLLECTION, new string[] { catalog, schema } );

      DataTableEx proceduresCollection = DataTablesTemplates.CreateProcedures();

      foreach (DataRow bufferRow in buffer.Rows) {
        // Rows without a procedure name are skipped.
        if (!DBNull.Value.Equals( bufferRow[ OdbcColumnsNames.PG_PROCEDURE_NAME ] )) {
          DataRowEx procKeeperRow = proceduresCollection.NewRow();

          procKeeperRow[ "CATALOG_NAME" ] = Provider.Database;
          if (!DBNull.Value.Equals( bufferRow[ OdbcColumnsNames.PG_PROCEDURE_SCHEMA ] ))
            procKeeperRow[ "SCHEMA_NAME" ] = bufferRow[ OdbcColumnsNames.PG_PROCEDURE_SCHEMA ];

          procKeeperRow[ "PROCEDURE_NAME" ] = bufferRow[ OdbcColumnsNames.PG_PROCEDURE_NAME ];

          if (!DBNull.Value.Equals( bufferRow[ OdbcColumnsNames.PG_PROCEDURE_TYPES ] ))
            procKeeperRow[ "PROCEDURE_TYPE" ] = bufferRow[ OdbcColumnsNames.PG_PROCEDURE_TYPES ].ToString();

          // The description is copied as is, DBNull included.
          procKeeperRow[ "DESCRIPTION" ] = bufferRow[ OdbcColumnsNames.PG_PROCEDURE_DESCRIPTION ];

          proceduresCollection.Rows.Add( procKeeperRow );
        }
      }

      return proceduresCollection;
    }
    #endregion
  }
}
