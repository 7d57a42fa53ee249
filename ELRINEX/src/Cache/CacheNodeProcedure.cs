/*
 * Holds a cached description of one stored procedure. Its attributes live in a name-to-value
 * metadata map, and its parameters are kept both in an ordered child list and in a name-keyed
 * dictionary, so that duplicates can be rejected. The node is filled from an XML element
 * (LoadFromXML) or from a data row (SaveRow), and written back with SaveToXML or LoadRow. The
 * procedure name is just the PROCEDURE_NAME metadata entry, so it round-trips through both forms.
 * AcceptRequest hands the node to a request visitor together with a catalog, schema and name path.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ELRINEX.Cache
{
    class
        CacheNodeProcedure :
        CacheNode
    {
        /// <summary>
        /// Holds every attribute or row column that isn't handled specially; Name reads and writes
        /// the PROCEDURE_NAME key here.
        /// </summary>
        private Dictionary<string, object> metadata = new Dictionary<string, object>();
        private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// AddNodeProcedureParameter keeps children and dictionaryProcedureParameters in step: the
        /// list gives the save order and the dictionary gives lookup by name.
        /// </summary>
        private List<CacheNode> children = new List<CacheNode>();
        private Dictionary<string, CacheNode> dictionaryProcedureParameters =
            new Dictionary<string, CacheNode>();
        /// <summary>
        /// Both flags are read from XML attributes in LoadFromXML and written back as attributes in
        /// SaveToXML; they are never stored in metadata.
        /// </summary>
        private bool full = false;
        private bool allProcedureParameters = false;

        /// <summary>
        /// Ассоцирированные параметры.
        /// <seealso cref="CacheNodeProcedureParameter"/>
        /// </summary>
        public List<CacheNode> Children
        {
            get { return children; }
        }

        public Dictionary<string, CacheNode> DictionaryProcedureParameters
        {
            get { return dictionaryProcedureParameters; }
        }

        #region Overrided fields

        public override Dictionary<string, Object> Metadata
        {
            get { return metadata; }
        }

        public override List<KeyValuePair<string, string>> ExtProps
        {
            get { return extprops; }
        }

        public override bool Full
        {
            get { return full; }
            set { full = value; }
        }

        public override string Name
        {
            get
            {
                // Returns null until a PROCEDURE_NAME value is present, for example before any
                // load.
                return
                    metadata.ContainsKey("PROCEDURE_NAME") ?
                    (string)metadata["PROCEDURE_NAME"] : null;
            }
            set { metadata["PROCEDURE_NAME"] = value; }
        }
        /// <summary>
        /// Если значение 'истина', среди set параметров есть все параметры процедуры.
        /// </summary>
        public bool AllProcedureParameters
        {
            get { return allProcedureParameters; }
            set { allProcedureParameters = value; }
        }

        #endregion

        /// <summary>
        /// Добавляет параметр процедуры, если она с таким именем отсутствует.
        /// </summary>
        /// <param name="parameterName">Имя параметра.</param>
        /// <returns>Ассоциирован параметр, или не ассоциирован.</returns>
        public CacheNodeProcedureParameter AddNodeProcedureParameter(string parameterName)
        {
            if (String.IsNullOrEmpty(parameterName))
            {
                return null;
            }

            CacheNodeProcedureParameter p = new CacheNodeProcedureParameter();
            p.Name = parameterName;

            // If a parameter with this name already exists, the new object is not added, but it is
            // still returned to the caller unattached.
            AddNodeProcedureParameter(p);

            return p;
        }

        /// <summary>
        /// Перекрытие AddNodeProcedureParameter.
        /// </summary>
        /// <param name="parameter">Параметр ассоциирущий с данной процедурой.</param>
        public void AddNodeProcedureParameter(CacheNodeProcedureParameter parameter)
        {
            if (parameter == null) return;
            if (parameter.Name == null) return;

            // The first parameter with a given name wins; later ones with the same name are
            // ignored without any signal.
            if (!dictionaryProcedureParameters.ContainsKey(parameter.Name))
            {
                children.Add(parameter);
                dictionaryProcedureParameters.Add(parameter.Name, parameter);
            }
        }

        #region Overrided Methods

        public override void AcceptRequest(CacheRequest request, String[] parentPath)
        {
            if (request == null)
            {
                return;
            }

            // The path always has three entries: the first two parent entries (catalog, schema),
            // or null where parentPath is shorter, then this procedure's name. For example,
            // parentPath {"db"} gives {"db", null, Name}.
            string[] path = new string[3] 
			{
				(parentPath != null && parentPath.Length > 0) ? parentPath[0] : null,
				(parentPath != null && parentPath.Length > 1) ? parentPath[1] : null,
				Name
			};

            request.VisitNodeProcedure(this, path);
        }

        public override void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return;

            // Metadata and extended properties are reset here, but children are not cleared.
            // Parameters from an earlier load therefore remain, and same-named ones in this XML
            // are skipped.
            metadata.Clear();
            extprops.Clear();

            foreach (XmlAttribute a in xmlNode.Attributes)
            {
                if (String.Equals(CacheXmlKeywords.ALL_PROCEDURE_PARAMETERS, a.Name))
                {
                    // A value that does not parse as a boolean leaves the flag false, because
                    // TryParse writes false on failure.
                    bool.TryParse(a.Value, out allProcedureParameters);
                }
                else if (String.Equals(CacheXmlKeywords.FULL_DATA, a.Name))
                {
                    bool.TryParse(a.Value, out full);
                }
                else
                {
                    metadata.Add(a.Name, a.Value);
                }
            }

            foreach (XmlNode xn in xmlNode.ChildNodes)
            {
                // Only parameter elements are read; other child nodes are ignored.
                if (xn.Name.Equals(CacheXmlKeywords.PARAMETER_ELEMENT))
                {
                    CacheNodeProcedureParameter node = new CacheNodeProcedureParameter();
                    node.LoadFromXML(xn);
                    AddNodeProcedureParameter(node);
                }
            }
        }

        public override void SaveToXML(XmlNode parentNode, XmlDocument document)
        {
            if (parentNode == null || document == null) return;

            XmlNode node = parentNode.AppendChild(document.CreateElement(CacheXmlKeywords.PROCEDURE_ELEMENT));

            foreach (KeyValuePair<string, object> p in metadata)
            {
                // Values are stored as text via ToString, so non-string metadata taken from
                // SaveRow comes back from XML as strings.
                node.Attributes.Append(document.CreateAttribute(p.Key)).Value =
                    p.Value.ToString();
            }
			
            // Written as True or False, which bool.TryParse in LoadFromXML reads back.
            node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PROCEDURE_PARAMETERS)).Value
                = allProcedureParameters.ToString();
            
            node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.FULL_DATA)).Value =
                full.ToString();

            // Each parameter appends its own element under this procedure's element.
            foreach (CacheNode n in children)
            {
                n.SaveToXML(node, document);
            }
        }

        public override void SaveRow(DataRowEx row)
        {
            if (row == null) return;

            metadata.Clear();
            extprops.Clear();

            // Copies every non-null column into metadata except CATALOG_NAME and SCHEMA_NAME, so
            // the node keeps procedure-level values only.
            foreach (DataColumnEx c in row.Table.Columns)
            {
                if (!System.DBNull.Value.Equals(row[c]) &&
                    !String.Equals("CATALOG_NAME", c.ColumnName) &&
                    !String.Equals("SCHEMA_NAME", c.ColumnName))
                {
                    metadata.Add(c.ColumnName, row[c]);
                }
            }

            // After the clear above, extended properties are copied as name/value pairs only when
            // the row has a list.
            if (row.ExtProps != null)
                foreach (ExtendedProperty p in row.ExtProps)
                    extprops.Add(new KeyValuePair<string, string>(p.PropertyName, p.PropertyValue));
        }

        public override void LoadRow(DataRowEx row)
        {
            if (row == null) return;

            // The row's extended properties are replaced wholesale by this node's. Columns with no
            // matching metadata key keep their current value.
            row.ExtProps.Clear();

            foreach (DataColumnEx c in row.Table.Columns)
                if (metadata.ContainsKey(c.ColumnName))
                    row[c] = metadata[c.ColumnName];

            foreach (KeyValuePair<string, string> p in extprops)
                row.ExtProps.Add(p.Key, p.Value);
        }

        #endregion
    }
}
