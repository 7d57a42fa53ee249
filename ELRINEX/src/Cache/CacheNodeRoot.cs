/*
 * Holds the top of the metadata cache tree: the catalog nodes, a by-name index of them, and one
 * completeness flag per object kind. Catalogs are created through AddNodeCatalog, which copies the
 * root's per-kind flags into each new child. Flags therefore have to be set before catalogs are
 * added if they are to carry down. LoadFromXML reads the flags first and the catalog elements
 * second, and SaveToXML writes the same flags followed by each child, so the two round-trip.
 * Visitors enter through AcceptRequest, which hands the root to the request's VisitNodeRoot.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Nodo raiz del cache; sus hijos son los catalogos.
	/// </summary>
	[DebuggerDisplay("Children: {Children.Count}")]
	internal class CacheNodeRoot : CacheNode
	{
		private Dictionary<string, object> metadata = new Dictionary<string, object>();
		private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();
		/// <summary>
		/// Every catalog in insertion order, named or not; unnamed catalogs are reachable only
		/// here, never through dictionaryCatalogs.
		/// </summary>
		private List<CacheNode> children = new List<CacheNode>();
		/// <summary>
		/// Index of the named catalogs, keyed by exact name with the default case-sensitive string
		/// comparer.
		/// </summary>
		private Dictionary<string, CacheNode> dictionaryCatalogs = new Dictionary<string, CacheNode>();
		/// <summary>
		/// A true flag means the cache holds every item of that kind below the root, so a missed
		/// lookup can treat the item as absent rather than unknown; request visitors read these
		/// flags and CacheRequestMarkTables sets them.
		/// </summary>
		private bool full, allCatalogs, allSchemes, allColumns, allPrimaryKeys, allForeignKeys, allTables, allAliases, allSynonyms,
			allSystemTables, allSystemViews, allViews, allProcedures, allProcedureParameters;

		/// <summary>
		/// Returned by reference; adding through this list bypasses dictionaryCatalogs and the flag
		/// copying done by AddNodeCatalog.
		/// </summary>
		public List<CacheNode> Children { get { return children; } }
		public Dictionary<string, CacheNode> DictionaryCatalogs { get { return dictionaryCatalogs; } }
		public override Dictionary<string, object> Metadata { get { return metadata; } }
		public override List<KeyValuePair<string, string>> ExtProps { get { return extprops; } }
		public override bool Full { get { return full; } set { full = value; } }
		/// <summary>
		/// The root has no name.
		/// </summary>
		public override string Name { get { return null; } set { } }

		public bool AllCatalogs { get { return allCatalogs; } set { allCatalogs = value; } }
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
		/// A null request is ignored; otherwise the root passes itself with a null path, having no
		/// name to add to the catalog/schema/table path.
		/// </summary>
		public override void AcceptRequest(CacheRequest request, string[] parentPath)
		{
			if (request == null)
				return;
			request.VisitNodeRoot(this, null);
		}

		/// <summary>
		/// Agrega un catalogo sin nombre.
		/// </summary>
		public CacheNode AddNodeCatalog()
		{
			// Null skips both the name assignment and the dictionary entry in the overload below.
			return AddNodeCatalog(null);
		}

		/// <summary>
		/// Agrega un catalogo; sin nombre lo agrega sin diccionario (se usa en LoadFromXML).
		/// </summary>
		public CacheNode AddNodeCatalog(string name)
		{
			// The child goes into children before the name check, so an unnamed catalog is still
			// reachable by enumeration; allCatalogs is not copied.
			CacheNodeCatalog child = new CacheNodeCatalog();
			children.Add(child);
			// A new catalog takes the root's flags, as a new table takes the schema's.
			child.AllSchemes = allSchemes;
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
			// Null and empty names both leave the catalog out of the index; a name already present
			// makes Dictionary.Add throw ArgumentException.
			if (!string.IsNullOrEmpty(name))
			{
				child.Name = name;
				dictionaryCatalogs.Add(name, child);
			}
			return child;
		}

		/// <summary>
		/// Devuelve el catalogo sin nombre, creandolo si no existe.
		/// </summary>
		public CacheNode GetNoNameCatalog()
		{
			// Returns the first child whose Name is null, so repeated calls reuse one unnamed
			// catalog; only when there is none is a new one created.
			foreach (CacheNode child in children)
				if (child.Name == null)
					return child;
			return AddNodeCatalog();
		}

		public override void LoadFromXML(XmlNode xmlNode)
		{
			// A null node leaves the root unchanged.
			if (xmlNode == null)
				return;
			// Names match exactly and case-sensitively; unknown attributes are ignored, and a
			// missing one leaves its flag as it was. A value bool.TryParse rejects sets the flag
			// to false, because TryParse assigns false on failure: "yes" gives false, while "True"
			// or "true" gives true.
			foreach (XmlAttribute attrib in xmlNode.Attributes)
			{
				if (string.Equals(CacheXmlKeywords.ALL_CATALOGS, attrib.Name))
					bool.TryParse(attrib.Value, out allCatalogs);
				else if (string.Equals(CacheXmlKeywords.ALL_SCHEMES, attrib.Name))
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
			}
			// Runs after the attribute loop so each catalog created here inherits the flags just
			// read; existing children are kept, so loading into a non-empty root appends.
			foreach (XmlNode nodeChild in xmlNode.ChildNodes)
			{
				// Other child nodes, including text and comment nodes, are skipped.
				if (!nodeChild.Name.Equals(CacheXmlKeywords.CATALOG_ELEMENT))
					continue;
				// Created unnamed because the name is known only after the child reads its own
				// XML; it is indexed just below.
				CacheNode child = AddNodeCatalog(null);
				child.LoadFromXML(nodeChild);
				// A second catalog with the same name stays in children but is not indexed, so
				// DictionaryCatalogs resolves to the first one loaded.
				if (!string.IsNullOrEmpty(child.Name) && !dictionaryCatalogs.ContainsKey(child.Name))
					dictionaryCatalogs.Add(child.Name, child);
			}
		}

		/// <summary>
		/// With a null parent node the root becomes the document element.
		/// </summary>
		public override void SaveToXML(XmlNode parentNode, XmlDocument document)
		{
			// Without a document nothing is written.
			if (document == null)
				return;
			// XmlDocument is itself an XmlNode, so a null parent appends to the document; a
			// document that already has a root element rejects a second one with an exception.
			XmlNode node = (parentNode ?? document).AppendChild(document.CreateElement(CacheXmlKeywords.ROOT_ELEMENT));
			// bool.ToString writes True or False, which LoadFromXML reads back; only these
			// thirteen flags are written, not Full, Metadata or ExtProps.
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_CATALOGS)).Value = allCatalogs.ToString();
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
			// Each catalog appends its own element under this one, in children order.
			foreach (CacheNode child in children)
				child.SaveToXML(node, document);
		}

		/// <summary>
		/// The root stands for no row.
		/// </summary>
		public override void SaveRow(DataRowEx row)
		{
		}

		public override void LoadRow(DataRowEx row)
		{
		}
	}
}
