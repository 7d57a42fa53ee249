/*
 * Keeps a list of BaseCacheItem entries looked up by name and tracks which one is current. Every
 * lookup is a linear scan with an exact, case-sensitive name comparison. AddBase, SelectBase and
 * RenameBase all resolve items through GetItem, so the first item with a matching name wins.
 * Clean, and RemoveBase when the name matches, clear the current selection. RenameBase sets
 * WasRenamed, which stays set until a caller resets it.
 */
using System;
using System.Collections.Generic;
using CCPROJECTLib;
using System.Runtime.InteropServices;

namespace DataDictionaryTree
{
    [ComVisible(false)]
    class BaseCache
    {
        #region Variables

        /// <summary>
        /// Insertion order is kept, and GetItemIndex reports positions in this list.
        /// </summary>
        List<BaseCacheItem> _bases = new List<BaseCacheItem>();
        /// <summary>
        /// Null until SelectBase runs.
        /// </summary>
        BaseCacheItem _currentBase = null;
        bool wasRenamed;

        #endregion
        #region Properties

        public List<BaseCacheItem> Bases
        {
            get { return _bases; }
        }

        public BaseCacheItem CurrentBase
        {
            get { return _currentBase; }
        }

        public bool WasRenamed
        {
            get { return wasRenamed; }
            set { wasRenamed = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Returns the existing item when the name is already present, so two calls with "A" leave
        /// one entry. Unlike SelectBase, this leaves CurrentBase unchanged.
        /// </summary>
        public BaseCacheItem AddBase(string baseName)
        {
            BaseCacheItem item;

            if (!ContainsKey(baseName))
            {
                item = new BaseCacheItem();
                item.Name = baseName;
                Bases.Add(item);
            }
            else
            {
                item = GetItem(baseName);
            }

            return item;
        }

        public bool ContainsKey(string baseName)
        {
            if (GetItem(baseName) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each item's own Clean runs before the list is emptied.
        /// </summary>
        public void Clean()
        {
            _currentBase = null;
            foreach (BaseCacheItem item in Bases)
            {
                item.Clean();
            }
            Bases.Clear();
        }

        public BaseCacheItem GetItem(string baseName)
        {
            foreach (BaseCacheItem base1 in _bases)
            {
                if (base1.Name == baseName)
                {
                    return base1;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the zero-based position of the first exact match, or -1 if none matches. For
        /// example, with bases "A","B", a lookup of "B" gives 1.
        /// </summary>
        public int GetItemIndex(string baseName)
        {
            int index = 0;

            foreach (BaseCacheItem base1 in _bases)
            {
                if (base1.Name == baseName)
                {
                    return index;
                }
                index++;
            }

            return -1;
        }

        /// <summary>
        /// Returns the first base whose name differs from the argument, ignoring case, or null when
        /// every name matches or the list is empty. For example, with "Sales","Hr" and argument
        /// "SALES" it returns "Hr". ToLower is called on both names, so neither may be null.
        /// </summary>
        public string GetFirstLoadedBaseName(string baseName)
        {
            foreach (BaseCacheItem item in Bases)
            {
                if (item.Name.ToLower() != baseName.ToLower())
                {
                    return item.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Unknown names are ignored. When Properties holds a "name" entry, it is kept in step with
        /// Name.
        /// </summary>
        public void RenameBase(string baseName, string newName)
        {
            if (!ContainsKey(baseName))
            {
                return;
            }

            BaseCacheItem item = GetItem(baseName);
            item.Name = newName;
            if (item.Properties != null && item.Properties.ContainsKey("name"))
            {
                item.Properties["name"] = newName;
            }
            WasRenamed = true;
        }

        /// <summary>
        /// Hands the removed item's CCSFile back to the caller, or null when no item has that name.
        /// The item's Clean is not called here.
        /// </summary>
        public ICCSFile RemoveBase(string baseName)
        {
            BaseCacheItem item = GetItem(baseName);
            if (item == null)
            {
                return null;
            }

            ICCSFile file = item.CCSFile;
            Bases.Remove(item);
            if (_currentBase != null && _currentBase.Name == baseName)
            {
                _currentBase = null;
            }
            return file;
        }

        /// <summary>
        /// Returns true only when the item had to be created. In either case the named item becomes
        /// CurrentBase.
        /// </summary>
        public bool SelectBase(string baseName)
        {
            bool isCreatedNow = false;

            if (!ContainsKey(baseName))
            {
                isCreatedNow = true;
                BaseCacheItem item = new BaseCacheItem();
                item.Name = baseName;
                Bases.Add(item);
            }

            _currentBase = GetItem(baseName);

            return isCreatedNow;
        }

        #endregion
    }
}
