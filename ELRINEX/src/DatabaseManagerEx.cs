using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using ELRINEX.Common;
using ELRINEX.MySqlNative;
using ELRINEX.Odbc;
using ELRINEX.OleDb;

namespace ELRINEX
{
	/// <summary>
	/// Creates the providers by connection type and keeps those it created until removed.
	/// </summary>
	public class DatabaseManagerEx
	{
		private List<IDbProvider> providers = new List<IDbProvider>();

		/// <summary>
		/// Creates a provider, not yet open, for the connection string. OleDb needs the OLE DB
		/// runtime of Windows.
		/// </summary>
		public IDbProvider Add(ConnectionType connectionType, string name, string connectionString)
		{
			IDbProvider provider;
			switch (connectionType)
			{
				case ConnectionType.Odbc:
					provider = new OdbcElrinexProvider(name, connectionString);
					break;
				case ConnectionType.MySqlNative:
					provider = new MySqlNativeElrinexProvider(new MySqlConnection(), name);
					break;
				case ConnectionType.OleDb:
					provider = new CommonOleDbElrinexProvider(new OleDbConnection(), name, connectionString);
					break;
				default:
					throw new ArgumentOutOfRangeException("connectionType");
			}
			provider.ConnectionString = connectionString;
			providers.Add(provider);
			return provider;
		}

		/// <summary>
		/// Forgets the provider; the caller closes and disposes it.
		/// </summary>
		public void Remove(IDbProvider provider)
		{
			providers.Remove(provider);
		}

		public static ELRINEXConnectionStringBuilder CreateConnectionStringBuilder(ConnectionType connectionType)
		{
			switch (connectionType)
			{
				case ConnectionType.Odbc:
					return new ELRINEXConnectionStringBuilder(new OdbcConnectionStringBuilder());
				case ConnectionType.MySqlNative:
					return new ELRINEXConnectionStringBuilder(new MySqlConnectionStringBuilder());
				case ConnectionType.OleDb:
					return new ELRINEXConnectionStringBuilder(new OleDbConnectionStringBuilder());
				default:
					throw new ArgumentOutOfRangeException("connectionType");
			}
		}

		/// <summary>
		/// Releases the pooled native connections of the ODBC and MySQL drivers.
		/// </summary>
		public static void ReleaseObjectPool()
		{
			OdbcConnection.ReleaseObjectPool();
			MySqlConnection.ClearAllPools();
		}
	}
}
