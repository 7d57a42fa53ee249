/*
 * Loads named value lists from an XML file whose root element is Lists and keeps them in two
 * forms. Lists maps each list name to the raw attribute sets of its Item elements. TypeLib
 * receives the name, value and optional filter of each item that has both a name and a value.
 * LoadDocument() builds the path from ComponentPath and ComponentFile and hands the parsed
 * document to LoadDocument(XmlDocument), which checks the root and calls LoadLists. LoadSuccessful
 * and LastException report how file loading went, so those errors are not thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace DD.GUI
{
    public class TypeLibXml
    {
        /// <summary>
        /// Only name, value and filter are read here; the other attribute names reach callers only
        /// through the raw dictionaries in Lists.
        /// </summary>
        public const string TagAttributeName = "name";
        public const string TagAttributeValue = "value";
        public const string TagAttributeDescription = "description";
        public const string TagAttributeDefault = "default";
        public const string TagAttributeListSource = "listSource";
        public const string TagAttributeFilter = "filter";
        public const string TagAttributeControlType = "controlType";
        public const string TagAttributeFromListOnly = "fromListOnly";

        private const string TagLists = "Lists";
        private const string TagList = "List";
        private const string TagItem = "Item";
        
        private Dictionary<String, Collection<Dictionary<String, string>>> lists;
        private TypeLib typeLib;

        /// <summary>
        /// Set when parsing fails; a later successful load does not clear it.
        /// </summary>
        private Exception exception;
        private bool loadSuccessful;

        private String _componentPath;
        /// <summary>
        /// Where to find the file
        /// </summary>
        public String ComponentPath
        {
            get
            {
                return _componentPath;
            }
            set
            {
                _componentPath = value;
            }
        }
        private String _componentFile;
        /// <summary>
        /// the file to read
        /// </summary>
        public String ComponentFile
        {
            get
            {
                return _componentFile;
            }
            set
            {
                _componentFile = value;
            }
        }

        public Dictionary<String, Collection<Dictionary<String, string>>> Lists
        {
            get { return lists; }
        }

        public TypeLib TypeLib
        {
            get { return typeLib; }
        }

        public Exception LastException
        {
            get { return exception; }
            protected set { exception = value;  }
        }

        public bool LoadSuccessful
        {
            get { return loadSuccessful; }
            protected set { loadSuccessful = value; }
        }

        public TypeLibXml(String cmpPath, String cmpFile)
        {
            ComponentFile = cmpFile;
            ComponentPath = cmpPath;
            lists = new Dictionary<string, Collection<Dictionary<string, string>>>();
            typeLib = new TypeLib();
            LastException = null;
            LoadSuccessful = false;
        }

        public void LoadDocument()
        {
            // Returns early only when both parts are empty. With just one part empty, the path
            // still gets a backslash, as in "\\lists.xml".
            if (String.IsNullOrEmpty(ComponentPath) && String.IsNullOrEmpty(ComponentFile))
            {
                return;
            }
            // A missing file leaves LoadSuccessful and the loaded lists unchanged.
            if (File.Exists(ComponentPath + "\\" + ComponentFile))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched during loading.
                document.XmlResolver = null;

                try
                {
                    document.Load(ComponentPath + "\\" + ComponentFile);
                }
                catch (Exception ex)
                {
                    LastException = ex;
                    LoadSuccessful = false;
                    return;
                }
                                
                LoadDocument(document);
            }
        }

        public void LoadDocument(XmlDocument document)
        {
            if (document == null)
                throw new ArgumentNullException();

            // Any other root, or a document with no root, marks the load as failed and leaves
            // earlier lists in place.
            if ((document.DocumentElement != null) && (document.DocumentElement.Name.Equals(TagLists)))
            {
                LoadLists(document.DocumentElement);
                LoadSuccessful = true;
            }
            else
            {
                LoadSuccessful = false;
            }
        }

        private void LoadLists(XmlNode parentNode)
        {
            if (parentNode == null)
            {
                return;
            }
            
            // TypeLib is cleared on each load but the lists dictionary is not, so a name loaded
            // earlier keeps its first collection.
            this.TypeLib.Clear();

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Name.Equals(TagList) && (node.Attributes[TagAttributeName] != null))
                {
                    string listName = node.Attributes[TagAttributeName].Value;
                    Collection<Dictionary<string, string>> collection = new Collection<Dictionary<string, string>>();
                    TypeLib.List list = this.TypeLib.AddList(listName);

                    foreach (XmlNode itemNode in node.ChildNodes)
                    {
                        Dictionary<string, string> attributes = new Dictionary<string, string>();

                        // Example: a List named "Colors" holding Item name="Red" value="1"
                        // filter="x" and Item name="Any" gives lists["Colors"] two attribute
                        // dictionaries. The TypeLib list gets only Red, with filter x.
                        if (itemNode.Name.Equals(TagItem) && (itemNode.Attributes[TagAttributeName] != null))
                        {
                            foreach (XmlAttribute attribute in itemNode.Attributes)
                            {
                                attributes.Add(attribute.Name, attribute.Value);
                            }

                            collection.Add(attributes);

                            if ((list != null) && (itemNode.Attributes[TagAttributeValue] != null))
                            {
                                string itemName = itemNode.Attributes[TagAttributeName].Value;
                                string itemValue = itemNode.Attributes[TagAttributeValue].Value;
                                string itemFilter = null;

                                if (itemNode.Attributes[TagAttributeFilter] != null)
                                {
                                    itemFilter = itemNode.Attributes[TagAttributeFilter].Value;
                                }

                                list.AddItem(itemName, itemValue, itemFilter);
                            }
                        }
                    }
                   
                    // When several List elements share a name, only the first one's items are kept
                    // in Lists, though each still goes through AddList.
                    if (!lists.ContainsKey(listName))
                    {
                        lists.Add(listName, collection);
                    }
                    
                }
            }
            
            
        }

    }
}
