/*
 * Base for cache tree nodes that sit under a parent node; the DD connection, database connection
 * and path are all resolved by asking that parent, and such nodes never count as queries.
 */
using System.Windows.Forms;

using CCDB;
using DD.GUI;
using DD;
using DataDictionaryTree.Database.Commands;

namespace DataDictionaryTree.Database
{
	internal abstract class BaseCacheDbObject: BaseCacheItem
	{
		// Class members
		// -------------
		private BaseCacheItem parent;

		// Constructor
		public BaseCacheDbObject( string name, BaseCacheItem parent ): base( name )
		{
			this.parent = parent;
		}

		// Public members
		// --------------

		public override BaseCacheConnection DDConnection
		{
			get
			{
				if( parent == null ) return null;
				return parent.DDConnection;
			}
		}

		public override bool IsQuery
		{
			get { return false; }
		}

		public BaseCacheItem Parent
		{
			get { return parent; }
		}

		public override IConnection GetConnection()
		{
			return Parent.GetConnection();
		}

		public override string[] GetPath( bool useConnection, int level )
		{
			// Level grows by one per step up; this node fills the slot level places from the end
			// of the returned array, and having no parent yields a null path.
			level++;
			string[] path = null;
			if( parent != null ) path = parent.GetPath( useConnection, level );
			if( path != null ) path[path.Length - level] = Name;
			return path;
		}
	}
}
