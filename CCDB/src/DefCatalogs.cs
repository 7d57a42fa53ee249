/*
 * Holds a COM-visible list of catalogs and answers lookups by name or by position. While the list
 * is empty it behaves as if one catalog named "undefined" existed. Count reports 1, and both index
 * 0 and the name "undefined" return a fresh empty DefCatalog. Contains goes through the same name
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CCDB
{
    [ClassInterface(ClassInterfaceType.None), Guid("305134e4-4db6-4a54-8613-64134bbc9e2d"), ProgId("CCDB5.DefCatalogs")]
    public class DefCatalogs : IDefCatalogs
    {
        System.Collections.ObjectModel.Collection<IDefCatalog> _catalogs = null;

        public DefCatalogs()
        {
            _catalogs = new System.Collections.ObjectModel.Collection<IDefCatalog>();
        }

        #region Changing the collection
        public void Add(IDefCatalog catalog)
        {
            _catalogs.Add(catalog);
        }
        public void Remove(IDefCatalog catalog)
        {
            _catalogs.Remove(catalog);
        }
        public void Clear()
        {
            _catalogs.Clear();
        }

        #endregion

        #region Searching the catalog

        /// <summary>
        /// Compares names by exact, case-sensitive equality and returns the first match. The
        /// "undefined" fallback applies only while the list is empty; once any catalog is added, an
        /// unmatched name returns null.
        /// </summary>
        IDefCatalog Find(string name)
        {
            if (_catalogs.Count > 0)
            {
                foreach (IDefCatalog catalog in _catalogs)
                {
                    if (name.Equals(catalog.Name))
                        return catalog;
                }
                return null;
            }
            else if (name.Equals("undefined"))
                return CreateUndefinedCatalog();
            else
                return null;
        }

        IDefCatalog CreateUndefinedCatalog()
        {
            return new DefCatalog();
        }

        #endregion

        #region Implementation of IDefCatalogs
        public IDefCatalog this[object key]
        {
            get
            {
                // Strings go to Find, int or short keys are treated as positions, and any other
                // key type yields null. Example: with an empty list, key 0 gives a new undefined
                // catalog and key 1 gives null.
                if (key is string)
                    return Find((string)key);
                else if ((key is int) || (key is Int16))
                {
                    int index = Convert.ToInt32(key);
                    if (_catalogs.Count == 0 && index == 0)
                        return CreateUndefinedCatalog();
                    else if (_catalogs.Count > index)
                        return _catalogs[index];
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Checks if the catalog is in the collection.
        /// </summary>
        /// <param name="actionName">The catalog name.</param>
        /// <returns>
        /// True if the catalog is in the collection, false otherwise.
        /// </returns>
        public bool Contains(string actionName)
        {
            return (null != Find(actionName));
        }

        int IDefCatalogs.Count
        {
            get
            {
                // Never returns 0, matching the placeholder catalog that the indexer and Find
                // supply for an empty list.
                return _catalogs.Count > 0 ? _catalogs.Count : 1;
            }
        }

        #endregion

        internal int Count()
        {
            return ((IDefCatalogs)this).Count;
        }

    }
}
