/*
 * Builds a tree of data-dictionary entries at levels 0 to 4 (DataDictionary, catalog, schema,
 * table, column) and converts it to and from XML. Each entry keeps its attributes twice: in a
 * property collection, and on a detached XML element named for its level. ChangeAttribute,
 * AccessName and LoadFromXml keep the two in step. LoadFromXml walks an XML tree depth-first and
 * creates one child entry per child element through BaseEntryFactory. GetXml walks the entry tree
 * back into a target document, adding stored event nodes at table and column level and placeholder
 * elements for removed items.
 */
namespace DD.GUI
{
    using System;
    using System.Xml;
    using System.Collections.Generic;
    using DD.GUI.CcsOM;
    using DD.GUI.BaseEntryVisitors;

    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BaseEntry
    {
        /// <summary>
        /// Maps a control-kind key such as "GridControl" or "InputControl" to its Events node. A
        /// value may be null, and GetXml and ExportEvents skip null values.
        /// </summary>
        private Dictionary<String, XmlNode> EventsList = new Dictionary<string, XmlNode>();

        /// <summary>
        /// Created in the constructor before any subclass constructor body runs, so subclasses can
        /// add defaults to it.
        /// </summary>
        private PropertyCollection extProps;

        private List<BaseEntry> _childItems = new List<BaseEntry>();

        private BaseEntry _parent;

        /// <summary>
        /// LoadFromXml sets this only for a schema node, to its "queries" child. GetXml appends it
        /// to the output when it is not null, and Clear sets it back to null.
        /// </summary>
        public XmlNode QueriesXml;

        /// <summary>
        /// Created by InitXml inside its own XmlDocument, so GetXml must import it into the target
        /// document. GetXml copies only this element's attributes, so a property appears in the
        /// output only if it was also passed to ChangeAttribute.
        /// </summary>
        private XmlNode _entryXml;

        private CcdbConnection connection;

        private string _accessName;

        /// <summary>
        /// Indexes the element names in InitXml. A level outside 0 to 4 would make the constructor
        /// throw IndexOutOfRangeException.
        /// </summary>
        private int _level;

        /// <summary>
        /// Defaults to true. LoadFromXml sets it to false on every child it creates, before loading
        /// that child.
        /// </summary>
        private bool noName = true;

        private bool needUpdate;

        private BaseEntryType _type;

        public CcdbConnection Connection
        {
            get
            {
                return connection;
            }
            set
            {
                connection = value;
            }
        }

        public PropertyCollection Properties
        {
            get
            {
                return extProps;
            }
        }

        public List<BaseEntry> ChildItems
        {
            get
            {
                return _childItems;
            }
            set
            {
                _childItems = value;
            }
        }

        /// <summary>
        /// The setter writes the same value to the field, to the "name" property and to the "name"
        /// XML attribute.
        /// </summary>
        public string AccessName
        {
            get
            {
                return _accessName;
            }
            set
            {
                _accessName = value;
                if (Properties.ContainsKey("name"))
                {
                    // The changed item is stored again under the key, so the change holds even if
                    // PropertyCollectionItem is a value type.
                    PropertyCollectionItem tempPropertyItem = Properties["name"];
                    tempPropertyItem.value = value;
                    Properties["name"] = tempPropertyItem;
                }
                else
                {
                    Properties.AddValue("name", value);
                }
                ChangeAttribute("name", value);
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }
        }

        public abstract void AcceptVisitor(IBaseEntryVisitor visitor);

        public bool NeedUpdate
        {
            get
            {
                return needUpdate;
            }
            set
            {
                needUpdate = value;
            }
        }
        
        public bool NoName
        {
            get
            {
                return noName;
            }
            set
            {
                noName = value;
            }
        }

        public BaseEntryType EntryType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public BaseEntry Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// New entries start with NeedUpdate set to true and an element with no attributes.
        /// </summary>
        public BaseEntry(int level)
        {
            _level = level;
            extProps = new PropertyCollection();
            needUpdate = true;
            InitXml();
        }

        /// <summary>
        /// Sets the flag on this entry, then recurses depth-first through all descendants.
        /// </summary>
        public void SetNeedUpdateSubtree(bool value)
        {
            needUpdate = value;
            if (ChildItems != null)
            {
                foreach (BaseEntry item in ChildItems)
                {
                    item.SetNeedUpdateSubtree(value);
                }
            }
        }

        /// <summary>
        /// Clears only children, properties and queries. The event nodes and the attributes on the
        /// XML element stay as they were.
        /// </summary>
        public void Clear()
        {
            _childItems.Clear();
            Properties.Clear();
            QueriesXml = null;
            
        }

        /// <summary>
        /// Creates the attribute through the element's owner document when it is missing, otherwise
        /// overwrites its value. As a result, an attribute name occurs at most once.
        /// </summary>
        public void ChangeAttribute(string attributeName, string attributeValue)
        {
            if (_entryXml != null)
            {
                if (_entryXml.Attributes.GetNamedItem(attributeName) == null)
                {
                    XmlAttribute newAttr = _entryXml.OwnerDocument.CreateAttribute(attributeName);
                    newAttr.Value = attributeValue;
                    _entryXml.Attributes.Append(newAttr);
                }
                else
                {
                    _entryXml.Attributes.GetNamedItem(attributeName).Value = attributeValue;
                }
            }
        }

        private void InitXml()
        {
            XmlDocument xDoc = new XmlDocument();
            String[] nodeNames = { "DataDictionary", "catalog", "schema", "table", "column" };
            // For example, level 2 gives an element named "schema".
            _entryXml = xDoc.CreateElement(nodeNames[_level]);
        }

        /// <summary>
        /// Returns false when the node carries ddstate="removed", which tells the calling parent
        /// not to attach this entry. Child entries below this one are loaded before that check.
        /// </summary>
        public bool LoadFromXml(XmlNode dataNode)
        {
            if (_level != 4) // col
            {
                XmlNode schemasList = dataNode;

                // Selects the container that holds the child elements: "catalogs" under
                // DataDictionary, "schemas" under catalog, "tables" under schema. For any other
                // node name, such as "table", the node itself is iterated.
                switch (dataNode.Name)
                {
                    case "DataDictionary":
                        schemasList = dataNode.SelectSingleNode("catalogs");
                        break;
                    case "catalog":
                        schemasList = dataNode.SelectSingleNode("schemas");
                        break;
                    case "schema":
                        schemasList = dataNode.SelectSingleNode("tables");
                        QueriesXml = dataNode.SelectSingleNode("queries");
                        break;
                }

                if (schemasList != null)
                {
                    foreach (XmlNode schemaNode in schemasList)
                    {
                        // A table node's direct children include non-column elements such as the
                        // GridControl event holders, so only "column" elements become child
                        // entries.
                        if (_level == 3 && schemaNode.Name != "column")
                        {
                            continue;
                        }

                        // Each child element becomes an entry one level deeper. It is attached
                        // with this entry as parent only if its own load returns true.
                        BaseEntry schema = BaseEntryFactory.InstanceBaseEntry(_level + 1);
                        schema.NoName = false;
                        if (schema.LoadFromXml(schemaNode))
                        {
                            schema.Parent = this;
                            _childItems.Add(schema);
                        }
                    }
                }
            }
            // Keys are lowercased, so "Name" and "name" address the same property. The ddstate
            // value must be exactly "removed". Attributes that come before ddstate have already
            // been copied by the time it returns false.
            foreach (XmlAttribute attr in dataNode.Attributes)
            {
                if (attr.Name.ToLower() == "ddstate")
                {
                    if (attr.Value == "removed")
                    {
                        return false;
                    }
                }
                string value = attr.Value;
                string key = attr.Name.ToLower();
                if (Properties.ContainsKey(key))
                {
                    PropertyCollectionItem itm = Properties[key];
                    itm.value = value;
                    Properties[key] = itm;
                }
                else
                {
                    Properties.AddValue(attr.Name.ToLower(), value);
                }
                ChangeAttribute(attr.Name.ToLower(), value);
            }
            if (Properties.ContainsKey("name"))
            {
                // Reassigning through AccessName keeps _accessName equal to the loaded "name"
                // attribute.
                AccessName = Properties["name"].value.ToString();
            }
            if (_level == 4)
            {
                // The nodes are stored by reference into the source document, not cloned. A
                // missing path stores null under the key.
                SetEvent("InputControl", dataNode.SelectSingleNode("InputControl/Events"));
                SetEvent("DisplayControl", dataNode.SelectSingleNode("DisplayControl/Events"));
            }
            if (_level == 3)
            {
                SetEvent("GridControl", dataNode.SelectSingleNode("GridControl/Events"));
                SetEvent("ReportControl", dataNode.SelectSingleNode("ReportControl/Events"));
                SetEvent("RecordControl", dataNode.SelectSingleNode("RecordControl/Events"));

            }
            return true;
        }

        /// <summary>
        /// Serializes this subtree into a fresh document, without removed-item placeholders, and
        /// evaluates the XPath relative to this entry's own element.
        /// </summary>
        public XmlNodeList GetNodes(string xPath)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlNode x = GetXml(xDoc, null);

            return x.SelectNodes(xPath);
        }

