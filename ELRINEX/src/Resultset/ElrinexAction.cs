/*
 * Holds one action's attributes as string key/value pairs and exposes them through
 * IElrinexDictionary for positional and by-key navigation. Position lookups walk the entries in
 * the dictionary's enumeration order until they reach index i. Catalog, schema, table, column,
 * group and event names are kept in separate fields, not as entries, so they are not counted or
 * listed as attributes. Parent returns the event name, linking the action to its event.
 */
using System;
using System.Collections.Generic;

namespace ELRINEX.Resultset
{
    public class ElrinexAction : Dictionary<string, string>, IElrinexDictionary
    {
        /// <summary>
        /// Key under which the action's name is stored; Name throws KeyNotFoundException when no
        /// such entry exists.
        /// </summary>
        private const string NAME = "actionName";

        /// <summary>
        /// Location fields are outside the dictionary, so Count and the position lookups see only
        /// attribute entries.
        /// </summary>
        private string _catalog = null;
        private string _schema = null;
        private string _table = null;
        private string _column = null;
        private string _group = null;
        private string _event = null;

        public ElrinexAction() : base() { }

        /// <summary>
        /// For entries a, b, c: i = 1 returns b's value, while i = 5 or a negative i returns c's,
        /// because the walk ends on the last key. On an empty action the key stays null and the
        /// lookup throws ArgumentNullException.
        /// </summary>
        object IElrinexDictionary.this[int i]
        {
            get
            {
                int count = 0;
                string key = null;
                foreach (KeyValuePair<string, string> kvp in this)
                {
                    key = kvp.Key;
                    if (count == i)
                    {
                        break;
                    }
                    ++count;
                }               
                return this[key];
            }
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        object IElrinexDictionary.this[string i]
        {
            get
            {
                // A missing key gives null instead of the KeyNotFoundException the base indexer
                // would throw.
                if (!this.ContainsKey(i))
                {
                    return null;
                }
                return this[i];
            }
        }

        int IElrinexDictionary.Count
        {
            // Counts only the attribute entries, not the name fields held outside the dictionary.
            get { return this.Count; }
        }

        /// <summary>
        /// Action name
        /// </summary>
        public string Name
        {
            get
            {
                return this[ElrinexAction.NAME];
            }
        }

        /// <summary>
        /// Determines whether the IElrinexDictionary contains the specified key.
        /// </summary>
        bool IElrinexDictionary.ContainsKey(string key)
        {
            return this.ContainsKey(key);
        }

        /// <summary>
        /// Event name
        /// </summary>
        public string Parent
        {
            get
            {
                // The action's parent in navigation is its event.
                return this.EventName;
            }
        }

        /// <summary>
        /// Used for navigation through children in modelDescriptor
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string GetNameById(int i)
        {
            // Same walk as the positional indexer but returns the key: an index past the end gives
            // the last key, and an empty action gives null.
            int count = 0;
            string key = null;
            foreach (KeyValuePair<string, string> kvp in this)
            {
                key = kvp.Key;
                if (count == i)
                {
                    break;
                }
                ++count;
            }
            return key;
        }

        /// <summary>
        /// Used for navigation through childen in modelDescriptor
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public object GetValueById(int i)
        {
            // Returns the value at position i by the same walk; an empty action throws, because
            // the loop leaves the key null.
            int count = 0;
            string key = null;
            foreach (KeyValuePair<string, string> kvp in this)
            {
                key = kvp.Key;
                if (count == i)
                {
                    break;
                }
                ++count;
            }
            return this[key];
        }

        /// <summary>
        /// Gets the catalog name.
        /// </summary>
        public string CatalogName
        {
            get
            {
                return this._catalog;
            }
            set
            {
                this._catalog = value;
            }
        }

        /// <summary>
        /// Gets the schema name.
        /// </summary>
        public string SchemaName
        {
            get
            {
                return this._schema;
            }
            set
            {
                this._schema = value;
            }
        }

        /// <summary>
        /// Gets the table name.
        /// </summary>
        public string TableName
        {
            get
            {
                return this._table;
            }
            set
            {
                this._table = value;
            }
        }

        /// <summary>
        /// Gets the column name.
        /// </summary>
        public string ColumnName
        {
            get
            {
                return this._column;
            }
            set
            {
                this._column = value;
            }
        }

        /// <summary>
        /// Gets the event group name.
        /// </summary>
        public string GroupName
        {
            get
            {
                return this._group;
            }
            set
            {
                this._group = value;
            }
        }

        /// <summary>
        /// Gets the event name.
        /// </summary>
        public string EventName
        {
            get
            {
                return this._event;
            }
            set
            {
                this._event = value;
            }
        }
    }
}
