/*
 * Groups events under a single name. AddNodeEvent keeps an ordered child list and a name lookup in
 * step. AcceptRequest appends the group's name to the path and calls the request's
 * VisitNodeEventGroup. The group carries no data of its own: Metadata and ExtProps return null,
 * the row and XML methods do nothing, and Full is always true.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace ELRINEX.Cache
{
	[DebuggerDisplay("Name = {Name}; Count = {Children.Count}")]
	internal class CacheNodeEventGroup : CacheNode
	{

		public List<CacheNode> Children
		{
			get
			{
				return children;
			}
		}

		public Dictionary<string, CacheNode> DictionaryEvents
		{
			get
			{
				return dictionaryEvents;
			}
		}

		private List<CacheNode> children = new List<CacheNode>();

		private Dictionary<string, CacheNode> dictionaryEvents = new Dictionary<string, CacheNode>();

		/// <summary>
		/// Name is backed by this plain field, unlike CacheNodeEvent, which keeps its name inside
		/// its metadata.
		/// </summary>
		private string eventGroupName;

		public override Dictionary<string, object> Metadata
		{
			get
			{
				// Returns null rather than an empty dictionary, so callers must check before use.
				return null;
			}
		}

		public override List<KeyValuePair<string, string>> ExtProps
		{
			get
			{
				return null;
			}
		}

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
				return eventGroupName;
			}
			set
			{
				eventGroupName = value;
			}
		}

		public CacheNodeEvent AddNodeEvent(string nodeEventName)
		{
			// A null or empty name creates nothing. On a duplicate name the returned node is not
			// attached.
			if (string.IsNullOrEmpty(nodeEventName)) { return null; }

			CacheNodeEvent node = new CacheNodeEvent();
			node.Name = nodeEventName;

			AddNodeEvent(node);

			return node;
		}

		public void AddNodeEvent(CacheNodeEvent nodeEvent)
		{
			// The first event added under a name wins, and later ones with the same name are
			// ignored.
			if (nodeEvent == null || nodeEvent.Name == null || dictionaryEvents.ContainsKey(nodeEvent.Name)) { return; }
			
			dictionaryEvents.Add(nodeEvent.Name, nodeEvent);
			children.Add(nodeEvent);
		}
			
		public override void AcceptRequest(CacheRequest request, string[] parentPath)
		{
			if (request == null) { return; }
			
			if (parentPath != null) {
				// For example, parentPath {"c","s","t"} with Name "g" gives {"c","s","t","g"}.
				string[] path = new string[parentPath.Length + 1];
				parentPath.CopyTo(path, 0);
				path[parentPath.Length] = this.Name;
				
				request.VisitNodeEventGroup(this, path);
			} else {
				request.VisitNodeEventGroup(this, null);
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
		}

		public override void LoadRow(DataRowEx row)
		{
		}
	}
}
