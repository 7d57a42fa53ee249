/*
 * A single sync action, run by Execute with no arguments or result.
 */
namespace DataDictionaryTree.Database.Sync
{
	interface ISyncCommand
	{
		void Execute();
	}
}
