/*
 * Holds a table's key columns in the order they were added and finds them by name or position;
 * DefTable fills one instance with primary keys and another with foreign keys, clearing each
 * before it is refilled.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace CCDB
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("a81da99d-6263-4f7b-8379-533d12c0d94b")]
    [ProgId("CCDB5.DefForeignKeys")]
    public class DefForeignKeys : IDefForeignKeys
    {
        private Collection<IDefForeignKey> _keys = new Collection<IDefForeignKey>();

        public void Add(IDefForeignKey key)
        {
            _keys.Add(key);
        }

        public void Clear()
        {
            _keys.Clear();
        }

        /// <summary>
        /// A linear scan using case-sensitive ordinal equality, so when names repeat the first key
        /// wins; name must not be null.
        /// </summary>
        private IDefForeignKey Find(string name)
        {
            foreach (IDefForeignKey key in _keys)
            {
                if (name.Equals(key.Name))
                    return key;
            }
            return null;
        }

        public int Count()
        {
            return _keys.Count;
        }

        /// <summary>
        /// As DefFields: a string key looks up by name, an int or short key by position; anything
        /// else, or an index out of range, gives null.
        /// </summary>
        public IDefForeignKey this[object key]
        {
            get
            {
                if (key is string)
                    return Find((string)key);
                if (key is int || key is short)
                {
                    int index = Convert.ToInt32(key);
                    // With three keys, (short)2 gives the third key and 3 gives null; a long or
                    // byte key falls through to null.
                    return (index >= 0 && index < _keys.Count) ? _keys[index] : null;
                }
                return null;
            }
        }

        public bool Contains(string keyName)
        {
            return null != Find(keyName);
        }

        int IDefForeignKeys.Count
        {
            get { return Count(); }
        }
    }
}
