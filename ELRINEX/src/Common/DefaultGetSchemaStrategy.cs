#region	Using	Directives
using System;
using System.Data;
using System.Data.Common;
#endregion

namespace ELRINEX.Common
{
	/// <summary>
	/// Runs GetSchema on the connection; after any failure it reconnects once and retries a single
	/// time.
	/// </summary>
	internal class DefaultGetSchemaStrategy : IGetSchemaStrategy
	{
		#region	Props
		//Using this elements implies definition of	all	the members	below	AT	ONCE:
		public CommonElrinexProvider Context
		{
			get { return context; }
			set { context = value; }
		}
		public DbConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}
		#endregion

		#region IGetSchemaStrategy Members
		public DataTable GetSchema()
		{
			if ( context == null )
				throw new InvalidOperationException();
			if ( connection == null ) 
				throw new InvalidOperationException();
			// An offline provider gives null instead of a schema table.
			if ( ( context.State &	ConnectionState.Offline ) == ConnectionState.Offline )
				return ( null );
			try {
				return ( connection.GetSchema() );
			}
			//This potential problem with weird metadata or weird connections	occurrance
			catch {
				// The retry is not guarded, so a second failure reaches the caller.
				TryToFixConnection();
				//	And, perhaps then it worked.
				return ( connection.GetSchema() );
			}
		}

		public DataTable GetSchema(
			string collection )
		{
			if ( context == null )
				throw new InvalidOperationException();
			if ( connection == null )
				throw new InvalidOperationException();
			if ( ( context.State & ConnectionState.Offline ) == ConnectionState.Offline )
				return ( null );
			try {
				return ( connection.GetSchema( collection ) );
			}
			//This potential problem with weird metadata or weird connections	occurrance
			catch {
				TryToFixConnection();
				//	And, perhaps then it worked.
				return ( connection.GetSchema( collection ) );
			}
		}

		public DataTable GetSchema( string collection,
		                            string[] restrictions )
		{
			if ( context == null )
				throw new InvalidOperationException();
			if ( connection == null )
				throw new InvalidOperationException();
			if ( ( context.State & ConnectionState.Offline ) == ConnectionState.Offline )
				return ( null );
			// The restrictions are copied before their delimiters are removed, so the caller's
			// array is left as it was; null elements are passed to UnDelimiters as they are.
			string[] newStrings;
			//Create new	string array.
			if ( restrictions != null ) {
				newStrings = new string[restrictions.Length];
				//Copy string contents.
				restrictions.CopyTo( newStrings, 0 );
				for ( int i = 0; i < newStrings.Length; i++ )
					newStrings[i] = context.UnDelimiters( newStrings[i] );
			} else
				newStrings = null;
			try {
				return ( connection.GetSchema( collection, newStrings ) );
			} catch{
				//This potential problem occurrance with weird
				//connections or weird metadata
				TryToFixConnection();
				return ( connection.GetSchema( collection, newStrings ) );
			}
		}
		#endregion
		#region Tools
		//Most likely the connection isn't connected, so we should try to reconnect it.
		private void TryToFixConnection()
		{
			try {
				Connection.Close();
			} catch {}
			try {
				Connection.Open();
			} catch {}
		}
		#endregion

		#region Fields
		private CommonElrinexProvider context;
		private DbConnection connection;
		#endregion
	}
}
