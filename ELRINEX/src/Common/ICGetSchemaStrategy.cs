using System;
using System.Data;
using System.Data.Common;

namespace ELRINEX.Common
{
	/// <summary>
	/// This strategy just call the <see cref="IDbConnection.GetSchema(string, string[])"/>
	/// and return the collection of results.
	/// </summary>
	internal class ICGetSchemaStrategy : IGetSchemaStrategy
	{
		#region Attributes

		private CommonElrinexProvider context;

		private DbConnection connection;
		#endregion

		#region Properties


		public CommonElrinexProvider Context 
		{
			get
			{
				return context;
			}
			set
			{
				context = value;
			}
		}

		public DbConnection Connection 
		{
			get 
			{
				return connection;
			}
			set
			{
				connection = value;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The busy flag is raised only after the connection opens and is cleared in finally
		/// together with the close, so a failed query never leaves the context busy.
		/// </summary>
		public DataTable GetSchema()
		{
			#region Checking invariants.

			// checking contais context assumptions.
			if (context == null)
			{
				throw new InvalidOperationException();
			}

			// checking connection context.
			if (connection == null)
			{
				throw new InvalidOperationException();
			}

			// checking whether any connection is busy.
			if (context.CnBusy)
			{
				throw new InvalidOperationException();
			}

			// A broken context returns null instead of trying to open.
			if ((context.State & ConnectionState.Broken) == ConnectionState.Broken)
			{
				// no connection could estabilished.
				return null;
			}

			#endregion

			// opening connection
			connection.Open();
			
			// setting busy flag.
			context.CnBusy = true;
			try 
			{
				return connection.GetSchema();
			}
			finally
			{
				// closes connection
				connection.Close();
				
				// unlock busy flag.
				context.CnBusy = false;
			}
		}

		public DataTable GetSchema(string collection)
		{
			#region Checking invariants.

			// checking contais context assumptions.
			if (context == null)
			{
				throw new InvalidOperationException();
			}

			// checking connection context.
			if (connection == null)
			{
				throw new InvalidOperationException();
			}

			// checking whether any connection is busy.
			if (context.CnBusy)
			{
				throw new InvalidOperationException();
			}

			if ((context.State & ConnectionState.Broken) == ConnectionState.Broken)
			{
				// no connection could estabilished.
				return null;
			}

			#endregion

			// opening connection
			connection.Open();
			
			// setting busy flag.
			context.CnBusy = true;
			try 
			{
				return connection.GetSchema(collection);
			}
			finally
			{
				// closes connection
				connection.Close();
				
				// unlock busy flag.
				context.CnBusy = false;
			}
		}
		
		public DataTable GetSchema(string collection, string[] restrictions)
		{
			#region Checking invariants.

			// checking contais context assumptions.
			if (context == null)
			{
				throw new InvalidOperationException();
			}

			// checking connection context.
			if (connection == null)
			{
				throw new InvalidOperationException();
			}

			// checking whether any connection is busy.
			if (context.CnBusy)
			{
				throw new InvalidOperationException();
			}

			if ((context.State & ConnectionState.Broken) == ConnectionState.Broken)
			{
				// no connection could estabilished.
				return null;
			}

			#endregion

			// fix restrictions.
			string[] fixedRestrictions;
			// Restrictions are copied before delimiters are removed, so the caller's array is
			// never changed; a null array passes through as null.
			if (restrictions != null)
			{
				fixedRestrictions = new string[restrictions.Length];
				restrictions.CopyTo(fixedRestrictions, 0);
				for (int iter = 0; iter < fixedRestrictions.Length; iter++) 
				{
					fixedRestrictions[iter] = context.UnDelimiters(fixedRestrictions[iter]);
				}
			}
			else 
			{
				fixedRestrictions = null;
			}

			// opening connection
			connection.Open();
			
			// setting busy flag.
			context.CnBusy = true;
			try 
			{
				return connection.GetSchema(collection, fixedRestrictions);
			}
			finally
			{
				// closes connection
				connection.Close();
				
				// unlock busy flag.
				context.CnBusy = false;
			}
		}

		#endregion
	}
}
