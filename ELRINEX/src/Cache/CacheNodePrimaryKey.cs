/*
 * Holds one cached primary key entry: row column values in a map, extended property pairs in a
 * list, and a Full flag. SaveRow and LoadRow copy data between the node and a data row. SaveToXML
 * writes the map and the flag as attributes of one element, and LoadFromXML reads them back. After
 * that round trip every stored value is a string, since XML attributes carry text. AcceptRequest
 * passes the node to VisitNodePrimaryKey with a four-element path.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ELRINEX.Cache
{
    internal class CacheNodePrimaryKey : CacheNode
    {
        #region Private data

        private Dictionary<String, Object> metadata = new Dictionary<String, Object>();

        private List<KeyValuePair<String, String>> extprops = new List<KeyValuePair<String, String>>();

        /// <summary>
        /// Stored in XML as the FULL_DATA attribute; SaveRow and LoadRow do not touch it.
        /// </summary>
        private Boolean full;

        #endregion Private data

        #region Public properties

        public override Dictionary<String, Object> Metadata
        {
            get { return metadata; }
        }

        public override List<KeyValuePair<String, String>> ExtProps
        {
            get { return extprops; }
        }

        public override Boolean Full
        {
            get { return full; }
            set { full = value; }
        }

        public override String Name
        {
            get
            {
                // The name is the PK_COLUMN_NAME value, or null when that entry is absent.
                return metadata.ContainsKey("PK_COLUMN_NAME")
                    ? (String)metadata["PK_COLUMN_NAME"]
                    : null;
            }
            set { metadata["PK_COLUMN_NAME"] = value; }
        }

        #endregion Public properties

        #region Public methods

        public override void AcceptRequest(CacheRequest request, string[] parentPath)
        {
            if (request == null)
                return;

            // Always has four entries: the first three parent path entries, padded with null, then
            // Name; {cat} gives {cat, null, null, Name}, and a longer parent path is cut to its
            // first three entries.
            String[] newPath = new String[] 
            { 
                parentPath != null && parentPath.Length > 0 ? parentPath[0] : null,
                parentPath != null && parentPath.Length > 1 ? parentPath[1] : null,
                parentPath != null && parentPath.Length > 2 ? parentPath[2] : null,
                Name
            };

            request.VisitNodePrimaryKey(this, newPath);
        }

        public override void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;

            // Full is not reset here, so it keeps its prior value when the element has no
            // FULL_DATA attribute.
            metadata.Clear();
            extprops.Clear();

            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                // TryParse sets full to false when the text is not a valid Boolean.
                if (String.Equals(CacheXmlKeywords.FULL_DATA, attribute.Name))
                    Boolean.TryParse(attribute.Value, out full);
                else
                    metadata.Add(attribute.Name, attribute.Value);
            }
        }

        public override void SaveToXML(XmlNode parentNode, XmlDocument document)
        {
            if (parentNode == null || document == null)
                return;

            XmlNode xmlCatalog = parentNode.AppendChild(document.CreateElement(CacheXmlKeywords.PRIMARY_KEY_ELEMENT));

            //Save meta data
            foreach (var metadatum in metadata)
            {
                // Each metadata entry becomes an attribute named by its key, with its value turned
                // to text by ToString.
                xmlCatalog.Attributes.Append(document.CreateAttribute(metadatum.Key)).Value = metadatum.Value.ToString();
            }

            xmlCatalog.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.FULL_DATA)).Value = full.ToString();
        }

        public override void SaveRow(DataRowEx row)
        {
            if (row == null)
                return;

            metadata.Clear();
            extprops.Clear();

            Boolean canAdd;
            //Store all data fields of row
            foreach (DataColumnEx column in row.Table.Columns)
            {
                // DBNull values and the three table location columns are left out, so LoadRow
                // leaves those target columns unchanged; PK_COLUMN_NAME is kept because Name reads
                // it.
                canAdd = !DBNull.Value.Equals(row[column]) &&
                         !String.Equals("PK_TABLE_CATALOG", column.ColumnName) &&
                         !String.Equals("PK_TABLE_SCHEMA", column.ColumnName) &&
                         !String.Equals("PK_TABLE_NAME", column.ColumnName);
                if (canAdd)
                    metadata.Add(column.ColumnName, row[column]);
            }

            if (row.ExtProps != null)
            {
                //Store extended properties
                foreach (ExtendedProperty extProperty in row.ExtProps)
                {
                    extprops.Add(new KeyValuePair<string, string>(extProperty.PropertyName, extProperty.PropertyValue));
                }
            }
        }

        public override void LoadRow(DataRowEx row)
        {
            if (row == null)
                return;

            //Clear all extended properties
            row.ExtProps.Clear();

            //Load data fields into row
            foreach (DataColumnEx column in row.Table.Columns)
            {
                // Columns absent from the map keep their current row value.
                if (metadata.ContainsKey(column.ColumnName))
                    row[column] = metadata[column.ColumnName];
            }

            //Load extended properties into row
            foreach (var extProperty in extprops)
            {
                row.ExtProps.Add(extProperty.Key, extProperty.Value);
            }
        }

        #endregion Public methods
    }
}
