/*
 * Maps the named values of a type both ways: a dictionary from a name key to an item holding its
 * value, with lookups by value or by name that return the input unchanged when nothing matches.
 */
using System;
using System.Collections.Generic;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TypeValueItem
    {
        public string Name;
        public string Value;
        public string Filter;
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TypeItem
    {
        public string Name;
        public Dictionary<string, TypeValueItem> ListOfValues = new Dictionary<string, TypeValueItem>();

        public string GetNameByValue(string value)
        {
            foreach (KeyValuePair<string, TypeValueItem> currItem in ListOfValues)
            {
                // Compares case-insensitively in the current culture and returns the dictionary
                // key, not the item's Name field.
                if (currItem.Value.Value.Equals(value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return currItem.Key;
                }
            }
            return value;
        }
        public string GetValueByName(string name)
        {
            if (ListOfValues.ContainsKey(name))
            {
                return ListOfValues[name].Value;
            }
            return name;
        }
        /// <summary>
        /// Uses case-sensitive ==, unlike GetNameByValue; the index follows dictionary enumeration
        /// order and is -1 when no value matches.
        /// </summary>
        public int GetIndexByValue(string value)
        {
            int index = 0;
            foreach (KeyValuePair<string, TypeValueItem> currItem in ListOfValues)
            {
                if (currItem.Value.Value == value)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
    }
}
