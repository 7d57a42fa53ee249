/*
 * Creates commands bound to one ODBC provider and connection. CreateCommand wraps a fresh
 * implementation from CreateCommandImp, which copies the provider's InstantConnect setting as it
 * stands when the implementation is created.
 */
using System;
using System.Data.Odbc;
using System.Data.Common;
using ELRINEX.Common;

namespace ELRINEX.Odbc
{
	internal class OdbcElrinexCommandFactory : ElrinexCommandFactory
	{
		private OdbcElrinexProvider provider;
		private OdbcConnection connection;
		
		/// <summary>
		/// Both arguments are required; null for either throws ArgumentNullException before any
		/// field is set.
		/// </summary>
		public OdbcElrinexCommandFactory(OdbcElrinexProvider provider, OdbcConnection connection) : base()
		{			
			if (provider == null) throw new ArgumentNullException("provider");
			if (connection == null) throw new ArgumentNullException("connection");			
			
			this.provider = provider;
			this.connection = connection;
		}

		#region ELRINEXCommandFactory Members
		public override ElrinexCommand CreateCommand()
		{
			ElrinexCommand elrinexCommand = new ElrinexCommand();			
			elrinexCommand.SetImplementator(CreateCommandImp());			
			
			return elrinexCommand;
		}

		public override ELRINEX.Common.ElrinexCommandImp CreateCommandImp()
		{
			OdbcElrinexCommandImp result = new OdbcElrinexCommandImp(provider, connection);
			result.InstantConnect = provider.InstantConnect;
			return result;
		}
	

		#endregion
	}
}
