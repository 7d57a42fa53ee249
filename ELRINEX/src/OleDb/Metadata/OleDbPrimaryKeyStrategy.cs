/*
 * Base for OLE DB primary-key strategies. The public constructor rejects a null provider or
 * connection and stores both, exposing them read-only so they cannot change afterward. Subclasses
 * implement GetPrimaryKeys for a catalog, schema and table.
 */
using System;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
  internal abstract class OleDbPrimaryKeyStrategy
  {
    private CommonOleDbElrinexProvider provider;
    private OleDbConnection connection;
      public abstract DataTableEx GetPrimaryKeys(string catalog, string schema, string table);
      public CommonOleDbElrinexProvider Provider
      {
          get { return provider; }
      }

      public OleDbConnection Connection
      {
          get { return connection; }
      }

      public OleDbPrimaryKeyStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
      {
          if (provider == null)
              throw new ArgumentNullException("provider");
          if (connection == null)
              throw new ArgumentNullException("connection");
          this.connection = connection;
          this.provider = provider;
      }
  }
}
