using System;
using System.Collections.Generic;
using System.Xml;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Nodo que representa columnas.
	/// </summary>
	internal class CacheNodeColumn : CacheNode
	{
		/// <summary>
		/// Metadatos de la columna
		/// </summary>
		private Dictionary<string, object> metadata = new Dictionary<string, object>();
		/// <summary>
		/// Propiedades extendidas de la columna.
		/// </summary>
		private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();
		/// <summary>
		/// Collecion de hijos del cache node.
		/// </summary>
		private List<CacheNode> children = new List<CacheNode>();
		/// <summary>
		/// Diccionario de grupos de eventos.
		/// </summary>
		private Dictionary<string, CacheNode> dictionaryEventGroups = new Dictionary<string, CacheNode>();

		/// <summary>
		/// Indica si el objeto ya contiene toda la data tra?da desde la base de datos.
		/// </summary>
		private bool full;

		/// <summary>
		/// Obtiene la colecci?n de todos los hijos
		/// </summary>
		/// <value>The children.</value>
		public List<CacheNode> Children
		{
			get { return children; }
		}
		/// <summary>
		/// Obtiene el diccionario de grupos de eventos.
		/// </summary>
		/// <value>The dictionary event groups.</value>
		public Dictionary<string, CacheNode> DictionaryEventGroups
		{
			get { return dictionaryEventGroups; }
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
		/// Obtiene las propiedades extendidas de la columna
		/// </summary>
		/// <returns>Devuelve la lista de propiedades extendidas de la columna</returns>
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
		/// Obtiene el nombre de la columna.
		/// </summary>
		/// <value>The name.</value>
		public override string Name
		{
			// Returns null until a name is set, from a row, from XML or through this setter.
			get { return metadata.ContainsKey(DataTablesTemplates.COLUMN_NAME) ? (string)metadata[DataTablesTemplates.COLUMN_NAME] : null; }
			set { metadata[DataTablesTemplates.COLUMN_NAME] = value; }
		}

		/// <summary>
		/// Agrega un nodo event group.
		/// </summary>
		/// <param name="eventGroupName">The event group name.</param>
		public CacheNodeEventGroup AddNodeEventGroup(string eventGroupName)
		{
			// Valida el nombre y el diccionario
			if (string.IsNullOrEmpty(eventGroupName))
				return null;

			// If the name is already present the stored group is returned instead.
			if (dictionaryEventGroups.ContainsKey(eventGroupName))
				return dictionaryEventGroups[eventGroupName] as CacheNodeEventGroup;

			// Si no existe, lo crea y lo agrega.
			CacheNodeEventGroup child = new CacheNodeEventGroup();
			child.Name = eventGroupName;
			AddNodeEventGroup(child);
			return child;
		}
		/// <summary>
		/// Agrega un nodo event group.
		/// </summary>
		/// <param name="eventGroup">The event group.</param>
		public void AddNodeEventGroup(CacheNodeEventGroup eventGroup)
		{
			// Si no viene nada o el diccionario ya lo contiene, sale
			if (eventGroup == null || string.IsNullOrEmpty(eventGroup.Name) || dictionaryEventGroups.ContainsKey(eventGroup.Name))
				return;

			// Si no existe, lo crea y lo agrega.
			// Si existe, no hace nada
			dictionaryEventGroups.Add(eventGroup.Name, eventGroup);
			children.Add(eventGroup);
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
					(parentPath != null && parentPath.Length > 1? parentPath[1]: null),
					(parentPath != null && parentPath.Length > 2? parentPath[2]: null),
					Name};
			// The path holds the catalog, schema and table from the parent path and this column's
			// name.
			request.VisitNodeColumn(this, path);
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
			// Event groups are not cleared, and child elements are never read back here, though
			// the full flag, like the other flags, is kept.
			extprops.Clear();

			// Lee los atributos de la columna
			foreach (XmlAttribute attrib in xmlNode.Attributes)
			{
				// bigint
				if (string.Equals(DataTablesTemplates.COLUMN_CHARACTER_MAX_LENGTH, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_CHARACTER_OCTET_LENGTH, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_DATETIME_PRECISION, attrib.Name))
				{
					long _COLUMN_SIZE;
					if (long.TryParse(attrib.Value, out _COLUMN_SIZE))
						metadata.Add(attrib.Name, _COLUMN_SIZE);
				}

				// int
				else if (string.Equals(DataTablesTemplates.COLUMN_DATA_TYPE, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_NUMERIC_PRECISION, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_NUMERIC_SCALE, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_FLAGS, attrib.Name))
				{
					int typeData;
					if (int.TryParse(attrib.Value, out typeData))
						metadata.Add(attrib.Name, typeData);
				}

					// tipo ElrinexSimpleTypes
				else if (string.Equals(DataTablesTemplates.COLUMN_SIMPLE_TYPE, attrib.Name))
				{
					try
					{
						ElrinexSimpleTypes temp = (ElrinexSimpleTypes)(Enum.Parse(typeof(ElrinexSimpleTypes), attrib.Value));
						metadata.Add(attrib.Name, temp);
					}
					catch
					{
						// An unparsable type name falls back to CCMemo, so this key is always
						// present after loading.
						metadata.Add(attrib.Name, ElrinexSimpleTypes.CCMemo);
					}
				}


				// Native type
				else if (string.Equals(DataTablesTemplates.COLUMN_NATIVE_TYPE, attrib.Name))
				{
					// Type.GetType with false returns null for an unknown type name; such a
					// value is not stored.
					Type nativeType = Type.GetType(attrib.Value, false);
					if (nativeType != null)
						metadata.Add(attrib.Name, nativeType);
				}

					// bool
				else if (string.Equals(DataTablesTemplates.COLUMN_IS_NULLABLE, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_HAS_DEFAULT, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_IS_EXPRESSION, attrib.Name))
				{
					bool boolean;
					if (bool.TryParse(attrib.Value, out boolean))
						metadata.Add(attrib.Name, boolean);
				}
				// bigint
				else if (string.Equals(DataTablesTemplates.COLUMN_ORDINAL_POSITION, attrib.Name))
				{
					ulong uvalue;
					if (ulong.TryParse(attrib.Value, out uvalue))
						metadata.Add(attrib.Name, uvalue);
				}
				else if (string.Equals(CacheXmlKeywords.FULL_DATA, attrib.Name))
					bool.TryParse(attrib.Value, out full);
				else
					metadata.Add(attrib.Name, attrib.Value);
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
			XmlNode node = parentNode.AppendChild(document.CreateElement(CacheXmlKeywords.COLUMN_ELEMENT));

			// Recorre los atributos del metadata y los pasa al XML
			foreach (KeyValuePair<string, object> data in metadata)
				node.Attributes.Append(document.CreateAttribute(data.Key)).Value = data.Value.ToString();

			// Event groups in children are not written, so they are lost on a save and reload.
			node.Attributes.Append(document.CreateAttribute(CacheXmlKeywords.FULL_DATA)).Value = full.ToString();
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

			// Recorre la datatable y a?ade
			foreach (DataColumnEx column in row.Table.Columns)
			{
				// Filtra algunas propiedades
				bool canAdd = row[column] != DBNull.Value
					&& !string.Equals("CATALOG_NAME", column.ColumnName)
					&& !string.Equals("SCHEMA_NAME", column.ColumnName)
					&& !string.Equals("TABLE_NAME", column.ColumnName);
				// Si no es un campo nulo, lo a?ade al metadata
				if (canAdd)
					metadata.Add(column.ColumnName, row[column]);
			}

			// Limpia las propiedades
			extprops.Clear();
			// Agrega las propiedades a la lista de extendidas
			if (row.ExtProps != null)
			{
				// Extended properties are cleared after the metadata loop here, but the result
				// matches the other nodes, which clear both at the start.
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
