namespace DataDictionaryTree.Database.Sync
{
} // namespace DataDictionaryTree.Database.Sync
