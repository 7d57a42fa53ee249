/*
 * Reads and writes the data dictionary as XML and gives access to control metadata held by a
 * schema parser. Load and LoadXML parse a file or a string, clear the DictionaryDataBase and fill
 * it from the root element: its schema and catalog attributes, the base entry tree, then the
 * relations and positions child elements. Save goes the other way, building a new document from
 * the same object with relations and positions appended under the root; it returns that document,
 * writes it to a file or returns its text. The remaining methods look up controls, hidden
 * properties and table-type bindings from the SchemaXMLParser created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;
using DD.GUI;

namespace DD.GUI
{
    [ComVisibleAttribute(false)]
    internal class DataDictionaryXmlSerializer
    {
        /// <summary>
        /// Attribute name shared by SaveRelations and LoadRelations, so the user-defined flag
        /// round-trips.
        /// </summary>
        const string XmlAttrRelUserDefined = "UserDefined";

        /// <summary>
        /// Target of every load and source of every save. Load and LoadXML clear it before reading,
        /// so its content is replaced rather than merged.
        /// </summary>
        private DictionaryDataBase _dataDictionaryBase = new DictionaryDataBase();
        public DictionaryDataBase DataDictionaryBase
        {
            get { return _dataDictionaryBase; }
            set { _dataDictionaryBase = value; }
        }

        SchemaXMLParser _schemeXMLParser;
        /// <summary>
        /// Must be assigned before a Load that fails, because the error dialog reads its text from
        /// here; the constructor does not set it.
        /// </summary>
        public Translations Translations;

        /// <summary>
        /// Exposes the parser built from the folder path, which supplies the control,
        /// hidden-property and table-type data used by the lookups below.
        /// </summary>
        public SchemaXMLParser Defaults
        {
            get { return _schemeXMLParser; }
        }

        /// <summary>
        /// The folder path and translations go only to the schema parser; the Translations field is
        /// left unset.
        /// </summary>
        public DataDictionaryXmlSerializer(string folderPath, Translations _transl)
        {
            _schemeXMLParser = new SchemaXMLParser(folderPath, _transl);
        }

        /// <summary>
        /// Returns false when the file could not be read into a document with a root element; in
        /// that case the user sees a dialog and the error is logged. True means the dictionary was
        /// cleared and reloaded.
        /// </summary>
        public bool Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            // A null resolver stops the loader from fetching external resources, such as DTDs,
            // that the file refers to.
            document.XmlResolver = null;
            try
            {
                document.Load(fileName);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(Translations.GetString("ALERT_INVALID_DD_FILE").GetParametrizedString(fileName)
                , Translations.GetString("ALERT_INVALID_DD_FILE_CAPTION").ToString(),
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                Logger.Log("ERROR while loading xml file::'" + fileName + "' error message='" + e.Message + "'");
            }
            // The dictionary is cleared only after a document loaded, so a failed load keeps the
            // previous content. The root element is taken, past an XML declaration or a comment.
            if (document.DocumentElement == null)
            {
                return false;
            }

            XmlNode root = document.DocumentElement;
            
            DataDictionaryBase.Clear();
            
            // LoadRoot, which also reads the root's schema and catalog attributes, runs only when
            // the root has children.
            if (root.HasChildNodes) LoadRoot(root);
            return true;
        }

        /// <summary>
        /// Same as Load but for XML text. A parse failure is only logged, with no dialog, and
        /// returns false.
        /// </summary>
        public bool LoadXML(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.LoadXml(xml);
            }
            catch (Exception e)
            {
                Logger.Log("ERROR while loading xml string:: error message='" + e.Message + "'");
            }
            if (document.DocumentElement == null)
            {
                return false;
            }

            XmlNode root = document.DocumentElement;

            DataDictionaryBase.Clear();

            if (root.HasChildNodes) LoadRoot(root);
            return true;
        }

        /// <summary>
        /// Reads the optional schema and catalog attributes, hands the root to the base entry tree,
        /// then loads relations and positions from child elements matched case-insensitively. This
        /// lets the "Positions" element written by SavePositions be found as well.
        /// </summary>
        private void LoadRoot(XmlNode parentXmlNode)
        {
            if (parentXmlNode != null
                    && parentXmlNode.Attributes != null
                    && parentXmlNode.Attributes.GetNamedItem("name") != null
                    && parentXmlNode.Attributes.GetNamedItem("name").Value.Length > 0)
            {
                string name = parentXmlNode.Attributes.GetNamedItem("name").Value;
            }
            // A missing attribute is skipped, not set to null.
            if (parentXmlNode.Attributes.GetNamedItem("schema") != null)
            {
                _dataDictionaryBase.Schema = parentXmlNode.Attributes.GetNamedItem("schema").Value;
            }
            if (parentXmlNode.Attributes.GetNamedItem("catalog") != null)
            {
                _dataDictionaryBase.Catalog = parentXmlNode.Attributes.GetNamedItem("catalog").Value;
            }
            _dataDictionaryBase.Base.LoadFromXml(parentXmlNode);
            foreach (XmlNode childXmlNode in parentXmlNode.ChildNodes)
            {
                if (childXmlNode.Name.ToLower() == "relations")
                {
                    LoadRelations(childXmlNode);
                }
                else if (childXmlNode.Name.ToLower() == "positions")
                {
                    LoadPositions(childXmlNode);
                }
            }
        }

        /// <summary>
        /// Builds one Relation per "relation" child. RelationID and the table, catalog and schema
        /// attributes for both sides must all be present; State and UserDefined are optional.
        /// </summary>
        private void LoadRelations(XmlNode parentXmlNode)
        {
            foreach(XmlNode childXmlNode in parentXmlNode.ChildNodes)
            {
                if (childXmlNode.Name.ToLower() == "relation")
                {
                    Relation rb = new Relation();
                    rb.Name = childXmlNode.Attributes.GetNamedItem("RelationID").Value;
                    rb.LeftItem.TableName = childXmlNode.Attributes.GetNamedItem("LeftTable").Value;
                    rb.RightItem.TableName = childXmlNode.Attributes.GetNamedItem("RightTable").Value;
                    rb.LeftItem.Catalog = childXmlNode.Attributes.GetNamedItem("LeftCatalog").Value;
                    rb.RightItem.Catalog = childXmlNode.Attributes.GetNamedItem("RightCatalog").Value;
                    rb.LeftItem.Schema = childXmlNode.Attributes.GetNamedItem("LeftSchema").Value;
                    rb.RightItem.Schema = childXmlNode.Attributes.GetNamedItem("RightSchema").Value;
                    XmlNode stateNode = childXmlNode.Attributes.GetNamedItem("State");
                    if (stateNode != null)
                    {
                        // Only the value "removed", in any casing, marks the relation removed; any
                        // other value leaves it false.
                        rb.Removed = (stateNode.Value.ToLower() == "removed");
                    }
                    XmlNode userDefNode = childXmlNode.Attributes.GetNamedItem(XmlAttrRelUserDefined);
                    bool usrDef;
                    // A missing or unparsable value leaves UserDefined at the value Relation
                    // starts with.
                    if ((null != userDefNode) && bool.TryParse(userDefNode.Value, out usrDef))
                    {
                        rb.UserDefined = usrDef;
                    }

                    // Every child node counts as a column pair, so the left and right field lists
                    // grow together and stay aligned by index; each child needs both a Left and a
                    // Right attribute.
                    foreach (XmlNode column in childXmlNode.ChildNodes)
                    {
                        rb.LeftItem.Fields.Add(column.Attributes.GetNamedItem("Left").Value);
                        rb.RightItem.Fields.Add(column.Attributes.GetNamedItem("Right").Value);
                    }

                    // Keyed by the lowercased name, so names that differ only in case map to the
                    // same key.
                    DataDictionaryBase.Relations.Add(rb.Name.ToLower(), rb);
                }
            }
        }

        /// <summary>
        /// Each "position" child gives an access path of catalog, schema and table name, in that
        /// order, plus its bounds.
        /// </summary>
        private void LoadPositions(XmlNode parentXmlNode)
        {
            foreach (XmlNode childXmlNode in parentXmlNode.ChildNodes)
            {
                if (childXmlNode.Name.ToLower() == "position")
                {
                    List<string> accessPath = new List<string>();
                    accessPath.Add(childXmlNode.Attributes.GetNamedItem("Catalog").Value);
                    accessPath.Add(childXmlNode.Attributes.GetNamedItem("Schema").Value);
                    accessPath.Add(childXmlNode.Attributes.GetNamedItem("TableName").Value);
                    Position pos = new Position(accessPath);
                    // Convert.ToInt32 parses with the current culture and throws on text that is
                    // not an integer, so all four bounds must be present and numeric.
                    pos.X = Convert.ToInt32(childXmlNode.Attributes.GetNamedItem("X").Value);
                    pos.Y = Convert.ToInt32(childXmlNode.Attributes.GetNamedItem("Y").Value);
                    pos.Width = Convert.ToInt32(childXmlNode.Attributes.GetNamedItem("Width").Value);
                    pos.Height = Convert.ToInt32(childXmlNode.Attributes.GetNamedItem("Height").Value);
                    DataDictionaryBase.Positions.Add(pos);
                }
            }
        }

        /// <summary>
        /// Writes the document built by Save(bool) to the file. Write failures come through as
        /// exceptions, never as a false result.
        /// </summary>
        public bool Save(string strFileName)
        {
            XmlDocument xmlDoc = Save(true);
            xmlDoc.Save(strFileName);
            return true;
        }

        /// <summary>
        /// Builds a fresh document. The root node comes from the base tree, which is given the
        /// removed items; then the name, schema and catalog attributes are added, and relations and
        /// positions are appended as children.
        /// </summary>
        public XmlDocument Save(bool toFileflag)
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlNode dictionaryRootNode = _dataDictionaryBase.Base.GetXml(xmlDoc,_dataDictionaryBase.RemovedItems);

            XmlAttribute attr = xmlDoc.CreateAttribute("name");
            attr.Value = _dataDictionaryBase.Name;
            dictionaryRootNode.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("schema");
            attr.Value = _dataDictionaryBase.Schema;
            dictionaryRootNode.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("catalog");
            attr.Value = _dataDictionaryBase.Catalog;
            dictionaryRootNode.Attributes.Append(attr);

            xmlDoc.AppendChild(dictionaryRootNode);

            SaveRelations(dictionaryRootNode, xmlDoc);
            SavePositions(dictionaryRootNode, xmlDoc);

            return xmlDoc;
        }

        /// <summary>
        /// Returns the same content as text, through the document's InnerXml, without writing a
        /// file.
        /// </summary>
        public string Save()
        {
            XmlDocument xmlDoc = Save(false);
            return xmlDoc.InnerXml;
        }


        /// <summary>
        /// Emits one "relation" element per dictionary entry under a "relations" element, which is
        /// appended even when there are no relations.
        /// </summary>
        private void SaveRelations(XmlNode parentXmlNode, XmlDocument xmlDocument)
        {
            XmlNode relationsNode = xmlDocument.CreateNode(XmlNodeType.Element, "relations", null);

            foreach (KeyValuePair<string, Relation> pair in _dataDictionaryBase.Relations)
            {
                XmlNode relationNode = xmlDocument.CreateNode(XmlNodeType.Element, "relation", null);

                XmlAttribute attrib = xmlDocument.CreateAttribute("RelationID");
                attrib.Value = pair.Value.Name;
                relationNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("LeftTable");
                attrib.Value = pair.Value.LeftItem.TableName;
                relationNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("LeftCatalog");
                attrib.Value = pair.Value.LeftItem.Catalog;
                relationNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("LeftSchema");
                attrib.Value = pair.Value.LeftItem.Schema;
                relationNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("RightTable");
                attrib.Value = pair.Value.RightItem.TableName;
                relationNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("RightCatalog");
                attrib.Value = pair.Value.RightItem.Catalog;
                relationNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("RightSchema");
                attrib.Value = pair.Value.RightItem.Schema;
                relationNode.Attributes.Append(attrib);

                // State is written only for removed relations; on load, a missing State leaves
                // Removed false.
                if (pair.Value.Removed)
                {
                    attrib = xmlDocument.CreateAttribute("State");
                    attrib.Value = "removed";
                    relationNode.Attributes.Append(attrib);
                }

                attrib = xmlDocument.CreateAttribute(XmlAttrRelUserDefined);
                // Lowercased so it reads "true" or "false", which bool.TryParse accepts on load.
                attrib.Value = pair.Value.UserDefined.ToString().ToLower();
                relationNode.Attributes.Append(attrib);

                // Right fields are read using the left index, so both lists need the same length.
                // For example, Left {"A","B"} with Right {"X","Y"} gives the pairs A-X and B-Y.
                for (int i = 0; i < pair.Value.LeftItem.Fields.Count; i++)
                {
                    XmlNode columnNode = xmlDocument.CreateNode(XmlNodeType.Element, "ColumnPair", null);

                    attrib = xmlDocument.CreateAttribute("Left");
                    attrib.Value = pair.Value.LeftItem.Fields[i];
                    columnNode.Attributes.Append(attrib);
                    
                    attrib = xmlDocument.CreateAttribute("Right");
                    attrib.Value = pair.Value.RightItem.Fields[i];
                    columnNode.Attributes.Append(attrib);

                    relationNode.AppendChild(columnNode);
                }

                relationsNode.AppendChild(relationNode);
            }
            parentXmlNode.AppendChild(relationsNode);
        }

        /// <summary>
        /// The capitalised "Positions" and "Position" names still load, because LoadRoot and
        /// LoadPositions compare lowercased names.
        /// </summary>
        private void SavePositions(XmlNode parentXmlNode, XmlDocument xmlDocument)
        {
            XmlNode positionsNode = xmlDocument.CreateNode(XmlNodeType.Element, "Positions", null);

            foreach (Position position in _dataDictionaryBase.Positions)
            {
                XmlNode positionNode = xmlDocument.CreateNode(XmlNodeType.Element, "Position", null);

                XmlAttribute attrib = xmlDocument.CreateAttribute("TableName");
                attrib.Value = position.TableName;
                positionNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("Catalog");
                attrib.Value = position.Catalog;
                positionNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("Schema");
                attrib.Value = position.Schema;
                positionNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("X");
                attrib.Value = position.X.ToString();
                positionNode.Attributes.Append(attrib);

                attrib = xmlDocument.CreateAttribute("Y");
                attrib.Value = position.Y.ToString();
                positionNode.Attributes.Append(attrib);
                attrib = xmlDocument.CreateAttribute("Height");
                attrib.Value = position.Height.ToString();
                positionNode.Attributes.Append(attrib);
                attrib = xmlDocument.CreateAttribute("Width");
                attrib.Value = position.Width.ToString();
                positionNode.Attributes.Append(attrib);

                positionsNode.AppendChild(positionNode);
            }
            parentXmlNode.AppendChild(positionsNode);
        }

        /// <summary>
        /// Returns the first control whose name matches, ignoring case under the current culture,
        /// or null when none matches.
        /// </summary>
        public ControlEntry GetControlEntry(string controlName)
        {
            foreach (ControlEntry entry in _schemeXMLParser.Controls)
            {
                if (entry.ControlName.Equals(controlName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return entry;
                }
            }
            return null;
        }

        public List<ControlEntry> GetControls()
        {
            return _schemeXMLParser.Controls;
        }

        public bool IsHiddenProperty(string propertyName)
        {
            return _schemeXMLParser.HiddenProperties.Contains(propertyName.ToLower());
        }

        /// <summary>
        /// Returns the parser's dictionary itself, so changes made through it affect the parser.
        /// </summary>
        public Dictionary<string, List<KeyValuePair<string,string>>> HiddenConditions
        {
            get
            {
                return _schemeXMLParser.HideConditions;
            }
        }

        /// <summary>
        /// A property is hidden when it is bound to a table type other than the given one, compared
        /// ignoring case. For example, a property bound to "View" is hidden for "Table" and shown
        /// for "view". Properties with no binding are never hidden.
        /// </summary>
        public bool IsHiddenByTableType(string propertyName, string tableType)
        {
            if (!_schemeXMLParser.TableTypeProps.ContainsKey(propertyName.ToLower()))
            {
                return false;
            }
            return _schemeXMLParser.TableTypeProps[propertyName.ToLower()].ToLower() != tableType.ToLower();
        }
    }

}
