/*
 * Loads a component's control configuration from the XML file at ComponentPath\ComponentFile into
 * three lookups: events and properties keyed by their name attribute, and named lists of item
 * attribute maps. The constructor only stores the location and creates empty dictionaries.
 * LoadDocument must be called to fill them, after which LoadSuccessful and LastException report
 * the outcome. Only a root element named Component is accepted, and its Events, Properties and
 * Lists children each go to their own loader. Repeated names keep the first entry, and a second
 * LoadDocument call adds to the existing dictionaries without clearing them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Collections.ObjectModel;


namespace DD.GUI
{
    public class ControlsConfigXml
    {

        /// <summary>
        /// TagAttributeName identifies events, properties, lists and list items. Other attribute
        /// names arrive as ordinary keys in the loaded attribute maps.
        /// </summary>
        public const string TagAttributeName = "name";
        public const string TagAttributeValue = "value";
        public const string TagAttributeDescription = "description";
        public const string TagAttributeDefault = "default";
        public const string TagAttributeListSource = "listSource";
        public const string TagAttributeFilter = "filter";
        public const string TagAttributeControlType = "controlType";
        public const string TagAttributeFromListOnly = "fromListOnly";

        // Один из корневых узлов XML-дерева
        private const string TagComponent = "Component";
        private const string TagEvents = "Events";
        private const string TagEvent = "Event";
        private const string TagProperties = "Properties";
        private const string TagProperty = "Property";
        private const string TagLists = "Lists";
        private const string TagList = "List";
        private const string TagItem = "Item";

        /// <summary>
        /// Maps each event name to its remaining attributes; the name attribute itself is not
        /// stored in the inner map.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> events;
        /// <summary>
        /// Maps each property name to a ControlConfigProperty holding every attribute except name.
        /// </summary>
        private Dictionary<string, ControlConfigProperty> properties;
        /// <summary>
        /// Maps each list name to its items; each item is a map of all its attributes, name
        /// included.
        /// </summary>
        private Dictionary<string, Collection<Dictionary<string, string>>> lists;

        /// <summary>
        /// Holds only an XML load failure. A missing file or a wrong root element leaves it
        /// unchanged.
        /// </summary>
        private Exception exception;
        private bool loadSuccessful;

        private string _componentPath;
        private string _componentFile;
        private string _componentName;

        public Dictionary<string, Dictionary<string, string>> Events
        {
            get { return events; }
        }

        public Dictionary<string, ControlConfigProperty> Properties
        {
            get { return properties; }
        }

        public Dictionary<string,  Collection<Dictionary<string, string>>> Lists
        {
            get { return lists; }           
        }

        public Exception LastException
        {
            get { return exception; }
            protected set { exception = value; }
        }

        public bool LoadSuccessful
        {
            get { return loadSuccessful; }
            protected set { loadSuccessful = value; }
        }

        public string ComponentPath
        {
            get { return _componentPath; }
            set { _componentPath = value; }
        }

        public string ComponentFile
        {
            get { return _componentFile; }
            set { _componentFile = value; }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set { _componentName = value; }
        }

        /// <summary>
        /// No file access happens here; nothing is read until LoadDocument runs.
        /// </summary>
        public ControlsConfigXml(string cmpPath, string cmpFile)
        {
            ComponentFile = cmpFile;
            ComponentPath = cmpPath;
            events = new Dictionary<string, Dictionary<string, string>>();
            properties = new Dictionary<string, ControlConfigProperty>();
            lists = new Dictionary<string, Collection<Dictionary<string, string>>>();
            LastException = null;
            LoadSuccessful = false;            
        }

        public void LoadDocument()
        {
            // Проверяем наличие пути к файлу
            if (string.IsNullOrEmpty(ComponentPath) && string.IsNullOrEmpty(ComponentFile))
                return;

            // A missing file is not reported: the method returns quietly and LoadSuccessful keeps
            // its prior value, which is false on a fresh instance.
            if (File.Exists(ComponentPath + @"\" + ComponentFile))
            {
                XmlDocument xml = new XmlDocument();
                // With a null XmlResolver, external DTDs and entities referenced by the file are
                // not fetched.
                xml.XmlResolver = null;
                try
                {
                    xml.Load(ComponentPath + @"\" + ComponentFile);
                }
                catch (Exception ex)
                {
                    // Parse and IO errors are captured instead of rethrown, so callers must check
                    // LoadSuccessful and LastException.
                    LastException = ex;
                    LoadSuccessful = false;
                    return;
                }
                // Делаем выборку только Components/Component, как корневого объекта
                if (xml.DocumentElement != null && xml.DocumentElement.Name.Equals(ControlsConfigXml.TagComponent))
                {
                    // The root's name attribute is optional; without it ComponentName keeps
                    // whatever was set before.
                    if (xml.DocumentElement.Attributes[TagAttributeName] != null)
                        ComponentName = xml.DocumentElement.Attributes[TagAttributeName].Value;

                    // Children with other names are ignored. Several Events, Properties or Lists
                    // blocks are merged, and the first definition of a name wins.
                    foreach (XmlNode node in xml.DocumentElement.ChildNodes)
                    {
                        // Грузим обработчики событий
                        if (node.Name.Equals(TagEvents))
                        {
                            LoadEvents(node);
                        }
                        // Грузим свойства
                        else if (node.Name.Equals(TagProperties))
                        {
                            LoadProperties(node);
                        }

                        else if (node.Name.Equals(TagLists))
                        {
                            LoadLists(node);
                        }
                    }
                    // Set to true even when all three sections are empty or absent.
                    LoadSuccessful = true;
                    return;
                }
                // Reached when the document has no root element or the root is not named
                // Component.
                LoadSuccessful = false;
            }
        }
    



        /// <summary>
        /// Загружает список списков
        /// CONFIG_PATH\Components\*.xml/Components/Component(name=[Control_type])/Lists/List(name=[list_name])
        /// </summary>
        /// <param name="parentNode">Ссылка на Lists</param>
        private void LoadLists(XmlNode parentNode)
        {
            if (parentNode == null)
                return;

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                // A List without a name attribute is skipped together with all its items.
                if (node.Name.Equals(TagList) && node.Attributes[TagAttributeName] != null) // Списки
                {
                    string listName = node.Attributes[TagAttributeName].Value;
                    Collection<Dictionary<string, string>> intItems = new Collection<Dictionary<string, string>>();

                    foreach (XmlNode subnode in node.ChildNodes)//Items
                    {
                        Dictionary<string, string> col = new Dictionary<string, string>();
                        // Only Item elements that carry a name are kept; other child nodes,
                        // including text and comments, are dropped. Add cannot meet a duplicate
                        // key, because well-formed XML forbids repeated attributes on one element.
                        if (subnode.Name.Equals(TagItem) && subnode.Attributes[TagAttributeName] != null) // List/Item
                        {
                            foreach (XmlAttribute attrib in subnode.Attributes)
                            {
                                col.Add(attrib.Name, attrib.Value);
                            }

                            intItems.Add(col);
                   
                        }
                    }
                    // A second List with the same name is still parsed but then discarded, so the
                    // first one is kept.
                    if (!lists.ContainsKey(listName)) //если список еще не загружался, добавляем его
                        lists.Add(listName, intItems);
                }
            }
        }

        private void LoadProperties(XmlNode parentNode)
        {
            if (parentNode == null)
                return;

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                // The name check here guarantees that key is non-null by the time it reaches
                // ContainsKey.
                if (node.Name.Equals(TagProperty) && node.Attributes[TagAttributeName] != null) // Свойства
                {
                    // Название нового атрибута
                    string key = null;
                    // Параметры нового аттрибута
                    ControlConfigProperty col = new ControlConfigProperty();
                    foreach (XmlAttribute attrib in node.Attributes)
                    {
                        if (attrib.Name.Equals(TagAttributeName))
                        {
                            key = attrib.Value;
                        }
                        else
                        {
                            col.Add(attrib.Name, attrib.Value);
                        }
                    }
                    // Duplicate names keep the first definition. For example, two Property
                    // elements named Width leave only the first one's attributes.
                    if (!properties.ContainsKey(key))
                        properties.Add(key, col);
                }
            }
        }

        private void LoadEvents(XmlNode parentNode)
        {
            if (parentNode == null)
                return;

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Name.Equals(TagEvent) && node.Attributes[TagAttributeName] != null)
                {
                    // Название нового атрибута
                    string key = null;
                    // Параметры нового аттрибута
                    Dictionary<string, string> col = new Dictionary<string, string>();
                    foreach (XmlAttribute attrib in node.Attributes)
                    {
                        if (attrib.Name.Equals(TagAttributeName))
                        {
                            key = attrib.Value;
                        }
                        else
                        {
                            col.Add(attrib.Name, attrib.Value);
                        }
                    }
                    // Same first-wins rule as for properties.
                    if (!events.ContainsKey(key))
                        events.Add(key, col);
                }
            }


        }



    }
}
