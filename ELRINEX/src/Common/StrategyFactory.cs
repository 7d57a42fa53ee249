/*
 * Abstract factory that builds the data type, column-collection and delimiter strategies for a
 * given database type.
 */
namespace ELRINEX.Common
{
	internal abstract class StrategyFactory
	{
		public abstract ResolveDatatypeStrategy CreateResolveDataTypeStrategy(DatabaseType forDatabase);
		public abstract PrepareColumnsCollectionStrategy CreatePrepareColumnsCollectionStrategy(DatabaseType forDatabase);
		public abstract DelimitersStrategy CreateDelimitersStrategy(DatabaseType forDatabase);
	}
}
