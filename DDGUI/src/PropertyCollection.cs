using System.Collections.Generic;

using DD.GUI.CcsOM;

namespace DD.GUI
{
    /// <summary>
    /// Collection of corresponding values in the form of a string. Used as expansion properties, events (readbacks).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]    
    public struct PropertyCollectionItem
    {
        /// <summary>
        /// Boxed as object so any value type can be stored.
        /// </summary>
        public object value;
        /// <summary>
        /// Whether this property is added during the synchronization (true)
        /// Or the user (false)
        /// </summary>
        public bool addedBySync;

        public PropertyCollectionItem(object value)
        {
            this.value = value;
            addedBySync = false;
        }

        public PropertyCollectionItem(object value, bool addedBySync)
        {
            this.value = value;
            this.addedBySync = addedBySync;
        }
    }

    /// <summary>
    /// Add and AddValue throw on an existing key; ChangeValue inserts or overwrites.
    /// </summary>
    public class PropertyCollection : Dictionary<string, PropertyCollectionItem>
    {
        /// <summary>
        /// Creates a new collection
        /// </summary>
        public PropertyCollection()
        {
        }

        /// <summary>
        /// Adds a new element of a collection
        /// </summary>
        public void AddValue(string key, object itemValue, bool addedBySync)
        {
            PropertyCollectionItem item;
            item.addedBySync = addedBySync;
            item.value = itemValue;
            this.Add(key, item);
        }

        public void AddValue(string key, object itemValue)
        {
            PropertyCollectionItem item;
            item.addedBySync = false;
            item.value = itemValue;
            this.Add(key, item);
        }

        /// <summary>
        /// Changes the value of a certain item of a collection
        /// </summary>
        public void ChangeValue(string key, object itemValue, bool addedBySync)
        {
            PropertyCollectionItem item;
            item.addedBySync = addedBySync;
            item.value = itemValue;
            this[key] = item;
        }

        /// <summary>
        /// Changes the value of a certain item of a collection
        /// </summary>
        public void ChangeValue(string key, object itemValue)
        {
            PropertyCollectionItem item;
            // When no flag is given, an existing item keeps its sync flag and a new item is marked
            // as added by the user.
            item.addedBySync = this.ContainsKey(key) ? this[key].addedBySync : false;
            item.value = itemValue;
            this[key] = item;
        }
    }
}
