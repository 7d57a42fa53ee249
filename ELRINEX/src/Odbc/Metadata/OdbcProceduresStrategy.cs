using System;

namespace ELRINEX.Odbc.Metadata
{
	/// <summary>
	///	Abstract class, providing interface to get procedures.
	/// </summary>
	abstract class OdbcProceduresStrategy
	{
		// Fields
		OdbcElrinexProvider provider;

		// Properties
		/// <summary>
		/// Gets the ELRINEX provider.
		/// </summary>
		/// <value>The provider.</value>
		public OdbcElrinexProvider Provider
		{
			get { return provider; }
		}


		// Methods
		/// <summary>
		/// Gets the procedures.
		/// </summary>
		/// <param name="catalog">The catalog.</param>
		/// <param name="schema">The schema.</param>
		/// <returns></returns>
		public abstract DataTableEx GetProcedures(string catalog, string schema);


		// Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="OdbcProceduresStrategy"/> class.
		/// </summary>
		/// <param name="provider">The provider.</param>
		/// <exception cref="System.ArgumentNullException">Parameter 'provider' is NULL.</exception>
		public OdbcProceduresStrategy(OdbcElrinexProvider provider)
		{
			// Checked here so that every derived strategy can use Provider without a null test.
			if (provider == null)
			{
				throw new ArgumentNullException();
			}

			this.provider = provider;
		}
	}
}