        /// <summary>
        /// Appends to the result in this order: attributes, event holders (tables and columns
        /// only), the child container, the queries node, child elements, then removed placeholders.
        /// A column returns right after its event holders, so it never has children in the output.
        /// </summary>
        public XmlNode GetXml(XmlDocument xml, List<RemovedItem> removedItems)
        {
            XmlNode currentNode = xml.ImportNode(_entryXml, true);
            if (_level == 4 || _level == 3)
            {
                foreach (KeyValuePair<string, XmlNode> EventNode in EventsList)
                {
                    if (EventNode.Value != null)
                    {
                        // Each stored node is wrapped in an element named by its key, for example
                        // "GridControl", so LoadFromXml can find it again through
                        // "GridControl/Events".
                        XmlNode EventsHolder = xml.CreateNode(XmlNodeType.Element, EventNode.Key, null);
                        
                        EventsHolder.AppendChild(xml.ImportNode(FixEventNode(EventNode.Key, EventNode.Value), true));
                        currentNode.AppendChild(EventsHolder);
                    }
                }
                if (_level == 4)
                {
                    return currentNode;
                }
            }

            XmlNode xNode = currentNode;

            if (_level < 3)
            {
                // For example, level 1 appends a "schemas" container, and children go inside it. A
                // table has no container, so its columns become direct children of its own
                // element.
                String[] nodeNames = { "catalogs", "schemas", "tables" };
                xNode = xml.CreateElement(nodeNames[_level]);
                currentNode.AppendChild(xNode);
                if (QueriesXml != null)
                {
                    currentNode.AppendChild(xml.ImportNode(QueriesXml, true));
                }
            }
            foreach (BaseEntry ccsOmBase in _childItems)
            {
                XmlNode x = ccsOmBase.GetXml(xml, removedItems);
                if (x != null)
                {
                    xNode.AppendChild(x);
                }
            }

            // At schema level, every three-segment path matches with no check on the schema name.
            // At table level, a four-segment path matches when its third segment equals
            // AccessName, ignoring case; for example, ["c","s","Orders","id"] matches the table
            // "orders". Each match appends an element marked ddstate="removed", named by the
            // path's last segment.
            if (removedItems != null)
            {
                foreach (RemovedItem rmItem in removedItems)
                {
                    if ( ( ( _level == 2 ) && ( rmItem.RemovedItemPath.Count == 3 ) ) ||
                        ( ( _level == 3 ) && ( rmItem.RemovedItemPath.Count == 4 ) && ( rmItem.RemovedItemPath[2].ToLower() == AccessName.ToLower() ) ) )
                    {
                        XmlNode tableNode = xml.CreateNode(XmlNodeType.Element, (_level == 3 ? "table" : "column"), null);
                        XmlAttribute stateAttr = xml.CreateAttribute("ddstate");
                        stateAttr.Value = "removed";
                        tableNode.Attributes.Append(stateAttr);

                        XmlAttribute nameAttr = xml.CreateAttribute("name");
                        nameAttr.Value = rmItem.RemovedItemPath[rmItem.RemovedItemPath.Count - 1];
                        tableNode.Attributes.Append(nameAttr);

                        XmlAttribute customAttr = xml.CreateAttribute("ddiscustom");
                        customAttr.Value = rmItem.IsCustom.ToString();
                        tableNode.Attributes.Append(customAttr);
                        if (rmItem.RemovedItemPath.Count == 3)
                        {
                            XmlAttribute typeAttr = xml.CreateAttribute("ddtabletype");
                            typeAttr.Value = rmItem.TableType;
                            tableNode.Attributes.Append(typeAttr);
                        }
                        xNode.AppendChild(tableNode);
                    }
                }
            }
            return currentNode;
        }

