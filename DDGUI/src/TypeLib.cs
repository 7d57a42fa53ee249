/*
 * Named lists of name/value pairs, each pair with an optional filter, kept in insertion order.
 * AddList returns the list already held under a name or adds a new one, so names added through it
 * stay unique. AddItem adds only to a list that already exists.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace DD.GUI
{
    [DebuggerDisplay("Count = {Count}")]
    [ComVisible(false)]
    public class TypeLib : Collection<TypeLib.List>
    {
        #region Classes
        [ComVisible(false)]
        [DebuggerDisplay("Name = {Name}, Count = {Count}")]
        public class List : System.Collections.Generic.List<Item>
        {
            private string name;
            public List(string name) { this.name = name; }
            public string Name { get { return name; } }
            /// <summary>
            /// Pairs with an empty or null name or value are dropped silently; duplicate pairs are
            /// kept.
            /// </summary>
            public void AddItem(string itemName, string itemValue, string filter)
            {
                if (string.IsNullOrEmpty(itemName) || string.IsNullOrEmpty(itemValue))
                {
                    return;
                }
                this.Add(new Item
                {
                    filter = filter,
                    name = itemName,
                    value = itemValue
                });
            }
        }
        [ComVisible(false)]
        [DebuggerDisplay("Name = {name}, Value = {value}")]
        public struct Item
        {
            public string value;
            public string name;
            public string filter;
        }
        #endregion

        public TypeLib()
        {
        }

        /// <summary>
        /// An empty or null name returns null and adds nothing.
        /// </summary>
        public List AddList(string listName)
        {
            if (string.IsNullOrEmpty(listName))
            {
                return null;
            }
            List list = GetList(listName);
            if (list == null)
            {
                list = new List(listName);
                this.Add(list);
            }
            return list;
        }

        /// <summary>
        /// An unknown list name is ignored rather than creating the list, so AddList must be called
        /// first.
        /// </summary>
        public void AddItem(string listName, string itemName, string itemValue, string filter)
        {
            if (string.IsNullOrEmpty(listName))
            {
                return;
            }
            List list = GetList(listName);
            if (list != null)
            {
                list.AddItem(itemName,itemValue,filter);
            }
        }

        /// <summary>
        /// Linear search with case-sensitive, ordinal comparison; the first list with that name is
        /// returned, or null when none matches.
        /// </summary>
        public List GetList(string listName)
        {
            foreach(List list in this)
            {
                if(list.Name.Equals(listName))
                {
                    return list;
                }
            }
            return null;
        }
    }
}
