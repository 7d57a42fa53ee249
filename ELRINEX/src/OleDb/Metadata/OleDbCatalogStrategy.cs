/*
 * Base for OLE DB catalog strategies. It requires both a provider and a connection at
 * construction, rejecting null for either, and exposes them read-only so they stay fixed for the
 * strategy's lifetime. Subclasses list the catalogs and report whether the database supports
 * catalogs.
 */
using System;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
  internal abstract class OleDbCatalogStrategy
  {
    private CommonOleDbElrinexProvider provider;
    private OleDbConnection connection;

    public abstract DataTableEx GetCatalogs();
    public abstract bool DbSupportCatalogs();

    public CommonOleDbElrinexProvider Provider
    {
      get { return provider; }
    }

    public OleDbConnection Connection
    {
      get { return connection; }
    }

    public OleDbCatalogStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
    {
      if (provider == null)
        throw new ArgumentNullException("provider");
      if (connection == null)
        throw new ArgumentNullException("connection");
      this.provider = provider;
      this.connection = connection;
    }
  }
}
