/*
 * Reads an XML data dictionary into row tables and lookup entries. ParseDataDictionary takes the
 * DataDictionary element, records its name, schema and catalog attributes, and then descends from
 * catalogs to schemas, tables, columns and queries, and on to their events and actions. It appends
 * one row per element to the matching DataTableEx, and relations are read only after all catalogs.
 * Remaining XML attributes go into DataDictionaryEntery objects in _extProps or into each row's
 * ExtProps, and query field aliases go into a dictionary keyed by the field's path. The parse
 * methods add to the tables, collection and dictionary without creating them, so these must exist
 * before parsing; Reset sets every field back to null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using System.Xml;
using ELRINEX.DataDictionary;
using ELRINEX.Resultset;

namespace ELRINEX.DataDictionary
{
	class DataDictionaryXmlParser
	{
        string _connectionName;
        XmlDocument _ddXml;
        ElrinexActionCollection _actions;
        ElrinexEventCollection _inputEvents;
        ElrinexEventCollection _displayEvents;
        DataTableEx _catalogs;
        DataTableEx _schemata;
        DataTableEx _tables;
        DataTableEx _columns;
        DataTableEx _queryPrimaryKeys;
        DataTableEx _foreignKeys;
        /// <summary>
        /// Foreign key rows from relations marked removed, laid out the same way as _foreignKeys.
        /// </summary>
        DataTableEx _deletedForeignKeys;
        /// <summary>
        /// Maps a query field path built by GenQueryFieldPath to a replacement field name; it is
        /// set from outside and read by ResolveQueryFieldName.
        /// </summary>
        Dictionary<string, string> _queryFieldsRenameDictionary;
        /// <summary>
        /// Maps a query field path built by GenTableFieldPath to its alias; the first alias stored
        /// for a path wins.
        /// </summary>
        Dictionary<string, string> _aliasDictionary;
        /// <summary>
        /// One entry for each parsed table and column, holding that element's XML attributes.
        /// </summary>
        Collection<DataDictionaryEntery> _extProps;
        DataTableEx _tableEvents;
        DataTableEx _tableActions;
        DataTableEx _columnEvents;
        DataTableEx _columnActions;
        string _schema;                 // Current schema name
        string _catalog;                // Current catalog name, used when no catalog provided for schema

		public DataDictionaryXmlParser()
		{
		}

        public void Parse()
        {
        }

        public void Reset()
        {
            // Every field goes back to null, including the tables and dictionaries, so they must
            // be assigned again before another parse; tables already handed out through the
            // properties are released here but not emptied.
            _actions = null;
            _catalogs = null;
            _columns = null;
            _displayEvents = null;
            _inputEvents = null;
            _schemata = null;
            _tables = null;
            _ddXml = null;
            _schema = null;
            _queryPrimaryKeys = null;
            _catalog = null;
            _connectionName = null;
            _queryFieldsRenameDictionary = null;
            _aliasDictionary = null;
            _foreignKeys = null;
            _extProps = null;
            _deletedForeignKeys = null;
            _tableActions = null;
            _tableEvents = null;
            _columnEvents = null;
            _columnActions = null;
        }

        void ParseDataDictionary(XmlNode dataDictionaryNode)
        {
            // Null input and any element not named exactly DataDictionary are ignored.
            if (dataDictionaryNode == null || (dataDictionaryNode.Name != "DataDictionary"))
                return;

            // Each attribute is optional; a missing one leaves its field unchanged, so a value
            // from an earlier parse stays unless Reset ran in between.
            if (dataDictionaryNode.Attributes["name"] != null)
                _connectionName = dataDictionaryNode.Attributes["name"].Value;
            if (dataDictionaryNode.Attributes["schema"] != null)
                _schema = dataDictionaryNode.Attributes["schema"].Value;
            if (dataDictionaryNode.Attributes["catalog"] != null)
                _catalog = dataDictionaryNode.Attributes["catalog"].Value;

            // Catalogs are parsed before relations; element names here and below match
            // case-sensitively.
            if (dataDictionaryNode["catalogs"] != null)
                foreach (XmlNode nodeCatalog in dataDictionaryNode["catalogs"].ChildNodes)
                    ParseCatalog(nodeCatalog);
            if (dataDictionaryNode["relations"] != null)
                foreach (XmlNode nodeRelation in dataDictionaryNode["relations"].ChildNodes)
                    ParseRelation(nodeRelation);
        } // mathod ParseDataDictionary

        void ParseRelation(XmlNode nodeRelations)
        {
            if (nodeRelations.Name != "relation")
                return;
            // A relation missing any of its four catalog and schema attributes adds no rows.
            if (nodeRelations.Attributes["LeftCatalog"] == null || nodeRelations.Attributes["LeftSchema"] == null
                || nodeRelations.Attributes["RightCatalog"] == null || nodeRelations.Attributes["RightSchema"] == null)
                return;

            string strLeftCatalog = "undefined";
            string strLeftSchema = "undefined";
            string strLeftTable = nodeRelations.Attributes["LeftTable"].Value;
            string strRightCatalog = "undefined";
            string strRightSchema = "undefined";
            string strRightTable = nodeRelations.Attributes["RightTable"].Value;

            bool hiden = false;
            
            if (nodeRelations.Attributes["LeftCatalog"] != null)
                strLeftCatalog = nodeRelations.Attributes["LeftCatalog"].Value;
            if (nodeRelations.Attributes["RightCatalog"] != null)
                strRightCatalog = nodeRelations.Attributes["RightCatalog"].Value;
            if (nodeRelations.Attributes["LeftSchema"] != null)
                strLeftSchema = nodeRelations.Attributes["LeftSchema"].Value;
            if (nodeRelations.Attributes["RightSchema"] != null)
                strRightSchema = nodeRelations.Attributes["RightSchema"].Value;
            
            // Only the exact, case-sensitive value "removed" hides the relation; its column pairs
            // then go to _deletedForeignKeys instead of _foreignKeys.
            if (nodeRelations.Attributes["State"] != null && string.Equals(nodeRelations.Attributes["State"].Value, "removed")) 
                hiden = true;

            // Each ColumnPair child adds one row, so a relation over two column pairs yields two
            // rows that share the same table names.
            if (nodeRelations.ChildNodes != null)
                foreach (XmlNode colNode in nodeRelations.ChildNodes)
                    ParseRelationConlumns(colNode, strLeftCatalog, strLeftSchema, strLeftTable, 
                        strRightCatalog, strRightSchema, strRightTable, hiden);

        }

        void ParseRelationConlumns(XmlNode nodeColumnPair, string strLeftCatalog, string strLeftSchema, string strLeftTable,
            string strRightCatalog, string strRightSchema, string strRightTable, bool hidenFK)
        {
            if (nodeColumnPair.Name != "ColumnPair")
                return;

            // A pair missing either side is skipped without affecting the other pairs.
            if (nodeColumnPair.Attributes["Left"] == null || nodeColumnPair.Attributes["Right"] == null)
                return;
            
            string strLeftColumn = nodeColumnPair.Attributes["Left"].Value;
            string strRightColumn = nodeColumnPair.Attributes["Right"].Value;
            DataRowEx row;

            // NewRow and Rows.Add use the same table, chosen by the same flag, so the row always
            // fits the columns of the table it joins.
            if (hidenFK)
                row = _deletedForeignKeys.NewRow();
            else
                row = _foreignKeys.NewRow();

            // The right side's catalog, schema, table and column fill positions 0 to 4, with the
            // column written to both 3 and 4, and the left table and column fill 5 and 6. For
            // example, Left="CustomerId" on Orders and Right="Id" on Customers give catalog,
            // schema, "Customers", "Id", "Id", "Orders", "CustomerId".
            row[0] = strRightCatalog;
            row[1] = strRightSchema;
            row[2] = strRightTable;
            row[3] = strRightColumn;
            row[4] = strRightColumn;
            row[5] = strLeftTable;
            row[6] = strLeftColumn;

            if (hidenFK)
                _deletedForeignKeys.Rows.Add(row);
            else
                _foreignKeys.Rows.Add(row);
        }

        void ParseCatalog(XmlNode nodeCatalog)
        {
            if (nodeCatalog.Name != "catalog")
                return;
            
            string strCatalogName = nodeCatalog.Attributes["name"].Value;
            // A catalog row holds only the name in column 0, and a repeated name adds a second
            // row.
            DataRowEx row = _catalogs.NewRow();
                        
            row[0] = strCatalogName;
            _catalogs.Rows.Add(row);

            // The catalog name is passed down so that every schema, table and column row below
            // carries it.
            if (nodeCatalog["schemas"] != null)
                foreach (XmlNode nodeSchema in nodeCatalog["schemas"].ChildNodes)
                    ParseSchema(nodeSchema, strCatalogName);
        } // method ParseCatalog

        void ParseSchema(XmlNode nodeSchema, string strCatalogName)
        {
            if (nodeSchema.Name != "schema")
                return;
            
            string strSchemaName = nodeSchema.Attributes["name"].Value;
            DataRowEx row = _schemata.NewRow();

            row[0] = strCatalogName;
            row[1] = strSchemaName;
            _schemata.Rows.Add(row);

            // Tables are parsed before queries in each schema.
            if (nodeSchema["tables"] != null)
                foreach (XmlNode nodeTable in nodeSchema["tables"].ChildNodes)
                    ParseTable(nodeTable, strCatalogName, strSchemaName);

            if (nodeSchema["queries"] != null)
                foreach (XmlNode nodeQuery in nodeSchema["queries"].ChildNodes)
                    ParseQueries(nodeQuery, strCatalogName, strSchemaName);
        } // mothod ParseSchema


        void ParseQueries(XmlNode nodeQuery, string strCatalogName, string strSchemaName)
        {
            // This element name is capitalised, unlike catalog, schema and table.
            if (nodeQuery.Name != "Query")
                return;
            string strQueryName = nodeQuery.Attributes["name"].Value;
            if (nodeQuery["Fields"] != null)
                foreach (XmlNode nodeField in nodeQuery["Fields"].ChildNodes)
                    ParseQueryField(nodeField, strCatalogName, strSchemaName, strQueryName);
            // Field children supply aliases, while PKFields children go to ParseQueryPrimaryKeys.
            if (nodeQuery["PKFields"] != null)
                foreach (XmlNode Field in nodeQuery["PKFields"].ChildNodes)
                    ParseQueryPrimaryKeys(Field, strCatalogName, strSchemaName, strQueryName);
        } // method ParseQueries


        void ParseQueryField(XmlNode nodeField, string strCatalogName, string strSchemaName, string strQueryName) 
        {
            if (nodeField.Name != "Field")
                return;
            
            string strFieldName = nodeField.Attributes["fieldName"].Value;
            string strAlias = null;
            if (nodeField.Attributes["alias"] != null)
                strAlias = nodeField.Attributes["alias"].Value;
            // A field without an alias attribute records nothing.
            if (strAlias != null) {
                // The key built from catalog, schema, query and field name is the same key
                // ApplyAlias builds, so a later lookup must use exactly the same names.
                string strKey = DBPathParser.GenTableFieldPath(strCatalogName, strSchemaName, strQueryName, strFieldName);
                // If a query lists the same field twice with different aliases, the first alias is
                // kept.
                if (! _aliasDictionary.ContainsKey(strKey))
                    _aliasDictionary.Add(strKey, strAlias);
            }
        }


        void ParseQueryPrimaryKeys(XmlNode nodePK, string strCatalogName, string strSchemaName, string strQueryName)
        {
        }

		/// <summary>
		/// The table row is filled and added to _tables. All attributes, name included, go
		/// into the table's extended-property entry.
		/// </summary>
		void ParseTable(XmlNode nodeTable, string strCatalogName, string strSchemaName)
		{
            if (nodeTable.Name != "table")
                return;

            string strTableName = nodeTable.Attributes["name"].Value;
            DataRowEx row = _tables.NewRow();

            // Table rows hold catalog, schema and table name in columns 0 to 2.
            row[0] = strCatalogName;
            row[1] = strSchemaName;
            row[2] = strTableName;
            _tables.Rows.Add(row);

            DataDictionaryEntery entery = new TableDataDictionaryEntery(null, strCatalogName, strSchemaName, strTableName);
            foreach (XmlAttribute attribute in nodeTable.Attributes)
            {
                entery.Add(attribute.Name, attribute.Value);
            }
            _extProps.Add(entery);

            // Children named column become columns; any other child that has an Events element is
            // an event group named after that element. For example, an OnSave element holding
            // Events gives rows with group "OnSave".
            if (nodeTable.ChildNodes.Count > 0)
                foreach (XmlNode node in nodeTable.ChildNodes)
                {
                    if (string.Equals("column", node.Name))
                        ParseColumn(node, strCatalogName, strSchemaName, strTableName);
                    else if (node.ChildNodes.Count > 0 && node["Events"] != null)
                        ParseTableEvents(node["Events"], strCatalogName, strSchemaName, strTableName, node.Name);
                } // foreach - node.ChildNodes
		} // method ParseTable

        void ParseTableEvents(XmlElement nodeEvents, string strCatalogName, string strSchemaName, string strTableName, string strEventGroup) {
            if (! string.Equals("Events", nodeEvents.Name))
                return;
            // Only Event children produce rows; every other child is passed over.
            foreach (XmlElement eventElement in nodeEvents.ChildNodes) {
                if (string.Equals("Event", eventElement.Name))
                    ParseTableEvent(eventElement, strCatalogName, strSchemaName, strTableName, strEventGroup);
            }
        } // method ParseTableEvents

        void ParseTableEvent(XmlElement nodeEvent, string strCatalogName, string strSchemaName, string strTableName, string strEventGroup) {
            string eventname = nodeEvent.Attributes["name"].Value;
            DataRowEx row = _tableEvents.NewRow();

            // Row layout: catalog, schema, table, event group and event name, with every other
            // attribute stored in the row's ExtProps.
            row[0] = strCatalogName;
            row[1] = strSchemaName;
            row[2] = strTableName;
            row[3] = strEventGroup;
            row[4] = eventname;

            foreach (XmlAttribute attr in nodeEvent.Attributes)
                if (! string.Equals("name", attr.Name))
                    row.ExtProps.Add(attr.Name, attr.Value);
            // Actions under each Actions element are added to _tableActions before this event's
            // row is added to _tableEvents.
            foreach (XmlElement n in nodeEvent.ChildNodes)
                if (string.Equals("Actions", n.Name))
                    foreach (XmlElement v in n.ChildNodes)
                        if (string.Equals("Action", v.Name))
                            ParseTableAction(v, strCatalogName, strSchemaName, strTableName, strEventGroup, eventname);
            _tableEvents.Rows.Add(row);
        } // method ParseTableEvent

        void ParseTableAction(XmlElement nodeAction, string strCatalogName, string strSchemaName, string strTableName, string strEventGroup, string strEventName)
        {
            string actionName = nodeAction.Attributes["actionName"].Value;
            DataRowEx row = _tableActions.NewRow();

            row[0] = strCatalogName;
            row[1] = strSchemaName;
            row[2] = strTableName;
            row[3] = strEventGroup;
            row[4] = strEventName;
            // Column 6 gets the action name here and again from the attribute loop, which also
            // puts id in column 5 and every other attribute into ExtProps.
            row[6] = actionName;

            foreach (XmlAttribute attribute in nodeAction.Attributes)
                if (string.Equals("actionName", attribute.Name))
                    row[6] = attribute.Value;
                else if (string.Equals("id", attribute.Name))
                    row[5] = attribute.Value;
                else
                    row.ExtProps.Add(attribute.Name, attribute.Value);
            _tableActions.Rows.Add(row);
        }   // method ParseTableAction

        void ParseColumn(XmlNode nodeColumn, string strCatalogName, string strSchemaName, string strTableName)
        {
            if (nodeColumn.Name != "column")
                return;
            
            string strColumnName = nodeColumn.Attributes["name"].Value;

            // Unlike a table entry, a column entry leaves out the name attribute, since the name
            // is already part of the entry's path.
            DataDictionaryEntery entery = new FieldDataDictionaryEntery(null, strCatalogName, strSchemaName, strTableName, strColumnName);
            foreach (XmlAttribute attribute in nodeColumn.Attributes)
            {
                if (! string.Equals("name", attribute.Name))
                    entery.Add(attribute.Name, attribute.Value);
            }
            _extProps.Add(entery);

            // Events under InputControl and DisplayControl are tagged with that group name in
            // column 4 of their rows and of their actions' rows.
            if (nodeColumn["InputControl"] != null)
                foreach (XmlNode nodeEvent in nodeColumn["InputControl"]["Events"].ChildNodes)
                    ParseEvent(nodeEvent, strCatalogName, strSchemaName, strTableName, strColumnName, "InputControl");
            if (nodeColumn["DisplayControl"] != null)
                foreach (XmlNode nodeEvent in nodeColumn["DisplayControl"]["Events"].ChildNodes)
                    ParseEvent(nodeEvent, strCatalogName, strSchemaName, strTableName, strColumnName, "DisplayControl");
        } // method ParseColumn

        void ParseEvent(XmlNode nodeEvent, string strCatalogName, string strSchemaName, string strTableName, string strColumnName, string strEventGroup) {
            if (nodeEvent.Name != "Event")
                return;
            string eventname = nodeEvent.Attributes["name"].Value;
            
            DataRowEx row = _columnEvents.NewRow();
            
            row[0] = strCatalogName;
            row[1] = strSchemaName;
            row[2] = strTableName;
            row[3] = strColumnName;
            row[4] = strEventGroup;

            // Column 5 takes the event name from the attribute loop, and every other attribute
            // becomes an extended property.
            foreach (XmlAttribute attr in nodeEvent.Attributes)
                if (string.Equals(attr.Name, "name"))
                    row[5] = attr.Value;
                else
                    row.ExtProps.Add(attr.Name, attr.Value);

            // The event row is added before its actions are parsed, which is the reverse of the
            // order used for table events.
            _columnEvents.Rows.Add(row);
            
            if (nodeEvent["Actions"] != null)
                foreach (XmlNode nodeAction in nodeEvent["Actions"].ChildNodes)
                    ParseAction(nodeAction, strCatalogName, strSchemaName, strTableName, strColumnName, strEventGroup, eventname);
        }   // method ParseEvent


        void ParseAction(XmlNode nodeAction, string strCatalogName, string strSchemaName, string strTableName, string strColumnName, string strEventGroup, string strEventName)
        {
            if (nodeAction.Name != "Action")
                return;
            
            DataRowEx row = _columnActions.NewRow();

            // Row layout: catalog, schema, table, column, event group and event name, then id in
            // column 6 and actionName in column 7.
            row[0] = strCatalogName;
            row[1] = strSchemaName;
            row[2] = strTableName;
            row[3] = strColumnName;
            row[4] = strEventGroup;
            row[5] = strEventName;

            foreach (XmlAttribute attr in nodeAction.Attributes)
                if (string.Equals(attr.Name, "id"))
                    row[6] = attr.Value;
                else if (string.Equals(attr.Name, "actionName"))
                    row[7] = attr.Value;
                else
                    row.ExtProps.Add(attr.Name, attr.Value);

            _columnActions.Rows.Add(row);
        } // method ParseAction

        string ResolveQueryFieldName(string strCatalogName, string strSchemaName, string strQueryName, string strOriginalTableName, string strOriginalFieldName)
        {
            // With no dictionary set, or no entry for the key, the original field name is returned
            // unchanged.
            if (_queryFieldsRenameDictionary == null)
                return strOriginalFieldName;
            // The key includes the original table name, so the same field name from two source
            // tables can be renamed differently.
            string strDictKey = DBPathParser.GenQueryFieldPath(strCatalogName, strSchemaName, strQueryName, strOriginalTableName, strOriginalFieldName);
            if (_queryFieldsRenameDictionary.ContainsKey(strDictKey))
                return _queryFieldsRenameDictionary[strDictKey];
            else
                return strOriginalFieldName;
        } // method ResolveQueryFieldName

        /// <summary>
        /// Returns the alias that ParseQueryField recorded for this query field, or the field name
        /// itself when no dictionary is set or no alias exists.
        /// </summary>
        string ApplyAlias(string strCatalogName, string strSchemaName, string strQueryName, string strFieldName) {
            if (_aliasDictionary == null)
                return strFieldName;
            string dictKey = DBPathParser.GenTableFieldPath(strCatalogName, strSchemaName, strQueryName, strFieldName);
            if (_aliasDictionary.ContainsKey(dictKey))
                return _aliasDictionary[dictKey];
            return strFieldName;
        } // method ApplyAlias


        #region Properties
        public XmlDocument DdXml
        {
            get { return _ddXml; }
            set { _ddXml = value; }
        } // property DdXMl


        public string ConnectionName
        {
            get { return _connectionName; }
        } // property ConnectionName

        public string CurrentSchema
        {
            // Taken from the schema attribute of the DataDictionary element, and null until one
            // has been read.
            get { return _schema; }
        } // property CurrentSchema

        public string CurrentCatalog
        {
            // Taken from the catalog attribute of the DataDictionary element, and null until one
            // has been read.
            get { return _catalog; }
        } // property CurrentCatalog


        public DataTableEx Catalogs
        {
            get { return _catalogs; }
        } // property Catalogs


        public DataTableEx Schemata
        {
            get { return _schemata; }
        } // propery Schemata


        public DataTableEx Tables
        {
            get { return _tables; }
        } // property Tables


        public DataTableEx Columns
        {
            get { return _columns; }
        } // property Columns


        public ElrinexEventCollection DisplayEvents
        {
            get { return _displayEvents; }
        } // property DisplayEvents


        public ElrinexEventCollection InputEvents
        {
            get { return _inputEvents; }
        } // property InputEvents


        public ElrinexActionCollection Actions
        {
            get { return _actions; }
        } // property Actions


        public DataTableEx ColumnEvents {
            get { return _columnEvents; }
        } // property ColumnEvents

        public DataTableEx ColumnActions {
            get { return _columnActions; }
        } // property ColumnActions

        public DataTableEx QueryPrimaryKeys {
            get { return _queryPrimaryKeys; }
        } // property QueryPrimaryKeys

        public DataTableEx ForeignKeys {
            get { return _foreignKeys; }
        } // property ForeignKeys

        public DataTableEx DeletedForeignKeys {
            get { return _deletedForeignKeys; }
        } // property DeletedForeignKeys

        /// <summary>
        /// The only result dictionary that can be set from outside; assign it before calling
        /// ResolveQueryFieldName so that renames take effect.
        /// </summary>
        public Dictionary<string, string> QueryFieldsRenameDictionary {
            get { return _queryFieldsRenameDictionary; }
            set { _queryFieldsRenameDictionary = value; }
        } // property QueryFieldsRenameDictionary

        public Collection<DataDictionaryEntery> ExtProps {
            get { return _extProps; }
        } // property ExtProps

        public DataTableEx TableEvents {
            get { return _tableEvents; }
        } // property TableEvents
        
        public DataTableEx TableActions {
            get { return _tableActions; }
        } // property TableActions
        
        #endregion

    } // class DataDictionaryXmlParser
}
