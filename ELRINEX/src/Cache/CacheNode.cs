/*
 * Declares the abstract contract for a named cache node. Each subclass supplies metadata and extra
 * string pairs, a Full flag, request handling along a parent path, and loading and saving through
 * XML nodes and DataRowEx rows.
 */
#region	Using	Directives
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
#endregion

namespace ELRINEX.Cache
{
	[DebuggerDisplay( "Name = {Name}" )]
	abstract class CacheNode
	{
		public abstract Dictionary<String, Object> Metadata { get; }
		public abstract List<KeyValuePair<String, String>>	ExtProps { get; }
		public abstract bool Full { get; set; }
		public abstract String Name { get; set; }
		public abstract void AcceptRequest( CacheRequest request, String[] parentPath );
		public abstract void LoadFromXML( XmlNode xmlNode );
		public abstract void SaveToXML( XmlNode parentNode, XmlDocument document );
		public abstract void SaveRow( DataRowEx row );
		public abstract void LoadRow( DataRowEx row );
	}
}
