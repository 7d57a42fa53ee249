/*
 * Collects column-event rows from the cache tree by walking it as a visitor, from root to catalog,
 * schema, table, column, event group and event. At each level the matching slot of requestPath
 * acts as a filter. A null slot sends the request on to every child, and a set slot sends it only
 * to the child stored under that key, or to none if the key is absent. Only event nodes add rows
 * to the result table, using the path argument, which these visit methods pass on unchanged.
 * Visits to key, procedure, parameter and action nodes do nothing, so those branches add no rows.
 */
using System.Collections.Generic;

namespace  ELRINEX.Cache
{
    internal class CacheRequestGetColumnEvents : CacheRequest
    {
        #region Fields 

        /// <summary>
        /// Cache this request was built for; it is only handed back through Parent.
        /// </summary>
        private ElrinexCache parent;

            /// <summary>
            /// Result table, built from the column-event template. If it is replaced with null
            /// through Data, every visit method returns at once and no rows are gathered.
            /// </summary>
            private DataTableEx data;
               // optional[6]:
                // [0] -- CATALOG_NAME
                // [1] -- SCHEMA_NAME 
                // [2] -- TABLE_NAME
                // [3] -- COLUMN_NAME
                // [4] -- COLUMN_EVENT_GROUP
                // [5] -- EVENT_ID
            private string[] requestPath = new string[6];

        #endregion Fields

        #region Constructors 

        
        /// <summary>
        /// Starts with an empty result table and an all-null path, so with no filter set a walk
        /// reaches every event under every column.
        /// </summary>
        public CacheRequestGetColumnEvents( ElrinexCache cache )
        {
            this.data = DataTablesTemplates.CreateColumnEvent();
            this.parent = cache;
        }



        #endregion Constructors

        #region Props


        public override ElrinexCache Parent
        {
            get { return this.parent; }
        }

            /// <summary>
            /// Returns the live array rather than a copy, so a caller sets filters by writing
            /// Path[i] before the walk starts.
            /// </summary>
            public override string[] Path
            {
                get { return this.requestPath; }
            }

            public override DataTableEx Data
            {
                get { return this.data; }
                set { this.data = value; }
            }

            /// <summary>
            /// Reports Ok whatever the walk found, including when no rows were added.
            /// </summary>
            public override RequestStatus Status
            {
                get { return RequestStatus.Ok; }
            }
          
            
        #endregion Props

        #region Methods

        
        /// <summary>
        /// Slot 1 (schema name) picks which schema of this catalog is visited next. For example,
        /// with requestPath[1] = "dbo" only the "dbo" schema is entered, and if the catalog has no
        /// such key the branch ends with no rows.
        /// </summary>
        public override void VisitNodeCatalog( CacheNodeCatalog nodeCatalog, string[] path)
        {
            if( nodeCatalog == null)
                return;

            if( this.data == null)
                return;

            string sel = this.requestPath[ 1 ];

            if( sel == null)
            {
                // resend for children
                foreach(CacheNode node in nodeCatalog.Children)
                {
                    node.AcceptRequest( this, path );
                }
            }
            else
            {
                if( nodeCatalog.DictionarySchemes.ContainsKey( sel ))
                {
                    ( nodeCatalog.DictionarySchemes[ sel ] as CacheNode).AcceptRequest( this, path );
                }
            }
        }


        /// <summary>
        /// Entry point of the walk; slot 0 (catalog name) chooses between every catalog and a
        /// single one.
        /// </summary>
        public override void VisitNodeRoot( CacheNodeRoot nodeRoot, string[] path)
        {
            if( nodeRoot == null)
                return;
            
            if( this.data == null)
                return;

            string sel = this.requestPath[ 0 ];

            if( sel == null)
            {
                // resend for children 
                foreach(CacheNode node in nodeRoot.Children)
                {
                    node.AcceptRequest( this, path );
                }
            }
            else
            {
                if( nodeRoot.DictionaryCatalogs.ContainsKey( sel ))
                {
                    ( nodeRoot.DictionaryCatalogs[ sel ] as CacheNode).AcceptRequest( this, path );
                }
            }
        }


        /// <summary>
        /// Slot 2 (table name) chooses which tables of this schema are entered.
        /// </summary>
        public override void VisitNodeSchema( CacheNodeSchema nodeSchema, string[] path)
        {
            if( nodeSchema == null)
                return;

            if( this.data == null)
                return;

            string sel = this.requestPath[ 2 ];

            if( sel == null)
            {
                //resend to chidren
                foreach(CacheNode node in nodeSchema.Children)
                {
                    node.AcceptRequest( this, path );
                }
            }
            else
            {
                if( nodeSchema.DictionaryTable.ContainsKey( sel ))
                {
                    (nodeSchema.DictionaryTable[ sel ] as CacheNode).AcceptRequest( this, path );
                }
            }
        }


