/*
 * Builds sync commands for renaming, moving and removing tables and for renaming a connection,
 * with paths given as string arrays and ConnectionName held as settable state.
 */
using DD.GUI;

namespace DataDictionaryTree.Database.Sync
{
	interface ISyncCommandsFactory
	{
		string ConnectionName { get; set; }
		ISyncCommand CreateTableRename(BaseEntry entryToRename, string newName);
		ISyncCommand CreateTableMove(string tableName, string[] sourcePath, string[] destPath);
		ISyncCommand CreateRemoveTable(string tableName, string[] path);
		ISyncCommand RenameConnection(BaseEntry connectionEntry, string newName);
	}
}
