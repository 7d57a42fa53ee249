using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace ELRINEX
{
    /// <summary>
    /// Реализация расширенного свойства. Здесь же описываются фиксированные имена стандартных свойств.
    /// </summary>
    [DebuggerDisplay("PropertyName = {PropertyName}; PropertyValue = {PropertyValue}")]
    public class ExtendedProperty
    {
        /// <summary>
        /// Имя свойства схемы (таблицы) или пользовалетя
        /// </summary>
        public string PropertyName;
        /// <summary>
        /// Значение свойства схемы (таблицы) или пользовалетя
        /// </summary>
        public string PropertyValue;

        /// <summary>
        /// Protected properties survive ClearItems.
        /// </summary>
        public bool Protected;

        /// <summary>
        /// The copy leaves Protected false, so an imported property loses its protection.
        /// </summary>
        public ExtendedProperty Clone()
        {
            ExtendedProperty p = new ExtendedProperty();
            p.PropertyName = this.PropertyName;
            p.PropertyValue = this.PropertyValue;

            return p;
        }

    }
    /// <summary>
    /// Коллекция расширенных свойств
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    public class ExtendedPropertyCollection : System.Collections.ObjectModel.Collection<ExtendedProperty>
    {
        /// <summary>
        /// Name index over the list; on duplicate names it keeps the first item added.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, ExtendedProperty> dictionary = new System.Collections.Generic.Dictionary<string, ExtendedProperty>();

        internal ExtendedPropertyCollection()
            : base()
        {
        }

        /// <summary>
        /// Получить значение расширенного свойства (или установить, если таковое отсутствует)
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                // Throws KeyNotFoundException when the name is absent.
                return this.dictionary[propertyName].PropertyValue;
            }
            set
            {
                if (!this.dictionary.ContainsKey(propertyName))
                {
                    this.Add(propertyName, value);
                }
                else
                {
                    this.dictionary[propertyName].PropertyValue = value;
                }
            }
        }

        /// <summary>
        /// Удаляет свойство с указанном именем из коллекции
        /// </summary>
        /// <param name="propertyName"></param>
        public void Remove(string propertyName)
        {
            if (this.dictionary.ContainsKey(propertyName))
            {
                this.Remove(this.dictionary[propertyName]);
            }
        }

        /// <summary>
        /// Проверка наличия свойства с указанным именем в коллекции
        /// </summary>
        public bool Contains(string propertyName)
        {
            return this.dictionary.ContainsKey(propertyName);
        }
 
        /// <summary>
        /// Добавляет свойство к данной коллекции
        /// </summary>
        /// <param name="propName">Имя свойства</param>
        /// <param name="propValue">Значение свойства</param>
        public void Add(string propName, string propValue)
        {
            ExtendedProperty p = new ExtendedProperty();
            p.PropertyName = propName;
            p.PropertyValue = propValue;
            this.Add(p);
        }

        /// <summary>
        /// Добавляет свойство к данной коллекции
        /// </summary>
        /// <param name="propName">Имя свойства</param>
        /// <param name="propValue">Значение свойства</param>
        /// <param name="protectedProp"> </param>
        public void Add(string propName, string propValue, bool protectedProp)
        {
            ExtendedProperty p = new ExtendedProperty();
            p.PropertyName = propName;
            p.PropertyValue = propValue;
            p.Protected = protectedProp;
            this.Add(p);
        }

        /// <summary>
        /// Clear keeps protected properties: they are saved, the list and index are emptied, then
        /// they are added back and indexed again through InsertItem.
        /// </summary>
        protected override void ClearItems()
        {
            List<ExtendedProperty> propList = new List<ExtendedProperty>();
            foreach (ExtendedProperty prop in this)
            {
                if (prop.Protected)
                    propList.Add(prop);
            }
            base.ClearItems();
            this.dictionary.Clear();
            foreach (ExtendedProperty prop in propList)
            {
                base.Add(prop);
            }
        }

        protected override void InsertItem(int index, ExtendedProperty item)
        {
            base.InsertItem(index, item);
            // A duplicate name is still added to the list but not indexed, so name lookups find
            // the earlier item.
            if (!this.dictionary.ContainsKey(item.PropertyName))
            {
                this.dictionary.Add(item.PropertyName, item);
            }
        }

        public void ImportProperty(ExtendedProperty p)
        {
            if (p != null)
            {
               base.Add(p.Clone());
            }
        }

        protected override void RemoveItem(int index)
        {
            // Removes the name from the index only when the index points to the item removed.
            if (this.dictionary.ContainsKey(this[index].PropertyName) && this.dictionary[this[index].PropertyName] == this[index])
            {
                this.dictionary.Remove(this[index].PropertyName);
            }

            base.RemoveItem(index);
        }

        protected override void SetItem(int index, ExtendedProperty item)
        {
            ExtendedProperty old = null;
            if ((index < this.Count) &&(this.dictionary.ContainsKey(this[index].PropertyName)))
            {
               old = this.dictionary[this[index].PropertyName];
               this.dictionary.Remove(this[index].PropertyName);
            }
            // Add throws when another item already has the new name, and this happens before the
            // list is changed.
            try
            {
                this.dictionary.Add(item.PropertyName, item);
            }
            catch (ArgumentException)
            {
                if (old != null)
                    this.dictionary[old.PropertyName] = old;
                throw;
            }
            base.SetItem(index, item);
        }
    }
}
