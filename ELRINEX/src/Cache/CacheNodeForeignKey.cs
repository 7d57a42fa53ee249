/*
 * Holds one cached foreign-key description: a name-to-value metadata dictionary, a list of
 * extended properties and a flag saying whether the data is complete. Data comes in from a result
 * row (SaveRow) or an XML element (LoadFromXML). It goes out into a row (LoadRow) or into a
 * document (SaveToXML). When a cache request walks the tree, AcceptRequest builds a four-part path
 * and hands the node to the request's VisitNodeForeignKey.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ELRINEX.Cache
{
	/// <summary>
	/// CacheNodeForeignKey.
	/// Представляет внешний ключ.
	/// </summary>
	internal class CacheNodeForeignKey : CacheNode
	{
		#region Private Fields
		private Dictionary<string, object> metadata = new Dictionary<string, object>();
		private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();
		private bool full;
		#endregion

		#region CacheNode abstract overrides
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
			get { return full; }
			set { full = value; }
		}

		public override string Name
		{
			// The key's name is the FK_COLUMN_NAME metadata entry, and it is null until a row or
			// an XML element supplies it.
			get { return metadata.ContainsKey("FK_COLUMN_NAME") ? (string)metadata["FK_COLUMN_NAME"] : null; }
			set { metadata["FK_COLUMN_NAME"] = value; }
		}

		public override void AcceptRequest(CacheRequest request, string[] parentPath)
		{
			if (request == null)
				return;

			// Takes catalog, schema and table from the parent path, padding missing parts with
			// null, and appends this key's name; e.g. parent {"db","dbo","Orders"} gives
			// {"db","dbo","Orders","CustomerId"}.
			string[] path = new string[4]
			{
				parentPath != null && parentPath.Length > 0 ? parentPath[0] : null,
				parentPath != null && parentPath.Length > 1 ? parentPath[1] : null,
				parentPath != null && parentPath.Length > 2 ? parentPath[2] : null,
				Name
			};

			request.VisitNodeForeignKey(this, path);
		}

		public override void LoadFromXML(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return;

			// Очищаем метаданные и дополнительные свойства.
			metadata.Clear();
			// Extended properties are not part of the XML element, so loading leaves this list
			// empty.
			extprops.Clear();
			
			foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
			{
				if (String.Equals(CacheXmlKeywords.FULL_DATA, xmlAttribute.Name))
				{
					// An unparsable value makes TryParse set full to false.
					Boolean.TryParse(xmlAttribute.Value, out full); 
					continue;
				}
				
				// Every other attribute becomes a string metadata entry, so values read back from
				// XML are strings even if they were typed when saved.
				metadata.Add(xmlAttribute.Name, xmlAttribute.Value);
			}
		}

		public override void SaveToXML(XmlNode parentNode, XmlDocument document)
		{
			if (parentNode == null || document == null)
				return;

			XmlNode metaNode = parentNode.AppendChild(
				document.CreateElement(CacheXmlKeywords.FOREIGN_KEY_ELEMENT));

			foreach (KeyValuePair<string, object> pair in metadata)
			{
				XmlAttribute xmlAttribute = document.CreateAttribute(pair.Key);
				metaNode.Attributes.Append(xmlAttribute);
				xmlAttribute.Value = pair.Value.ToString();
			}

			// The completeness flag is written as one more attribute after the metadata, and
			// LoadFromXML separates it out again.
			XmlAttribute attribute = document.CreateAttribute(CacheXmlKeywords.FULL_DATA);
			metaNode.Attributes.Append(attribute);
			attribute.Value = full.ToString();
		}

		public override void SaveRow(DataRowEx row)
		{
			if (row == null)
				return;

			metadata.Clear();
			extprops.Clear();

			// Заполняем словарь метаданных.
			foreach (DataColumnEx column in row.Table.Columns)
			{
				// Null cells are skipped, so LoadRow later leaves those columns untouched.
				if (DBNull.Value.Equals(row[column]))
					continue;
				// The catalog is not cached; the foreign-key request fills FK_TABLE_CATALOG from
				// the node's path when the row is rebuilt.
				if (String.Equals("FK_TABLE_CATALOG", column.ColumnName))
					continue;
				metadata.Add(column.ColumnName, row[column]);
			}
				
			// Записываем дополнительные свойства.
			if (row.ExtProps != null)
			{
				foreach (ExtendedProperty extProp in row.ExtProps)
				{
					extprops.Add(new KeyValuePair<string, string>(
						extProp.PropertyName, extProp.PropertyValue));
				}
			}
		}

		public override void LoadRow(DataRowEx row)
		{
			if (row == null)
				return;

			// Existing extended properties on the row are discarded before the cached ones are
			// copied in.
			row.ExtProps.Clear();

			// Заполняем строку.
			foreach (DataColumnEx column in row.Table.Columns)
			{
				// Only columns present in the metadata are written; other columns keep the row's
				// defaults.
				if (metadata.ContainsKey(column.ColumnName))
					row[column] = metadata[column.ColumnName];
			}

			// Заполняем предопределенные свойства.
			foreach (KeyValuePair<string, string> pair in extprops)
			{
				row.ExtProps.Add(pair.Key, pair.Value);
			}
		}
		#endregion
	}
}
