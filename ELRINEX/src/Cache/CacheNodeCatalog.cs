/*
 * Holds one catalog of the metadata cache: its metadata values, extended properties, child schemas
 * and thirteen flags, and moves them between XML, data rows and the schemas below it. LoadFromXML
 * reads known attributes into the flags and all others into metadata, then builds each schema
 * through AddNodeSchema, so the schema gets the catalog's flags before its own element is handed
 * to it. SaveToXML writes the same shape back, with the schemas nested under the catalog element.
 * SaveRow and LoadRow copy metadata and extended properties from and to a DataRowEx. The catalog
 * name is kept inside metadata, so clearing or reloading metadata also replaces the name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Nodo que representa catalogo.
	/// </summary>
	[DebuggerDisplay("Name: {Name}; Children: {Children.Count}")]
	internal class CacheNodeCatalog : CacheNode
	{
		/// <summary>
		/// Keyed by attribute or column name; Name reads and writes its CATALOG_NAME entry here.
		/// </summary>
		private Dictionary<string, object> metadata = new Dictionary<string, object>();
		private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();
		private List<CacheNode> children = new List<CacheNode>();
		/// <summary>
		/// Index of the named schemas only; unnamed schemas are reachable just through children.
		/// Keys are matched case-sensitively by the default string comparer.
		/// </summary>
		private Dictionary<string, CacheNode> dictionarySchemes = new Dictionary<string, CacheNode>();
		/// <summary>
		/// Each flag matches one XML attribute; AddNodeSchema copies all of them except allSchemes
		/// and full into every new schema.
		/// </summary>
		private bool full, allSchemes, allColumns, allPrimaryKeys, allForeignKeys, allTables, allAliases, allSynonyms,
			allSystemTables, allSystemViews, allViews, allProcedures, allProcedureParameters;

		public List<CacheNode> Children { get { return children; } }
		public Dictionary<string, CacheNode> DictionarySchemes { get { return dictionarySchemes; } }
		public override Dictionary<string, object> Metadata { get { return metadata; } }
		public override List<KeyValuePair<string, string>> ExtProps { get { return extprops; } }
		public override bool Full { get { return full; } set { full = value; } }

		/// <summary>
		/// Obtiene el nombre del catalogo.
		/// </summary>
		public override string Name
		{
			// Gives null when no CATALOG_NAME entry exists, for example after a load or row save
			// that had none.
			get { return metadata.ContainsKey(DataTablesTemplates.CATALOG_NAME) ? (string)metadata[DataTablesTemplates.CATALOG_NAME] : null; }
			set { metadata[DataTablesTemplates.CATALOG_NAME] = value; }
		}

		public bool AllSchemes { get { return allSchemes; } set { allSchemes = value; } }
		public bool AllColumns { get { return allColumns; } set { allColumns = value; } }
		public bool AllPrimaryKeys { get { return allPrimaryKeys; } set { allPrimaryKeys = value; } }
		public bool AllForeignKeys { get { return allForeignKeys; } set { allForeignKeys = value; } }
		public bool AllTables { get { return allTables; } set { allTables = value; } }
		public bool AllAliases { get { return allAliases; } set { allAliases = value; } }
		public bool AllSynonyms { get { return allSynonyms; } set { allSynonyms = value; } }
		public bool AllSystemTables { get { return allSystemTables; } set { allSystemTables = value; } }
		public bool AllSystemViews { get { return allSystemViews; } set { allSystemViews = value; } }
		public bool AllViews { get { return allViews; } set { allViews = value; } }
		public bool AllProcedures { get { return allProcedures; } set { allProcedures = value; } }
		public bool AllProcedureParameters { get { return allProcedureParameters; } set { allProcedureParameters = value; } }

		/// <summary>
		/// Acepta un request; el path que pasa a los hijos tiene solo el nombre del catalogo.
		/// </summary>
		public override void AcceptRequest(CacheRequest request, string[] parentPath)
		{
			if (request == null)
				return;
			// parentPath is not used: the path always restarts here, so catalog "SALES" passes
			// {"SALES"}, and a catalog with no name passes {null}.
			request.VisitNodeCatalog(this, new string[] { this.Name });
		}

		/// <summary>
		/// Agrega un nodo schema; sin nombre lo agrega sin diccionario (se usa en LoadFromXML).
		/// </summary>
		public CacheNode AddNodeSchema(string name)
		{
			CacheNodeSchema child = new CacheNodeSchema();
			children.Add(child);
			// A new schema takes the catalog's flags, as a new table takes the schema's.
			child.AllColumns = allColumns;
			child.AllPrimaryKeys = allPrimaryKeys;
			child.AllForeignKeys = allForeignKeys;
			child.AllTables = allTables;
			child.AllAliases = allAliases;
			child.AllSynonyms = allSynonyms;
			child.AllSystemTables = allSystemTables;
			child.AllSystemViews = allSystemViews;
			child.AllViews = allViews;
			child.AllProcedures = allProcedures;
			child.AllProcedureParameters = allProcedureParameters;
			// A null or empty name leaves the schema out of dictionarySchemes, though it is
			// already in children.
			if (!string.IsNullOrEmpty(name))
			{
				child.Name = name;
				dictionarySchemes.Add(name, child);
			}
			return child;
		}

		/// <summary>
		/// Devuelve el schema sin nombre, creandolo si no existe.
		/// </summary>
		public CacheNode GetNoNameSchema()
		{
			// Returns the first child whose Name is null, and creates one only when there is none,
			// so repeated calls give the same node.
			foreach (CacheNode child in children)
				if (child.Name == null)
					return child;
			return AddNodeSchema(null);
		}

		public override void LoadFromXML(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return;
			// Metadata and extended properties are replaced, not merged; children are not cleared,
			// so each load appends its schemas to those already held.
			metadata.Clear();
			extprops.Clear();
			foreach (XmlAttribute attrib in xmlNode.Attributes)
			{
				// bool.TryParse sets the flag to false when the text does not parse: "True" or
				// "true" give true, "1" gives false. Attribute names are compared
				// case-sensitively, and any name not listed here lands in metadata.
				if (string.Equals(CacheXmlKeywords.ALL_SCHEMES, attrib.Name))
					bool.TryParse(attrib.Value, out allSchemes);
				else if (string.Equals(CacheXmlKeywords.ALL_COLUMNS, attrib.Name))
					bool.TryParse(attrib.Value, out allColumns);
				else if (string.Equals(CacheXmlKeywords.ALL_PRIMARY_KEYS, attrib.Name))
					bool.TryParse(attrib.Value, out allPrimaryKeys);
				else if (string.Equals(CacheXmlKeywords.ALL_FOREIGN_KEYS, attrib.Name))
					bool.TryParse(attrib.Value, out allForeignKeys);
				else if (string.Equals(CacheXmlKeywords.ALL_TABLES, attrib.Name))
					bool.TryParse(attrib.Value, out allTables);
				else if (string.Equals(CacheXmlKeywords.ALL_ALIASES, attrib.Name))
					bool.TryParse(attrib.Value, out allAliases);
				else if (string.Equals(CacheXmlKeywords.ALL_SYNONYMS, attrib.Name))
					bool.TryParse(attrib.Value, out allSynonyms);
				else if (string.Equals(CacheXmlKeywords.ALL_SYSTEM_TABLES, attrib.Name))
					bool.TryParse(attrib.Value, out allSystemTables);
				else if (string.Equals(CacheXmlKeywords.ALL_SYSTEM_VIEWS, attrib.Name))
					bool.TryParse(attrib.Value, out allSystemViews);
				else if (string.Equals(CacheXmlKeywords.ALL_VIEWS, attrib.Name))
					bool.TryParse(attrib.Value, out allViews);
				else if (string.Equals(CacheXmlKeywords.ALL_PROCEDURES, attrib.Name))
					bool.TryParse(attrib.Value, out allProcedures);
				else if (string.Equals(CacheXmlKeywords.ALL_PROCEDURE_PARAMETERS, attrib.Name))
					bool.TryParse(attrib.Value, out allProcedureParameters);
				else if (string.Equals(CacheXmlKeywords.FULL_DATA, attrib.Name))
					bool.TryParse(attrib.Value, out full);
				else
					metadata.Add(attrib.Name, attrib.Value);
			}
			// Only elements named SCHEMA_ELEMENT are read; other child nodes, such as comments,
			// are skipped.
			foreach (XmlNode nodeChild in xmlNode.ChildNodes)
			{
				if (!nodeChild.Name.Equals(CacheXmlKeywords.SCHEMA_ELEMENT))
					continue;
				// The schema is added unnamed and indexed only after its own load sets the name;
				// when two elements share a name, the first stays in the index and both stay in
				// children.
				CacheNode child = AddNodeSchema(null);
				child.LoadFromXML(nodeChild);
				if (!string.IsNullOrEmpty(child.Name) && !dictionarySchemes.ContainsKey(child.Name))
					dictionarySchemes.Add(child.Name, child);
			}
		}

		public override void SaveToXML(XmlNode parentNode, XmlDocument document)
		{
			if (parentNode == null || document == null)
				return;
			// Metadata entries with a null value are not written; the flags are then written every
			// time, even when false, as "True" or "False", which LoadFromXML parses back.
			XmlNode node = parentNode.AppendChild(document.CreateElement(CacheXmlKeywords.CATALOG_ELEMENT));
			foreach (KeyValuePair<string, object> data in metadata)
				if (data.Value != null)
					node.Attributes.Append(document.CreateAttribute(data.Key)).Value = data.Value.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_SCHEMES)).Value = allSchemes.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_COLUMNS)).Value = allColumns.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PRIMARY_KEYS)).Value = allPrimaryKeys.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_FOREIGN_KEYS)).Value = allForeignKeys.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_TABLES)).Value = allTables.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_ALIASES)).Value = allAliases.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_SYNONYMS)).Value = allSynonyms.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_SYSTEM_TABLES)).Value = allSystemTables.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_SYSTEM_VIEWS)).Value = allSystemViews.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_VIEWS)).Value = allViews.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PROCEDURES)).Value = allProcedures.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PROCEDURE_PARAMETERS)).Value = allProcedureParameters.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.FULL_DATA)).Value = full.ToString();
			foreach (CacheNode child in children)
				child.SaveToXML(node, document);
		}

		public override void SaveRow(DataRowEx row)
		{
			if (row == null)
				return;
			// Columns holding DBNull are skipped, so they get no metadata entry and LoadRow later
			// leaves those columns of a row unchanged.
			metadata.Clear();
			extprops.Clear();
			foreach (DataColumnEx column in row.Table.Columns)
				if (row[column] != DBNull.Value)
					metadata.Add(column.ColumnName, row[column]);
			if (row.ExtProps != null)
				foreach (ExtendedProperty extProp in row.ExtProps)
					extprops.Add(new KeyValuePair<string, string>(extProp.PropertyName, extProp.PropertyValue));
		}

		public override void LoadRow(DataRowEx row)
		{
			if (row == null)
				return;
			// The row's extended properties are emptied first and then refilled in list order;
			// columns without a metadata key keep their current value.
			row.ExtProps.Clear();
			foreach (DataColumnEx col in row.Table.Columns)
				if (metadata.ContainsKey(col.ColumnName))
					row[col] = metadata[col.ColumnName];
			foreach (KeyValuePair<string, string> extProp in extprops)
				row.ExtProps.Add(extProp.Key, extProp.Value);
		}
	}
}
