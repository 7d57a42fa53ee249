/*
 * Looks for a renamed table in the database and, when one is found, queues a rename command for
 * the element. LastOperationSuccess tells whether a command was queued, and any missing input
 * leaves it false.
 */
using System;
using System.Windows.Forms;
namespace DataDictionaryTree.Database.Sync.Strategy
{
	internal class SyncRenameTableStrategy : SyncTableStrategy
	{
		private ISyncCommandsFactory syncCommandsFactory;

		public SyncRenameTableStrategy(ISyncCommandsFactory commandsFactory)
		{
			if (commandsFactory == null)
			{
				throw new ArgumentNullException("commandsFactory");
			}
			syncCommandsFactory = commandsFactory;
		}

		public override void Sync()
		{
			LastOperationSuccess = false;
			if (Element == null)
			{
				return;
			}
			if (ElementPath == null)
			{
				return;
			}
			if (CommandQueue == null)
			{
				return;
			}
			if (Connection == null)
			{
				return;
			}
			// Only a three-part path is handled; a path of any other length ends with no command
			// and failure.
			if (ElementPath.Length == 3)
			{
				// Keeps the first two parts of the path and leaves the last one null; the search
				// visitor runs over the whole connection with this path and the element.
				string[] path = new string[]
				{
					ElementPath[0], 
					ElementPath[1], 
					null
				};
				SyncSearchRenamedVisitor syncSearchRenamed = new SyncSearchRenamedVisitor(path, Element);
				Connection.Accept(syncSearchRenamed);
				if (syncSearchRenamed.Element != null)
				{
					// The command renames the element to the name of the item the search found.
					ISyncCommand command = syncCommandsFactory.CreateTableRename(Element, syncSearchRenamed.Element.Name);
					CommandQueue.Enqueue(command);
					LastOperationSuccess = true;
				}
			}
		}
	}
}
