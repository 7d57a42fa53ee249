/*
 * Stores a string-to-string attribute map and exposes it as a full IDictionary by forwarding each
 * member to one private Dictionary. Two read-only properties read specific keys as dialog
 * settings. The casts to ICollection of KeyValuePair reach Dictionary's explicitly implemented
 * pair-based members. Key lookups use the default string comparer, so they are case-sensitive.
 */
using System.Collections.Generic;
using System;

namespace DD.GUI
{
    public class ControlConfigProperty : IDictionary<string, string>
    {
        /// <summary>
        /// This is the only state, so entries set through the indexer or Add are what CustomDialog
        /// and CustomDialogPath read.
        /// </summary>
        Dictionary<string, string> attrbuteList;

        public ControlConfigProperty()
        {
            attrbuteList = new Dictionary<string, string>();
        }

        /// <summary>
        /// Copies the entries into a new Dictionary, so later changes to the caller's dictionary
        /// are not seen here and changes here are not seen there; a null argument throws.
        /// </summary>
        public ControlConfigProperty(Dictionary<string, string> attrbuteList)
        {
            this.attrbuteList = new Dictionary<string, string>(attrbuteList);
        }

        public bool CustomDialog
        {
            get
            {
                bool cd;
                // A missing key and text that bool.TryParse rejects, such as "yes", both give
                // false; "true" or "True" give true.
                if(attrbuteList.ContainsKey("customDialog") && bool.TryParse(attrbuteList["customDialog"], out cd)) 
                    return cd;
                else 
                    return false;
            }
        }

        public string CustomDialogPath
        {
            get
            {
                // Returns null for a missing key instead of throwing as the indexer does.
                if (attrbuteList.ContainsKey("ddDialogPath"))
                    return attrbuteList["ddDialogPath"];
                else
                    return null;
            }
        }

        #region IDictionary<string,string> Members

        public void Add(string key, string value)
        {
            // Throws ArgumentException if the key already exists; use the indexer setter to
            // overwrite.
            attrbuteList.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return attrbuteList.ContainsKey(key);
        }

        public ICollection<string> Keys
        {
            get { return attrbuteList.Keys; }
        }

        public bool Remove(string key)
        {
            return attrbuteList.Remove(key);
        }

        public bool TryGetValue(string key, out string value)
        {
            return attrbuteList.TryGetValue(key, out value);
        }

        public ICollection<string> Values
        {
            get { return attrbuteList.Values; }
        }

        public string this[string key]
        {
            get
            {
                // Throws KeyNotFoundException for a missing key.
                return attrbuteList[key];
            }
            set
            {
                attrbuteList[key] = value;
            }
        }

        #endregion

        #region ICollection<KeyValuePair<string,string>> Members

        public void Add(KeyValuePair<string, string> item)
        {
            ((ICollection<KeyValuePair<string, string>>)attrbuteList).Add(item);
        }

        public void Clear()
        {
            attrbuteList.Clear();
        }

        public bool Contains(KeyValuePair<string, string> item)
        {
            // Matches only when both the key and the stored value are equal.
            return ((ICollection<KeyValuePair<string, string>>)attrbuteList).Contains(item);
        }

        public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<string, string>>)attrbuteList).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return attrbuteList.Count; }
        }

        public bool IsReadOnly
        {
            get { return ((ICollection<KeyValuePair<string, string>>)attrbuteList).IsReadOnly; }
        }

        public bool Remove(KeyValuePair<string, string> item)
        {
            // Removes the entry only if the stored value also equals the item's value.
            return ((ICollection<KeyValuePair<string, string>>)attrbuteList).Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<string,string>> Members

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            // Changing the dictionary while enumerating makes the enumerator throw
            // InvalidOperationException.
            return attrbuteList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return attrbuteList.GetEnumerator();
        }

        #endregion
    }
}