        /// <summary>
        /// Works on a deep clone, so the stored event node is never altered. When the property
        /// given by the key lookup is missing or null, the clone is returned unfiltered.
        /// </summary>
        private XmlNode FixEventNode(string eventType, XmlNode nodeToFix)
        {
            XmlNode eventsHolder = nodeToFix.CloneNode(true);
            //remove unused nodes
            string controlType = ID.GetPropertyNameByEventName(eventType);
            if ( Properties.ContainsKey (controlType) && Properties [controlType].value != null)
            {
                Dictionary<string, DDEvent> controlEvents = SchemaXMLParser.GetEventByContolName(Properties[controlType].value.ToString() );
                List<XmlNode> nodesForDeletion = new List<XmlNode>();
                // Children are first collected and removed afterwards, because removing them while
                // enumerating ChildNodes would disturb the enumeration.
                foreach (XmlNode eventChild in eventsHolder.ChildNodes)
                {
                    // Keeps only event children whose "name" is among the events known for the
                    // control named in that property.
                    if (!controlEvents.ContainsKey(eventChild.Attributes.GetNamedItem("name").Value))
                    {
                        nodesForDeletion.Add(eventChild);
                    }
                }
                foreach (XmlNode forDelChild in nodesForDeletion)
                {
                    eventsHolder.RemoveChild(forDelChild);
                }
            }
            return eventsHolder;
        }

