/*
 * Keeps event definitions in a list, which preserves insertion order and allows duplicates, and in
 * a dictionary that maps each name to the first event added under it. Add, Remove and Clear update
 * both, Count reads the list, and name lookups read the dictionary.
 */
using System;
using System.Collections.Generic;

namespace CCDB
{
    public class DefEventsEx : IDefEvents
    {
        public void Add(DefEventEx eventRecord)
        {
            if(null != eventRecord)
            {
                list.Add(eventRecord);
                // Events with a null name, or with a name already present, go into the list only.
                // A second event named "X" can be reached by index but not by "X".
                if (eventRecord.Name != null && !dictionary.ContainsKey(eventRecord.Name))
                {
                    dictionary.Add(eventRecord.Name, eventRecord);
                }
            }
        }

        public void Remove(DefEventEx eventRecord)
        {
            if(eventRecord != null && list.Contains(eventRecord))
            {
                list.Remove(eventRecord);
                if (eventRecord.Name != null && dictionary.ContainsKey(eventRecord.Name))
                {
                    dictionary.Remove(eventRecord.Name);
                }
            }
        }

        public void Clear()
        {
            list.Clear();
            dictionary.Clear();
        }

        public int Count()
        {
            return list.Count;
        }

        /// <summary>
        /// Strings look up by name and ints by position. Any other key type, an unknown name, or an
        /// index outside 0..Count-1 returns null instead of throwing.
        /// </summary>
        public IDefEvent this[object key]
        {
            get {
                if(key is string)
                {
                    if (dictionary.ContainsKey((string)key))
                        return dictionary[(string)key];
                    else
                        return null;
                }
                else if(key is int)
                {
                    if((int)key >= 0 && (int)key < list.Count)
                        return list[(int)key];
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        public bool Contains(string eventName)
        {
            return dictionary.ContainsKey(eventName);
        }

        private Dictionary<String, DefEventEx> dictionary = new Dictionary<string, DefEventEx>();

        private List<DefEventEx> list = new List<DefEventEx>();
    }
}
