/*
 * Provides a base for strategies that identify the database behind an OLE DB connection and expose
 * its type, version and data-type table. The base constructor requires both a provider and a
 * connection and keeps them for subclasses. The Informix strategy reports a fixed database type
 * and an empty version. It fills DataTypes only when OpenSchema runs on an open provider; until
 * then, or after a logged failure, DataTypes keeps its previous value, which starts as null.
 */
using System.Data;
using System.Data.OleDb;

namespace ELRINEX.OleDb.Metadata
{
	/// <summary>
	/// Summary description for DetectDbTypeStrategy.
	/// </summary>
	abstract class DetectDbTypeStrategy
	{
		private OleDbConnection connection;
		private CommonOleDbElrinexProvider provider;

		public abstract DatabaseType DatabaseType { get; }
		public abstract System.Version Version { get; }
		public abstract DataTable DataTypes { get; }

		public abstract void OpenSchema();

		/// <summary>
		/// Each null argument raises ArgumentNullException without a parameter name.
		/// </summary>
		public DetectDbTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection)
		{
			if ( provider == null )
			{
				throw new System.ArgumentNullException();
			}

			if ( connection == null )
			{
				throw new System.ArgumentNullException();
			}

			this.provider = provider;
			this.connection = connection;
		}

		protected OleDbConnection Connection
		{
			get
			{
				return connection;
			}
		}

		protected CommonOleDbElrinexProvider Provider
		{
			get
			{
				return provider;
			}
		}
	}

	class OleDbInformixDetectDbTypeStrategy : DetectDbTypeStrategy
	{
		DataTable datatypes;
	
		public OleDbInformixDetectDbTypeStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection) 
			: base (provider, connection)
		{
		}

		public override DatabaseType DatabaseType
		{
			get
			{
				return DatabaseType.INFORMIX;
			}
		}

		public override System.Version Version
		{
			get
			{
				// A parameterless Version is 0.0, and a new instance is returned on each read.
				return new System.Version();
			}
		}

		public override System.Data.DataTable DataTypes
		{
			get
			{
				return datatypes;
			}
		}

		public override void OpenSchema()
		{
			// Tests the provider's own state; the stored OleDbConnection is not consulted.
			if ( Provider.State != ELRINEX.ConnectionState.Open )
			{
				throw new System.InvalidOperationException();
			}

			try
			{
				// Null restrictions ask for the whole DataTypes collection, unfiltered.
				datatypes = Provider.GetSchema("DataTypes", (string[]) null);
			} catch ( System.Exception e )
			{
				Logger.WriteError(0, e);
			}
		}
	}
}
