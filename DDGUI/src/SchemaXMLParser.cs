/*
 * Reads component metadata XML into shared tables of property definitions, control entries, grid
 * settings and events. The constructor resolves the components folder from its argument or a
 * registry value, loads the type library, and then loads DataDictionary.xml, whose database,
 * schematypes and propertiesingrid sections go to separate loaders. A schema type whose source is
 * not a list calls GetControlName for each item. GetControlName reads a component file, adds its
 * grouped properties to the field definitions and to a ControlEntry, and caches its events. Most
 * collections are static, so every instance and the static event lookups share one set of data,
 * and later loads add to it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;

namespace DD.GUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    class SchemaXMLParser
    {
        /// <summary>
        /// Maps a lowercased table property name to its TableType attribute; this map is per
        /// instance, unlike the static definition lists.
        /// </summary>
        private Dictionary<string, string> _tableTypeProps = new Dictionary<string, string>();
        /// <summary>
        /// Lowercased names of table and field properties marked hidden.
        /// </summary>
        private List<String> _hiddenProperties = new List<string>();
        /// <summary>
        /// Maps a lowercased field name to (lowercased database type, condition) pairs parsed from
        /// hideForCases.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<string, string>>> _hideConditions = new Dictionary<string, List<KeyValuePair<string, string>>>();

        /// <summary>
        /// Static and keyed by property name; the first definition of a name wins, and entries
        /// survive every later Load.
        /// </summary>
        private static Dictionary<string, FieldEntry> _baseDefProps = new Dictionary<string, FieldEntry>();
        private static List<FieldEntry> _tableDefProps = new List<FieldEntry>();
        private static List<FieldEntry> _fieldDefProps = new List<FieldEntry>();
        /// <summary>
        /// Maps a lowercased property name to its hideByDefault flag.
        /// </summary>
        private static Dictionary<string, bool> _propertiesInGrid = new Dictionary<string, bool>();
        private static List<ControlEntry> _controlItems = new List<ControlEntry>();
        /// <summary>
        /// Cache of events per component name, filled by LoadControlEventsInfo only for components
        /// that declare at least one event.
        /// </summary>
        private static Dictionary<string, Dictionary<string, DDEvent>> _eventsPerControls = new Dictionary<string, Dictionary<string, DDEvent>>();
        /// <summary>
        /// Static, so the static event loaders use whatever folder the last constructed instance
        /// set.
        /// </summary>
        private static string _componentsFolderPath;
        private System.Xml.XmlNamespaceManager _xmlNameSpaceTypeLib;
        private XmlDocument _xmlTypeLib;
        private TypeLibXml typeLibXml;
        private TypeLib typeLib;
        /// <summary>
        /// Static and replaced by each constructor; LoadSchemaType reads it to translate list item
        /// names.
        /// </summary>
        private static Translations _translations;

        private static String ComponentsFolderPath
        {
            get
            {
                // While the cache is empty, every get consults the registry again; a missing key
                // returns null and caches nothing.
                if (string.IsNullOrEmpty(_componentsFolderPath))
                {
                    RegistryKey rkCCS = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GarlaLio\CodeChargeStudio5");

                    if (rkCCS == null)
                    {
                        return null;
                    }
                    // A key without a Directory value yields "" here, so the path becomes just
                    // "\Components"; with Directory "C:\App" it becomes "C:\App\Components".
                    _componentsFolderPath = (String)rkCCS.GetValue("Directory", ""); 
                    
                    _componentsFolderPath += @"\Components";
                }
                return _componentsFolderPath;
            }
            set
            {
                // An empty argument falls back to the same registry lookup as the getter; a
                // missing key leaves the previous value in place.
                if (string.IsNullOrEmpty(value))
                {
                    RegistryKey rkCCS = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GarlaLio\CodeChargeStudio5");

                    if (rkCCS == null)
                    {
                        return;
                    }
                    _componentsFolderPath = (String)rkCCS.GetValue("Directory", "");
                    
                    _componentsFolderPath += @"\Components";
                }
                else
                {
                    _componentsFolderPath = value;
                }
            }
        }

        public List<FieldEntry> FieldDefProperties
        {
            get
            {
                return _fieldDefProps;
            }
        }

        public List<FieldEntry> TableDefProperties
        {
            get
            {
                return _tableDefProps;
            }
        }

        public Dictionary<string, FieldEntry> BaseDefProperties
        {
            get
            {
                return _baseDefProps;
            }
        }

        public List<ControlEntry> Controls
        {
            get { return _controlItems; }
            set { _controlItems = value; }
        }

        public List<String> HiddenProperties
        {
            get 
            {
                return _hiddenProperties;
            }
        }

        public Dictionary<string, string> TableTypeProps
        {
            get { return _tableTypeProps; }
            set { _tableTypeProps = value; }
        }

        public Dictionary<string, List<KeyValuePair<string, string>>> HideConditions
        {
            get { return _hideConditions; }
        }

        public static Dictionary<string, Dictionary<string, DDEvent>> EventsPerControls
        {
            get { return _eventsPerControls; }
        }

        public Dictionary<string, bool> PropertiesInGrid
        {
            get { return _propertiesInGrid; }
            set { _propertiesInGrid = value; }
        }

        public SchemaXMLParser(string folderPath, Translations translations)
        {
            // Assigning through the property lets a null or empty folderPath resolve from the
            // registry.
            ComponentsFolderPath = folderPath;
            _translations = translations;
            // Runs before the emptiness check, so it also runs when no folder could be found.
            DatabasesInfo.Initialize(ComponentsFolderPath);
            // Without a folder nothing is loaded, and the definition lists keep whatever earlier
            // instances stored in the shared static fields.
            if (!string.IsNullOrEmpty(ComponentsFolderPath))
            {
                _xmlTypeLib = new XmlDocument();
                // With a null resolver, Load does not fetch external references such as DTDs.
                _xmlTypeLib.XmlResolver = null;
                _xmlTypeLib.Load(_componentsFolderPath + "\\TypeLib.xml");
                typeLibXml = new TypeLibXml(_componentsFolderPath, "\\TypeLib.xml");
                // GetControlName later uses the resulting typeLib to map default values to list
                // item names.
                typeLibXml.LoadDocument(_xmlTypeLib);
                typeLib = typeLibXml.TypeLib;
                _xmlNameSpaceTypeLib = new XmlNamespaceManager(_xmlTypeLib.NameTable);
                _xmlNameSpaceTypeLib.AddNamespace("scheme", "x-schema:Component.xsd");

                // Must come after the type library is loaded, because schema types in the
                // dictionary can load component files that read typeLib.
                Load(_componentsFolderPath + "\\DataDictionary.xml");

                TypesController.GetCCSType("DataTypeList");
            }
        }

        private void Load(string strFileName)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(strFileName);

            // Takes the root element, so an XML declaration or a leading comment is skipped.
            XmlNode root = xmlDocument.DocumentElement;

            // An empty root leaves previous definitions intact; otherwise the table and field
            // lists are rebuilt, while base properties, control entries and events are not
            // cleared.
            if (root.HasChildNodes)
            {
                _tableDefProps.Clear();
                _fieldDefProps.Clear();
                RecursiveLoad(root);
            }
        }

        /// <summary>
        /// Handles a database element: its property children go to the base definitions and its
        /// table children to LoadTable.
        /// </summary>
        private void LoadDataBase(XmlNode pParent)
        {
            foreach (XmlNode child in pParent.ChildNodes)
            {
                if (child.Name.Equals("property", StringComparison.OrdinalIgnoreCase))
                {
                    FieldEntry field = new FieldEntry();
                    // Attribute names match case-sensitively here, so "Name" or "TYPE" are
                    // ignored.
                    foreach (XmlAttribute attr in child.Attributes)
                    {
                        {
                            switch (attr.Name)
                            {
                                case "name":
                                    field.FieldName = attr.Value;
                                    break;
                                case "type":
                                    field.FieldType = attr.Value;
                                    break;
                            }
                        }
                    }
                    field.FieldValue = child.Value;
                    // A property without a name attribute leaves FieldName null, and ContainsKey
                    // throws on a null key.
                    if (!_baseDefProps.ContainsKey(field.FieldName))
                    {
                        _baseDefProps.Add(field.FieldName, field);
                    }
                }
                else if (child.Name.Equals("table", StringComparison.OrdinalIgnoreCase))
                {
                    LoadTable(child);
                }
            }
        }

        /// <summary>
        /// Reads one table element: property children become table definitions, and the element
        /// children of each field child become field definitions.
        /// </summary>
        private void LoadTable(XmlNode pParent)
        {
            foreach (XmlNode child in pParent.ChildNodes)
            {
                if (child.Name.Equals("property", StringComparison.OrdinalIgnoreCase))
                {
                    FieldEntry field = new FieldEntry();
                    // Read up front so that isHidden and TableType can use the name whatever the
                    // attribute order; this throws if the element has no name attribute.
                    string name = child.Attributes.GetNamedItem("name").Value;
                    foreach (XmlAttribute attr in child.Attributes)
                    {
                        switch (attr.Name)            
                        {
                            case "name":
                                field.FieldName = attr.Value;
                                break;
                            case "type":
                                field.FieldType = attr.Value;
                                break;
                            case "isHidden":
                                string val = attr.Value ?? "false";
                                bool IsHidden;
                                // A value that TryParse cannot read leaves IsHidden false.
                                bool.TryParse(val, out IsHidden);
                                if (IsHidden && !_hiddenProperties.Contains(name.ToLower()))
                                {
                                    _hiddenProperties.Add(name.ToLower());
                                }
                                break;
                            case "TableType":
                                // Attributes are handled in document order. With name="X"
                                // isHidden="true" TableType="view", X is recorded as hidden and
                                // the TableType is skipped; with TableType before isHidden, both
                                // are recorded. Dictionary.Add throws if the same name gets a
                                // TableType twice.
                                if (!string.IsNullOrEmpty(attr.Value) && !_hiddenProperties.Contains(name.ToLower()))
                                {
                                    TableTypeProps.Add(name.ToLower(), attr.Value);   
                                }
                                break;
                            case "controlType":
                                field.ControlType = attr.Value;
                                break;
                            case "default":
                                field.FieldValue = attr.Value;
                                break;
                            case "fromListOnly":
                                // A value that is not a boolean sets FromListOnly to false.
                                bool.TryParse(attr.Value, out field.FromListOnly);
                                break;
                        }
                    }
                    // Added even when hidden; the hidden flag only affects HiddenProperties.
                    _tableDefProps.Add(field);
                }
                else if (child.Name.Equals("field", StringComparison.OrdinalIgnoreCase))
                {
                    // Only element children count, so comments and whitespace are skipped.
                    foreach (XmlNode fieldNode in child.ChildNodes)
                    {
                        if (fieldNode.NodeType == XmlNodeType.Element)
                        {
                            bool IsHidden = false;
                            FieldEntry field = new FieldEntry();
                            foreach (XmlAttribute attr in fieldNode.Attributes)
                            {
                                // Unlike table properties, attribute names here match
                                // case-insensitively.
                                switch (attr.Name.ToLower())
                                {
                                    case "showingrid":
                                        // Any value other than "true", in any case, gives false.
                                        field.ShowInGrid = attr.Value.Equals("True", StringComparison.OrdinalIgnoreCase);
                                        break;
                                    case "name":
                                        field.FieldName = attr.Value;
                                        break;
                                    case "type":
                                        field.FieldType = attr.Value;
                                        break;
                                    case "group":
                                        field.Group = attr.Value;
                                        break;
                                    case "ishidden":
                                        bool.TryParse(attr.Value, out IsHidden);
                                        break;
                                    case "hideforcases":
                                        string hideConditions = attr.Value;
                                        if (string.IsNullOrEmpty(hideConditions))
                                        {
                                            break;
                                        }
                                        // Each part is split at its first '='. For example,
                                        // "Oracle=a=b;;=c;MSSQL=" gives ("oracle","a=b") and
                                        // ("mssql",""), and the empty part and "=c" are dropped.
                                        string[] conditions = hideConditions.Split(new char[] { ';' });
                                        List<KeyValuePair<string, string>> hideConditionsList = new List<KeyValuePair<string, string>>();
                                        foreach (string cond in conditions)
                                        {
                                            if (cond.Contains("="))
                                            {
                                                string dbType = cond.Substring(0, cond.IndexOf("="));
                                                string condition = cond.Substring(cond.IndexOf("=") + 1);
                                                if (!string.IsNullOrEmpty(dbType))
                                                {
                                                    hideConditionsList.Add(new KeyValuePair<string, string>(dbType.ToLower(), condition));
                                                }
                                            }
                                        }
                                        // Uses the FieldName read so far, so the name attribute
                                        // must come before hideForCases or ToLower is called on
                                        // null. The first list recorded for a name is kept.
                                        if (hideConditionsList.Count > 0 && !HideConditions.ContainsKey(field.FieldName.ToLower()))
                                        {
                                            HideConditions.Add(field.FieldName.ToLower(), hideConditionsList);
                                        }
                                        break;
                                    case "fromlistonly":
                                        bool.TryParse(attr.Value, out field.FromListOnly);
                                        break;
                                    case "default":
                                        field.FieldValue = attr.Value;
                                        break;
                                    case "controltype":
                                        field.ControlType = attr.Value;
                                        break;
                                    case "align":
                                        field.AlignInGrid = attr.Value;
                                        break;
                                }
                            }
                            // Every element is added, even one with a repeated name; lookups by
                            // name return the first match.
                            FieldDefProperties.Add(field);
                            if (IsHidden)
                            {
                                // Added without a duplicate check, unlike the table-property path.
                                HiddenProperties.Add(field.FieldName.ToLower());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits a ';' list into group names after dropping one trailing ';'. "Grid;Form;" gives
        /// ["Grid","Form"], "a;;b" gives ["a","","b"], and "" or ";" gives an empty list.
        /// </summary>
        private static List<string> GetGroupsList(string groups)
        {
            List<string> Groups = new List<string>();
            string _groups = groups;
            if (_groups.EndsWith(";"))
            {
                _groups = _groups.Remove(_groups.Length - 1);
            }
            while (_groups.Length > 0)
            {
                int indFirstSemicolon = _groups.IndexOf(";");
                if (indFirstSemicolon == -1)
                {
                    Groups.Add(_groups);
                    break;
                }
                else
                {
                    Groups.Add(_groups.Substring(0, indFirstSemicolon));
                    _groups = _groups.Substring(indFirstSemicolon + 1);
                }
            }

            return Groups;
        }

        /// <summary>
        /// Linear, case-sensitive search of the shared control list; returns null when no entry
        /// matches.
        /// </summary>
        private static ControlEntry GetControlEntry(string controlName)
        {
            foreach (ControlEntry ce in _controlItems)
            {
                if (ce.ControlName == controlName)
                {
                    return ce;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads a component file from the components folder and returns an item with the
        /// component's name as Value and its caption as Name. As side effects it registers the
        /// component's grouped properties and events. The root element needs name and caption
        /// attributes.
        /// </summary>
        public TypeValueItem GetControlName(string controlFile)
        {
            if (string.IsNullOrEmpty(controlFile))
            {
                return null;
            }
            TypeValueItem item = new TypeValueItem();
            
            string path = _componentsFolderPath + "\\" + controlFile;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);
            XmlNode component = xmlDocument.DocumentElement;
            string controlName = component.Attributes.GetNamedItem("name").Value;
            item.Value = component.Attributes.GetNamedItem("name").Value;
            item.Name = component.Attributes.GetNamedItem("caption").Value;

            XmlNodeList xmlPropNodesWithGroup=null;
            if (component.HasChildNodes)
            {
                XmlNamespaceManager xmlNameSpace = new XmlNamespaceManager(xmlDocument.NameTable);
                xmlNameSpace.AddNamespace("scheme", "x-schema:Component.xsd");

                // Only Property elements that carry ddGroup, in the scheme namespace, are taken.
                xmlPropNodesWithGroup = xmlDocument.SelectNodes("//scheme:Component/scheme:Properties/scheme:Property[@ddGroup]", xmlNameSpace);
            }

            if (xmlPropNodesWithGroup != null && xmlPropNodesWithGroup.Count > 0)
            {
                // Reuses an existing entry, so loading the same component twice extends that entry
                // instead of creating a second one.
                ControlEntry ce = GetControlEntry(controlName);
                if (ce == null)
                    ce = new ControlEntry();

                ce.ControlName = controlName;

                foreach (XmlNode xn in xmlPropNodesWithGroup)
                {
                    string xmlPropGroupsStr = xn.Attributes.GetNamedItem("ddGroup").Value;
                    List<string> xmlPropGroups = GetGroupsList(xmlPropGroupsStr);
                    foreach (string group in xmlPropGroups)
                    {
                        FieldEntry fe = new FieldEntry();
                        fe.Group = group;
                        // Creates one entry per group. For example, ddGroup "Grid;Form" on
                        // property "Width" gives "grid_Width" and "form_Width"; only the group
                        // part is lowercased.
                        fe.FieldName = fe.Group.ToLower() + "_" + xn.Attributes.GetNamedItem("name").Value;

                        string customListName = null;
                        string defaultVal = null;
                        foreach (XmlNode xnField in xn.Attributes)
                        {
                            switch (xnField.Name)
                            {
                                case "dataType":
                                    fe.FieldType = xnField.Value;
                                    break;
                                case "fromListOnly":
                                    bool.TryParse(xnField.Value, out fe.FromListOnly);
                                    break;
                                case "default":
                                    fe.FieldValue = xnField.Value;
                                    defaultVal = xnField.Value;
                                    break;
                                case "caption":
                                    // Stored under a translation key built from the fully
                                    // lowercased name, for example PROPERTIES_CAPTION_grid_width.
                                    Translations.AddTranslation("PROPERTIES_CAPTION_" + fe.FieldName.ToLower(), xnField.Value);
                                    break;
                                case "listSource":
                                    customListName = xnField.Value;
                                    break;
                                case "controlType":
                                    fe.ControlType = xnField.Value;
                                    break;
                                case "ddDialogPath":
                                    fe.DDDialogPath = xnField.Value;
                                    break;
                            }                       
                        }
                        if (defaultVal != null)
                        {
                            // When listSource names a type library list, the default is replaced
                            // by the name of the first item whose value equals it exactly; if no
                            // item matches, the raw value stays.
                            if (!string.IsNullOrEmpty(customListName))
                            {
                                TypeLib.List list = typeLib.GetList(customListName);
                                if (list != null)
                                {
                                    foreach (TypeLib.Item listItem in list)
                                    {
                                        if (listItem.value.Equals(defaultVal))
                                        {
                                            defaultVal = listItem.name;
                                            break;
                                        }
                                    }
                                }
                            }
                            fe.FieldValue = defaultVal;
                        }
                        if (customListName != null)
                        {
                            // The list name becomes the type, overriding any dataType.
                            fe.FieldType = customListName;
                        }
                        fe.ShowInGrid = false;
                        // Within this control, the first definition of a name wins.
                        if (!ce.ControlProperties.ContainsKey(fe.FieldName))
                        {
                            ce.ControlProperties.Add(fe.FieldName, fe);
                        }
                        // The global field list gets one copy per name, compared
                        // case-insensitively. The copy's type is "Text" when none was given, and
                        // its value is the mapped default, or null when there was no default
                        // attribute.
                        if (!ContainsKey(_fieldDefProps, fe.FieldName.ToLower()))
                        {
                            FieldEntry newFe = new FieldEntry(fe);
                            newFe.FieldType = fe.FieldType ?? "Text";
                            // Called for its effect; the return value is not used.
                            TypesController.GetCCSType(newFe.FieldType);
                            newFe.FieldValue = defaultVal;
                            _fieldDefProps.Add(newFe);
                        }
                    }
                }

                // Added only when new, since an existing entry has already been updated in place.
                if (GetControlEntry(controlName) == null)
                {
                    _controlItems.Add(ce);
                }
            }

            // Runs even for components without grouped properties; inside, it does nothing if
            // events for this name are already cached.
            LoadControlEventsInfo(xmlDocument, controlName);
            return item;

        }

        /// <summary>
        /// Case-insensitive linear search that returns the first match or null; a null propertyName
        /// throws.
        /// </summary>
        public FieldEntry GetFieldProperty(string propertyName)
        {
            foreach (FieldEntry fe in _fieldDefProps)
            {
                if (fe.FieldName.ToLower() == propertyName.ToLower())
                {
                    return fe;
                }
            }
            return null;
        }

        /// <summary>
        /// The same lookup over the table definitions.
        /// </summary>
        public FieldEntry GetTableProperty(string propertyName)
        {
            foreach (FieldEntry fe in _tableDefProps)
            {
                if (fe.FieldName.ToLower() == propertyName.ToLower())
                {
                    return fe;
                }
            }
            return null;

        }

        /// <summary>
        /// Case-insensitive name test that keeps one global field definition per name.
        /// </summary>
        private bool ContainsKey(List<FieldEntry> list, string fieldName)
        {
            foreach (FieldEntry fe in list)
            {
                if (fe.FieldName.ToLower() == fieldName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a TypeItem from a schema type element and registers it with TypesController.
        /// </summary>
        private void LoadSchemaType(XmlNode schemaTypeNode)
        {
            TypeItem ti = new TypeItem();
            ti.Name = schemaTypeNode.Attributes.GetNamedItem("name").Value;
            // A type without a type attribute is a plain list of name/value items; any other value
            // treats each item's text as a component file name.
            string source = "list";
            if(schemaTypeNode.Attributes.GetNamedItem("type")!=null)
            {
                source = schemaTypeNode.Attributes.GetNamedItem("type").Value;
            }
            foreach (XmlNode item in schemaTypeNode.ChildNodes)
            {
                if (item.NodeType == XmlNodeType.Element && item.Name.Equals("item", StringComparison.OrdinalIgnoreCase))
                {
                    TypeValueItem tvi = new TypeValueItem();
                    if (source.ToLower() == "list")
                    {
                        if (item.Attributes != null)
                        {
                            foreach (XmlAttribute attr in item.Attributes)
                            {
                                switch (attr.Name.ToLower())
                                {
                                    case "name":
                                        // Item names are translation keys; a key with no
                                        // translation, or an empty one, shows as a single space.
                                        string displayName = (string)_translations.GetString(attr.Value);
                                        if (string.IsNullOrEmpty(displayName)) 
                                        {
                                            displayName = " ";
                                        }
                                        tvi.Name = displayName;
                                        break;
                                    case "value":
                                        tvi.Value = attr.Value;
                                        break;
                                    case "filter":
                                        tvi.Filter = attr.Value;
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (item.FirstChild != null)
                        {
                            // For example, <item>Grid.xml</item> adds an entry whose Name is that
                            // component's caption and whose Value is its name, and it also loads
                            // the component's grouped properties and events. GetControlName
                            // returns null for empty text, and such items are skipped.
                            tvi = GetControlName(item.FirstChild.Value);
                        }
                    }
                    if (tvi != null)
                    {
                        // Entries are keyed by display name.
                        ti.ListOfValues.Add(tvi.Name, tvi);
                    }
                }
            }
            TypesController.InsertNewType(ti);
        
        }

        /// <summary>
        /// Walks only the direct children of the root and dispatches on their names
        /// case-insensitively; unknown elements are ignored, and sections load in document order.
        /// </summary>
        private void RecursiveLoad(XmlNode pParent)
        {
            foreach (XmlNode child in pParent.ChildNodes)
            {
                string childName = child.Name.ToLowerInvariant();
                switch (childName)
                { 
                    case "database":
                        LoadDataBase(child);
                        break;
                    case "schematypes":
                        foreach (XmlNode item in child.ChildNodes)
                        {
                            // Every child is passed on, so each must be an element with a name
                            // attribute.
                            LoadSchemaType(item);
                        }
                        break;
                    case "propertiesingrid":
                        LoadGridProperties(child);
                        break; 

                }
            }

        }

        /// <summary>
        /// Rebuilds the shared grid map: each child's lowercased name maps to true only when
        /// hideByDefault is "true" in any case. Children without a name are skipped, and a repeated
        /// name throws.
        /// </summary>
        private void LoadGridProperties(XmlNode propertiesNode)
        {
            PropertiesInGrid.Clear();
            foreach (XmlNode node in propertiesNode)
            {
                XmlNode nameAttr = node.Attributes.GetNamedItem("name");
                if (nameAttr == null || string.IsNullOrEmpty(nameAttr.Value))
                {
                    continue;
                }
                string propertyName = nameAttr.Value.ToLowerInvariant();
                bool hideByDefault = false;
                nameAttr = node.Attributes.GetNamedItem("hideByDefault");
                if (nameAttr != null && !string.IsNullOrEmpty(nameAttr.Value) && nameAttr.Value.ToLowerInvariant()=="true")
                {
                    hideByDefault = true;
                }
                PropertiesInGrid.Add(propertyName, hideByDefault);
            }
        }

        /// <summary>
        /// Collects a component's Event elements into a map keyed by event name; a repeated event
        /// name throws.
        /// </summary>
        private static void LoadControlEventsInfo(XmlDocument xmlDocument, string controlName)
        {
            // Cached components are not read again.
            if (EventsPerControls.ContainsKey(controlName))
            {
                return;
            }
            XmlNode component = xmlDocument.DocumentElement;
            XmlNodeList xmlPropNodesWithGroup = null;
            Dictionary<string, DDEvent> eventsPerContol = new Dictionary<string, DDEvent>();
            if (component.HasChildNodes)
            {
                XmlNamespaceManager xmlNameSpace = new XmlNamespaceManager(xmlDocument.NameTable);
                xmlNameSpace.AddNamespace("scheme", "x-schema:Component.xsd");

                xmlPropNodesWithGroup = xmlDocument.SelectNodes("//scheme:Component/scheme:Events/scheme:Event", xmlNameSpace);
            }

            if (xmlPropNodesWithGroup != null && xmlPropNodesWithGroup.Count > 0)
            {
                foreach (XmlNode xn in xmlPropNodesWithGroup)
                {
                    DDEvent ddEvent = new DDEvent();
                    
                    foreach (XmlNode xnField in xn.Attributes)
                    {
                        switch (xnField.Name.ToLower())
                        { 
                            case "name":
                                ddEvent.Name = xnField.Value;
                                break;
                            case "caption":
                                ddEvent.Caption = xnField.Value;
                                break;
                            case "description":
                                ddEvent.Description = xnField.Value;
                                break;
                            case "type":
                                if (!string.IsNullOrEmpty(xnField.Value))
                                {
                                    // An empty type leaves the DDEvent's existing type in place.
                                    ddEvent.Type = xnField.Value;   
                                }
                                break;
                        }
                    }
                    eventsPerContol.Add(ddEvent.Name, ddEvent);
                }
                // Stored only when events exist, so a component without events is read from disk
                // again on every lookup.
                EventsPerControls.Add(controlName, eventsPerContol);
                
            }
        
        }

        /// <summary>
        /// Returns the cached dictionary itself, so changes a caller makes affect later lookups;
        /// returns null when the component has no events.
        /// </summary>
        public static Dictionary<string, DDEvent> GetEventByContolName(string controlName)
        {
            if (EventsPerControls.ContainsKey(controlName))
            {
                return EventsPerControls[controlName];
            }
            LoadControlEvets(controlName);
            if (EventsPerControls.ContainsKey(controlName))
            {
                return EventsPerControls[controlName];
            }
            return null;
        }

        public static void LoadControlEvets(String controlName)
        {

            if (string.IsNullOrEmpty(controlName))
            {
                return;
            }

            // Expects "<folder>\<name>.xml" and uses the static folder path from the last
            // constructor; a missing file makes Load throw.
            string path = _componentsFolderPath + "\\" + controlName + ".xml";
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(path);
            LoadControlEventsInfo(xmlDocument, controlName);

        }

        /// <summary>
        /// For example, "Grid;Record" merges the events of both controls; empty parts, such as the
        /// one from "Grid;", find nothing and are skipped. A null argument throws.
        /// </summary>
        public static Dictionary<string, DDEvent> GetMultiEventByContolNames(string controlNames)
        {
            string _controlNames = controlNames;
            string[] strControlNames = _controlNames.Split(new char[]{';'});
            return GetMultiEventByContolNames(strControlNames);

        }

        /// <summary>
        /// When two controls share an event name, the first control's event is kept; values are
        /// cloned so the merged map shares no objects with the cache.
        /// </summary>
        private static Dictionary<string, DDEvent> GetMultiEventByContolNames(string[] controlNames)
        {
            Dictionary<string, DDEvent> ddEvents = new Dictionary<string, DDEvent>();
            foreach (string controlName in controlNames)
            {
                Dictionary<string, DDEvent> ddTmpEvents = GetEventByContolName(controlName);
                if (ddTmpEvents != null)
                {
                    foreach (KeyValuePair<string, DDEvent> tmpEvent in ddTmpEvents)
                    {
                        if (!ddEvents.ContainsKey(tmpEvent.Key))
                        {
                            ddEvents.Add(tmpEvent.Key, tmpEvent.Value.Clone());
                        }
                    }
                }
            }
            return ddEvents;
        }

    }
}
