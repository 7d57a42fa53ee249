/*
 * Matches tables from an old project against tables freshly read from the database, producing Pair
 * objects whose First is the old item and whose Second is the new one. Each matching method works
 * on copies of the incoming lists and removes a new item from its copy as soon as it is matched,
 * so one new table is paired at most once even when several old tables share its name.
 * PairAssociations appends to a list the caller supplies, while FindAssociations and
 * FindAssociationsAuto return a new list. FindAssociationsAuto also reports old tables left
 * unmatched through its third argument. Pair, ListPair and QueryInfo only hold public fields.
 */
using System;
using System.Collections.Generic;

namespace DataDictionaryTree
{
    public static class CacheHelpers
    {
        /// <summary>
        /// Pairs old and new tables by exact, case-sensitive Name equality, taking the first
        /// remaining new item with that name. Old tables with no match are left out of the result.
        /// Example: old [A, B, A] and new [A, C] give one pair (A, A); the second old A finds
        /// nothing because the new A was already used.
        /// </summary>
        public static List<Pair> FindAssociations(List<ListViewTableItem> oldTables, List<ListViewTableItem> newItemsIn)
        {
            List<Pair> pairs = new List<Pair>();
            // Works on a copy so the removals below leave the caller's list unchanged.
            List<ListViewTableItem> newItems = new List<ListViewTableItem>(newItemsIn);

            foreach (ListViewTableItem lvti in oldTables)
            {
                int foundIndex = -1;
                for (int i = 0; i < newItems.Count; i++)
                {
                    if (newItems[i].Name == lvti.Name)
                    {
                        foundIndex = i;
                        break;
                    }
                }
                if (foundIndex != -1)
                {
                    pairs.Add(new Pair(lvti, newItems[foundIndex]));
                    newItems.RemoveAt(foundIndex);
                }
            }
            return pairs;
        }

        /// <summary>
        /// Совмещает таблицы по имени совпадения обрабатываются вне метода
        /// Не предусмотрено совпадений типа 1 - много 1 - нет
        /// </summary>
        /// <param name="oldTablesIn">Таблицы старого проекта</param>
        /// <param name="newItemsIn">Новые таблицы из базы</param>
        /// <param name="result">Результирующие пары</param>
        public static void PairAssociations(List<ListViewTableItem> oldTablesIn,
                                            List<ListViewTableItem> newItemsIn, List<Pair> result)
        {
            List<ListViewTableItem> newItems = new List<ListViewTableItem>(newItemsIn);
            List<ListViewTableItem> oldTables = new List<ListViewTableItem>(oldTablesIn);

            for (int i = 0; i < oldTables.Count; i++)
            {
                int foundIndex = -1;
                ListViewTableItem lvti = oldTables[i];
                for (int j = 0; j < newItems.Count; j++)
                {
                    if (newItems[j].Name == lvti.Name)
                    {
                        foundIndex = j;
                        break;
                    }
                }
                if (foundIndex != -1)
                {
                    result.Add(new Pair(lvti, newItems[foundIndex]));
                    newItems.RemoveAt(foundIndex);
                    // Removing the matched old item and stepping i back keeps the loop on the
                    // element that slid into the freed slot.
                    oldTables.RemoveAt(i);
                    i--;
                }
            }

            // After name matching, the leftovers are paired purely by position: the k-th leftover
            // old table with the k-th leftover new table. Example: leftover old [X, Y] and new [Z]
            // yield (X, Z), and Y stays unpaired.
            if (newItems.Count != 0)
            {
                for (int i = 0; i < newItems.Count; i++)
                    result.Add(new Pair(oldTables[i], newItems[i]));
            }
        }

        /// <summary>
        /// Runs three passes. The first drops each old item whose AccessPath a new item's Equals
        /// accepts, without producing a pair. The second pairs the rest by Name, as
        /// FindAssociations does. The third adds the AccessPath of every old table still unmatched
        /// to itemsForRemove. Only the name-based pairs are returned.
        /// </summary>
        public static List<Pair> FindAssociationsAuto(List<ListViewTableItem> oldTablesIn, List<ListViewTableItem> newItemsIn, List<List<string>> itemsForRemove)
        {
            List<Pair> pairs = new List<Pair>();
            List<ListViewTableItem> newItems = new List<ListViewTableItem>(newItemsIn);
            List<ListViewTableItem> oldTables = new List<ListViewTableItem>(oldTablesIn);
            for (int i = 0; i < oldTables.Count; i++)
            {
                ListViewTableItem oldItem = oldTables[i];
                int foundIndex = -1;
                for (int j = 0; j < newItems.Count; j++)
                {
                    if (newItems[j].Equals(oldItem.AccessPath))
                    {
                        foundIndex = j;
                        break;
                    }
                }
                if (foundIndex != -1)
                {
                    // Items matched in this pass are only removed from both working lists, so they
                    // appear neither in the returned pairs nor in itemsForRemove.
                    newItems.RemoveAt(foundIndex);
                    oldTables.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < oldTables.Count; i++)
            {
                ListViewTableItem oldItem = oldTables[i];
                int foundIndex = -1;
                for (int j = 0; j < newItems.Count; j++)
                {
                    if (newItems[j].Name == oldItem.Name)
                    {
                        foundIndex = j;
                        break;
                    }
                }
                if (foundIndex != -1)
                {
                    pairs.Add(new Pair(oldItem, newItems[foundIndex]));
                    newItems.RemoveAt(foundIndex);
                    oldTables.RemoveAt(i);
                    i--;
                }
            }
            // Old tables left after both passes have no counterpart among the new items. Their
            // paths are appended to whatever itemsForRemove already holds.
            foreach(ListViewTableItem item in oldTables)
                itemsForRemove.Add(item.AccessPath);
            return pairs;
        }
    } // class CacheHelpers

    /// <summary>
    /// Untyped holder; the matching methods above put the old item in First and the new item in
    /// Second.
    /// </summary>
    public class Pair
    {
        public Object First;
        public Object Second;

        public Pair(Object first, Object second)
        {
            First = first;
            Second = second;
        }
    } // class Pair

    /// <summary>
    /// Pair of access paths: the new path of a moved table, then its old one.
    /// </summary>
    public class ListPair
    {
        public List<string> First;
        public List<string> Second;

        public ListPair(List<string> first, List<string> second)
        {
            First = first;
            Second = second;
        }
    } // class ListPair

    /// <summary>
    /// Tag of a query group node: the catalog and schema it stands under.
    /// </summary>
    public class QueryInfo
    {
        public string Catalog;
        public string Schema;

        public QueryInfo(string catalog, string schema)
        {
            Catalog = catalog;
            Schema = schema;
        }
    } // class QueryInfo
} // namespace DataDictionaryTree
