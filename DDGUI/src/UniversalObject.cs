/*
 * Holds settings read from XML under a components folder and caches them in static dictionaries.
 * UniversalObject is a string-keyed property bag with child items. DatabasesInfo loads one
 * database description per base type from Databases\<type>.xml and turns the root element's
 * attributes into a UniversalObject. TypesController loads TypeLib.xml in Initialize, then builds
 * TypeItem lists by name on demand, or takes them from a supplied lists node or by direct
 * insertion. Until Initialize clears the type cache, the first list stored for a name is the one
 * kept.
 */
namespace DD.GUI
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class UniversalObject
    {
        private string _name;
        public string Name
        {
            get { return _name; }

            // Goes through SetProperty so that the "name" entry and the _name field change
            // together.
            set { SetProperty("name", value); }
        }

        public void SetProperty(string name, string value)
        {
            if (_properties.ContainsKey(name))
            {
                _properties[name] = value;
            }
            else
            {
                _properties.Add(name, value);
            }

            // This is the only place _name is assigned, which keeps Name in step with the "name"
            // entry written through this method.
            if (name == "name")
            {
                _name = value;
            }
        }

        public string GetProperty(string name)
        {
            if (_properties.ContainsKey(name))
            {
                return _properties[name];
            }
            // A missing key gives an empty string rather than null, so GetProperty alone cannot
            // tell a missing property from one set to "".
            return "";
        }

        private Dictionary<string, string> _properties = new Dictionary<string, string>();
        public Dictionary<string, string> Properties
        {
            // The live dictionary is returned, so writes made through it skip SetProperty; a
            // direct write to "name" leaves Name unchanged.
            get { return _properties; }
        }

        public List<UniversalObject> Items = new List<UniversalObject>();
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DatabasesInfo
    {
        /// <summary>
        /// Cache shared by all callers and keyed by base type; only successful loads are stored, so
        /// a missing or unusable file is looked up again on each request.
        /// </summary>
        static Dictionary<string, UniversalObject> _databasesInfo = new Dictionary<string, UniversalObject>();
        static string _componentsFolderPath;

        /// <summary>
        /// Must run before the first GetDatabaseInfo call that misses the cache, because
        /// LoadDBOptions combines this path and Path.Combine throws ArgumentNullException for a
        /// null path.
        /// </summary>
        public static void Initialize(string componentsFolderPath)
        {
            _componentsFolderPath = componentsFolderPath;
        }

        public static UniversalObject GetDatabaseInfo(string baseType)
        {
            if (_databasesInfo.ContainsKey(baseType))
            {
                return _databasesInfo[baseType];
            }
            return LoadDBOptions(baseType);
        }

        #region Private Methods

        private static UniversalObject LoadDBOptions(string baseType)
        {
            //get Database Templates file.
            string schemaDBTemplates = System.IO.Path.Combine(_componentsFolderPath, "Databases\\" + baseType + ".xml");
            // For baseType "Custom" the file looked for is <folder>\Databases\Custom.xml; if it is
            // absent, null is returned and nothing is cached.
            if (!System.IO.File.Exists(schemaDBTemplates))
            {
                return null;
            }
            //Create XmlDocument file for the Database Templates file.
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document does not fetch external resources such as a DTD while
            // loading.
            doc.XmlResolver = null;
            doc.Load(schemaDBTemplates);

            // Uses the root element as the Database element, skipping any leading XML declaration
            // or comment.
            if (doc.DocumentElement != null)//scheme:Database
            {
                XmlNode nodeDatabase = doc.DocumentElement;
                if (nodeDatabase.Attributes != null)
                {
                    UniversalObject databaseInfo = new UniversalObject();
                    foreach (XmlNode node in nodeDatabase.Attributes)
                    {
                        // Every attribute of the root becomes a property under its own name, and a
                        // "name" attribute also sets Name.
                        databaseInfo.SetProperty(node.Name, node.Value);
                    }
                    // GetDatabaseInfo calls here only after a cache miss, so in that flow Add does
                    // not meet an existing key.
                    _databasesInfo.Add(baseType, databaseInfo);
                    return databaseInfo;
                }
            }
            return null;
        }

        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class TypesController
    {
        /// <summary>
        /// Type lists by name, shared by all callers and emptied by Initialize.
        /// </summary>
        private static Dictionary<string, TypeItem> _schemeTypes = new Dictionary<string, TypeItem>();
        private static XmlNamespaceManager _xmlNameSpaceTypeLib;
        private static XmlDocument _xmlTypeLib;

        public static void Initialize(string componentsFolderPath)
        {
            _schemeTypes.Clear();

            string componentsFolder;
            // With no folder given, the folder is the "Directory" value of a registry key under
            // HKEY_LOCAL_MACHINE plus "\Components". If the key is absent, Initialize returns with
            // the cache cleared and any earlier TypeLib document left in place.
            if (string.IsNullOrEmpty(componentsFolderPath))
            {
                // Usually files will be loaded from Code Charge Studio folder
                // (SOFTWARE\GarlaLio\CodeChargeStudio5\Directory).
                Microsoft.Win32.RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\GarlaLio\\CodeChargeStudio5");
                if (registry == null)
                    return;

                componentsFolder = (string)registry.GetValue("Directory", "");
                componentsFolder += "\\Components";
            }
            else
            {
                componentsFolder = componentsFolderPath;
            }

            if (!string.IsNullOrEmpty(componentsFolder))
            {
                _xmlTypeLib = new XmlDocument();
                _xmlTypeLib.XmlResolver = null;
                _xmlTypeLib.Load(componentsFolder + "\\TypeLib.xml");

                _xmlNameSpaceTypeLib = new XmlNamespaceManager(_xmlTypeLib.NameTable);
                // Binds the "scheme" prefix used in LoadType's XPath to the namespace URI the
                // TypeLib elements must carry to be found.
                _xmlNameSpaceTypeLib.AddNamespace("scheme", "x-schema:Component.xsd");
            }
        }

        /// <summary>
        /// Returns the cached list, or loads it from TypeLib.xml on first request; gives null for
        /// an empty name or a name TypeLib does not define.
        /// </summary>
        public static TypeItem GetCCSType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            if (_schemeTypes.ContainsKey(typeName) == true)
            {
                return _schemeTypes[typeName];
            }
            if (LoadType(typeName) == false)
            {
                return null;
            }

            return _schemeTypes[typeName];
        }

        /// <summary>
        /// Quotes a string for an XPath expression, which has no escape for quote characters. For
        /// example, abc gives 'abc' and it's gives "it's", while a'b"c, which holds both kinds,
        /// gives concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        private static bool LoadType(string typeName)
        {
            if (_schemeTypes.ContainsKey(typeName) == true)
            {
                return true;
            }

            // Until Initialize has loaded TypeLib.xml, every lookup fails here.
            if (_xmlTypeLib == null)
                return false;

            // The path is relative to the document, so it matches only when the root element is
            // scheme:Lists; ToXPathLiteral lets a name containing quotes still match exactly.
            XmlNode typeNode = _xmlTypeLib.SelectSingleNode("scheme:Lists/scheme:List[@name=" + ToXPathLiteral(typeName) + "]", _xmlNameSpaceTypeLib);
            if (typeNode == null)
            {
                return false;
            }

            TypeItem newType = new TypeItem();
            newType.Name = typeName;

            foreach (XmlNode childNode in typeNode.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    TypeValueItem typeItem = new TypeValueItem();
                    // Attribute names are compared case-insensitively; attributes other than name,
                    // value and filter are ignored.
                    foreach (XmlAttribute attribute in childNode.Attributes)
                    {
                        switch (attribute.Name.ToLower())
                        {
                            case "name":
                                typeItem.Name = attribute.Value;
                                break;
                            case "value":
                                typeItem.Value = attribute.Value;
                                break;
                            case "filter":
                                typeItem.Filter = attribute.Value;
                                break;
                        }
                    }
                    // Items are keyed by their name attribute and added in document order.
                    newType.ListOfValues.Add(typeItem.Name, typeItem);
                }
            }
            // The list is cached only after all its items are read, so a list that fails partway
            // is not stored.
            _schemeTypes.Add(typeName, newType);
            return true;
        }

        /// <summary>
        /// Merges lists from an already parsed node instead of TypeLib.xml; returns false only when
        /// the node is null or its name is not "lists" in any letter case.
        /// </summary>
        public static bool LoadListsFromXml(XmlNode xmlListNode)
        {
            if (xmlListNode == null)
            {
                return false;
            }

            if (xmlListNode.Name.ToLower() != "lists")
            {
                return false;
            }

            foreach (XmlNode nodeList in xmlListNode.ChildNodes)
            {
                TypeItem newType = new TypeItem();
                foreach (XmlAttribute attribute in nodeList.Attributes)
                {
                    switch (attribute.Name.ToLower())
                    {
                        case "name":
                            newType.Name = attribute.Value;
                            break;
                    }
                }

                // A list whose name is already cached, from TypeLib or an earlier call, is skipped
                // whole, so the first definition wins.
                if (_schemeTypes.ContainsKey(newType.Name) == false)
                {
                    foreach (XmlNode nodeListItem in nodeList.ChildNodes)
                    {
                        if (nodeListItem.NodeType != XmlNodeType.Element)
                            continue;
                        TypeValueItem typeItem = new TypeValueItem();
                        foreach (XmlAttribute attribute in nodeListItem.Attributes)
                        {
                            switch (attribute.Name.ToLower())
                            {
                                case "name":
                                    typeItem.Name = attribute.Value;
                                    break;
                                case "value":
                                    typeItem.Value = attribute.Value;
                                    break;
                                case "filter":
                                    typeItem.Filter = attribute.Value;
                                    break;
                            }
                        }

                        // Only element child nodes are read as items; comment and text nodes are
                        // skipped above.
                        newType.ListOfValues.Add(typeItem.Name, typeItem);
                    }
                    _schemeTypes.Add(newType.Name, newType);
                }
            }
            return true;
        }

        /// <summary>
        /// Insert new type to types controller instance
        /// </summary>
        /// <param name="newSchemeType">Scheme type that must be added to types controller</param>
        public static void InsertNewType(TypeItem newSchemeType)
        {
            if (newSchemeType == null || string.IsNullOrEmpty(newSchemeType.Name))
                return;

            // When an entry with the same name exists, it is kept and the new one is dropped
            // without notice.
            if (_schemeTypes.ContainsKey(newSchemeType.Name) == false)
                _schemeTypes.Add(newSchemeType.Name, newSchemeType);
        }

        /// <summary>
        /// Check whether the requested type is already loaded
        /// </summary>
        /// <param name="typeName">name to check for</param>
        /// <returns>true if type is already loaded</returns>
        public static bool IsLoaded(string typeName)
        {
            // Checks the cache only; unlike GetCCSType it never loads anything from TypeLib.
            return _schemeTypes.ContainsKey(typeName);
        }
    }
}
