/*
 * Records the Name of each node passed to VisitBase, in visit order, and exposes the names as a
 * string collection. Duplicates are kept, null names are stored as null, and names accumulate
 * across walks until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace DataDictionaryTree.Database
{
    class BaseCacheVisitorNameCollector : BaseCacheVisitor, ICollection<string>
    {
        /// <summary>
        /// Fields
        /// </summary>
        private Collection<string> visitedNames;

        /// <summary>
        /// Ctor
        /// </summary>
        public BaseCacheVisitorNameCollector()
        {
            this.visitedNames = new Collection<string>();
        }

        #region BaseCacheVisitor Members

        /// <summary>
        /// Only collects and does not visit children itself, so the set of recorded nodes depends
        /// on how the base class's Visit overloads reach VisitBase.
        /// </summary>
        protected override void VisitBase(BaseCacheItem item)
        {
            
            if (item != null)
            {
                this.Add(item.Name);
            }
        }

        /// <summary>
        /// Indexes outside 0 to Count - 1 throw ArgumentOutOfRangeException.
        /// </summary>
        public string this[int i]
        {
            get { return this.visitedNames[i]; }
        }

        /// <summary>
        /// Returns a fresh copy, so later additions don't appear in it.
        /// </summary>
        public string[] GetList()
        {
            String[] list;

            list = new string[this.Count];
            visitedNames.CopyTo(list, 0);

            return list;
        }

        #endregion

        #region ICollection<string> Members

        public void Add(string item)
        {
            visitedNames.Add(item);
        }

        public void Clear()
        {
            visitedNames.Clear();
        }

        public bool Contains(string item)
        {
            return visitedNames.Contains(item);
        }

        public void CopyTo(string[] array, int arrayIndex)
        {
            visitedNames.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return visitedNames.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(string item)
        {
            return visitedNames.Remove(item);
        }
        #endregion

        #region IEnumerable<string> Members

        public IEnumerator<string> GetEnumerator()
        {
            return visitedNames.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return visitedNames.GetEnumerator();
        }

        #endregion
    }
}
