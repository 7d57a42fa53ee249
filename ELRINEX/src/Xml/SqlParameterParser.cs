/*
 * Turns an XML description of SQL parameters into ElrinexParameter objects appended to a command.
 * The XML is supplied through ParametersXml as a document, node or string, which fixes the node
 * where the search starts. FillParameters then walks that node's subtree recursively. Each
 * SQLParameter element found becomes one parameter, with its type, name and value taken from its
 * attributes.
 */
using System;
using System.Data;
using System.Xml;

using ELRINEX.Common;

namespace ELRINEX.Xml
{
    /// <summary>
    /// Parses parameters information. And sets it to the Command.
    /// </summary>
    public class SqlParameterParser
    {
        /// <summary>
        /// Tags and attributes names.
        /// </summary>
        //SQL parameters xml tag name.
        private const string SQLParameter = "SQLParameter";
		private const string SQLParameterDataType = "dataType";
		private const string SQLParameterDefaultValue = "defaultValue";
		private const string SQLParameterDesignDefaultValue = "designDefaultValue";
		private const string SQLParameterVariable = "variable";

		//CCS data types
		private const string CCSTypeText = "Text";
		private const string CCSTypeInteger = "Integer";
		private const string CCSTypeFloat = "Float";
		private const string CCSTypeSingle = "Single";
		private const string CCSTypeDate = "Date";
		private const string CCSTypeMemo = "Memo";

        /// <summary>
        /// Holds the document that owns nodeToParse; for string input it is also the object the XML
        /// is loaded into.
        /// </summary>
        private XmlDocument parametersXml;
        private ElrinexCommand command;
        /// <summary>
        /// Root of the subtree that FillParameters searches; while it is null, FillParameters does
        /// nothing.
        /// </summary>
        private XmlNode nodeToParse;

        /// <summary>
        /// Creates new instance.
        /// </summary>
        public SqlParameterParser()
        {
            parametersXml = new XmlDocument();
            command = null;
            nodeToParse = null;
        }

        /// <summary>
        /// Gets/Sets parameters xml. Value type can be: XmlDocument, XmlNode or string.
        /// </summary>
        public object ParametersXml
        {
            // Before any value is set this returns the document's inner XML; afterwards it returns
            // the markup of the subtree that will be parsed.
            get
            {
                if (nodeToParse == null)
                    return parametersXml.InnerXml;
                else
                    return nodeToParse.OuterXml;
            }
            set
            {
                // XmlDocument is tested before XmlNode because it derives from XmlNode, and as a
                // plain node its OwnerDocument would be null. Values of any other type are
                // ignored.
                if (value is XmlDocument)
                {
                    parametersXml = (XmlDocument)value;
                    // Parsing starts at the root element of the document, so only that element and
                    // its descendants are searched.
                    nodeToParse = parametersXml.DocumentElement;
                }
                else if (value is XmlNode)
                {
                    nodeToParse = (XmlNode)value;
                    parametersXml = nodeToParse.OwnerDocument;
                }
                else if (value is string)
                {
                    // Clearing the resolver keeps LoadXml from fetching external resources such as
                    // DTDs. The load reuses the current document object, which may be one a caller
                    // passed in earlier, so its content is replaced.
                    parametersXml.XmlResolver = null;
                    parametersXml.LoadXml((string)value);
                    nodeToParse = parametersXml.DocumentElement;
                }
            }
        }

        /// <summary>
        /// Gets Sql parameters info from the xml, and sets it to the command object.
        /// </summary>
        /// <param name="c">Command object to be keeped and filled parameters.</param>
        public void FillParameters(ElrinexCommand c)
        {
            // The command is kept in a field so the recursive ParseParameters calls can reach it
            // without passing it down.
            if (nodeToParse != null)
            {
                command = c;
                ParseParameters(nodeToParse);
            }
        }

        /// <summary>
        /// Parses node and fills parameters.
        /// </summary>
        /// <param name="xmlNode">Node with the parameters.</param>
        private void ParseParameters(XmlNode xmlNode)
        {
            if ((xmlNode != null) && (command != null))
            {
                // A matching element is turned into a parameter and its children are not searched;
                // any other node is only descended into.
                if (xmlNode.Name.Equals(SQLParameter))
                {
                    ElrinexParameter curParameter = new ElrinexParameter();
                    // This starts as an empty string, so an element with neither defaultValue nor
                    // designDefaultValue gets an empty-string value.
                    object value = string.Empty;
                    object designValue = null;
					string attribValue;
		
                    foreach (XmlAttribute curAttrib in xmlNode.Attributes)
                    {
                        if (SQLParameterDataType.Equals(curAttrib.Name))
                        {
							attribValue = curAttrib.Value;
         					// Text and Memo both map to String, and Float maps to Double. An
         					// unrecognised dataType leaves the parameter's DbType unchanged.
         					if(attribValue.Equals(CCSTypeText)) curParameter.DbType = DbType.String;
							if(attribValue.Equals(CCSTypeSingle)) curParameter.DbType = DbType.Single;
							if(attribValue.Equals(CCSTypeMemo)) curParameter.DbType = DbType.String;
							if(attribValue.Equals(CCSTypeInteger)) curParameter.DbType = DbType.Int32;
							if(attribValue.Equals(CCSTypeFloat)) curParameter.DbType = DbType.Double;
							if(attribValue.Equals(CCSTypeDate)) curParameter.DbType = DbType.Date;
						}
                        if (SQLParameterDefaultValue.Equals(curAttrib.Name))
                        {
                            value = curAttrib.Value;
                        }
                        if (SQLParameterDesignDefaultValue.Equals(curAttrib.Name))
                        {
                            designValue = curAttrib.Value;
                        }
                        if (SQLParameterVariable.Equals(curAttrib.Name))
                        {
                            curParameter.ParameterName= curAttrib.Value.ToString();
                        }
                    }
                    // designDefaultValue takes priority: with defaultValue="5" and
                    // designDefaultValue="7" the value is "7". Either value is stored as the
                    // attribute string and is not converted to the DbType.
                    if (designValue != null)
                    {
                        curParameter.Value = designValue;
                    }
                    else if (value != null)
                    {
                        curParameter.Value = value;
                    }
                    command.Parameters.Add(curParameter);
                }
                else
                {
                    // Depth-first descent, so parameters are added in document order.
                    foreach (XmlNode node in xmlNode.ChildNodes)
                    {
                        this.ParseParameters(node);
                    }
                }
            }
        }
    }
}
