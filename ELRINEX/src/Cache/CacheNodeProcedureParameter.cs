using System;
using System.Collections.Generic;
using System.Xml;

namespace ELRINEX.Cache
{
	/// <summary>
	/// Nodo que representa procedure parameter.
	/// </summary>
	internal class CacheNodeProcedureParameter : CacheNode
	{
		/// <summary>
		/// Metadatos del parametro
		/// </summary>
		private Dictionary<string, object> metadata = new Dictionary<string, object>();
		/// <summary>
		/// Propiedades extendidas del parametro.
		/// </summary>
		private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();

		/// <summary>
		/// Indica si el objeto ya contiene toda la data tra?da desde la base de datos.
		/// </summary>
		private bool full;

		/// <summary>
		/// Obtiene los metadatos.
		/// </summary>
		/// <value>The metadata.</value>
		public override Dictionary<string, object> Metadata
		{
			get { return metadata; }
		}

		/// <summary>
		/// Obtiene las propiedades extendidas del parametro
		/// </summary>
		/// <returns>Devuelve la lista de propiedades extendidas del parametro</returns>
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
		/// Obtiene el nombre del parametro.
		/// </summary>
		/// <value>The name.</value>
		public override string Name
		{
			get { return metadata.ContainsKey(DataTablesTemplates.PROC_PARAMETER_NAME) ? (string)metadata[DataTablesTemplates.PROC_PARAMETER_NAME] : null; }
			set { metadata[DataTablesTemplates.PROC_PARAMETER_NAME] = value; }
		}

		/// <summary>
		/// Override the acept request
		/// </summary>
		/// <param name="request"></param>
		/// <param name="parentPath"></param>
		public override void AcceptRequest(CacheRequest request, string[] parentPath)
		{
			if (request == null)
				return;

			// Actualiza el path
			string[] path = new string[] {
					(parentPath != null && parentPath.Length > 0? parentPath[0] : null),
					(parentPath != null && parentPath.Length > 1? parentPath[1] : null),
					(parentPath != null && parentPath.Length > 2? parentPath[2] : null),
					Name};
			// The path holds the first three parent path entries and the parameter name, so it is
			// always four long.
			request.VisitNodeProcedureParameter(this, path);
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
			// Typed attributes are parsed back into the same types the row columns use, so a value
			// saved to XML and loaded again keeps its type rather than coming back as a string.
			extprops.Clear();

			// Lee los atributos del parametro
			foreach (XmlAttribute attrib in xmlNode.Attributes)
			{
				if (string.Equals(DataTablesTemplates.PROC_PARAMETER_ORDINAL_POSITION, attrib.Name))
				{
					ulong _ORDINAL_POSITION;
					// A numeric value that fails to parse is dropped, so the key is missing rather
					// than holding a wrong type.
					if (ulong.TryParse(attrib.Value, out _ORDINAL_POSITION))
						metadata.Add(attrib.Name, _ORDINAL_POSITION);
				}
				else if (string.Equals(DataTablesTemplates.PROC_PARAMETER_NUMERIC_PRECISION_RADIX, attrib.Name))
				{
					short _NUMERIC_PRECISION_RADIX;
					if (short.TryParse(attrib.Value, out _NUMERIC_PRECISION_RADIX))
						metadata.Add(attrib.Name, _NUMERIC_PRECISION_RADIX);

				}
					// bigint
				else if (string.Equals(DataTablesTemplates.COLUMN_CHARACTER_MAX_LENGTH, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_CHARACTER_OCTET_LENGTH, attrib.Name)
					|| string.Equals(DataTablesTemplates.PROC_PARAMETER_NUMERIC_PRECISION, attrib.Name)
					|| string.Equals(DataTablesTemplates.COLUMN_DATETIME_PRECISION, attrib.Name))
				{
					long _COLUMN_SIZE;
					if (long.TryParse(attrib.Value, out _COLUMN_SIZE))
						metadata.Add(attrib.Name, _COLUMN_SIZE);
				}
					// int
				else if (string.Equals(DataTablesTemplates.PROC_PARAMETER_DATA_TYPE, attrib.Name)
					|| string.Equals(DataTablesTemplates.PROC_PARAMETER_NUMERIC_SCALE, attrib.Name))
				{
					int typeData;
					if (int.TryParse(attrib.Value, out typeData))
						metadata.Add(attrib.Name, typeData);
				}
					// tipo ElrinexProcParamTypes
				else if (string.Equals(DataTablesTemplates.COLUMN_SIMPLE_TYPE, attrib.Name))
				{
					try
					{
						// An unreadable or unknown name falls back to RecordSet instead of being
						// dropped, so this key is always present after loading.
						ElrinexProcParamTypes paramType = (ElrinexProcParamTypes)(Enum.Parse(typeof(ElrinexProcParamTypes), attrib.Value));
						metadata.Add(attrib.Name, paramType);
					}
					catch
					{
						metadata.Add(attrib.Name, ElrinexProcParamTypes.RecordSet);
					}
				}
					// bool
				else if (string.Equals(DataTablesTemplates.PROC_PARAMETER_IS_NULLABLE, attrib.Name)
					|| string.Equals(DataTablesTemplates.PROC_PARAMETER_HAS_DEFAULT, attrib.Name)
					|| string.Equals(DataTablesTemplates.PROC_PARAMETER_IS_EXPRESSION, attrib.Name))
				{
					bool boolean;
					if (bool.TryParse(attrib.Value, out boolean))
						metadata.Add(attrib.Name, boolean);
				}
					// ElrinexParameterDirection
				else if (string.Equals(DataTablesTemplates.PROC_PARAMETER_DIRECTION, attrib.Name))
				{
					try
					{
						// An unparsable direction falls back to Unknown, so the key is always
						// present.
						ElrinexParameterDirection procParamType = (ElrinexParameterDirection)(Enum.Parse(typeof(ElrinexParameterDirection), attrib.Value));
						metadata.Add(attrib.Name, procParamType);
					}
					catch
					{
						metadata.Add(attrib.Name, ElrinexParameterDirection.Unknown);
					}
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
			XmlNode node = parentNode.AppendChild(document.CreateElement(CacheXmlKeywords.PARAMETER_ELEMENT));

			// Recorre los atributos del metadata y los pasa al XML
			foreach (KeyValuePair<string, object> data in metadata)
				node.Attributes.Append(document.CreateAttribute(data.Key)).Value = data.Value.ToString();

			// Parameters have no children, so the element ends after this full flag.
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
			// Only the catalog, schema and procedure name columns are filtered out; other parent
			// columns, if present, are stored.
			extprops.Clear();

			// Recorre la datatable y a?ade
			foreach (DataColumnEx column in row.Table.Columns)
			{
				// Filtra algunas propiedades
				bool canAdd = row[column] != DBNull.Value
					&& !string.Equals("CATALOG_NAME", column.ColumnName)
					&& !string.Equals("SCHEMA_NAME", column.ColumnName)
					&& !string.Equals("PROCEDURE_NAME", column.ColumnName);
				// Si no es un campo nulo, lo a?ade al metadata
				if (canAdd)
					metadata.Add(column.ColumnName, row[column]);
			}

			// Agrega las propiedades a la lista de extendidas
			if (row.ExtProps != null)
			{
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