        /// <summary>
        /// Descends through DictionaryColumns rather than Children, using slot 3 (column name) as
        /// its key.
        /// </summary>
        public override void VisitNodeTable( CacheNodeTable nodeTable, string[] path)
        {
            if( nodeTable == null)
                return;

            if( this.data == null)
                return;

            string sel = this.requestPath[3];

            if( sel == null)
            {
                // resend to columns
                foreach( KeyValuePair<string, CacheNode>  kvp in nodeTable.DictionaryColumns)
                {
                    kvp.Value.AcceptRequest( this, path );
                }
            }
            else
            {
                if( nodeTable.DictionaryColumns.ContainsKey( sel ))
                {
                    nodeTable.DictionaryColumns[ sel ].AcceptRequest( this, path );
                }
            }
        }



        /// <summary>
        /// Reached only through the filters above, so every event that arrives here becomes one
        /// row. LoadRow fills the row first, and the name columns are then overwritten from the
        /// path argument.
        /// </summary>
        public override void VisitNodeEvent(CacheNodeEvent nodeTableEvent, string[] path)
        {
            // all previous nodes filters was passed accepted already.
            // So we need just append row to result in this method

            if( nodeTableEvent == null)
                return;

            if( this.data == null)
                return;

            // append new row to the end of result data table
            DataRowEx row = this.data.NewRow();

            // fill in row with build relative path data
            nodeTableEvent.LoadRow( row );

            // after adding into the table
            data.Rows.Add( row );

            // Only the parts that path holds are written. For example, a path of length 2
            // {"c","s"} sets CATALOG_NAME and SCHEMA_NAME, while TABLE_NAME and COLUMN_NAME keep
            // whatever LoadRow put there.
            if( path.Length > 0) row["CATALOG_NAME"] = path[0];
            if( path.Length > 1) row["SCHEMA_NAME"] = path[1];
            if( path.Length > 2) row["TABLE_NAME"] = path[2];
            if( path.Length > 3) row["COLUMN_NAME"] = path[3];
        
        }

        
        /// <summary>
        /// Slot 5 (event id) is the key into DictionaryEvents; with it null, every child event is
        /// visited.
        /// </summary>
        public override void VisitNodeEventGroup(CacheNodeEventGroup nodeTableEventGroup, string[] path)
        {
            if( nodeTableEventGroup == null)
                return;

            if( this.data == null)
                return;

            string sel = this.requestPath[5];

            if( sel == null)
            {
                foreach(CacheNode node in nodeTableEventGroup.Children)
                    node.AcceptRequest( this, path );
            }
            else
            {
                if( nodeTableEventGroup.DictionaryEvents.ContainsKey( sel ))
                {
                    nodeTableEventGroup.DictionaryEvents[ sel ].AcceptRequest( this, path );
                }
            }
        }

        
        /// <summary>
        /// Slot 4 (event group) chooses among this column's event groups.
        /// </summary>
        public override void VisitNodeColumn(CacheNodeColumn nodeColumn, string[] path)
        {
            if( nodeColumn == null)
                return;

            if( this.data == null)
                return;

            string sel = this.requestPath[4];

            if( sel == null)
            {
                foreach( KeyValuePair<string, CacheNode> kvp in nodeColumn.DictionaryEventGroups)
                    kvp.Value.AcceptRequest( this, path );
            }
            else
            {
                if( nodeColumn.DictionaryEventGroups.ContainsKey( sel ))
                {
                    nodeColumn.DictionaryEventGroups[ sel ].AcceptRequest( this, path );
                }
            }
        }


        /// <summary>
        /// Foreign keys, primary keys, procedures, procedure parameters and actions are neither
        /// descended into nor turned into rows.
        /// </summary>
        public override void VisitNodeForeignKey(CacheNodeForeignKey nodeForeignKey, string[] path)
        {
        }

        
        public override void VisitNodePrimaryKey(CacheNodePrimaryKey nodePrimaryKey, string[] path)
        {
        }   

            
        public override void VisitNodeProcedure(CacheNodeProcedure nodeProcedure, string[] path)
        {
        }

        
        public override void VisitNodeProcedureParameter(CacheNodeProcedureParameter nodeProcedureParameter, string[] path)
        {
        }


        public override void VisitNodeAction(CacheNodeAction nodeTableAction, string[] path)
        {
        }

        #endregion Methods
    }
}
