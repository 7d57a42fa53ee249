/*
 * Keeps attributes in insertion order in a list and indexes them by name in a dictionary. Add,
 * Remove and Clear update both stores; Count, Contains and the indexer each read from one of them.
 */
namespace CCDB
{
	using System.Collections.Generic;

	public class DefAttributesEx : IDefAttributes
	{
		private Dictionary<string, DefAttributeEx> dictionary = new Dictionary<string, DefAttributeEx>();
		private List<DefAttributeEx> list = new List<DefAttributeEx>();


        /// <summary>
        /// Null attributes are ignored. An attribute with no name, or a second one with a name
        /// already present, goes into the list only, so it can be reached by position but not by
        /// name.
        /// </summary>
        public void Add(DefAttributeEx attr)
        {
            if (null != attr)
            {
                list.Add(attr);
                if ((null != attr.Name) && !dictionary.ContainsKey(attr.Name))
                {
                    dictionary.Add(attr.Name, attr);
                }
            }
        }

        public void Remove(DefAttributeEx attr)
        {
            if ((attr != null) && list.Contains(attr))
            {
                list.Remove(attr);
                if ((null != attr.Name) && dictionary.ContainsKey(attr.Name))
                {
                    dictionary.Remove(attr.Name);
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
            return this.list.Count;
        }

        /// <summary>
        /// A string key looks up by name and an int key by position. A missing name, an index
        /// outside 0..Count-1, or a key of any other type (including null) yields null.
        /// </summary>
        public IDefAttribute this[object key]
        {
            get
            {
                if (key is string)
                {
                    return  (dictionary.ContainsKey((string) key)) ? dictionary[(string) key] : null;
                }

                if (key is int)
                {
                    return ((int) key >= 0 && (int) key < list.Count) ? list[(int) key] : null;
                }

                return null;
            }
        }

        public bool Contains(string attributeName)
        {
            return dictionary.ContainsKey(attributeName);
        }
	}
}
