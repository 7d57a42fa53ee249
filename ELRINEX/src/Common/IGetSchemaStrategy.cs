using System.Data;
using System.Data.Common;

namespace ELRINEX.Common
{
	/// <summary>
	/// Reads the schema collections of a provider's connection.
	/// </summary>
	internal interface IGetSchemaStrategy
	{
		CommonElrinexProvider Context { get; set; }
		DbConnection Connection { get; set; }
		DataTable GetSchema();
		DataTable GetSchema( string collection );
		DataTable GetSchema( string collection, string[] restrictions );
	}

	/// <summary>
	/// Reads the data type table of a provider.
	/// </summary>
	internal interface IGetDataTypeStrategy
	{
		CommonElrinexProvider Context { get; set; }
		DataTableEx GetDataTypes();
	}

	/// <summary>
	/// Identifier quoting rules of a database.
	/// </summary>
	internal interface IDelimitersStrategy
	{
		string LeftDelimiter { get; set; }
		string RightDelimiter { get; set; }
		string SpecificSymbols { get; set; }
		string ReservedWords { get; set; }
	}
}
