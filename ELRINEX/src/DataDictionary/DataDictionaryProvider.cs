/*
 * Declares a public data-dictionary provider whose internal methods take an XML string or return
 * DataTableEx results. Every one of them throws System.Exception when called, so no call sequence
 * yields data.
 */
using System;

namespace ELRINEX.DataDictionary
{
	/// <summary>
	/// The class is public while all its members are internal, so code outside this assembly can
	/// create it but cannot call any of its methods.
	/// </summary>
	public class DataDictionaryProvider
	{
		/// <summary>
		/// Receives the XML as a string, but the method throws before the argument is used.
		/// </summary>
		internal void SetFile( string xml)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetQueries()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetTables()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetColumns()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// C# is case-sensitive, so this lower-case getPrimaryKeys is a separate method from
		/// GetPrimaryKeys below, and both throw.
		/// </summary>
		internal DataTableEx getPrimaryKeys()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetForeignKeys()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetPrimaryKeys()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetEvents()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetActions()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetTableEvents()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetColumnActions()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetTableActions()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal DataTableEx GetColumnEvents()
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
