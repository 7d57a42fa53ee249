/*
 * Tests whether a cache item matches a DD.GUI.BaseEntry by a pluggable rule.
 */
namespace DataDictionaryTree.Database.Sync
{
	interface ICompareStrategy
	{
		bool AreEqual(BaseCacheItem itemA, DD.GUI.BaseEntry itemB);
	}
}
