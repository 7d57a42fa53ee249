/*
 * Names the sync entry kinds; Other is 0, the default value.
 */
namespace DataDictionaryTree.Database.Sync
{
	enum EntryType
	{
		Other,
		Connection,
		Catalog,
		Schema,
		Table,
		Query,
		Filed
	}
}
