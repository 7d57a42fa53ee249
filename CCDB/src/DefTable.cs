using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ELRINEX;
using CCDB.Parsers;

namespace CCDB
{
    /// <summary>
    /// Table or view of a connection. Its fields and primary keys are read from the provider's
    /// metadata on OpenSchema, or from a visual query XML on AttachXml; DefMultTable extends it
    /// to queries over several tables.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDefTable))]
    [Guid("a0a6becd-33af-4e8e-95cc-16f7cab6b479")]
    [ProgId("CCDB5.DefTable")]
    public class DefTable : IDefTable, IDBObject
    {
        protected const string UNDEFINED = "undefined";

        protected DefFields fields = new DefFields();
        private DefForeignKeys foreignKeys = new DefForeignKeys();
        private DefForeignKeys primaryKeys = new DefForeignKeys();
        private DataDictionary extProps = new DataDictionary();
        private DefEventsEx events = new DefEventsEx();

        private string catalog = UNDEFINED;
        private string schema = UNDEFINED;
        private string name = String.Empty;
        private string description = String.Empty;
        private string tableType = "TABLE";
        private string alias = null;

        private bool useCustom = false;
        private bool useSchema = false;
        private bool fetchInfoViaSchema = false;
        private bool sortFields = false;
        private bool useDelimiters = true;

        public DefTable() { }

        internal DefTable(IDbProvider provider)
        {
            Provider = provider;
        }

        /// <summary>
        /// Takes names, description and extended properties from a TABLES row as they stand
        /// (without delimiters); DBNull names stay "undefined".
        /// </summary>
        internal DefTable(IDbProvider provider, DataTableEx tables, DataRowEx table) : this(provider)
        {
            if (!Convert.IsDBNull(table["CATALOG_NAME"])) catalog = (string)table["CATALOG_NAME"];
            if (!Convert.IsDBNull(table["SCHEMA_NAME"])) schema = (string)table["SCHEMA_NAME"];
            if (!Convert.IsDBNull(table["TABLE_NAME"])) name = (string)table["TABLE_NAME"];
            if (!Convert.IsDBNull(table["DESCRIPTION"])) description = (string)table["DESCRIPTION"];
            extProps.Initialize(table);
        }

        protected internal IDbProvider Provider { get; set; }

        public IDefFields Fields { get { return fields; } }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Catalog
        {
            get { return catalog; }
            set { catalog = value; }
        }

        public string Schema
        {
            get { return schema; }
            set { schema = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string Type
        {
            get { return tableType; }
            set { tableType = value; }
        }

        public void MoveFirst() { }

        public void MoveNext() { }

        /// <summary>
        /// A table definition holds no rows, so it is always at end of data (1), as DefQuery.
        /// </summary>
        public int Eof { get { return 1; } }

        public void CloseRecordset() { }

        public void Refresh()
        {
            OpenSchema();
        }

        public void AttachComponent(object pUnk) { }

        public void BreakConnect() { }

        public void Prepare() { }

        public int UseCustom
        {
            get { return useCustom ? -1 : 0; }
            set { useCustom = (0 != value); }
        }

        public void SetSchemaToName() { }

        public int UseSchema
        {
            get { return useSchema ? -1 : 0; }
            set { useSchema = (0 != value); }
        }

        public int FetchInfoViaSchema
        {
            get { return fetchInfoViaSchema ? -1 : 0; }
            set { fetchInfoViaSchema = (0 != value); }
        }

        public IDefForeignKeys ForeignKeys { get { return foreignKeys; } }

        public IDefForeignKeys PrimaryKeys { get { return primaryKeys; } }

        public int AttachTableName { set { } }

        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }

        public IDataDictionary ExtProps { get { return extProps; } }

        public IDefEvents Events { get { return events; } }

        public bool UseDelimiters
        {
            get { return useDelimiters; }
            set { useDelimiters = value; }
        }

        public bool SortFields
        {
            get { return sortFields; }
            set { sortFields = value; }
        }

        public virtual void OpenSchema()
        {
            OpenSchemaImp(sortFields);
        }

        public virtual void OpenSchemaUnsort()
        {
            OpenSchemaImp(false);
        }

        /// <summary>
        /// Fields and primary keys come from the visual query XML (a string or an XmlNode); an
        /// empty XML leaves them as they are.
        /// </summary>
        public virtual void AttachXml(object strXmlDocument)
        {
            VQBXmlParser parser = new VQBXmlParser(this, Provider);
            parser.Catalog = Raw(catalog);
            parser.Schema = Raw(schema);
            parser.Sort = sortFields;
            parser.UseDelimiters = useDelimiters;
            System.Xml.XmlNode node = strXmlDocument as System.Xml.XmlNode;
            parser.OpenSchema(null != node ? node.OuterXml : strXmlDocument as string);
        }

        public void FetchForeignKeys()
        {
            foreignKeys.Clear();
            if (!IsReadable()) return;
            DataTableEx keys = Provider.GetForeignKeys(Raw(catalog), Raw(schema), Raw(name));
            foreach (DataRowEx row in keys.Rows)
                foreignKeys.Add(new DefForeignKey(Provider, keys, row));
        }

        public void FetchPrimaryKeys()
        {
            primaryKeys.Clear();
            if (!IsReadable()) return;
            DataTableEx keys = Provider.GetPrimaryKey(Raw(catalog), Raw(schema), Raw(name));
            foreach (DataRowEx row in keys.Rows)
                primaryKeys.Add(new DefForeignKey(Provider, keys, row));
        }

        /// <summary>
        /// Reads the columns of this one table, as DefMultTable does for a single table; a field
        /// is a key when its column name is among the primary key columns.
        /// </summary>
        private void OpenSchemaImp(bool sort)
        {
            if (!IsReadable()) return;
            DataTableEx columns = Provider.GetColumns(Raw(catalog), Raw(schema), Raw(name));
            FetchPrimaryKeys();
            List<string> pks = new List<string>();
            for (int i = 0; i < primaryKeys.Count(); i++)
                pks.Add(primaryKeys[i].PKColumnName);
            if (sort)
                columns.Rows.Sort("COLUMN_NAME");
            fields.Clear();
            foreach (DataRowEx column in columns.Rows)
            {
                DefField field = new DefField();
                LoadField(field, column);
                field.SetPrimaryKey(pks.Contains(field.NameND) ? -1 : 0);
                fields.Add(field);
            }
        }

        /// <summary>
        /// NameND keeps the raw column name; Name gets delimiters when UseDelimiters is set.
        /// </summary>
        protected void LoadField(DefField field, DataRowEx fieldRow)
        {
            field.InitializeField(fieldRow, null, null, false);
            field.NameND = field.Name;
            if (useDelimiters)
                field.SetNewName(Provider.Delimiters(field.Name));
        }

        /// <summary>
        /// Metadata is read from an open provider or, offline, from its cache.
        /// </summary>
        private bool IsReadable()
        {
            return null != Provider && (Provider.State == ConnectionState.Open || Provider.OfflineMode);
        }

        /// <summary>
        /// Names are held with delimiters and "undefined" for none; the provider takes them raw,
        /// with null for none.
        /// </summary>
        private string Raw(string value)
        {
            if (string.IsNullOrEmpty(value) || UNDEFINED.Equals(value)) return null;
            return Provider.UnDelimiters(value);
        }
    }
}
