/*
 * Models events, their actions and action parameter settings for a GUI, and turns events and
 * actions into XML. A DDEvent owns a list of DDAction objects. Its ToXml builds an Event element
 * and copies in the Action element that each action builds in its own XmlDocument.
 * DDActionParameter parses condition strings of the form key[v1;v2] into a lookup table and an
 * XPath expression. Checked against an action node, these decide whether the parameter is enabled
 * and which list source applies. ActionsComparer orders actions by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DD;
using System.Xml;
using System.Runtime.InteropServices;

namespace DD.GUI
{
    [ComVisible(false)]
    public class DDEvent
    {

        public string Name;
        public string Description;
        public string Caption;
        public string Type = "Server";

        public List<DDAction> Actions = new List<DDAction>();

        /// <summary>
        /// Builds the element in a new private XmlDocument, so the returned node belongs to that
        /// document and a caller must ImportNode it before appending it elsewhere. Description,
        /// caption and type are written only when non-empty. The Actions child is left out entirely
        /// when there are no actions.
        /// </summary>
        public XmlNode ToXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Event />");

            XmlNode eventNode = doc.FirstChild;

            XmlAttribute eventAttrib = doc.CreateAttribute("name");
            eventAttrib.Value = this.Name;
            eventNode.Attributes.Append(eventAttrib);

            if (!string.IsNullOrEmpty(this.Description))
            {
                eventAttrib = doc.CreateAttribute("description");
                eventAttrib.Value = this.Description;
                eventNode.Attributes.Append(eventAttrib);
            }

            if (!string.IsNullOrEmpty(this.Caption))
            {
                eventAttrib = doc.CreateAttribute("caption");
                eventAttrib.Value = this.Caption;
                eventNode.Attributes.Append(eventAttrib);
            }

            if (!string.IsNullOrEmpty(this.Type))
            {
                eventAttrib = doc.CreateAttribute("type");
                eventAttrib.Value = this.Type;
                eventNode.Attributes.Append(eventAttrib);
            }

            if (this.Actions.Count > 0)
            {
                XmlNode actionsNode = doc.CreateNode(XmlNodeType.Element, "Actions", null);
                foreach (DDAction action in this.Actions)
                {
                    XmlNode sourceNode = action.ToXml();

                    if (sourceNode != null)
                    {
                        // Each action's node comes from its own XmlDocument, and AppendChild
                        // rejects a node from another document, so it is imported as a deep copy
                        // first.
                        XmlNode destinationNode = doc.ImportNode(sourceNode, true);
                        actionsNode.AppendChild(destinationNode);
                    }
                }
                eventNode.AppendChild(actionsNode);
            }
            return eventNode;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// The actions are cloned one by one into a new list, so adding, removing or editing
        /// actions on the copy leaves this event's actions untouched.
        /// </summary>
        public DDEvent Clone()
        {
            DDEvent newEvent = new DDEvent();

            newEvent.Name = this.Name;
            newEvent.Caption = this.Caption;
            newEvent.Type = this.Type;
            newEvent.Description = this.Description;

            newEvent.Actions = new List<DDAction>();
            foreach (DDAction action in this.Actions)
            {
                newEvent.Actions.Add(action.Clone());
            }
            return newEvent;
        }
        /// <summary>
        /// Gives the action the smallest positive Id not already used and appends it. For example,
        /// existing ids 1, 2 and 4 make the loop stop at 3. The passed object's Id is overwritten,
        /// and the chosen Id is returned.
        /// </summary>
        public int InsertNewAction(DDAction ddAction)
        {
            int index = 1;
            while (ContainsKey(index)) index++;
            
            ddAction.Id = index;
            Actions.Add(ddAction);
            return index;
        }
        /// <summary>
        /// Linear search over the actions by Id; InsertNewAction calls it once per candidate index.
        /// </summary>
        private bool ContainsKey(int index)
        {
            foreach (DDAction action in Actions)
            {
                if (action.Id == index) return true;
            }
            return false;
        }
    }

    [ComVisible(false)]
    public class DDAction
    {

        public string Name;
        public string Category;
        public int Id;
        /// <summary>
        /// Defaults to "grid"; only the value "code" changes serialization, by routing the
        /// CodeField parameter through ID.ConvertToHTML in ToXml.
        /// </summary>
        private string _editControl = "grid";
        public string CodeField = "";
        public Dictionary<string, string> ParameterValues = new Dictionary<string, string>();
        public Dictionary<string, TypeItem> ParameterTypeItems = new Dictionary<string, TypeItem>();

        public string EditControl
        {
            get { return _editControl; }
            set { _editControl = value; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// The two dictionaries are copied into new instances, so keys can be added or removed on
        /// the copy independently. The TypeItem entries themselves are not cloned here.
        /// </summary>
        public DDAction Clone()
        {
            DDAction newAction = new DDAction();

            newAction.Name = this.Name;
            newAction.Category = this.Category;
            newAction.Id = this.Id;

            newAction.EditControl = this.EditControl;
            newAction.CodeField = this.CodeField;

            newAction.ParameterValues = new Dictionary<string, string>(this.ParameterValues);
            newAction.ParameterTypeItems = new Dictionary<string, TypeItem>(this.ParameterTypeItems);

            return newAction;
        }

        /// <summary>
        /// Returns null instead of throwing when the name is not registered.
        /// </summary>
        public TypeItem GetTypeByName(string typeName)
        {
            if (ParameterTypeItems.ContainsKey(typeName))
            {
                return ParameterTypeItems[typeName];
            }
            else
                return null;
        }

        /// <summary>
        /// Like DDEvent.ToXml, the node lives in its own new document. Every ParameterValues key
        /// becomes an attribute name, so keys must be valid XML names. A key equal to an attribute
        /// already written, such as "id", replaces that attribute.
        /// </summary>
        public XmlNode ToXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Action />");

            XmlNode actionNode = doc.FirstChild;
            
            XmlAttribute actionNameAttrib = doc.CreateAttribute("actionName");
            actionNameAttrib.Value = this.Name;
            actionNode.Attributes.Append(actionNameAttrib);

            if (!string.IsNullOrEmpty(this.Category))
            {
                actionNameAttrib = doc.CreateAttribute("actionCategory");
                actionNameAttrib.Value = this.Category;
                actionNode.Attributes.Append(actionNameAttrib);
            }

            actionNameAttrib = doc.CreateAttribute("id");
            actionNameAttrib.Value = this.Id.ToString();
            actionNode.Attributes.Append(actionNameAttrib);
            if (this.ParameterValues.Count > 0)
            {

                XmlAttribute paramAttrib;
                foreach (KeyValuePair<string, string> param in this.ParameterValues)
                {
                    paramAttrib = doc.CreateAttribute(param.Key);

                    // Only the single parameter named by CodeField is converted, and only when the
                    // edit control is "code"; all other values are written as they are.
                    if (this.EditControl == "code" && this.CodeField == param.Key)
                    {
                        paramAttrib.Value = ID.ConvertToHTML(param.Value);
                    }
                    else
                    {
                        paramAttrib.Value = param.Value;
                    }

                    actionNode.Attributes.Append(paramAttrib);
                }
            }
            return actionNode;

        }
    }

    [ComVisible(false)]
    public class DDActionParameter
    {

        public string XSL;
        public string Name;
        public string Caption;
        public string DataType;
        public string Description = "";
        public string ControlType = "TextBox";

        /// <summary>
        /// Attribute name mapped to its allowed values, filled by SetCondition. SetCondition clears
        /// it first, so it holds at most one entry. An empty value list means the attribute only
        /// has to be present.
        /// </summary>
        private readonly Dictionary<string, List<string>> _groupBy = new Dictionary<string, List<string>>();
        private string _DDCondition;
        /// <summary>
        /// Attribute name, then attribute value, mapped to a list source; filled by
        /// ParseDDCondition and read by GetListSource.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _ddCondition = new Dictionary<string, Dictionary<string, string>>();
        public bool Required;

        private string _DDListSource;
        public string ListSource;
        public string DefaultValue;
        public bool FromListOnly;
        public string DDXPathQuery;

        /// <summary>
        /// Used by IsEnabled only when _groupBy has an entry; GenerateXPath rebuilds it.
        /// </summary>
        private string xPath = "//Action";
        public bool Visible = true;
        public string Group = "";
        
        public bool HasButton
        {
            get { return DDListSource == "OpenFileDialog"; }
        }

        public bool HasComboBox 
        {
            get { return ControlType.ToLower() == "combobox"; }
        }

        public bool IsBoolean
        {
            get { return this.DataType.ToLower() == "boolean"; }
        }

        /// <summary>
        /// An explicitly set value wins; when it is null or empty, the public ListSource field is
        /// used instead.
        /// </summary>
        public string DDListSource
        {
            get
            {
                if (string.IsNullOrEmpty(_DDListSource))
                {
                    return ListSource;
                }
                else
                {
                    return _DDListSource;
                }
            }
            set
            {
                _DDListSource = value;
            }
        }

        /// <summary>
        /// Write-only; every assignment immediately rebuilds the _ddCondition table.
        /// </summary>
        public string DDCondition
        {
            set
            {
                _DDCondition = value;
                ParseDDCondition(_DDCondition);
            }
        }

        /// <summary>
        /// Splits "key[v1;v2]" into a key and values, then rebuilds the XPath. For example,
        /// "mode[a;b]" gives key "mode" with values a and b. A plain "mode" gives key "mode" with
        /// an empty list. TrimEnd strips every trailing ']'.
        /// </summary>
        public void SetCondition(string condition)
        {
            _groupBy.Clear();
            string groupByKey = condition;
            List<string> groupByValues = new List<string>();
            int groupIndex = condition.IndexOf("[");

            if (groupIndex != -1)
            {
                groupByKey = condition.Substring(0, groupIndex);

                string groupText = condition.Substring(groupIndex + 1);
                groupText = groupText.TrimEnd(']');
                string[] groupedValues = groupText.Split(';');

                foreach (string value in groupedValues)
                {
                    groupByValues.Add(value);
                }
            }

            _groupBy.Add(groupByKey, groupByValues);
            GenerateXPath();
        }

        private void GenerateXPath()
        {
            xPath = "//Action";
            if (_groupBy.Count == 0) return;

            xPath += "[";

            bool isFirstGroup = true;
            foreach (KeyValuePair<string, List<string>> pair in _groupBy)
	        {
                if (isFirstGroup) isFirstGroup = false;
                else xPath += " or ";

                if (pair.Value.Count == 0)
		        {
			        // An empty value list turns into a presence test for the attribute.
			        xPath += "@" + pair.Key;
		        }
                else
                {
                    bool isFirstValue = true;
                    foreach (string value in pair.Value)
                    {
                        if (isFirstValue) isFirstValue = false;
                        else xPath += " or ";
                        xPath += "@" + pair.Key + "='" + value + "'";
                    }
                }
	        }

            xPath += "]";
        }

        /// <summary>
        /// Without a condition the parameter is always enabled. Because the XPath starts with "//",
        /// it searches from the root of the tree containing actionNode, so any matching Action
        /// element in that tree enables the parameter.
        /// </summary>
        public bool IsEnabled(XmlNode actionNode)
        {
            if (_groupBy.Count == 0)
            {
                return true;
            }

            XmlNode enable = actionNode.SelectSingleNode(xPath);

            if (enable != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the special source "ddCondition" is resolved per action. The first attribute of
        /// actionNode whose name and value both appear in the parsed table picks the source, and an
        /// empty string is returned when none match. For example, the condition "mode[a=x;b=y]" and
        /// an action with mode="b" give "y".
        /// </summary>
        public string GetListSource(XmlNode actionNode)
        {
            if (DDListSource != "ddCondition")
            {
                return DDListSource;
            }

            foreach (XmlNode node in actionNode.Attributes)
            {
                if (_ddCondition.ContainsKey(node.Name) && _ddCondition[node.Name].ContainsKey(node.Value))
                {
                    return _ddCondition[node.Name][node.Value];
                }
            }

            return "";
        }

        /// <summary>
        /// Entries in the brackets must be exactly "value=source"; items with no '=' or with
        /// several are skipped. For a repeated value the first source wins. Without brackets, the
        /// key maps to an empty table, so GetListSource returns "".
        /// </summary>
        private void ParseDDCondition(string condition)
        {
            _ddCondition.Clear();
            string groupByKey = condition;
            Dictionary<string, string> groupByValues = new Dictionary<string, string>();
            int groupIndex = condition.IndexOf("[");

            if (groupIndex != -1)
            {
                groupByKey = condition.Substring(0, groupIndex);

                string groupText = condition.Substring(groupIndex + 1);
                groupText = groupText.TrimEnd(']');
                string[] groupedValues = groupText.Split(';');

                foreach (string key in groupedValues)
                {
                    string[] keyValue = key.Split('=');
                    if (keyValue.Length == 2)
                    {
                        if (!groupByValues.ContainsKey(keyValue[0]))
                        {
                            groupByValues.Add(keyValue[0], keyValue[1]);
                        }
                    }
                }
            }

            _ddCondition.Add(groupByKey, groupByValues);
        }
    }

    [ComVisible(false)]
    public class ActionsComparer : IComparer<DDAction>
    {
            /// <summary>
            /// Uses string.CompareTo, a culture-sensitive comparison of the action names, for
            /// example when sorting a List of DDAction.
            /// </summary>
            public int Compare(DDAction ac1, DDAction ac2)
            {
                return ac1.Name.CompareTo(ac2.Name);
            }
    }
}
