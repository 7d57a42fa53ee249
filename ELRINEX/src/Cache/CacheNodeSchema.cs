using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Nodo que representa schema.
	/// </summary>
	[DebuggerDisplay("Name: {Name}; Children: {Children.Count}")]
	internal class CacheNodeSchema : CacheNode
	{
		/// <summary>
		/// Metadatos del schema.
		/// </summary>
		private Dictionary<string, object> metadata = new Dictionary<string, object>();
		/// <summary>
		/// Propiedades extendidas del schema.
		/// </summary>
		private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();
		/// <summary>
		/// Colecci?n de hijos
		/// </summary>
		private List<CacheNode> children = new List<CacheNode>();
		/// <summary>
		/// Diccionario de tablas.
		/// </summary>
		private Dictionary<string, CacheNode> dictionaryTables = new Dictionary<string, CacheNode>();
		/// <summary>
		/// Diccionario de procedimientos almacenados.
		/// </summary>
		private Dictionary<string, CacheNode> dictionaryProcedures = new Dictionary<string, CacheNode>();

		/// <summary>
		/// Indica si el objeto ya contiene toda la data tra?da desde la base de datos.
		/// </summary>
		private bool full;
		/// <summary>
		/// Indica si ya est?n todas las columnas.
		/// </summary>
		private bool allColumns;
		/// <summary>
		/// Indica si est?n todas as PKs.
		/// </summary>
		private bool allPrimaryKeys;
		/// <summary>
		/// Indica si est?n todas las FKs.
		/// </summary>
		private bool allForeignKeys;
		/// <summary>
		/// Indica si est?n todas las tablas.
		/// </summary>
		private bool allTables;
		/// <summary>
		/// Indica si est?n todos los aliases.
		/// </summary>
		private bool allAliases;
		/// <summary>
		/// Indica si est?n todos los sibnonimos.
		/// </summary>
		private bool allSynonyms;
		/// <summary>
		/// Indica si est?n todas las tablas de sistema.
		/// </summary>
		private bool allSystemTables;
		/// <summary>
		/// Indica si est?n todas las vistas de sistema.
		/// </summary>
		private bool allSystemViews;
		/// <summary>
		/// Indica si est?n todas las vistas.
		/// </summary>
		private bool allViews;
		/// <summary>
		/// Indica si est?n todos los procedimientos almacenados.
		/// </summary>
		private bool allProcedures;
		/// <summary>
		/// Indica si est?n todos los par?metros de los procedimientos almacenados.
		/// </summary>
		private bool allProcedureParameters;

		/// <summary>
		/// Lista de hijos
		/// </summary>
		/// <value>The children.</value>
		public List<CacheNode> Children
		{
			get { return children; }
		}
		/// <summary>
		/// Obtiene el diccionario de tablas.
		/// </summary>
		/// <value>The dictionary tables.</value>
		public Dictionary<string, CacheNode> DictionaryTable
		{
			get { return dictionaryTables; }
		}

		/// <summary>
		/// Obtiene el diccionario de procedimientos almacenados.
		/// </summary>
		/// <value>The dictionary procedures.</value>
		public Dictionary<string, CacheNode> DictionaryProcedures
		{
			get { return dictionaryProcedures; }
		}

		/// <summary>
		/// Obtiene los metadatos.
		/// </summary>
		/// <value>The metadata.</value>
		public override Dictionary<string, object> Metadata
		{
			get { return metadata; }
		}
		/// <summary>
		/// Obtiene las propiedades extendidas del schema
		/// </summary>
		/// <returns>Devuelve la lista de propiedades extendidas del schema</returns>
		public override List<KeyValuePair<string, string>> ExtProps
		{
			get
			{
				return extprops;
			}
		}

		/// <summary>
		/// Indica si el objeto ya contiene toda la data tra?da desde la base de datos.
		/// </summary>
		/// <value><c>true</c> if full; otherwise, <c>false</c>.</value>
		public override bool Full
		{
			get { return full; }
			set { full = value; }
		}

		/// <summary>
		/// Obtiene el nombre del schema.
		/// </summary>
		/// <value>The name.</value>
		public override string Name
		{
			get { return metadata.ContainsKey(DataTablesTemplates.SCHEMA_NAME) ? (string)metadata[DataTablesTemplates.SCHEMA_NAME] : null; }
			set { metadata[DataTablesTemplates.SCHEMA_NAME] = value; }
		}

		/// <summary>
		/// Indica si ya est?n todas las columnas.
		/// </summary>
		/// <value><c>true</c> if all columns; otherwise, <c>false</c>.</value>
		public bool AllColumns
		{
			get { return allColumns; }
			set { allColumns = value; }
		}

		/// <summary>
		/// Indica si est?n todas las FKs.
		/// </summary>
		/// <value><c>true</c> if all foreign keys; otherwise, <c>false</c>.</value>
		public bool AllForeignKeys
		{
			get { return allForeignKeys; }
			set { allForeignKeys = value; }
		}

		/// <summary>
		/// Indica si est?n todas as PKs.
		/// </summary>
		/// <value><c>true</c> if all primary keys; otherwise, <c>false</c>.</value>
		public bool AllPrimaryKeys
		{
			get { return allPrimaryKeys; }
			set { allPrimaryKeys = value; }
		}

		/// <summary>
		/// Indica si est?n todas las tablas.
		/// </summary>
		/// <value><c>true</c> if all tables; otherwise, <c>false</c>.</value>
		public bool AllTables
		{
			get { return allTables; }
			set { allTables = value; }
		}

		/// <summary>
		/// Indica si est?n todos los alias.
		/// </summary>
		/// <value><c>true</c> if all aliases; otherwise, <c>false</c>.</value>
		public bool AllAliases
		{
			get { return allAliases; }
			set { allAliases = value; }
		}

		/// <summary>
		/// Indica si est?n todos los sinonimos.
		/// </summary>
		/// <value><c>true</c> if all synonyms; otherwise, <c>false</c>.</value>
		public bool AllSynonyms
		{
			get { return allSynonyms; }
			set { allSynonyms = value; }
		}

		/// <summary>
		/// Indica si est?n todas las tablas de sistema.
		/// </summary>
		/// <value><c>true</c> if all system tables; otherwise, <c>false</c>.</value>
		public bool AllSystemTables
		{
			get { return allSystemTables; }
			set { allSystemTables = value; }
		}

		/// <summary>
		/// Indica si est?n todas las vistas de sistema.
		/// </summary>
		/// <value><c>true</c> if [all system views]; otherwise, <c>false</c>.</value>
		public bool AllSystemViews
		{
			get { return allSystemViews; }
			set { allSystemViews = value; }
		}

		/// <summary>
		/// Indica si est?n todas las vistas.
		/// </summary>
		/// <value><c>true</c> if all views; otherwise, <c>false</c>.</value>
		public bool AllViews
		{
			get { return allViews; }
			set { allViews = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether all procedures.
		/// </summary>
		/// <value><c>true</c> if all procedures; otherwise, <c>false</c>.</value>
		public bool AllProcedures
		{
			get { return allProcedures; }
			set { allProcedures = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether all procedure parameters.
		/// </summary>
		/// <value>
		/// <c>true</c> if all procedure parameters; otherwise, <c>false</c>.
		/// </value>
		public bool AllProcedureParameters
		{
			get { return allProcedureParameters; }
			set { allProcedureParameters = value; }
		}

		/// <summary>
		/// Acepta un request
		/// </summary>
		/// <param name="request">Request a atender</param>
		/// <param name="parentPath">Path completo del nodo padre (si lo hay) (catalogo, schema...) </param>
		public override void AcceptRequest(CacheRequest request, string[] parentPath)
		{
			// Si no hay request, sale
			if (request == null)
				return;

			// Actualiza el path
			string[] path = new string[] {
					(parentPath != null && parentPath.Length > 0? parentPath[0]: null),
					this.Name};
			// The path passed down holds the catalog from the parent path and this schema's name;
			// a null parent path gives a null catalog.
			request.VisitNodeSchema(this, path);
		}
		/// <summary>
		/// Carga desde XML
		/// </summary>
		/// <param name="xmlNode">Nodo XML</param>
		public override void LoadFromXML(XmlNode xmlNode)
		{
			// Si no hay nodo os sale
			if (xmlNode == null)
				return;

			// Limpia la data 
			metadata.Clear();
			// Clearing both collections first makes loading replace the node's data; the All flags
			// and full are not reset, so any attribute missing from the XML keeps its current
			// value.
			extprops.Clear();

			// Lee los atributos del schema
			foreach (XmlAttribute attrib in xmlNode.Attributes)
			{
				// A known flag whose value fails to parse becomes false, since TryParse writes
				// false to its out field on failure.
				if (string.Equals(CacheXmlKeywords.ALL_COLUMNS, attrib.Name))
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

			// Lee los nodos hijos
			foreach (XmlNode nodeChild in xmlNode.ChildNodes)
			{
				// Other child element names are skipped without a warning.
				CacheNode child;
				CacheNodeProcedure procedureChild;
				if (nodeChild.Name.Equals(CacheXmlKeywords.TABLE_ELEMENT))
				{
					// Passing a null name adds the table to children without a dictionary entry;
					// it is indexed only after loading gives it a name.
					child = AddNodeTable(null);
					child.LoadFromXML(nodeChild);
					// A table with no name or a duplicate name stays in children but cannot be
					// looked up, so it is still saved to XML and a duplicate is written twice.
					if (!string.IsNullOrEmpty(child.Name) && !dictionaryTables.ContainsKey(child.Name))
						dictionaryTables.Add(child.Name, child);
				}

				// Procedimientos almacenados
				else if (nodeChild.Name.Equals(CacheXmlKeywords.PROCEDURE_ELEMENT))
				{
					procedureChild = new CacheNodeProcedure();
					procedureChild.LoadFromXML(nodeChild);
					// Procedures go through the overload that drops empty or duplicate names, so
					// those are left out of children entirely, unlike tables.
					AddNodeProcedures(procedureChild);
				}
			}
		}

		/// <summary>
		/// Agrega un nodo table.
		/// </summary>
		/// <param name="name">The table name.</param>
		public CacheNode AddNodeTable(string name)
		{
			CacheNodeTable child = new CacheNodeTable();
			children.Add(child);
			// Si no se le pasa el nombre de la tabla, la agrega sin diccionario
			// (se usa en LoadFromXML).
			if (!string.IsNullOrEmpty(name))
			{
				// A new table takes the schema's column, PK and FK flags, so a schema already
				// loaded in full marks its new tables as complete.
				child.Name = name;
				child.AllColumns = allColumns;
				child.AllForeignKeys = allForeignKeys;
				child.AllPrimaryKeys = allPrimaryKeys;
				// Dictionary.Add throws on an existing name, so callers must check DictionaryTable
				// first, as the foreign-key request does.
				dictionaryTables.Add(name, child);
			}
			return child;
		}

		/// <summary>
		/// Agrega un nodo stored procedure.
		/// </summary>
		/// <param name="procedureName">The procedure name.</param>
		public CacheNode AddNodeProcedures(string procedureName)
		{
			// Valida el nombre y el diccionario
			if (string.IsNullOrEmpty(procedureName))
				return null;

			// Si no existe, lo crea y lo agrega.
			// Si existe, no hace nada
			CacheNodeProcedure child = new CacheNodeProcedure();
			// The procedure takes the schema's parameter flag, as tables take the column flags.
			child.Name = procedureName;
			child.AllProcedureParameters = allProcedureParameters;
			// If a procedure with this name already exists, the new node is returned anyway but is
			// neither stored nor reachable from the schema.
			AddNodeProcedures(child);
			return child;
		}
		/// <summary>
		/// Agrega un nodo stored procedure.
		/// </summary>
		/// <param name="procedure">The procedure.</param>
		public void AddNodeProcedures(CacheNodeProcedure procedure)
		{
			// Si no viene nada o el diccionario ya lo contiene, sale
			if (procedure != null && !string.IsNullOrEmpty(procedure.Name) && !dictionaryProcedures.ContainsKey(procedure.Name))
			{
				// Children and the dictionary are updated together, so every stored procedure is
				// both saved to XML and reachable by name.
				children.Add(procedure);
				dictionaryProcedures.Add(procedure.Name, procedure);
			}
		}

		/// <summary>
		/// Guarda a XML
		/// </summary>
		/// <param name="parentNode">The parent node.</param>
		/// <param name="document">The document.</param>
		public override void SaveToXML(XmlNode parentNode, XmlDocument document)
		{
			// Si no hay nada para guardar, sale
			if (parentNode == null || document == null)
				return;

			// Agrega una instancia de nodo
			XmlNode node = parentNode.AppendChild(document.CreateElement(CacheXmlKeywords.SCHEMA_ELEMENT));

			// Recorre los atributos del metadata y los pasa al XML
			foreach (KeyValuePair<string, object> data in metadata)
				node.Attributes.Append(document.CreateAttribute(data.Key)).Value = data.Value.ToString();

			// Flags are written after the metadata; a metadata key equal to a flag keyword would
			// be appended twice under the same name.
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_COLUMNS)).Value = allColumns.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PRIMARY_KEYS)).Value = allPrimaryKeys.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_FOREIGN_KEYS)).Value = allForeignKeys.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_TABLES)).Value = allTables.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_ALIASES)).Value = AllAliases.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_SYNONYMS)).Value = allSynonyms.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_SYSTEM_TABLES)).Value = allSystemTables.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_SYSTEM_VIEWS)).Value = allSystemViews.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_VIEWS)).Value = allViews.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PROCEDURES)).Value = allProcedures.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.ALL_PROCEDURE_PARAMETERS)).Value = allProcedureParameters.ToString();
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.FULL_DATA)).Value = full.ToString();

			// Recorre los hijos
			foreach (CacheNode child in children)
				child.SaveToXML(node, document);
		}
		/// <summary>
		/// Guarda un fila en el nodo.
		/// </summary>
		/// <param name="row">The row.</param>
		public override void SaveRow(DataRowEx row)
		{
			// Si no viene nada, sale.
			if (row == null)
				return;

			// Limpia la collecci?n
			metadata.Clear();
			// Clearing first means columns that are null in the new row vanish from the metadata
			// instead of keeping old values.
			extprops.Clear();

			// Recorre la datatable y a?ade
			foreach (DataColumnEx column in row.Table.Columns)
			{
				// Filtra algunas propiedades
				bool canAdd = row[column] != DBNull.Value
					&& !string.Equals("CATALOG_NAME", column.ColumnName);
				// Si no es un campo nulo, lo a?ade al metadata
				if (canAdd)
					metadata.Add(column.ColumnName, row[column]);
			}

			// Agrega las propiedades a la lista de extendidas
			if (row.ExtProps != null)
			{
				// Only name and value are copied, as strings, and duplicate property names are
				// kept.
				foreach (ExtendedProperty extProp in row.ExtProps)
					extprops.Add(new KeyValuePair<string, string>(extProp.PropertyName, extProp.PropertyValue));
			}
		}

		/// <summary>
		/// Carga la informaci?n de la fila a la que representa el nodo.
		/// </summary>
		/// <param name="row">Fila a llenar</param>
		public override void LoadRow(DataRowEx row)
		{
			// Sale si la fila es nula
			if (row == null)
				return;

			// Strip...
			row.ExtProps.Clear();

			// Recorre los elementos de la fila y le agrega el contenido del metadata
			foreach (DataColumnEx col in row.Table.Columns)
				if (metadata.ContainsKey(col.ColumnName))
					row[col] = metadata[col.ColumnName];

			// Copia las propiedades extendidas a la fila
			foreach (KeyValuePair<string, string> extProp in extprops)
				row.ExtProps.Add(extProp.Key, extProp.Value);
		}
	}
}
