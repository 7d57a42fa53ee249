/*
 * Abstract base for ODBC strategies that list a stored procedure's parameters. Subclasses
 * implement GetProcedureParameters, and the base holds the required provider and an optional data
 * type strategy.
 */
namespace ELRINEX.Odbc.Metadata
{
	using System;
	using System.Data.Odbc;

	/// <summary>
	/// Summary description for OdbcProcedureParametersStrategy.
	/// </summary>
	internal abstract class OdbcProcedureParametersStrategy : ELRINEX.Odbc.Metadata.IOdbcGetSpParamStrategy
	{
		// Fields

		private OdbcElrinexProvider provider;
		private OdbcDataTypeStrategy dataTypeStrategy;

		// Methods

		abstract public DataTableEx GetProcedureParameters(string catalog, string schema, string procedure);

		// Properties

		public OdbcElrinexProvider Provider
		{
			get { return this.provider; }
		}

		public OdbcDataTypeStrategy DataTypeStrategy
		{
			set { this.dataTypeStrategy = value; }
			get{  return this.dataTypeStrategy;	}
		}

		// Constructors

		public OdbcProcedureParametersStrategy(OdbcElrinexProvider provider)
		{
			// Both constructors reject a null provider, while the data type strategy may stay null
			// until it is set.
			if( provider == null )
				throw new ArgumentNullException();

			this.provider = provider;
		}

		public OdbcProcedureParametersStrategy(OdbcElrinexProvider provider, OdbcDataTypeStrategy dataTypeStrategy)
		{
			if( provider == null )
				throw new ArgumentNullException();

			this.provider = provider;
			this.dataTypeStrategy = dataTypeStrategy;
		}

		public OdbcConnection Connection
		{
			get{ return null; }
			set{}
		}

		/// <summary>
		/// Shares the provider field with Provider, so assigning here changes what Provider
		/// returns.
		/// </summary>
		public OdbcElrinexProvider Context
		{
			get{ return this.provider; }
			set{ this.provider = value; }
		}
	}
}