        /// <summary>
        /// Returns null both when the key is absent and when it is stored with a null node.
        /// </summary>
        public XmlNode GetEvent(String eventName)
        {
            if (EventsList.ContainsKey(eventName))
            {
                return EventsList[eventName];

            }
            return null;
        }

        /// <summary>
        /// A null or empty key is ignored. A null node is accepted and replaces any earlier node.
        /// </summary>
        public void SetEvent(String eventName, XmlNode eventNode)
        {
            if (string.IsNullOrEmpty(eventName))
                return;

            if (EventsList.ContainsKey(eventName))
            {
                EventsList[eventName] = eventNode;
                
            }

            else
            {
                EventsList.Add(eventName, eventNode);
            }
        }

        /// <summary>
        /// Copies deep clones so the target entry never shares nodes with this one. Null entries
        /// are skipped, and keys the target already has but this entry lacks are left unchanged.
        /// </summary>
        public void ExportEvents( BaseEntry entry)
        {
            foreach (KeyValuePair<string, XmlNode> EventNode in EventsList)
            {
                if (EventNode.Value != null)
                {
                    entry.SetEvent(EventNode.Key, EventNode.Value.CloneNode(true));
                }
            }
        }

        /// <summary>
        /// Removes the name from both the property collection and the XML element, so it disappears
        /// from later GetXml output as well.
        /// </summary>
        public void RemoveProperty(String name)
        {
            if (Properties.ContainsKey(name))
            {
                Properties.Remove(name);
            }
            XmlAttribute attr = _entryXml.Attributes[name];
            if (attr != null)
            {
                _entryXml.Attributes.Remove(attr);
            }
        }

        public void RemoveChild(BaseEntry child)
        {
            if (ChildItems != null && ChildItems.Contains(child))
            {
                ChildItems.Remove(child);
            }
        }

        public void ChangeProperty(String propName, object value)
        {
            ChangeProperty(propName, value, false);
        }

        /// <summary>
        /// Replaces the whole item and sets only the property collection. The XML element is not
        /// touched.
        /// </summary>
        public void ChangeProperty(
            string propName, 
            object value,
            bool addedBySync)
        {
            PropertyCollectionItem item = new PropertyCollectionItem();
            item.value = value;
            item.addedBySync = addedBySync;
            Properties[propName] = item;
        }

        /// <summary>
        /// The list of keys is copied first because RemoveProperty changes the collection during
        /// the loop. The match is case-sensitive, which suits the lowercased keys that LoadFromXml
        /// writes.
        /// </summary>
        public void ClearProperties()
        {
            List<string> keys = new List<string>(Properties.Keys);
            //names of the properties which will leave after the clearing
            string[] toLeave = new string[6] {
                "name",
                "ddoriginname",
                "ddeditcontrol",
                "dddisplaycontrol",
                "dddisplayevents",
                "ddinputevents"
            };
            foreach (string key in keys)
            {
                bool pres = false;
                for (int i = 0; (i < toLeave.Length) && !pres ; i++)
                {
                    pres = toLeave[i].Equals(key);
                }
                if (!pres)
                {
                    RemoveProperty(key);
                }
            }
        }

        public void ClearPropertiesWithoutExceptions()
        {
            List<String> keys = new List<string>(Properties.Keys);
            foreach (String key in keys)
            {
                RemoveProperty(key);
            }
        }

        /// <summary>
        /// Detaches each stored node from its parent, which is still the loaded source document
        /// because the nodes were stored by reference. The keys are kept with null values, so
        /// GetXml writes no holders for them.
        /// </summary>
        public void ClearEvents()
        {
            if (EventsList == null)
                return;
            List<string> keys = new List<string>(EventsList.Keys);
            foreach (string key in keys)
            {
                XmlNode node = EventsList[key];
                if (node != null)
                {
                    if (node.ParentNode != null)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                    EventsList[key] = null;
                }
            }
            // These go through ChangeProperty, so only the property collection records "(not
            // assigned)".
            ChangeProperty("dddisplayevents", "(not assigned)")  ;
            ChangeProperty("ddinputevents", "(not assigned)");
        }
        
        /// <summary>
        /// Sets Parent before appending. RemoveChild does not clear Parent again.
        /// </summary>
        public void AddChildren(BaseEntry children)
        {
            children.Parent = this;
            ChildItems.Add(children);
        }
    }
}
