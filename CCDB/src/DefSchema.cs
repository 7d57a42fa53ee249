/*
 * Describes one schema by reading SCHEMA_NAME, SCHEMA_OWNER and CATALOG_NAME from a metadata row
 * on every access. Its extended properties are copied once, at construction.
 */
using System.Runtime.InteropServices;

namespace CCDB
{
    using ELRINEX;

    [Guid("d8b76bb0-6eb3-4a77-bb89-45ee6ef39f36"), ProgId("CCDB5.DefSchema")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DefSchema : IDefSchema
    {
        IDbProvider _connection;
        DataTableEx _schemaCollection;
        DataRowEx _schemaRecord;
        DataDictionary _extProps = new DataDictionary();

        /// <summary>
        /// A standalone schema holds a detached placeholder row named "undefined" and has no
        /// provider, as DefCatalog does.
        /// </summary>
        public DefSchema()
        {
            _connection = null;
            _schemaCollection = DataTablesTemplates.CreateSchemes();
            _schemaRecord = _schemaCollection.NewRow();
            _schemaRecord["SCHEMA_NAME"] = "undefined";
        }

        /// <summary>
        /// The row is held by reference, so Name and Owner reflect later changes to it; schema must
        /// not be null, because its extended properties are read here.
        /// </summary>
        public DefSchema(IDbProvider conn, DataTableEx schemaCollection, DataRowEx schema)
        {
            _connection = conn;
            _schemaCollection = schemaCollection;
            _schemaRecord = schema;
            _extProps.Initialize(schema);
        }

        #region IDefSchema Members

        public string Name
        {
            get { return Read("SCHEMA_NAME"); }
        }

        public string Owner
        {
            get { return Read("SCHEMA_OWNER"); }
        }

        public string Catalog
        {
            get { return Read("CATALOG_NAME"); }
            // Writes into the held row, so for a schema built from provider metadata the change
            // also appears in the caller's table row.
            set { _schemaRecord["CATALOG_NAME"] = value; }
        }

        public IDataDictionary ExtProps
        {
            get { return _extProps; }
        }
        #endregion

        /// <summary>
        /// A DBNull cell reads as "undefined", the name the collections use for "none".
        /// </summary>
        private string Read(string column)
        {
            // Any value that is not DBNull is cast to string, so a cell of another type throws
            // InvalidCastException.
            return System.DBNull.Value.Equals(_schemaRecord[column]) ? "undefined" : (string)_schemaRecord[column];
        }
    }
}
