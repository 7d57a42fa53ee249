/*
 * Holds one event's metadata and extended properties copied from a data row, together with named
 * action children. AddNodeAction keeps an ordered child list and a name lookup in step and ignores
 * repeated names. AcceptRequest appends the event's name to the path and passes the node to the
 * request's VisitNodeEvent. SaveRow and LoadRow move values between the node and a DataRowEx,
 * while the XML methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ELRINEX.Cache
{
	internal class CacheNodeEvent : CacheNode
	{

		/// <summary>
		/// Keyed by column name, and it also stores the event's own name under EVENT_NAME.
		/// SaveRow's Clear therefore drops the name unless the row has an EVENT_NAME column.
		/// </summary>
		private Dictionary<string, object> metadata = new Dictionary<string, object>();

		private List<KeyValuePair<string, string>> extprops = new List<KeyValuePair<string, string>>();

		/// <summary>
		/// Holds the same action nodes as dictionaryActions: the list keeps insertion order and the
		/// dictionary gives lookup by name.
		/// </summary>
		private List<CacheNode> children = new List<CacheNode>();

		private Dictionary<string, CacheNode> dictionaryActions = new Dictionary<string, CacheNode>();

		public List<CacheNode> Children
		{
			get
			{
				return children;
			}
		}

		public Dictionary<string, CacheNode> DictionaryActions
		{
			get
			{
				return dictionaryActions;
			}
		}

		public override Dictionary<string, object> Metadata
		{
			get
			{
				return metadata;
			}
		}

		public override List<KeyValuePair<string, string>> ExtProps
		{
			get
			{
				return extprops;
			}
		}

		/// <summary>
		/// Always reports true, and the setter discards the value.
		/// </summary>
		public override bool Full
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public override string Name
		{
			get
			{

				// With no name set this returns null, and AddNodeAction-style methods reject a
				// node whose Name is null.
				if (!metadata.ContainsKey("EVENT_NAME"))
				{
					return null;
				}

				return (string)metadata["EVENT_NAME"];
			}
			set
			{
				metadata["EVENT_NAME"] = value;
			}
		}

		public CacheNodeAction AddNodeAction(string actionName)
		{
			// A null or empty name creates nothing. If the name is already taken, the new node is
			// still returned but is not attached.
			if (string.IsNullOrEmpty(actionName)) { return null; }

			CacheNodeAction node = new CacheNodeAction();
			node.Name = actionName;

			AddNodeAction(node);

			return node;
		}

		public void AddNodeAction(CacheNodeAction action)
		{
			// On a duplicate name the first action stays and the new one is silently dropped.
			if (action == null || action.Name == null || dictionaryActions.ContainsKey(action.Name)) { return; }
			
			dictionaryActions.Add(action.Name, action);
			children.Add(action);
		}
			
		public override void AcceptRequest(CacheRequest request, string[] parentPath)
		{
			if (request == null) { return; }
			
			// For example, parentPath {"c","s"} with Name "ev" gives {"c","s","ev"}, and the
			// caller's array is left untouched. A null parentPath is passed on as null.
			if (parentPath != null) {
				string[] path = new string[parentPath.Length + 1];
				parentPath.CopyTo(path, 0);
				path[parentPath.Length] = this.Name;
				
				request.VisitNodeEvent(this, path);
			} else {
				request.VisitNodeEvent(this, null);
			}
		}

		public override void LoadFromXML(XmlNode xmlNode)
		{
		}

		public override void SaveToXML(XmlNode parentNode, XmlDocument document)
		{
		}

		public override void SaveRow(DataRowEx row)
		{

			if (row == null) { return; }

			// Clearing first means values from an earlier save never survive into this one.
			metadata.Clear();
			extprops.Clear();

			foreach (DataColumnEx column in row.Table.Columns)
			{
				// DBNull values and the four location columns are skipped. Those names come from
				// the tree path, as VisitNodeAction in CacheRequestGetTableActions shows.
				bool toSave = !DBNull.Value.Equals(row[column]) &&
					!string.Equals("CATALOG_NAME", column.ColumnName) &&
					!string.Equals("SCHEMA_NAME", column.ColumnName) &&
					!string.Equals("TABLE_NAME", column.ColumnName) &&
					!string.Equals("COLUMN_NAME", column.ColumnName);
				if (toSave)
				{
					metadata.Add(column.ColumnName, row[column]);
				}
			}

			if (row.ExtProps != null)
			{
				foreach (ExtendedProperty ep in row.ExtProps)
				{
					// Extended properties replace any saved earlier, since the list is cleared above.
					extprops.Add(new KeyValuePair<string, string>(ep.PropertyName, ep.PropertyValue));
				}
			}

		}

		public override void LoadRow(DataRowEx row)
		{
			if (row == null) { return; }

			// Only columns present in metadata are overwritten, so any others keep their current
			// values, while ExtProps is replaced completely.
			row.ExtProps.Clear();

			foreach (DataColumnEx column in row.Table.Columns)
			{
				if (metadata.ContainsKey(column.ColumnName))
				{
					row[column] = metadata[column.ColumnName];
				}
			}

			foreach (KeyValuePair<string, string> valuePair in extprops)
			{
				row.ExtProps.Add(valuePair.Key, valuePair.Value);
			}

		}
	}
}
