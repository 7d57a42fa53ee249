/*
 * Presents a query, described by an XML document, through the table-definition interface, so
 * callers can read its fields and primary keys. OpenSchema, and Refresh through it, run AttachXml
 * on the XML given to the constructor. There a QueryParser reads the XML, the primary keys are
 * rebuilt first, and each field is then marked primary when its name matches a key column.
 * Navigation, recordset and key-fetching members do nothing here, and Eof always reports 1, so the
 * query offers no rows to walk.
 */
using System;
using System.Linq;
using ELRINEX;
using System.Runtime.InteropServices;
using System.Data.Common;
using ELRINEX.Xml;

namespace CCDB
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDefTable))]
    [Guid("0CA6F186-FA08-4c62-8222-56A79B7A6E01")]
    [ProgId("CCDB5.DefQuery")]
    public class DefQuery : IDefTable, IDBObject
    {
        /// <summary>
        /// Supplies SqlUseSchema, which decides whether procedures in the query are read with a
        /// schema.
        /// </summary>
        private Connection connection;
        private IDbProvider provider;
        /// <summary>
        /// Query XML kept for OpenSchema and OpenSchemaUnsort; AttachXml can also be called
        /// directly with another document.
        /// </summary>
        private object xml;
        /// <summary>
        /// Set by OpenSchema when the attach step fails with an ElrinexException.
        /// </summary>
        private Exception lastException;

        /// <summary>
        /// A catalog or schema equal to this string is passed to the parser as null.
        /// </summary>
        private const string undefinedStr = "undefined";

        private DefFields fields = new DefFields();
        private DefForeignKeys foreignKeys = new DefForeignKeys();
        private DefForeignKeys primaryKeys = new DefForeignKeys();
        private DataDictionary extProps = new DataDictionary();
        private DefEventsEx evetns = new DefEventsEx();

        private string catalog = null;
        private string schema = null;
        private string name = String.Empty;
        private string alias = null;
        /// <summary>
        /// Fixed type reported through Type.
        /// </summary>
        private string tableType = "QUERY";

        private bool useCustom = false;
        private bool useSchema = false;
        private bool fetchInfoViaSchema = false;
        private bool sortFields = false;
        private bool useDelimiters = true;

        #region -- : IDefTable implementation :

        /// <summary>
        /// AttachXml calls Equals on catalog and schema, so both need to be non-null; the string
        /// undefined stands for none. A null provider fails only later, in AttachXml.
        /// </summary>
        public DefQuery(Connection connection, IDbProvider prov, object queryXml, string catalog, string schema)
        {
            if (null == connection)
                throw new ArgumentNullException("connection");

            this.connection = connection;
            provider = prov;
            xml = queryXml;
            this.catalog = catalog;
            this.schema = schema;
        }

        public IDefFields Fields
        {
            get { return this.fields; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public void MoveFirst() { }

        public void MoveNext() { }

        public int Eof { get { return 1; } }

        public bool SortFields
        {
            get { return this.sortFields; }
            set { this.sortFields = value; }
        }

        public bool UseDelimiters
        {
            get { return this.useDelimiters; }
            set { this.useDelimiters = value; }
        }

        public void CloseRecordset() { }

        /// <summary>
        /// Re-reads the constructor's XML, replacing the current fields and keys.
        /// </summary>
        public void Refresh()
        {
            OpenSchema();
        }

        public void AttachComponent(object pUnk) { }

        public void BreakConnect() { }

        public void Prepare() { }

        public String Catalog { get { return this.catalog; } }

        public String Schema { get { return this.schema; } }

        public String Description { get { return string.Empty; } }

        public String Type { get { return this.tableType; } }

        /// <summary>
        /// COM-style flag: the getter returns -1 for true and 0 for false, and any non-zero value
        /// sets it.
        /// </summary>
        public int UseCustom
        {
            get { return this.useCustom ? -1 : 0; }
            set { this.useCustom = !(0 == value); }
        }

        public void SetSchemaToName() { }

        public int UseSchema
        {
            get { return this.useSchema ? -1 : 0; }
            set { this.useSchema = !(0 == value); }
        }

        public int FetchInfoViaSchema
        {
            get { return this.fetchInfoViaSchema ? -1 : 0; }
            set { this.fetchInfoViaSchema = !(0 == value); }
        }

        public IDefForeignKeys ForeignKeys
        {
            get { return this.foreignKeys; }
        }

        public void FetchForeignKeys() { }

        public void FetchPrimaryKeys() { }

        public IDefForeignKeys PrimaryKeys
        {
            get { return this.primaryKeys; }
        }

        /// <summary>
        /// Write-only; the value is ignored.
        /// </summary>
        public int AttachTableName
        {
            set { }
        }

        public string Alias
        {
            get { return this.alias; }
            set { this.alias = value; }
        }

        public IDataDictionary ExtProps
        {
            get { return extProps; }
        }

        public void AttachXml(object strXmlDocument)
        {
            QueryParser queryParser = new QueryParser(provider);

            queryParser.SwitchToQueryMode();
            queryParser.QueryXml = strXmlDocument;

            // Catalog and schema set to the undefined marker go to the parser as null; a non-empty
            // provider catalog then overrides whatever catalog was chosen.
            queryParser.Catalog = !Catalog.Equals(undefinedStr) ? Catalog : null;
            queryParser.Schema = !Schema.Equals(undefinedStr) ? Schema : null;
            // Procedures are read with a schema exactly when the connection's SQL is not.
            queryParser.ProceduresUseSchema = !connection.SqlUseSchema;
            if (!string.IsNullOrEmpty(provider.Catalog))
                queryParser.Catalog = provider.Catalog;
            #region Parse

            // On a parse failure the error is logged and the method returns before the collections
            // are cleared, so the fields and keys from the previous call stay as they were.
            try { queryParser.Read(); }
            catch (Exception e)
            {
                Logger.WriteError(0, e);
                return;
            }
            #endregion

            #region Primary keys

            // Keys are rebuilt before fields, because each field's primary flag is looked up in
            // this list.
            this.primaryKeys.Clear();
            if (null != queryParser.QueryPrimaryKeys)
            {
                foreach (DataRowEx pkInfoRow in queryParser.QueryPrimaryKeys.Rows)
                {
                    IDefForeignKey pKey = new DefForeignKey(provider, queryParser.QueryPrimaryKeys, pkInfoRow);
                    this.primaryKeys.Add(pKey);
                }
            }
            #endregion

            #region Fields

            this.fields.Clear();
            if (null != queryParser.QueryFields)
            {
                foreach (DataRowEx fieldInfoRow in  queryParser.QueryFields.Rows)
                {
                    bool isPrimary = false;
                    int primaryKeysCount = primaryKeys.Count();
                    // The name compared with key columns is ALIAS, or COLUMN_NAME when ALIAS is
                    // DBNull. A row with COLUMN_NAME ID and ALIAS K is primary only if some key
                    // column is named K.
                    string alias = DBNull.Value.Equals(fieldInfoRow["ALIAS"]) ? (string)fieldInfoRow["COLUMN_NAME"] : (string)fieldInfoRow["ALIAS"];
                    // Stops at the first match; with no keys the loop does not run and the field
                    // stays non-primary.
                    for (int i = 0; i < primaryKeysCount; i++)
                    {
                        isPrimary = string.Equals(alias, this.primaryKeys[i].PKColumnName);
                        if (isPrimary) break;
                    }

                    DefField field = new DefField();
                    field.InitializeField(fieldInfoRow, null, null, isPrimary);
                    this.fields.Add(field);
                }
            }
            
            #endregion
        }

        public IDefEvents Events
        {
            get { return this.evetns; }
        }

        /// <summary>
        /// Only an ElrinexException is kept in lastException. Any other exception thrown outside the
        /// parse step reaches the caller.
        /// </summary>
        public void OpenSchema()
        {
          try
          {
            AttachXml(xml);
          }
          catch (ElrinexException e)
          {
            lastException = e;
          }
        }
        
        /// <summary>
        /// Runs the same steps as OpenSchema, storing an ElrinexException in lastException in the
        /// same way.
        /// </summary>
        public void OpenSchemaUnsort()
        {
          try
          {
            AttachXml(xml);
          }
          catch (ElrinexException e)
          {
            lastException = e;
          }
        }

        #endregion

    }
}
