/*
 * Cache node for one database table. OpenSchema rebuilds its column children by switching the
 * connection to the table's catalog and schema, finding the table by undelimited name, and
 * creating one column node per field, flagged as a foreign key or not. The connection's own
 * catalog and schema are restored afterwards, even on error.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using CCDB;
using DD.GUI;
using DD;
using DataDictionaryTree.Database.Commands;

namespace DataDictionaryTree.Database
{
	internal class BaseCacheTable: BaseCacheDbObject
	{
		// Class members
		// -------------

		private string catalog;
		private string schema;

		// Constructor
		public BaseCacheTable(IDefTable table, BaseCacheItem parent, string catalog, string schema) : base( table.Name, parent )
		{
			this.catalog = catalog;
			this.schema = schema;
		}

		public string Catalog
		{
			get { return catalog; }
			set { catalog = value; }
		}

		public override bool Editable
		{
			get { return true; }
		}

		public override BaseCacheTable ParentTable
		{
			get { return this; }
		}

		public string Schema
		{
			get { return schema; }
			set { schema = value; }
		}

		public override void Accept( BaseCacheVisitor visitor )
		{
			visitor.Visit( this );
		}

		public override void OpenSchema()
		{
			// Marked loaded before any query, so a closed connection or a missing table leaves an
			// empty, loaded list that visitors will not try to reload.
			ChildrenLoaded = true;
			Children.Clear();
			IConnection connection = GetConnection();
			// This return comes before the try, so the connection's catalog and schema are never
			// touched.
			if( connection.State != CCDB.ConnectionStates.Open ) return;
			string catalogSaved = connection.Catalog;
			string schemaSaved = connection.Schema;
			try
			{
				connection.Catalog = catalog;
				connection.Schema = schema;

				connection.OpenSchema( OpenSchemaType.DBSchemaTables ); // load table structure

				IDBObject item = null;
				int count = connection.Tables.Count;
				for( int i = 0; i < count; i++ )
				{
					string tableName = Undelimiter( connection.Tables[i].Name, connection.FieldLeftDelimiter, connection.FieldRightDelimiter );
					if( string.Equals( tableName, Name ) )
					{
						item = connection.Tables[i];
						break;
					}
				}

				if( item != null && item is IDefTable )
				{
					IDefTable table = item as IDefTable;
					table.OpenSchema();
					table.FetchForeignKeys();
					// Keyed by undelimited column name so it matches the undelimited field names
					// below; when two keys share a column, the first one is kept.
					Dictionary<string, IDefForeignKey> dicForeignKeys = new Dictionary<string, IDefForeignKey>( table.ForeignKeys.Count );
					for( int i = 0; i < table.ForeignKeys.Count; ++i )
					{
						IDefForeignKey foreignKey = table.ForeignKeys[i];
						string name = Undelimiter( foreignKey.FKColumnName, connection.FieldLeftDelimiter, connection.FieldRightDelimiter );
						if( !dicForeignKeys.ContainsKey( name ) )
						{
							dicForeignKeys.Add( name, foreignKey );
						}
					}
					for( int i = 0; i < table.Fields.Count; ++i )
					{
						IDefField field = table.Fields[i];
						string name = Undelimiter( field.Name, connection.FieldLeftDelimiter, connection.FieldRightDelimiter );
						bool isForeignKey = dicForeignKeys.ContainsKey( name );
						BaseCacheColumn column = new BaseCacheColumn( field, this, isForeignKey );
						column.Name = name;
						Children.Add( column );
					}
				}
			}
			catch
			{
				Logger.Log( "Erorr loading fields" );
				// The failure is rethrown after logging, and finally still restores the saved
				// catalog and schema.
				throw;
			}
			finally
			{
				connection.Catalog = catalogSaved;
				connection.Schema = schemaSaved;
			}
		}
	}
}
