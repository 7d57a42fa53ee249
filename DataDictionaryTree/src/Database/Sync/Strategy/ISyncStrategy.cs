/*
 * A sync step configured through four settable properties and run by Sync; LastOperationSuccess is
 * read-only to callers.
 */
using System;
using DD.GUI;

namespace DataDictionaryTree.Database.Sync.Strategy
{
	interface ISyncStrategy
	{
		BaseEntry Element { get; set; }
		String[] ElementPath { get; set; }
		BaseCacheConnection Connection { get; set; }
		SyncCommandsQueue CommandQueue { get; set; }
		Boolean LastOperationSuccess { get;  }

		void Sync();
	}
}
