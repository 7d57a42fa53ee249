#region Using directives
using System;
using System.Data.OleDb;
#endregion

namespace ELRINEX.OleDb.Metadata
{
	/// <summary>
	/// OLE DB provider specific strategy to get foreign keys in database.
	/// </summary>
	internal abstract class OleDbForeignKeysStrategy
	{
		#region private members
		/// <summary>
		/// OLE DB provider.
		/// </summary>
		private CommonOleDbElrinexProvider provider;
		
		/// <summary>
		/// OLE DB connection.
		/// </summary>
		private OleDbConnection connection;
		#endregion

		#region constructors
		/// <summary>
		/// Constructs an OLE DB provider-specific strategy to get foreign keys in database.
		/// </summary>
		/// <param name="provider">
		/// OLE DB provider.
		/// </param>
		/// <param name="connection">
		/// OLE DB connection.
		/// </param>
		public OleDbForeignKeysStrategy(CommonOleDbElrinexProvider provider, OleDbConnection connection) : base()
		{
			// Both arguments are checked here, but the public Connection setter and the protected
			// Provider setter can still set null later.
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
			}
			
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}
			
			this.provider = provider;
			this.connection = connection;
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets a set of foreign keys of database.
		/// </summary>
		/// <param name="catalog">
		/// Catalog name.
		/// </param>
		/// <param name="schema">
		/// Schema name.
		/// </param>
		/// <param name="table">
		/// Table name.
		/// </param>
		/// <returns>
		/// DataTableEx which contains a set of foreign keys of database.
		/// </returns>
		public abstract DataTableEx FetchForeignKeys(string catalog, string schema, string table);
		#endregion

		#region public properties
		/// <summary>
		/// Gets or sets OLE DB provider.
		/// </summary>
		/// <value>
		/// OLE DB provider.
		/// </value>
		public CommonOleDbElrinexProvider Provider
		{
			protected set
			{
				this.provider = value;
			}
			get
			{
				return this.provider;
			}
		}

		/// <summary>
		/// Gets or sets OLE DB connection.
		/// </summary>
		/// <value>
		/// OLE DB connection.
		/// </value>
		public OleDbConnection Connection
		{
			get
			{
				return this.connection;
			}
			set
			{
				this.connection = value;
			}
		}
		#endregion
	}
}
