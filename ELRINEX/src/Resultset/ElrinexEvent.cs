using System;
using System.Collections.Generic;

namespace ELRINEX.Resultset
{
    /// <summary>
    /// Contains data about event
    /// </summary>
    public class ElrinexEvent : Dictionary<string, string>, IElrinexDictionary
    {
        private const string NAME = "name";
        private const string GROUP = "group";
        private const string TYPE = "type";
        private const string CAPTION = "caption";
        private const string DESCRIPTION = "description";

        private Dictionary<string, string> _attributes;

        private string _group = null;
        private string _column = null;
        private string _table = null;
        private string _schema = null;
        private string _catalog = null;

        /// <summary>
        /// Creates new instance of ElrinexEvent
        /// </summary>
        public ElrinexEvent()
            : base()
        {
            _attributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns the value at position i in enumeration order; with i past the end the last key
        /// is used, and on an empty dictionary the lookup by a null key throws.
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
                if (!this.ContainsKey(i))
                {
                    return null;
                }
                return this[i];
            }
        }

        int IElrinexDictionary.Count
        {
            get { return this.Count ; }
        }
        

        /// <summary>
        /// Gets event name.
        /// </summary>
        public string Name
        {
            get
            {
                // Name, Description, Caption and Type read from the dictionary itself and throw if
                // the key is missing.
                return this[ElrinexEvent.NAME];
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
        /// Used for navigation through children in modelDescriptor
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string GetNameById(int i)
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
            return key;
        }

        /// <summary>
        /// Used for navigation through childen in modelDescriptor
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public object GetValueById(int i)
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

        /// <summary>
        /// Gets or sets event description.
        /// </summary>
        public string Description
        {
            get
            {
                return this[ElrinexEvent.DESCRIPTION];
            }
            // The setters write to _attributes and to the dictionary that the getters read, so a
            // set value is returned by the getter.
            set
            {
                this._attributes[ElrinexEvent.DESCRIPTION] = value;
                this[ElrinexEvent.DESCRIPTION] = value;
            }
        }

        /// <summary>
        /// Gets or sets event caption.
        /// </summary>
        public string Caption
        {
            get
            {
                return this[ElrinexEvent.CAPTION];
            }
            set
            {
                this._attributes[ElrinexEvent.CAPTION] = value;
                this[ElrinexEvent.CAPTION] = value;
            }
        }

        /// <summary>
        /// Gets or sets event type.
        /// </summary>
        public string Type
        {
            get
            {
                return this[ElrinexEvent.TYPE];
            }
            set
            {
                this._attributes[ElrinexEvent.TYPE] = value;
                this[ElrinexEvent.TYPE] = value;
            }
        }

        /// <summary>
        /// Gets or sets catalog name.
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
        /// Gets or sets schema name.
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
        /// Gets or sets table name.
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
        /// Gets or sets column name.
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
        /// Gets or sets event group.
        /// </summary>
        public string EventGroup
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
        /// Gets parent name.
        /// </summary>
        public string Parent
        {
            get
            {
                // An event's parent is reported as its column name, even when the event belongs to
                // a table.
                return this.ColumnName;
            }
        }

    }
}
