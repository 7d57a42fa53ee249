/*
 * Abstract node of a lazily loaded cache tree describing database metadata. Each node holds a
 * name, a display name, a visibility flag and a collection of child nodes, plus a flag saying
 * whether those children have been loaded yet. Subclasses fill the children in OpenSchema and
 * expose themselves to visitors through Accept. Clear and Dispose both walk the whole subtree
 * recursively, and a schema change is handled by calling Clear so that the next visit reloads the
 * children.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace DataDictionaryTree.Database
{
    [ComVisible(false)]
	[DebuggerDisplay( "Name = {Name}" )]
	internal abstract class BaseCacheItem: IDisposable
	{
		// Set to false if children need to be refreshed from DB
		private bool childrenLoaded = false;
		/// <summary>
		/// Created once here and never replaced, so Children is non-null unless a subclass
		/// overrides the property.
		/// </summary>
		private BaseCacheItemCollection children = new BaseCacheItemCollection();
		private string name = null;
        private string visibleName;
        private bool visible = true;

        public abstract DataDictionaryTree.Database.BaseCacheConnection DDConnection
        {
            get;
        }

        public abstract bool Editable
        {
            get;
        }

        public abstract bool IsQuery
        {
            get;
        }

        public abstract DataDictionaryTree.Database.BaseCacheTable ParentTable
        {
            get;
        }

        public abstract void Accept( BaseCacheVisitor visitor );

        public abstract CCDB.IConnection GetConnection();

        // Returns path from the object back to connection
        //
        // For example we have three level model: connection->category->object (column or query)
        // category->name will return something like "Table"
        // object->GetPath(false) will return ["concretTableName", "Table"]
        // object->GetPath(true) will return ["connectionName", "Table", "concretTableName"]
		public abstract string[] GetPath(bool useConnection, int level);

		public abstract void OpenSchema();

		// Constructor
		public  BaseCacheItem()
		{
		}

		// Constructor
		public BaseCacheItem( string name )
		{
			this.name = name;
		}

		//
		// Public members
		// --------------

		// Returns zero if children were not loaded yet
		// ChildrenCount() may return different values at different times.

        public virtual BaseCacheItemCollection Children
        {
            get
            {
                return children;
            }
        }

        public virtual bool ChildrenLoaded
        {
            get
            {
                return childrenLoaded;
            }
            set
            {
                childrenLoaded = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string VisibleName
        {
            get
            {
                return visibleName;
            }
            set
            {
                visibleName = value;
            }
        }

        /// <summary>
        /// By default the tag is the node itself; subclasses may override it.
        /// </summary>
        public virtual object Tag
        {
            get
            {
                return this;
            }
        }

        public virtual bool Visible
        {
            get
            {
                return visible;
            }
            protected set
            {
                visible = value;
            }
        }

        public virtual int ChildrenCount()
		{
			return children.Count;
		}

		// Call it when schema is changed
		public virtual void Clear()
		{
			// The flag is reset first so the next access reloads children, and each child is
			// cleared before the collection is emptied so the whole subtree is reset.
			childrenLoaded = false;
			foreach( BaseCacheItem item in children )
			{
				item.Clear();
			}
			children.Clear();
		}

		public virtual string[] GetPath( bool useConnection )
		{
			// Level 0 starts the count; each BaseCacheDbObject step up the chain adds one before
			// writing its name.
			return GetPath( useConnection, 0 );
		}



		public class BaseCacheItemCollection : Collection<BaseCacheItem>
		{
            public BaseCacheItemCollection()
            {
            }
		}

		#region CountChildrenStrategy class
        /// <summary>
        /// Holds the child collection it is built with and leaves the counting rule to subclasses;
        /// nothing in this class uses it itself.
        /// </summary>
        public abstract class CountChildrenStrategy
		{
			// Class members
			// -------------

			private BaseCacheItemCollection children;

			// Constructor

			public CountChildrenStrategy( BaseCacheItemCollection children )
			{
				this.children = children;
			}

			// Public members

			public BaseCacheItemCollection Children
			{
				get { return children; }
			}

			// Abstract methods

			public abstract int Count();
		}
		#endregion

		/// <summary>
		/// Strips one pair of delimiters only when the keyword both starts with the left one and
		/// ends with the right one, e.g. "[Orders]" with "[" and "]" gives "Orders"; a null or
		/// empty keyword or delimiter returns the keyword unchanged.
		/// </summary>
		public string Undelimiter( string keyword, string leftDelimiter, string rightDelimiter )
		{
			if( string.IsNullOrEmpty( keyword ) ) return keyword;
			if( string.IsNullOrEmpty( leftDelimiter ) ) return keyword;
			if( string.IsNullOrEmpty( rightDelimiter ) ) return keyword;

			if( keyword.StartsWith( leftDelimiter ) && keyword.EndsWith( rightDelimiter ) )
			{
				return keyword.Substring( leftDelimiter.Length, keyword.Length - leftDelimiter.Length - rightDelimiter.Length );
			}
			return keyword;
		}

		public virtual void Dispose()
		{
			// Disposes every child recursively but does not empty the collection or reset
			// ChildrenLoaded.
			if( children != null )
			{
				foreach( BaseCacheItem item in children )
				{
					item.Dispose();
				}
			}
		}
	}

}
