/*
 * Enumerates only the table entries found anywhere below a given entry, walking its children
 * depth-first. A stack of child enumerators remembers where to resume in each ancestor level.
 * MoveNext descends, advances and climbs back up through Push and Pop until the current entry is a
 * table. While walking, it records the access names of the catalog and schema it passes through,
 * so Catalog and Schema describe where the current table sits.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DD.GUI
{
    public class TableIterator : IEnumerator<BaseEntry>
    {
        private IEnumerator collection;
        /// <summary>
        /// Enumerators of the ancestor levels; the top one is the level to resume when the current
        /// level runs out.
        /// </summary>
        private Stack<IEnumerator> stack = new Stack<IEnumerator>();

        /// <summary>
        /// Access name of the enclosing catalog, set on descending into it and cleared on leaving
        /// it.
        /// </summary>
        private string catalog;

        public string Catalog
        {
            get { return catalog; }
        }
        /// <summary>
        /// Set on descending into a schema and kept until another schema is entered; it is not
        /// cleared on the way back up.
        /// </summary>
        private string schema;

        public string Schema
        {
            get { return schema; }
        }

        public TableIterator(BaseEntry parent)
        {
            if (parent != null && parent.ChildItems != null)
            {
                collection = parent.ChildItems.GetEnumerator();
            }
        }

        /// <summary>
        /// Descends into the current entry's children, saving the current level so iteration can
        /// resume after them.
        /// </summary>
        private void Push()
        {
            if (collection != null && collection.Current != null && ((BaseEntry)collection.Current).ChildItems != null)
            {
                stack.Push(collection);
                if (collection.Current is BaseEntryCatalog)
                {
                    catalog = ((BaseEntryCatalog)collection.Current).AccessName;
                }
                else if (collection.Current is BaseEntrySchema)
                {
                    schema = ((BaseEntrySchema)collection.Current).AccessName;
                }
                collection = ((BaseEntry)collection.Current).ChildItems.GetEnumerator();
            }
        }

        private void Pop()
        {
            if (stack.Count > 0)
            {
                collection = stack.Pop();
                // After popping, the restored level's Current is the entry whose children just
                // finished; if that entry is a catalog, the walk has left it.
                if (collection != null && collection.Current != null && collection.Current is BaseEntryCatalog)
                {
                    catalog = null;
                }
            }
            else
            {
                collection = null;
            }
        }

        private BaseEntry current;

        #region IEnumerator<BaseEntry> Members

        public BaseEntry Current
        {
            get { return current; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IEnumerator Members

        object IEnumerator.Current
        {
            get { return current; }
        }

        /// <summary>
        /// Pre-order walk. It first descends into the previous entry's children, then advances;
        /// when a level is exhausted, it pops until some level advances or none is left. It loops
        /// until it lands on a table, so catalogs, schemas and other entries are passed over. A
        /// null parent ends at once with false.
        /// </summary>
        public bool MoveNext()
        {
            do
            {
                if (current != null && current.ChildItems != null)
                {
                    Push();
                }
                if (collection != null && collection.MoveNext())
                {
                    current = (BaseEntry)collection.Current;
                }
                else
                {
                    do
                    {
                        Pop();
                        if (collection == null)
                        {
                            current = null;
                            return false;
                        }
                    }
                    while (!collection.MoveNext());
                    current = (BaseEntry)collection.Current;
                }
            }
            while (!(current is BaseEntryTable));
            return true;
        }

        public void Reset()
        {
            // A used iterator cannot restart, so a new one is needed for another pass.
            throw new NotSupportedException();
        }

        #endregion
    }

}
