using System;
using System.Collections.Generic;

namespace CCDB
{
	/// <summary>
	/// Extended collections of actions definitions
	/// </summary>
	public class DefActionsEx : IDefActions
	{
		//-----------------------
		#region Fields
		private Dictionary<string, DefActionEx> dictionary = new Dictionary<string,DefActionEx>();
		/// <summary>
		/// The list keeps every added action, including duplicates and actions with a null Name.
		/// The dictionary keeps only the first action added for each name.
		/// </summary>
		private List<DefActionEx> list = new List<DefActionEx>();
		#endregion

		#region Construction/Destruction
		#endregion
		//-----------------------

        /// <summary>
        /// Add another action definitions
        /// </summary>
        /// <param name="action">Action definitions</param>
		public void Add(DefActionEx action)
		{
			if (null != action)
			{
				list.Add(action);
				if ((null != action.Name) && !dictionary.ContainsKey(action.Name))
				{
					dictionary.Add(action.Name, action);
				}
			}
		}

        /// <summary>
        /// Remove given action definitions
        /// </summary>
        /// <param name="action">Action definitions</param>
        public void Remove(DefActionEx action)
		{
			if ((action != null) && list.Contains(action))
			{
				list.Remove(action);
				// The name key is removed even if it maps to a different action with the same name
				// that is still in the list.
				if ((null != action.Name) && dictionary.ContainsKey(action.Name))
				{
					dictionary.Remove(action.Name);
				}
			}
		}

		/// <summary>
		/// Очистка коллекции
		/// </summary>
		public void Clear()
		{
			list.Clear();
			dictionary.Clear();
		}

        /// <summary>
        /// Возвращает количество элементов в коллекции
        /// </summary>
        /// <returns></returns>
		public int Count()
		{
			return list.Count;
		}

        /// <summary>
        /// Индексатор по объекту
        /// </summary>
        /// <returns>Возвращает объект - определение операции</returns>
        public IDefAction this[object key]
        {
            get 
            {
                if (key is string)
                {
                    // String lookup is by exact, case-sensitive name. Unnamed actions can be
                    // reached only by index.
                    if (dictionary.ContainsKey((string)key))
                        return dictionary[(string)key];
                    return null;
                }
                else if (key is int)
                {
                    // An out-of-range index, or a key of any other type such as short or long,
                    // gives null rather than an exception.
                    if (((int)key >= 0) && ((int)key < list.Count))
                        return list[(int)key];
                    return null;
                }
                else 
                    return null;
            }
        }

        public bool Contains(string actionName)
        {
            // A null actionName makes the Dictionary throw ArgumentNullException.
            return (dictionary.ContainsKey(actionName));
        }
	};
}
