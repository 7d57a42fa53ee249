/*
 * Visitor over the cache tree: each node's Accept calls the matching Visit overload, and every
 * overload funnels into VisitBase by default. BaseCacheVisitorChildren uses that to load a node's
 * children on demand and pass each child to a wrapped visitor, so it walks one level down unless
 * the wrapped visitor recurses.
 */
using System;

namespace DataDictionaryTree.Database
{
	internal abstract class BaseCacheVisitor
	{
        protected abstract void VisitBase( BaseCacheItem item );
        public BaseCacheVisitor()
        {
        }

        public virtual void Visit( BaseCacheCatalog catalog )
        {
            VisitBase( catalog );
        }

        public virtual void Visit( BaseCacheConnection connection )
        {
            VisitBase( connection );
        }

        public virtual void Visit( BaseCacheSchema schema )
        {
            VisitBase( schema );
        }

        public virtual void Visit( BaseCacheTable table )
        {
            VisitBase( table );
        }

        public virtual void Visit( BaseCacheObjectCategory tables )
        {
            VisitBase( tables );
        }

        public virtual void Visit( BaseCacheQueries queries )
        {
            VisitBase( queries );
        }

        public virtual void Visit( BaseCacheColumn column )
        {
            VisitBase( column );
        }

        public virtual void Visit( BaseCacheQuery query )
        {
            VisitBase( query );
        }

        /// <summary>
        /// Same delimiter stripping as BaseCacheItem.Undelimiter: one delimiter pair is removed
        /// only when both ends match, otherwise the keyword is returned as is.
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
	}

	#region VisitorChildren class
	internal class BaseCacheVisitorChildren : BaseCacheVisitor
	{
		private BaseCacheVisitor visitor;

        public BaseCacheVisitorChildren()
		{
		}

        public BaseCacheVisitorChildren(BaseCacheVisitor visitor)
		{
			InternalVisitor = visitor;
		}

        public BaseCacheVisitor InternalVisitor
		{
			get { return visitor; }
			set { visitor = value; }
		}

		// Visitor methods

		protected override void VisitBase( BaseCacheItem item )
		{
			// With no inner visitor set, nothing is loaded or visited.
			if( item != null && visitor != null )
			{
                // When OpenSchema sets ChildrenLoaded, as BaseCacheTable's does, later visits
                // reuse the cached children until Clear resets the flag.
                if (!item.ChildrenLoaded)
                    item.OpenSchema();

				if( item.Children != null )
				{
					foreach( BaseCacheItem child in item.Children )
					{
						child.Accept( visitor );
					}
				}
			}
		}
	}
	#endregion
}
