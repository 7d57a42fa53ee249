/*
 * Turns an XML query definition into rows of several metadata tables: the queries themselves, the
 * tables they use, their fields, primary keys, and table and column events and actions. An
 * IDbProvider supplies column, table and event metadata and runs commands. Read walks the root
 * element and hands each Query node to a table, procedure or SQL parser, chosen by its sourceType
 * attribute. Table-based queries collect the columns of each joined table, keep only those the
 * Fields list selects, apply aliases, and rename tables through the current field-name strategy;
 * procedure and SQL queries take their columns from the schema of an executed command. All output
 * tables are kept between calls and only ever gain rows. Schema can be overwritten by a query's
 * schemaName attribute, and the strategy must be chosen before Read.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace ELRINEX.Xml
{
	/// <summary>
	/// This class is responsible for parsing query from its XML and CURRENT dataprovider configuration.
	/// </summary>
    public class QueryParser
    {
		#region Fields

		/// <summary>
		/// Attribute names read from Query nodes and their children. XML names are case-sensitive,
		/// so these must match exactly.
		/// </summary>
		private const string AttributeSourceType = "sourceType";
		private const string AttributeName = "name";
		private const string AttributeDataSource = "dataSource";
		private const string AttributeSchemaName = "schemaName";
		private const string AttributeTableName = "tableName";
		private const string AttributeAlias = "alias";
		private const string AttributeIsExpression = "isExpression";
		private const string AttributeFieldName = "fieldName";

		/// <summary>
		/// TagQueries and TagQueriy are compared with element names. TagTable, TagProcedure and
		/// TagSql are compared with the value of the sourceType attribute, not with element names.
		/// </summary>
		private const string TagQueries = "queries";
		private const string TagQueriy = "Query";
		private const string TagTable = "Table";
		private const string TagProcedure = "Procedure";
		private const string TagSql = "SQL";
		private const string TagJoinTables = "JoinTables";
		private const string TagFields = "Fields";
		private const string TagPkField = "PKField";
		private const string TagPkFields = "PKFields";
		/// <summary>
		/// Used as an attribute name on PKField nodes; when present it overrides tableName.
		/// </summary>
		private const string TagTableAlias = "tableAlias";
		private const string TagSqlParameters = "SQLParameters";
		/// <summary>
		/// Read as an attribute of a procedure Query node and parsed as the zero-based index of the
		/// result set that supplies the fields.
		/// </summary>
		private const string TagDatasourceTable = "dataSourceTable";
		private const string TagSpParameters = "SPParameters";
		private const string TagSPParameter = "SPParameter";

		/// <summary>
		/// Attribute names matched on SPParameter nodes by ReadSpParameters.
		/// </summary>
		private const string AttrParameterDataSize = "dataSize";
		private const string AttrParameterName = "parameterName";
		private const string AttrParameterPrecision = "precision";
		private const string AttrParameterScale = "scale";
		private const string AttrParameterDefaultValue = "defaultValue";
		private const string AttrParameterDesignDefault = "designDefaultValue";
		private const string AttrParameterDirection = "direction";
		private const string AttrParameterDataType = "dataType";
		/// <summary>
		/// Extended-property key under which each query row stores the complete XML of its Query
		/// node.
		/// </summary>
		private const string DataDictionaryPropQueryXml = "_query_xml";
		/// <summary>
		/// Extended-property keys that record, on each field row of a table-based query, the table
		/// name chosen by the strategy and the column name.
		/// </summary>
		private const string DatadictionaryOriginalTableName = "OriginalTableName";
		private const string DataDictionaryOriginalColumnName = "OriginalColumnName";
		/// <summary>
		/// A schemaName equal to this keyword becomes a null schema, so the table name is used
		/// without a schema prefix.
		/// </summary>
		private const string KeywordUndefined = "undefined";

		/// <summary>
		/// {0} receives the dataSource CDATA text as a table expression, so "orders o" becomes
		/// "SELECT * FROM orders o WHERE 1 = 0;". The always-false filter returns no rows, yet the
		/// reader still exposes the column schema.
		/// </summary>
		private const string GetFieldsQuery = "SELECT * FROM {0} WHERE 1 = 0;";

		/// <summary>
		/// Holds the document that Read parses. The QueryXml setter replaces it or reloads it.
		/// </summary>
		private System.Xml.XmlDocument queryXml;
		/// <summary>
		/// Output tables. Rows from every parsed query are appended here and nothing in this class
		/// clears them.
		/// </summary>
		private DataTableEx fields;
		private DataTableEx primaryKeys;
		private DataTableEx query;
		private DataTableEx queryTables;
		private DataTableEx queryEvents;
		private DataTableEx queryActions;
		private DataTableEx fieldsEvents;
		private DataTableEx fieldsActions;
        /// <summary>
        /// Supplies metadata and creates commands. Read refuses to run when it is null.
        /// </summary>
        private IDbProvider provider;
		/// <summary>
		/// Defaults used as the catalog and schema of joined tables and procedure fields. schema is
		/// also overwritten by any schemaName attribute on a Query node, and the new value stays
		/// for later queries.
		/// </summary>
		private string catalog;
		private string schema;
		/// <summary>
		/// When true and the provider reports a schema, procedure names are prefixed with this
		/// parser's schema field (not the provider's).
		/// </summary>
		private bool procedureUseSchema;
		/// <summary>
		/// Decides the TABLE_NAME values written for table-based queries only. The procedure and
		/// SQL paths never use it.
		/// </summary>
		private ELRINEX.Common.FiledNameStrategy fieldNameStrategy;

		#endregion	//	Fields

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the QueryParser class
		/// </summary>
		/// <param name="prov">data provider to use during parsing</param>
        public QueryParser(IDbProvider prov)
        {
            // A null provider is accepted here. Read throws later.
            provider = prov;
            queryXml = new System.Xml.XmlDocument();
            fields = DataTablesTemplates.CreateColumns();
            primaryKeys = DataTablesTemplates.CreatePrimaryKeys();
            // query and queryTables are built from the same template, so query rows and
            // joined-table rows share one column layout.
            query = DataTablesTemplates.CreateTables();
            queryTables = DataTablesTemplates.CreateTables();
            catalog = null;
            schema = null;
            // Starts in query mode, the same state SwitchToQueryMode sets.
            fieldNameStrategy = new ELRINEX.Common.QueryFieldNameStrategy();
			queryEvents = DataTablesTemplates.CreateTableEvents();
			queryActions = DataTablesTemplates.CreateTableAction();
			fieldsEvents = DataTablesTemplates.CreateColumnEvent();
			fieldsActions = DataTablesTemplates.CreateColumnAction();
        }

		#endregion	//	.ctor

		#region Properties

		/// <summary>
		/// Gets or sets value of the catalog to use when retrieve data from xml-query
		/// </summary>
		public string Catalog
		{
			// Parsing never changes this value. It is copied into CATALOG_NAME of joined-table
			// rows and procedure fields.
			get { return catalog; }
			set { catalog = value; }
		}

		/// <summary>
		/// Gets the Field_Event table
		/// </summary>
		public DataTableEx FieldsEvents
		{
			// The rows are clones made from provider column events while parsing table-based
			// queries. Rows for columns dropped by the Fields filter are deleted again.
			get { return fieldsEvents; }
		}

		/// <summary>
		/// Gets the Field_Action table
		/// </summary>
		public DataTableEx FieldsActions
		{
			get { return fieldsActions; }
		}
        
		/// <summary>
		/// Assigns or gets hold of XML-query file as the source of query
		/// </summary>
		public object QueryXml
        {
            get
            {
                // Returns the markup as a string, not the XmlDocument instance.
                return queryXml.InnerXml;
            }
            set
            {
                // XmlDocument is tested before XmlNode because a document is also a node. A
                // document is stored by reference, so later changes by the caller are seen by
                // Read.
                if (value is System.Xml.XmlDocument)
                {
                    queryXml = (System.Xml.XmlDocument)value;
                    return;
                }
                // A string is loaded into the existing document and replaces its content.
                // Malformed markup makes LoadXml throw.
                if (value is string)
                {
                    queryXml.LoadXml((string)value);
                    return;
                }
                // A node is reparsed from its OuterXml, so it becomes the root element. Any other
                // value, including null, is ignored and the current content stays.
                if (value is System.Xml.XmlNode)
                {
                    queryXml.LoadXml(((System.Xml.XmlNode)value).OuterXml);
                    return;
                }
            }
        }

		/// <summary>
		/// Gets or sets the Tables table, used to store information about query as a table
		/// </summary>
		public DataTableEx Query
        {
            get
            {
                return query;
            }
            set
            {
                // Replacing this with null makes ReadQueryAttribute throw
                // InvalidOperationException on the next parse.
                query = value;
            }
        }

		/// <summary>
		/// Gets or sets the Query_Table table, used to store information about tables used in the query
		/// </summary>
		public DataTableEx QueryTables
        {
            get
            {
                return queryTables;
            }
            set
            {
                queryTables = value;
            }
        }

		/// <summary>
		/// Gets or sets the Query_Field table, used to store information about columns used in the query
		/// </summary>
		public DataTableEx QueryFields
        {
            get
            {
                return fields;
            }
            set
            {
                fields = value;
            }
        }


		/// <summary>
		/// Gets or sets the Query_PrimaryKey table, used to store information about primary keys used in the query
		/// </summary>
		public DataTableEx QueryPrimaryKeys
        {
            get
            {
                return primaryKeys;
            }
            set
            {
                primaryKeys = value;
            }
        }

		/// <summary>
		/// Gets or sets the value of the schema to use when retrieve data from xml-query
		/// </summary>
		public string Schema
        {
            get
            {
               return schema;
            }
            set
            {
                schema = value;
            }
        }

		/// <summary>
		/// Gets the Tables_Event table, used to store information about query events
		/// </summary>
		public DataTableEx QueryEvents
        {
            get
            {
                return queryEvents;
            }
        }

		/// <summary>
		/// Gets the Tables_Action table, used to store information about query actions
		/// </summary>

		public DataTableEx QueryActions
        {
            get
            {
				return queryActions;	
            }
        }

		/// <summary>
		/// Has no XML doc comment. It only affects FillSppQueryFields, where the command text
		/// becomes "schema.procedure".
		/// </summary>
		public bool ProceduresUseSchema
		{
			get
			{
				return procedureUseSchema;
			}
			set
			{
				procedureUseSchema = value;
			}
		}

		#endregion	//	Properties

		#region Methods

		/// <summary>
		/// Starts parsing of the current query and fills all the tables available through the public properties.
		/// </summary>
		public void Read()
        {
            // Checked before the connection is touched, so nothing is opened.
            if (provider == null)
            {
				throw new System.InvalidOperationException();
            }
            // The state is saved so that a connection opened here is closed again, while a
            // connection the caller already opened is left open.
            ConnectionState savedState = provider.State;
            try
            {
                if (savedState != ConnectionState.Open)
                {
                    provider.Open();
                }
                // Calling Read again appends the same rows a second time, because the output
                // tables are never cleared.
                if (queryXml != null && queryXml.DocumentElement != null)
                {
					// Only the document's root element is examined. It must be either a "queries"
					// element wrapping several "Query" elements or a single "Query" element;
					// anything else is silently ignored.
					if (string.Equals(queryXml.DocumentElement.Name, TagQueries)) 
					{
						// Only direct children named exactly "Query" are parsed, in document
						// order. Other elements, comments and text nodes are skipped.
						if (queryXml.DocumentElement.ChildNodes != null)
						{
							foreach (System.Xml.XmlNode node in queryXml.DocumentElement.ChildNodes)
							{
								if(string.Equals(node.Name, TagQueriy))
								{
									this.ParseQueries(node);
								}
							}
						}
					}
					else if(string.Equals(queryXml.DocumentElement.Name, TagQueriy))
					{
						this.ParseQueries(queryXml.DocumentElement);
					}							
                } 
                // Reached only when parsing finished without an exception.
                if (savedState != ConnectionState.Open)
                {
                    provider.Close();
                }
            }
            catch (ElrinexException e)
            {
            	// The three handlers log, flush and throw a fresh InvalidOperationException
            	// without an inner exception, so the cause appears only in the log. Other
            	// exception types propagate unchanged.
            	Logger.WriteError(0, e);
            	Logger.Flush();
				throw new System.InvalidOperationException();
            }
            catch (System.NotSupportedException e)
            {
            	Logger.WriteError(0, e);
            	Logger.Flush();
				throw new System.InvalidOperationException();
            }
            catch (System.InvalidOperationException e)
            {
            	Logger.WriteError(0, e);
            	Logger.Flush();
				throw new System.InvalidOperationException();
            }
        }

		/// <summary>
		/// Switches tables' names containing the value of the table where the field comes from.
		/// </summary>
		public void SwitchToQueryMode()
		{
			// A new instance replaces the old one, so any table or query state the previous
			// strategy held is dropped. It affects table-based queries parsed afterwards.
			fieldNameStrategy = new ELRINEX.Common.QueryFieldNameStrategy();
		}

		/// <summary>
		///  Switches to a flat table, containing all the fields as columns
		/// </summary>
		public void SwitchToMultiTableMode()
		{
			// Like SwitchToQueryMode, but the replacement strategy produces the field-table naming
			// of multi-table mode.
			fieldNameStrategy = new ELRINEX.Common.MultiTableFieldNameStrategy();
		}

		#endregion	//	Methods

		#region Private Methods

		/// <summary>
		/// Parses the query nodes of the query, to retrieve the table, stored procedure or sql statement used in the tag.
		/// </summary>
		/// <param name="xmlNode">the Query node node, containing the source type tag, the dataSource tag, the fields, the parameters</param>
		void ParseQueries(System.Xml.XmlNode xmlNode)
        {
            // A Query node without sourceType, or with any value other than Table, Procedure or
            // SQL (compared case-sensitively), is skipped without a log entry.
            if (xmlNode == null)
            {
                return;
            }
            if (xmlNode.Attributes[AttributeSourceType] != null)
            {
                string sourceType = xmlNode.Attributes[AttributeSourceType].Value.ToString();
                if (sourceType.Equals(TagTable))
                {
                    this.ParseSingleQueryTable(xmlNode);
                    return;
                }
                if (sourceType.Equals(TagProcedure))
                {
                    this.ParseSingleQueryProcedure(xmlNode);
                    return;
                }
                if (sourceType.Equals(TagSql))
                {
                    this.ParseSingleQuerySql(xmlNode);
                    return;
                }
            }
        }

		/// <summary>
		/// Reads the attributes of a query node, used later to fill the query table, tables table, fields table,
		/// query events and query actions.
		/// </summary>
		/// <param name="xmlNode">the XmlNode to read attributes from</param>
		/// <returns>A query row containing the informations about the query: name, type, stored procedure or sourceType </returns>
		private DataRowEx ReadQueryAttribute(System.Xml.XmlNode xmlNode)
        {
			// Builds the row for one query but does not add it. Each caller decides when to add it
			// to the query table.
			DataRowEx record = null;

			// These two checks sit outside the try, so they throw to the caller. Any later failure
			// is logged and yields null instead.
			if (this.query == null)
			{
				throw new InvalidOperationException();
			}
			if (xmlNode == null)
			{
				throw new ArgumentNullException();
			}
			try
            {
                record = this.query.NewRow();
				string dataSource = string.Empty;
                if (xmlNode.Attributes[AttributeName] != null)
                {
                    // TABLE_NAME is the query's name attribute, or an empty string when it is
                    // missing.
                    record["TABLE_NAME"] = xmlNode.Attributes[AttributeName].Value.ToString();
                }
                else
                {
                    record["TABLE_NAME"] = string.Empty;
                }
                record["TABLE_TYPE"] = ElrinexTableTypes.Query;
                record["DESCRIPTION"] = string.Empty;
                // Without an alias attribute, TABLE_ALIAS keeps the new row's default.
                if (xmlNode.Attributes[AttributeAlias] != null)
                {
                    record["TABLE_ALIAS"] = xmlNode.Attributes[AttributeAlias].Value;
                }
                record.ExtProps.Add(DataDictionaryPropQueryXml, xmlNode.OuterXml);
                if (xmlNode.Attributes[AttributeSourceType] != null)
                {
                    record.ExtProps.Add(AttributeSourceType, xmlNode.Attributes[AttributeSourceType].Value);
                }
                // This assigns the parser-wide Schema. It affects this query and every later one
                // in the same document that has no schemaName of its own.
                if (xmlNode.Attributes[AttributeSchemaName] != null)
                {
                    this.Schema = xmlNode.Attributes[AttributeSchemaName].Value;
                }
                // Every dataSource child is scanned and the last CDATA section found wins. Plain
                // text inside dataSource is ignored here.
                foreach (System.Xml.XmlNode node in xmlNode.ChildNodes)
                {
                    if (node.Name.Equals(AttributeDataSource))
                    {
                        foreach (System.Xml.XmlNode child in node.ChildNodes)
                        {
                            if (child is System.Xml.XmlCDataSection)
                            {
                                dataSource = child.Value;
                            }
                        }
                    }					
				}
				// Always added, even when empty, so callers can read the key without checking for
				// it.
				record.ExtProps.Add(AttributeDataSource, dataSource);
			}
			catch (Exception e)
			{
				Logger.WriteError(0, e);
				Logger.Flush();
				return null;
			}
			return record;
		}

		/// <summary>
		/// Fills the collection for datarow with fields retrieved from a schema table.
		/// </summary>
		/// <param name="table">the schema table containing all the query columns</param>
		/// <param name="fields">the collection where the columns are read to</param>
		void FillFieldsFromResultset(DataTableEx table, System.Collections.Generic.List<DataRowEx> fields)
        {
			// Null input adds nothing.
			if(table == null)
			{
				return;
			}
			if (fields == null)
			{
				return;
			}


			foreach(DataRowEx row in table.Rows)
			{
				try
				{
					// The new row takes the layout of the fields table, not the layout of the list
					// argument that shares its name. Values are copied by ordinal, so column i of
					// the schema table must correspond to column i of the fields table.
					DataRowEx newrow = this.fields.NewRow();
					for(int i = 0; i < table.Columns.Count; i++)
					{
						newrow[i] = row[i];
					}

					// The rows only go into the list. The caller adds them to the fields table
					// later.
					fields.Add(newrow);
				}
				catch
				{
					// Any failure while copying, for example a source table with more columns than
					// the target, drops only that row, silently.
					continue;
				}
			}
		}

		/// <summary>
		/// Parses a single query based on tables
		/// </summary>
		/// <param name="xmlNode">a single query node</param>
		void ParseSingleQueryTable(System.Xml.XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return;
            }

            // The query row is read first so the strategy knows the query before it is asked for
            // any names.
            DataRowEx queryRecord = this.ReadQueryAttribute(xmlNode);
            // Per-query working lists. The joined-table rows and the event and action rows are
            // already inserted into their tables, while the field and primary-key rows are
            // inserted only at the end of this method.
            System.Collections.Generic.List<DataRowEx> queryTablesRows = new System.Collections.Generic.List<DataRowEx>();
            System.Collections.Generic.List<DataRowEx> queryFields = new System.Collections.Generic.List<DataRowEx>();
            System.Collections.Generic.List<DataRowEx> queryPrimaryKeys = new System.Collections.Generic.List<DataRowEx>();
            System.Collections.Generic.List<DataRowEx> events = new System.Collections.Generic.List<DataRowEx>();
            System.Collections.Generic.List<DataRowEx> actions = new System.Collections.Generic.List<DataRowEx>();
            // Grows into the FROM list used to type expressions. Tables "Orders" in schema "dbo"
            // and "Customers" without a schema give "dbo.Orders, Customers".
            string expressionTablesOnly = "";

            this.fieldNameStrategy.UseQuery(queryRecord);
			
			// The XmlNode indexer returns the first child element with this name.
			if (xmlNode[TagJoinTables] != null)
            {
                // join tables
				this.fieldNameStrategy.TablesInRequest = xmlNode[TagJoinTables].ChildNodes.Count;
				// Each child needs a tableName attribute. schemaName falls back to Schema, and
				// alias falls back to the table name.
				foreach (System.Xml.XmlNode node in xmlNode[TagJoinTables].ChildNodes)
                {
                    // get information from the xml
                    string tableCatalog = this.catalog;
					string tableSchema = node.Attributes[AttributeSchemaName] != null ? node.Attributes[AttributeSchemaName].Value.ToString() : this.schema;
					string tableName = node.Attributes[AttributeTableName].Value.ToString();
					string tableAlias = node.Attributes[AttributeAlias] != null ? node.Attributes[AttributeAlias].Value.ToString() : tableName; 
                    if (tableSchema != null && tableSchema.Equals(KeywordUndefined))
                    {
                        tableSchema = null;
                    }

                    // fill the tables table
                    DataRowEx tableRow = this.queryTables.NewRow();
                    // The catalog always comes from the Catalog property. Join entries cannot set
                    // their own catalog.
                    tableRow["CATALOG_NAME"] = tableCatalog;
                    tableRow["SCHEMA_NAME"] = tableSchema;
                    tableRow["TABLE_NAME"] = tableName;
                    tableRow["TABLE_TYPE"] = ElrinexTableTypes.Table;
                    // TABLE_ALIAS is written only for an explicit alias, so ApplyTableAlias later
                    // skips tables joined without one.
                    if (node.Attributes[AttributeAlias] != null)
                    {
                        tableRow["TABLE_ALIAS"] = tableAlias;
                    }
                    queryTablesRows.Add(tableRow);
                    // Added at once, so the joined table is recorded even if reading its columns
                    // fails below.
                    this.queryTables.Rows.Add(tableRow);
					

					DataTableEx dataTable;
                    // get information about a table
                    try
                    {
                        // A provider failure is logged and replaced by an empty column table. The
                        // table then contributes no fields and parsing continues.
                        dataTable = this.provider.GetColumns(tableCatalog, tableSchema, tableName);
                    }
                    catch(Exception ex)
                    {
                        Logger.WriteError(0, ex);
                        dataTable = DataTablesTemplates.CreateColumns();
                    }

                    // add information about table name
                    expressionTablesOnly = expressionTablesOnly + (!string.Empty.Equals(expressionTablesOnly) ? ", " : "") + (!string.IsNullOrEmpty(tableSchema) ? tableSchema + "." : "") + tableName;

                    // fill the fieldNameStrategy with all the needed information
                    this.fieldNameStrategy.TableCatalogName = tableCatalog;
                    // The strategy gets the identity of the current table, so CurrentColumnParent
                    // returns the TABLE_NAME for its columns.
                    this.fieldNameStrategy.TableSchemaName = tableSchema;
                    this.fieldNameStrategy.TableName = tableName;
                    this.fieldNameStrategy.TableAlias = tableAlias;

                    // fill the queryFields
                    foreach (DataRowEx row in dataTable.Rows)
                    {
                        // Copied by ordinal, so the provider's column table must share the layout
                        // order of the fields table.
                        DataRowEx queryRow = this.fields.NewRow();
                        for (int i = 0; i < dataTable.Columns.Count; i++)
                        {
                            queryRow[i] = row[i];
                        }
                        // arrange the fields if many tables are joined
                        queryRow["TABLE_NAME"] = this.fieldNameStrategy.CurrentColumnParent;
                        // The name stored here is the one the strategy produced, because
                        // TABLE_NAME was replaced just above.
                        queryRow.ExtProps.Add(DatadictionaryOriginalTableName, queryRow["TABLE_NAME"].ToString(), true);
                        queryRow.ExtProps.Add(DataDictionaryOriginalColumnName, queryRow["COLUMN_NAME"].ToString(), true);
                        // Extended properties from the provider are copied only under names not
                        // yet present, so the two entries just added take precedence.
                        foreach(ExtendedProperty ep in row.ExtProps)
						{
							if(!queryRow.ExtProps.Contains(ep.PropertyName))
							{
								queryRow.ExtProps.Add(ep.PropertyName, ep.PropertyValue);
							}
						}

                        queryFields.Add(queryRow);
                    }

					// fill the query table with a table based request table data
					if (xmlNode[TagJoinTables].ChildNodes.Count == 1)
					{
						
						DataTableEx dataTables = this.provider.GetTables(tableCatalog, tableSchema);
						foreach(DataRowEx queryRow in dataTables.Rows)
						{
							// object.Equals on the boxed value requires an exact, case-sensitive
							// string match. The first match ends the scan.
							if(queryRow["TABLE_NAME"].Equals(tableName))
							{
								DataRowEx queryTableRow = this.query.NewRow();
								for(int i = 0; i < dataTables.Columns.Count; i++)
								{
									queryTableRow[i] = queryRow[i];
								}
								foreach(ExtendedProperty ep in queryRow.ExtProps)
								{
									if(!queryTableRow.ExtProps.Contains(ep.PropertyName))
									{
										queryTableRow.ExtProps.Add( ep.PropertyName, ep.PropertyValue);
									}
								}
								break;
							}
						}
					}

                    // fill an events collection with data
					this.LoadTableEvents(tableCatalog, tableSchema, tableName);

					// fill the columns actions and events from other db objects of the same table
					List<DataRowEx> columnList = LoadColumnEvents(tableCatalog, tableSchema, tableName);
					List<DataRowEx> actionList = LoadColumnActions(tableCatalog, tableSchema, tableName);

					// These lists hold references to the rows already added to fieldsEvents and
					// fieldsActions, so the alias and deletion steps below change the stored rows.
					foreach (DataRowEx row in columnList)
					{
						events.Add(row);
					}

					foreach (DataRowEx row in actionList)
					{
						actions.Add(row);
					}
				}
            }

			// Without join tables the columns come from running the dataSource text as a table
			// expression, using a query that returns no rows.
			if (xmlNode[TagJoinTables] == null || xmlNode[TagJoinTables].ChildNodes.Count == 0)
			{
				// no jointables -> make a query from the sqltext in the dataSource
				GetColumnsFromDataSource(xmlNode, queryFields);
			}

			// Without a Fields element every column is kept, and PKFields and all alias handling
			// in this block are skipped as well.
			if (xmlNode[TagFields] != null)
            {
                // Rows are collected first and removed afterwards, because removing from
                // queryFields while enumerating it would throw.
                System.Collections.ObjectModel.Collection<DataRowEx> fieldsToDel = new System.Collections.ObjectModel.Collection<DataRowEx>();

                // check each column
                foreach (DataRowEx row in queryFields)
                {
                    // check stays true, meaning the row is dropped, unless some Fields child
                    // selects it. A child without tableName selects every row only when its
                    // fieldName is "*", and is ignored otherwise.
                    bool check = true;
                    int nodeCount = 0;
                    nodeCount = xmlNode[TagFields].ChildNodes.Count;
                    foreach (System.Xml.XmlNode node in xmlNode[TagFields].ChildNodes)
                    {
						bool isExpression;
						if(node.Attributes[AttributeIsExpression] != null && Boolean.TryParse(node.Attributes[AttributeIsExpression].Value.ToString(), out isExpression))
						{
							if(isExpression)
							{
								--nodeCount;
							}
						}
                        if (node.Attributes[AttributeTableName] == null)
                        {
                            if ("*".Equals(node.Attributes[AttributeFieldName].Value.ToString()))
                            {
                                check = false;
                                break;
                            }
                            continue;
                        }
                        // This compares with TABLE_NAME as set by the strategy, before table
                        // aliases are applied, so tableName must have that form.
                        if (!string.Equals(row["TABLE_NAME"].ToString(),node.Attributes[AttributeTableName].Value.ToString()))	
                        {
                            continue;
                        }
                        if (node.Attributes[AttributeFieldName] != null && string.Equals(node.Attributes[AttributeFieldName].Value.ToString(), row["COLUMN_NAME"].ToString()))
                        {
                            check = false;
                            break;
                        }
                        // Any fieldName containing ".*", such as "Orders.*", keeps every column of
                        // the table named by tableName. The part before the dot is not compared.
                        if (node.Attributes[AttributeFieldName] != null && node.Attributes[AttributeFieldName].Value.ToString().Contains(".*"))
                        {
                            check = false;
                            break;
                        }
                        // A qualified fieldName such as "Orders.Id" selects the row with
                        // TABLE_NAME "Orders" and COLUMN_NAME "Id".
                        if (node.Attributes[AttributeFieldName] != null && string.Equals(node.Attributes[AttributeFieldName].Value.ToString(), String.Format("{0}.{1}", row["TABLE_NAME"].ToString(), row["COLUMN_NAME"].ToString())))
                        {
                            check = false;
                            break;
                        }
                    }
                    // A Fields element with no children removes nothing.
                    if (check && xmlNode[TagFields].ChildNodes.Count > 0)
                    {
                        fieldsToDel.Add(row);
                    }
                }

                // Events and actions of dropped columns are deleted before the columns themselves,
                // while both still carry matching table and column names.
                DeleteUncheckedEvents(fieldsToDel, events, actions);

                // filter the unchecked columns out
                foreach (DataRowEx row in fieldsToDel)
                {
                    queryFields.Remove(row);
                }

                // apply the user's primary keys
                if (xmlNode[TagPkFields] != null)
                {
                    // A tableAlias attribute replaces tableName when both are present. A node
                    // without fieldName is skipped.
                    foreach (System.Xml.XmlNode node in xmlNode[TagPkFields].ChildNodes)
                    {
                        string tableName = string.Empty;
                        if (node.Attributes[AttributeTableName] != null)
                        {
                            tableName = node.Attributes[AttributeTableName].Value;
                        }
                        if (node.Attributes[TagTableAlias] != null)
                        {
                            tableName = node.Attributes[TagTableAlias].Value;
                        }
                        if (node.Attributes[AttributeFieldName] != null)
                        {
                            string fieldName = node.Attributes[AttributeFieldName] != null ? node.Attributes[AttributeFieldName].Value : null;
                            string fieldAlias = node.Attributes[AttributeAlias] != null ? node.Attributes[AttributeAlias].Value : null;
                            if (fieldName != null)
                            {
                                // Each field row whose TABLE_NAME and COLUMN_NAME equal the
                                // attributes exactly yields one key row, so two matching rows give
                                // two keys. The match runs before table aliases are applied.
                                foreach (DataRowEx row in queryFields)
                                {
                                    // find column table
                                   bool hasSameTable = object.Equals(tableName, row["TABLE_NAME"]) &&
                                        object.Equals(fieldName, row["COLUMN_NAME"]);

                                    if(hasSameTable)
                                    {   
                                        // add information to querypk
                                        DataRowEx queryPkRow = this.primaryKeys.NewRow();
                                        queryPkRow["PK_TABLE_CATALOG"] = row["CATALOG_NAME"];
                                        queryPkRow["PK_TABLE_SCHEMA"] = row["SCHEMA_NAME"];
                                        queryPkRow["PK_TABLE_NAME"] = tableName;
                                        // When an alias is given it replaces the column name in
                                        // both the key column and the key name.
                                        queryPkRow["PK_COLUMN_NAME"] = fieldAlias ?? fieldName;
                                        queryPkRow["KEY_NAME"] = fieldAlias ?? fieldName;
                                        queryPkRow["ENABLED"] = true;
                                        queryPrimaryKeys.Add(queryPkRow);
                                    }
                                }
                            }
                        }
                    }
                }

				// apply table aliases
				this.ApplyTableAlias(queryTablesRows, queryFields);
				// From here on, rows of aliased tables carry the alias in TABLE_NAME. This covers
				// rows that still carry the base table name of an aliased join entry; the key rows
				// use PK_TABLE_NAME.
				this.ApplyTableAlias(queryTablesRows, events);
				this.ApplyTableAlias(queryTablesRows, actions);
				this.ApplyTableAliasPK(queryTablesRows, queryPrimaryKeys);

                // add information about columns, defined in the query
                foreach (System.Xml.XmlNode node in xmlNode[TagFields].ChildNodes)
                {
					string fieldName = node.Attributes[AttributeFieldName].Value.ToString();
					bool isExpression;
					// Without the attribute isExpression is false. Boolean.TryParse ignores case
					// and sets false when it cannot parse.
					if(node.Attributes[AttributeIsExpression] != null)
					{
						Boolean.TryParse(node.Attributes[AttributeIsExpression].Value, out isExpression);
					}
					else
					{
						isExpression = false;
					}
					if(isExpression)
					{
						// Expressions
						string columnName = node.Attributes[AttributeFieldName].Value;
						// An expression becomes a new field row whose COLUMN_NAME is the
						// expression text. Its alias, if any, is the name used to find its type.
						DataRowEx expressionRow = this.fields.NewRow();
						expressionRow["COLUMN_NAME"] = columnName;
						expressionRow["IS_EXPRESSION"] = isExpression;	
						if(node.Attributes[AttributeAlias] != null)
						{
							expressionRow["ALIAS"] = node.Attributes[AttributeAlias].Value;
							columnName = node.Attributes[AttributeAlias].Value;
						}
						// Example: expression "Price * Qty" with alias "Total" over "dbo.Orders"
						// is typed by running "SELECT Price * Qty AS Total FROM dbo.Orders WHERE 1
						// = 0".
						this.FillExpressionDataType(expressionRow, columnName, node.Attributes[AttributeFieldName].Value, expressionTablesOnly);
						// Expression rows are added after the filtering step, so they are never
						// dropped, and they follow the table columns in ordinal order.
						queryFields.Add(expressionRow);
						continue;
					}
                    if (node.Attributes[AttributeTableName] != null)
                    {
                        if (node.Attributes[AttributeTableName] != null)
                        {
                            this.fieldNameStrategy.ColumnParent = node.Attributes[AttributeTableName].Value;
                        }
                        else
                        {
                            this.fieldNameStrategy.ColumnParent = null;
                        }
                        // Table aliases have already been applied, so here tableName must match
                        // the aliased TABLE_NAME, whereas the selection loop above compared it
                        // before aliasing.
                        string columnParent = this.fieldNameStrategy.ColumnParent is String ? (string)this.fieldNameStrategy.ColumnParent : string.Empty;
                        foreach (DataRowEx row in queryFields)
                        {
                            // Either the exact table and column pair or a qualified "table.column"
                            // fieldName matches. Only the first matching row is touched, and an
                            // empty alias leaves it unchanged.
                            if (columnParent.Equals(row["TABLE_NAME"].ToString()) && 
								fieldName.Equals(row["COLUMN_NAME"].ToString()))
                            {
                                if (node.Attributes[AttributeAlias] == null || string.IsNullOrEmpty(node.Attributes[AttributeAlias].Value))
                                {
                                    break;
                                }
                                // apply alias
                                row["ALIAS"] = node.Attributes[AttributeAlias].Value.ToString();
                                break;
                            }

                            if (string.Equals(String.Format("{0}.{1}", row["TABLE_NAME"].ToString(), row["COLUMN_NAME"].ToString()), fieldName)) 
                            {
                                if (node.Attributes[AttributeAlias] == null || string.IsNullOrEmpty(node.Attributes[AttributeAlias].Value))
                                {
                                    break;
                                }
                                // apply alias
                                row["ALIAS"] = node.Attributes[AttributeAlias].Value.ToString();
                                break;
                            }
                        }
                    }
                }
            }

			// Event and action rows of a field that has an alias receive that alias as
			// COLUMN_NAME. This runs whether or not a Fields element was present.
			this.ApplyColumnAlias(queryFields, events);
			this.ApplyColumnAlias(queryFields, actions);
            // fill the query collections
            
            if(this.Catalog != null)
            {
				// The query-level catalog and schema go to the strategy as DBNull when unset.
				// Schema may have come from a schemaName attribute.
				this.fieldNameStrategy.QueryCatalogName = this.Catalog;
            }
            else
            {
				this.fieldNameStrategy.QueryCatalogName = System.DBNull.Value;
            }
            if(this.Schema != null)
            {
                this.fieldNameStrategy.QuerySchemaName = this.Schema;
            }
            else
            {
                this.fieldNameStrategy.QuerySchemaName = System.DBNull.Value;
            }
            // loop in order to fill with the fieldNameStrategy parameters
            for (int i = 0; i < queryFields.Count; i++)
            {
                // fill with the query name
                this.fieldNameStrategy.TableCatalogName = queryFields[i]["CATALOG_NAME"];
                // Each field's own catalog, schema and table are passed to the strategy. The row
                // is then relabeled as belonging to the query: catalog and schema are cleared and
                // TABLE_NAME becomes CurrentQueryFieldParent.
                this.fieldNameStrategy.TableSchemaName = queryFields[i]["SCHEMA_NAME"];
                this.fieldNameStrategy.ColumnParent = queryFields[i]["TABLE_NAME"];

                queryFields[i]["CATALOG_NAME"] = System.DBNull.Value;
                queryFields[i]["SCHEMA_NAME"] = System.DBNull.Value;
                queryFields[i]["TABLE_NAME"] = this.fieldNameStrategy.CurrentQueryFieldParent;
                // Positions are 1-based and follow the final list order, so three remaining fields
                // get 1, 2 and 3 with no gaps left by filtered rows.
                queryFields[i]["ORDINAL_POSITION"] = i+1;
                // fill the query tables row in the collection
                this.fields.Rows.Add(queryFields[i]);

            }
            // Key rows are relabeled in the same way, but the new table name comes from the
            // strategy's CurrentTableName.
            for (int i = 0; i < queryPrimaryKeys.Count; i++)
            {
                this.fieldNameStrategy.TableCatalogName = queryPrimaryKeys[i]["PK_TABLE_CATALOG"];
                this.fieldNameStrategy.TableSchemaName = queryPrimaryKeys[i]["PK_TABLE_SCHEMA"];
                this.fieldNameStrategy.TableName = queryPrimaryKeys[i]["PK_TABLE_NAME"];
                queryPrimaryKeys[i]["PK_TABLE_CATALOG"] = System.DBNull.Value;
                queryPrimaryKeys[i]["PK_TABLE_SCHEMA"] = System.DBNull.Value;
                queryPrimaryKeys[i]["PK_TABLE_NAME"] = fieldNameStrategy.CurrentTableName;
                // fill the query table
                this.primaryKeys.Rows.Add(queryPrimaryKeys[i]);
            }
			// The query row is added last, after its fields and keys.
			this.query.Rows.Add(queryRecord);
        }

		/// <summary>
		/// For every field that has an alias, each target row with the same table and column is
		/// renamed. Catalog and schema count as equal when both are DBNull or both are equal
		/// values.
		/// </summary>
		private void ApplyColumnAlias (System.Collections.Generic.List<DataRowEx> queryFields, System.Collections.Generic.List<DataRowEx> target)
		{
			foreach (DataRowEx col in queryFields)
			{
				if (System.DBNull.Value.Equals(col["ALIAS"]))
				{
					continue;
				}

				foreach (DataRowEx row in target)
				{
					bool hasSameTableName =
						(System.DBNull.Value.Equals(col["CATALOG_NAME"]) && System.DBNull.Value.Equals(row["CATALOG_NAME"])
						|| object.Equals(row["CATALOG_NAME"], col["CATALOG_NAME"]))
						&&
						(System.DBNull.Value.Equals(col["SCHEMA_NAME"]) && System.DBNull.Value.Equals(row["SCHEMA_NAME"])
						|| object.Equals(row["SCHEMA_NAME"], col["SCHEMA_NAME"]))
						&&
						object.Equals(row["TABLE_NAME"], col["TABLE_NAME"])
						&&
						object.Equals(row["COLUMN_NAME"], col["COLUMN_NAME"]);

					if (hasSameTableName)
					{
						row["COLUMN_NAME"] = col["ALIAS"];
					}
				}
			}
		}

		/// <summary>
		/// Matches are collected first and removed afterwards, because removing from the lists
		/// while enumerating them would throw. A match needs equal catalog, schema, table and
		/// column.
		/// </summary>
		private void DeleteUncheckedEvents (Collection<DataRowEx> fieldsToDel, List<DataRowEx> columnEvents, List<DataRowEx> columnActions)
		{
			List<DataRowEx> actionsToDel = new List<DataRowEx>();
			List<DataRowEx> eventsToDel = new List<DataRowEx>();

			foreach (DataRowEx col in fieldsToDel)
			{
				foreach (DataRowEx action in columnActions)
				{
					bool hasSameTable =
						(System.DBNull.Value.Equals(col["CATALOG_NAME"]) && System.DBNull.Value.Equals(action["CATALOG_NAME"])
						|| object.Equals(action["CATALOG_NAME"], col["CATALOG_NAME"]))
						&&
						(System.DBNull.Value.Equals(col["SCHEMA_NAME"]) && System.DBNull.Value.Equals(action["SCHEMA_NAME"])
						|| object.Equals(action["SCHEMA_NAME"], col["SCHEMA_NAME"]))
						&&
						object.Equals(action["TABLE_NAME"], col["TABLE_NAME"])
						&&
						object.Equals(action["COLUMN_NAME"], col["COLUMN_NAME"]);

					if (hasSameTable)
					{
						actionsToDel.Add(action);
					}
				}

				foreach (DataRowEx evnt in columnEvents)
				{
					bool hasSameTable =
						(System.DBNull.Value.Equals(col["CATALOG_NAME"]) && System.DBNull.Value.Equals(evnt["CATALOG_NAME"])
						|| object.Equals(evnt["CATALOG_NAME"], col["CATALOG_NAME"]))
						&&
						(System.DBNull.Value.Equals(col["SCHEMA_NAME"]) && System.DBNull.Value.Equals(evnt["SCHEMA_NAME"])
						|| object.Equals(evnt["SCHEMA_NAME"], col["SCHEMA_NAME"]))
						&&
						object.Equals(evnt["TABLE_NAME"], col["TABLE_NAME"])
						&&
						object.Equals(evnt["COLUMN_NAME"], col["COLUMN_NAME"]);

					if (hasSameTable)
					{
						eventsToDel.Add(evnt);
					}
				}

			}

			foreach (DataRowEx action in actionsToDel)
			{
				// Delete is called on the stored row, and the row is also taken out of the working
				// list so later alias steps skip it.
				action.Delete();
				columnActions.Remove(action);
			}

			foreach (DataRowEx evnt in eventsToDel)
			{
				evnt.Delete();
				columnEvents.Remove(evnt);
			}
			
		}

		/// <summary>
		/// Tables without an explicit alias are skipped. Target rows whose catalog, schema and
		/// TABLE_NAME equal the joined table's base name get the alias, so "Orders" with alias "o"
		/// becomes "o".
		/// </summary>
		private void ApplyTableAlias(System.Collections.Generic.List<DataRowEx> tableList, System.Collections.Generic.List<DataRowEx> target)
		{
			foreach(DataRowEx fromTable in tableList)
			{
				if(System.DBNull.Value.Equals(fromTable["TABLE_ALIAS"]))
				{
					continue;
				}
				foreach(DataRowEx row in target)
				{
					bool hasSameTableName = 
						(System.DBNull.Value.Equals(fromTable["CATALOG_NAME"]) && System.DBNull.Value.Equals(row["CATALOG_NAME"]) 
						|| object.Equals(row["CATALOG_NAME"], fromTable["CATALOG_NAME"]))
						&& 
						(System.DBNull.Value.Equals(fromTable["SCHEMA_NAME"]) && System.DBNull.Value.Equals(row["SCHEMA_NAME"]) 
						|| object.Equals(row["SCHEMA_NAME"], fromTable["SCHEMA_NAME"]))
						&&
						object.Equals(row["TABLE_NAME"], fromTable["TABLE_NAME"]);

					if(hasSameTableName)
					{
						row["TABLE_NAME"] = fromTable["TABLE_ALIAS"];
					}
				}
			}
		}

		/// <summary>
		/// Same renaming as ApplyTableAlias, but the catalog, schema and table are read from the
		/// PK_ columns of key rows.
		/// </summary>
		private void ApplyTableAliasPK(System.Collections.Generic.List<DataRowEx> tableList, System.Collections.Generic.List<DataRowEx> primaryKeysList)
		{
			foreach(DataRowEx fromTable in tableList)
			{
				if(System.DBNull.Value.Equals(fromTable["TABLE_ALIAS"]))
				{
					continue;
				}
				foreach(DataRowEx row in primaryKeysList)
				{
					bool hasSameTableName = 
						(System.DBNull.Value.Equals(fromTable["CATALOG_NAME"]) && System.DBNull.Value.Equals(row["PK_TABLE_CATALOG"]) 
						|| object.Equals(row["PK_TABLE_CATALOG"], fromTable["CATALOG_NAME"]))
						&& 
						(System.DBNull.Value.Equals(fromTable["SCHEMA_NAME"]) && System.DBNull.Value.Equals(row["PK_TABLE_SCHEMA"]) 
						|| object.Equals(row["PK_TABLE_SCHEMA"], fromTable["SCHEMA_NAME"]))
						&&
						object.Equals(row["PK_TABLE_NAME"], fromTable["TABLE_NAME"]);

					if(hasSameTableName)
					{
						row["PK_TABLE_NAME"] = fromTable["TABLE_ALIAS"];
					}
				}
			}
		}
		
		private void LoadTableEvents (string catalog, string schema, string table)
		{
			DataTableEx tableEvents;
			DataTableEx tableActions;

			try
			{
				// If either provider call fails, the error is logged and neither events nor
				// actions are added for this table.
				tableEvents = provider.GetTableEvents(catalog, schema, table, null);
				tableActions = provider.GetTableActions(catalog, schema, table, null, null);
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return;
			}

			// Cloned into the query-level tables. These rows are never aliased or deleted by the
			// Fields filter.
			foreach (DataRowEx row in tableEvents.Rows)
			{
				CloneDataRowEx(row, queryEvents);
			}

			foreach (DataRowEx row in tableActions.Rows)
			{
				CloneDataRowEx(row, queryActions);
			}
		}

		private List<DataRowEx> LoadColumnEvents(string catalog, string schema, string table)
		{
			DataTableEx tableEvents;
			List<DataRowEx> outList = new List<DataRowEx>();

			try
			{
				// On failure the error is logged and an empty list is returned, so the table
				// simply has no column events.
				tableEvents = provider.GetColumnEvents(catalog, schema, table, null, null);
			}
			catch (Exception ex)
			{
				Logger.WriteError(0, ex);
				return outList;
			}

			foreach (DataRowEx row in tableEvents.Rows)
			{
				CloneDataRowEx(row, fieldsEvents);
				// CloneDataRowEx appends at the end, so the last row is the clone just made.
				// Returning that clone lets later steps edit the stored copy.
				outList.Add(fieldsEvents.Rows[fieldsEvents.Rows.Count - 1]);
			}

			return outList;
		}
		
		private List<DataRowEx> LoadColumnActions(string catalog, string schema, string table)
		{
			DataTableEx tableactions;
			List<DataRowEx> outList = new List<DataRowEx>();

			try
			{
				// Same as LoadColumnEvents, but a provider failure here is not logged.
				tableactions = provider.GetColumnActions(catalog, schema, table, null, null, null);
			}
			catch (Exception)
			{
				return outList;
			}

			foreach (DataRowEx row in tableactions.Rows)
			{
				CloneDataRowEx(row, fieldsActions);
				outList.Add(fieldsActions.Rows[fieldsActions.Rows.Count - 1]);
			}

			return outList;
		}

		/// <summary>
		/// A null row or null table adds nothing.
		/// </summary>
		private void CloneDataRowEx(DataRowEx sourceRow, DataTableEx destTable)
		{
			if (sourceRow == null)
			{
				return;
			}

			if (destTable == null)
			{
				return;
			}

			DataRowEx destRow = destTable.NewRow();
			// Values are copied by ordinal for each source column, so the destination needs at
			// least as many columns in the same order.
			for (int i = 0; i < sourceRow.Table.Columns.Count; i++)
			{
				destRow[i] = sourceRow[i];
			}

			// Extended properties are added without checking for duplicate names.
			for (int i = 0; i < sourceRow.ExtProps.Count; i++)
			{
				destRow.ExtProps.Add(sourceRow.ExtProps[i].PropertyName, sourceRow.ExtProps[i].PropertyValue);
			}

			destTable.Rows.Add(destRow);
		}

		private void GetColumnsFromDataSource(System.Xml.XmlNode xmlNode, List<DataRowEx> queryFields)
		{
			if (xmlNode == null || queryFields == null)
			{
				return;
			}
						
			// get data from the dataSource
			foreach (System.Xml.XmlNode node in xmlNode.ChildNodes)
			{
				// Only the first dataSource child and the first CDATA section inside it are used,
				// whereas ReadQueryAttribute keeps the last CDATA. An empty section adds no
				// fields.
				if(node.Name.Equals(AttributeDataSource))
				{
					foreach (System.Xml.XmlNode child in node.ChildNodes)
					{
						if (child.NodeType == System.Xml.XmlNodeType.CDATA)
						{
							if(string.IsNullOrEmpty(child.Value))
							{
								break;
							}
							string query = string.Format(GetFieldsQuery, child.Value);
							ELRINEX.Common.ElrinexDataReader reader = null;
							ElrinexCommand cmd = this.provider.CreateCommand();
							cmd.CommandText = query;
							cmd.CommandType = CommandType.Text;
							try
							{
								reader = cmd.ExecuteReader();
								if (reader != null)
								{
									// The schema table of the no-row query supplies one field row
									// per result column.
									FillFieldsFromResultset(reader.GetSchemaTable(), queryFields);
								}
							}
							catch (Exception)
							{
							}
							finally
							{
								cmd.Dispose();
								if (reader != null)
								{
									reader.Dispose();
								}
							}
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Parses a single xml-query as an sql statement based query
		/// </summary>
		/// <param name="nodeQuery">xml-node, representing a query as an SQL-statement</param>
		void ParseSingleQuerySql(System.Xml.XmlNode nodeQuery)
        {
			// Any failure is logged and not rethrown, so Read goes on with the next query.
			try
			{
				DataRowEx queryRecord = this.ReadQueryAttribute(nodeQuery);
                // Added before the command runs, so the query row remains even when execution
                // fails.
                this.query.Rows.Add(queryRecord);
                string tableName = queryRecord["TABLE_NAME"].ToString();
                string dataSource = string.Empty;
				foreach (System.Xml.XmlNode node in nodeQuery.ChildNodes)
				{
					if (node.Name.Equals(AttributeDataSource))
					{
						foreach (System.Xml.XmlNode child in node.ChildNodes)
						{
							if (child is System.Xml.XmlCDataSection)
							{
								dataSource = child.Value;
							}
						}
					}
				}

				if(!string.IsNullOrEmpty(dataSource))
				{
					ElrinexCommand command = this.provider.CreateCommand();
					try
					{
						// A non-empty SQLParameters element fills the command's parameters before
						// its text is set.
						if (nodeQuery[TagSqlParameters] != null && nodeQuery[TagSqlParameters].ChildNodes.Count > 0)
						{
							SqlParameterParser spp = new SqlParameterParser();
							spp.ParametersXml = nodeQuery[TagSqlParameters];

							spp.FillParameters(command);
						}
						// The statement itself is executed, not wrapped in a no-row query. Only
						// the schema of its first result set is read.
						command.CommandText = dataSource; 
						command.CommandType = System.Data.CommandType.Text;

						// fill the query fields
						ELRINEX.Common.ElrinexDataReader reader = command.ExecuteReader();
						try
						{
							// Every schema row is given the query's name as TABLE_NAME and then
							// imported into the fields table. No strategy, alias or ordinal
							// renumbering is applied on this path.
							DataTableEx dataTable = reader.GetSchemaTable();
							foreach (DataRowEx row in dataTable.Rows)
							{
								row["TABLE_NAME"] = queryRecord["TABLE_NAME"];
							}
							this.CopyData(fields, dataTable);
						}
						finally
						{
							reader.Close();
							reader.Dispose();
						}
					}
					finally
					{
						command.Dispose();
					}
				}
			}
			catch(Exception e)
			{
				Logger.WriteError(0, e);
			}
		}

		/// <summary>
		/// Does nothing if either table is null.
		/// </summary>
		private void CopyData(DataTableEx target, DataTableEx source)
		{
			if (target == null || source == null)
			{
				return;
			}

			DataTable unwrappedTable1 = target.UnWrap();
			DataTable unwrappedTable2 = source.UnWrap();

			foreach (DataRow row in unwrappedTable2.Rows)
			{
				// DataTable.ImportRow copies each row's values into the target's underlying table
				// by column name. The target is then re-wrapped.
				unwrappedTable1.ImportRow(row);
			}

			target.Wrap(unwrappedTable1);
		}

		/// <summary>
		/// Parses a single xml-query as a stored procedure
		/// </summary>
		/// <param name="nodeQuery">xml-node, representing a query as a stored procedure</param>
		void ParseSingleQueryProcedure(System.Xml.XmlNode nodeQuery)
        {
            // Read never passes null here. Only a direct call can reach this throw.
            if (nodeQuery == null)
            {
                throw new ArgumentNullException();
            }
            DataRowEx queryRecord = this.ReadQueryAttribute(nodeQuery);
            // A null record means ReadQueryAttribute already logged a failure, so nothing is
            // added.
            if (queryRecord != null)
            {
                this.query.Rows.Add(queryRecord);
            }
            else
            {
                return;
            }
            // Fields are filled only after the query row has been added.
            this.FillSppQueryFields(nodeQuery, queryRecord);
        }

		/// <summary>
		/// Parses a single xml-query and fills the table as if it was a stored procedure
		/// </summary>
        private void FillSppQueryFields(System.Xml.XmlNode nodeQuery, DataRowEx queryRecord)
        {
			if (nodeQuery == null)
			{
				return;
			}
			if (queryRecord == null)
			{
				return;
			}

			// TABLE_NAME was set by ReadQueryAttribute and is never DBNull.
			string tableName = !DBNull.Value.Equals(queryRecord["TABLE_NAME"]) ? (string)queryRecord["TABLE_NAME"] : string.Empty;

            System.Collections.Generic.List<DataRowEx> queryFields = null;
            string dataSource = string.Empty;
            int resultTable = 0;
            {
                // dataSourceTable="1" selects the second result set. A value that is not a number
                // selects the first.
                foreach (System.Xml.XmlAttribute attribute in nodeQuery.Attributes)
                {
                    if (String.Equals(attribute.Name, TagDatasourceTable) && 
                        !Int32.TryParse(attribute.Value, out resultTable))
                    {
                        resultTable = 0;
                    }
                }

                // The dataSource child's InnerText joins all its text, CDATA or plain. Without a
                // dataSource child the query row stays with no fields.
                System.Xml.XmlNode nodeDataSource = nodeQuery.SelectSingleNode(AttributeDataSource);
                if (nodeDataSource != null)
                {
                    dataSource = nodeDataSource.InnerText;
                }
                else
                {
                    return;
                }
                DataSetEx dataSet = new DataSetEx();
                ElrinexCommand command = this.provider.CreateCommand();
                try
                {
					if(this.procedureUseSchema && !string.IsNullOrEmpty(this.provider.Schema))
					{
						// The parser's schema field is used as the prefix, even though the test
						// looks at the provider's schema.
						command.CommandText = string.Format("{0}.{1}", this.schema, dataSource);
					}
					else
					{
						command.CommandText = dataSource;
					}

                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    try
                    {
                        // The XPath is relative to the Query node. With no matches
                        // ReadSpParameters just clears the parameters.
                        System.Xml.XmlNodeList parameters = nodeQuery.SelectNodes("SPParameters/SPParameter");
                        this.ReadSpParameters(parameters, command);

						ELRINEX.Common.ElrinexDataReader reader = command.ExecuteReader();
						try
						{
							// The schema of every result set is collected, so dataSourceTable can
							// pick any one of them.
							do
							{
								DataTableEx dataTable = reader.GetSchemaTable();
								dataSet.Tables.Add(dataTable);
							}
							while (reader.NextResultset());
						}
						finally
						{
							reader.Close();
							reader.Dispose();
						}
					}
                    catch (Exception e)
                    {
                        // Failures in parameter reading or execution are logged and end parsing of
                        // this procedure without fields. The finally block still disposes the
                        // command.
                        Logger.WriteError(0, e);
                        Logger.Flush();
                        return;
                    }
                }
                finally
                {
                    command.Dispose();
                }
                // An index past the last result set leaves queryFields null, so no fields are
                // added.
                if ((dataSet != null) && dataSet.Tables.Count > resultTable)
                {
                    queryFields = new System.Collections.Generic.List<DataRowEx>();
                    this.FillFieldsFromResultset(dataSet.Tables[resultTable], queryFields);
                }
                if (queryFields != null)
				{
					// Each field gets the parser's catalog and schema, or DBNull when they are
					// unset, and the query's name as TABLE_NAME.
					for (int i = 0; i < queryFields.Count; i++)
					{
						if(this.catalog != null)
						{
							queryFields[i]["CATALOG_NAME"] = this.catalog;
						}
						else
						{
							queryFields[i]["CATALOG_NAME"] = System.DBNull.Value;
						}
						if(this.schema != null)
						{
							queryFields[i]["SCHEMA_NAME"] = this.schema;
						}
						else
						{
							queryFields[i]["SCHEMA_NAME"] = System.DBNull.Value;
						}
						queryFields[i]["TABLE_NAME"] = queryRecord["TABLE_NAME"];
						this.fields.Rows.Add(queryFields[i]);
					}
				}
            }
        }

		/// <summary>
		/// Reads the spParameters xml-node in order to build a better command to retrieve columns and tables from.
		/// </summary>
		/// <param name="parameters">the list of parameters</param>
		/// <param name="command">the command where the parameters are to be added</param>
		private void ReadSpParameters(System.Xml.XmlNodeList parameters, ElrinexCommand command)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException();
			}
			if (command == null)
			{
				throw new ArgumentNullException();
			}
			// Cleared first, so only parameters from this node list remain.
			command.Parameters.Clear();
			try
			{
				foreach (System.Xml.XmlNode node in parameters)
				{
					// A parameter is created only when dataSize, dataType and parameterName are
					// all present. Other nodes are skipped silently.
					bool createParameter = node.Attributes[AttrParameterDataSize] != null 
						&& node.Attributes[AttrParameterDataType] != null
						&& node.Attributes[AttrParameterName] != null;
					if(createParameter)
					{
						ElrinexParameter parameter = new ElrinexParameter();

						foreach(System.Xml.XmlAttribute attribtue in node.Attributes)
						{
							if(string.Equals(AttrParameterDataSize, attribtue.Name))
							{
								int size;
								// A non-numeric dataSize leaves Size at its default.
								if(int.TryParse(attribtue.Value, out size))
								{
									parameter.Size = size;
								}
							}
							else if(string.Equals(AttrParameterDataType, attribtue.Name))
							{
								parameter.DbType = DbTypeParser.Parse(attribtue.Value);
							}
							else if(string.Equals(AttrParameterDesignDefault, attribtue.Name))
							{
								// designDefaultValue is assigned as the raw string, whatever the
								// DbType.
								parameter.Value = attribtue.Value;
							}
							else if(string.Equals(AttrParameterDirection, attribtue.Name))
							{
								parameter.Direction = DbParameterDirectionParser.Parse(attribtue.Value);
							}
							else if(string.Equals(AttrParameterName, attribtue.Name))
							{
								parameter.ParameterName = attribtue.Value;
							}
						}
						// Without designDefaultValue a typed placeholder is used, so the procedure
						// can still be executed to read its result schema.
						if(parameter.Value == null)
						{
							parameter.Value = GetDefaultSppValue(parameter.DbType);
						}
						command.Parameters.Add(parameter);
					}
				}
			}
			catch (ArgumentException e)
			{
				command.Parameters.Clear();
				Logger.WriteError(0, e);
				Logger.Flush();
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Gets default value for a dbType
		/// </summary>
		/// <param name="dbType">a type of the column</param>
		/// <returns>the default value, provided for the particular dbType</returns>
		private object GetDefaultSppValue (DbType dbType)
		{
			switch (dbType)
			{
				case DbType.String:
				case DbType.StringFixedLength:
				case DbType.AnsiString:
				case DbType.AnsiStringFixedLength:
					// Binary and any type not listed (for example Guid) also get an empty string.
					return string.Empty;
				case DbType.Binary:
					return "";
				case DbType.Boolean:
					return false;
				case DbType.Int16:
				case DbType.Int32:
				case DbType.Int64:
				case DbType.Byte:
				case DbType.Currency :
				case DbType.Decimal :
				case DbType.Double:
				case DbType.SByte:
				case DbType.Single:
				case DbType.UInt16:
				case DbType.UInt32:
				case DbType.UInt64:
				case DbType.VarNumeric:
					// Every numeric type gets a boxed int 0, so DbType.Int64 receives an int, not
					// a long.
					return 0;
				case DbType.Date:
				case DbType.DateTime:
				case DbType.Time:

				case DbType.DateTime2 :
				case DbType.DateTimeOffset:
					// The date types get the current local time at the moment of the call.
					return DateTime.Now;
					
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Puts the type in the datarow[DATA_TYPE] property, using a query that returns no rows.
		/// </summary>
		/// <param name="expressionRecord">the datarow to store info in</param>
		/// <param name="expressionName">the name of the expression (used for the query if provided)</param>
		/// <param name="expression">the expression to query</param>
		/// <param name="tablesExpressionFrom">the string representing the from-part of the sql-statement. can be a joinexpression</param>
		private void FillExpressionDataType(DataRowEx expressionRecord, string expressionName, string expression, string tablesExpressionFrom)
		{
			// The alias clause is included only when a name is given. The FROM list is the
			// comma-separated list of joined tables built in ParseSingleQueryTable.
			string sql = string.Format("SELECT {0} {1} FROM {2} WHERE 1 = 0",
				expression,
				string.IsNullOrEmpty(expressionName) ? "" : string.Format("AS {0}", expressionName),
				tablesExpressionFrom);

			ElrinexCommand cmd = this.provider.CreateCommand();
			DataTableEx dt = new DataTableEx();
			ELRINEX.Common.ElrinexDataReader reader = null;
			try
			{
				cmd.CommandText = sql;
				cmd.CommandType = CommandType.Text;
				reader = cmd.ExecuteReader();
				reader.FillTableData(dt);
				
			}
			catch
			{
				// Any failure removes all columns, so the loop below sets nothing and DATA_TYPE
				// and CCS_TYPE stay unset.
				dt.Columns.Clear();
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
				cmd.Dispose();
			}
			foreach(DataColumnEx column in dt.Columns)
			{
				// Without a name every column matches and the last one wins. With a name only the
				// column whose name matches it exactly, case-sensitively, is used.
				if(string.IsNullOrEmpty(expressionName) || column.ColumnName.Equals(expressionName))
				{
					expressionRecord["DATA_TYPE"] = column.OleDataType;
					expressionRecord["CCS_TYPE"] = column.SimpleType;
				}
			}
		}
		#endregion  //  Private Methods

    }
}
