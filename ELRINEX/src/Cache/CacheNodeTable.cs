/*
 * Holds one cached table of a metadata cache tree. It keeps the table's attributes in a name-keyed
 * map, its column, primary key, foreign key and event group sub nodes, and flags that tell whether
 * each kind was cached in full. Sub nodes sit in one ordered children list, and name dictionaries
 * index each kind for lookups by requests. Data comes in from a metadata row through SaveRow or
 * from a table XML element through LoadFromXML. It goes out through LoadRow, through SaveToXML, or
 * through AcceptRequest, which hands the table and its catalog, schema and table path to a
 * visiting request.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace ELRINEX.Cache 
{
    [DebuggerDisplay("Name: {Name}; Children: {Children.Count}")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This could be done as well in subclasses !")]
    internal class CacheNodeTable : CacheNode 
    {
        /// <summary>
        /// Attribute values keyed by metadata column or XML attribute name; the TABLE_NAME and
        /// TABLE_TYPE entries back Name and TableType, and every entry is written back as an XML
        /// attribute.
        /// </summary>
        private Dictionary<string, object> metadata = new Dictionary<string,object>();
        /// <summary>
        /// Name/value pairs copied from a row's extended properties by SaveRow and handed back to a
        /// row by LoadRow.
        /// </summary>
        private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string,string>>();
        /// <summary>
        /// Every sub node in the order it was added; SaveToXML writes them in this order, and
        /// requests walk this list when a whole kind is cached.
        /// </summary>
        private List<CacheNode> children = new List<CacheNode>();
        /// <summary>
        /// Name indexes over subsets of children; a node left unnamed when added stays in children
        /// but not in its dictionary.
        /// </summary>
        private Dictionary<string, CacheNode> dictionaryColumns = new Dictionary<string,CacheNode>();
        private Dictionary<string, CacheNode> dictionaryPrimaryKeys = new Dictionary<string,CacheNode>();
        private Dictionary<string, CacheNode> dictionaryForeignKeys = new Dictionary<string,CacheNode>();
        private Dictionary<string, CacheNode> dictionaryEventGroups = new Dictionary<string,CacheNode>();
        /// <summary>
        /// These flags are read from and written to XML attributes; requests read AllColumns, and
        /// when it is set a column name missing from the dictionary is not reported as NoRecord.
        /// </summary>
        private bool full;
        private bool allColumns;
        private bool allPrimaryKeys;
        private bool allForeignKeys;

        public List<CacheNode> Children
        {
            get { return children; }
        }

        public Dictionary<string,CacheNode> DictionaryColumns
        {
            get { return dictionaryColumns; }
        }

        public Dictionary<string,CacheNode> DictionaryPrimaryKeys
        {
            get { return dictionaryPrimaryKeys; }
        }

        public Dictionary<string,CacheNode> DictionaryForeignKeys
        {
            get { return dictionaryForeignKeys; }
        }

        public Dictionary<string,CacheNode> DictionaryEventGroups
        {
            get { return dictionaryEventGroups; }
        }

        public override Dictionary<string, object> Metadata
        {
            get { return metadata; }
        }

        public override List<KeyValuePair<string, string>> ExtProps
        {
            get { return extprops; }
        }

        public override bool Full
        {
            get
            {
                return full;
            }
            set
            {
                full = value;
            }
        }

        /// <summary>
        /// Returns null when there is no TABLE_NAME entry, for example before SaveRow or
        /// LoadFromXML supplied one; the setter adds or overwrites the entry.
        /// </summary>
        public override string Name
        {
            get 
            {
                if(!metadata.ContainsKey("TABLE_NAME"))
                {
                    return null;
                }

                return (string)(metadata["TABLE_NAME"]);
            }
            set 
            {
                metadata["TABLE_NAME"] = value;
            }

        }

        /// <summary>
        /// Falls back to Table when there is no TABLE_TYPE entry.
        /// </summary>
        public ElrinexTableTypes TableType
        {
            get { 
                if(!metadata.ContainsKey("TABLE_TYPE"))
                {
                    return ElrinexTableTypes.Table;
                }

                return (ElrinexTableTypes) (metadata["TABLE_TYPE"]);
            }
            set {
                metadata["TABLE_TYPE"] = value;
            }
        }

        public bool AllColumns
        {
            get { return allColumns; }
            set { allColumns = value; }
        }

        public bool AllForeignKeys
        {
            get { return allForeignKeys; }
            set { allForeignKeys = value; }
        }

        public bool AllPrimaryKeys
        {
            get { return allPrimaryKeys; }
            set { allPrimaryKeys = value; }
        }

        /// <summary>
        /// A name already in the dictionary makes Dictionary.Add throw ArgumentException; a null or
        /// empty name leaves the node only in children, which is how LoadFromXML adds columns
        /// before their names are read.
        /// </summary>
        public CacheNode AddNodeColumn(string columnName)
        {
            CacheNodeColumn node = new CacheNodeColumn();
            children.Add(node);

            if (!String.IsNullOrEmpty(columnName))
            {
                node.Name = columnName;
                dictionaryColumns.Add(columnName, node);
            }

            return node;
        }

        /// <summary>
        /// Same rules as AddNodeColumn: a name already present throws, and an empty name puts the
        /// node in children only.
        /// </summary>
        public CacheNode AddNodePrimaryKey(string columnName)
        {
            CacheNodePrimaryKey node = new CacheNodePrimaryKey();
            children.Add(node);

            if (!String.IsNullOrEmpty(columnName))
            {
                node.Name = columnName;
                dictionaryPrimaryKeys.Add(columnName, node);
            }

            return node;
        }

        /// <summary>
        /// The node is returned even when the overload below skips it; for a null name it ends up
        /// in neither children nor the dictionary.
        /// </summary>
        public CacheNode AddNodeForeignKey(string columnName)
        {
            CacheNodeForeignKey node = new CacheNodeForeignKey();
            node.Name = columnName;
            AddNodeForeignKey(node);

            return node;
        }

        /// <summary>
        /// Unlike columns and primary keys, a null or repeated name is ignored without an
        /// exception, so a foreign key repeated in XML keeps the first node.
        /// </summary>
        public void AddNodeForeignKey(CacheNodeForeignKey foreignKey)
        {
            if (foreignKey.Name != null && !dictionaryForeignKeys.ContainsKey(foreignKey.Name))
            {
                children.Add(foreignKey);
                dictionaryForeignKeys.Add(foreignKey.Name, foreignKey);
            }
        }

        /// <summary>
        /// Returns null for an empty name and the existing group for a known name, so two calls
        /// with "Insert" yield the same instance.
        /// </summary>
        public CacheNodeEventGroup AddNodeEventGroup(string eventGroupName)
        {
            if (String.IsNullOrEmpty(eventGroupName))
            {
                return null;
            }

            if (dictionaryEventGroups.ContainsKey(eventGroupName))
            {
                return dictionaryEventGroups[eventGroupName] as CacheNodeEventGroup;
            }

            CacheNodeEventGroup eventGroup = new CacheNodeEventGroup();
            eventGroup.Name = eventGroupName;
            AddNodeEventGroup(eventGroup);

            return eventGroup;
        }

        /// <summary>
        /// Null groups, unnamed groups and names already indexed are ignored, so the dictionary and
        /// children never get a second group with one name.
        /// </summary>
        public void AddNodeEventGroup(CacheNodeEventGroup eventGroup)
        {
            if (eventGroup == null
                || String.IsNullOrEmpty(eventGroup.Name)
                || dictionaryEventGroups.ContainsKey(eventGroup.Name))
            {
                return;
            }

            dictionaryEventGroups.Add(eventGroup.Name, eventGroup);
            children.Add(eventGroup);
        }

        /// <summary>
        /// Builds a three-entry path: catalog and schema from parentPath when present, then this
        /// table's name; parentPath {"db","dbo"} with Name "Orders" gives {"db","dbo","Orders"},
        /// and a null parentPath gives {null,null,"Orders"}.
        /// </summary>
        public override void AcceptRequest(CacheRequest request, string[] parentPath)
        {
            if (request == null)
            {
                return;
            }
            string[] path = new string[3] {
                parentPath != null && parentPath.Length > 0 ? parentPath[0] : null,
                parentPath != null && parentPath.Length > 1 ? parentPath[1] : null, 
                this.Name
            };
            request.VisitNodeTable(this, path);
        }

        public override void LoadFromXML(XmlNode xmlNode)
        {
            if(xmlNode == null)
            {
                return;
            }

            // Attributes replace the earlier metadata, while each flag changes only when its
            // attribute is present.
            metadata.Clear();
            extprops.Clear();

            foreach (XmlAttribute attrib in xmlNode.Attributes)
            {
                if (String.Equals(CacheXmlKeywords.ALL_COLUMNS, attrib.Name))
                {
                    // A value that fails to parse sets the flag to false, because TryParse writes
                    // false on failure.
                    Boolean.TryParse(attrib.Value, out allColumns);
                }
                else if (String.Equals(CacheXmlKeywords.ALL_PRIMARY_KEYS, attrib.Name))
                {
                    Boolean.TryParse(attrib.Value, out allPrimaryKeys);
                }
                else if (String.Equals(CacheXmlKeywords.ALL_FOREIGN_KEYS, attrib.Name))
                {
                    Boolean.TryParse(attrib.Value, out allForeignKeys);
                }
                else if (String.Equals(CacheXmlKeywords.FULL_DATA, attrib.Name))
                {
                    Boolean.TryParse(attrib.Value, out full);
                }
                else if (String.Equals("TABLE_TYPE", attrib.Name))
                {
                    // TABLE_TYPE is stored as the enum so TableType can cast it back; a
                    // non-integer value is dropped, and TableType then reports Table.
                    int tableType;
                    if (int.TryParse(attrib.Value, out tableType))
                    {
                        metadata.Add(attrib.Name, (ElrinexTableTypes)tableType);
                    }
                }
                else
                {
                    // Any other attribute, TABLE_NAME included, is kept as a string.
                    metadata.Add(attrib.Name, attrib.Value);
                }
            }

            CacheNode node;
            
            foreach (XmlNode subXmlNode in xmlNode.ChildNodes)
            {
                // The column is appended first and indexed only after LoadFromXML gives it a name;
                // unnamed columns stay only in children, and a repeated name keeps the first node
                // in the dictionary while both stay in children.
                if (subXmlNode.Name.Equals(CacheXmlKeywords.COLUMN_ELEMENT))
                {
                    node = AddNodeColumn(null);
                    node.LoadFromXML(subXmlNode);

                    if (!String.IsNullOrEmpty(node.Name)
                        && !dictionaryColumns.ContainsKey(node.Name))
                    {
                        dictionaryColumns.Add(node.Name, node);
                    }
                }
                else if (subXmlNode.Name.Equals(CacheXmlKeywords.PRIMARY_KEY_ELEMENT))
                {
                    // Primary keys enter children only when they are named and new, so unnamed or
                    // repeated ones are dropped entirely.
                    node = new CacheNodePrimaryKey();
                    node.LoadFromXML(subXmlNode);

                    if (!String.IsNullOrEmpty(node.Name)
                        && !dictionaryPrimaryKeys.ContainsKey(node.Name))
                    {
                        dictionaryPrimaryKeys.Add(node.Name, node);
                        children.Add(node);
                    }
                }
                else if (subXmlNode.Name.Equals(CacheXmlKeywords.FOREIGN_KEY_ELEMENT))
                {
                    node = new CacheNodeForeignKey();
                    node.LoadFromXML(subXmlNode);
                    AddNodeForeignKey(node as CacheNodeForeignKey);
                }
            }

            return;
        }

        public override void SaveToXML(XmlNode parentNode, XmlDocument document)
        {
            if (parentNode == null || document == null)
            {
                return;
            }

            // Query tables are not written, so a reload from this XML does not bring them back.
            if (TableType == ElrinexTableTypes.Query)
            {
                return;
            }

            XmlNode childNode = parentNode.AppendChild(document.CreateElement(CacheXmlKeywords.TABLE_ELEMENT));

            foreach (KeyValuePair<string, object> kvp in metadata)
            {
                // Values are written with ToString, and LoadFromXML reads every entry except
                // TABLE_TYPE back as a string.
                childNode.Attributes.Append(document.CreateAttribute(kvp.Key)).Value = kvp.Value.ToString();
            }

            // The four flags are written on every save, so a reload restores them instead of
            // leaving their previous values.
            childNode.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_COLUMNS)).Value = allColumns.ToString();
            childNode.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PRIMARY_KEYS)).Value = allPrimaryKeys.ToString();
            childNode.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_FOREIGN_KEYS)).Value = allForeignKeys.ToString();
            childNode.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.FULL_DATA)).Value = full.ToString();

            // Each child appends its own element under the table element, in children order.
            foreach (CacheNode child in children)
            {
                child.SaveToXML(childNode, document);
            }

            return;
        }

        public override void SaveRow(DataRowEx row)
        {
            if (row == null)
            {
                return;
            }

            // Replaces metadata and extended properties completely; sub nodes and flags are left
            // as they were.
            metadata.Clear();
            extprops.Clear();

            bool nonDbNullValue;
            foreach (DataColumnEx column in row.Table.Columns)
            {
                // DBNull values and the catalog and schema columns are skipped, so the stored
                // entry does not carry them; AcceptRequest supplies them through the path. For
                // example, a row with TABLE_NAME "Orders", CATALOG_NAME "db" and a DBNull REMARKS
                // stores only TABLE_NAME.
                nonDbNullValue = !(DBNull.Value.Equals(row[column]) 
                                || String.Equals("CATALOG_NAME", column.ColumnName) 
                                || String.Equals("SCHEMA_NAME", column.ColumnName));
                
                if (nonDbNullValue)
                {
                    metadata.Add(column.ColumnName, row[column]);
                }
            }

            if (row.ExtProps != null)
            {
                foreach (ExtendedProperty prop in row.ExtProps)
                {
                    extprops.Add(new KeyValuePair<string,string>(prop.PropertyName, prop.PropertyValue));
                }
            }

            return;
        }

        public override void LoadRow(DataRowEx row)
        {
            if (row == null)
            {
                return;
            }

            // The row's extended properties are replaced by the stored ones; columns with no
            // metadata entry keep whatever value the row already had.
            row.ExtProps.Clear();
            foreach (DataColumnEx column in row.Table.Columns)
            {
                if (metadata.ContainsKey(column.ColumnName))
                {
                    row[column] = metadata[column.ColumnName];
                }
            }

            foreach (KeyValuePair<string, string> prop in extprops)
            {
                row.ExtProps.Add(prop.Key, prop.Value);
            }

            return;
        }
    }
}
