/*
 * Parses an XML data dictionary, a DataDictionary root with catalogs, relations and removed
 * sections, into a set of DataTableEx result tables exposed through read-only properties. Input is
 * set through DataDictionaryXml; Read checks that the provider is open and then walks catalogs,
 * schemas, queries, tables, columns, events and actions, appending rows to the shared tables.
 * Tables and columns named in the XML are matched against rows already produced by QueryParser or
 * fetched through the provider's GetTables and GetColumns, and their XML attributes are attached
 * as ExtProps. Relations marked user-defined or removed become foreign key rows, and the removed
 * section fills a separate table list. The result tables are created only in the constructor, so
 * repeated Read calls append to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Collections.ObjectModel;

namespace ELRINEX.Xml
{
    /// <summary>Читает XML описания словаря данных
    /// создаёт DataTableEx:{DataDictionary,Tables,Fields,PrimaryKeys,Catalogs,ForeignKeys,TablesPrivileges,FieldsPrivileges}
    /// с дополнительными разделителями имен(Delimiters).</summary>
    public class DataDictionaryXmlParser
    {
        #region privateMember
        // атрибуты
        private const string AttributeLeftTable = "LeftTable";
        private const string AttributeRightTable = "RightTable";
        private const string AttributeLeftCatalog = "LeftCatalog";
        private const string AttributeRightCatalog = "RightCatalog";
        private const string AttributeLeftSchema = "LeftSchema";
        private const string AttributeRightSchema = "RightSchema";
        private const string AttributeState = "State";
        private const string AttributeUserDefined = "UserDefined";
        private const string AttributeLeft = "Left";
        private const string AttributeRight = "Right";
        private const string AttributeName = "name";
        private const string AttributeActionName = "actionName";
        private const string AttributeId = "id";

        // XML теги:
        // верхний уровень
        private const string TagDataDictionary = "DataDictionary";
        private const string TagCatalogs = "catalogs";
        private const string TagRelations = "relations";
        private const string TagRelation = "relation";
        private const string TagColumnPair = "columnpair";

        // теги catalogs
        private const string TagCatalog = "catalog";
        private const string TagSchemes = "schemas";
        private const string TagSchema = "schema";
        private const string TagQueries = "queries";
        private const string TagTables = "tables";
        private const string TagTable = "table";
        private const string TagColumn = "column";
        private const string TagEvents = "Events";
        private const string TagEvent = "Event";
        private const string TagActions = "actions";
        private const string TagAction = "action";
        private const string TagActionName = "actionname";

        // Тег removed
        private const string TagRemoved = "removed";

        /// <summary>
        /// A name attribute equal to undefined is stored as null; the relation State value removed
        /// marks a relation as disabled. Relation parsing lowercases values before comparing, while
        /// catalog, schema and removed parsing compare them case-sensitively.
        /// </summary>
        private const string KeywordUndefined = "undefined";
        private const string KeywordRemoved = "removed";

        // провайдер определяющий способ разделения имен объектов словаря данных
        private IDbProvider provider;

        // свойство - DataTableEx {DataDictionary,Tables,Fields,PrimaryKeys,Catalogs,ForeignKeys,TablesPrivileges,FieldsPrivileges}
        // параметры подключения и список потоков описывающий полный словарь данных
        private XmlDocument parametersXml;

        // нужен для разбора документа XML (если не установлен разбирается весь словарь)
        private XmlNode nodeToParse;

        // свойства для чтения данных
        // DataDictionary - имя и путь подключения, и запросы что-бы построить весь словарь данных
        private string _connectionName;

        // список каталогов по списку создаются запросы по описанию словаря
        private DataTableEx tables;
        /// <summary>
        /// Shared with QueryParser, which fills it from queries; ParseColumn then looks up and
        /// imports rows here, and ParseSchema replaces COLUMN_NAME with ALIAS.
        /// </summary>
        private DataTableEx fields;
        private DataTableEx primaryKeys;
        private DataTableEx tableActions;
        private DataTableEx tableEvents;

        // User defined и removed relationship
        private DataTableEx foreignKeys;
        /// <summary>
        /// One row per schema element, holding the delimited catalog and schema names.
        /// </summary>
        private DataTableEx schemes;
        private DataTableEx columnEvents;
        private DataTableEx columnActions;
        /// <summary>
        /// One row per catalog element, holding the delimited catalog name.
        /// </summary>
        private DataTableEx catalogs;
        /// <summary>
        /// Built from the Tables template but filled only by ParseRemoved, with one row per removed
        /// table element and no provider lookup.
        /// </summary>
        private DataTableEx tableRemoveDataDictionary;
        #endregion

        #region constructor
        /// <summary>Конструктор.</summary>
        /// <param name="prov"></param>
        public DataDictionaryXmlParser(IDbProvider prov)
        {
            // The tables below are created only here and Read never clears them, so parsing a
            // second input adds its rows to those of the first.
            parametersXml = new XmlDocument();
            nodeToParse = null;
            provider = prov;
            tables = DataTablesTemplates.CreateTables();
            fields = DataTablesTemplates.CreateColumns();
            primaryKeys = DataTablesTemplates.CreatePrimaryKeys();
            tableActions = DataTablesTemplates.CreateTableAction();
            tableEvents = DataTablesTemplates.CreateTableEvents();
            foreignKeys = DataTablesTemplates.CreateForeignKeys();
            schemes = DataTablesTemplates.CreateSchemes();
            columnEvents = DataTablesTemplates.CreateColumnEvent();
            columnActions = DataTablesTemplates.CreateColumnAction();
            catalogs = DataTablesTemplates.CreateCatalogs();
            // Uses the same layout as the tables result but stays a separate instance, so removed
            // tables never mix with described ones.
            tableRemoveDataDictionary = DataTablesTemplates.CreateTables();
        }

        #endregion
        #region public property

        /// <summary>Описание словаря данных.</summary>
        public object DataDictionaryXml
        {
            get
            {
                // With no node set, the whole held document is returned; otherwise only the node's
                // markup, so a node set from a larger document round-trips without its
                // surroundings.
                if (nodeToParse == null)
                {
                    return parametersXml.InnerXml;
                }
                else
                {
                    return nodeToParse.OuterXml;
                }
            }
            set
            {
                // XmlDocument must be tested before XmlNode because a document is also a node: in
                // the other order a document would become nodeToParse itself, its name would not
                // be DataDictionary and ParseDataDictionary would return without parsing. Any
                // other value type is ignored, leaving the previous input in place.
                if (value is XmlDocument)
                {
                    parametersXml = (XmlDocument)value;
                    // The document element is used as the root, so an XML declaration or comment
                    // before DataDictionary is skipped.
                    nodeToParse = parametersXml.DocumentElement;
                }
                else if (value is XmlNode)
                {
                    nodeToParse = (XmlNode)value;
                    // The owner document is kept so the getter and later string input work against
                    // the node's document.
                    parametersXml = nodeToParse.OwnerDocument;
                }
                else if (value is string)
                {
                    // Parses into the document currently held, replacing its content; malformed
                    // text throws XmlException from LoadXml and leaves nodeToParse unchanged.
                    parametersXml.LoadXml((string)value);
                    nodeToParse = parametersXml.DocumentElement;
                }
            }
        }

        public string ConnectionName
        {
            get { return _connectionName; }
            // Set only from the root name attribute during parsing, so it stays null until Read
            // finds one.
            protected set { _connectionName = value; }
        }

        #region Read data

        /// <summary>
        /// Each property returns the live table that parsing appends to, so rows read before a
        /// second Read also see the later additions.
        /// </summary>
        public DataTableEx Tables
        {
            get { return tables; }
        }

        public DataTableEx Fields
        {
            get { return fields; }
        }

        public DataTableEx PrimaryKeys
        {
            get { return primaryKeys; }
        }

        public DataTableEx Catalogs
        {
            get { return catalogs; }
        }

        public DataTableEx ColumnEvents
        {
            get { return columnEvents; }
        }

        public DataTableEx ColumnActions
        {
            get { return columnActions; }
        }

        public DataTableEx Schemes
        {
            get { return schemes; }
        }

        public DataTableEx ForeignKeys
        {
            get { return foreignKeys; }
        }

        public DataTableEx TableEvents
        {
            get { return tableEvents; }
        }

        public DataTableEx TableActions
        {
            get { return tableActions; }
        }

        public DataTableEx TableRemoveDataDictionary
        {
            get { return tableRemoveDataDictionary; }
        }

        #endregion
        #endregion

        #region privateMethod - parsing from XML, parsing tables, queries
        /// <summary>Разбирает XML документ и создаёт DataTableEx с дополнительными свойствами.</summary>
        public void Read()
        {
            // Проверка состояния и параметров
            if (provider == null || provider.State != ConnectionState.Open) throw new InvalidOperationException();

            // After the open-provider check, an input that was never set makes Read a no-op rather
            // than an error.
            if (nodeToParse != null) ParseDataDictionary(nodeToParse);
        }

        #region ParseDataDictionary
        /// <summary>Разбирает XML корневой элемент (DataDictionary)</summary>
        /// <param name="dataDictionaryNode">Корнейвый элемент XML (DataDictionary).</param>
        private void ParseDataDictionary(XmlNode dataDictionaryNode)
        {
            // The root name must be exactly DataDictionary, case included; any other root returns
            // silently and leaves every result table unchanged.
            if (dataDictionaryNode == null || dataDictionaryNode.Name != TagDataDictionary) return;

            if (dataDictionaryNode.Attributes[AttributeName] != null)
            {
                ConnectionName = dataDictionaryNode.Attributes[AttributeName].Value;
            }

            // The element indexer returns only the first child with that name, so a second
            // catalogs, relations or removed section would be ignored. Catalogs are parsed first,
            // then relations, then removed entries.
            if (dataDictionaryNode[TagCatalogs] != null)
            {
                foreach (XmlNode childNode in dataDictionaryNode[TagCatalogs].ChildNodes) ParseCatalog(childNode);
            }

            if (dataDictionaryNode[TagRelations] != null)
            {
                foreach (XmlNode node in dataDictionaryNode[TagRelations].ChildNodes) ParseRelation(node);
            }

            if (dataDictionaryNode[TagRemoved] != null)
            {
                // Top-level removed entries have no parent collection, so null tells ParseRemoved
                // not to pass rows upward.
                foreach (XmlNode childNode in dataDictionaryNode[TagRemoved].ChildNodes) ParseRemoved(childNode, null);
            }
        }

        /// <summary>
        /// Recursive and post-order: each call first collects the rows created in its subtree into
        /// deepRemovedRecords, then stamps its own catalog, schema or table name onto them and
        /// passes them up. For removed/catalog A/schema S/table T, the table call creates a row
        /// named T and adds it to the schema's list, the schema sets SCHEMA_NAME to S if the column
        /// exists, and the catalog sets CATALOG_NAME to A. Names are stored raw, without
        /// provider.Delimiters.
        /// </summary>
        private void ParseRemoved(XmlNode node, Collection<DataRowEx> removedRecords)
        {
            if (node == null) return;
            Collection<DataRowEx> deepRemovedRecords = new Collection<DataRowEx>();
            //Инициализируем максимально глубокие записи
            if (node.ChildNodes != null)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    ParseRemoved(childNode, deepRemovedRecords);
                }
            }
            // Rows are forwarded to the parent before this level stamps its name, which still
            // works because the same row objects are shared, so the parent sees the values written
            // below.
            if (removedRecords != null)
            {
                foreach (DataRowEx s in deepRemovedRecords)
                {
                    removedRecords.Add(s);
                }
            }
            if (TagCatalog.Equals(node.Name))
            {
                //На этом уровне мы заполняем все нужные данные на каталог
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    // An undefined catalog name, compared case-sensitively, leaves CATALOG_NAME
                    // unset on the collected rows.
                    if (AttributeName.Equals(attribute.Name) && !KeywordUndefined.Equals(attribute.Value))
                    {
                        foreach (DataRowEx s in deepRemovedRecords)
                        {
                            // Collected rows come from tableRemoveDataDictionary, so this check
                            // only matters if that template lacks the column, in which case the
                            // name is skipped instead of throwing.
                            if (s.Table.Columns.Contains("CATALOG_NAME"))
                            {
                                s["CATALOG_NAME"] = attribute.Value;
                            }
                        }
                    }
                }
            }
            else if (TagSchema.Equals(node.Name))
            {
                //На этом уровне мы заполняем все нужные данные на схему
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    // Same as for catalogs: an undefined schema name leaves SCHEMA_NAME unset.
                    if (AttributeName.Equals(attribute.Name) && !KeywordUndefined.Equals(attribute.Value))
                    {
                        foreach (DataRowEx s in deepRemovedRecords)
                        {
                            if (s.Table.Columns.Contains("SCHEMA_NAME"))
                            {
                                s["SCHEMA_NAME"] = attribute.Value;
                            }
                        }
                    }
                }
            }
            else if (TagTable.Equals(node.Name))
            {
                //На этом уровне мы заполняем все нужные данные на таблицу
                DataRowEx tableDataRow = tableRemoveDataDictionary.NewRow();
                // The row is added before its name is read, so a table element without a name
                // attribute still produces a row with TABLE_NAME left at its default.
                tableRemoveDataDictionary.Rows.Add(tableDataRow);
                if (removedRecords != null)
                {
                    removedRecords.Add(tableDataRow);
                }
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    // Unlike catalogs and schemas, the table name is used even when it is
                    // undefined.
                    if (AttributeName.Equals(attribute.Name))
                    {
                        foreach (DataRowEx s in deepRemovedRecords)
                        {
                            if (s.Table.Columns.Contains("TABLE_NAME"))
                            {
                                s["TABLE_NAME"] = attribute.Value;
                            }
                        }
                        if (tableDataRow.Table.Columns.Contains("TABLE_NAME"))
                        {
                            tableDataRow["TABLE_NAME"] = attribute.Value;
                        }
                    }
                }
            }
        }
        #endregion

        #region ParseRelation - разбор связей
        /// <summary>Разбор блока &quot;relation&quot;.</summary>
        /// <param name="nodeRelations">Блок &quot;relation&quot;.</param>
        private void ParseRelation(XmlNode nodeRelations)
        {
            // The tag is matched case-insensitively here; children of relations with any other
            // name, including comments and text nodes, are skipped.
            if (!TagRelation.Equals(nodeRelations.Name.ToLower())) return;

            string strLeftTable = null;
            string strRightTable = null;
            string strLeftCatalog = null;
            string strRightCatalog = null;
            string strLeftSchema = null;
            string strRightSchema = null;
            bool boolUserDefined = false;
            // Only a State value of removed, in any case, sets Removed; any other State leaves the
            // relation enabled.
            bool boolRemoved = false;

            // Перебирает атрибуты блока, добывая из них всю необходимую информацию.
            foreach (XmlAttribute attribute in nodeRelations.Attributes)
            {
                // Attribute names must match exactly, while undefined values are recognised in any
                // case, so both Undefined and undefined give null.
                if (string.Equals(AttributeLeftCatalog, attribute.Name) && !string.Equals(KeywordUndefined, attribute.Value.ToLower())) strLeftCatalog = attribute.Value;
                else if (string.Equals(AttributeRightCatalog, attribute.Name) && !string.Equals(KeywordUndefined, attribute.Value.ToLower())) strRightCatalog = attribute.Value;
                else if (string.Equals(AttributeLeftSchema, attribute.Name) && !string.Equals(KeywordUndefined, attribute.Value.ToLower())) strLeftSchema = attribute.Value;
                else if (string.Equals(AttributeRightSchema, attribute.Name) && !string.Equals(KeywordUndefined, attribute.Value.ToLower())) strRightSchema = attribute.Value;
                else if (string.Equals(AttributeLeftTable, attribute.Name) && !string.Equals(KeywordUndefined, attribute.Value.ToLower())) strLeftTable = attribute.Value;
                else if (string.Equals(AttributeRightTable, attribute.Name) && !string.Equals(KeywordUndefined, attribute.Value.ToLower())) strRightTable = attribute.Value;
                else if (string.Equals(AttributeUserDefined, attribute.Name))
                {
                    bool userDefined;
                    // An unparsable UserDefined value, such as yes, leaves the flag false.
                    if (bool.TryParse(attribute.Value, out userDefined)) boolUserDefined = userDefined;
                }
                else if (string.Equals(AttributeState, attribute.Name)) boolRemoved = string.Equals(KeywordRemoved, attribute.Value.ToLower());
            }

            // Перебирает дочерние блоки "columnpair", составляя из них коллекцию связей разных полей (LeftField,RightField).
            List<DdRelation> relationManyToMany = new List<DdRelation>();
            // Each child node becomes one DdRelation carrying the relation-level catalog, schema,
            // table names and flags; its own attributes supply the column pair.
            if (nodeRelations.ChildNodes != null)
            {
                foreach (XmlNode mtmNode in nodeRelations.ChildNodes)
                {
                    DdRelation relation = new DdRelation();
                    relation.LeftTableCatalog = strLeftCatalog;
                    relation.RightTableCatalog = strRightCatalog;
                    relation.LeftTableSchema = strLeftSchema;
                    relation.RightTableSchema = strRightSchema;
                    relation.LeftTableName = strLeftTable;
                    relation.RightTableName = strRightTable;
                    relation.UserDefined = boolUserDefined;
                    relation.Removed = boolRemoved;
                    foreach (XmlAttribute attribute in mtmNode.Attributes)
                    {
                        // A pair without a Left or Right attribute keeps a null field and is still
                        // added.
                        if (string.Equals(AttributeLeft, attribute.Name)) relation.LeftField = attribute.Value;
                        else if (string.Equals(AttributeRight, attribute.Name)) relation.RightField = attribute.Value;
                    }
                    relationManyToMany.Add(relation);
                }
            }

            foreach (DdRelation relation in relationManyToMany)
            {
                // A relation missing either table name produces no row, whatever its flags.
                if (relation.LeftTableName != null && relation.RightTableName != null)
                {
                    // Plain relations, neither user-defined nor removed, are not recorded; only
                    // overrides of the database's own keys reach the foreign key table.
                    if (relation.UserDefined || relation.Removed)
                    {
                        DataRowEx row = foreignKeys.NewRow();
                        // The right table is the primary key side and the left table the foreign
                        // key side; a null catalog or schema leaves that column at its default.
                        if (relation.RightTableCatalog != null) row["PK_TABLE_CATALOG"] = relation.RightTableCatalog;
                        if (relation.LeftTableCatalog != null) row["FK_TABLE_CATALOG"] = relation.LeftTableCatalog;
                        if (relation.RightTableSchema != null) row["PK_TABLE_SCHEMA"] = relation.RightTableSchema;
                        if (relation.LeftTableSchema != null) row["FK_TABLE_SCHEMA"] = relation.LeftTableSchema;
                        row["PK_TABLE_NAME"] = relation.RightTableName;
                        row["FK_TABLE_NAME"] = relation.LeftTableName;
                        row["PK_COLUMN_NAME"] = relation.RightField;
                        row["FK_COLUMN_NAME"] = relation.LeftField;
                        // KEY_NAME is the right column name, so a relation with two column pairs
                        // gives two rows sharing the table pair but with different key names.
                        row["KEY_NAME"] = relation.RightField;
                        // For UserDefined="true" State="removed" the row is written with ENABLED
                        // false; a user-defined relation without that State gets ENABLED true.
                        row["ENABLED"] = !relation.Removed;
                        foreignKeys.Rows.Add(row);
                    }
                }
            }
        }
        #endregion

        #region ParseCatalog
        /// <summary>Разбор блока &quot;catalog&quot;.</summary>
        /// <param name="nodeCatalog">Блок &quot;catalog&quot;.</param>
        private void ParseCatalog(XmlNode nodeCatalog)
        {
            // Non-catalog children, including comments and whitespace, are skipped by the name
            // check.
            if (nodeCatalog.Name != TagCatalog) return;

            // The name attribute is read without a null check, so a catalog element needs one; an
            // exact undefined becomes null.
            string strCatalogName = !KeywordUndefined.Equals(nodeCatalog.Attributes[AttributeName].Value) ? nodeCatalog.Attributes[AttributeName].Value : null;
            DataRowEx catalogRow = catalogs.NewRow();
            // The row gets the delimited name, while the raw name is passed down so schemas and
            // tables delimit or compare it themselves.
            catalogRow["CATALOG_NAME"] = provider.Delimiters(strCatalogName);
            catalogs.Rows.Add(catalogRow);

            if (nodeCatalog[TagSchemes] != null)
            {
                foreach (XmlNode childNode in nodeCatalog[TagSchemes].ChildNodes) ParseSchema(childNode, strCatalogName);
            }
        }
        #endregion

        #region ParseSchema
        /// <summary>Разбор блока &quot;schema&quot;.</summary>
        /// <param name="nodeSchema">Блок &quot;schema&quot;.</param>
        /// <param name="strCatalogName">Каталог.</param>
        private void ParseSchema(XmlNode nodeSchema, string strCatalogName)
        {
            if (nodeSchema.Name != TagSchema) return;

            // The name attribute is read without a null check, as for catalogs; undefined becomes
            // null and later acts as a wildcard in lookups.
            string strSchemasName = KeywordUndefined.Equals(nodeSchema.Attributes[AttributeName].Value) ? null : nodeSchema.Attributes[AttributeName].Value;

            DataRowEx schemaRow = schemes.NewRow();
            schemaRow["CATALOG_NAME"] = provider.Delimiters(strCatalogName);
            schemaRow["SCHEMA_NAME"] = provider.Delimiters(strSchemasName);
            schemes.Rows.Add(schemaRow);

            // Queries run before the table elements so QueryParser has already filled the shared
            // tables, fields and primaryKeys rows that ParseTable and ParseColumn then look up and
            // annotate instead of fetching from the provider.
            if (nodeSchema[TagQueries] != null)
            {
                QueryParser parser = new QueryParser(provider);
                parser.Catalog = strCatalogName;
                parser.Schema = strSchemasName;
                parser.Query = tables;
                parser.QueryFields = fields;
                parser.QueryPrimaryKeys = primaryKeys;
                parser.QueryXml = nodeSchema[TagQueries];
                parser.Read();
            }

            if (nodeSchema[TagTables] != null)
            {
                // The raw catalog and schema names are passed on; a null name means undefined.
                foreach (XmlNode childNode in nodeSchema[TagTables].ChildNodes) ParseTable(childNode, strCatalogName, strSchemasName);
            }

            //Ищем UserDefined/Removed COLUMN_NAME зачастую тут есть alias имя колонки
            foreach (DataRowEx row in fields.Rows)
            {
                // This runs over every fields row, not only this schema's, after each schema.
                // Because it runs after this schema's tables were matched, ParseColumn compared
                // against the original column names; rows from earlier schemas were already
                // renamed.
                if (!DBNull.Value.Equals(row["ALIAS"]))
                {
                    row["COLUMN_NAME"] = row["ALIAS"];
                }
            }
        }
        #endregion

        #region ParseTable - разбор таблицы
        /// <summary>Разбор блока &quot;table&quot;</summary>
        /// <param name="nodeTable">Блок &quot;table&quot;</param>
        /// <param name="strCatalogName">Католог</param>
        /// <param name="strSchemaName">Схема</param>
        private void ParseTable(XmlNode nodeTable, string strCatalogName, string strSchemaName)
        {
            // A table element without a name attribute is skipped with all its columns and events.
            if (nodeTable.Name.Equals(TagTable) && nodeTable.Attributes[AttributeName] != null)
            {
                string strTableName = nodeTable.Attributes[AttributeName].Value;

                DataRowEx rowAddedFromQuery = null; ;
                // No break, so the last matching row wins. A null schema or catalog matches any
                // row, and names are compared with the stored values directly, without
                // UnDelimiters.
                foreach (DataRowEx row in tables.Rows)
                {
                    if (strTableName.Equals(row["TABLE_NAME"]))
                    {
                        if (strSchemaName == null || strSchemaName.Equals(row["SCHEMA_NAME"]))
                        {
                            if (strCatalogName == null || strCatalogName.Equals(row["CATALOG_NAME"]))
                            {
                                rowAddedFromQuery = row;
                            }
                        }
                    }
                }

                if (rowAddedFromQuery == null)
                {
                    // Запрашиваем все таблицы найти строку соответствующую имени
                    // после чего добавить в Таблицы
                    // и уже потом к ней прицепить аттрибуты
                    DataTableEx tablesFromReader = provider.GetTables(strCatalogName, strSchemaName);
                    foreach (DataRowEx row in tablesFromReader.Rows)
                    {
                        string rowTableName = !DBNull.Value.Equals(row["TABLE_NAME"]) ? provider.UnDelimiters((string)row["TABLE_NAME"]) : null;
                        string rowSchemaName = !DBNull.Value.Equals(row["SCHEMA_NAME"]) ? provider.UnDelimiters((string)row["SCHEMA_NAME"]) : null;
                        string rowCatalogName = !DBNull.Value.Equals(row["CATALOG_NAME"]) ? provider.UnDelimiters((string)row["CATALOG_NAME"]) : null;
                        // Here names are compared after UnDelimiters and null matches only null:
                        // with strSchemaName null and a row schema S, the row does not match. If
                        // nothing matches, no table row is added, but the columns below are still
                        // parsed.
                        bool isEquals = string.Equals(rowCatalogName, strCatalogName) && string.Equals(rowSchemaName,
                                                                                                       strSchemaName) && string.Equals(
                                                                                                           rowTableName,
                                                                                                           strTableName);
                        if (isEquals)
                        {
                            foreach (XmlAttribute attribute in nodeTable.Attributes)
                            {
                                // Attributes are written onto the provider row before it is
                                // imported into tables.
                                row.ExtProps[attribute.Name] = attribute.Value;
                            }
                            tables.ImportRow(row);
                            // Only the first matching provider row is imported.
                            break;
                        }
                    }
                }
                else
                {
                    foreach (XmlAttribute attribute in nodeTable.Attributes)
                    {
                        rowAddedFromQuery.ExtProps[attribute.Name] = attribute.Value;
                    }
                }
                // Column children go to ParseColumn; any other child element that has an Events
                // child is an event group named by its tag, so a child OnInsert holding Events
                // gives EVENT_GROUP OnInsert.
                if (nodeTable.ChildNodes.Count > 0)
                {
                    foreach (XmlNode childNode in nodeTable.ChildNodes)
                    {
                        if (string.Equals(TagColumn, childNode.Name))
                        {
                            ParseColumn(childNode, strCatalogName, strSchemaName, strTableName);
                        }
                        else if (childNode.ChildNodes.Count > 0 && childNode[TagEvents] != null)
                        {
                            ParseTableEvents(childNode[TagEvents], strCatalogName, strSchemaName, strTableName, childNode.Name);
                        }
                    }
                }
            }
        }

        private void ParseTableEvents(XmlElement nodeEvents, string strCatalogName, string strSchemaName, string strTableName, string strEventGroup)
        {
            // Elements not named exactly Events are ignored.
            if (string.Equals(TagEvents, nodeEvents.Name))
            {
                // Only element children are parsed; comments or text nodes inside Events are
                // skipped.
                foreach (XmlNode nodeEvent in nodeEvents.ChildNodes)
                {
                    if (nodeEvent is XmlElement && string.Equals(TagEvent, nodeEvent.Name))
                    {
                        ParseTableEvent((XmlElement)nodeEvent, strCatalogName, strSchemaName, strTableName, strEventGroup);
                    }
                }
            }
        }


        private void ParseTableEvent(XmlElement nodeEvent, string strCatalogName, string strSchemaName, string strTableName, string strEventGroup)
        {
            // The name attribute is read without a null check, so every Event element needs one.
            string eventName = nodeEvent.Attributes[AttributeName].Value;
            DataRowEx tableEventRow = tableEvents.NewRow();
            tableEventRow["CATALOG_NAME"] = provider.Delimiters(strCatalogName);
            tableEventRow["SCHEMA_NAME"] = provider.Delimiters(strSchemaName);
            tableEventRow["TABLE_NAME"] = provider.Delimiters(strTableName);
            tableEventRow["EVENT_GROUP"] = strEventGroup;
            tableEventRow["EVENT_NAME"] = eventName;
            foreach (XmlAttribute attribute in nodeEvent.Attributes)
            {
                if (!string.Equals(AttributeName, attribute.Name))
                {
                    // Every attribute except name goes into ExtProps.
                    tableEventRow.ExtProps.Add(attribute.Name, attribute.Value);
                }
            }

            // Actions are parsed before the event row is added; their rows go to tableActions,
            // tied to the event only by the catalog, schema, table, group and event names. The
            // actions tag is matched in any case.
            foreach (XmlNode nodeAction in nodeEvent.ChildNodes)
            {
                if (string.Equals(TagActions, nodeAction.Name.ToLower()))
                {
                    foreach (XmlNode childNode in nodeAction.ChildNodes)
                    {
                        if (childNode is XmlElement && string.Equals(TagAction, childNode.Name.ToLower()))
                        {
                            ParseTableAction((XmlElement)childNode, strCatalogName, strSchemaName, strTableName, strEventGroup, eventName);
                        }
                    }
                }

            }
            // Added after its actions, so tableActions can gain rows before the event row they
            // belong to appears.
            tableEvents.Rows.Add(tableEventRow);
        }

        private void ParseTableAction(XmlElement nodeAction, string strCatalogName, string strSchemaName, string strTableName, string strEventGroup, string strEventName)
        {
            // The actionName attribute is read without a null check, so each table action needs
            // one.
            string actionName = nodeAction.Attributes[AttributeActionName].Value;
            DataRowEx tableActionRow = tableActions.NewRow();
            tableActionRow["CATALOG_NAME"] = provider.Delimiters(strCatalogName);
            tableActionRow["SCHEMA_NAME"] = provider.Delimiters(strSchemaName);
            tableActionRow["TABLE_NAME"] = provider.Delimiters(strTableName);
            tableActionRow["EVENT_GROUP"] = strEventGroup;
            tableActionRow["EVENT_NAME"] = strEventName;
            tableActionRow["ACTION_NAME"] = actionName;
            foreach (XmlAttribute attribute in nodeAction.Attributes)
            {
                // Attribute names are compared case-sensitively here: id goes to ACTION_ID,
                // actionName is left out of ExtProps, and everything else goes into ExtProps.
                if (string.Equals(AttributeId, attribute.Name))
                {
                    tableActionRow["ACTION_ID"] = attribute.Value;
                }
                else if (!string.Equals(AttributeActionName, attribute.Name))
                {
                    tableActionRow.ExtProps.Add(attribute.Name, attribute.Value);
                }
            }
            tableActions.Rows.Add(tableActionRow);
        }

        #region ParseColumn - разбор столбца

        /// <summary>Разбор блока &quot;column&quot;</summary>
        /// <param name="nodeColumn">Блок &quot;column&quot;</param>
        /// <param name="strCatalogName">Католог</param>
        /// <param name="strSchemaName">Схема</param>
        /// <param name="strTableName">Таблица</param>
        private void ParseColumn(XmlNode nodeColumn, string strCatalogName, string strSchemaName, string strTableName)
        {
            if (!nodeColumn.Name.Equals(TagColumn)) return;

            // The name attribute is read without a null check, so every column element needs one.
            string strColumnName = (string)nodeColumn.Attributes[AttributeName].Value;

            DataRowEx rowAddedFromQuery = null;
            // Names from fields are undelimited before comparing; a null catalog or schema matches
            // any row, while table and column names must match exactly, and the first match wins.
            foreach (DataRowEx row in fields.Rows)
            {
                string rowCatalogName = DBNull.Value.Equals(row["CATALOG_NAME"]) ? null : provider.UnDelimiters((string)row["CATALOG_NAME"]);
                string rowSchemaName = DBNull.Value.Equals(row["SCHEMA_NAME"]) ? null : provider.UnDelimiters((string)row["SCHEMA_NAME"]);
                string rowTableName = DBNull.Value.Equals(row["TABLE_NAME"]) ? null : provider.UnDelimiters((string)row["TABLE_NAME"]);
                string rowColumnName = DBNull.Value.Equals(row["COLUMN_NAME"]) ? null : provider.UnDelimiters((string)row["COLUMN_NAME"]);

                bool isEquals = ((strCatalogName == null || string.Equals(rowCatalogName, strCatalogName)) &&
                                (strSchemaName == null || string.Equals(rowSchemaName, strSchemaName)) &&
                                string.Equals(rowTableName, strTableName) && string.Equals(rowColumnName, strColumnName));
                if (isEquals)
                {
                    rowAddedFromQuery = row;
                    break;
                }
            }

            // Only columns not already in fields are fetched from the provider, using the same
            // matching.
            if (rowAddedFromQuery == null)
            {
                DataTableEx columnsFromReader = provider.GetColumns(strCatalogName, strSchemaName, strTableName);
                // Запрашиваем все столбцы найти строку соответствующую имени
                // после чего добавить в Столбцы
                // и уже потом к ней прицепить аттрибуты
                foreach (DataRowEx row in columnsFromReader.Rows)
                {
                    string rowCatalogName = DBNull.Value.Equals(row["CATALOG_NAME"]) ? null : provider.UnDelimiters((string)row["CATALOG_NAME"]);
                    string rowSchemaName = DBNull.Value.Equals(row["SCHEMA_NAME"]) ? null : provider.UnDelimiters((string)row["SCHEMA_NAME"]);
                    string rowTableName = DBNull.Value.Equals(row["TABLE_NAME"]) ? null : provider.UnDelimiters((string)row["TABLE_NAME"]);
                    string rowColumnName = DBNull.Value.Equals(row["COLUMN_NAME"]) ? null : provider.UnDelimiters((string)row["COLUMN_NAME"]);
                    bool isEquals = ((strCatalogName == null || string.Equals(rowCatalogName, strCatalogName)) &&
                                   (strSchemaName == null || string.Equals(rowSchemaName, strSchemaName)) &&
                                   string.Equals(rowTableName, strTableName) && string.Equals(rowColumnName, strColumnName));
                    if (isEquals)
                    {
                        rowAddedFromQuery = row;
                        break;
                    }
                }
                // XML attributes are copied onto the provider row only when a match was found, and
                // before it is imported into fields.
                if (rowAddedFromQuery != null && rowAddedFromQuery.ExtProps != null)
                {
                    //скопируем aтрибуты в не полностью описанный столбец
                    foreach (XmlAttribute attribute in nodeColumn.Attributes)
                    {
                        rowAddedFromQuery.ExtProps[attribute.Name] = attribute.Value;
                    } 
                }
                fields.ImportRow(rowAddedFromQuery);
            }
            else
            {
                // перезаписываем атрибуты
                rowAddedFromQuery.ExtProps.Clear();
                // After the clear above, the row keeps only this element's attributes, replacing
                // whatever QueryParser or an earlier column element had set.
                foreach (XmlAttribute attribute in nodeColumn.Attributes)
                {
                    rowAddedFromQuery.ExtProps[attribute.Name] = attribute.Value;
                }
            }

            // columns may content child node - events
            if (nodeColumn.ChildNodes.Count > 0)
            {
                // Each child element of a column is an event group named by its tag; only its
                // Events children and their Event elements are parsed, so for a child OnChange
                // holding Events, every Event yields a row with EVENT_GROUP OnChange.
                foreach (XmlNode eventElement in nodeColumn.ChildNodes)
                {
                    string eventType = eventElement.Name;
                    foreach (XmlNode nodeEvents in eventElement.ChildNodes)
                    {
                        if (TagEvents.Equals(nodeEvents.Name))
                        {
                            foreach (XmlNode childNode in nodeEvents.ChildNodes)
                            {
                                if (TagEvent.Equals(childNode.Name))
                                {
                                    ParseColumnEvent(childNode, strCatalogName, strSchemaName, strTableName, strColumnName, eventType);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ParseColumnEvent(XmlNode nodeEvent, string strCatalogName, string strSchemaName, string strTableName,
                                      string strColumnName, string strEventGroup)
        {
            // An event without a name attribute, matched exactly, produces no row and none of its
            // actions are parsed.
            if (TagEvent.Equals(nodeEvent.Name) && nodeEvent.Attributes[AttributeName] != null)
            {
                string eventName = null;
                DataRowEx eventRow = columnEvents.NewRow();
                eventRow["CATALOG_NAME"] = provider.Delimiters(strCatalogName);
                eventRow["SCHEMA_NAME"] = provider.Delimiters(strSchemaName);
                eventRow["TABLE_NAME"] = provider.Delimiters(strTableName);
                // COLUMN_NAME is stored raw here, while catalog, schema and table are delimited,
                // and ParseAction delimits the column name.
                eventRow["COLUMN_NAME"] = strColumnName;
                eventRow["EVENT_GROUP"] = strEventGroup;
                foreach (XmlAttribute attribute in nodeEvent.Attributes)
                {
                    // The attribute name is lowercased, so Name also counts as the event name and
                    // stays out of ExtProps; the last such attribute wins for eventName.
                    if (string.Equals(attribute.Name.ToLower(), AttributeName))
                    {
                        eventRow["EVENT_NAME"] = attribute.Value;
                        eventName = attribute.Value;//запоминаем для поиска.
                    }
                    else
                    {
                        eventRow.ExtProps.Add(attribute.Name, attribute.Value);
                    }
                }
                // Added before its actions, unlike table events, and eventName is passed on so
                // action rows carry the same EVENT_NAME.
                columnEvents.Rows.Add(eventRow);
                //ищем описания действий
                foreach (XmlNode nodeAction in nodeEvent.ChildNodes)
                {
                    if (TagActions.Equals(nodeAction.Name.ToLower()))
                    {
                        foreach (XmlNode childNode in nodeAction.ChildNodes)
                        {
                            // Every child of actions is passed on; ParseAction itself filters out
                            // anything that is not an action element.
                            ParseAction(childNode, strCatalogName, strSchemaName, strTableName, strColumnName, strEventGroup,
                                        eventName);
                        }
                    }

                }
            }
        }

        private void ParseAction(XmlNode nodeAction, string strCatalogName, string strSchemaName,
                                 string strTableName,
                                 string strColumnName, string strEventGroup, string strEventName)
        {
            // The action tag is matched in any case, but the indexer requires an attribute spelled
            // exactly actionName; without it no row is added.
            if (TagAction.Equals(nodeAction.Name.ToLower()) && nodeAction.Attributes[AttributeActionName] != null)
            {
                DataRowEx actionRow = columnActions.NewRow();
                actionRow["CATALOG_NAME"] = provider.Delimiters(strCatalogName);
                actionRow["SCHEMA_NAME"] = provider.Delimiters(strSchemaName);
                actionRow["TABLE_NAME"] = provider.Delimiters(strTableName);
                actionRow["COLUMN_NAME"] = provider.Delimiters(strColumnName);
                actionRow["EVENT_GROUP"] = strEventGroup;
                actionRow["EVENT_NAME"] = strEventName;
                foreach (XmlAttribute attribute in nodeAction.Attributes)
                {
                    // Attribute names are lowercased before comparing: id or ID goes to ACTION_ID,
                    // actionName matches actionname and goes to ACTION_NAME, and all other
                    // attributes go into ExtProps.
                    if (AttributeId.Equals(attribute.Name.ToLower()))
                    {
                        actionRow["ACTION_ID"] = attribute.Value;
                    }
                    else if (TagActionName.Equals(attribute.Name.ToLower()))
                    {
                        actionRow["ACTION_NAME"] = attribute.Value;
                    }
                    else
                    {
                        actionRow.ExtProps.Add(attribute.Name, attribute.Value);
                    }
                }
                columnActions.Rows.Add(actionRow);
            }
        }
        #endregion
        #endregion
        #endregion 

        
    }
}
