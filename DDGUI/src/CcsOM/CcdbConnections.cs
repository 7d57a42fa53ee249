namespace DD.GUI.CcsOM
{
	using System;
    using System.Runtime.InteropServices;

	#region CcdbConnections
	/// <summary>
	/// A collection of ccdb connections
	/// </summary>
    [ComVisible(false)]
    public class CcdbConnections
	{
		/// <summary>
		/// This is what we "wrap"
		/// </summary>
		private CCDB.IConnections connections;

		/// <summary>
		/// Initializes a new instance of the CcdbConnections class
		/// </summary>
		public CcdbConnections()
		{
			// Until WrapConnections is called, both indexers return null, but Count and Contains
			// dereference the field directly and need a wrapped collection.
			connections = null;
		}

		/// <summary>
		/// Gets a ccdb connection by its name
		/// </summary>
		public CcdbConnection this[string connectionName]
		{
			get
			{
				CCDB.IConnection conn = null;
				if(connections != null)
				{
					conn = connections[connectionName];
				}

				// A missing entry yields null instead of a wrapper around null, so callers can
				// test the result directly.
				if(conn == null)
				{
					return null;
				}
				// Each read creates a fresh wrapper, so two lookups of the same name give distinct
				// CcdbConnection objects.
				return new CcdbConnection(conn);
			}
		}
		
		/// <summary>
		/// Gets the connection at the given item
		/// </summary>
		public CcdbConnection this[int index]
		{
			get
			{
				CCDB.IConnection conn = null;
				if(connections != null)
				{
					conn = connections[index];
				}

				if(conn == null)
				{
					return null;
				}
				return new CcdbConnection(conn);
			}
		}
		
		/// <summary>
		/// Gets the number of connections in this collection
		/// </summary>
		public int Count
		{
			get { return connections.Count; }
		}

		/// <summary>
		/// Returns true if the connection with the given name is present in this collection
		/// </summary>
		public bool Contains(string connectionName)
		{
			// Unlike the indexers, this does not check for an unwrapped collection first.
			return (null != connections[connectionName]);
		}

		/// <summary>
		/// Wrap the connections object
		/// </summary>
		public void WrapConnections(CCDB.IConnections connections)
		{
			this.connections = connections;
		}
	}
	#endregion CcdbConnections

	#region CcdbCatalog
	/// <summary>
	/// Class encapsulating a ccdb catalog
	/// </summary>
    [ComVisible(false)]
    public class CcdbCatalog : DbObject
	{
		/// <summary>
		/// Was the table collection read
		/// </summary>
		private bool schemaIsOpend;
		/// <summary>
		/// This is what we "wrap"
		/// </summary>
		private CCDB.IDefCatalog defCatalog;

		/// <summary>
		/// Database connection
		/// </summary>
		private CCDB.IConnection connection;

		/// <summary>
		/// Construct a catalog based on some basic information
		/// </summary>
		/// <param name="connection">the connection that contains the catalog</param>
		/// <param name="catalog">the catalog information</param>
		public CcdbCatalog(CCDB.IConnection connection, CCDB.IDefCatalog catalog)
		{
			// Both the connection and the catalog are required; Name and OpenSchema dereference
			// them without further checks.
			if(connection == null || catalog == null)
			{
				throw new ArgumentNullException();
			}

			this.defCatalog = catalog;
			this.connection = connection;
			this.schemaIsOpend = false;
		}

		/// <summary>
		/// gets the name of this catalog
		/// </summary>
		public override string Name
		{
			get { return defCatalog.Name; }
		}
		
		/// <summary>
		/// load schemas and table views
		/// </summary>
		public override void OpenSchema()
		{
            // Children are filled only once; Refresh must be called before schemas are read again.
            if (schemaIsOpend) return;

            // read schema, read tables
            connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaCatalogs);
            connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaSchematas);
            connection.OpenSchema(CCDB.OpenSchemaType.DBSchemaTables);

            // The connection holds schemas for all catalogs, so only those whose catalog name
            // equals this catalog's name become children.
            for (int i = 0; i < connection.Schemas.Count; i++)
            {
                CCDB.IDefSchema defSchema = connection.Schemas[i];
                if (defSchema.Catalog.Equals(defCatalog.Name))
                {
                    this.InternalChildrenList.Add(new CcdbSchema(connection, defSchema));
                }
            }
            // The flag is set only after the loop, so an exception while opening or reading leaves
            // it false and the next call tries again.
            schemaIsOpend = true;
		}
		
		/// <summary>
		/// force a reload of the tables when next requested
		/// </summary>
		public override void Refresh()
		{
			// Clearing the children together with the flag keeps OpenSchema from adding duplicate
			// schema entries on the next load.
			schemaIsOpend = false;
			this.InternalChildrenList.Clear();
		}

		/// <summary>
		///  accept the expert
		/// </summary>
		/// <param name="visitor">the expert</param>
		protected override void AcceptThis(DbObjectVisitor visitor)
		{
			visitor.VisitCatalog(this);
		}

        public override void Accept(DD.GUI.CcsOM.Visitors.DbObjectCustomVisitor visitor)
		{
			// A null visitor is ignored instead of throwing.
			if(visitor != null)
			{
				visitor.Visit(this, Children);
			}
		}
	}
	#endregion CcdbCatalog
}
